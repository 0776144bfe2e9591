namespace RALDATIA
{
    /// <summary>
    /// Which secure value type found that its stored bits no longer pass their check.
    /// </summary>
    public enum ViolationType : byte
    {
        CRC_Int,
        CRC_Short,
        CRC_SByte,
        CRC_Bool
    }
}
