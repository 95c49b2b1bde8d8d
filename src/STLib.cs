namespace STLib
{
    /// <summary>
    /// Home item type (HomeItemData.GetItemType) that picks the bag an item is counted in.
    /// </summary>
    public enum PlantType
    {
        SEED = 1,
        ALCHEMYSTOVE = 2,
        FRUIT = 3,
    }

    /// <summary>
    /// NPC event sent with MapEnc.SendNpcEvent; the value also picks the NPC script column
    /// (NpcData.GetScript: 1 ScriptOne, 2 ScriptTwo, 3 ScriptThree).
    /// </summary>
    public enum NpcState : byte
    {
        TOUCH = 1,
        CLICK = 2,
        LEAVE = 3,
    }

    /// <summary>
    /// Key of Fairyland.CheckList; the NPCs 2001 to 2080 use key 1 (FubenEnc, ConfMap).
    /// </summary>
    public enum NpcSort : byte
    {
        BABY_SLAYER = 1,
    }

    /// <summary>
    /// Title ids whose name the client builds itself (the same ids as TitleLayer's
    /// const_CurrentTitleId_*); the ten ids from Shifu are the master titles.
    /// </summary>
    public enum TitleEnum : short
    {
        NotSetTitle = 0,
        JieyiTitle = 253,
        TeacherTitle = 254,
        SpouseTitle = 255,
        Shifu = 2540,
    }

    /// <summary>
    /// Map ids that have a teleport (fly) point of their own; GlobalHome.GetMapFlyID maps each to
    /// the fly id of the same number.
    /// </summary>
    public enum MAP_LIST : byte
    {
        FENDIBEAUTIESAPPROACH = 2,
        WUZHUANGCHUNY = 6,
        DAPOLINGYUNSHAN = 7,
        CUIYUANSHAGUICUN = 8,
        XUMILIANH = 9,
        XIANWANG = 10,
        MINGHUANGQI = 11,
        LONGTANYING = 12,
        JURUHBE = 13,
        LANGYA = 14,
    }

    /// <summary>
    /// How a dungeon NPC starts its event (MapEvent_JY EventType): on approach, on click, or both.
    /// </summary>
    public enum MapEventType : byte
    {
        被触发型 = 1,
        被点击型 = 2,
        被触发或点击 = 3,
    }
}
