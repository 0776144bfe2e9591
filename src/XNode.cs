using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace RALDATIA
{
    /// <summary>
    /// One node of an XML document. SelectNode never gives null: where nothing matches it gives an
    /// empty node (IsEmpty true, Valid false), and every getter on an empty node, or on a path that
    /// is missing or does not parse, gives the default.
    /// </summary>
    public class XNode
    {
        private delegate bool Parser<T>(string text, out T value);

        private readonly XmlNode _node;

        private XNode(XmlNode node)
        {
            _node = node;
        }

        /// <summary>
        /// Loads a document from its text and wraps its root element.
        /// </summary>
        public XNode(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            _node = doc.DocumentElement;
        }

        public bool IsEmpty => _node == null;
        public bool Valid => _node != null;
        public string OuterXml => _node?.OuterXml ?? string.Empty;

        public XNode SelectNode(string xpath)
        {
            return new XNode(_node?.SelectSingleNode(xpath));
        }

        public IEnumerable<XNode> SelectNodes(string xpath)
        {
            if (_node == null) yield break;
            foreach (XmlNode n in _node.SelectNodes(xpath)) yield return new XNode(n);
        }

        /// <summary>
        /// Replaces text in this node's XML and gives the node read from the result.
        /// </summary>
        public XNode ReplaceOuterXml(string oldValue, string newValue)
        {
            return IsEmpty ? this : new XNode(OuterXml.Replace(oldValue, newValue));
        }

        private T Get<T>(string xpath, T def, Parser<T> parse)
        {
            var text = _node?.SelectSingleNode(xpath)?.InnerText;
            return text != null && parse(text, out var value) ? value : def;
        }

        public string GetString(string xpath)
        {
            return Get(xpath, string.Empty, (string t, out string v) => { v = t; return true; });
        }

        /// <summary>
        /// Reads this node's own text.
        /// </summary>
        public byte GetByte()
        {
            return GetByte(".");
        }

        public byte GetByte(string xpath, byte def = 0)
        {
            return Get(xpath, def, byte.TryParse);
        }

        public sbyte GetSByte(string xpath, sbyte def = 0)
        {
            return Get(xpath, def, sbyte.TryParse);
        }

        public ushort GetUShort(string xpath, ushort def = 0)
        {
            return Get(xpath, def, ushort.TryParse);
        }

        public int GetInt(string xpath)
        {
            return Get(xpath, 0, int.TryParse);
        }

        public bool GetBool(string xpath)
        {
            return Get(xpath, false, bool.TryParse);
        }

        public Guid GetGuid(string xpath)
        {
            return Get(xpath, Guid.Empty, Guid.TryParse);
        }

        public DateTime GetDateTime(string xpath)
        {
            return Get(xpath, DateTime.MinValue, (string t, out DateTime v) =>
                DateTime.TryParse(t, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out v));
        }

        /// <summary>
        /// Reads an enum of the given type by name or by number. Without a default, a missing or
        /// unknown value reads as the enum's zero.
        /// </summary>
        public object GetEnum(string xpath, Type type, object def = null)
        {
            def = def ?? Enum.ToObject(type, 0);
            return Get(xpath, def, (string t, out object v) =>
            {
                try { v = Enum.Parse(type, t, true); return true; }
                catch (ArgumentException) { v = null; return false; }
                catch (OverflowException) { v = null; return false; }
            });
        }
    }
}
