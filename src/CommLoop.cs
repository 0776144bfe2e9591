namespace RALDATIA
{
    /// <summary>
    /// The connection loop that raises IncomingNotificationDelegate.
    /// </summary>
    public class CommLoop
    {
    }
}
