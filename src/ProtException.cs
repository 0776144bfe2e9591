using System;

namespace RALDATIA
{
    /// <summary>
    /// Raised when a secure value's stored bits were changed: it carries the violation type, the
    /// stored bits and the value they decoded to.
    /// </summary>
    public class ProtException : Exception
    {
        public ViolationType Type { get; }
        public object Stored { get; }
        public object Value { get; }

        public ProtException(ViolationType type, object stored, object value)
            : base($"Protected data failed its check ({type}): stored {stored}, decoded {value}.")
        {
            Type = type;
            Stored = stored;
            Value = value;
        }

        /// <summary>
        /// Stops the read of a tampered value by throwing a ProtException.
        /// </summary>
        public static void HandleViolation(ViolationType type, object stored, object value)
        {
            throw new ProtException(type, stored, value);
        }
    }
}
