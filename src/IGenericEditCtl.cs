namespace RALDATIA
{
    /// <summary>
    /// The editing side of a generic form for records of type T.
    /// </summary>
    public interface IGenericEditCtl<T>
    {
    }
}
