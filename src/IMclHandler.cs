/*
 * This is the set of operations an interpreter calls on its host. It covers integer-addressed
 * memory, a byte buffer with indexed load and store, comparison results, monsters, treasure and
 * experience, combat, and menus and text input and output. It also reads and writes server and
 * character flags, and handles sound and test mode.
 */
using System;

namespace RALDATIA
{
    public interface IMclHandler
    {
        // Memory access functions
        // -----------------------------------------------------------------

        ushort GetValue(int Memloc);
        void StoreValue(int Memloc, int value);

        // Public MclInterp Functions
        // -----------------------------------------------------------------

        byte[] host1000 { get; }
        byte hostload(int index);
        void hoststore(int index, byte value);
        string GetString(int index);

        CompareResults cmp { get; }
        void compare_rank(PlayerRank rank);
        TerrainType terrain { get; set; }

        void clear_monsters();
        void load_monster(string name, NpcId npc, int count, int round, NpcId npc_icon);

        void treasure(int a, int b, int c, int d, int e, int f, int g, int h);
        void add_exp(int a, int b);

        void add_item_treasure(int itemId);
        void add_item_treasure(GenRecType genrec);

        void combat();
        void damage(int a, int b, int c, int d, int e);
        void new_mcl(AreaId areaId);

        CharRecType character { get; }

        int random(int range);
        /// <summary>
        /// Because choices is a params array, callers can pass menu entries inline; the int that
        /// comes back identifies the selection.
        /// </summary>
        int h_menu(params string[] choices);

        void load_char_from_slot(int slot);
        void load_map(int a, int b, int c);
        void load_walls(int a, int b, int c);

        /// <summary>
        /// save_table and get_table take the table array and an index explicitly, rather than using
        /// host1000.
        /// </summary>
        void save_table(int value, byte[] table, int index);
        int get_table(byte[] table, int index);

        void program(ProgramFunc func);
        void load_pic(PictureId picture);
        void print(object text);
        void print_return();
        void print_return(object text);
        void print_reset();
        void print_reset(object text);
        string input_text(int max_length);
        /// <summary>
        /// max_value caps the accepted number, and the result fits in UInt16.
        /// </summary>
        UInt16 input_number(int max_value);
        /// <summary>
        /// Takes the MclFunc entry point to move on to next.
        /// </summary>
        void exit(MclFunc nextFunc);
        void step_back();

        void find_item(int itemId);
        void find_item(ItemPtr itemPtr, ItemWordId word3, ItemWordId word2, ItemWordId word1);
        void destroy(ItemPtr itemPtr, ItemWordId word3, ItemWordId word2, ItemWordId word1);

        /// <summary>
        /// Each flag comes in a string form and an int form, and each setter has an int overload
        /// and a string overload.
        /// </summary>
        string get_server_flag(string flag);
        int get_server_flag_int(string flag);
        string get_char_flag(string flag);
        int get_char_flag_int(string flag);

        void set_server_flag(string flag, int value);
        void set_server_flag(string flag, string value);
        void set_char_flag(string flag, int value);
        void set_char_flag(string flag, string value);

        DateTime get_server_datetime();
        void buy_crystal_item(int a, int b);

        bool test_mode { get; }
        void play_sound(SoundType sound);
        bool sound_on_in_tavern(bool soundStatus);
    }

}
