namespace RALDATIA.MapDefs
{
    /// <summary>
    /// A direction the party faces, 0 to 3 clockwise from North. It converts to and from the int
    /// that facing4 holds, turning past West back to North.
    /// </summary>
    public struct Facing
    {
        public static readonly Facing North = 0;
        public static readonly Facing East = 1;
        public static readonly Facing South = 2;

        private readonly int _value;

        private Facing(int value)
        {
            _value = value & 3;
        }

        public static implicit operator int(Facing right)
        {
            return right._value;
        }

        public static implicit operator Facing(int right)
        {
            return new Facing(right);
        }
    }
}
