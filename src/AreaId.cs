namespace RALDATIA
{
    /// <summary>
    /// The areas of the world by number: the map of an area has the same number in its Gate, its
    /// load_map call and its area record. The areas the five maps lead to, whose maps are not part
    /// of this code, follow in order.
    /// </summary>
    public enum AreaId : byte
    {
        Harbor = 3,
        Tsugaria = 8,
        Gideon = 12,
        CrookedReed = 16,
        Neverwinter = 103,
        Bastille,
        CangelosiCrypt,
        Caverns,
        Cragspire,
        CrookedReedUnder,
        GideonCaves,
        Groves,
        Gulfweed,
        MerappiMarsh,
        Southshire,
        Stonebridge,
        Sydora,
        TempleTrip,
        TipecIsle,
        TwistedForestEast,
        TwistedForestWest
    }
}
