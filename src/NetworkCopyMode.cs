/*
 * Three copy modes, Include, BySelect and Exclude, valued 0 to 2 in declaration order.
 */
namespace RALDATIA
{
    public enum NetworkCopyMode
    {
        Include,
        BySelect,
        Exclude
    }
}
