/*
 * Fills the implementing object from an XNode.
 */
namespace RALDATIA
{
    public interface IXmlImport
    {
        void FromXml(XNode n);
    }
}
