/*
 * Names the pictures a map script can show, each numbered from 0 by its place in the list and
 * stored in a byte, so inserting a member renumbers every member after it.
 */
namespace RALDATIA
{
    /// <summary>
    /// A picture the host shows with load_pic(); None clears it.
    /// </summary>
    public enum PictureId : byte
    {
        /// <summary>
        /// As the zero value, None is also what a PictureId that was never set holds.
        /// </summary>
        None,
        Arena,
        Beholder,
        BlondeDude,
        Ettin,
        FWDragon,
        FatherBart,
        FemaleBarkeepMugBlue,
        FemaleBlondInkeep,
        FemaleCatInn,
        FemaleDarkElfWink,
        FemaleMerchantGems,
        FemaleMerchantGems2,
        FemaleMerchantSupplies,
        FemaleMerchantToga,
        FemalePurpleWithRedCloak,
        MaleCityGuard,
        MaleDarkElfGoldCloak,
        MaleDarkSkinArmor,
        MaleDwarfInn,
        MaleGoblinMerchantSword,
        MaleMerchantToga,
        MaleMusclesSword,
        MaleOgreGoggles,
        MaleOgreGoggles2,
        MaleWolfMerchantArms,
        ManChained,
        NowLoading,
        Pic24,
        Pic28,
        Shambler,
        ShopMoonStoneArmorer,
        TreasurePile,
        body3,
        body51,
        body52
    }
}
