namespace RALDATIA
{
    /// <summary>
    /// The error list that raises LinkClickedDelegate.
    /// </summary>
    public class ErrorReview
    {
    }
}
