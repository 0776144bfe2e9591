/*
 * Runs map scripts against a GameServer and checks what each run did: the MemLoc cells it set, the
 * Calls log of commands, the Text log of shown lines, NewArea, ExitNext, the character's platinum
 * and the server flags. Loaded builds and loads a map, and At prepares the server. Queued Answers
 * feed the script's menus and prompts in order, so their number and order must match the prompts
 * the script reaches. Several tests reuse one map and server across runs to show that state kept
 * from a first trigger stops a second one.
 */
using System;
using System.Linq;
using RALDATIA.MapDefs;
using RALDATIA.Stubs;
using Xunit;

namespace RALDATIA.Tests
{
    /// <summary>
    /// The maps load their records, and their scripts run through BaseMap.Run on the stand-in
    /// server, as the game server runs them.
    /// </summary>
    public class MapTests
    {
        /// <summary>
        /// Load fills the map's Area, which the area test reads. Every test loads a map before
        /// calling Run.
        /// </summary>
        static T Loaded<T>() where T : BaseMap, new()
        {
            var map = new T();
            map.Load();
            return map;
        }

        /// <summary>
        /// The party stands on x,y facing the given way at noon, coming from another zone.
        /// </summary>
        static GameServer At(int x, int y, int facing, params string[] answers)
        {
            var server = new GameServer();
            server[MemLoc.pos_x] = x;
            server[MemLoc.pos_y] = y;
            server[MemLoc.facing4] = facing;
            server[MemLoc.time_hours] = 12;
            server[MemLoc.party258] = 99;
            // Answers is a queue, so answers are taken first in, first out.
            foreach (var a in answers) server.Answers.Enqueue(a);
            return server;
        }

        [Fact]
        public void CrookedReedShopOpensAndBacksThePartyOut()
        {
            // The single answer 0 is taken at the shop prompt. Afterwards the script runs a combat
            // and leaves the party at 6,7 with facing 0.
            var server = At(6, 6, 0, "0");
            Loaded<Map_016_CrookedReed>().Run(server, MclFunc.post_move);
            Assert.Equal((int)ShopType.Shop, server[MemLoc.shop_type]);
            Assert.Equal((int)SaleFactor.RegularPrice, server[MemLoc.sale_factor]);
            // SkipWhile drops everything before the first treasure call, so only that call and the
            // one right after it are compared.
            Assert.Equal(new[] { "treasure 0, 0, 0, 0, 0, 0, 0, 5", "combat" },
                server.Calls.SkipWhile(c => !c.StartsWith("treasure")).Take(2));
            Assert.Equal((6, 7), (server[MemLoc.pos_x], server[MemLoc.pos_y]));
            Assert.Equal(0, server[MemLoc.facing4]);
        }

        [Fact]
        public void StepsOffTheEdgeHandOverToTheFirstAreaNamed()
        {
            var map = Loaded<Map_016_CrookedReed>();
            var west = At(0, 9, 3);
            // off_map set to 1 makes pre_move handle the step as leaving the map. Each leaving
            // square here hands over with exactly one new_mcl call naming its area.
            west[MemLoc.off_map] = 1;
            map.Run(west, MclFunc.pre_move);
            Assert.Equal(AreaId.TwistedForestEast, west.NewArea);
            Assert.Equal("new_mcl TwistedForestEast", west.Calls.Single());

            var south = At(3, 15, 2);
            south[MemLoc.off_map] = 1;
            map.Run(south, MclFunc.pre_move);
            Assert.Equal(AreaId.Cragspire, south.NewArea);

            var harbor = At(0, 11, 3);
            harbor[MemLoc.off_map] = 1;
            Loaded<Map_003_Harbor>().Run(harbor, MclFunc.pre_move);
            Assert.Equal(AreaId.Bastille, harbor.NewArea);

            // Gideon's square 5,15 does not hand over: NewArea stays null and blocked is set to
            // 255.
            var gideon = At(5, 15, 2);
            gideon[MemLoc.off_map] = 1;
            Loaded<Map_012_Gideon>().Run(gideon, MclFunc.pre_move);
            Assert.Null(gideon.NewArea);
            Assert.Equal(255, gideon[MemLoc.blocked]);
        }

