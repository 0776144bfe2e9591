using System.Diagnostics;

namespace RALDATIA
{
    /// <summary>
    /// Holds a ushort as an sshort with the same bits, so it is scrambled and checked the same way.
    /// </summary>
    [DebuggerStepThrough]
    [DebuggerDisplay("{Value}")]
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

        public ushort Value { get => this; set => this = value; }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
