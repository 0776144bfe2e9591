/*
 * Stores a bool as an encoded byte rather than as the bool itself, and decodes it on every read.
 * SetValue hides the bit at a randomly chosen position in the high nibble. It records that
 * position and a two-bit check in the low nibble, then XORs the byte with BigSalt, a random byte
 * shared by all sbool values. The implicit bool conversion reverses these steps and reports a
 * check mismatch to ProtException.HandleViolation. A stored byte of zero is reserved for a default
 * sbool and reads as false. Value, ToString, serialization and IConvertible all pass through these
 * two conversions.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace RALDATIA
{
    /// <summary>
    /// Each write draws a fresh random byte, so writing the same bool twice usually leaves a
    /// different stored byte.
    /// </summary>
    [DebuggerStepThrough]
    [DebuggerDisplay("{Value}")]
    public struct sbool : IConvertible, ISecure, IParse
    {
        // Randomised salt 
        static SplitByte BigSalt = SplitByte.Randomize();

        /// <summary>
        /// Wraps the one stored byte and exposes its high and low nibbles as ByteH and ByteL, which
        /// SetValue and the bool conversion edit in place.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        [DebuggerStepThrough]
        private struct SplitByte
        {
            [FieldOffset(0)]
            public byte Byte;

            private static Random _salt = new Random();

            public static SplitByte Randomize()
            {
                // Random.Next returns a non-negative int; the cast keeps its low eight bits, so
                // any byte 0 to 255 can come out.
                return new SplitByte((byte)_salt.Next());
            }

            #region Byte H & L
            /// <summary>
            /// Selects the upper four bits of <see cref="Byte"/>.
            /// </summary>
            public byte ByteH
            {
                get { return (byte)((Byte & 0b11110000) >> 4); }
                // Shifts the new nibble into bits 4-7 and keeps bits 0-3, e.g. Byte 0x5B with
                // value 13 becomes 0xDB; bits of value above the fourth are dropped.
                set { Byte = (byte)((((value << 4) & 0b11110000) + (Byte & 0b00001111))); }
            }
            /// <summary>
            /// Selects the lower four bits of <see cref="Byte"/>.
            /// </summary>
            public byte ByteL
            {
                get { return (byte)(Byte & 0b00001111); }
                set { Byte = (byte)((value & 0b00001111) + (Byte & 0b11110000)); }
            }
            #endregion

            public SplitByte(byte value)
            {
                Byte = value;
            }
            public static implicit operator byte(SplitByte left)
            {
                return left.Byte;
            }

            public static implicit operator SplitByte(byte left)
            {
                return new SplitByte(left);
            }
            public override string ToString()
            {
                return Byte.ToString();
            }
        }
        SplitByte _value;

        public sbool(bool value)
        {
            // A struct constructor must assign every field before an instance method such as
            // SetValue can run on this.
            _value = 0;
            SetValue(value);
        }

        /// <summary>
        /// The low two bits of the random low nibble pick a bit position 0-3 in the high nibble,
        /// and that bit is set or cleared to match value. The low nibble is then rewritten as salt
        /// in bits 0-1 and (ByteH + salt) mod 4 in bits 2-3. Example: random 0x5B gives salt 3,
        /// mask 8, ByteH 5|8 = 13 and check (13+3)&amp;3 = 0, so 0xD3 before the XOR.
        /// </summary>
        private void SetValue(bool value)
        {
            SplitByte work;
            do
            {
                work = SplitByte.Randomize();
                byte salt = (byte)(work.ByteL & 3);
                byte mask = (byte)(1 << salt);
                if (value)
                    work.ByteH |= mask;
                else
                    work.ByteH = (byte)((work.ByteH & ~mask));
                work.ByteL = (byte)(salt + (((work.ByteH + salt) & 3) << 2));
                // Decoding XORs the same BigSalt back. The loop retries when the result is zero,
                // because zero means a default sbool and would read as false without any check.
                work.Byte ^= BigSalt.Byte;
            } while (work.Byte == 0);
            _value = work;
        }


        /// <summary>
        /// Undoes the XOR, reads the salt from bits 0-1 and takes the high-nibble bit at that
        /// position as the result. For the 0xD3 example, salt 3 and 13 &amp; 8 = 8 give true, and
        /// bits 2-3 (0) match (13+3)&amp;3.
        /// </summary>
        public static implicit operator bool(sbool right)
        {
            // If we have an empty sbool, return false
            // This solves the class.class issue of having a newobject.new
            // not being called.
            if (right._value.Byte == 0)
                return false;

            SplitByte work = right._value;
            work.Byte ^= BigSalt.Byte;
            byte salt = (byte)(work.ByteL & 3);
            byte mask = (byte)(1 << salt);
            bool value = (work.ByteH & mask) == mask;
            // On a mismatch HandleViolation gets the un-salted byte and the decoded bit; if it
            // returns, that bit is still the result.
            if (((work.ByteL >> 2) & 3) != ((work.ByteH + salt) & 3))
            {
                ProtException.HandleViolation(ViolationType.CRC_Bool, work.Byte, value);
            }
            return value;
        }
        public static implicit operator sbool(bool right)
        {
            return new sbool(right);
        }

        #region Test suite
        /// <summary>
        /// Sets the shared BigSalt to each of the 256 byte values in turn, checking under each that
        /// a default sbool reads false and that true and false round-trip.
        /// </summary>
        public static bool TestProtData()
        {
            bool passed = true;
            for (int i = 0; i <= byte.MaxValue; i++)
            {
                BigSalt = (SplitByte)(byte)i;
                sbool work = new sbool();
                if (work.Value)
                    Console.WriteLine($"{work.GetType().Name} {work.GetType().Name} failed gave {work} instead of zero.");

                for (long sb = 0; sb <= 1; sb++)
                {
                    bool b = sb == 1;
                    sbool test = b;

                    if (test != b)
                    {
                        Console.WriteLine($"{test.GetType().Name} {sb} failed giving {test} @ {BigSalt.Byte} {test._value}");
                        passed = false;
                    }
                }

            }
            return passed;
        }
        #endregion


        public string ToProtString()
        {
            return $"{ToString()} [{_value.Byte}] [{_value.Byte:X}]";
        }

        public bool Value { get => this; set => SetValue(value); }

        public override string ToString()
        {
            return Value.ToString();
        }

        /// <summary>
        /// The stream carries the plain bool, not the encoded byte, so data read back is re-encoded
        /// under the current BigSalt.
        /// </summary>
        public void FromBinary(BReader b)
        {
            SetValue(b.ReadBool());
        }

        public void ToBinary(BWriter b)
        {
            b.Wr((bool)this);
        }

        public void Parse(string v)
        {
            // Convert.ToBoolean accepts "True" or "False" in any case with surrounding white
            // space, returns false for null and throws FormatException for other text.
            SetValue(Convert.ToBoolean(v));
        }

        public string Parse()
        {
            return ToString();
        }

        /// <summary>
        /// Among the IConvertible members only ToBoolean, ToString, ToType and GetTypeCode return a
        /// result; every other conversion throws InvalidCastException.
        /// </summary>
        public ulong ToUInt64(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public double ToDouble(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public float ToSingle(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            return Value;
        }

        public int ToInt32(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public short ToInt16(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        string IConvertible.ToString(IFormatProvider provider)
        {
            return Value.ToString();
        }

        public byte ToByte(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public char ToChar(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public long ToInt64(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public TypeCode GetTypeCode()
        {
            return TypeCode.Boolean;
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            // Delegates to bool's own IConvertible, so ToType follows bool's conversion rules
            // rather than the throwing members here.
            return ((IConvertible)Value).ToType(conversionType, provider);
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }
    }
}
