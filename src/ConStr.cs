/// <summary>
/// Constants shared with the server.
/// </summary>
public static class ConStr
{
    /// <summary>
    /// Shop type byte of the home shop requests (HomeLogicEnc.ReqHomeShopInfoList) and replies
    /// (HomeLogicDec.OnReqHomeShopInfoList); each value opens its own shop screen.
    /// </summary>
    public enum HomeShopType : byte
    {
        /// <summary>Seeds (JiaYuanShopLayer, "ShopJy").</summary>
        PlantStore = 1,
        /// <summary>Tools and food (JiaYuanShopLayer, "ShopJy").</summary>
        FoodStore = 2,
        /// <summary>First tab of JYShopLayer1 ("ShopJy1").</summary>
        JYPet = 3,
        /// <summary>Second tab of JYShopLayer1.</summary>
        JYFishingRod = 4,
        /// <summary>Mineral shop (JYShopLayer2, "ShopJy2").</summary>
        JYMineral = 5,
        /// <summary>Merchant of the ghost domain (GhostdomLayer, "Ghost").</summary>
        MerchantShop = 6,
        /// <summary>Exchange tab of JYShopLayer1.</summary>
        JYClothes = 7,
        /// <summary>Pet equipment (JYShopLayer5, "ShopJy5").</summary>
        PetEquipStore = 8,
        /// <summary>Random tab of JYShopLayer1.</summary>
        FurnitureShop = 9,
        /// <summary>Adventure medals (JYShopLayer6, "ShopJy6").</summary>
        AdventureMedalShop = 10,
    }

    /// <summary>
    /// Status of a home field (LandInfoItem.Status): 0 idle, 1 growing, 2 mature. Only a growing
    /// crop takes water, so the field that needs water is the growing one.
    /// </summary>
    public static class LandStatus
    {
        public const int Plant = 1;
        public const int NeedWater = 1;
    }

    /// <summary>
    /// Home building ids (HomeBuilding_JY) placed as small pets, the two whose 2539 push carries a
    /// name (Action2539); their default names are the pets 395 higher (401 and 402).
    /// </summary>
    public enum HomeBuilding : byte
    {
        DogBuilding = 6,
        MaoBuilding = 7,
    }
}
