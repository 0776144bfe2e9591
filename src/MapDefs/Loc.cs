namespace RALDATIA.MapDefs
{
    /// <summary>
    /// A square of an area: the area's number and the x and y of the square.
    /// </summary>
    public struct Loc
    {
        public Loc(int area, int x, int y)
        {
            Area = (AreaId)area;
            X = x;
            Y = y;
        }

        public AreaId Area { get; }
        public int X { get; }
        public int Y { get; }
    }
}