        [Fact]
        public void StreetFightOutcomesLeadWhereTheScriptSays()
        {
            var map = Loaded<Map_016_CrookedReed>();
            // Three runs on the same square differ only in winner. The values 128, 129 and 1 lead
            // to the paths the variables name.
            var lost = At(9, 12, 0);
            lost[MemLoc.winner] = 128;
            map.Run(lost, MclFunc.post_move);
            Assert.Contains("load_monster WIDOW_MAKER, WIDOW_MAKER, 4, 0, WIDOW_MAKER", lost.Calls);
            Assert.Equal((3, 15), (lost[MemLoc.pos_x], lost[MemLoc.pos_y]));
            // Text lines are matched exactly, leading spaces included.
            Assert.Contains("          'TO CRAGSPIRE'", lost.Text);

            var fled = At(9, 12, 0);
            fled[MemLoc.winner] = 129;
            map.Run(fled, MclFunc.post_move);
            // On the fled path, the last three calls return the party to its prior spot and exit,
            // with nothing after them.
            Assert.Equal(new[] { "program MoveToPriorSpot", "program UpdatePositionAndView", "exit none" }, fled.Calls.Skip(fled.Calls.Count - 3));

            // The won path takes two answers and ends at 15,10 with CrookedReedUnder as the new
            // area.
            var won = At(9, 12, 0, "0", "0");
            won[MemLoc.winner] = 1;
            map.Run(won, MclFunc.post_move);
            Assert.Contains("program CompleteServerQuest", won.Calls);
            Assert.Equal((15, 10), (won[MemLoc.pos_x], won[MemLoc.pos_y]));
            Assert.Equal(AreaId.CrookedReedUnder, won.NewArea);
        }

        [Fact]
        public void HarborInnTakesOnePlatinumOfAnyPurse()
        {
            // At 0,8 facing 2, a purse of 1000 drops to 999 along with the change-money line, so
            // the charge is one platinum however large the purse.
            var server = At(0, 8, 2, "0");
            server.Character.Platinum = 1000;
            Loaded<Map_003_Harbor>().Run(server, MclFunc.post_move);
            Assert.Equal(999, (int)server.Character.Platinum);
            Assert.Contains("THE INNKEEPER CHANGES YOUR MONEY.  'YOU MAY REST NOW.'", server.Text);
        }

        [Fact]
        public void InnAsksAndTakesPlatinumOrSaysThereIsNotEnough()
        {
            var map = Loaded<Map_103_NeverWinter>();
            // Answer 1 declines: platinum is untouched, the party steps back and camp_time is
            // queued as the next function.
            var no = At(5, 0, 0, "1");
            no.Character.Platinum = 5;
            map.Run(no, MclFunc.post_move);
            Assert.Equal(5, (int)no.Character.Platinum);
            Assert.Contains("step_back", no.Calls);
            Assert.Equal(MclFunc.camp_time, no.ExitNext);

            // With no platinum and two answers queued, the script calls ExchangeCoin, then says
            // there is not enough money and steps back.
            var poor = At(5, 0, 0, "0", "0");
            map.Run(poor, MclFunc.post_move);
            Assert.Contains("program ExchangeCoin", poor.Calls);
            Assert.Contains("'YOU DON'T HAVE ENOUGH MONEY.'", poor.Text);
            Assert.Contains("step_back", poor.Calls);

            // Five platinum covers the one-platinum charge, so there is no exchange and no step
            // back.
            var paying = At(5, 0, 0, "0");
            paying.Character.Platinum = 5;
            map.Run(paying, MclFunc.post_move);
            Assert.Equal(4, (int)paying.Character.Platinum);
            Assert.DoesNotContain("step_back", paying.Calls);
            Assert.DoesNotContain("program ExchangeCoin", paying.Calls);

            // A party of rank FWB gets the city guard's greeting instead.
            var guard = At(5, 0, 0, "0");
            guard.Rank = PlayerRank.FWB;
            map.Run(guard, MclFunc.post_move);
            Assert.Contains("THE INNKEEPER SAYS, 'THE CITY GUARD IS WELCOME ANYTIME... NO CHARGE, OF COURSE.'", guard.Text);
        }

