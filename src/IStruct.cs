namespace RALDATIA
{
    /// <summary>
    /// This is only for online use with Servers and Clients
    /// </summary>
    public interface IStruct
    {
        /// <summary>
        /// Writes this value's binary form into the BWriter it is given.
        /// </summary>
        void ToBStruct(BWriter b);
    }
}
