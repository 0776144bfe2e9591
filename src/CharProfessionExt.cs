namespace RALDATIA
{
    public static class CharProfessionExt
    {
        public static bool IsSingleProfession(this CharProfession prof)
        {
            return prof >= CharProfession.Priest && prof <= CharProfession.Monk;
        }

        /// <summary>
        /// The single professions that make up a profession: itself for a single one, none for
        /// None.
        /// </summary>
        public static CharProfession[] ToArray(this CharProfession prof)
        {
            if (prof == CharProfession.PriestRanger) return new[] { CharProfession.Priest, CharProfession.Ranger };
            return prof.IsSingleProfession() ? new[] { prof } : new CharProfession[0];
        }

        /// <summary>
        /// The word that names the profession.
        /// </summary>
        public static sstring ToWord(this CharProfession prof)
        {
            return prof.ToString();
        }
    }
}