        [Fact]
        public void HarborTavernAsksStaffOnlyAndOpensItsShopOnYes()
        {
            var map = Loaded<Map_003_Harbor>();
            // Rank FWB answering yes gets two treasure items and a treasure call ending in 99,
            // opens the shop, and ends with load_pic None. Rank FWC answering no sees the yes/no
            // menu but no combat. A party with no rank set gets no menu at all.
            var yes = At(0, 12, 0, "0");
            yes.Rank = PlayerRank.FWB;
            map.Run(yes, MclFunc.post_move);
            Assert.Equal(2, yes.Calls.Count(c => c.StartsWith("add_item_treasure id-0 namenum-")));
            Assert.Contains("treasure 0, 0, 0, 0, 0, 0, 0, 99", yes.Calls);
            Assert.Equal((int)ShopType.Shop, yes[MemLoc.shop_type]);
            Assert.Equal("load_pic None", yes.Calls.Last());

            var no = At(0, 12, 0, "1");
            no.Rank = PlayerRank.FWC;
            map.Run(no, MclFunc.post_move);
            Assert.DoesNotContain("combat", no.Calls);
            Assert.Contains("h_menu YES, NO", no.Calls);

            var player = At(0, 12, 0);
            map.Run(player, MclFunc.post_move);
            Assert.DoesNotContain(player.Calls, c => c.StartsWith("h_menu"));
        }

        [Fact]
        public void CampingGivesTheRestValuesOfTheSquare()
        {
            var map = Loaded<Map_008_Tsugaria>();
            // Each tuple is a square with its expected rest_check and rest_prob. train is preset
            // to 124 to show that camp_time resets it to 0 on every square.
            foreach (var (x, y, check, prob) in new[] { (5, 12, 0, 0), (0, 0, 144, 2), (4, 11, 1, 100) })
            {
                var server = At(x, y, 0);
                server[MemLoc.train] = 124;
                map.Run(server, MclFunc.camp_time);
                Assert.Equal((check, prob), (server[MemLoc.rest_check], server[MemLoc.rest_prob]));
                Assert.Equal(0, server[MemLoc.train]);
            }
        }

        [Fact]
        public void TsugariaCandleRiddleRewardsTheHour()
        {
            var map = Loaded<Map_008_Tsugaria>();
            foreach (var (candle, exp) in new[] { ("12", true), ("11", false) })
            {
                // The first answer opens the riddle, the second is the candle number, and six more
                // cover the later prompts. At hour 0 only 12 earns the experience, and in both
                // cases the vampires are loaded and the party ends at 5,14.
                var server = At(2, 11, 3, new[] { "0", candle }.Concat(Enumerable.Repeat("0", 6)).ToArray());
                server[MemLoc.time_hours] = 0;
                map.Run(server, MclFunc.post_move);
                Assert.Contains("load_monster VAMPIRE, VAMPIRE, 2, 0, VAMPIRE", server.Calls);
                Assert.Equal(exp, server.Calls.Contains("add_exp 5000, 1"));
                Assert.Equal((5, 14), (server[MemLoc.pos_x], server[MemLoc.pos_y]));
            }
        }

        [Fact]
        public void GideonTrailFightIsWonOnce()
        {
            var map = Loaded<Map_012_Gideon>();
            // The first run fights, gives item 2004 and moves the party to 7,15. Putting the same
            // server back on 4,12 shows the fight is not repeated.
            var first = At(4, 12, 2, "0", "0");
            map.Run(first, MclFunc.post_move);
            Assert.Contains("combat", first.Calls);
            Assert.Contains("add_item_treasure 2004", first.Calls);
            Assert.Equal((7, 15), (first[MemLoc.pos_x], first[MemLoc.pos_y]));

            // Calls is cleared so the second run's log is checked on its own.
            first.Calls.Clear();
            first[MemLoc.pos_x] = 4;
            first[MemLoc.pos_y] = 12;
            map.Run(first, MclFunc.post_move);
            Assert.DoesNotContain("combat", first.Calls);
            Assert.Equal("exit none", first.Calls.Last());

            var troll = At(14, 11, 1);
            troll[MemLoc.winner] = 1;
            map.Run(troll, MclFunc.post_move);
            Assert.Contains("combat", troll.Calls);
            troll.Calls.Clear();
            // party258 is restored to the value At gave it, so a change to that cell cannot be
            // what stops the second troll fight.
            troll[MemLoc.party258] = 99;
            map.Run(troll, MclFunc.post_move);
            Assert.DoesNotContain("combat", troll.Calls);
        }

