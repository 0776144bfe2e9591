using System;
using System.Linq;

namespace RALDATIA
{
    /// <summary>
    /// Instances are created with Activator.CreateInstance before FromXml runs, so every
    /// implementing type needs a public parameterless constructor or loading fails.
    /// </summary>
    public interface IParseXml
    {
        /// <summary>
        /// Save any specialization of IParseXml using this process:
        /// 
        /// XNode n = REFX.SaveXml(myParseXml);
        /// 
        /// SaveXml follows the process below. null values for the
        /// object will cause SaveXml to return null. No choice for
        /// an empty xml, use Clear if needed.
        /// 
        /// IParseXml p = (IParseXml)Activator.CreateInstance(typeOf(p));
        /// XmlNode xx = p.ToXml();
        /// </summary>
        void ToXml(XWriter wr);

        /// <summary>
        /// To Load an xml use this process:
        /// 
        /// XNode n = xd.Root (or could come from some other node
        /// where N contains the extension data for your class)
        /// 
        /// IParseXml px = REFX.LoadXml(n);
        /// 
        /// that will call the internal processes below:
        /// 
        /// 1. IParseXml p = Activator.CreateIntance(typeof(name));
        /// 2. p.FromXml(xd);
        /// </summary>
        void FromXml(XNode n);
    }
}
