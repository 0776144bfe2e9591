namespace RALDATIA
{
    /// <summary>
    /// The combat that is pending on the party's square; None when there is none.
    /// </summary>
    public enum CombatWord : byte
    {
        None
    }
}
