/*
 * Ushort codes for menu tasks; None is zero and the two tasks are 1 and 2.
 */
namespace RALDATIA
{
    public enum MenuTask : ushort
    {
        None = 0,
        CrystalMaint = 1,
        CrystalInquiry = 2
    }
}
