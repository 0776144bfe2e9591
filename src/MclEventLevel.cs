/*
 * Byte codes for where an event applies: area is 11, cell is 12 and wall is 13.
 */
using System;

namespace RALDATIA
{
    [Flags]
    public enum MclEventLevel : byte
    {
        None = 0,
        Area = 11,
        Cell = 12,
        Wall = 13
    }
}
