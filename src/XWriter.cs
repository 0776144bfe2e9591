using System;
using System.Globalization;
using System.Xml;

namespace RALDATIA
{
    /// <summary>
    /// Writes a document of nested elements and attributes below a root element. Enums are
    /// written as their number and dates in round-trip form, so XNode's getters read them back. A
    /// value equal to the default it is given is left out.
    /// </summary>
    public class XWriter
    {
        private readonly XmlDocument _doc = new XmlDocument();
        private XmlElement _current;

        public XWriter(string root)
        {
            _current = _doc.CreateElement(root);
            _doc.AppendChild(_current);
        }

        public void Start(string name)
        {
            _current = (XmlElement)_current.AppendChild(_doc.CreateElement(name));
        }

        public void End()
        {
            _current = (XmlElement)_current.ParentNode;
        }

        public void Element(string name, object value)
        {
            Start(name);
            _current.InnerText = Text(value);
            End();
        }

        public void Element(string name, object value, object def)
        {
            if (Text(value) != Text(def)) Element(name, value);
        }

        public void Attribute(string name, object value)
        {
            _current.SetAttribute(name, Text(value));
        }

        public void Attribute(string name, object value, object def)
        {
            if (Text(value) != Text(def)) Attribute(name, value);
        }

        /// <summary>
        /// A secure value given with a number as its default, such as a subyte&lt;T&gt; with 0,
        /// is written as its number.
        /// </summary>
        public void Attribute<T>(string name, T value, T def) where T : IConvertible
        {
            Attribute(name, (object)value, def);
        }

        /// <summary>
        /// The document written so far.
        /// </summary>
        public override string ToString()
        {
            return _doc.OuterXml;
        }

        private static string Text(object value)
        {
            switch (value)
            {
                case null: return string.Empty;
                case Enum e: return e.ToString("D");
                case DateTime d: return d.ToString("o", CultureInfo.InvariantCulture);
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }
    }
}
