namespace RALDATIA
{
    /// <summary>
    /// The memory locations of the map scripts' variables, as IMclHandler.GetValue and StoreValue
    /// take them. The host keeps them, so they last between hooks; it sets the position, the time,
    /// the area the party came from and the combat outcome, and reads what a script left there.
    /// </summary>
    public enum MemLoc
    {
        pos_x = 1,
        pos_y,
        facing4,
        prev_x,
        prev_y,
        prev_ecl,
        off_map,
        blocked,
        search,
        safe,
        time_hours,
        time_days,
        party256,
        party257,
        party258,
        party259,
        party263,
        user256,
        varlist889,
        varlist890,
        lost,
        const_floors,
        const_ground,
        const_indoor_combat_wall,
        const_outdoor_combat_wall,
        roof_col,
        sky_col,
        morale,
        train,
        rest_check,
        rest_prob,
        other_combat,
        how_combat,
        winner,
        max_range,
        surprise,
        head_num,
        shop_type,
        sale_factor
    }
}
