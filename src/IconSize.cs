/*
 * Byte codes for icon footprints, with None as the zero default.
 */
namespace RALDATIA
{
    public enum IconSize : byte
    {
        None,
        Icon1x1,
        Icon1x2,
        Icon2x1,
        Icon2x2
    }
}
