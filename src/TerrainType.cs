namespace RALDATIA
{
    /// <summary>
    /// The terrain the host reports for the party's square.
    /// </summary>
    public enum TerrainType : byte
    {
    }
}
