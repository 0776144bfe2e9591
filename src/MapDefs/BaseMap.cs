using System;

namespace RALDATIA.MapDefs
{
    /// <summary>
    /// The maps' side of the host: a map class marked [Map] derives from this, sets Id, Abbr, Name,
    /// Gate and Enabled in its constructor, builds Area in Load() and answers the engine hooks in
    /// Process. The host runs a hook through Run, and every call of the script reaches the host
    /// through the IMclHandler it is given. The script variables live in the host's memory, so
    /// they last between hooks.
    /// </summary>
    public abstract class BaseMap
    {
        /// <summary>
        /// The password of the boat to Tipec Isle, kept as a server flag.
        /// </summary>
        protected const string TIPEC_ISLE_PWD_FLAG_ID = "TipecIslePassword";

        /// <summary>
        /// Thrown by exit and new_mcl to end the running script where it stands.
        /// </summary>
        private sealed class EndOfScript : Exception
        {
        }

        private IMclHandler _host;

        public AreaId Id { get; protected set; }
        public string Abbr { get; protected set; }
        public string Name { get; protected set; }
        public Loc Gate { get; protected set; }
        public bool Enabled { get; protected set; }
        public Area Area { get; protected set; }

        public abstract void Load();

        protected abstract void Process(MclFunc func);

        /// <summary>
        /// Runs one hook of this map, which must be loaded, against the host's handler. The
        /// script ends at its end, at exit or at new_mcl.
        /// </summary>
        public void Run(IMclHandler host, MclFunc func)
        {
            _host = host;
            cmp = new CompareResults();
            try
            {
                Process(func);
            }
            catch (EndOfScript)
            {
            }
        }

        #region Script variables
        private int Get(MemLoc loc) => _host.GetValue((int)loc);
        private void Set(MemLoc loc, int value) => _host.StoreValue((int)loc, value);

