using System;

namespace RALDATIA
{
    /// <summary>
    /// Only for use with WebClient FW
    /// </summary>
    public interface IXmlParse
    {
        /// <summary>
        /// The parameterless overload returns the string; the String overload takes one back in.
        /// </summary>
        string XmlParse();
        void XmlParse(String v);
    }
}
