using System.Collections.Generic;

namespace RALDATIA
{
    /// <summary>
    /// Writes values in little-endian binary form, for BReader to read back in the same order.
    /// </summary>
    public class BWriter
    {
        private readonly List<byte> _data = new List<byte>();

        private void Put(int value)
        {
            _data.Add(unchecked((byte)value));
        }

        public void Wr(sbyte value)
        {
            Put(value);
        }

        public void Wr(bool value)
        {
            Put(value ? 1 : 0);
        }

        public void Wr(short value)
        {
            Put(value);
            Put(value >> 8);
        }

        public void Wr(int value)
        {
            Put(value);
            Put(value >> 8);
            Put(value >> 16);
            Put(value >> 24);
        }

        public byte[] ToArray()
        {
            return _data.ToArray();
        }
    }
}
