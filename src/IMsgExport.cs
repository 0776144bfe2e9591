/*
 * Takes a Msg and returns the Msg to be exported.
 */
namespace RALDATIA
{
    public interface IMsgExport
    {
        Msg MsgExport(Msg msg);
    }
}
