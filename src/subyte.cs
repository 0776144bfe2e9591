using System.Diagnostics;

namespace RALDATIA
{
    /// <summary>
    /// Holds a byte as an ssbyte with the same bits, so it is scrambled and checked the same way.
    /// </summary>
    [DebuggerStepThrough]
    [DebuggerDisplay("{(byte)this}")]
    public struct subyte
    {
        ssbyte _value;
        public subyte(byte value)
        {
            _value = unchecked((sbyte)value);
        }

        public static implicit operator byte(subyte right)
        {
            return unchecked((byte)(sbyte)right._value);
        }

        public static implicit operator subyte(byte right)
        {
            return new subyte(right);
        }

        public override string ToString()
        {
            return ((byte)this).ToString();
        }
    }
}
