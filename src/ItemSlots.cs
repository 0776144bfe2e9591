using System.Linq;

namespace RALDATIA
{
    /// <summary>
    /// This enumerates the character Inventory slots for in-game items. The number
    /// represents the base offset of the two byte pair which contains the index
    /// code of the item held. The start address of the overall char record, and
    /// each vertical item is: base char record + 1000.
    /// </summary>
    public enum ItemSlots : sbyte
    {
        /// <summary>
        /// The first slot is for weapons and also serves as the in-hand
        /// slot equivalent for any item, whether held, read, cast, sheathed, etc,
        /// this is the slot that tells us what it is. On output to the client,
        /// this slot is translated to client use[0] or client use[0] + use[1]
        /// </summary>
        Weapon = 0,
        /// <summary>
        /// Every value is explicit, so the members can be reordered without changing any stored
        /// slot number.
        /// </summary>
        Shield = 1,
        Armor = 2,
        Gauntlets = 3,
        Helm = 4,
        Belt = 5,
        Robe = 6,
        Cloak = 7,
        Boots = 8,
        Ring1 = 9,
        Ring2 = 10,
        Arrow = 11,
        /// <summary>
        /// No member has the value 13. A cast from 13 gives an unnamed value, and Slot14 is 14.
        /// </summary>
        Bolt = 12,
        /// <summary>
        /// This slot represents the spell gained from an item, this one is never
        /// returned to the client
        /// </summary>
        Slot14 = 14
    }
}
