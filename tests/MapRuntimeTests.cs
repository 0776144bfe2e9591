using System;
using System.Linq;
using RALDATIA.MapDefs;
using RALDATIA.Stubs;
using Xunit;

namespace RALDATIA.Tests
{
    public class MapRuntimeTests
    {
        static T Loaded<T>() where T : BaseMap, new()
        {
            var map = new T();
            map.Load();
            return map;
        }

        [Fact]
        public void EveryMapLoadsItsRecordsIntoA16By16Area()
        {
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
