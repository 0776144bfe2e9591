/*
 * Stores an sbyte in an encoded 16-bit word and decodes it on every read. SetValue takes a random
 * non-zero four-bit delta from the low nibble of byte 0 and uses it to hide the value's two
 * nibbles in byte 0's high nibble and byte 1's low nibble. It puts a four-bit sum check in byte
 * 1's high nibble, then XORs byte 1 alone with the high byte of BigSalt, a random word shared by
 * all ssbyte values. The implicit sbyte conversion reverses this and reports a failed check to
 * ProtException.HandleViolation. A stored word of zero is reserved for a default ssbyte and reads
 * as 0.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace RALDATIA
{
    [DebuggerStepThrough]
    [DebuggerDisplay("{Value}")]
    public struct ssbyte : ISecure, IParse, IConvertible
    {
        // Largest ssbyte possible using this packing method.
        public const sbyte MaxValue = sbyte.MaxValue;
        public const sbyte MinValue = sbyte.MinValue;

        // Randomised salt 
        static SplitShort BigSalt = SplitShort.Randomize();

        /// <summary>
        /// Overlays the 16-bit Short with its two bytes, unsigned and signed; the nibble properties
        /// read and write halves of Byte0 and Byte1 in place.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        [DebuggerStepThrough]
        private struct SplitShort
        {
            [FieldOffset(0)]
            public short Short;

            [FieldOffset(0)]
            public byte Byte0;
            [FieldOffset(1)]
            public byte Byte1;

            [FieldOffset(0)]
            public sbyte SByte0;
            [FieldOffset(1)]
            public sbyte SByte1;

            private static Random _salt = new Random();

            public static SplitShort Randomize()
            {
                // The cast keeps the low 16 bits of the non-negative int from Random.Next.
                return new SplitShort((short)_salt.Next());
            }

            #region Byte0 & Byte1 H & L
            /// <summary>
            /// Selects the upper four bits of <see cref="Byte0"/>.
            /// </summary>
            public byte Byte0H
            {
                get { return (byte)((Byte0 & 0b11110000) >> 4); }
                set { Byte0 = (byte)((((value << 4) & 0b11110000) + (Byte0 & 0b00001111))); }
            }
            /// <summary>
            /// Selects the lower four bits of <see cref="Byte0"/>.
            /// </summary>
            public byte Byte0L
            {
                get { return (byte)(Byte0 & 0b00001111); }
                set { Byte0 = (byte)((value & 0b00001111) + (Byte0 & 0b11110000)); }
            }
            /// <summary>
            /// Selects the upper four bits of <see cref="Byte1"/>.
            /// </summary>
            public byte Byte1H
            {
                get { return (byte)((Byte1 & 0b11110000) >> 4); }
                set { Byte1 = (byte)((((value << 4) & 0b11110000) + (Byte1 & 0b00001111))); }
            }
            /// <summary>
            /// Selects the lower four bits of <see cref="Byte1"/>.
            /// </summary>
            public byte Byte1L
            {
                get { return (byte)(Byte1 & 0b00001111); }
                set { Byte1 = (byte)((value & 0b00001111) + (Byte1 & 0b11110000)); }
            }
            #endregion
            public SplitShort(short value) : this()
            {
                Byte0 = Byte1 = 0;
                SByte0 = SByte1 = 0;
                Short = value;
            }
            public static implicit operator short(SplitShort left)
            {
                return left.Short;
            }

            public static implicit operator SplitShort(short left)
            {
                return new SplitShort(left);
            }
            public override string ToString()
            {
                return Short.ToString();
            }
        }
        SplitShort _value;

        public ssbyte(sbyte value)
        {
            _value = 0;
            SetValue(value);
        }
        private void SetValue(sbyte value)
        {
            SplitShort work = SplitShort.Randomize();
            // Byte 0 is never XORed with BigSalt, so a non-zero low nibble there keeps the stored
            // word from ever being zero, leaving zero to mean a default ssbyte.
            while (work.Byte0L == 0)
                work = SplitShort.Randomize();

            // Widening to short sign-extends, so Byte0 holds the value's two's-complement byte,
            // e.g. -3 gives 0xFD.
            SplitShort use = value;
            byte delta = work.Byte0L;
            unchecked
            {
                // Example: -3 with delta 6 gives Byte0H = (~0xD ^ 6) & 0xF = 4 and Byte1L = (0xF ^
                // ~6) & 0xF = 6.
                work.Byte0H = (byte)(~use.Byte0L ^ delta);
                work.Byte1L = (byte)(use.Byte0H ^ ~delta);

                // The setter keeps only the low 4 bits of Byte0L + Byte0H + Byte1L. It must run after
                // Byte0H and Byte1L are set, because both feed the sum.
                work.Byte1H = CRC(work);
            }
            // Byte 0 stays un-salted because the decoder reads delta from it before anything else.
            work.Byte1 ^= BigSalt.Byte1;

            _value = work;
        }

        /// <summary>
        /// Sums three nibbles as a byte, so the result can reach 45; callers keep only the low four
        /// bits. For the -3 example, 6 + 4 + 6 = 16 is stored as 0.
        /// </summary>
        private static byte CRC(SplitShort work)
        {
            return (byte)(work.Byte0L + work.Byte0H + work.Byte1L);
        }


        /// <summary>
        /// Undoes the byte 1 XOR, reads delta from byte 0 and inverts each nibble step. With delta
        /// 6, nibbles 4 and 6 decode to 0xD and 0xF, so SByte0 reads 0xFD as -3.
        /// </summary>
        public static implicit operator sbyte(ssbyte right)
        {
            if (right._value.Short == 0)
                return 0;

            SplitShort work = right._value;
            work.Byte1 ^= BigSalt.Byte1;
            SplitShort ret = 0;
            byte delta = work.Byte0L;

            unchecked
            {
                ret.Byte0L = (byte)(~work.Byte0H ^ delta);
                ret.Byte0H = (byte)(work.Byte1L ^ ~delta);
            }

            // The mask matches the setter's truncation; if HandleViolation returns, the decoded
            // value is still returned.
            if (work.Byte1H != (CRC(work) & 0b1111))
            {
                ProtException.HandleViolation(ViolationType.CRC_SByte, work.Short, ret.Short);
            }

            return ret.SByte0;
        }

        public static implicit operator ssbyte(sbyte right)
        {
            return new ssbyte(right);
        }


        #region Test suite
        /// <summary>
        /// Tries all 65,536 BigSalt words with all 256 sbyte values, about 16.8 million round
        /// trips, and checks under each salt that a default ssbyte reads 0.
        /// </summary>
        public static bool TestProtData()
        {
            bool passed = true;
            
            for (int mask = short.MinValue; mask <= short.MaxValue; mask++)
            {
                BigSalt = (SplitShort)(short)mask;
                ssbyte zero = new();

                if ((sbyte)zero != 0)
                    Console.WriteLine($"{zero.GetType().Name} {zero.GetType().Name} failed gave {zero} instead of zero.");

                for (long s = MinValue; s <= MaxValue; s++)
                {
                    ssbyte test = (sbyte)s;

                    if ((sbyte)test != s)
                    {
                        Console.WriteLine($"{test.GetType().Name} {s} failed giving {test}");
                        passed = false;
                    }
                }

            }
            return passed;
        }

        public string ToProtString()
        {
            return $"{ToString()} [{_value.Short}] [{_value.Short:X}]";
        }
        #endregion

        public sbyte Value { get => this; set => SetValue(value); }

        public override string ToString()
        {
            return Value.ToString();
        }

        /// <summary>
        /// Serialized as the plain sbyte; reading re-encodes it with a fresh delta.
        /// </summary>
        public void FromBinary(BReader b)
        {
            SetValue(b.ReadSByte());
        }

        public void ToBinary(BWriter b)
        {
            b.Wr((sbyte)this);
        }

        public void Parse(string v)
        {
            // Convert.ToSByte returns 0 for null and throws for text that is not a number in -128
            // to 127.
            SetValue(Convert.ToSByte(v));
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
            return Value;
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
