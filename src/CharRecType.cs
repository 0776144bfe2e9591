namespace RALDATIA
{
    /// <summary>
    /// A character: the record that CharList holds and IMclHandler.character gives the map
    /// scripts.
    /// </summary>
    public class CharRecType
    {
        public sstring Name;
        public sbool Male;
        public sbool Evil;
        public subyte<CharRace> Race;
        public sint Platinum;
        /// <summary>
        /// The thief's find/remove-traps skill.
        /// </summary>
        public ssbyte FindRemoveTraps;
        public CharRecProfessions Professions = new CharRecProfessions();
    }
}
