namespace RALDATIA
{
    /// <summary>
    /// What combat() opens once shop_type is set: a shop of the treasure's stock, the character's
    /// vault or the temple's services.
    /// </summary>
    public enum ShopType : byte
    {
        Shop = 1,
        PersonalVault,
        Temple
    }
}
