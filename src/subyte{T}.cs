using System;
using System.Diagnostics;

namespace RALDATIA
{
    /// <summary>
    /// Stores an IConvertible (typically an enum) as a subyte, so its value must fit in a byte.
    /// </summary>
    [DebuggerStepThrough]
    [DebuggerDisplay("{(T)this}")]
    public struct subyte<T> where T : IConvertible
    {
        subyte _value;
        public subyte(T value)
        {
            // Convert.ToByte throws OverflowException when the value lies outside 0..255.
            _value = Convert.ToByte(value);
        }

        public static implicit operator T(subyte<T> right)
        {
            var t = typeof(T);
            // Converting to the underlying type first lets the boxed result be unboxed as the enum
            // T.
            if (t.IsEnum) t = System.Enum.GetUnderlyingType(t);
            return (T)Convert.ChangeType((byte)right._value, t);
        }

        public static implicit operator subyte<T>(T right)
        {
            return new subyte<T>(right);
        }

        public static implicit operator byte(subyte<T> right)
        {
            return right._value;
        }

        public override string ToString()
        {
            return ((T)this).ToString();
        }
    }
}
