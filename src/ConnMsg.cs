namespace RALDATIA
{
    /// <summary>
    /// A message received on a CommLoop.
    /// </summary>
    public class ConnMsg
    {
    }
}
