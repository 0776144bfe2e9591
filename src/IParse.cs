using System;

namespace RALDATIA
{
    /// <summary>
    /// Parse sees the same "value string" on input/output that would be in the
    /// CsvBuilder.
    /// </summary>
    public interface IParse
    {
        void Parse(String v);
        /// <summary>
        /// Returns the same value string that Parse(String) accepts, so the two overloads
        /// round-trip.
        /// </summary>
        String Parse();
    }
}
