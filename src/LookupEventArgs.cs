using System;

namespace RALDATIA
{
    /// <summary>
    /// The args of LookupEventHandler.
    /// </summary>
    public class LookupEventArgs : EventArgs
    {
    }
}
