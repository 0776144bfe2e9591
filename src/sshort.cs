/*
 * Stores a short in an encoded 32-bit word and decodes it on every read. SetValue keeps byte 3 of
 * a random word as a key and uses it to hide the value's two bytes in bytes 0 and 2. It puts the
 * byte sum of bytes 0, 2 and 3 in byte 1 as a check, then XORs the word with BigSalt, a random int
 * shared by all sshort values. The implicit short conversion reverses this and reports a failed
 * check to ProtException.HandleViolation. A stored word of zero is reserved for a default sshort
 * and reads as 0.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace RALDATIA
{
    [DebuggerStepThrough]
    [DebuggerDisplay("{Value}")]
    public struct sshort : ISecure, IParse, IConvertible
    {
        // Largest sshort possible using this packing method.
        public const short MaxValue = short.MaxValue;
        public const short MinValue = short.MinValue;

        // Randomised salt 
        static SplitInt BigSalt = SplitInt.Randomize();

        /// <summary>
        /// Overlays the int with its four bytes and with shorts at offsets 0, 1 and 2; this file
        /// uses Int, the bytes and Short01.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        [DebuggerStepThrough]
        private struct SplitInt
        {
            [FieldOffset(0)]
            public int Int;

            [FieldOffset(0)]
            public byte Byte0;
            [FieldOffset(1)]
            public byte Byte1;
            [FieldOffset(2)]
            public byte Byte2;
            [FieldOffset(3)]
            public byte Byte3;

            [FieldOffset(0)]
            public short Short01;
            [FieldOffset(1)]
            public short Short12;
            [FieldOffset(2)]
            public short Short23;

            private static Random _salt = new Random();

            public static SplitInt Randomize()
            {
                return new(_salt.Next());
            }

            public SplitInt(int value) : this()
            {
                Byte0 = Byte1 = Byte2 = Byte3 = 0;
                Short01 = Short12 = Short23 = 0;
                Int = value;
            }

            public static implicit operator int(SplitInt left)
            {
                return left.Int;
            }

            public static implicit operator SplitInt(int left)
            {
                return new SplitInt(left);
            }
            public override string ToString()
            {
                return Int.ToString();
            }
        }
        SplitInt _value;

        public sshort(short value)
        {
            _value = 0;
            SetValue(value);
        }

        private void SetValue(short value)
        {
            // Widening to int sign-extends; only bytes 0 and 1 of ival are used.
            SplitInt ival = value;
            SplitInt scratch;
            do
            {
                scratch = SplitInt.Randomize();
                // Example: 0x1234 with key 0x0F gives byte 0 = 0x12 ^ 0xF0 = 0xE2 and byte 2 =
                // 0x34 ^ 0x0F = 0x3B.
                scratch.Byte0 = (byte)(ival.Byte1 ^ ~scratch.Byte3);
                scratch.Byte2 = (byte)(ival.Byte0 ^ scratch.Byte3);
                // Must follow bytes 0 and 2, since both feed the sum; for the example 0xE2 + 0x3B
                // + 0x0F = 300, kept as 0x2C.
                scratch.Byte1 = CRC(scratch);
                // The loop retries whenever this gives zero, which is reserved for a default
                // sshort.
                scratch.Int ^= BigSalt.Int;
            } while (scratch.Int == 0);

            _value = scratch;
        }

        /// <summary>
        /// The byte cast keeps the low eight bits, so a sum over 255 wraps, as 300 becomes 44.
        /// </summary>
        private static byte CRC(SplitInt work)
        {
            return (byte)(work.Byte0 + work.Byte2 + work.Byte3);
        }

        /// <summary>
        /// After undoing the XOR, byte 2 XOR the key gives the low byte and byte 0 XOR the inverted
        /// key the high byte, so 0x0F3B2CE2 decodes to 0x34 and 0x12, i.e. 0x1234.
        /// </summary>
        public static implicit operator short(sshort right)
        {
            if (right._value.Int == 0)
                return 0;

            SplitInt scratch = right._value;
            scratch.Int ^= BigSalt.Int;
            SplitInt ret = 0;
            ret.Byte0 = (byte)(scratch.Byte2 ^ scratch.Byte3);
            ret.Byte1 = (byte)(scratch.Byte0 ^ ~scratch.Byte3);
            // The sum is recomputed from the stored bytes; if HandleViolation returns, the decoded
            // short is still returned.
            if (scratch.Byte1 != CRC(scratch))
            {
                ProtException.HandleViolation(ViolationType.CRC_Short, scratch.Int, ret.Int);
            }

            // Reads bytes 0 and 1 as one short, so byte 0 = 0xFE with byte 1 = 0xFF gives -2.
            return ret.Short01;
        }

        public static implicit operator sshort(short right)
        {
            return new sshort(right);
        }

        #region Test suite
        /// <summary>
        /// Round-trips all 65,536 short values under the current BigSalt and checks that a default
        /// sshort reads 0.
        /// </summary>
        public static bool TestProtData()
        {
            bool passed = true;
            sshort zero = new();

            if ((short)zero != 0)
                Console.WriteLine($"{zero.GetType().Name} {zero.GetType().Name} failed gave {zero} instead of zero.");

            for (long s = MinValue; s <= MaxValue; s++)
            {
                sshort test = (short)s;

                if ((short)test != s)
                {
                    Console.WriteLine($"{test.GetType().Name} {s} failed giving {test}");
                    passed = false;
                }
            }
            return passed;
        }

        public string ToProtString()
        {
            return $"{ToString()} [{_value.Int}] [{_value.Int:X}]";
        }
        #endregion

        public short Value { get => this; set => SetValue(value); }

        public override string ToString()
        {
            return Value.ToString();
        }

        /// <summary>
        /// Serialized as the plain short; reading re-encodes it with a fresh key.
        /// </summary>
        public void FromBinary(BReader b)
        {
            SetValue(b.ReadShort());
        }

        public void ToBinary(BWriter b)
        {
            b.Wr((short)this);
        }

        public void Parse(string v)
        {
            // Convert.ToInt16 returns 0 for null and throws for text that is not a number in the
            // short range.
            SetValue(Convert.ToInt16(v));
        }

        public string Parse()
        {
            return ToString();
        }

        /// <summary>
        /// Every IConvertible member decodes first, so each call runs the check; only ToDateTime
        /// throws.
        /// </summary>
        public TypeCode GetTypeCode()
        {
            return Value.GetTypeCode();
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            return Value != 0;
        }

        public byte ToByte(IFormatProvider provider)
        {
            return (byte)Value;
        }

        public char ToChar(IFormatProvider provider)
        {
            return (char)Value;
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return Value;
        }

        public double ToDouble(IFormatProvider provider)
        {
            return Value;
        }

        public short ToInt16(IFormatProvider provider)
        {
            return Value;
        }

        public int ToInt32(IFormatProvider provider)
        {
            return Value;
        }

        public long ToInt64(IFormatProvider provider)
        {
            return Value;
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            return (sbyte)Value;
        }

        public float ToSingle(IFormatProvider provider)
        {
            return Value;
        }

        public string ToString(IFormatProvider provider)
        {
            return Value.ToString();
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            return ((IConvertible)Value).ToType(conversionType, provider);
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            return (ushort)Value;
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            return (uint)Value;
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            return (ulong)Value;
        }
    }
}
