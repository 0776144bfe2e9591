namespace RALDATIA
{
    /// <summary>
    /// What an item's effect does once the item is readied, as GenRecType.Create takes it. GenRecType keeps it as a byte.
    /// </summary>
    public enum ReadyEffect : byte
    {
    }
}
