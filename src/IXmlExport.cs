/*
 * Writes the implementing object out as XML through an XWriter.
 */
namespace RALDATIA
{
    public interface IXmlExport
    {
        void ToXml(XWriter wr);
    }
}
