/*
 * Stores an int limited to the 26-bit signed range as an encoded 32-bit word, and decodes it on
 * every read. SetValue splits the magnitude into bytes and mixes them with a salt of 0 to 3 from a
 * random word. It packs the salt, sign, top magnitude bits and low two value bits into byte 0,
 * then XORs the word with BigSalt, a random int shared by all sint values. The implicit int
 * conversion undoes each step in reverse order and reports a mismatch of the low two bits to
 * ProtException.HandleViolation. A stored word of zero is reserved for a default sint and reads as
 * 0.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace RALDATIA
{
    [DebuggerStepThrough]
    [DebuggerDisplay("{Value}")]
    public struct sint : ISecure, IParse, IConvertible
    {
        // Largest sint possible using this packing method.
        public const int MaxValue = (1 << 25) - 1;
        /// <summary>
        /// -2^25 = -33554432; its magnitude still fits because byte 3 of the magnitude keeps two
        /// bits, while MaxValue is 2^25 - 1 = 33554431.
        /// </summary>
        public const int MinValue = -1 << 25;

        // Randomised salt 
        static SplitInt BigSalt = SplitInt.Randomize();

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

            private static Random _salt = new Random();

            public static SplitInt Randomize()
            {
                return new SplitInt(_salt.Next());
            }

            /// <summary>
            /// The salt is 0 to 3; SetValue stores it in bits 5-6 of byte 0, where the decoder
            /// reads it back.
            /// </summary>
            public byte Salt { get => (byte)(Byte0 & 3); }
            public SplitInt(int value) : this()
            {
                Byte0 = Byte1 = Byte2 = Byte3 = 0;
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

        public sint(int value)
        {
            _value = 0;
            SetValue(value);
        }
        private void SetValue(int value)
        {
            if (value < MinValue || value > MaxValue)
            {
                throw new Exception($"Value too small or large, sint.cs line 32. The value was {value}");
            }

            SplitInt work;
            do
            {
                work = SplitInt.Randomize();
                byte salt = work.Salt;
                byte salt5 = (byte)(salt << 5);
                // Magnitude only; the sign goes into bit 4 of byte 0. For MinValue this is 2^25,
                // whose byte 3 is 2.
                SplitInt use = value < 0 ? -value : value;
                unchecked
                {
                    work.Byte1 = (byte)(use.Byte0 ^ salt);
                    // Uses the new Byte1, so this line must follow the one above; the decoder
                    // depends on the same order.
                    work.Byte3 = (byte)(use.Byte1 ^ salt5 ^ ~use.Byte2 ^ ~work.Byte1);
                    work.Byte2 = (byte)(use.Byte2 ^ ~salt5 ^ salt ^ use.Byte0);
                    // Byte 0 holds the salt in bits 5-6, the sign in bit 4, the inverted low bits
                    // of magnitude byte 3 in bits 2-3 and value & 3 as a check in bits 0-1.
                    // Example: 5 with salt 1 gives 0x20 + 0 + 0x0C + 1 = 0x2D and the other bytes
                    // 0x04, 0xDB and 0x24, so 0x24DB042D before the XOR.
                    work.Byte0 = (byte)(((salt << 5)) + ((value < 0) ? 0x10 : 0) + (((byte)(~use.Byte3 & 3)) << 2) + (value & 3));
                }
                // The loop retries with a new salt whenever this gives zero, which is reserved for
                // a default sint.
                work.Int ^= BigSalt.Int;
            } while (work.Int == 0);
            _value = work;
        }

        /// <summary>
        /// Result byte 0 comes from Byte1, byte 2 needs that byte 0, and byte 1 needs byte 2, so
        /// these lines must stay in order. For 0x24DB042D, salt 1 gives bytes 5, 0 and 0, and bits
        /// 2-3 of 0x2D give byte 3 = 0, so 5.
        /// </summary>
        public static implicit operator int(sint right)
        {
            if (right._value.Int == 0)
                return 0;

            SplitInt work = right._value;
            work.Int ^= BigSalt.Int;
            byte salt = (byte)(work.Byte0 >> 5);
            byte salt5 = (byte)(salt << 5);
            SplitInt ret = 0;

            unchecked
            {
                ret.Byte0 = (byte)(work.Byte1 ^ salt);
                ret.Byte2 = (byte)(work.Byte2 ^ ret.Byte0 ^ salt ^ ~salt5);
                ret.Byte1 = (byte)(work.Byte3 ^ ~work.Byte1 ^ ~ret.Byte2 ^ (salt5));
                ret.Byte3 = (byte)(~(work.Byte0 >> 2) & 3);
            }

            // Negation comes before the check because bits 0-1 hold the low two bits of the signed
            // value.
            if ((work.Byte0 & 0x10) > 0) ret.Int = -ret.Int;

            if ((work.Byte0 & 3) != (ret.Int & 3))
            {
                // If HandleViolation returns, the decoded value is still returned.
                ProtException.HandleViolation(ViolationType.CRC_Int, work.Int, ret.Int);
            }

            return ret.Int;
        }

        public static implicit operator sint(int right)
        {
            return new sint(right);
        }

        #region Test suite
        public static bool TestProtData()
        {
            bool passed = true;
            sint zero = new();

            if (zero != 0)
                Console.WriteLine($"{zero.GetType().Name} {zero.GetType().Name} failed gave {zero} instead of zero.");

            // Round-trips all 2^26 values in range, about 67 million, under the current BigSalt.
            for (long s = MinValue; s <= MaxValue; s++)
            {
                sint test = (int)s;

                if (test != s)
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

        public int Value { get => this; set => SetValue(value); }

        public override string ToString()
        {
            return ((int)this).ToString();
        }

        /// <summary>
        /// Serialized as the plain int; reading re-encodes it, and a value outside the sint range
        /// makes SetValue throw.
        /// </summary>
        public void FromBinary(BReader b)
        {
            SetValue(b.ReadInt());
        }

        public void ToBinary(BWriter b)
        {
            b.Wr((int)this);
        }

        public void Parse(string v)
        {
            // Convert.ToInt32 returns 0 for null and throws for non-numeric or out-of-Int32 text;
            // Int32 values beyond the sint range throw in SetValue.
            SetValue(Convert.ToInt32(v));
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
            return (short)Value;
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
