using System;

namespace RALDATIA.MapDefs
{
    /// <summary>
    /// Marks a BaseMap class as a map the host can load.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class MapAttribute : Attribute
    {
    }
}
