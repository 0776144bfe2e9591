namespace RALDATIA
{
    /// <summary>
    /// An item's effect, as GenRecType.Create takes it. GenRecType keeps it as a byte.
    /// </summary>
    public enum EffectId : byte
    {
    }
}
