namespace RALDATIA
{
    /// <summary>
    /// An entry field that hosts an IPlugIn; ValidateArgs carries one validation to the plug-in.
    /// </summary>
    public class EntryFieldPlugIn
    {
        public class ValidateArgs
        {
        }
    }
}
