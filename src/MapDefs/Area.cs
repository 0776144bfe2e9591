namespace RALDATIA.MapDefs
{
    /// <summary>
    /// The squares of a map, by x and y, as MapLoader reads them from the map's records.
    /// </summary>
    public class Area
    {
        private Cell[,] _cells;

        public Area()
        {
            Resize(16, 16);
        }

        public int Width => _cells.GetLength(0);
        public int Height => _cells.GetLength(1);

        public Cell this[int x, int y]
        {
            get { return _cells[x, y]; }
            set { _cells[x, y] = value; }
        }

        /// <summary>
        /// Starts over with the given size, every square holding the default cell with four
        /// default walls.
        /// </summary>
        public void Resize(int width, int height)
        {
            _cells = new Cell[width, height];
            for (var x = 0; x < width; x++)
                for (var y = 0; y < height; y++)
                    _cells[x, y] = new Cell(new[] { new Wall(), new Wall(), new Wall(), new Wall() });
        }
    }
}
