namespace RALDATIA
{
    /// <summary>
    /// Passed to IGenericHostControl.ValidateEntries and IGenericSaveCtl.ValidateRecord.
    /// </summary>
    public class ValidationArgs
    {
    }
}
