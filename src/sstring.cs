using System.Diagnostics;

namespace RALDATIA
{
    /// <summary>
    /// The text field of the records. It holds its text as given; a default instance reads as the
    /// empty string.
    /// </summary>
    [DebuggerStepThrough]
    [DebuggerDisplay("{Value}")]
    public struct sstring
    {
        public static readonly sstring Empty = string.Empty;

        readonly string _value;
        public sstring(string value)
        {
            _value = value;
        }

        public static implicit operator string(sstring right)
        {
            return right._value ?? string.Empty;
        }

        public static implicit operator sstring(string right)
        {
            return new sstring(right);
        }

        public string Value => this;

        public int Length => Value.Length;

        /// <summary>
        /// Compares the texts ordinally, so case counts.
        /// </summary>
        public int CompareTo(sstring other)
        {
            return string.CompareOrdinal(Value, other.Value);
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
