/*
 * Callback signature that receives a CommLoop and a ConnMsg.
 */
namespace RALDATIA
{
    public delegate void IncomingNotificationDelegate(CommLoop loop,
        ConnMsg cm);
}
