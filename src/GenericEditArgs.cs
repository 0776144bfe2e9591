namespace RALDATIA
{
    /// <summary>
    /// The host form that an IGenericSaveCtl call works for.
    /// </summary>
    public class GenericEditArgs
    {
    }
}
