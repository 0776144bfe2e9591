namespace RALDATIA
{
    /// <summary>
    /// A sound the host plays.
    /// </summary>
    public enum SoundType : byte
    {
    }
}