        [Fact]
        public void GideonFlaskExplodesOnlyOnce()
        {
            var server = At(11, 0, 3, "0");
            var map = Loaded<Map_012_Gideon>();
            map.Run(server, MclFunc.post_move);
            Assert.Contains("damage 160, 1, 1, 150, 128", server.Calls);
            server.Calls.Clear();
            // Position and facing are restored so the second run reaches the same square facing
            // the same way.
            server[MemLoc.pos_x] = 11;
            server[MemLoc.pos_y] = 0;
            server[MemLoc.facing4] = 3;
            map.Run(server, MclFunc.post_move);
            Assert.DoesNotContain(server.Calls, c => c.StartsWith("damage"));
        }

        [Fact]
        public void NeverwinterLordStillTakesTheSceptreWhenTheDaggerTradeIsDeclined()
        {
            // The first answer, 1, declines the dagger trade. The dagger is kept, yet the sceptre
            // is still destroyed and the party steps back.
            var server = At(0, 7, 3, "1", "0", "0", "0");
            server.Items.Add(GenRecType.Create(ItemPtr.Dagger_8, 1, ItemWordId.Dagger, ItemWordId.OfStriking, 0, IdentifiedWord.All, 0, 0, ItemAttribute.Tradeable, 1, 0));
            server.Items.Add(GenRecType.Create(ItemPtr.PackA, 1, ItemWordId.SacredSceptre, 0, 0, IdentifiedWord.All, 0, 0, ItemAttribute.Tradeable, 1, 0));
            Loaded<Map_103_NeverWinter>().Run(server, MclFunc.post_move);
            Assert.Contains("destroy NoHands, SacredSceptre, NO_WORD, NO_WORD", server.Calls);
            Assert.DoesNotContain("destroy Dagger, Dagger, OfStriking, NO_WORD", server.Calls);
            Assert.Contains("step_back", server.Calls);
        }

        [Fact]
        public void NeverwinterPasswordOpensThePassageToTipecIsle()
        {
            var map = Loaded<Map_103_NeverWinter>();
            // Answers 0, SQUID and 1 lead the script to store the password in ServerFlags. The
            // same server is then moved to 1,11 at hour 22 for the later runs.
            var server = At(4, 0, 0, "0", "SQUID", "1");
            map.Run(server, MclFunc.post_move);
            Assert.Equal("SQUID", server.ServerFlags["TipecIslePassword"]);

            server[MemLoc.pos_x] = 1;
            server[MemLoc.pos_y] = 11;
            server[MemLoc.facing4] = 3;
            server[MemLoc.time_hours] = 22;
            server.Answers.Enqueue("PARROT");
            // The wrong password PARROT gives the strangers warning and no new area.
            map.Run(server, MclFunc.post_move);
            Assert.Null(server.NewArea);
            Assert.Contains(server.Text, t => t.Contains("STRANGERS SHOULD STAY AWAY"));

            // With 1500 platinum, a Ticket item and the stored password, the passage costs 1000
            // and leads to TipecIsle.
            server.Character.Platinum = 1500;
            server.Items.Add(GenRecType.Create(ItemPtr.PackA, 1, ItemWordId.Ticket, 0, 0, IdentifiedWord.All, 0, 0, ItemAttribute.Tradeable, 1, 0));
            foreach (var a in new[] { "SQUID", "0", "0", "0", "0", "0", "0", "0" }) server.Answers.Enqueue(a);
            server[MemLoc.party258] = 99;
            map.Run(server, MclFunc.post_move);
            Assert.Equal(500, (int)server.Character.Platinum);
            Assert.Equal(AreaId.TipecIsle, server.NewArea);
        }

        [Fact]
        public void NeverwinterStartupPlacesThePartyByWhereItComesFrom()
        {
            var map = Loaded<Map_103_NeverWinter>();
            // Each row gives the previous area, rank and expected square and facing. From
            // Bastille, rank FWG changes where the party starts. prev_x and prev_y must match the
            // new square, and camp_time is queued next.
            foreach (var (from, rank, x, y, facing) in new[]
            {
                (AreaId.TipecIsle, (PlayerRank)0, 1, 11, 1), (AreaId.Harbor, (PlayerRank)0, 15, 7, 0),
                (AreaId.Bastille, PlayerRank.FWG, 2, 2, 1), (AreaId.Bastille, (PlayerRank)0, 8, 7, 3),
            })
            {
                var server = At(7, 7, 0, "0");
                server[MemLoc.prev_ecl] = (int)from;
                server.Rank = rank;
                map.Run(server, MclFunc.startup);
                Assert.Equal((x, y, facing), (server[MemLoc.pos_x], server[MemLoc.pos_y], server[MemLoc.facing4]));
                Assert.Equal((x, y), (server[MemLoc.prev_x], server[MemLoc.prev_y]));
                Assert.Equal(MclFunc.camp_time, server.ExitNext);
            }
        }

