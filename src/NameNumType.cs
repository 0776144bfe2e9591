namespace RALDATIA
{
    /// <summary>
    /// The three words of an item's name: [2] is the first word, [1] the middle and [0] the last.
    /// </summary>
    public class NameNumType : IXmlIE
    {
        private static readonly string[] Names = { "Last", "Middle", "First" };
        private readonly ItemWordId[] _words = new ItemWordId[3];

        public ItemWordId this[int index]
        {
            get { return _words[index]; }
            set { _words[index] = value; }
        }

        /// <summary>
        /// A word that the XML leaves out is NO_WORD, as ToXml leaves out NO_WORD.
        /// </summary>
        public void FromXml(XNode n)
        {
            for (var i = 0; i < _words.Length; i++)
                _words[i] = (ItemWordId)n.GetUShort("@" + Names[i]);
        }

        public void ToXml(XWriter wr)
        {
            for (var i = 0; i < _words.Length; i++)
                wr.Attribute(Names[i], _words[i], ItemWordId.NO_WORD);
        }
    }
}
