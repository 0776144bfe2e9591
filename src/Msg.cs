namespace RALDATIA
{
    /// <summary>
    /// A message passed through IMsgImport and IMsgExport.
    /// </summary>
    public class Msg
    {
    }
}
