/*
 * Callback signature that receives the ErrorReview sender and an ErrorItem.
 */
namespace RALDATIA
{
    public delegate void LinkClickedDelegate(ErrorReview sender,
        ErrorItem item);
}
