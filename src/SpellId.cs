namespace RALDATIA
{
    /// <summary>
    /// A spell, as GenRecType.Create takes it for a scroll or an item that casts. GenRecType keeps it as a byte.
    /// </summary>
    public enum SpellId : byte
    {
    }
}
