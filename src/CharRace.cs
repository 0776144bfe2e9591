namespace RALDATIA
{
    /// <summary>
    /// A character's race, as the map scripts test it.
    /// </summary>
    public enum CharRace : byte
    {
        Elf = 1,
        HalfElf
    }
}
