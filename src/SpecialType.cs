namespace RALDATIA
{
    /// <summary>
    /// The three special bytes of an item, such as a scroll's spells or an effect and its ready
    /// effect.
    /// </summary>
    public class SpecialType : IXmlIE
    {
        private readonly byte[] _specials = new byte[3];

        public SpecialType()
        {
        }

        public SpecialType(byte special1, byte special2, byte special3)
        {
            _specials[0] = special1;
            _specials[1] = special2;
            _specials[2] = special3;
        }

        /// <summary>
        /// Special 1 is at index 0.
        /// </summary>
        public byte this[int index] => _specials[index];

        /// <summary>
        /// A special that the XML leaves out is 0, as ToXml leaves out 0.
        /// </summary>
        public void FromXml(XNode n)
        {
            for (var i = 0; i < _specials.Length; i++)
                _specials[i] = n.GetByte("@S" + (i + 1));
        }

        public void ToXml(XWriter wr)
        {
            for (var i = 0; i < _specials.Length; i++)
                wr.Attribute("S" + (i + 1), _specials[i], (byte)0);
        }
    }
}
