/*
 * Holds an IConvertible value, such as an enum, as a sint and converts it back to T on read, so it
 * keeps sint's encoding, range limit and check.
 */
using System;
using System.Diagnostics;

namespace RALDATIA
{
    [DebuggerStepThrough]
    [DebuggerDisplay("{Enum}")]
    public struct sint<T> where T : IConvertible
    {
        sint _value;
        public sint(T value)
        {
            _value = Convert.ToInt32(value);
        }

        public static implicit operator T(sint<T> right)
        {
            var t = typeof(T);
            // ChangeType cannot target an enum type, so enums go through their underlying type;
            // unboxing that result to T works.
            if (t.IsEnum) t = System.Enum.GetUnderlyingType(t);
            return (T)Convert.ChangeType((int)right._value, t);
        }

        public static implicit operator sint<T>(T right)
        {
            return new sint<T>(right);
        }

        public static implicit operator int(sint<T> right)
        {
            return right._value.Value;
        }
        public T Enum { get => this; set => this = (sint<T>)value; }

        public override string ToString()
        {
            return ((T)this).ToString();
        }
    }
}
