namespace RALDATIA
{
    /// <summary>
    /// One entry of an ErrorReview.
    /// </summary>
    public class ErrorItem
    {
    }
}