        [Fact]
        public void EveryMapLoadsItsRecordsIntoA16By16Area()
        {
            // Maps are found by MapAttribute, so the count of five fails whenever a marked map is
            // added or removed without updating it. Each must load into a 16 by 16 area whose
            // squares have four walls with empty descriptions.
            var maps = typeof(BaseMap).Assembly.GetTypes().Where(t => t.IsDefined(typeof(MapAttribute), false)).ToList();
            Assert.Equal(5, maps.Count);
            foreach (var type in maps)
            {
                var map = (BaseMap)Activator.CreateInstance(type);
                map.Load();
                Assert.Equal(16, map.Area.Width);
                Assert.Equal(16, map.Area.Height);
                for (var x = 0; x < 16; x++)
                    for (var y = 0; y < 16; y++)
                    {
                        Assert.Equal(4, map.Area[x, y].Walls.Length);
                        Assert.All(map.Area[x, y].Walls, w => Assert.Equal(string.Empty, w.Description));
                    }
            }

            // Special values of chosen squares are checked as loaded from the records.
            var creed = Loaded<Map_016_CrookedReed>();
            Assert.Equal(2, creed.Area[0, 9].Special);
            Assert.Equal(1, creed.Area[3, 15].Special);
            Assert.Equal(0x80 | 10, creed.Area[8, 7].Special);
            Assert.Equal(50, Loaded<Map_012_Gideon>().Area[5, 0].Special);
            Assert.Equal(20, Loaded<Map_103_NeverWinter>().Area[7, 0].Special);
            Assert.Equal(1, Loaded<Map_008_Tsugaria>().Area[4, 15].Special);

            var harbor = Loaded<Map_003_Harbor>();
            Assert.Equal(0, harbor.Area[4, 15].Special);
            Assert.Equal(string.Empty, harbor.Area[4, 15].Description);
            Assert.Equal(128, harbor.Area[5, 15].Special);
            Assert.Equal(232, harbor.Area[0, 15].Special);
        }

        [Fact]
        public void ArrivingFromTheForestStandsAtItsGateSign()
        {
            var map = Loaded<Map_016_CrookedReed>();
            // The server is built without At, so startup alone must set the gate square 0,9,
            // sky_col 11 and the sign text, leaving ExitNext at none.
            var server = new GameServer();
            server[MemLoc.prev_ecl] = (int)AreaId.TwistedForestEast;
            server[MemLoc.time_hours] = 12;
            map.Run(server, MclFunc.startup);
            Assert.Equal(0, server[MemLoc.pos_x]);
            Assert.Equal(9, server[MemLoc.pos_y]);
            Assert.Equal(11, server[MemLoc.sky_col]);
            Assert.Equal("A SIGN BESIDE THIS GATE SAYS:", server.Text.First());
            Assert.Contains("GO BACK NOW...IF SURVIVE YOU WOULD.'", server.Text);
            Assert.Equal(MclFunc.none, server.ExitNext);
        }

        [Fact]
        public void ExitEndsTheScriptWhereItStands()
        {
            var map = Loaded<Map_003_Harbor>();
            var server = new GameServer();
            server[MemLoc.pos_x] = 6;
            server[MemLoc.pos_y] = 12;
            // With host1000[1] at 1, the script exits at once without clearing monsters. At 0,
            // with one answer queued, it loads dark elves and sets host1000[1] to 1, so that cell
            // gates the encounter.
            server.host1000[1] = 1;
            map.Run(server, MclFunc.post_move);
            Assert.Equal("exit none", server.Calls.Last());
            Assert.DoesNotContain("clear_monsters", server.Calls);

            server.host1000[1] = 0;
            server.Answers.Enqueue("0");
            map.Run(server, MclFunc.post_move);
            Assert.Contains("load_monster DARK_ELF, DARK_ELF, 4, 0, DARK_ELF", server.Calls);
            Assert.Equal(1, server.host1000[1]);
        }
    }
}