        protected int pos_x { get => Get(MemLoc.pos_x); set => Set(MemLoc.pos_x, value); }
        protected int pos_y { get => Get(MemLoc.pos_y); set => Set(MemLoc.pos_y, value); }
        /// <summary>
        /// Turning past West comes back to North.
        /// </summary>
        protected int facing4 { get => Get(MemLoc.facing4); set => Set(MemLoc.facing4, (Facing)value); }
        protected int prev_x { get => Get(MemLoc.prev_x); set => Set(MemLoc.prev_x, value); }
        protected int prev_y { get => Get(MemLoc.prev_y); set => Set(MemLoc.prev_y, value); }
        protected AreaId prev_ecl { get => (AreaId)Get(MemLoc.prev_ecl); set => Set(MemLoc.prev_ecl, (int)value); }
        protected int off_map { get => Get(MemLoc.off_map); set => Set(MemLoc.off_map, value); }
        protected int blocked { get => Get(MemLoc.blocked); set => Set(MemLoc.blocked, value); }
        protected int search { get => Get(MemLoc.search); set => Set(MemLoc.search, value); }
        protected int safe { get => Get(MemLoc.safe); set => Set(MemLoc.safe, value); }
        protected int time_hours { get => Get(MemLoc.time_hours); set => Set(MemLoc.time_hours, value); }
        protected int time_days { get => Get(MemLoc.time_days); set => Set(MemLoc.time_days, value); }
        protected int party256 { get => Get(MemLoc.party256); set => Set(MemLoc.party256, value); }
        protected int party257 { get => Get(MemLoc.party257); set => Set(MemLoc.party257, value); }
        protected int party258 { get => Get(MemLoc.party258); set => Set(MemLoc.party258, value); }
        protected int party259 { get => Get(MemLoc.party259); set => Set(MemLoc.party259, value); }
        protected int party263 { get => Get(MemLoc.party263); set => Set(MemLoc.party263, value); }
        protected int user256 { get => Get(MemLoc.user256); set => Set(MemLoc.user256, value); }
        protected int varlist889 { get => Get(MemLoc.varlist889); set => Set(MemLoc.varlist889, value); }
        protected int varlist890 { get => Get(MemLoc.varlist890); set => Set(MemLoc.varlist890, value); }
        protected int lost { get => Get(MemLoc.lost); set => Set(MemLoc.lost, value); }
        protected int const_floors { get => Get(MemLoc.const_floors); set => Set(MemLoc.const_floors, value); }
        protected int const_ground { get => Get(MemLoc.const_ground); set => Set(MemLoc.const_ground, value); }
        protected int const_indoor_combat_wall { get => Get(MemLoc.const_indoor_combat_wall); set => Set(MemLoc.const_indoor_combat_wall, value); }
        protected int const_outdoor_combat_wall { get => Get(MemLoc.const_outdoor_combat_wall); set => Set(MemLoc.const_outdoor_combat_wall, value); }
        protected int roof_col { get => Get(MemLoc.roof_col); set => Set(MemLoc.roof_col, value); }
        protected int sky_col { get => Get(MemLoc.sky_col); set => Set(MemLoc.sky_col, value); }
        protected int morale { get => Get(MemLoc.morale); set => Set(MemLoc.morale, value); }
        protected int train { get => Get(MemLoc.train); set => Set(MemLoc.train, value); }
        protected int rest_check { get => Get(MemLoc.rest_check); set => Set(MemLoc.rest_check, value); }
        protected int rest_prob { get => Get(MemLoc.rest_prob); set => Set(MemLoc.rest_prob, value); }
        protected CombatWord other_combat { get => (CombatWord)Get(MemLoc.other_combat); set => Set(MemLoc.other_combat, (int)value); }
        protected CombatStartMethod how_combat { get => (CombatStartMethod)Get(MemLoc.how_combat); set => Set(MemLoc.how_combat, (int)value); }
        protected int winner { get => Get(MemLoc.winner); set => Set(MemLoc.winner, value); }
        protected int max_range { get => Get(MemLoc.max_range); set => Set(MemLoc.max_range, value); }
        protected int surprise { get => Get(MemLoc.surprise); set => Set(MemLoc.surprise, value); }
        protected int head_num { get => Get(MemLoc.head_num); set => Set(MemLoc.head_num, value); }
        protected ShopType shop_type { get => (ShopType)Get(MemLoc.shop_type); set => Set(MemLoc.shop_type, (int)value); }
        protected SaleFactor sale_factor { get => (SaleFactor)Get(MemLoc.sale_factor); set => Set(MemLoc.sale_factor, (int)value); }

        protected int host3000 { get => _host.hostload(3000); set => _host.hoststore(3000, (byte)value); }
        protected int host3002 { get => _host.hostload(3002); set => _host.hoststore(3002, (byte)value); }
        protected int host4000 { get => _host.hostload(4000); set => _host.hoststore(4000, (byte)value); }
        protected byte[] host1000 => _host.host1000;
        #endregion

        #region The party's square
        protected Cell Cell => Area[pos_x, pos_y];
        protected int special => Cell.Special;
        /// <summary>
        /// The wall the party faces.
        /// </summary>
        protected Wall Wall => Cell.Walls[facing4];
        #endregion

        #region The character
        private CharRecType Character => _host.character;

        protected int char_platinum { get => Character.Platinum; set => Character.Platinum = value; }
        protected bool char_male => Character.Male;
        protected sstring char_name => Character.Name;
        protected bool char_evil => Character.Evil;
        protected CharRace char_race => Character.Race;
        protected int char_prof_level_1 => (int)Character.Professions.whatcurrentlevel(CharProfession.Mage);
        protected int char_prof_level_8 => (int)Character.Professions.whatcurrentlevel(CharProfession.Druid);
        protected int thief_ability_find_remove_traps => Character.FindRemoveTraps;
        #endregion

        #region Comparing and ending
        /// <summary>
        /// The result of the last compare, compare_rank or find_item.
        /// </summary>
        protected CompareResults cmp;

        protected void compare(long a, long b)
        {
            cmp = new CompareResults(a.CompareTo(b));
        }

