/*
 * Byte codes for combinations of first, middle and last words, with All as zero.
 */
namespace RALDATIA
{
    public enum IdentifiedWord : byte
    {
        All,
        MiddleLast, 
        FirstLast, 
        Last,
        FirstMiddle,
        Middle, 
        First
    }
}
