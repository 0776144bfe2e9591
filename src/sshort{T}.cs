/*
 * Holds an IConvertible value, such as an enum, as an sshort and converts it back to T on read, so
 * it shares sshort's encoding and check.
 */
using System;
using System.Diagnostics;

namespace RALDATIA
{
    [DebuggerStepThrough]
    [DebuggerDisplay("{Enum}")]
    public struct sshort<T> where T : IConvertible
    {
        sshort _value;
        public sshort(T value)
        {
            // Convert.ToInt16 throws OverflowException for values outside the short range.
            _value = Convert.ToInt16(value);
        }

        public static implicit operator T(sshort<T> right)
        {
            var t = typeof(T);
            // ChangeType cannot target an enum type, so enums go through their underlying type;
            // unboxing that result to T works.
            if (t.IsEnum) t = System.Enum.GetUnderlyingType(t);
            return (T)Convert.ChangeType((short)right._value, t);
        }

        public static implicit operator sshort<T>(T right)
        {
            return new sshort<T>(right);
        }

        public static implicit operator short(sshort<T> right)
        {
            return right._value.Value;
        }
        public static explicit operator int(sshort<T> right)
        {
            return right._value.Value;
        }

        public T Enum { get => this; set => this = (sshort<T>)value; }

        public override string ToString()
        {
            return ((T)this).ToString();
        }
    }
}
