namespace RALDATIA
{
    /// <summary>
    /// A type that both reads itself from XML and writes itself to it.
    /// </summary>
    public interface IXmlIE : IXmlImport, IXmlExport
    {
    }
}
