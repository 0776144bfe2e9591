using System.Diagnostics;

namespace RALDATIA
{
    /// <summary>
    /// Holds a ushort as an sshort with the same bits, so it is scrambled and checked the same way.
    /// </summary>
    [DebuggerStepThrough]
    [DebuggerDisplay("{(ushort)this}")]
    public struct sushort
    {
        sshort _value;
        public sushort(ushort value)
        {
            _value = unchecked((short)value);
        }

        public static implicit operator ushort(sushort right)
        {
            return unchecked((ushort)(short)right._value);
        }

        public static implicit operator sushort(ushort right)
        {
            return new sushort(right);
        }

        public override string ToString()
        {
            return ((ushort)this).ToString();
        }
    }
}
