/*
 * Byte codes for item kinds, used as the item pointer value that find_item and destroy receive.
 * BattleAxe is fixed at 1 and every later member counts up by one, so there is no named member for
 * 0. The last value is well under the byte limit of 255.
 */
namespace RALDATIA
{
    /// <summary>
    /// Used to refer to an item in the following fashion: The array index @1000 is
    /// one of these codes, the array index @1003 (Slot14) is the 
    /// ItemWordParts.FirstMiddle word of the item name.  The @1009 index is the
    /// Last word of the item name.
    /// </summary>
    public enum ItemPtr : byte
    {
        /// <summary>
        /// Every other value follows from this one. Inserting or removing a line renumbers all
        /// members after it; for example, HandAxe is 2 only because it comes directly after
        /// BattleAxe.
        /// </summary>
        BattleAxe = 1,
        HandAxe,
        Bardiche,
        BecDeCor,
        BillGuisa,
        BoStick,
        Club,
        Dagger,
        Dart,
        Fauchard,
        FauchardF,
        Flail,
        MilitaryFork,
        GlaiveGuii,
        GlaiveGui,
        Guisarme,
        GuisarmeV,
        Halberd,
        LucernHammer,
        Hammer,
        Javelin,
        JoStick,
        Mace,
        MorningStar,
        Partisan,
        MilitaryPick,
        AwlPike,
        Quarrel,
        Ranseur,
        Scimitar,
        Spear,
        Spetum,
        QuarterStaff,
        BastardSword,
        BroadSword,
        LongSword,
        ShortSword,
        TwoHandedSword,
        Trident,
        Voulge,
        CompositeLongBow,
        CompositeShortBow,
        LongBow,
        ShortBow,
        FineLongBow,
        LightCrossBow,
        Sling,
        iStfSling1,
        iArrow1,
        LeatherArmor,
        PaddedArmor,
        StuddedArmor,
        RingMail,
        ScaleMail,
        ChainMail,
        iSplntMail,
        BandedArmor,
        PlateMail,
        Shield,
        ProtScroll,
        MageScroll,
        PriestScroll,
        Gauntlet,
        Hat,
        Belt,
        Robe,
        Cloak,
        Boots,
        Ring,
        NoHands,
        OneHanded,
        TwoHanded,
        Arrow,
        /// <summary>
        /// Tracing the count from BattleAxe = 1, i74 lands on 74, so the number in each i-prefixed
        /// name equals its value.
        /// </summary>
        i74,
        i75,
        i76,
        Bracers,
        MageWand,
        Wand,
        i80,
        i81,
        i82,
        Beverage,
        PotionOfGiantMight,
        HolyWater,
        Flask,
        VhBoulder,
        LtBoulder,
        HyBoulder,
        i90,
        i91,
        DisplacerCloak,
        ProtectionRing,
        DrowMace,
        ElvenChain,
        DrowChain,
        DrowLongSword,
        ManticoreSpine,
        WizardryRing,
        HornetNestDart,
        StaffSling,
        Hoopak,
        SolPlate,
        DragonLance,
        Flail1,
        Halberd1,
        ProtectionCloak,
        /// <summary>
        /// The run i108 through i128 holds values 108 through 128.
        /// </summary>
        i108,
        i109,
        i110,
        i111,
        i112,
        i113,
        i114,
        i115,
        i116,
        i117,
        i118,
        i119,
        i120,
        i121,
        i122,
        i123,
        i124,
        i125,
        i126,
        i127,
        i128,
        /// <summary>
        /// PackA follows i128, so it is 129, and Dagger_8 is 130.
        /// </summary>
        PackA,
        Dagger_8,
    }
}
