/*
 * Byte codes for handler entry points, with none as zero; exit receives one of these.
 */
namespace RALDATIA
{
    public enum MclFunc : byte
    {
        none = 0,
        pre_move = 1,
        post_turn = 2,
        post_move = 3,
        camp_time = 4,
        camp_enc = 5,
        startup = 6
    }
}
