namespace RALDATIA
{
    public enum MclEventType : byte
    {
        None = 0,
        Enter = 21, // matches 13h handling bit for cell only(v1.01.00)
        Bump = 22,  // matches 14h handling bit for wall only(v1.01.00)
        Face = 23,  // matches 15h handling bit for area only(v1.01.00))
        Leave = 24,

        /// <summary>
        /// Rest codes form a second group starting at 31. The movement codes occupy 21 to 24.
        /// </summary>
        RestFail = 31,
        RestCheck = 32,
        RestProbability = 33
    }
}
