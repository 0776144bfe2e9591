/*
 * Tests CharRecProfessions, which keeps a level for each profession in its current and previous
 * classes, and CharList, a character list whose navigation wraps around. The profession tests
 * build a record with Clear, write CurrentLevel or PreviousLevel slots by the profession's int
 * value, and check the derived queries. Most then pass the record through RoundTrip, so ToXml and
 * FromXml must agree. One test reads hand-written XML in older layouts.
 */
using System.Linq;
using Xunit;

namespace RALDATIA.Tests
{
    public class CharacterTests
    {
        /// <summary>
        /// Reads into a new record rather than back into p, so each assertion on the result depends
        /// on the value having passed through the XML.
        /// </summary>
        static CharRecProfessions RoundTrip(CharRecProfessions p)
        {
            var wr = new XWriter("Professions");
            p.ToXml(wr);
            var back = new CharRecProfessions();
            back.FromXml(new XNode(wr.ToString()));
            return back;
        }

        /// <summary>
        /// The expected ten-entry arrays fix the array length at ten and put Priest at slot 0 and
        /// Ranger at slot 7.
        /// </summary>
        static int[] Levels(CharRecProfessions p) => p.CurrentLevel.Select(l => (int)l).ToArray();

        [Fact]
        public void ProfessionsKeepTheirLevels()
        {
            var multi = new CharRecProfessions();
            multi.Clear(CharProfession.PriestRanger);
            Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 1, 0, 0 }, Levels(multi));
            Assert.True(multi.IsMultiProfession());
            Assert.False(multi.CanHaveSecondProfession);
            multi.CurrentLevel[(int)CharProfession.Priest] = LevelType.LEVEL5;
            multi.CurrentLevel[(int)CharProfession.Ranger] = LevelType.LEVEL3;
            // CurSingleLevel and CurSingleClass pick Priest at 5, which is both the first set slot
            // and the higher level, so this case does not tell those two rules apart.
            Assert.Equal("5/3", multi.ToLevelString());
            Assert.Equal("PriestRanger", multi.ToNameString());
            Assert.Equal(LevelType.LEVEL5, multi.CurSingleLevel());
            Assert.Equal(CharProfession.Priest, multi.CurSingleClass());
            Assert.True(multi.Is(CharProfession.Ranger, LevelType.LEVEL3));
            Assert.False(multi.Is(CharProfession.Ranger, LevelType.LEVEL4));

            // Clone must copy the level array: MaxMeUp lifts both parts of the original to 11,
            // while the copy still reads 5/3.
            var copy = multi.Clone();
            multi.MaxMeUp();
            Assert.Equal(new[] { 11, 0, 0, 0, 0, 0, 0, 11, 0, 0 }, Levels(multi));
            Assert.Equal(LevelType.LEVEL11, (LevelType)multi.HighestLevel);
            Assert.Equal("5/3", copy.ToLevelString());

