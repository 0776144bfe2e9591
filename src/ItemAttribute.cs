using System;
using System.Linq;

namespace RALDATIA
{
    /// <summary>
    /// Attributes for items. One or more these can be assigned to every 
    /// untreasured item. (Gold is unique; it is not an item.)
    /// </summary>
    [Flags]
    public enum ItemAttribute : byte
    {
        /// <summary>
        /// Found treasured item may be sold or traded to another character.
        /// This attribute only affects treasured items, not newly created ones.
        /// </summary>
        Tradeable = 0b00000001,
        /// <summary>
        /// Found treasured item may not be left behind on a leave the game,
        /// server down, or retiring. It is plot related, exclusive.
        /// </summary>
        Exclusive = 0b00000010,
        /// <summary>
        /// Is this item one you created and has "readied" yourself for?  The
        /// maximum number of crystallized items takes this attribute as an
        /// indication that it counts in your crystallized items count. A character
        /// may only wield one item in their hand at once.
        /// </summary>
        Ready = 0b00000100,
        /// <summary>
        /// The item is cursed (or corrupted) or has already been used to cast
        /// an enchantment and cannot be used again unless acted upon to change
        /// it, usually by breaking the clasp of a cursed ring or using a spell
        /// like Blessed Crystal. But in all cases of corruption the item it
        /// bears some bad quality and cannot be used or worn. Corrupt items are
        /// not tradable.
        /// </summary>
        Cursed = 0b00001000,
        /// <summary>
        /// This is one of the 20 crystallized items maintained by every character.
        /// </summary>
        Crystal = 0b00010000,
        /// <summary>
        /// This item acted upon by a spell cast temporarily as, for example, Pass
        /// without Trace.
        /// </summary>
        Temporary = 0b00100000,
        /// <summary>
        /// Can't be lost, stolen, or taken away from the character when they die.
        /// </summary>
        UnLosable = 0b01000000,
        /// <summary>
        /// Item must be paid for invokes a special puchase message to the server
        /// to buy based on the current monetary exchange rate. It must be bought.
        /// </summary>
        PaymentDue = 0b10000000
    }
}