        /// <summary>
        /// Values of one type compare as that type (text, enums); of different types, such as an
        /// enum and a byte, as numbers.
        /// </summary>
        protected void compare(IComparable a, IComparable b)
        {
            cmp = new CompareResults(a.GetType() == b.GetType() ? a.CompareTo(b) : Convert.ToInt64(a).CompareTo(Convert.ToInt64(b)));
        }

        /// <summary>
        /// Compares the player's rank with rank.
        /// </summary>
        protected CompareResults compare_rank(PlayerRank rank)
        {
            _host.compare_rank(rank);
            return cmp = _host.cmp;
        }

        /// <summary>
        /// Equal, and true, when the party carries the item.
        /// </summary>
        protected bool find_item(int itemId)
        {
            _host.find_item(itemId);
            return (cmp = _host.cmp).eq;
        }

        protected bool find_item(ItemPtr itemPtr, ItemWordId word3, ItemWordId word2, ItemWordId word1)
        {
            _host.find_item(itemPtr, word3, word2, word1);
            return (cmp = _host.cmp).eq;
        }

        protected void exit()
        {
            exit(MclFunc.none);
        }

        /// <summary>
        /// Ends the script here; the host runs next after it.
        /// </summary>
        protected void exit(MclFunc next)
        {
            _host.exit(next);
            throw new EndOfScript();
        }

        /// <summary>
        /// Hands the party to another area and ends the script here.
        /// </summary>
        protected void new_mcl(AreaId area)
        {
            _host.new_mcl(area);
            throw new EndOfScript();
        }
        #endregion

        #region Calls to the host
        protected void print(object text) => _host.print(text);
        protected void print_reset(object text) => _host.print_reset(text);
        protected void print_return() => _host.print_return();
        protected void load_pic(PictureId picture) => _host.load_pic(picture);
        protected void program(ProgramFunc func) => _host.program(func);
        protected void clear_monsters() => _host.clear_monsters();
        protected void load_monster(NpcId npc, int count) => _host.load_monster(npc.ToString(), npc, count, 0, npc);
        protected void load_monster(NpcId[] types, byte[] counts, int index) => load_monster(types[index], counts[index]);
        protected void combat() => _host.combat();
        protected void treasure(int a, int b, int c, int d, int e, int f, int g, int h) => _host.treasure(a, b, c, d, e, f, g, h);
        protected void add_exp(int a, int b) => _host.add_exp(a, b);
        protected void damage(int a, int b, int c, int d, int e) => _host.damage(a, b, c, d, e);
        protected int random(int range) => _host.random(range);
        protected int h_menu(params string[] choices) => _host.h_menu(choices);
        protected string input_text(int max_length) => _host.input_text(max_length);
        protected ushort input_number(int max_value) => _host.input_number(max_value);
        protected void load_char_from_slot(int slot) => _host.load_char_from_slot(slot);
        protected void load_map(int a, int b, int c) => _host.load_map(a, b, c);
        protected void load_walls(int a, int b, int c) => _host.load_walls(a, b, c);
        protected int get_table(byte[] table, int index) => _host.get_table(table, index);
        protected void save_table(int value, byte[] table, int index) => _host.save_table(value, table, index);
        protected void destroy(ItemPtr itemPtr, ItemWordId word3, ItemWordId word2, ItemWordId word1) => _host.destroy(itemPtr, word3, word2, word1);
        protected string get_server_flag(string flag) => _host.get_server_flag(flag);
        protected void set_server_flag(string flag, string value) => _host.set_server_flag(flag, value);
        protected void step_back() => _host.step_back();
        protected bool test_mode => _host.test_mode;
        protected void add_item_treasure(int itemId) => _host.add_item_treasure(itemId);
        #endregion

        #region Helpers
        /// <summary>
        /// Waits for the player to go on.
        /// </summary>
        protected void AskForEnter()
        {
            varlist889 = h_menu("PRESS ENTER TO CONTINUE.");
            print_reset("");
        }

        /// <summary>
        /// True when the player answers YES; cmp is left equal for NO.
        /// </summary>
        protected bool AskForYesNo()
        {
            varlist889 = h_menu("YES", "NO");
            print_reset("");
            compare(varlist889, 1);
            return cmp.ne;
        }