            var back = RoundTrip(copy);
            Assert.Equal(Levels(copy), Levels(back));
            Assert.Equal(CharProfession.PriestRanger, back.clss);
            Assert.Equal(LevelType.LEVEL5, (LevelType)back.HighestLevel);
        }

        [Fact]
        public void EverySingleProfessionHasItsSlot()
        {
            // Of these three, only Monk is expected to refuse a second profession, and enumerating
            // the record yields just the one profession Clear set.
            foreach (var prof in new[] { CharProfession.Priest, CharProfession.Druid, CharProfession.Monk })
            {
                var p = new CharRecProfessions();
                p.Clear(prof);
                Assert.Equal(LevelType.LEVEL1, p.whatcurrentlevel(prof));
                Assert.Equal(prof, p.CurSingleClass());
                Assert.True(p.IsSingleProfession());
                Assert.Equal(prof != CharProfession.Monk, p.CanHaveSecondProfession);
                Assert.Equal(prof, Assert.Single(p.Cast<CharProfession>()));
                Assert.Equal(prof.ToString(), p.ToNameString());
                var back = RoundTrip(p);
                Assert.Equal(prof, back.clss);
                Assert.Equal(Levels(p), Levels(back));
            }
        }

        [Fact]
        public void PreviousLevelsCountOnlyWhileBelowTheCurrentHigh()
        {
            var p = new CharRecProfessions();
            p.Clear(CharProfession.Fighter);
            // Builds a former Mage at 4 by writing PreviousLevel and HighestPrevLevel directly,
            // then raises Fighter to 6 so the current high passes the old one.
            p.PreviousLevel[(int)CharProfession.Mage] = LevelType.LEVEL4;
            p.HighestPrevLevel = LevelType.LEVEL4;
            p.CurrentLevel[(int)CharProfession.Fighter] = LevelType.LEVEL6;
            p.HighestLevel = LevelType.LEVEL6;
            // With 6 above 4, the old Mage level counts in whatlevel but not in whatcurrentlevel,
            // and both strings list the previous profession first.
            Assert.True(p.OldClassOK());
            Assert.False(p.CanHaveSecondProfession);
            Assert.Equal(LevelType.LEVEL4, p.whatlevel(CharProfession.Mage));
            Assert.Equal(LevelType.LEVEL0, p.whatcurrentlevel(CharProfession.Mage));
            Assert.Equal("Mage/Fighter", p.ToNameString());
            Assert.Equal("4/6", p.ToLevelString());

            var back = RoundTrip(p);
            Assert.Equal(LevelType.LEVEL4, back.whatlevel(CharProfession.Mage));
            Assert.Equal(LevelType.LEVEL4, (LevelType)back.HighestPrevLevel);

            // Lowering the current high to 4, equal to the old high, turns the old level off, so
            // it counts only while strictly below the current high.
            p.HighestLevel = LevelType.LEVEL4;
            Assert.False(p.OldClassOK());
            Assert.Equal(LevelType.LEVEL0, p.whatlevel(CharProfession.Mage));
        }

        [Fact]
        public void OlderLayoutAndOldNamesStillRead()
        {
            var p = new CharRecProfessions();
            // Older layout with Class and HighestLevel as attributes and Level elements keyed by
            // Type: PriestScout reads as PriestRanger, Scout as Ranger, Warden as Druid, and
            // HighestLevel is accepted as a LEVEL name or as a bare number.
            p.FromXml(new XNode(
                "<P><Current Class='PriestScout' HighestLevel='LEVEL7'><Levels><Level Type='Priest'>7</Level><Level Type='Scout'>6</Level></Levels></Current>" +
                "<Previous HighestLevel='2'><Levels><Level Type='Warden'>2</Level></Levels></Previous></P>"));
            Assert.Equal(CharProfession.PriestRanger, p.clss);
            Assert.Equal(LevelType.LEVEL7, (LevelType)p.HighestLevel);
            Assert.Equal(LevelType.LEVEL6, p.whatcurrentlevel(CharProfession.Ranger));
            Assert.Equal(LevelType.LEVEL2, (LevelType)p.PreviousLevel[(int)CharProfession.Druid]);
            Assert.Equal(LevelType.LEVEL2, (LevelType)p.HighestPrevLevel);

            var renamed = new CharRecProfessions();
            // A flatter shape with one attribute per profession on Current and Previous maps the
            // same old names.
            renamed.FromXml(new XNode("<P><Current Warden='9' /><Previous Scout='3' /></P>"));
            Assert.Equal(CharProfession.Druid, renamed.clss);
            Assert.Equal(LevelType.LEVEL9, renamed.whatcurrentlevel(CharProfession.Druid));
            Assert.Equal(LevelType.LEVEL3, (LevelType)renamed.PreviousLevel[(int)CharProfession.Ranger]);
        }

        [Fact]
        public void CharacterListWrapsAtBothEnds()
        {
            // Next and Prev wrap at both ends. For a character not in the list, Next gives the
            // first entry and Prev the last, and Find returns 0, the same as for the first entry.
            CharRecType a = new CharRecType { Name = "Ada" }, b = new CharRecType { Name = "Bo" }, c = new CharRecType { Name = "Cy" };
            var stranger = new CharRecType();
            var list = new CharList { a, b, c };
            Assert.Same(b, list.Next(a));
            Assert.Same(a, list.Next(c));
            Assert.Same(c, list.Prev(a));
            Assert.Same(b, list.Prev(c));
            Assert.Same(a, list.Next(stranger));
            Assert.Same(c, list.Prev(stranger));
            Assert.Equal(2, list.Find(c));
            Assert.Equal(0, list.Find(stranger));
            Assert.True(list.Contains(b));
            Assert.False(list.Contains(stranger));
            Assert.Same(b, list[1]);
            Assert.Equal(new[] { a, b, c }, list);
        }
    }
}
