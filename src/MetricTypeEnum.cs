/*
 * Byte codes for kinds of metric event, grouped in numbered blocks with gaps between them.
 */
namespace RALDATIA
{
    public enum MetricTypeEnum : byte
    {
        Unknown,
        Connect,
        Disconnect,
        Load,
        Save,
        Generator,
        RollGiven,
        CreateCharacter,
        /// <summary>
        /// No member has the value 8: CreateCharacter takes 7 by counting, and this member is set
        /// to 9 explicitly.
        /// </summary>
        RetireCharacter = 9,

        LocationChange = 20,
        /// <summary>
        /// The next three members count on from here, giving TreasureFound 31, TreasureDestroyed 32
        /// and TreasureGained 33.
        /// </summary>
        GainedExperience = 30,
        TreasureFound,
        TreasureDestroyed,
        TreasureGained,

        SlashCmd = 91,
        Blocking = 201
    }
}
