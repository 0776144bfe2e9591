/*
 * Plays one map's script outside the game. It finds the map class marked [Map] whose name,
 * abbreviation or number matches the first argument, loads it, and places the party on the map's
 * Gate on a GameServer. A first pass over the remaining arguments sets up the server. Startup then
 * runs, and a second pass replays the steps and camps in order until the script hands the party to
 * another area. Hook runs one engine hook and prints the calls the server recorded during it, and
 * Step acts as the host's move.
 */
using System;
using System.Linq;
using RALDATIA;
using RALDATIA.MapDefs;
using RALDATIA.Stubs;

// Plays one map the way the game server would: loads it, runs startup, then the steps and camps
// the arguments give, on the stand-in server, and prints what the script sends to the host.
static class Program
{
    const string Usage = @"usage: PlayMap MAP [--from AREA] [--hour H] [--day D] [--rank RANK] [--platinum N]
               [--winner N] [--answer A]... [--item WORD,WORD,WORD]... [--step X,Y,FACING | --camp]...
  MAP      a map's name, abbreviation or number
  AREA     the area the party comes from, by name or number (default: this map, a reload)
  --winner the outcome of every combat: 128 lost, 129 fled, anything else won
  --answer an answer to the next menu (the choice's number from 0), text or number input
  --item   a carried item by its name words, first word first (ItemWordId names)
  --step   the party steps onto square X,Y facing 0 north, 1 east, 2 south or 3 west; a square
           off the map steps off its edge
  --camp   the party camps where it stands";

    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine(Usage);
            // Exit code 2 means bad usage or no such map, 1 means an argument or script error, and
            // 0 means the run finished.
            return 2;
        }
        // Each [Map] type is built with its parameterless constructor until one matches. The
        // number is compared as text, so "3" matches the map whose Id is 3 but "03" does not.
        var map = typeof(BaseMap).Assembly.GetTypes()
            .Where(t => t.IsDefined(typeof(MapAttribute), false))
            .Select(t => (BaseMap)Activator.CreateInstance(t))
            .FirstOrDefault(m => string.Equals(m.Name, args[0], StringComparison.OrdinalIgnoreCase)
                || string.Equals(m.Abbr, args[0], StringComparison.OrdinalIgnoreCase) || ((int)m.Id).ToString() == args[0]);
        if (map == null)
        {
            Console.Error.WriteLine($"No map is named {args[0]}.");
            return 2;
        }
        map.Load();
        var server = new GameServer();
        // Without --from, the party counts as coming from this same map, which is a reload.
        server[MemLoc.prev_ecl] = (int)map.Id;
        server[MemLoc.pos_x] = map.Gate.X;
        server[MemLoc.pos_y] = map.Gate.Y;
        try
        {
            // What the host gives comes first; the steps and camps then run in their order.
            for (var i = 1; i < args.Length; i++)
            {
                switch (args[i])
                {
                    // Enum.Parse takes a name in any case, or a number; an unknown name throws
                    // ArgumentException, which ends the run with code 1.
                    case "--from": server[MemLoc.prev_ecl] = (int)(AreaId)Enum.Parse(typeof(AreaId), args[++i], true); break;
                    case "--hour": server[MemLoc.time_hours] = int.Parse(args[++i]); break;
                    case "--day": server[MemLoc.time_days] = int.Parse(args[++i]); break;
                    case "--rank": server.Rank = (PlayerRank)Enum.Parse(typeof(PlayerRank), args[++i], true); break;
                    case "--platinum": server.Character.Platinum = int.Parse(args[++i]); break;
                    case "--winner": server[MemLoc.winner] = int.Parse(args[++i]); break;
                    case "--answer": server.Answers.Enqueue(args[++i]); break;
                    case "--item":
                        // Three NO_WORD entries are appended so that a short list still fills all
                        // three word slots: "A,B" gives A, B, NO_WORD. Words past the third are
                        // ignored.
                        var words = args[++i].Split(',').Select(w => (ItemWordId)Enum.Parse(typeof(ItemWordId), w, true))
                            .Concat(Enumerable.Repeat(ItemWordId.NO_WORD, 3)).ToArray();
                        server.Items.Add(GenRecType.Create(ItemPtr.PackA, 1, words[0], words[1], words[2], IdentifiedWord.All, 0, 0, ItemAttribute.Tradeable, 1, 0));
                        break;
                    // The first pass only skips the step's value; steps run after startup.
                    case "--step": i++; break;
                    case "--camp": break;
                    default: throw new FormatException($"Unknown argument {args[i]}.");
                }
            }
            Hook(map, server, MclFunc.startup);
            // The loop stops once the server records a new area, because the party has left this
            // map.
            for (var i = 1; i < args.Length && server.NewArea == null; i++)
            {
                if (args[i] == "--camp")
                {
                    // A camp runs camp_time, then camp_enc.
                    Hook(map, server, MclFunc.camp_time);
                    Hook(map, server, MclFunc.camp_enc);
                }
                else if (args[i] == "--step")
                    Step(map, server, args[++i].Split(',').Select(int.Parse).ToArray());
                else i++;
            }
            return 0;
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidOperationException)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
    }

    /// <summary>
    /// The host's step: pre_move runs on the square the party leaves, facing the way it goes, with
    /// off_map set when the step leaves the map; unless pre_move blocks it or hands the party to
    /// another area, the party moves and post_move runs there.
    /// </summary>
    static void Step(BaseMap map, GameServer server, int[] step)
    {
        int x = step[0], y = step[1];
        // On a 16 by 16 area, (16,3) and (-1,3) are off the map.
        var inside = x >= 0 && y >= 0 && x < map.Area.Width && y < map.Area.Height;
        Console.WriteLine($"== step to ({x},{y}) facing {step[2]}");
        server[MemLoc.facing4] = step[2];
        server[MemLoc.off_map] = inside ? 0 : 1;
        server[MemLoc.blocked] = 0;
        if (!inside)
        {
            // The position is clamped onto the nearest edge square so pre_move can still read the
            // square. On a width of 16, x = 20 gives 15.
            server[MemLoc.pos_x] = Math.Max(0, Math.Min(x, map.Area.Width - 1));
            server[MemLoc.pos_y] = Math.Max(0, Math.Min(y, map.Area.Height - 1));
        }
        Hook(map, server, MclFunc.pre_move);
        if (server.NewArea != null) return;
        // A step off the map never moves the party, even when pre_move leaves blocked at 0.
        if (!inside || server[MemLoc.blocked] != 0)
        {
            Console.WriteLine("   the step is blocked");
            return;
        }
        // The square being left becomes the prior spot before the move, so post_move sees it in
        // prev_x and prev_y.
        server[MemLoc.prev_x] = server[MemLoc.pos_x];
        server[MemLoc.prev_y] = server[MemLoc.pos_y];
        server[MemLoc.pos_x] = x;
        server[MemLoc.pos_y] = y;
        Hook(map, server, MclFunc.post_move);
    }

    static void Hook(BaseMap map, GameServer server, MclFunc func)
    {
        Console.WriteLine($"-- {func}");
        // Only calls added after this count are printed, so each hook shows just its own calls.
        var seen = server.Calls.Count;
        try
        {
            map.Run(server, func);
        }
        finally
        {
            // The calls are printed even when the script throws out of Run.
            foreach (var call in server.Calls.Skip(seen)) Console.WriteLine("   " + call);
        }
        Console.WriteLine($"   [pos ({server[MemLoc.pos_x]},{server[MemLoc.pos_y]}) facing {server[MemLoc.facing4]} blocked {server[MemLoc.blocked]}"
            + $" rest_check {server[MemLoc.rest_check]} rest_prob {server[MemLoc.rest_prob]} platinum {(int)server.Character.Platinum}]");
    }
}
