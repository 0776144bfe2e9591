namespace RALDATIA
{
    /// <summary>
    /// How the pending combat was started.
    /// </summary>
    public enum CombatStartMethod : byte
    {
        MovedOn = 1
    }
}
