using System.Text;

namespace RALDATIA
{
    /// <summary>
    /// Reads the little-endian binary form that BWriter writes, from the start of a byte array.
    /// </summary>
    public class BReader
    {
        private readonly byte[] _data;
        private int _pos;

        public BReader(byte[] data)
        {
            _data = data;
        }

        public byte ReadByte()
        {
            return _data[_pos++];
        }

        public sbyte ReadSByte()
        {
            return unchecked((sbyte)ReadByte());
        }

        public bool ReadBool()
        {
            return ReadByte() != 0;
        }

        public short ReadShort()
        {
            return unchecked((short)(ReadByte() | ReadByte() << 8));
        }

        public ushort ReadUShort()
        {
            return unchecked((ushort)ReadShort());
        }

        /// <summary>
        /// A string stands as the mark 01 01, a ushort length and that many bytes of text.
        /// </summary>
        public string ReadString()
        {
            ReadShort();
            var length = ReadUShort();
            var text = Encoding.UTF8.GetString(_data, _pos, length);
            _pos += length;
            return text;
        }

        public int ReadInt()
        {
            return ReadByte() | ReadByte() << 8 | ReadByte() << 16 | ReadByte() << 24;
        }
    }
}
