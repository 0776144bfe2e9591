namespace RALDATIA
{
    /// <summary>
    /// A character's profession. The single professions run from Priest (0) to Monk (9), in the
    /// order of the level arrays of CharRecProfessions; the multi-professions lie above
    /// SinglesMask. Every value fits an sbyte, as ssbyte&lt;CharProfession&gt; holds it.
    /// </summary>
    public enum CharProfession : sbyte
    {
        None = -1,
        Priest = 0,
        Mage,
        Thief,
        Bard,
        Fighter,
        Psionic,
        Paladin,
        Ranger,
        Druid,
        Monk,
        SinglesMask = 0x0F,
        PriestRanger
    }
}
