namespace RALDATIA
{
    /// <summary>
    /// Untyped form of IGenericSaveCtl&lt;T&gt;.
    /// </summary>
    public interface IGenericSaveCtl
    {
    }
}
