/// <summary>
/// Scene names and gang (guild) ids that the gang land (BangPai) uses.
/// </summary>
public static class GlobalDefine
{
    public const string SCENE_SHOP_JY3 = "ShopJy3";
    public const string SCENE_SHOP_JY4 = "ShopJy4";
    public const string SCENE_SHOP_JY6 = "ShopJy6";
    public const string SCENE_GANGBATTLETABLE = "GangBattleTable";

    /// <summary>
    /// Gang activity ids (GuildActivityData rows, GangEnc.GetOpenActivity).
    /// </summary>
    public enum GuildActivity
    {
        PUTIAN = 1,
        QIANG_DAO = 2,
        DONG_TIAN = 3,
        BOSS = 4,
    }

    /// <summary>
    /// Gang battle ids (GuildBattleData rows, GangBattleTableLayer.battleID): 1 Mirror Fate, 2
    /// Ice-Fire.
    /// </summary>
    public enum GuildBattle
    {
        DRAGON = 1,
        DUOQI = 2,
    }

    /// <summary>
    /// Gang building ids, in the order BangPai names them.
    /// </summary>
    public enum GuildBuilding
    {
        LIANGONG = 1,
        YAOSHAN = 2,
        JINGXIN = 3,
        ZHUQUE = 4,
        QINGLONG = 5,
        BAIHU = 6,
        XUANWU = 7,
    }

    /// <summary>
    /// Which territory view GangEnc.ViewLingdi asks for.
    /// </summary>
    public enum LingdiType
    {
        ARRANGEMENTS = 1,
        OWNED = 2,
    }

    /// <summary>
    /// Territory maps, by the map ids whose names BangPai shows for them.
    /// </summary>
    public enum MapData
    {
        BINGYUAN = 7,
        JINGHONG = 8,
        LIEYAN = 9,
        DAO = 10,
    }

    /// <summary>
    /// Kind of gang prayer (GangEnc.GetPray): paid with contribution or with spirit stones.
    /// </summary>
    public enum PrayType
    {
        GENERAL = 1,
        CHENGXIN = 2,
    }
}
