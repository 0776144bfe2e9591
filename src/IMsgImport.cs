/*
 * Takes a Msg and returns the Msg produced on import.
 */
namespace RALDATIA
{
    public interface IMsgImport
    {
        Msg MsgImport(Msg msg);
    }
}
