namespace RALDATIA.MapDefs
{
    /// <summary>
    /// One square of an area, as its C record gives it, with its four walls indexed by direction
    /// (see Facing).
    /// </summary>
    public class Cell
    {
        public Cell(Wall[] walls)
        {
            Walls = walls;
        }

        /// <summary>
        /// The low 7 bits are the zone the scripts switch on; bit 7 is a flag.
        /// </summary>
        public byte Special { get; set; }
        public string Description { get; set; } = string.Empty;
        public Wall[] Walls { get; }
    }
}
