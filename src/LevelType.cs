/*
 * Signed-byte levels LEVEL0 to LEVEL18, where each member's value equals its number.
 */
namespace RALDATIA
{
    public enum LevelType : sbyte
    {
        /// <summary>
        /// Casting an int from 0 to 18 gives the matching level; any other number casts to an
        /// unnamed value.
        /// </summary>
        LEVEL0 = 0,
        LEVEL1,
        LEVEL2,
        LEVEL3,
        LEVEL4,
        LEVEL5,
        LEVEL6,
        LEVEL7,
        LEVEL8,
        LEVEL9,
        LEVEL10,
        LEVEL11,
        LEVEL12,
        LEVEL13,
        LEVEL14,
        LEVEL15,
        LEVEL16,
        LEVEL17,
        LEVEL18
    }
}
