namespace RALDATIA
{
    /// <summary>
    /// The price a shop asks, as a multiple of the regular price.
    /// </summary>
    public enum SaleFactor : byte
    {
        RegularPrice = 1,
        FourTimes = 4
    }
}