        /// <summary>
        /// Takes platinum from the character in slot 0, exchanging coin first when it falls short.
        /// True, with cmp equal, when paid; otherwise nothing is taken, cmp is left not equal and,
        /// when showMessage is set, the player is told.
        /// </summary>
        protected bool TakePlatinum(int amount, bool showMessage)
        {
            load_char_from_slot(0);
            compare(char_platinum, amount);
            if (cmp.lt) program(ProgramFunc.ExchangeCoin);
            compare(char_platinum, amount);
            if (cmp.lt)
            {
                if (showMessage) GiveNotEnoughMoneyMessage();
                compare(0, 1);
                return false;
            }
            char_platinum -= amount;
            compare(0, 0);
            return true;
        }

        protected void GiveNotEnoughMoneyMessage()
        {
            print_reset("'YOU DON'T HAVE ENOUGH MONEY.'");
            AskForEnter();
            compare(0, 1);
        }

        /// <summary>
        /// Opens the shop of the given stock at the regular price.
        /// </summary>
        protected void ShowShop(int stock)
        {
            shop_type = ShopType.Shop;
            sale_factor = SaleFactor.RegularPrice;
            clear_monsters();
            treasure(0, 0, 0, 0, 0, 0, 0, stock);
            combat();
        }

        /// <summary>
        /// Shows the priest and opens the temple's services, as the bank opens the vault.
        /// </summary>
        protected void ShowTemple(PictureId pic)
        {
            load_pic(pic);
            shop_type = ShopType.Temple;
            clear_monsters();
            combat();
        }

        /// <summary>
        /// Makes this square the prior spot.
        /// </summary>
        protected void SetPrevXY()
        {
            prev_x = pos_x;
            prev_y = pos_y;
        }

        /// <summary>
        /// Settles the party on the prior spot, which the host keeps free, and redraws.
        /// </summary>
        protected void MoveOffBusySquare()
        {
            program(ProgramFunc.MoveToPriorSpot);
            program(ProgramFunc.UpdatePositionAndView);
        }

        /// <summary>
        /// Hands an item to the party through the treasure; the arguments are those of
        /// GenRecType.Create.
        /// </summary>
        protected void add_item_treasure(ItemPtr type, byte count, ItemWordId first, ItemWordId middle, ItemWordId last, IdentifiedWord ident,
            sbyte plus, sbyte plusSave, ItemAttribute attr, ushort encumberance, ushort value, byte special1, byte special2, byte special3)
        {
            _host.add_item_treasure(GenRecType.Create(type, count, first, middle, last, ident, plus, plusSave, attr, encumberance, value,
                special1, special2, special3));
        }

        protected void add_item_weapon(ItemPtr type, ItemWordId first, ItemWordId middle, ItemWordId last, IdentifiedWord ident, sbyte plus,
            ItemAttribute attr, ushort encumberance, ushort value)
        {
            _host.add_item_treasure(GenRecType.Create(type, 0, first, middle, last, ident, plus, 0, attr, encumberance, value));
        }

        protected void add_item_armor(ItemPtr type, ItemWordId first, ItemWordId middle, ItemWordId last, IdentifiedWord ident, sbyte plus,
            ItemAttribute attr, ushort encumberance, ushort value)
        {
            add_item_weapon(type, first, middle, last, ident, plus, attr, encumberance, value);
        }

        protected void add_item_elvin_armor(ItemWordId first, ItemWordId middle, ItemWordId last, IdentifiedWord ident, sbyte plus,
            ItemAttribute attr, ushort value)
        {
            add_item_weapon(ItemPtr.ElvenChain, first, middle, last, ident, plus, attr, 1, value);
        }

        protected void add_item_ring_of_prot(ItemWordId first, ItemWordId middle, ItemWordId last, IdentifiedWord ident, sbyte plus,
            ItemAttribute attr, ushort value)
        {
            add_item_weapon(ItemPtr.ProtectionRing, first, middle, last, ident, plus, attr, 1, value);
        }
        #endregion
    }
}
