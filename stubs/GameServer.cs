// STAND-IN for the game server, which is not part of this code. It serves the map scripts through
// IMclHandler so that the tests and the example can run them: it keeps memory, tables, flags and
// the party's carried items, answers menus and input from answers the caller queues, and records
// every other call in order. It does not fight, trade, heal or draw, and of the host's programs
// it only carries out MoveForward.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RALDATIA.Stubs
{
    public class GameServer : IMclHandler
    {
        private readonly Dictionary<int, int> _memory = new Dictionary<int, int>();
        private readonly Dictionary<int, byte> _hostBytes = new Dictionary<int, byte>();
        private readonly Random _random;

        public GameServer(int seed = 1)
        {
            _random = new Random(seed);
        }

        #region Set by the caller
        /// <summary>
        /// The character in slot 0.
        /// </summary>
        public CharRecType Character { get; set; } = new CharRecType();
        public PlayerRank Rank { get; set; }
        /// <summary>
        /// Answers to menus (the choice's index), text and number input, taken in order.
        /// </summary>
        public Queue<string> Answers { get; } = new Queue<string>();
        /// <summary>
        /// The party's carried items.
        /// </summary>
        public List<GenRecType> Items { get; } = new List<GenRecType>();
        public Dictionary<string, string> ServerFlags { get; } = new Dictionary<string, string>();
        public Dictionary<string, string> CharFlags { get; } = new Dictionary<string, string>();
        public bool test_mode { get; set; }
        #endregion

        #region Left by the script
        /// <summary>
        /// Every call in order with its arguments, the text included.
        /// </summary>
        public List<string> Calls { get; } = new List<string>();
        /// <summary>
        /// The text the script printed, in order.
        /// </summary>
        public List<string> Text { get; } = new List<string>();
        public AreaId? NewArea { get; private set; }
        public MclFunc? ExitNext { get; private set; }
        #endregion

        private void Record(string name, params object[] args)
        {
            Calls.Add(args.Length == 0 ? name : name + " " + string.Join(", ", args));
        }

        private string Answer(string question)
        {
            if (Answers.Count == 0) throw new InvalidOperationException($"The script asks ({question}) and no answer is queued.");
            return Answers.Dequeue();
        }

        /// <summary>
        /// A script variable, by its location.
        /// </summary>
        public int this[MemLoc loc]
        {
            get { return GetValue((int)loc); }
            set { StoreValue((int)loc, value); }
        }

        public ushort GetValue(int Memloc) => unchecked((ushort)(_memory.TryGetValue(Memloc, out var v) ? v : 0));
        public void StoreValue(int Memloc, int value) => _memory[Memloc] = value;

        public byte[] host1000 { get; } = new byte[256];
        public byte hostload(int index) => _hostBytes.TryGetValue(index, out var b) ? b : (byte)0;
        public void hoststore(int index, byte value) => _hostBytes[index] = value;

        /// <summary>
        /// The text stored in the host bytes from index up to a zero.
        /// </summary>
        public string GetString(int index)
        {
            var text = new StringBuilder();
            for (byte b; (b = hostload(index++)) != 0;) text.Append((char)b);
            return text.ToString();
        }

        public CompareResults cmp { get; private set; }
        public void compare_rank(PlayerRank rank) => cmp = new CompareResults(((int)Rank).CompareTo((int)rank));
        public TerrainType terrain { get; set; }

        public void clear_monsters() => Record(nameof(clear_monsters));
        public void load_monster(string name, NpcId npc, int count, int round, NpcId npc_icon) => Record(nameof(load_monster), name, npc, count, round, npc_icon);
        public void treasure(int a, int b, int c, int d, int e, int f, int g, int h) => Record(nameof(treasure), a, b, c, d, e, f, g, h);
        public void add_exp(int a, int b) => Record(nameof(add_exp), a, b);
        public void add_item_treasure(int itemId) => Record(nameof(add_item_treasure), itemId);
        public void add_item_treasure(GenRecType genrec) => Record(nameof(add_item_treasure), genrec);
        /// <summary>
        /// The outcome stays in winner, as the caller set it.
        /// </summary>
        public void combat() => Record(nameof(combat));
        public void damage(int a, int b, int c, int d, int e) => Record(nameof(damage), a, b, c, d, e);

        public void new_mcl(AreaId areaId)
        {
            Record(nameof(new_mcl), areaId);
            NewArea = areaId;
        }

        public CharRecType character => Character;
        public int random(int range) => _random.Next(range);

        public int h_menu(params string[] choices)
        {
            Record(nameof(h_menu), choices);
            return int.Parse(Answer(string.Join(" / ", choices)));
        }

        public void load_char_from_slot(int slot) => Record(nameof(load_char_from_slot), slot);
        public void load_map(int a, int b, int c) => Record(nameof(load_map), a, b, c);
        public void load_walls(int a, int b, int c) => Record(nameof(load_walls), a, b, c);
        public void save_table(int value, byte[] table, int index) => table[index] = (byte)value;
        public int get_table(byte[] table, int index) => table[index];
        /// <summary>
        /// MoveForward moves the party one square the way it faces (0 north, toward y 0, then
        /// clockwise); the other programs are only recorded.
        /// </summary>
        public void program(ProgramFunc func)
        {
            Record(nameof(program), func);
            if (func != ProgramFunc.MoveForward) return;
            var facing = this[MemLoc.facing4];
            this[MemLoc.pos_x] += facing == 1 ? 1 : facing == 3 ? -1 : 0;
            this[MemLoc.pos_y] += facing == 2 ? 1 : facing == 0 ? -1 : 0;
        }
        public void load_pic(PictureId picture) => Record(nameof(load_pic), picture);

        public void print(object text)
        {
            Record(nameof(print), text);
            Text.Add(text.ToString());
        }

        public void print_return() => Record(nameof(print_return));
        public void print_return(object text) => print(text);
        public void print_reset() => Record(nameof(print_reset));

        public void print_reset(object text)
        {
            Record(nameof(print_reset), text);
            Text.Add(text.ToString());
        }

        public string input_text(int max_length)
        {
            Record(nameof(input_text), max_length);
            var text = Answer("text");
            return text.Length > max_length ? text.Substring(0, max_length) : text;
        }

        public ushort input_number(int max_value)
        {
            Record(nameof(input_number), max_value);
            return (ushort)Math.Min(int.Parse(Answer("a number")), max_value);
        }

        public void exit(MclFunc nextFunc)
        {
            Record(nameof(exit), nextFunc);
            ExitNext = nextFunc;
        }

        public void step_back() => Record(nameof(step_back));

        /// <summary>
        /// The maps name an item's words in either order and with different ItemPtr values when
        /// they find and destroy it, so an item matches on its three words in any order.
        /// </summary>
        private GenRecType Carried(ItemWordId word3, ItemWordId word2, ItemWordId word1)
        {
            var words = new[] { word3, word2, word1 }.OrderBy(w => w);
            return Items.FirstOrDefault(i => new[] { i.NameNum[2], i.NameNum[1], i.NameNum[0] }.OrderBy(w => w).SequenceEqual(words));
        }

        private void Found(bool found) => cmp = new CompareResults(found ? 0 : 1);

        public void find_item(int itemId) => Found(Items.Any(i => i.Id == itemId));
        public void find_item(ItemPtr itemPtr, ItemWordId word3, ItemWordId word2, ItemWordId word1) => Found(Carried(word3, word2, word1) != null);

        public void destroy(ItemPtr itemPtr, ItemWordId word3, ItemWordId word2, ItemWordId word1)
        {
            Record(nameof(destroy), itemPtr, word3, word2, word1);
            Items.Remove(Carried(word3, word2, word1));
        }

        public string get_server_flag(string flag) => ServerFlags.TryGetValue(flag, out var v) ? v : string.Empty;
        public int get_server_flag_int(string flag) => int.TryParse(get_server_flag(flag), out var v) ? v : 0;
        public string get_char_flag(string flag) => CharFlags.TryGetValue(flag, out var v) ? v : string.Empty;
        public int get_char_flag_int(string flag) => int.TryParse(get_char_flag(flag), out var v) ? v : 0;
        public void set_server_flag(string flag, int value) => ServerFlags[flag] = value.ToString();
        public void set_server_flag(string flag, string value) => ServerFlags[flag] = value;
        public void set_char_flag(string flag, int value) => CharFlags[flag] = value.ToString();
        public void set_char_flag(string flag, string value) => CharFlags[flag] = value;

        public DateTime get_server_datetime() => DateTime.Now;
        public void buy_crystal_item(int a, int b) => Record(nameof(buy_crystal_item), a, b);
        public void play_sound(SoundType sound) => Record(nameof(play_sound), sound);

        public bool sound_on_in_tavern(bool soundStatus)
        {
            Record(nameof(sound_on_in_tavern), soundStatus);
            return soundStatus;
        }
    }
}
