using System;

namespace RALDATIA
{
    /// <summary>
    /// The outcome of the last comparison a map script made: how the first value stood to the
    /// second.
    /// </summary>
    public struct CompareResults
    {
        private readonly int _sign;

        /// <summary>
        /// Takes a CompareTo result: below zero, zero or above zero.
        /// </summary>
        public CompareResults(int compareTo)
        {
            _sign = Math.Sign(compareTo);
        }

        public bool eq => _sign == 0;
        public bool ne => _sign != 0;
        public bool lt => _sign < 0;
        public bool gt => _sign > 0;
        public bool le => _sign <= 0;
        public bool ge => _sign >= 0;
    }
}
