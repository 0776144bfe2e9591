/*
 * Holds an IConvertible value, such as an enum, as an ssbyte and converts it back to T on read, so
 * it shares ssbyte's encoding and check.
 */
using System;
using System.Diagnostics;

namespace RALDATIA
{
    [DebuggerStepThrough]
    [DebuggerDisplay("{Enum}")]
    public struct ssbyte<T> where T : IConvertible
    {
        ssbyte _value;
        public ssbyte(T value)
        {
            // Convert.ToSByte throws OverflowException for values outside -128 to 127.
            _value = Convert.ToSByte(value);
        }

        public static implicit operator T(ssbyte<T> right)
        {
            var t = typeof(T);
            // ChangeType cannot target an enum type, so enums go through their underlying type;
            // unboxing that result to T works.
            if (t.IsEnum) t = System.Enum.GetUnderlyingType(t);
            return (T)Convert.ChangeType((sbyte)right._value, t);
        }

        public static implicit operator ssbyte<T>(T right)
        {
            return new ssbyte<T>(right);
        }

        public static implicit operator ssbyte<T>(sbyte right)
        {
            // Bypasses T: the sbyte is encoded directly through ssbyte's own implicit conversion.
            return new ssbyte<T> { _value = right };
        }

        public static implicit operator sbyte(ssbyte<T> right)
        {
            return right._value.Value;
        }
        public static explicit operator int(ssbyte<T> right)
        {
            return right._value.Value;
        }
        public T Enum { get => this; set => this = (ssbyte<T>)value; }

        public override string ToString()
        {
            return ((T)this).ToString();
        }
    }
}
