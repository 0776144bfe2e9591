/*
 * Event handler in the sender-plus-args pattern, carrying LookupEventArgs.
 */
namespace RALDATIA
{
    public delegate void LookupEventHandler(object sender, 
        LookupEventArgs args);
}
