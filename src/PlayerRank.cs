namespace RALDATIA
{
    /// <summary>
    /// A player's staff rank, lowest first; an ordinary player is 0, below them all.
    /// </summary>
    public enum PlayerRank : byte
    {
        FWB = 1,
        FWG,
        FWC
    }
}
