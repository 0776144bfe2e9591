namespace RALDATIA.MapDefs
{
    /// <summary>
    /// One side of a cell, as its W record gives it.
    /// </summary>
    public class Wall
    {
        public string Description { get; set; } = string.Empty;
    }
}
