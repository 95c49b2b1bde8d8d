/*
 * Holds the client-side state of the logged-in player. That state covers settings copied from
 * GamePrefs, currencies, friends, equipment, bags, skills, pets, mounts, war spirits, team and
 * titles, plus the live scene objects for NPCs and other players. Network handlers elsewhere call
 * the Add/Set/Update members, which change lists and then push refreshes to whichever UI layers
 * GameEnvironment reports as open by name. Scene work is asynchronous: assets arrive through
 * LoadAsset callbacks, and AddFuncLoop re-runs a predicate until it returns true or its timeout
 * passes. Before a load starts, npcList and playerList store a null entry, so a callback can tell
 * whether its key was dropped in the meantime. The bank password path runs UseItemPasswordSure or
 * InputPassword, then GetLingShiReleaseHorse sends request 1032, then the static PasswordCheck
 * hands the digest to SureAction.
 */
using GME;
using ProtoBuf;
using STLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Other code reaches the active instance through Global.GetInstance.Fairyland. The static
/// PasswordCheck and the war spirit update path go through that reference rather than through this.
/// </summary>
public class GlobalHome
{
    /// <summary>
    /// Mode of a dungeon entry (FubenDec Mode): Personal enters the player's own dungeon at once.
    /// </summary>
    public enum FubenMode : byte
    {
        Personal = 1,
    }


    /// <summary>
    /// ClearJudgerank sets all nine of its flags back to true; no other member of this class reads
    /// or writes it.
    /// </summary>
    public JudgeRank judgerank = new JudgeRank();

    /* 游戏配置 */

    #region 游戏配置
    private byte myRole;
    /// <summary>
    /// Clear resets this to 0 together with emptying RoleAutoSkillIdList.
    /// </summary>
    public byte RoleAutoListIndex = 0;
    internal string factionId = "";

    /// <summary>
    ///  玩家设置的是否播放细节音效
    /// </summary>
    public bool IsDetail { get; set; }
    /// <summary>
    /// 玩家设置的是否播放战斗中伤害音效
    /// </summary>
    public bool IsBattleDamage { get; set; }
    /// <summary>
    /// 玩家设置的是否距离方向
    /// </summary>
    public bool IsSpeakPos { get; set; }
    public bool IsSpeakRegion { get; set; }
    public bool IsSpeakDir { get; set; }
    /// <summary>
    /// 是否测试连续点击NPC音效
    /// </summary>
    public bool IsMultiTargetSound { get; set; }
    /// <summary>
    /// 玩家设置的是否显示真名
    /// </summary>
    public bool IsShowRealName { get; set; }
    /// <summary>
    /// 玩家设置的是否显示buff伤害
    /// </summary>
    public bool IsShowBuffDes { get; set; }
    /// <summary>
    /// 玩家设置的是否正常播放
    /// </summary>
    public bool IsSpeakForward { get; set; }
    /// <summary>
    /// 交易行物品代理方式
    /// 1-上架
    /// 2-求购
    /// </summary>
    internal int SellingAgency { get; set; }

    #endregion

    //玩家排行
    /* 玩家排行榜变化 */
    public short newRank = -1;
    /// <summary>
    /// newRank and oldRank start at -1 and worldBossRank at 51; no member of this class changes
    /// them afterwards.
    /// </summary>
    public short oldRank = -1;
    public short worldBossRank = 51;
    /* 玩家排行榜变化 End */

    public bool VoiceIsRealtime { get; set; }
    public bool MicIsOpen { get; set; }

    public bool IsManager { get; set; }

    public int Diamond { get; set; }
    public int Gold { get; set; }
    public int BankGold { get; set; }
    public int Ingot { get; set; }
    public uint GameID { get; set; }
    public string WeixinToken { get; set; }
    /// <summary>
    /// Once PasswordCheck accepts a password, this holds the DES-encrypted form of it.
    /// UseItemPasswordSure moves it out and empties it before reusing it, and Clear resets it to an
    /// empty string.
    /// </summary>
    public string BankPwd { get; set; }
    public string PhoneNum { get; set; }

    public string Email { get; set; }

    public byte LockMachine { get; set; }
    /* 仙界信息 Start*/

    #region 仙界信息

    public bool isLookBattle { get; set; }

    public int CurVoiceChannel { get; set; }

    public int MoveSpeed { get; set; }
    /// <summary>
    /// IsMyHome, IsMyFriendHome and IsMyField compare FriendHomeId against this value to decide
    /// whether the visited home counts as the player's own.
    /// </summary>
    public int ShareHome { get; set; }
    /// <summary>
    /// 仙界玩家ID
    /// </summary>
    public int RoleId { get; set; }
    /// <summary>
    /// 玩家姓名
    /// </summary>
    public string RoleName { get; set; }

    //排行榜

    /// <summary>
    /// 上周排名列表
    /// </summary>
    public List<BiwuInfo> newRankList { get; set; }
    public List<BiwuInfo> oldRankList { get; set; }

    /// <summary>
    /// 当前佩带的称号Id
    /// </summary>
    public short TitleId { get; set; }
    public List<WorldBossInfo> worldBossRankRankList { get; set; }

    /// <summary>
    /// 所属帮派名称
    /// </summary>
    public string GangName { get; set; }
    /// <summary>
    /// 观战的玩家Id
    /// </summary>
    public int WatchBattleRoleId { get; set; }
    /// <summary>
    /// 仙界网络地址
    /// </summary>
    public static string SOCKET_URL_ServerList { get; set; }

    /* 仙界信息 End */

    /// <summary>
    /// 仙界网络地址
    /// </summary>
    public static string SOCKET_URL { get; set; }
    #endregion

    /* 家园信息 Start*/

    #region 家园信息

    /// <summary>
    /// 家园类型（为表现层提供）1为自家，2为他人
    /// </summary>
    public byte HomeType
    { get; set; }

    /// <summary>
    /// 家园币
    /// </summary>
    public int HomeCoin { get; set; }

    /// <summary>
    /// 仙石
    /// </summary>
    public int Xianshi { get; set; }

    /// <summary>
    /// 灵石
    /// </summary>
    public int Lingshi { get; set; }

    /// <summary>
    /// 帮贡
    /// </summary>
    public int BangGong { get; set; }

    /// <summary>
    /// 家园等级
    /// </summary>
    public int HomeLevel { get; set; }

    /// <summary>
    /// 家园经验
    /// </summary>
    public int HomeExp { get; set; }

    /// <summary>
    /// 下级家园升级所需经验
    /// </summary>
    public int HomeLevelUpExp { get; set; }

    /// <summary>
    /// The constructor creates this root and marks it DontDestroyOnLoad. Every spawned other player
    /// is parented under it, so ChangeMapOrPos can hide them all at once by deactivating this one
    /// object.
    /// </summary>
    public Transform OhterTransform { get; set; }

    /// <summary>
    /// The constructor creates this persistent parent for every NPC from CreateNpc and
    /// CreateFubenNpc. It survives scene loads, so CheckMapNpc destroys any child whose numeric
    /// name is no longer a key in npcList.
    /// </summary>
    public Transform NpcListTransform { get; set; }
    /// <summary>
    /// 玩家的角色类型（玩家自己角色改变时需要手动刷新表现层）
    /// 1：妹妹，2：小invent小子
    /// </summary>
    public byte MyRole
    {
        get { return myRole; }
        set
        {
            // The field is stored before the icon loads, so MyRole already returns the new value
            // while the sprite is still pending.
            myRole = value;
            GameEnvironment Environment = GameEnvironment.GetInstance;
            // Loads the sprite named after the role number from Icon/JyRoleBig; for example, role
            // 2 loads the asset "2". The callback runs after loading and puts the sprite on the
            // loading screen slider's handle image.
            Environment.LoadAsset<Sprite>("Icon/JyRoleBig", myRole.ToString(), obj =>
            {
                var icon = Environment.transform.Find("LoadLayer/Slider/Handle Slide Area/Handle").GetComponent<Image>();
                icon.sprite = obj as Sprite;
            });
        }
    }

    /// <summary>
    /// 角色是否已经开始自动战斗
    /// </summary>
    public bool AutoSkill { get; set; }
    /// <summary>
    /// Clear empties this list and resets RoleAutoListIndex.
    /// </summary>
    public List<List<int>> RoleAutoSkillIdList = new List<List<int>>();
    /// <summary>
    /// 角色自动战斗技能Id
    /// </summary>
    public int RoleAutoSkillId { get; set; }
    /// <summary>
    /// 宠物自动战斗技能Id
    /// </summary>
    public int PetAutoSkillId { get; set; }
    /// <summary>
    /// 家园好友ID
    /// </summary>
    public int FriendHomeId { get; set; }
    public int ShareHomeId { get; set; }
    /// <summary>
    /// 家园好友姓名
    /// </summary>
    public string FriendHomeName { get; set; }

    /// <summary>
    /// 土地总数
    /// </summary>
    public int TotalLandNum { get; set; }

    /// <summary>
    /// 下一块数开启等级
    /// </summary>
    public int NextNewLandOpenLV { get; set; }

    /// <summary>
    /// 下一块数开启需要花费的家园币
    /// </summary>
    public int NextNewLandOpenHomeCoin { get; set; }

    /// <summary>
    /// 需要更新的土地ID列表
    /// 因为浇水，灌溉，施肥，杀虫需要有表现动作，所以如果在此期间受到了16002(更新土地消息)，
    ///     需要记录ID，在动作表现完毕之后再进行更新
    /// </summary>
    public List<int> NeedUpdateLandIDList { get; private set; }
    #endregion

    /* 家园信息 End*/

    public int MainTaskId = 10001;

    /// <summary>
    /// Index 0 is treated as the captain by TeamChat, UpdateTeamLeaderMapInfo and AutoFollowTeam.
    /// TeamChat replaces the whole content with each new server list.
    /// </summary>
    public List<TeamInfo> TeamMemberList = new List<TeamInfo>();

    /// <summary>
    /// Copies the preference flags once, creates every collection and makes the two persistent
    /// scene roots. It creates GameObjects, so it has to run where the Unity API may be called.
    /// </summary>
    public GlobalHome()
    {
        IsDetail = GamePrefs.isDetailTts;
        IsBattleDamage = GamePrefs.isBattleDamageTts;
        IsSpeakPos = GamePrefs.IsSpeakPos;
        IsSpeakRegion = GamePrefs.IsSpeakRegion;
        IsSpeakDir = GamePrefs.IsSpeakDir;
        IsSpeakForward = GamePrefs.IsSpeakForward;
        IsMultiTargetSound = GamePrefs.IsMultiTargetSound;
        IsShowRealName = GamePrefs.IsShowRealName;
        IsShowBuffDes = GamePrefs.IsShowBuffDes;
        npcList = new Dictionary<ushort, Transform>();
        checkList = new Dictionary<byte, ushort>();
        playerList = new Dictionary<int, Transform>();
        SeedBagList = new List<HomeBagInfoItem>();
        FertilizerBagList = new List<HomeBagInfoItem>();
        FruitBagList = new List<HomeBagInfoItem>();
        LandInfoList = new List<LandInfoItem>();
        NeedUpdateLandIDList = new List<int>();
        FriendList = new List<FriendItem>();
        BlackList = new List<BlackPlayerItem>();
        EquipList = new List<EquipmentInfo>();
        InnerList = new List<HomeSkill>();
        SectList = new List<HomeSkill>();
        PracticeList = new List<HomeSkill>();
        AuxiliaryList = new List<HomeSkill>();
        BagItemList = new List<HomeBagInfoItem>();
        // Clear restores the same starting capacity of 20; keep the two values in step.
        BagCapacity = 20;
        PetList = new Dictionary<string, HomePet>();
        HorseList = new Dictionary<string, HomeHorse>();
        newRankList = new List<BiwuInfo>();
        oldRankList = new List<BiwuInfo>();
        worldBossRankRankList = new List<WorldBossInfo>();
        langyaFudiChatList = new List<ChatInfo>();
        otherMapNpcList = new Dictionary<byte, List<ushort>>();
        WarSpiritDict = new Dictionary<string, WarSpirit>();
        // Clear also resets this to 4.
        OwnPetMaxNum = 4;
        // Starts with FriendHomeId at 0, which IsMyField treats as standing in the player's own
        // field.
        ResetFriend();
        FubenReLogin = false;
        // The NPC and player roots are never destroyed here. Repeated construction would leave
        // extra root objects in the scene.
        OhterTransform = new GameObject("OtherPlayerList").transform;
        UnityEngine.Object.DontDestroyOnLoad(OhterTransform.gameObject);
        NpcListTransform = new GameObject("NpcList").transform;
        UnityEngine.Object.DontDestroyOnLoad(NpcListTransform.gameObject);
    }

    /// <summary>
    /// 清空玩家数据
    /// </summary>
    public void Clear()
    {
        // Resets per-login data. The scene registries npcList, playerList and checkList, the rank
        // lists and WarSpiritDict are left untouched; DelAllNpc, DelAllPlayer, ClearCheckList and
        // ResetWarSpiritData cover those.
        SeedBagList.Clear();
        FertilizerBagList.Clear();
        FruitBagList.Clear();
        LandInfoList.Clear();
        NeedUpdateLandIDList.Clear();
        FriendList.Clear();
        BlackList.Clear();
        EquipList.Clear();
        InnerList.Clear();
        SectList.Clear();
        PracticeList.Clear();
        AuxiliaryList.Clear();
        TeamMemberList.Clear();
        BagItemList.Clear();
        // Restores the default of 20, matching the constructor.
        BagCapacity = 20;
        PetList.Clear();
        HorseList.Clear();
        // battleRemList is emptied but keeps its list object, so references held by UI stay valid
        // and see the empty list.
        battleRemList.Clear();
        langyaFudiChatList.Clear();
        RoleAutoSkillIdList.Clear();
        RoleAutoListIndex = 0;
        OwnPetMaxNum = 4;
        ResetFriend();
        FubenReLogin = false;
        // Writes the backing field directly, which skips the RoleLv setter's sound and refresh.
        // Because _RoleLv is then 0, the next RoleLv assignment skips the level-up announcement
        // and just stores the value.
        _RoleLv = 0;
        factionName = null;
        MyJob = 0;
        BangGong = 0;
        otherMapNpcList.Clear();
        AutoSkill = false;
        RoleAutoSkillId = 0;
        PetAutoSkillId = 0;
        CurMapId = 0;
        // Goes through the TraceNpcData setter. That setter ignores a null while RoleController
        // reports autoMovingProtectionTime above 0, so tracing can survive this call.
        TraceNpcData = null;
        // Leaves team voice and shuts down the voice context before the team flags below are
        // cleared.
        GameEnvironment.GetInstance.QuitTeamVoice();
        ITMGContext.GetInstance().Uninit();
        // Writes the field rather than IsJoinTeamVoice, so no join or quit message is shown during
        // logout.
        isJoinTeamVoice = false;
        TeamId = null;
        IsInTeam = false;
        IsFollowTeam = false;
        BankPwd = string.Empty;
        UpLv = 0;
        HomeCoin = 0;
        Xianshi = 0;
        Lingshi = 0;
        AdventureMedal = 0;
        // Replaces the array with three fresh entries so that SetHuiYuan and GetHuiYuan can write
        // indices 0 to 2 for types 1 to 3.
        huiYuanList = new HuiYuan[] { new HuiYuan(), new HuiYuan(), new HuiYuan() };
        IsCrossServer = false;
        fightingKid = null;
    }

    /// <summary>
    /// 是否处于跨服
    /// </summary>
    public bool IsCrossServer { get; set; }

    /// <summary>
    /// 重置为自己的家园
    /// </summary>
    public void ResetFriend()
    {
        // 0 means no friend home is being visited; IsMyField returns true for it.
        FriendHomeId = 0;
    }

    public bool IsMyHome()
    {
        // True only when FriendHomeId equals ShareHome. After ResetFriend this holds only if
        // ShareHome is also 0.
        return FriendHomeId == ShareHome;
    }

    public bool IsMyFriendHome()
    {
        // The shared home counts as a friend home. Otherwise the result depends on whether any
        // FriendList entry has the visited id as userId.
        if (FriendHomeId == ShareHome)
        {
            return true;
        }
        return FriendList.Find(i => i.userId == FriendHomeId) != null;
    }

    public bool IsMyField()
    {
        if (FriendHomeId == ShareHome)
        {
            return true;
        }
        // Either the shared home or the reset value 0 counts as the player's own field.
        return FriendHomeId == 0;
    }

    /// <summary>
    /// 设置当前访问的好友家园
    /// </summary>
    public void SetFriend(string friendName, int FriendUserId)
    {
        // Visiting one's own RoleId resets to 0 instead of storing the id, so IsMyField is true
        // afterwards.
        if (FriendUserId == RoleId)
        {
            ResetFriend();
        }
        else
        {
            FriendHomeId = FriendUserId;
        }
        // The name is stored in both branches, so FriendHomeName keeps the last name given even
        // when the id was reset.
        FriendHomeName = friendName;
    }


    /* 主界面 Npc List*/

    #region 主界面 Npc List
    public Dictionary<ushort, Transform> npcList;
    public Dictionary<byte, ushort> CheckList
    {
        // Returns the same dictionary that AddCheckList fills, not a copy, so a caller could
        // change it.
        get { return checkList; }
    }
    /// <summary>
    /// Maps an NPC event kind to a value that CreateNpc's enter and click handlers pass to
    /// MapEnc.SendNpcEvent. The keys are NpcSort.BABY_SLAYER, or CurMapId plus 100 for one id
    /// range.
    /// </summary>
    private Dictionary<byte, ushort> checkList;
    /// <summary>
    /// 根据npc事件类型添加相应的事件数据
    /// </summary>
    /// <param name="npcstate"></param>
    /// <param name="key"></param>
    public void AddCheckList(byte npcstate, ushort key)
    {
        // Keeps one value per npcstate; a repeated key overwrites the earlier value instead of
        // adding a second entry.
        if (checkList.ContainsKey(npcstate))
        {
            checkList[npcstate] = key;
        }
        else
        {
            checkList.Add(npcstate, key);
        }
    }
    public void ClearJudgerank()
    {
        // Sets every flag back to true; nothing here sets them to false.
        judgerank.isexp = true;
        judgerank.ispet = true;
        judgerank.isgonde = true;
        judgerank.istribute = true;
        judgerank.isrefine = true;
        judgerank.isinlay = true;
        judgerank.isenrgy = true;
        judgerank.isanswer = true;
        judgerank.ischallenge = true;
    }
    public void ClearCheckList()
    {
        // After this, the enter and click handlers for NPC ids 2001 to 2080 find no BABY_SLAYER
        // entry until AddCheckList runs again.
        checkList.Clear();
    }

    /// <summary>
    /// Maps userId to the spawned player transform. The value is null while the model is still
    /// loading, which CreatePlayer's callback and SetPlayerName's poll both rely on.
    /// </summary>
    public Dictionary<int, Transform> playerList;
    #endregion
    /* 主界面 Npc List End*/

    /* 角色信息 Start*/

    #region 角色信息

    private ushort _RoleLv = 1;
    /// <summary>
    /// Backing field for CurExp.
    /// </summary>
    private int _CurExp;
    private int teamCaptainId;
    private bool isJoinTeamVoice;
    private bool isOpenTeamVoiceMic;

    /// <summary>
    /// Public flag with no reader or writer inside this class.
    /// </summary>
    public bool NeedFollowTeam;

    public FubenLayer fubenLayer;

    /// <summary>
    /// Keyed by map id, holding NPC ids that the server reported for that map. CreateNpc adds
    /// entries and RemoveNpc removes them, both only for server calls. CheckMapNpc uses the current
    /// map's list both to spawn and to prune.
    /// </summary>
    public Dictionary<byte, List<ushort>> otherMapNpcList;

    /// <summary>
    /// Holds NPC records handed to ChangeMapOrPos on a map change. CheckMapNpc spawns them once on
    /// the next pass and then sets this to null.
    /// </summary>
    public ActionResult[] proNpcList;

    /// <summary>
    /// Backing field for TraceNpcData; write through the property so its null and "null" handling
    /// applies.
    /// </summary>
    private string traceData;

    /// <summary>
    /// Only counts ChangeMapOrPos calls for the warning log line.
    /// </summary>
    private int count1 = 0;


    /// <summary>
    /// 当前角色等级
    /// </summary>
    public ushort RoleLv
    {
        get { return _RoleLv; }
        set
        {
            // 0 is ignored entirely: no store and no refresh.
            if (value > 0)
            {
                // Announces only a rise from a nonzero level. For example, 9 to 10 plays the
                // level-up sound, then speaks "10级" once the sound ends, then shows message 741
                // with "10". A drop from 10 to 9, or a first set from 0, is stored silently.
                if (_RoleLv != value && _RoleLv > 0)
                {
                    if (value > _RoleLv)
                    {
                        AudioManager.PlayAudio("Sound/Game/shengjile", true, null, 0, (a) =>
                        {
                            PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}级", value), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                        });
                        GameBase.Msg(741, false, new string[] { value.ToString() });
                    }
                }
                _RoleLv = value;

                // Runs for every nonzero assignment, even when the level is unchanged.
                RefreshRoleInfo();
            }
        }
    }
    /// <summary>
    /// 角色当前经验
    /// </summary>
    public int CurExp
    {
        get { return _CurExp; }
        set
        {
            // The role layers are refreshed only when the experience value actually changes.
            if (_CurExp != value)
            {
                RefreshRoleInfo();
            }
            _CurExp = value;
        }
    }
    /// <summary>
    /// 角色当前Hp
    /// </summary>
    public int CurHp { get; set; }

    /// <summary>
    /// 角色最大Hp
    /// </summary>
    public int MaxHp { get; set; }

    /// <summary>
    /// 角色当前Mp
    /// </summary>
    public int CurMp { get; set; }

    /// <summary>
    /// 角色最大Mp
    /// </summary>
    public int MaxMp { get; set; }


    /// <summary>
    /// 当前门派名称
    /// </summary>
    public string factionName;

    /// <summary>
    /// 刷新角色界面信息
    /// </summary>
    public void RefreshRoleInfo()
    {
        // Each layer is looked up by its scene name and is null when not open, so the refresh
        // reaches only the layers currently shown.
        var controller = GameEnvironment.GetInstance.GetSceneLayerController<MyWorldLayer>("MyWorld");
        if (controller != null)
        {
            controller.UpdateRoleInfo();
        }
        var controllerRole = GameEnvironment.GetInstance.GetSceneLayerController<RoleLayer>("Role");
        if (controllerRole != null)
        {
            controllerRole.CallBackRefreshInfo();
        }
    }
    #endregion


    /* 角色信息 End*/


    /* 好友、黑名单信息 Start*/

    #region 好友、黑名单信息
    /// <summary>
    /// 好友列表
    /// </summary>
    public List<FriendItem> FriendList { get; set; }
    /// <summary>
    /// 黑名单列表
    /// </summary>
    public List<BlackPlayerItem> BlackList { get; set; }
    /// <summary>
    /// 允许最大好友数
    /// </summary>
    public ushort FriendLimit { get; set; }
    /// <summary>
    /// 允许最大黑名单数
    /// </summary>
    public ushort BlackLimit { get; set; }

    /// <summary>
    /// 通过ID查找好友
    /// </summary>
    /// <param name="id"></param>
    /// <returns>null的话找不到</returns>
    public FriendItem FindFriendByID(uint id)
    {
        // Linear search returning the first entry whose userId matches, or null if none does.
        return FriendList.Find(i => i.userId == id);
    }

    /// <summary>
    /// 通过ID查找黑名单
    /// </summary>
    /// <param name="id"></param>
    /// <returns>null的话找不到</returns>
    public BlackPlayerItem FindBlackByID(uint id)
    {
        return BlackList.Find(i => i.userId == id);
    }

    /// <summary>
    /// index[0-count-1],通过下标访问好友
    /// </summary>
    /// <param name="index"></param>
    /// <returns>null的话找不到</returns>
    public FriendItem FindFriendByIndex(int index)
    {
        // Uses the List indexer directly. An index outside 0 to Count-1 throws
        // ArgumentOutOfRangeException instead of returning null, so check FriendCount first;
        // FindBlackByIndex behaves the same.
        return FriendList[index];
    }

    /// <summary>
    /// index[0-count-1],通过下标访问黑名单
    /// </summary>
    /// <param name="index"></param>
    /// <returns>null的话找不到</returns>
    public BlackPlayerItem FindBlackByIndex(int index)
    {
        return BlackList[index];
    }

    /// <summary>
    /// 添加一个好友
    /// </summary>
    /// <param name="item"></param>
    public void AddFriend(FriendItem item)
    {
        // Duplicates are not checked. Adding the same item twice leaves two entries, and
        // RemoveFriend then removes only the first.
        FriendList.Add(item);
    }

    /// <summary>
    /// 添加一个黑名单
    /// </summary>
    /// <param name="item"></param>
    public void AddBlack(BlackPlayerItem item)
    {
        BlackList.Add(item);
    }

    /// <summary>
    /// 移除一个好友
    /// </summary>
    /// <param name="item"></param>
    public void RemoveFriend(FriendItem item)
    {
        // Removes the first entry equal to item and leaves the list unchanged if none matches;
        // RemoveBlack works the same way.
        FriendList.Remove(item);
    }

    /// <summary>
    /// 移除一个黑名单
    /// </summary>
    /// <param name="item"></param>
    public void RemoveBlack(BlackPlayerItem item)
    {
        BlackList.Remove(item);
    }

    /// <summary>
    /// 清空好友
    /// </summary>
    public void FriendClear()
    {
        FriendList.Clear();
    }

    /// <summary>
    /// 清空黑名单
    /// </summary>
    public void BlackClear()
    {
        BlackList.Clear();
    }

    /// <summary>
    /// 返回好友数量
    /// </summary>
    /// <returns></returns>
    public int FriendCount()
    {
        return FriendList.Count;
    }

    /// <summary>
    /// 返回黑名单数量
    /// </summary>
    /// <returns></returns>
    public int BlackCount()
    {
        return BlackList.Count;
    }

    #endregion

    /* 好友、黑名单信息 End*/

    /* 装备信息 Start*/

    #region 装备信息
    /// <summary>
    /// 角色当前装备列表
    /// </summary>
    private List<EquipmentInfo> EquipList { get; set; }

    /// <summary>
    /// 通过类型查找装备
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public EquipmentInfo FindEquipByType(byte type)
    {
        // Returns the first equipped item of the given type, or null. EquipList is private, so
        // AddEquip, EquipClear and this lookup are the only ways in.
        return EquipList.Find(i => i.type == type);
    }

    /// <summary>
    /// 清空装备列表
    /// </summary>
    public void EquipClear()
    {
        EquipList.Clear();
    }

    /// <summary>
    /// 添加装备
    /// </summary>
    public void AddEquip(EquipmentInfo info)
    {
        EquipList.Add(info);
    }

    /// <summary>
    /// 返回装备列表
    /// </summary>
    /// <returns></returns>
    public int GetEquipCount()
    {
        return EquipList.Count;
    }

    #endregion

    /* 装备信息 End */

    /* 土地信息 Start*/

    #region 土地信息

    private List<HomeBagInfoItem> SeedBagList { get; set; }

    private List<HomeBagInfoItem> FertilizerBagList { get; set; }

    private List<HomeBagInfoItem> FruitBagList { get; set; }

    private List<LandInfoItem> LandInfoList { get; set; }

    /// <summary>
    /// 更新土地
    /// </summary>
    public void UpdateLand(int landID, int status, int seedID, int matureLeftTime)
    {
        // Updates the first land whose LandID matches. An unknown landID changes nothing and
        // reports nothing.
        for (int i = 0; i < LandInfoList.Count; i++)
        {
            if (LandInfoList[i].LandID == landID)
            {
                LandInfoList[i].Status = status;
                LandInfoList[i].SeedID = seedID;
                LandInfoList[i].MatureLeftTime = matureLeftTime;
                break;
            }
        }
    }

    /// <summary>
    /// 通过ID查找种子
    /// </summary>
    /// <param name="id"></param>
    /// <returns>null的话找不到</returns>
    public HomeBagInfoItem FindSeedByUUID(string uuid)
    {
        // Exact match on ItemUUID over the seed bag only; items with the same ItemID but another
        // UUID are not found.
        return SeedBagList.Find(i => i.ItemUUID == uuid);
    }


    /// <summary>
    /// 通过ID查找肥料
    /// </summary>
    /// <param name="id"></param>
    /// <returns>null的话找不到</returns>
    public HomeBagInfoItem FindFertilizerByUUID(string uuid)
    {
        return FertilizerBagList.Find(i => i.ItemUUID == uuid);
    }

    /// <summary>
    /// 通过ID查找肥料
    /// </summary>
    /// <param name="id"></param>
    /// <returns>null的话找不到</returns>
    public HomeBagInfoItem FindFruitByUUID(string uuid)
    {
        return FruitBagList.Find(i => i.ItemUUID == uuid);
    }

    /// <summary>
    /// 通过ID查找肥料
    /// </summary>
    /// <param name="id"></param>
    /// <returns>null的话找不到</returns>
    public LandInfoItem FindLandByID(int id)
    {
        return LandInfoList.Find(i => i.LandID == id);
    }

    /// <summary>
    /// index[0-count-1],通过下标访问种子
    /// </summary>
    /// <param name="index"></param>
    /// <returns>null的话找不到</returns>
    public HomeBagInfoItem FindSeedByIndex(int index)
    {
        // Same indexer rule as FindFriendByIndex: check SeedCount before calling, or an
        // out-of-range index throws.
        return SeedBagList[index];
    }


    /// <summary>
    ///  index[0-count-1],通过下标访问化肥
    /// </summary>
    /// <param name="index"></param>
    /// <returns>null的话找不到</returns>
    public HomeBagInfoItem FindFertilizerByIndex(int index)
    {
        return FertilizerBagList[index];
    }

    /// <summary>
    ///  index[0-count-1],通过下标访问化肥
    /// </summary>
    /// <param name="index"></param>
    /// <returns>null的话找不到</returns>
    public HomeBagInfoItem FindFruitByIndex(int index)
    {
        return FruitBagList[index];
    }

    /// <summary>
    ///  index[0-count-1],通过下标访问土地
    /// </summary>
    /// <param name="index"></param>
    /// <returns>null的话找不到</returns>
    public LandInfoItem FindLandByIndex(int index)
    {
        return LandInfoList[index];
    }

    /// <summary>
    /// 添加土地
    /// </summary>
    /// <param name="item"></param>
    public void AddLand(LandInfoItem item)
    {
        LandInfoList.Add(item);
    }


    /// <summary>
    /// 清空种子
    /// </summary>
    public void SeedClear()
    {
        SeedBagList.Clear();
    }

    /// <summary>
    /// 清空化肥
    /// </summary>
    public void FertilizerClear()
    {
        FertilizerBagList.Clear();
    }

    /// <summary>
    /// 清空化肥
    /// </summary>
    public void FruitClear()
    {
        FruitBagList.Clear();
    }

    /// <summary>
    /// 清空土地
    /// </summary>
    public void LandClear()
    {
        LandInfoList.Clear();
    }

    /// <summary>
    /// 返回种子数量
    /// </summary>
    /// <returns></returns>
    public int SeedCount()
    {
        return SeedBagList.Count;
    }

    /// <summary>
    /// 返回化肥数量
    /// </summary>
    /// <returns></returns>
    public int FertilizerCount()
    {
        return FertilizerBagList.Count;
    }

    /// <summary>
    /// 返回化肥数量
    /// </summary>
    /// <returns></returns>
    public int FruitCount()
    {
        return FruitBagList.Count;
    }

    /// <summary>
    /// 返回化肥数量
    /// </summary>
    /// <returns></returns>
    public int LandCount()
    {
        return LandInfoList.Count;
    }

    #endregion
    /* 种子、化肥、土地信息 End*/


    /* 技能 Start*/

    #region 技能

    private List<HomeSkill> InnerList { get; set; }
    public List<HomeSkill> SectList { get; set; }
    private List<HomeSkill> PracticeList { get; set; }

    private List<HomeSkill> AuxiliaryList { get; set; }


    /// <summary>
    /// 心法修炼操作的剩余次数
    /// </summary>
    public short TraingTimes { get; set; }

    /// <summary>
    /// 空明丹的状态
    /// </summary>
    public bool SpeedDown { get; set; }

    /// <summary>
    /// 技能携带限制
    /// </summary>
    public byte SkillDressLimit { get; set; }

    /// <summary>
    /// 通过类型查找当前心法
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public HomeSkill FindInnerByType(byte type)
    {
        // Matches by the type that InnerData reports for each skill id, not by a field on
        // HomeSkill. The first matching skill wins; null if none matches.
        return InnerList.Find(i => InnerData.GetInstance.GetType(i.id) == type);
    }


    /// <summary>
    /// 通过类型查找当前修炼方式
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public HomeSkill FindPracticeByType(byte type)
    {
        // ResearchData supplies the type for each practice id; returns the first match or null.
        return PracticeList.Find(i => ResearchData.GetInstance.GetType(i.id) == type);
    }

    /// <summary>
    /// Falls back to the first entry when idx is past the end. For example, with three practices
    /// idx 5 returns PracticeList[0]. An empty list still throws, because index 0 does not exist.
    /// </summary>
    public HomeSkill FindPracticeSortByIdx(byte idx)
    {
        if (idx > (PracticeList.Count - 1))
        {
            return PracticeList[0];
        }
        else
        {
            return PracticeList[idx];
        }
    }
    /// <summary>
    /// 设置哪个修炼方式为当前首选修炼方式
    /// </summary>
    /// <param name="type"></param>
    public void SetMainPractice(byte type)
    {
        // Clears the isOnState flag on every practice first, so afterwards at most one practice is
        // marked as the main one.
        foreach (var item in PracticeList)
        {
            item.isOnState = false;
        }
        // Expects a practice of the given type to exist; Find returning null would make this
        // assignment throw.
        PracticeList.Find(i => ResearchData.GetInstance.GetType(i.id) == type).isOnState = true;
    }

    /// <summary>
    /// index[0-2],通过下标值查找辅修技能
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public HomeSkill FindAuxiliaryByIndex(byte index)
    {
        // The existing comment gives a range of 0 to 2, but the List indexer only accepts indices
        // below GetAuxiliaryCount().
        return AuxiliaryList[index];
    }


    /// <summary>
    /// 通过Id查找技能
    /// </summary>
    /// <param name="id"></param>
    /// <returns>null的话找不到</returns>
    public HomeSkill FindSectByID(int id)
    {
        return SectList.Find(i => i.id == id);
    }
    /// <summary>
    /// index[0-count-1],通过下标访问技能
    /// </summary>
    /// <param name="index"></param>
    /// <returns>null的话找不到</returns>
    public HomeSkill FindSectByIndex(int index)
    {
        return SectList[index];
    }

    /// <summary>
    /// 添加心法
    /// </summary>
    /// <param name="skill"></param>
    public void AddInner(HomeSkill skill)
    {
        InnerList.Add(skill);
    }

    /// <summary>
    /// 添加技能
    /// </summary>
    /// <param name="skill"></param>
    public void AddSect(HomeSkill skill)
    {
        SectList.Add(skill);
    }
    /// <summary>
    /// 按技能（ID）排序
    /// </summary>
    public void SortSectList()
    {
        // Builds a new sorted list and assigns it. Any caller still holding the old SectList
        // reference keeps the unsorted list.
        SectList = SectList.OrderBy(a => a.id).ToList();
    }
    /// <summary>
    /// 添加修炼方式
    /// </summary>
    /// <param name="skill"></param>
    public void AddPractice(HomeSkill skill)
    {
        PracticeList.Add(skill);
    }

    /// <summary>
    /// 添加辅修功能
    /// </summary>
    /// <param name="skill"></param>
    public void AddAuxiliary(HomeSkill skill)
    {
        AuxiliaryList.Add(skill);
    }

    /// <summary>
    /// 清空心法
    /// </summary>
    public void InnerClear()
    {
        InnerList.Clear();
    }

    /// <summary>
    /// 清空技能
    /// </summary>
    public void SectClear()
    {
        SectList.Clear();
    }

    /// <summary>
    /// 清空修炼方式
    /// </summary>
    public void PracticeClear()
    {
        PracticeList.Clear();
    }

    /// <summary>
    /// 清空辅修技能
    /// </summary>
    public void ClearAuxiliary()
    {
        AuxiliaryList.Clear();
    }

    /// <summary>
    /// 返回心法数量
    /// </summary>
    /// <returns></returns>
    public int GetInnerCount()
    {
        return InnerList.Count;
    }

    /// <summary>
    /// 返回技能数量
    /// </summary>
    /// <returns></returns>
    public int GetSectCount()
    {
        return SectList.Count;
    }

    /// <summary>
    /// 返回修炼数量
    /// </summary>
    /// <returns></returns>
    public int GetPracticeCount()
    {
        return PracticeList.Count;
    }

    /// <summary>
    /// 返回辅修技能数量
    /// </summary>
    /// <returns></returns>
    public int GetAuxiliaryCount()
    {
        return AuxiliaryList.Count;
    }

    /// <summary>
    /// 返回已激活的心法
    /// </summary>
    /// <returns></returns>
    public List<HomeSkill> GetOnStateSect()
    {
        // Returns a new list of the sect skills whose isOnState is set. The HomeSkill objects in
        // it are the live ones, not copies.
        List<HomeSkill> list = new List<HomeSkill>();
        foreach (var item in SectList)
        {
            if (item.isOnState)
            {
                list.Add(item);
            }
        }
        return list;
    }

    #endregion

    /* 技能 End */


    /* 物品 Start*/

    #region 物品
    public WuXiaCheng wuxiacheng
    { get; set; }
    /// <summary>
    /// 玩家物品列表
    /// </summary>
    private List<HomeBagInfoItem> BagItemList { get; set; }

    /// <summary>
    /// 通过CDID查找道具（CDID要匹配，同种类物品才会被搜索到）
    /// </summary>
    /// <param name="uuid"></param>
    /// <returns></returns>
    public HomeBagInfoItem FindItemByUUID(string uuid)
    {
        return BagItemList.Find(i => i.ItemUUID == uuid);
    }


    /// <summary>
    /// 最大容量
    /// </summary>
    public short BagCapacity { get; set; }

    /// <summary>
    /// 返回物品数量
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetBagItemNum(int id)
    {
        // Adds ItemNum and ItemLimitNum over every stack with this ItemID in the list chosen by
        // item type. For example, stacks (3, 0) and (2, 1) give 6.
        int num = 0;
        List<HomeBagInfoItem> bagItemList = null;
        // Seeds, alchemy-stove items and fruit each live in their own list; every other type lives
        // in BagItemList. SetBagItemNum uses the same routing, so the two stay consistent.
        int itemType = HomeItemData.GetInstance.GetItemType(id);
        if (itemType == (int)PlantType.SEED)
        {
            bagItemList = SeedBagList;
        }
        else if (itemType == (int)PlantType.ALCHEMYSTOVE)
        {
            bagItemList = FertilizerBagList;
        }
        else if (itemType == (int)PlantType.FRUIT)
        {
            bagItemList = FruitBagList;
        }
        else
        {
            bagItemList = BagItemList;
        }
        for (int i = 0; i < bagItemList.Count; i++)
        {
            HomeBagInfoItem item = bagItemList[i];
            if (item.ItemID == id)
            {
                num += item.ItemNum;
                num += item.ItemLimitNum;
            }
        }
        return num;
    }

    /// <summary>
    /// The string parameters are key names inside actionResult, not values. The num and limitNum
    /// keys are always read.
    /// </summary>
    public void SetBagItemNum(ActionResult actionResult, string uuid = "", string id = "", string num = "", string limitNum = "")
    {
        // A null result is ignored, so no bag change and no UI refresh happen.
        if (actionResult == null)
        {
            return;
        }
        string _uuid = string.Empty;
        int _id = 0;

        int _num = (int)actionResult[num];
        int _limitNum = (int)actionResult[limitNum];
        // With no uuid key, the item id doubles as the uuid. For example, id key "ItemId" holding
        // 305 gives uuid "305" and id 305.
        if (uuid == "")
        {
            _id = (int)actionResult[id];
            _uuid = _id.ToString();

        }
        else if (id == "")
        {
            // With no id key, the uuid is parsed as a number. A non-numeric uuid leaves _id at 0,
            // which the other overload rejects with a warning.
            _uuid = (string)actionResult[uuid];
            int.TryParse(_uuid, out _id);
        }
        else
        {
            // When both keys are given, uuid and id are taken independently.
            _uuid = (string)actionResult[uuid];
            _id = (int)actionResult[id];
        }
        SetBagItemNum(_uuid, _id, _num, _limitNum);
    }


    /// <summary>
    /// 物品数量加减
    /// </summary>
    /// <param name="uuid"></param>
    /// <param name="id"></param>
    /// <param name="num"></param>
    /// <param name="limitNum"></param>
    public void SetBagItemNum(string uuid, int id, int num, int limitNum)
    {
        Debug.Log(string.Format("更新道具 uuid:{0} id:{1} num:{2} limitNum:{3}", uuid, id, num, limitNum));
        // Id 0 marks an item that could not be resolved; it is logged and nothing changes.
        if (id == 0)
        {
            Debug.LogWarning("物品不存在，请检测原因");
            return;
        }
        int IntMaxValue = int.MaxValue;
        // A negative count is stored as int.MaxValue, for either the normal or the limited count.
        if (num < 0)
        {
            num = IntMaxValue;
        }
        if (limitNum < 0)
        {
            limitNum = IntMaxValue;
        }
        List<HomeBagInfoItem> bagItemList = null;
        int itemType = HomeItemData.GetInstance.GetItemType(id);
        if (itemType == (int)PlantType.SEED)
        {
            bagItemList = SeedBagList;
        }
        else if (itemType == (int)PlantType.ALCHEMYSTOVE)
        {
            bagItemList = FertilizerBagList;
        }
        else if (itemType == (int)PlantType.FRUIT)
        {
            bagItemList = FruitBagList;
        }
        else
        {
            bagItemList = BagItemList;
        }
        // EqualFirst records whether a stack with this uuid already exists. FindIndex becomes one
        // past the last stack with a smaller ItemID, which keeps ascending ItemID order when the
        // list is already sorted.
        bool EqualFirst = false;
        int FindIndex = 0;

        for (int i = 0; i < bagItemList.Count; i++)
        {
            HomeBagInfoItem item = bagItemList[i];
            // For example, with existing ids [10, 20, 30] and a new id 25, FindIndex ends at 2 and
            // the new stack goes in before 30. The break below stops at a uuid match, but in that
            // case FindIndex is not used.
            if (item.ItemID < id)
            {
                FindIndex = i + 1;
            }
            if (item.ItemUUID == uuid)
            {
                EqualFirst = true;
                // Any update to a stack of item 12252, including its removal, makes MyWorldLayer
                // remove buff 100004.
                if (item.ItemID == 12252)
                {
                    MyWorldLayer.GetInstance.RemoveBuff(100004);
                }
                // A stack is kept while either count is positive. When both are 0 it is removed
                // from the list entirely.
                if (num > 0 || limitNum > 0)
                {
                    item.ItemNum = num;
                    item.ItemLimitNum = limitNum;
                }
                else
                {
                    bagItemList.RemoveAt(i);
                }
                break;
            }
        }
        if (!EqualFirst)
        {
            HomeBagInfoItem item = new HomeBagInfoItem(id);
            item.ItemUUID = uuid;
            item.ItemNum = num;
            item.ItemLimitNum = limitNum;
            // A uuid not yet present becomes a new HomeBagInfoItem built from the id, inserted at
            // the sorted position found above.
            bagItemList.Insert(FindIndex, item);
        }
        // Runs after every change that gets this far, whichever of the four lists changed.
        UpateBag();
    }

    private void UpateBag()
    {
        var BagLayer = GameEnvironment.GetInstance.GetSceneLayerController<BagLayer>("Bag");
        // Unity's bool conversion is false for a missing or destroyed layer, so closed layers are
        // skipped. The bag layer gets a copy of BagItemList, so edits it makes do not reach the
        // live bag.
        if (BagLayer)
        {
            BagLayer.UpdateBag(CloneBagItem(), true);
        }
        // The soul layers refresh their own views on every bag change, even when the changed item
        // went to a seed, fertilizer or fruit list.
        var SoulLayer = GameEnvironment.GetInstance.GetSceneLayerController<SoulLayer>("Soul");
        if (SoulLayer)
        {
            SoulLayer.UpdateSoulBag();
            SoulLayer.UpdateSoulEnergyText();
        }
        var SoulSynthesizeLayer = GameEnvironment.GetInstance.GetSceneLayerController<SoulSynthesizeLayer>("SoulSynthesize");
        if (SoulSynthesizeLayer)
        {
            SoulSynthesizeLayer.SynthesizeSuccess();
        }
    }

    public HomeBagInfoItem FindHomeBagItem(int id)
    {
        // Searches a cloned bag, so the returned item is a copy; changing it does not affect the
        // bag. Seed, fertilizer and fruit lists are not searched.
        List<HomeBagInfoItem> needInfoItemList = CloneBagItemList(BagItemList);
        for (int i = 0; i < needInfoItemList.Count; i++)
        {
            if (needInfoItemList[i].ItemID == id)
            {
                return needInfoItemList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 打开背包返回可以使用的类型
    /// </summary>
    /// <param name="typeList"></param>
    public void InvokeBag(Action<HomeBagInfoItem> onSelect = null, params int[] typeList)
    {
        //判断是否是符合条件的类型
        List<HomeBagInfoItem> needInfoItemList = CloneBagItemList(BagItemList);
        // An item is added once for each entry of typeList that equals its type, so repeated types
        // in typeList add it repeatedly. An empty typeList hands an empty list to the selection
        // tool.
        List<HomeBagInfoItem> conditionList = new List<HomeBagInfoItem>();
        for (int i = 0; i < needInfoItemList.Count; i++)
        {
            for (int j = 0; j < typeList.Length; j++)
            {
                if (HomeItemData.GetInstance.GetItemType(needInfoItemList[i].ItemID) == typeList[j])
                {
                    conditionList.Add(needInfoItemList[i]);
                }
            }
        }
        // onSelect receives one of the copies, not the live bag entry.
        GameBase.CreateSelectTool(conditionList, onSelect);
    }

    /// <summary>
    /// 返回交易行可上架的物品
    /// </summary>
    /// <returns></returns>
    public List<HomeBagInfoItem> TradeBagInfoItems()
    {
        List<HomeBagInfoItem> needInfoItemList = CloneBagItemList(BagItemList);
        List<HomeBagInfoItem> conditionList = new List<HomeBagInfoItem>();

        for (int i = 0; i < needInfoItemList.Count; i++)
        {
            HomeBagInfoItem item = needInfoItemList[i];
            // Only stacks with a positive ItemNum qualify; a stack holding only limited items is
            // left out.
            if (item.ItemNum > 0)
            {
                // Zeroes the limited count on the copy only, so the listing shows tradable amounts
                // while the real bag keeps its ItemLimitNum.
                item.ItemLimitNum = 0;
                conditionList.Add(item);
            }
        }

        return conditionList;
    }

    /// <summary>
    /// 根据某个条件进行筛选
    /// </summary>
    /// <param name="action">筛选的条件</param>
    /// <returns></returns>
    public List<HomeBagInfoItem> BagItemsByCondition(Func<HomeBagInfoItem, bool> action)
    {
        List<HomeBagInfoItem> needInfoItemList = CloneBagItemList(BagItemList);
        List<HomeBagInfoItem> conditionList = new List<HomeBagInfoItem>();

        for (int i = 0; i < needInfoItemList.Count; i++)
        {
            HomeBagInfoItem item = needInfoItemList[i];
            // The predicate sees copies, so it cannot change the live bag, and the returned items
            // are copies too.
            if (action.Invoke(item))
            {
                conditionList.Add(item);
            }
        }
        return conditionList;
    }

    /// <summary>
    /// 复制背包数据
    /// </summary>
    /// <returns>复制的背包数据</returns>
    public List<HomeBagInfoItem> CloneBagItem()
    {
        // Public entry to the private cloning helper; UpateBag uses it to feed the bag layer.
        return CloneBagItemList(BagItemList);
    }

    private static List<HomeBagInfoItem> CloneBagItemList(List<HomeBagInfoItem> source)
    {
        // A null source gives an empty list. Null entries are skipped, so the result may be
        // shorter than the source.
        List<HomeBagInfoItem> list = new List<HomeBagInfoItem>(source == null ? 0 : source.Count);
        if (source == null)
        {
            return list;
        }
        for (int i = 0; i < source.Count; i++)
        {
            HomeBagInfoItem copy = CopyBagItem(source[i]);
            if (copy != null)
            {
                list.Add(copy);
            }
        }
        return list;
    }

    /// <summary>
    /// Copies these nine fields into a new item made with the parameterless constructor. Any other
    /// HomeBagInfoItem state keeps that constructor's values.
    /// </summary>
    private static HomeBagInfoItem CopyBagItem(HomeBagInfoItem src)
    {
        if (src == null)
        {
            return null;
        }

        HomeBagInfoItem dst = new HomeBagInfoItem();
        dst.ItemUUID = src.ItemUUID;
        dst.ItemID = src.ItemID;
        dst.ItemNum = src.ItemNum;
        dst.ItemLimitNum = src.ItemLimitNum;
        dst.ItemType = src.ItemType;
        dst.Currency = src.Currency;
        dst.MoneyNumber = src.MoneyNumber;
        dst.Quality = src.Quality;
        dst.AddSpecailValue = src.AddSpecailValue;
        return dst;
    }

    /// <summary>
    /// 清空背包
    /// </summary>
    public void BagClear()
    {
        BagItemList.Clear();
    }

    /// <summary>
    /// 返回第一个数量大于0的物品，没有返回null
    /// </summary>
    /// <returns></returns>
    public HomeBagInfoItem IsExchange()
    {
        // Returns the live first item with a positive ItemNum, or null when none exists or the bag
        // is empty.
        return BagItemList.Find(i => i.ItemNum > 0);
    }

    #endregion

    /* 银行密码 Start*/

    #region 银行密码

    private const string BankPwdKey = "KEY_HERE";

    /// <summary>
    /// 玩家输入的银行密码（已加密）
    /// </summary>
    public string InputBankPwd { get; set; }

    /// <summary>
    /// 密码验证后执行的方法
    /// </summary>
    private Action<string> SureAction { get; set; }

    /// <summary>
    /// 危险操作前确认银行密码
    /// </summary>
    /// <param name="content">确认提示，为null时直接确认</param>
    /// <param name="action">密码验证后执行的方法</param>
    /// <param name="isSend">是否强制输入密码</param>
    /// <param name="encontent">英文确认提示</param>
    public void UseItemPasswordSure(string content, Action<string> action, bool isSend = false, string encontent = null)
    {
        // Stored before any dialog opens. It is cleared only by InputPassword, which sets it to
        // null.
        SureAction = action;
        // The English prompt replaces the Chinese one only when the client is in English mode and
        // an English text was given.
        if (PlatformAdaptManage.GetInstance.UseEnglish && !string.IsNullOrEmpty(encontent))
        {
            content = encontent;
        }
        // Runs either immediately or after the player confirms the content prompt; see the branch
        // at the end of this method.
        UnityAction onConfirm = () =>
        {
            // A password already accepted this login is reused unless isSend forces a new entry.
            if (!string.IsNullOrEmpty(BankPwd) && !isSend)
            {
                InputBankPwd = BankPwd;
                BankPwd = string.Empty;
                // The cached value is moved into InputBankPwd and BankPwd emptied, so
                // PasswordCheck moves it straight back and fires SureAction. This path sends no
                // server request.
                PasswordCheck(null);
                return;
            }
            // Otherwise the player types the password into an input dialog, which may be prefilled
            // from a remembered value.
            GameBase.CreateInputSure((InputSureLayer layer) =>
            {
                string userKey = Global.GetInstance.UserID.ToString();
                string savedPwd = string.Empty;
                // With no stored time, the default DateTime.MinValue text parses to a moment long
                // past, so nothing is prefilled. For example, a value saved four days ago is also
                // ignored.
                DateTime savedTime = DateTime.Parse(PlayerPrefs.GetString("SpwdTime" + userKey, DateTime.MinValue.ToString()));
                if (DateTime.Now < savedTime.AddDays(3))
                {
                    savedPwd = PlayerPrefs.GetString("Spwd" + userKey, string.Empty);
                }
                layer.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "Please enter your bank password for confirmation. The default bank password is the login password filled in during registration, and the default bank password for WeChat registration is 88888888. If you forget your bank password, you can reset it in the security center of the settings interface. After each login, a password is required for the first dangerous operation, and there is no need to enter a password again before the next login." : "请输入银行密码确认。银行密码默认为注册时填写的登录密码，微信注册默认银行密码为8个8。若忘记银行密码可在设置界面安全中心重置。每次登录之后第一次涉及危险操作需要输入密码，此后在下次登录之前，都不需要再输入密码";
                layer.Input.contentType = InputField.ContentType.Password;
                layer.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Bank password" : "银行密码";
                layer.Input.characterLimit = 36;
                // The prefilled text is the remembered "md5:" string. ToBankPwdDigest strips that
                // prefix instead of hashing again, so the same digest reaches the server.
                layer.Input.text = savedPwd;
                layer.OnSure = () =>
                {
                    string pwd = layer.Input.text.Trim();
                    // Encrypted into InputBankPwd before the request goes out, so PasswordCheck
                    // can promote it when the response arrives.
                    InputBankPwd = GamePrefs.StringEncryption.EncryptDES(pwd, BankPwdKey);
                    GetLingShiReleaseHorse(pwd);
                    // The digest is remembered only when this user's SpwdSave preference is 1, and
                    // it is stored with the "md5:" prefix plus the current time.
                    if (PlayerPrefs.GetInt("SpwdSave" + Global.GetInstance.UserID.ToString()) == 1)
                    {
                        PlayerPrefs.SetString("SpwdTime" + Global.GetInstance.UserID.ToString(), DateTime.Now.ToString());
                        PlayerPrefs.SetString("Spwd" + Global.GetInstance.UserID.ToString(), "md5:" + ToBankPwdDigest(pwd));
                    }
                };
            }, false, true);
        };
        // A null content skips the confirmation dialog and goes straight to reuse or entry.
        if (content == null)
        {
            onConfirm();
        }
        else
        {
            GameBase.CreateMakeSure(content, onConfirm, null, null, false);
        }
    }

    /// <summary>
    /// 弹出银行密码输入框
    /// </summary>
    /// <param name="actionResult"></param>
    public void InputPassword(ActionResult actionResult)
    {
        // Clearing SureAction means the later PasswordCheck only stores the password and runs no
        // follow-up action.
        SureAction = null;
        GameBase.CreateInputSure((InputSureLayer inputLayer) =>
        {
            string rememberedPwd = string.Empty;
            DateTime rememberTime = DateTime.Parse(PlayerPrefs.GetString("SpwdTime" + Global.GetInstance.UserID.ToString(), DateTime.MinValue.ToString()));
            if (DateTime.Now < rememberTime.AddDays(3))
            {
                rememberedPwd = PlayerPrefs.GetString("Spwd" + Global.GetInstance.UserID.ToString(), string.Empty);
            }
            inputLayer.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "Please enter your bank password for confirmation. The default bank password is the login password filled in during registration, and the default bank password for WeChat registration is 88888888. If you forget your bank password, you can reset it in the security center of the settings interface. After each login, a password is required for the first dangerous operation, and there is no need to enter a password again before the next login." : "请输入银行密码确认。银行密码默认为注册时填写的登录密码，微信注册默认银行密码为8个8。若忘记银行密码可在设置界面安全中心重置。每次登录之后第一次涉及危险操作需要输入密码，此后在下次登录之前，都不需要再输入密码";
            inputLayer.Input.contentType = InputField.ContentType.Password;
            inputLayer.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Bank password" : "银行密码";
            inputLayer.Input.text = rememberedPwd;
            // Same encrypt, send and remember steps as in UseItemPasswordSure.
            inputLayer.OnSure = () =>
            {
                string typed = inputLayer.Input.text.Trim();
                InputBankPwd = GamePrefs.StringEncryption.EncryptDES(typed, BankPwdKey);
                GetLingShiReleaseHorse(typed);
                string userKey = Global.GetInstance.UserID.ToString();
                if (PlayerPrefs.GetInt("SpwdSave" + userKey) == 1)
                {
                    PlayerPrefs.SetString("SpwdTime" + userKey, DateTime.Now.ToString());
                    PlayerPrefs.SetString("Spwd" + userKey, "md5:" + ToBankPwdDigest(typed));
                }
            };
        }, false, true);
    }

    /// <summary>
    /// 向服务器验证银行密码
    /// </summary>
    /// <param name="pw"></param>
    private void GetLingShiReleaseHorse(string pw)
    {
        // The request carries only the digest, never the typed text. The result of request 1032 is
        // handled by PasswordCheck.
        pw = ToBankPwdDigest(pw);
        ActionParam param = new ActionParam();
        param["BankPassword"] = pw;
        Global.GetInstance.FairylandNet.Send(1032, PasswordCheck, param, true);
    }

    /// <summary>
    /// 银行密码验证返回
    /// </summary>
    /// <param name="actionResult"></param>
    public static void PasswordCheck(ActionResult actionResult)
    {
        // Static and working on Global.GetInstance.Fairyland, so it acts on the shared instance,
        // whichever object sent the request.
        GlobalHome home = Global.GetInstance.Fairyland;
        // Promotes the pending encrypted password to BankPwd only when one is pending. On the
        // reuse path InputBankPwd was just set, so this always runs there.
        if (!string.IsNullOrEmpty(home.InputBankPwd))
        {
            home.BankPwd = home.InputBankPwd;
            home.InputBankPwd = string.Empty;
        }
        if (home.SureAction != null)
        {
            // Decrypts BankPwd and turns it into a digest again. A typed password and a remembered
            // "md5:" value therefore both give SureAction the same digest that was sent.
            home.SureAction(ToBankPwdDigest(GamePrefs.StringEncryption.DecryptDES(home.BankPwd ?? string.Empty, BankPwdKey)));
        }
    }

    /// <summary>
    /// "md5:abc" returns "abc" unchanged. Any other text goes through GlobalMethod.EncryptData.
    /// </summary>
    private static string ToBankPwdDigest(string pw)
    {
        if (pw.StartsWith("md5:"))
        {
            return pw.Substring(4);
        }
        return GlobalMethod.EncryptData(pw);
    }

    #endregion

    /* 银行密码 End*/

    /* 地图 Start*/

    #region 地图


    /// <summary>
    /// 当前地图分线
    /// </summary>
    public byte CurMapLine { get; set; }
    /// <summary>
    /// 当前地图ID
    /// </summary>
    public byte CurMapId { get; set; }
    /// <summary>
    /// 上个地图ID
    /// </summary>
    public byte LastMapId { get; set; }


    /// <summary>
    /// 根据NPCID添加NPC到地图
    /// </summary>
    /// <param name="npcId"></param>
    public void AddNpc(ushort npcId, NpcTrigger npc, bool isNav = true, bool isShowName = true, bool isFirst = false)
    {
        // Registers an NpcTrigger that already exists rather than loading a model. The predicate
        // is retried for up to 60 seconds until the scene has finished loading.
        GameEnvironment.GetInstance.AddFuncLoop(() =>
        {
            if (GameEnvironment.GetInstance.isLoadend)
            {
                // A null npc ends the poll as done without registering anything.
                if (npc == null)
                {
                    return true;
                }
                // Overwrites any earlier entry for this id, including a null placeholder left by
                // CreateNpc.
                npcList[npcId] = npc.transform;
                if (isNav)
                {
                    if (MyWorldLayer.GetInstance != null)
                        MyWorldLayer.GetInstance.AddNpcNav(npc, isFirst);
                    else
                        Debug.Assert(MyWorldLayer.GetInstance != null, "AddNpc MyWorldLayer.GetInstance is null");
                }
                if (isShowName)
                {
                    GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", "RoleName", nameUI =>
                    {
                        npc.roleName = UnityEngine.Object.Instantiate(nameUI, GameEnvironment.GetInstance.transform.Find("RoleNameLayer")) as GameObject;
                        npc.roleName.GetComponent<Text>().text = npc.npcName;
                    });
                }
                return true;
            }
            return false;
        }, 60f);
    }

    /// <summary>
    /// 根据NPCID在地图创建NPC
    /// </summary>
    /// <param name="npcId"></param>
    /// <param name="isFromServer">是否是服务端通知的创建，如果是，则会记录NPC出现在的地图</param>
    public void CreateNpc(ushort npcId, bool isFromServer, ushort dataId = 0, short x = -1, short y = -1)
    {
        // dataId picks the table row for model, position and voices; npcId is the key in npcList
        // and the scene name. They differ only for entries from proNpcList.
        if (dataId == 0)
            dataId = npcId;
        //如果是从服务器收到的npc，将npc列表记录下来
        if (isFromServer)
        {
            //如果是没有以前存在的。则不创建主界面的npc。如果是对重连之前已经存在的地图的npc则保留
            var npcMapId = NpcData.GetInstance.GetMapId(dataId);

            // Server-announced NPCs are recorded for their own map even when the player is
            // elsewhere, so CheckMapNpc can spawn them on arrival. Repeated announcements are not
            // duplicated.
            if (!otherMapNpcList.ContainsKey(npcMapId))
                otherMapNpcList[npcMapId] = new List<ushort>();
            if (otherMapNpcList[npcMapId].Contains(npcId) == false)
                otherMapNpcList[npcMapId].Add(npcId);
            // Only the recording happens for an NPC on another map.
            if (npcMapId != CurMapId)
                return;
        }

        // An existing key, including a null placeholder for a model still loading, stops a second
        // spawn.
        if (npcList.ContainsKey(npcId))
        {
            return;
        }

        // Nothing is spawned during a scene load; CheckMapNpc recreates missing NPCs once the map
        // is ready.
        if (GameEnvironment.GetInstance.isLoadend == false)
        {
            return;
        }
        // The placeholder marks the id as taken while the model loads asynchronously.
        npcList[npcId] = null;
        GameEnvironment.GetInstance.LoadAsset<GameObject>("Npc", NpcData.GetInstance.GetModelId(dataId).ToString(), obj =>
        {
            // If DelAllNpc cleared the dictionary meanwhile, the loaded model is dropped instead
            // of spawned.
            if (!npcList.ContainsKey(npcId))
            {
                return;
            }

            if (obj == null)
            {
                Debug.LogErrorFormat("找不到npc：ID{0}，模型{1}", npcId, NpcData.GetInstance.GetModelId(dataId));
                return;
            }
            Transform trans = UnityEngine.Object.Instantiate(obj as GameObject).transform;

            Vector3 pos;
            // x of -1 selects the table position. Otherwise (x, y) is used, with y placed on the z
            // axis. Either way the point goes through OtherPlayer.RectPos.
            if (x == -1)
                pos = new Vector3(NpcData.GetInstance.GetNpcPosX(dataId), 0, NpcData.GetInstance.GetNpcPosZ(dataId));
            else
                pos = new Vector3(x, 0, y);
            OtherPlayer.RectPos(ref pos);
            trans.position = pos;

            trans.rotation = Quaternion.Euler(0, NpcData.GetInstance.GetDirection(dataId), 0);
            trans.parent = NpcListTransform;
            trans.name = npcId.ToString();
            npcList[npcId] = trans;

            // Each of the first three LOD levels gets the same renderer, so the mesh itself does
            // not change between levels.
            foreach (var SkinnedMeshRenderer in trans.GetComponentsInChildren<SkinnedMeshRenderer>())
            {
                LODGroup lodGroup = SkinnedMeshRenderer.gameObject.AddComponent<LODGroup>();
                lodGroup.fadeMode = LODFadeMode.CrossFade;
                LOD[] lods = lodGroup.GetLODs();
                lods[0].renderers = new Renderer[] { SkinnedMeshRenderer };
                lods[1].renderers = new Renderer[] { SkinnedMeshRenderer };
                lods[2].renderers = new Renderer[] { SkinnedMeshRenderer };
                lodGroup.SetLODs(lods);
            }

            NpcTrigger npcTrigger = trans.gameObject.AddComponent<NpcTrigger>();
            npcTrigger.dataId = dataId;
            npcTrigger.npcName = NpcData.GetInstance.GetNpcName(dataId);
            // A voice id of "0" means the NPC has no voice of that kind.
            var EventType = NpcData.GetInstance.GetVoiceEnter(dataId);
            var voiceLeave1 = NpcData.GetInstance.GetVoiceLeave1(dataId);
            var voiceLeave2 = NpcData.GetInstance.GetVoiceLeave2(dataId);
            // 加载npc音效  增加NPC方位功能
            if (!EventType.Equals("0"))
            {
                GameEnvironment Environment = GameEnvironment.GetInstance;
                Environment.LoadAsset<AudioClip>("Audios/Voice/Npc", EventType, clip =>
                {
                    AudioSource audio = trans.gameObject.AddComponent<AudioSource>();
                    audio.clip = (AudioClip)clip;
                    audio.spatialBlend = 1f;
                    audio.dopplerLevel = 0;
                    audio.rolloffMode = AudioRolloffMode.Linear;
                    audio.minDistance = 1;
                    audio.maxDistance = 50;
                    // Only voice "2613" loops and starts playing at once; the others are left to
                    // PreSoundController.
                    if (EventType == "2613")
                    {
                        audio.loop = true;
                        audio.Play();
                    }

                    //当角色与NPC的相对位置出现变化时,语音会在npc的Randmin~Rand最大之间随机播放
                    var voiceRange = trans.gameObject.AddComponent<PreSoundController>();
                    voiceRange.randMin = 50f;
                    voiceRange.randMax = 60f;
                    voiceRange.isVoice = true;
                });
            }
            // The ranges below are exclusive. 2001 to 2080 and 2501 to 2640 send a value from
            // checkList, 10001 to 10034 use the DuoQi event, and every other id sends dataId.
            npcTrigger.onEnter.AddListener(() =>
            {
                // 发送npc触碰事件

                if (npcId > 2000 && npcId < 2081)
                {
                    // Requires an entry under NpcSort.BABY_SLAYER; the Dictionary indexer throws
                    // KeyNotFoundException if AddCheckList never stored one.
                    MapEnc.SendNpcEvent(npcId, (byte)NpcState.TOUCH, (short)checkList[(byte)NpcSort.BABY_SLAYER], 0);
                }
                else if (npcId > 2500 && npcId < 2641)
                {
                    //不同地图同一个禁地杀戮者idmap都不同，所以要区分map
                    int nSection = CurMapId + 100;
                    // The key depends on the current map. For example, map 12 looks up key 112. A
                    // missing key sends nothing.
                    if (checkList.ContainsKey((byte)nSection))
                    {
                        MapEnc.SendNpcEvent(npcId, (byte)NpcState.TOUCH, (short)checkList[(byte)nSection], 0);
                    }
                }
                else if (npcId > 10000 && npcId < 10035)  //多旗争霸
                {
                    MapEnc.SendDuoQiNpcEvent((ushort)npcId, (byte)NpcState.TOUCH, 0);
                }
                else
                {
                    MapEnc.SendNpcEvent(npcId, (byte)NpcState.TOUCH, 0, dataId);
                }
            });
            // Click uses the same id ranges and keys as enter, with the CLICK state.
            npcTrigger.onClick.AddListener(() =>
            {
                // 发送npc点击事件
                if (npcId > 2000 && npcId < 2081)
                {
                    MapEnc.SendNpcEvent(npcId, (byte)NpcState.CLICK, (short)checkList[(byte)NpcSort.BABY_SLAYER], 0);
                }
                else if (npcId > 2500 && npcId < 2641)
                {
                    //不同地图同一个禁地杀戮者idmap都不同，所以要区分map
                    int nSection = CurMapId + 100;
                    if (checkList.ContainsKey((byte)nSection))
                    {
                        MapEnc.SendNpcEvent(npcId, (byte)NpcState.CLICK, (short)checkList[(byte)nSection], 0);
                    }
                }
                else if (npcId > 10000 && npcId < 10035)  //多旗争霸
                {
                    MapEnc.SendDuoQiNpcEvent((ushort)npcId, (byte)NpcState.CLICK, 0);
                }
                else
                {
                    MapEnc.SendNpcEvent(npcId, (byte)NpcState.CLICK, 0, dataId);
                }
            });
            npcTrigger.onExit.AddListener(() =>
            {
                // With both leave voices set, each has an even chance. With only the first set,
                // that one always plays.
                if ((voiceLeave1.Equals("0")) == false)
                {
                    var voice = voiceLeave1;
                    if (voiceLeave2.Equals("0") == false)
                    {
                        if (UnityEngine.Random.Range(0, 2) == 0)
                            voice = voiceLeave2;
                    }
                    // Channel npcId + 1000 is stopped before playing, so only one leave line per
                    // NPC sounds at a time.
                    AudioManager.StopAudio((ushort)(npcId + 1000));
                    AudioManager.PlayAudio(string.Format("Voice/Npc/{0}", voice), true, trans, (ushort)(npcId + 1000));
                }
                // 发送npc离开事件

                //发送值为0
                MapEnc.SendNpcEvent(npcId, (byte)NpcState.LEAVE, 0, dataId);
            });

            //----------------------------------------NPC名称创建-----------------------------------------------------
            if (NpcData.GetInstance.GetIsShowNav(dataId))
            {
                // NPCs marked for navigation get a minimap entry and a marker object 30 units
                // above their origin.
                MyWorldLayer.GetInstance.AddNpcNav(npcTrigger);
                // 显示角色头顶npc标记
                GameEnvironment.GetInstance.LoadAsset<GameObject>("Npc", "NpcMip", mip =>
                {
                    Transform mipTransform = (UnityEngine.Object.Instantiate(mip, npcTrigger.transform) as GameObject).transform;
                    mipTransform.localPosition = new Vector3(0, 30, 0);
                    mipTransform.eulerAngles = new Vector3(90, 0, 0);
                    mipTransform.localScale = new Vector3(20, 20, 1);
                });
            }

            // The name label is created under RoleNameLayer, not under the NPC, and shows the
            // table name.
            if (NpcData.GetInstance.GetIsShowName(dataId))
            {
                GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", "RoleName", nameUI =>
                {
                    npcTrigger.roleName = UnityEngine.Object.Instantiate(nameUI, GameEnvironment.GetInstance.transform.Find("RoleNameLayer")) as GameObject;
                    npcTrigger.roleName.GetComponent<Text>().text = npcTrigger.npcName;
                });
            }
        });

    }

    /// <summary>
    /// 根据NPCID在地图删除NPC
    /// </summary>
    /// <param name="npcId"></param>
    public void RemoveNpc(ushort npcId, bool isFromServer = false, float checkTime = 10f)
    {

        // A server removal always updates the per-map record, but only touches the scene when the
        // NPC belongs to the current map.
        if (isFromServer)
        {
            byte npcMapId = NpcData.GetInstance.GetMapId(npcId);
            if (otherMapNpcList.ContainsKey(npcMapId) && otherMapNpcList[npcMapId].Contains(npcId))
                otherMapNpcList[npcMapId].Remove(npcId);
            if (npcMapId != CurMapId)
                return;
        }

        GameEnvironment Environment = GameEnvironment.GetInstance;
        // Waits up to checkTime seconds for a loaded transform. An id that is still only a null
        // placeholder stays in npcList until it loads, and the wait may time out first.
        Environment.AddFuncLoop(() =>
        {
            Transform trans;
            // The minimap entry is removed before the object is destroyed, for the same trigger
            // that AddNpcNav registered.
            if (npcList.TryGetValue(npcId, out trans) && trans != null)
            {
                NpcTrigger npcTrigger = trans.GetComponent<NpcTrigger>();
                if (npcTrigger != null)
                {
                    if (MyWorldLayer.GetInstance)
                        MyWorldLayer.GetInstance.RemoveNpcNav(npcTrigger);
                }
                npcList.Remove(npcId);
                UnityEngine.Object.Destroy(trans.gameObject);
                return true;
            }
            return false;
        }, checkTime);
    }

    public void CheckMapNpc()
    {
        // Map id 0 means no map yet, so nothing is created or pruned.
        if (CurMapId == 0)
        {
            return;
        }

        // Maps 101, 254 and 255 skip table NPCs and the one-time proNpcList; server-tracked NPCs
        // are still handled below.
        if (CurMapId != 101 && CurMapId != 254 && CurMapId != 255)
        {

            ushort[] npcIdList = MapData.GetInstance.GetNpcIdList(CurMapId);
            if (npcIdList != null)
            {
                for (byte i = 0; i < npcIdList.Length; i++)
                {
                    ushort npcId = npcIdList[i];
                    CreateNpc(npcId, false);
                }
            }
            // Each record gives the scene id TempId, the table row NpcId and a position.
            if (proNpcList != null)
            {
                for (byte i = 0; i < proNpcList.Length; i++)
                {
                    ActionResult actionResult = proNpcList[i];
                    CreateNpc((ushort)actionResult["TempId"], false, (ushort)actionResult["NpcId"], (short)actionResult["X"], (short)actionResult["Y"]);
                }
                // Cleared after one use so a later check does not recreate them.
                proNpcList = null;
            }
        }

        // A map with no server record uses an empty list, so the pruning below removes every id
        // from 2001 to 9999.
        List<ushort> list = null;
        otherMapNpcList.TryGetValue(CurMapId, out list);
        if (list == null)
            list = new List<ushort>();
        for (byte i = 0; i < list.Count; i++)
        {
            ushort npcId = list[i];
            if (npcList.ContainsKey(npcId) == false)
                CreateNpc(npcId, false);
        }
        // Ids from 2001 to 9999 on this map must appear in the server list or they are removed.
        // The key snapshot is taken again each pass, and i steps back after each removal request.
        for (byte i = 0; i < npcList.Count; i++)
        {
            ushort npcId = npcList.Keys.ToList()[i];
            if (npcId > 2000 && npcId < 10000 && !list.Contains(npcId))
            {
                RemoveNpc(npcId, false, 10f);
                i--;
            }
        }

        // Removes scene children left behind by entries no longer in npcList. A name that is not
        // numeric parses as 0.
        for (int i = 0; i < NpcListTransform.childCount; i++)
        {
            ushort findId = 0;
            Transform tr = NpcListTransform.GetChild(i);
            UInt16.TryParse(tr.name, out findId);
            if (!npcList.ContainsKey(findId))
            {
                UnityEngine.Object.Destroy(tr.gameObject);
            }
        }

    }

    /// <summary>
    /// 通过NpcId获取到一个NPC
    /// </summary>
    /// <param name="npcId"></param>
    /// <returns></returns>
    public Transform GetNpc(ushort npcId)
    {
        // Null for an unknown id and also while the model is still loading.
        Transform result = null;
        npcList.TryGetValue(npcId, out result);
        return result;
    }

    /// <summary>
    /// 清除所有NPC
    /// </summary>
    public void DelAllNpc()
    {
        // Entries still loading are null and skipped here. Clearing the keys makes their pending
        // callbacks drop the loaded model.
        foreach (var item in npcList.Values)
        {
            if (item != null)
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }
        }
        // MyWorldLayer must exist when this runs, since its navigation list is cleared right
        // after.
        npcList.Clear();

        MyWorldLayer.GetInstance.CleanNpcList();
    }

    /// <summary>
    /// 需要追踪的联网数据
    /// </summary>
    public string TraceNpcData
    {
        get { return traceData; }
        set
        {
            // A null is ignored while RoleController is inside its auto-move protection time.
            if (value == null)
            {
                if (RoleController.GetInstance != null && RoleController.GetInstance.autoMovingProtectionTime > 0)
                    return;
            }
            // The text "null" is treated as a real null.
            if (value == "null")
                value = null;
            traceData = value;
            if (value == null)
            {
                // Clearing the target also resets TraceDest to Vector3.zero.
                TraceDest = Vector3.zero;
            }
            // Every accepted assignment clears TraceAction, so set TraceAction after TraceNpcData.
            TraceAction = null;
        }
    }
    /// <summary>
    /// 需要追踪的目的地
    /// </summary>
    public Vector3 TraceDest { get; set; }
    /// <summary>
    /// 需要追踪到地方执行的方法
    /// </summary>
    public UnityAction TraceAction { get; set; }

    /// <summary>
    /// Holds the map id being loaded and goes back to 0 in the load callback. A second request for
    /// the same map during loading is ignored.
    /// </summary>
    private int TempMapId { get; set; }

    /// <summary>
    /// 传送地图或者跳转坐标
    /// </summary>
    /// <param name="mapId"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void ChangeMapOrPos(byte mapId, float x, float y, short dir, Action callBack = null, ActionResult[] npcList = null)
    {
        // The counter feeds only the log line below.
        count1++;
        Debug.LogWarning(string.Format("LoadScene count1:{0} mapId:{1} x:{2} y:{3} dir:{4}", count1, mapId, x, y, dir));

        // When being pulled back into battle on a real map, hide mode 3 is switched to 0 before
        // SynEntityMgr is told the hide mode.
        if (mapId != 0 && BattleEnc.IsPullbackIntoBattle)
        {
            if (GamePrefs.IsHidePlayer == 3)//若处于玩家隐藏状态
                GamePrefs.IsHidePlayer = 0;
            SynEntityMgr.GetIsHidePlayer((byte)GamePrefs.IsHidePlayer, mapId);
        }
        
        // Map 0 or the current map means a move within the scene, with no load. Nothing happens if
        // the scene is still loading.
        if (mapId == 0 || mapId == CurMapId)
        {
            if (GameEnvironment.GetInstance.isLoadend)
            {
                // Appends CheckMapNpc after the caller's callback. With no callback given,
                // CheckMapNpc becomes the only one.
                callBack += () =>
                {
                    CheckMapNpc();

                };
                RoleController.GetInstance.SetRolePos(x, 0, y, false, false);
                RoleController.GetInstance.transform.eulerAngles = new Vector3(0, dir, 0);
                if (callBack != null)
                {
                    callBack();
                }
                AudioManager.PlayAudio("Sound/Game/chuansong", false);

                BattleEnc.IsPullbackIntoBattle = false;
                // A pending battle restarts only when mapId names the current map, not for mapId
                // 0.
                if(BattleDec.battlePack != null && mapId == CurMapId)
                    BattleDec.OnBattleStart(BattleDec.battlePack);
            }
            return;
        }
        //断线重连事件
        if (mapId == TempMapId) return;
        // Repeated requests for the map being loaded stop at the check above until the load
        // callback resets TempMapId.
        TempMapId = mapId;

        // LastMapId keeps the map being left; ShowPlayer compares it with CurMapId to decide on
        // mount sounds.
        LastMapId = CurMapId;
        if (CurMapId != mapId)
        {
            // CurMapId changes before loading, so NPC and player calls during the load already see
            // the new map.
            proNpcList = npcList;
            CurMapId = mapId;
        }

        AudioManager.PlayAudio("Sound/Game/chuansong", false);
        // The position is set before loading and again in the callback, because the new scene may
        // reset it.
        RoleController.GetInstance.SetRolePos(x, 0, y, false, false);
        RoleController.GetInstance.transform.eulerAngles = new Vector3(0, dir, 0);
        // The scene file comes from MapData. Everything in the callback runs only after the load
        // finishes.
        GameEnvironment.GetInstance.LoadScene(MapData.GetInstance.GetMapFile(mapId), true, false, (a) =>
        {
            TempMapId = 0;
            string musicName = MapData.GetInstance.GetMapMusic(mapId);
            if (musicName != "0")
            {
                AudioManager.PlayBgMusic(musicName, true);
            }
            RoleController.GetInstance.SetRolePos(x, 0, y, false, false);
            RoleController.GetInstance.transform.eulerAngles = new Vector3(0, dir, 0);

            MyWorldLayer.GetInstance.SetMapName(MapData.GetInstance.GetMapName(mapId));

            // Auto-tracing restarts one second after arrival, and only if it is still set and no
            // battle is running.
            if (TraceNpcData != null)
            {
                AnimationMethod.GetInstance.DoInTime(() =>
                {
                    //请键挂机功能是通过这些TraceNpcData等数据做的，切图的时候不能删除，这里需要加上没有战斗的判断
                    if (RoleController.GetInstance != null && TraceNpcData != null && GameEnvironment.GetInstance.isInBattle == false)
                        RoleController.GetInstance.StartTraceNpc(TraceNpcData, TraceAction);
                }, 1);
            }

            // Maps 13, 14 and 19 hide all other players by deactivating their root; leaving those
            // maps shows the root again.
            if (CurMapId == 13 || CurMapId == 14 || CurMapId == 19)
            {
                if (!isHideAllPlayer)
                {
                    OhterTransform.gameObject.SetActive(false);
                    isHideAllPlayer = true;
                    HideAllPlayer();
                }
            }
            else if (isHideAllPlayer)
            {
                OhterTransform.gameObject.SetActive(true);
                isHideAllPlayer = false;
            }
            // The caller's callback runs last, after music, name, trace and visibility are set.
            if (callBack != null)
            {
                callBack();
            }

            AudioManager.PlayAudio("Sound/Game/chuansong", false);
        }, true);
    }

    #endregion

    /* 战报 Start*/

    #region 战报
    /// <summary>
    /// 战报列表-存储对战过程字符串
    /// </summary>
    public List<BattleRemItem> battleRemList = new List<BattleRemItem>();

    /// <summary>
    /// Only startPack and roundPackList carry ProtoMember tags, so protobuf-net serializes those
    /// two and ignores title, content and file.
    /// </summary>
    [ProtoContract]//在要序列化的类名前添加ProtoContract，表示该类是需要序列化的
    public class BattleRemItem
    {
        public string title;
        public string content;
        public string file;
        [ProtoMember(1)]
        public BattlePack_Start startPack;
        [ProtoMember(2)]
        public List<BattlePack_Round> roundPackList;
    }

    /// <summary>
    /// 新增战报
    /// </summary>
    /// <param name="content"></param>
    /// <param name="startPack"></param>
    /// <param name="roundPackList"></param>
    public void AddBattleRem(string content, BattlePack_Start startPack, List<BattlePack_Round> roundPackList)
    {
        // The title is the time of day only, for example 14:05:09, with no date.
        BattleRemItem item = new BattleRemItem();
        item.title = DateTime.Now.ToString("HH:mm:ss");
        item.content = content;
        item.startPack = startPack;
        item.roundPackList = roundPackList;
        // Newest first. Inserting an eleventh report drops the entry at index 10, so at most ten
        // are kept.
        battleRemList.Insert(0, item);
        if (battleRemList.Count > 10)
        {
            battleRemList.RemoveAt(10);
        }
    }
    /// <summary>
    /// Fields are identified by tag number, so changing or reusing tags 1 to 5 stops older saved
    /// files from reading back correctly. file has no tag and is not stored.
    /// </summary>
    [ProtoContract]//在要序列化的类名前添加ProtoContract，表示该类是需要序列化的
    public class BattleRemItemLocalSave
    {
        public string file;
        [ProtoMember(1)]
        public BattlePack_Start startPack;
        [ProtoMember(2)]
        public List<BattlePack_Round> roundPackList;
        [ProtoMember(3)]
        public string title;
        [ProtoMember(4)]
        public string content;
        [ProtoMember(5)]
        public DateTime saveTime;
    }

    #endregion

    /* 战报 End*/

    /* 会员 Start*/

    #region 会员
    /// <summary>
    /// 返回玩家会员列表
    /// </summary>
    public HuiYuan[] HuiYuanList
    {
        get
        {
            // Returns the live array; callers can change entries in place.
            return huiYuanList;
        }
    }

    /// <summary>
    /// 会员
    /// </summary>
    private HuiYuan[] huiYuanList = new HuiYuan[] { new HuiYuan(), new HuiYuan(), new HuiYuan() };

    /// <summary>
    /// 修改会员信息
    /// </summary>
    /// <param name="type"></param>
    /// <param name="time"></param>
    /// <param name="datatime"></param>
    public void SetHuiYuan(int type, int time, string datatime)
    {
        // Type 1 to 3 maps to index 0 to 2. Any other type throws IndexOutOfRangeException. Only
        // types 1, 2 and 3 show a message.
        var index = type - 1;
        huiYuanList[index].type = type;
        huiYuanList[index].ValidTime = time;
        huiYuanList[index].HuiyuanDateTime = datatime;
        if (1 == type)
        {
            GameBase.Msg("珍宝会员开通成功,有效期到" + datatime, "Treasure VIP has been successfully activated and is valid until " + datatime, true);
        }
        else if (2 == type)
        {
            GameBase.Msg("黄金会员开通成功,有效期到" + datatime, "Gold VIP has been successfully activated and is valid until " + datatime, true);
        }
        else if (3 == type)
        {
            GameBase.Msg("白银会员开通成功,有效期到" + datatime, "Silver VIP has been successfully activated and is valid until " + datatime, true);
        }
    }

    /// <summary>
    /// Despite its name, it writes the same fields as SetHuiYuan without showing a message.
    /// </summary>
    public void GetHuiYuan(int type, int time, string datatime)
    {
        var index = type - 1;
        huiYuanList[index].type = type;
        huiYuanList[index].ValidTime = time;
        huiYuanList[index].HuiyuanDateTime = datatime;

    }

    #endregion

    /* 会员 End*/

    /* 门派 Start*/

    #region 门派
    /// <summary>
    /// 角色门派
    /// </summary>
    public byte MyJob { get; set; }
    #endregion

    /* 门派 End*/

    /* 帮派 Start*/

    #region 帮派
    public byte BangpaiLv { get; set; }

    public BangPai bangpaiLayer;

    #endregion

    /* 帮派 End*/


    /* 多旗争霸 Start*/

    #region 多旗争霸
    public DuoQi duoqiLayer;
    #endregion

    #region 世界boss
    /// <summary>
    /// 魂能
    /// </summary>
    public int SoulEnergy { get; set; }

    public bool isTipSoul;

    /// <summary>
    /// 当前角色的职位
    /// </summary>
    public byte UpLv { get; set; }

    /// <summary>
    /// 世界BOSS额外buff对应的属性值
    /// </summary>
    public int EvilValue { get; set; }

    /// <summary>
    /// 当前角色的功勋
    /// </summary>
    public int Merits { get; set; }

    /// <summary>
    /// 当前角色对世界boss的贡献
    /// </summary>
    public double worldBossOwnContri;


    /// <summary>
    /// 修改当前角色的职位
    /// </summary>
    public void UpdaetUpLv(byte newUpLv, bool isPlaySound = true)
    {

        // Only raises UpLv; a lower or equal value is ignored. The message names the new UpLv.
        if (UpLv < newUpLv)
        {
            UpLv = newUpLv;
            if (isPlaySound == true)
            {
                AudioManager.PlayAudio("Sound/Game/shengjile", true, null, 0, a => { });
                GameBase.Msg(742, false, new string[] { MeritsUpData.GetInstance.GetName(UpLv) });
            }
        }
    }

    #endregion

    #region 朗雅福地
    /// <summary>
    /// 角色是否在福地修炼中
    /// </summary>
    public bool isInLangyaFudiPra { get; set; }

    /// <summary>
    /// 朗雅福地聊天缓存
    /// </summary>
    public List<ChatInfo> langyaFudiChatList { get; set; }
    #endregion

    #region 冒险勋章
    public int AdventureMedal { get; set; }

    #endregion

    #region 战灵

    /// <summary>
    /// 战灵列表
    /// </summary>
    public Dictionary<string, WarSpirit> WarSpiritDict;
    /// <summary>
    /// 穿戴战灵
    /// </summary>
    WarSpirit[] EquipedWarSpirit = new WarSpirit[6];

    /// <summary>
    /// 战灵带宽上限
    /// </summary>
    public ushort WarSpiritCapacityMAX { get; set; }

    /// <summary>
    /// 战灵带宽当前值
    /// </summary>
    public ushort WarSpiritCapacity { get; set; }

    /// <summary>
    /// 添加一个战灵
    /// </summary>
    /// <param name="item"></param>
    public void AddWarSpirit(WarSpirit item)
    {

        // Equips before adding to the dictionary, so the slot and capacity update first.
        // Dictionary.Add throws ArgumentException on a uuid already present.
        if (item.isEquiped == true)
        {
            EquipWarSpirit(item);
        }
        WarSpiritDict.Add(item.uuid, item);
    }
    /// <summary>
    /// 重置战灵数据
    /// </summary>
    public void ResetWarSpiritData()
    {
        // Replaces the six-slot array rather than clearing it, so arrays returned earlier by
        // GetEquipedWarSpirit keep the old entries.
        WarSpiritDict.Clear();
        EquipedWarSpirit = new WarSpirit[6];
        WarSpiritCapacityMAX = 0;
        WarSpiritCapacity = 0;
    }

    public void UpdateWarSpirit(WarSpirit item, byte action, string[] removeList, byte bonus)
    {
        // Action 4 brings in a new spirit and skips the existence check. The other actions require
        // the uuid to be known, or message 381 is shown and nothing changes.
        if (action != 4)
        {
            if (!WarSpiritDict.ContainsKey(item.uuid))
            {
                //找不到这个战灵 客户端数据错误
                GameBase.Msg(381, true);
                return;
            }
        }
        // Built before the dictionary entry is replaced, because actions 2 and 3 compare the new
        // level with the stored one.
        string updateDec = GetUpdateDec(item, action, bonus);
        WarSpiritDict[item.uuid] = item;

        // An equipped slot holding the same uuid is pointed at the new object, so the two
        // collections share it.
        for (int i = 0; i < EquipedWarSpirit.Length; i++)
        {
            if (EquipedWarSpirit[i] != null && EquipedWarSpirit[i].uuid == item.uuid)
            {
                EquipedWarSpirit[i] = item;
                break;
            }

        }

        GameBase controller;
        // 1 is equip or unequip, 2 is devour, 3 is experience from several spirits with consumed
        // ones removed, and 4 is a new spirit with only the message.
        switch (action)
        {
            //佩戴战灵更新
            case 1:

                // EquipWarSpirit reads isEquiped on the new item to decide between putting it on
                // and taking it off.
                EquipWarSpirit(item);
                controller = GameEnvironment.GetInstance.GetSceneLayerController<WarSpiritLayer>("WarSpiritLayer");
                if (controller != null)
                {
                    (controller as WarSpiritLayer).onEquipOrUnEquip(item);
                }

                break;
            //强化战灵更新
            case 2:

                controller = GameEnvironment.GetInstance.GetSceneLayerController<WarSpiritDevourLayer>("WarSpiritDevourLayer");
                if (controller != null)
                {
                    (controller as WarSpiritDevourLayer).OnDevour(item);
                }

                break;
            //多个战灵经验通知
            case 3:
                // Consumed spirits leave the shared instance's dictionary; equipped slots are not
                // checked here.
                for (int i = 0; i < removeList.Length; i++)
                {
                    Global.GetInstance.Fairyland.RmoveWarSpirit(removeList[i]);
                }

                controller = GameEnvironment.GetInstance.GetSceneLayerController<WarSpiritLayer>("WarSpiritLayer");
                if (controller != null)
                {
                    (controller as WarSpiritLayer).UpdatePanle();
                }

                break;
            default:
                break;
        }
        // The description is shown both as a message and in system chat.
        GameBase.Msg(updateDec, null, true);
        GameBase.AddSystemChat(updateDec);
    }

    private string GetUpdateDec(WarSpirit item, byte action, byte bonus)
    {
        StringBuilder sb = new StringBuilder();
        switch (action)
        {
            //强化战灵更新
            case 2:
            //多个战灵经验通知
            case 3:
                // Actions 2 and 3 need the stored entry; an unknown uuid gives an empty text.
                WarSpirit old = null;
                if (!WarSpiritDict.TryGetValue(item.uuid, out old))
                {
                    return "";
                }
                sb.Append(PlatformAdaptManage.GetInstance.UseEnglish ? "Devouring successfully" : "吞噬成功");
                if (item.lv > old.lv)
                {
                    // The gain in levels drives the attribute text. For example, level 3 to 5
                    // passes 2 to ToUpLvAtrrValue.
                    int value = item.lv - old.lv;
                    sb.Append(string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? ". {0} has been upgraded to level {1}, and the basic attribute {2} has been increased by {3}" : "，{0}升级到了{1}级，基础属性{2}提高了{3}",
                        WarSpiritData.GetInstance.GetItemName(item.id),
                        item.lv,
                        WarSpiritData.GetInstance.ToAtrrName(item.baseType),
                        WarSpiritData.GetInstance.ToUpLvAtrrValue(item.baseType, item.baseValue, value)
                        ));
                }
                break;
            case 4:
                // A nonzero bonus appends how many more treasures give an S-grade package. A zero
                // bonus passes null, which formats as nothing.
                var data = WarSpiritData.GetInstance;
                sb.Append(string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "You have obtained {0} grade {1} war spirit {2}{3}" : "你获得了{0}品{1}战灵{2}{3}",
                     WarSpiritData.GetInstance.ToItemStar(item.star),
                     WarSpiritData.GetInstance.ToItemType(item.type),
                     data.GetItemName(item.id),
                     bonus != 0 ? (PlatformAdaptManage.GetInstance.UseEnglish ? $". After opening {bonus} war spirit treasure, you can obtain one S-grade war spirit selection package" : $"，再开启{bonus}个战灵秘宝后可获得1个S品战灵选择包") : null));
                break;
            default:
                break;
        }
        return sb.ToString();
    }


    public void RmoveWarSpirit(string uuid)
    {
        WarSpiritDict.Remove(uuid);
    }

    public WarSpirit[] GetEquipedWarSpirit()
    {
        // Returns the live six-slot array, indexed by type minus 1, with null for empty slots.
        return EquipedWarSpirit;
    }


    /// <summary>
    /// 能否装备该战灵
    /// </summary>
    /// <param name="uuid"></param>
    public bool CanEuqip(string uuid)
    {
        // An unknown uuid shows message 381 and refuses; an already equipped spirit is refused
        // without a message.
        WarSpirit item = null;
        if (!WarSpiritDict.TryGetValue(uuid, out item))
        {
            GameBase.Msg(381, true);
            return false;
        }
        if (item.isEquiped == true)
        {
            return false;
        }
        int datkuanCost = 0;
        foreach (var war in EquipedWarSpirit)
        {
            if (war != null)
            {
                // Spirits of the candidate's type are left out because the candidate would replace
                // that slot.
                if (war.type != item.type)
                {
                    datkuanCost += war.cost;
                }
            }
        }
        // For example, with equipped types 1 (cost 3) and 2 (cost 4), a type 2 candidate of cost 5
        // and a MAX of 8, the check uses 3 + 5 = 8 and allows it.
        if (datkuanCost + item.cost > WarSpiritCapacityMAX)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 装备战灵 包括穿脱穿脱
    /// </summary>
    /// <param name="item"></param>
    public void EquipWarSpirit(WarSpirit item)
    {
        // Type 1 to 6 selects slot 0 to 5.
        WarSpirit old = EquipedWarSpirit[item.type - 1];
        // Putting on unmarks the previous occupant and moves its cost out of WarSpiritCapacity
        // before adding the new cost.
        if (item.isEquiped)
        {
            if (old != null)
            {
                old.isEquiped = false;
                WarSpiritCapacity -= old.cost;
            }
            EquipedWarSpirit[item.type - 1] = item;
            WarSpiritCapacity += item.cost;
        }
        else
        {
            // Taking off expects the slot to hold an entry, since old is dereferenced without a
            // null check.
            EquipedWarSpirit[item.type - 1] = null;
            old.isEquiped = false;
            WarSpiritCapacity -= old.cost;
        }
    }

    /// <summary>
    /// 战灵套装是否激活
    /// </summary>
    /// <param name="suitId"></param>
    /// <returns></returns>
    public bool WS_isSuitAtive(int suitId)
    {
        int equitedCount = 0;
        foreach (var war in EquipedWarSpirit)
        {
            if (war == null)
                continue;
            if (war.suit != null && war.suit != String.Empty)
            {
                // suit is a semicolon list of suit ids. For example, "3;7" counts once toward suit
                // 7. Each part must parse as an int.
                var strArr = war.suit.Split(';');
                foreach (var strId in strArr)
                {
                    if (int.Parse(strId) == suitId)
                        equitedCount++;
                }
            }

        }
        // Active only when the count equals the suit's required count exactly.
        return equitedCount == WarSpiritSuitData.GetInstance.GetSuitCount(suitId);

    }

    #endregion

    /* 自定义称号 Start*/

    #region 自定义称号

    #region 道侣
    /// <summary>
    /// 配偶角色ID
    /// </summary>
    public uint _uSpouseRoleId = 0;
    /// <summary>
    /// Style index passed with the gender to UserDetailJyLayer.GetMarryTitle.
    /// </summary>
    public byte _byteMarryTitleStyle = 0;

    private string GetMarryTitle()
    {
        // Spouse id 0 means unmarried, which gives an empty title.
        if (_uSpouseRoleId == 0)
            return "";
        // Gender comes from the current MyRole, so changing the role changes the title wording.
        return _strSpouseName + UserDetailJyLayer.GetMarryTitle(EstablishData.GetInstance.GetGender(MyRole), _byteMarryTitleStyle);
    }
    public string _strSpouseName = "";

    #endregion

    #region 师徒

    /// <summary>
    /// 师徒名称
    /// </summary>
    internal string _strTeacherPupilTitle = "";

    #endregion

    #region 结义
    /// <summary>
    /// 环状结义名称
    /// </summary>
    internal string _strJieyiTitle = "";

    #endregion

    /// <summary>
    /// 读音备注
    /// </summary>
    public string DuyinNotes;

    /// <summary>
    /// 根据称号id得到称号名
    /// </summary>
    /// <param name="titleId"></param>
    /// <returns></returns>
    internal string GetTitleName(short titleId)
    {
        // A range of ten master titles. The first character of the stored string is dropped and
        // the rest split on ';'.
        if (titleId >= (short)TitleEnum.Shifu && titleId < (short)TitleEnum.Shifu + 10)
        {
            string titleNameStr = GetTeacherPupilTitle();
            if (string.IsNullOrEmpty(titleNameStr))
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    return "Someone's master";
                else
                    return "某人的师父";
            }
            else
            {
                string[] titleNameList = titleNameStr.Remove(0, 1).Split(';');
                // Uses the last digit of titleId itself, not its offset from Shifu. For example, a
                // stored "#A;B;C" with a final digit of 1 gives "B的师父". A digit past the list
                // falls back to the first name.
                var zhi = titleId % 10;
                if (zhi >= titleNameList.Length)
                {
                    zhi = 0;
                }
                return titleNameList[zhi] + (PlatformAdaptManage.GetInstance.UseEnglish ? "'s master" : "的师父");
            }
        }
        switch ((TitleEnum)titleId)
        {
            case TitleEnum.NotSetTitle:
                return "";
            case TitleEnum.SpouseTitle:
                return GetMarryTitle();

            case TitleEnum.TeacherTitle:
                string titleNameStr = GetTeacherPupilTitle();
                if (string.IsNullOrEmpty(titleNameStr))
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                        return "Someone's disciple";
                    else
                        return "某人的徒弟";
                }
                else
                {
                    // The disciple title uses the whole stored text after its first character.
                    return titleNameStr.Remove(0, 1) + (PlatformAdaptManage.GetInstance.UseEnglish ? "'s disciple" : "的徒弟");
                }
            case TitleEnum.JieyiTitle:
                return GetJieyiTitle();
            default:
                return TitleData.GetInstance.GetTitleName(titleId);
        }
    }

    internal string GetTeacherPupilTitle()
    {
        return _strTeacherPupilTitle;
    }

    internal string GetJieyiTitle()
    {
        return _strJieyiTitle;
    }
    #endregion

    /// <summary>
    /// Clear sets this to null.
    /// </summary>
    public HomeKid fightingKid { get; set; }

    #region 网络SDK
    /// <summary>
    /// 房间Id
    /// </summary>
    public string TeamId { get; set; }

    /// <summary>
    /// 是否加入了队伍
    /// </summary>
    public bool IsInTeam { get; set; }

    public bool IsCaptain { get; set; }

    /// <summary>
    /// 是否跟随队长
    /// </summary>
    public bool IsFollowTeam { get; set; }

    /// <summary>
    /// On change, the captain's transform is looked up in playerList. If that player is still
    /// loading the value is null. CreatePlayer sets RoleController.captain once the captain's model
    /// arrives.
    /// </summary>
    public int TeamCaptainId
    {
        get { return teamCaptainId; }
        set
        {
            if (value != teamCaptainId)
            {
                teamCaptainId = value;
                foreach (var item in playerList)
                {
                    if (item.Key == teamCaptainId)
                    {
                        RoleController.GetInstance.captain = item.Value;
                    }
                }
            }
        }
    }

    public bool isSendTeamChat { get; set; }

    /// <summary>
    /// 是否加入队伍实时语音
    /// </summary>
    public bool IsJoinTeamVoice
    {
        get { return isJoinTeamVoice; }
        set
        {
            // With a team, this joins or leaves team voice and reports the result. Without a team,
            // message 185 is shown.
            if (TeamId != null)
            {
                if (value)
                {
                    Debug.Assert(!string.IsNullOrEmpty(Global.GetInstance.Fairyland.TeamId), "队伍ID有问题，将导致队伍实时语音失效");
                    if (GameEnvironment.GetInstance.JoinTeamVoice())
                        GameBase.Msg("加入队伍语音聊天成功", "Successfully joined the team for voice chat", true);
                }
                else
                {
                    if (!GameEnvironment.GetInstance.QuitTeamVoice())
                        GameBase.Msg("退出队伍语音聊天失败", "Exit team voice chat failed", true);
                    else
                        GameBase.Msg("退出队伍语音聊天成功", "Successfully exited team voice chat", true);
                }

            }
            else
            {
                if (TeamId == null)
                {
                    GameBase.Msg(185, true);
                }
            }
            // The flag takes the requested value whether or not joining or quitting worked.
            isJoinTeamVoice = value;
        }
    }
    /// <summary>
    /// 实时语音话筒是否开启
    /// </summary>
    public bool IsOpenTeamVoiceMic
    {
        get { return isOpenTeamVoiceMic; }
        set
        {
            // The microphone is switched only with a team and real-time voice enabled. Otherwise
            // the matching message is shown.
            if (TeamId != null && VoiceIsRealtime == true)
            {
                if (value)
                {
                    if (!GameEnvironment.GetInstance.OpenTeamVoiceMic())
                    {
                        Debug.LogWarning("开启队伍语音话筒失败");
                        GameBase.Msg("开启队伍语音话筒失败", "Failed to activate team voice microphone", true);
                    }
                    else
                        GameBase.Msg("开启队伍语音话筒成功", "Successfully activated the team voice microphone", true);
                }
                else
                {
                    if (!GameEnvironment.GetInstance.CloseTeamVoiceMic())
                    {
                        Debug.LogWarning("关闭队伍语音话筒失败");
                        GameBase.Msg("关闭队伍语音话筒失败", "Failed to turn off the team voice microphone", true);
                    }
                    else
                        GameBase.Msg("关闭队伍语音话筒成功", "Successfully turned off the team voice microphone", true);
                }
            }
            else if (TeamId == null)
            {
                GameBase.Msg(185, true);
            }
            else if (VoiceIsRealtime == false)
            {
                GameBase.Msg("实时语音未开启", "Real time voice is not enabled", true);
            }
            // Like IsJoinTeamVoice, the flag stores the requested value regardless of the outcome.
            isOpenTeamVoiceMic = value;
        }
    }

    /// <summary>
    /// 发送队伍聊天消息
    /// 队伍类型，没有队伍时传0
    /// 队伍中有多少人，则有多少条消息，队伍1个人，不发任何消息
    /// 组队成功：居中颜色1，时间 + “组队成功”
    /// 加入新成员：居中 颜色 1
    /// 成员下线/掉线：居中 颜色1
    /// 成员无法行动：居中 颜色1
    /// 新队长指派：居中 颜色1
    /// 成员上线：居中 颜色1
    /// 成员强制退出：居中颜色1
    /// </summary>
    /// <param name="newteamList"></param>
    public void TeamChat(List<TeamInfo> newteamList)
    {
        bool CaptainChange = false;
        string sendTime = DateTime.Now.ToString();
        // The first call after login only arms messaging. It announces nothing but still takes the
        // snapshot below.
        if (!isSendTeamChat)
        {
            isSendTeamChat = true;
        }
        else
        {
            // An empty new list after having members means this player left. A non-empty list when
            // none were recorded means a team was formed, which also triggers following.
            if (newteamList.Count == 0)
            {
                //离开队伍
                if (TeamMemberList.Count > 0)
                {
                    MakeTeamVoicePackage(0, PlatformAdaptManage.GetInstance.UseEnglish ? "You have already left the team" : "你已经离开队伍", sendTime, 1, LanguageData.GetInstance.GetDes(737));
                }
            }
            else
            {
                //组队成功
                if (TeamMemberList.Count == 0)
                {
                    //显示队伍中的队员信息
                    MakeTeamVoicePackage(0, PlatformAdaptManage.GetInstance.UseEnglish ? "Team formed successfully" : "组队成功", sendTime, 2, LanguageData.GetInstance.GetDes(737));
                    CaptainChange = true;
                }
                else
                {
                    //下线  离线  托管  队长变更
                    if (newteamList.Count == TeamMemberList.Count)
                    {
                        // With the same member count, each member whose isOnline changed is
                        // announced: 2 is online, 1 is hosted, anything else is offline.
                        foreach (TeamInfo item in newteamList)
                        {
                            var old = TeamMemberList.Find(a => a.id == item.id);
                            if (old != null && old.isOnline != item.isOnline)
                            {
                                if (item.isOnline == 2)
                                {
                                    MakeTeamVoicePackage(0, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Team member {0} has gone online" : "队伍成员{0}已上线", item.name), sendTime, 2, LanguageData.GetInstance.GetDes(737));
                                }
                                else if (item.isOnline == 1)
                                {
                                    MakeTeamVoicePackage(0, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Team member {0} has been hosted" : "队伍成员{0}已托管", item.name), sendTime, 2, LanguageData.GetInstance.GetDes(737));
                                }
                                else
                                {
                                    MakeTeamVoicePackage(0, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Team member {0} is offline" : "队伍成员{0}已离线", item.name), sendTime, 2, LanguageData.GetInstance.GetDes(737));
                                }
                            }
                            // Runs for each member while the first id differs. The player who was
                            // captain gets CaptainChange. The takeover notice appears only for the
                            // old captain's entry with isOnline 0.
                            if (newteamList[0].id != TeamMemberList[0].id)
                            {
                                if (RoleId == TeamMemberList[0].id)
                                {
                                    CaptainChange = true;
                                }
                                if (item.id == TeamMemberList[0].id && item.isOnline == 0)
                                {
                                    MakeTeamVoicePackage(0, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "{0} became the captain" : "{0}成为队长", newteamList[0].name), sendTime, 3, LanguageData.GetInstance.GetDes(737));
                                }
                                // Hide mode 2 with this player as new captain resets playerNumber
                                // and hides the former captain.
                                if (GamePrefs.IsHidePlayer == 2)
                                {
                                    if (RoleId == newteamList[0].id)
                                    {
                                        playerNumber = 0;
                                        HidePlayer(TeamMemberList[0].id);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        //进队
                        if (newteamList.Count > TeamMemberList.Count)
                        {
                            // Builds all new names and removes every old name from that string to
                            // get the joiners. A team that shrinks but is not empty produces no
                            // message.
                            StringBuilder sb = new StringBuilder();
                            foreach (TeamInfo item in newteamList)
                            {
                                sb.Append(item.name);
                            }
                            foreach (TeamInfo item in TeamMemberList)
                            {
                                sb.Replace(item.name, "");
                            }
                            MakeTeamVoicePackage(0, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "{0} join the team" : "{0}加入队伍", sb), sendTime, 4, LanguageData.GetInstance.GetDes(737));
                        }
                    }
                }
            }
        }
        // The snapshot is replaced after all comparisons, since they read the old list.
        TeamMemberList.Clear();
        TeamMemberList.AddRange(newteamList);

        // Following starts only after the snapshot update, because AutoFollowTeam reads the
        // captain from TeamMemberList[0].
        if (CaptainChange)
        {
            AutoFollowTeam();
        }
    }

    public void MakeTeamVoicePackage(int FromUserId, string Comment, string Time, int FaceId, string NickName)
    {
        // Builds an ActionResult with the same keys as a received team message, so local notices
        // appear in team chat through the normal handler.
        var result = new ActionResult();
        result["FromUserId"] = FromUserId;
        result["Comment"] = Comment;
        result["Time"] = Time;
        result["FaceId"] = FaceId;
        result["NickName"] = NickName;
        result["Type"] = (byte)0;
        ChatDec.OnReceiveTeamMessage(result);
    }

    /// <summary>
    /// 队伍队长地图信息
    /// </summary>
    public void UpdateTeamLeaderMapInfo(byte mapType, int mapId)
    {
        if (TeamMemberList.Count == 0)
        {
            return;
        }
        // Changes the captain's TeamInfo in place, so AutoFollowTeam sees the new map on its next
        // call.
        TeamInfo info = TeamMemberList[0];
        info.mapType = mapType;
        info.mapID = mapId;
    }

    /// <summary>
    /// 跟随队长
    /// </summary>
    public void AutoFollowTeam(bool forceJump = false)
    {
        if (!IsInTeam)
            return;

        // Expects this player's own entry in the list, since my is dereferenced without a null
        // check.
        TeamInfo my = TeamMemberList.Find(item => item.id == RoleId);
        TeamInfo captain = TeamMemberList[0];
        // A captain has no one to follow and only sends FollowTeam.
        if (my.id == captain.id)//队长不再需要跟随
        {
            TeamEnc.FollowTeam();
            return;
        }

        if (my.mapType == captain.mapType)
        {
            // Same map, or both on the world type with either map id 0, follows after 0.5 seconds.
            // The delay avoids sending an outdated captain position, and the scene must be loaded
            // by then.
            if (my.mapID == captain.mapID || (my.mapType == (int)ScreenMapType.SMT_World && (my.mapID == 0 || captain.mapID == 0)))
            {
                AnimationMethod.GetInstance.DoInTime(() =>
                {
                    if (GameEnvironment.GetInstance.isLoadend)
                        TeamEnc.FollowTeam(); //防止立马发送队长最近的坐标，因为到这里还未到队长最新的一步
                }, 0.5f);
            }
            else
            {
                // In instance zones the player is offered a flight to the captain's map, then
                // following starts once that map has loaded, within 10 seconds.
                if (my.mapType == (int)ScreenMapType.SMT_InstanceZones)
                {
                    string message = PlatformAdaptManage.GetInstance.UseEnglish ? "You and the captain are not on the same scene. Did you teleport to the captain's scene?" : "你和队长不在同一个地图，是否传送到队长所在地图";
                    UnityAction action = () =>
                    {
                        MapEnc.GoFly(GetMapFlyID((byte)captain.mapID));
                        GameEnvironment.GetInstance.AddFuncLoop(() =>
                        {
                            if (GameEnvironment.GetInstance.isLoadend && captain.mapID == CurMapId)
                            {
                                TeamEnc.FollowTeam(); //防止立马发送队长最近的坐标，因为到这里还未到队长最新的一步
                                return true;
                            }
                            return false;
                        }, 10f);
                    };
                    if (forceJump)
                    {
                        action();
                        return;
                    }

                    // If the same prompt is already open, a second one is not stacked.
                    var makeSelect = GameEnvironment.GetInstance.transform.Find("NormalLayer/MakeSelect");
                    if (makeSelect != null && makeSelect.Find("Bg/ContentBg/Text").GetComponent<Text>().text == message)
                    {
                        return;
                    }
                    GameBase.CreateMakeSure(message, action, null, null, true);

                }
                else
                {
                    GameBase.Msg("你和队长不在同一地图类型，无法传送", "You and the captain are not in the same scene type, so you cannot teleport", true);
                }
            }
            return;
        }

        // From the world to a captain in an instance, the player first enters world map 6 at (300,
        // 300), then flies, then follows.
        if (my.mapType == (int)ScreenMapType.SMT_World && captain.mapType == (int)ScreenMapType.SMT_InstanceZones)
        {
            string message = PlatformAdaptManage.GetInstance.UseEnglish ? "You and the captain are not on the same scene. Did you teleport to the captain's scene?" : "你和队长不在同一个地图，是否传送到队长所在地图";
            UnityAction action = () =>
            {
                MapEnc.EnterWorldMap(6, 300, 300);
                GameEnvironment.GetInstance.AddFuncLoop(() =>
                {
                    if (GameEnvironment.GetInstance.isLoadend)
                    {
                        MapEnc.GoFly(GetMapFlyID((byte)captain.mapID));
                        GameEnvironment.GetInstance.AddFuncLoop(() =>
                        {
                            if (GameEnvironment.GetInstance.isLoadend && captain.mapID == CurMapId)
                            {
                                TeamEnc.FollowTeam(); //防止立马发送队长最近的坐标，因为到这里还未到队长最新的一步
                                return true;
                            }
                            return false;
                        }, 10f);
                        return true;
                    }
                    return false;
                }, 10f);
            };
            if (forceJump)
            {
                action();
                return;
            }
            var makeSelect = GameEnvironment.GetInstance.transform.Find("NormalLayer/MakeSelect");
            if (makeSelect != null && makeSelect.Find("Bg/ContentBg/Text").GetComponent<Text>().text == message)
            {
                return;
            }
            GameBase.CreateMakeSure(message, action, null, null, true);
        }
        else
        {
            // Any other mix of map types cannot be followed.
            GameBase.Msg("你和队长不在同一地图类型，无法传送", "You and the captain are not in the same scene type, so you cannot teleport", true);
        }
    }

    private byte GetMapFlyID(byte MapID)
    {
        switch (MapID)
        {
            case (byte)MAP_LIST.FENDIBEAUTIESAPPROACH: return 2;//飞翔蜂地貂美境
            case (byte)MAP_LIST.WUZHUANGCHUNY: return 6;//飞五庄村
            case (byte)MAP_LIST.DAPOLINGYUNSHAN: return 7;//飞大坡岭云山
            case (byte)MAP_LIST.CUIYUANSHAGUICUN: return 8;//飞翠缘沙鬼村
            case (byte)MAP_LIST.XUMILIANH: return 9;//飞须弥连华
            case (byte)MAP_LIST.XIANWANG: return 10;//飞仙王
            case (byte)MAP_LIST.MINGHUANGQI: return 11;//飞冥皇七
            case (byte)MAP_LIST.LONGTANYING: return 12;//飞龙潭营
            case (byte)MAP_LIST.JURUHBE: return 13;//飞巨如河北
            case (byte)MAP_LIST.LANGYA: return 14;//飞朗雅
            // Maps without an entry fly to id 1.
            default: return 1;
        }
    }

    #endregion

    #region 宠物相关
    /// <summary>
    /// 占有宠物数量
    /// </summary>
    public int OwnPetMaxNum { get; set; }

    /// <summary>
    /// 宠物列表
    /// </summary>
    private Dictionary<string, HomePet> PetList { get; set; }

    /// <summary>
    /// 刷新宠物界面信息
    /// </summary>
    public void RefreshPetListInfo()
    {
        var controller = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (controller != null)
        {
            controller.UpatePetList(false);
        }
        var controllerMyWorld = GameEnvironment.GetInstance.GetSceneLayerController<MyWorldLayer>("MyWorld");
        if (controllerMyWorld != null)
        {
            controllerMyWorld.UpdatePetInfo();
        }
    }

    /// <summary>
    /// 返回玩家拥有的宠物
    /// </summary>
    /// <returns></returns>
    public int PetCount()
    {
        return PetList.Count;
    }

    /// <summary>
    /// 增加一只宠物
    /// </summary>
    /// <param name="pet"></param>
    public void AddPet(HomePet pet)
    {
        // A repeated uuid keeps the pet already stored and ignores the new one.
        if (!PetList.ContainsKey(pet.uuid))
        {
            PetList.Add(pet.uuid, pet);
        }
    }

    /// <summary>
    /// 清空宠物列表
    /// </summary>
    public void PetClear()
    {
        PetList.Clear();
    }

    /// <summary>
    /// 返回宠物，没有返回null
    /// </summary>
    /// <param name="uuid"></param>
    /// <returns></returns>
    public HomePet FindPet(string uuid)
    {
        HomePet pet = null;
        PetList.TryGetValue(uuid, out pet);
        return pet;
    }

    /// <summary>
    /// 返回宠物列表
    /// </summary>
    /// <returns></returns>
    public HomePet[] PetToArray()
    {
        if (PetList.Count > 0)
        {
            // Highest level first, then highest power; an empty list gives an empty array.
            return PetList.Values.OrderByDescending(x => x.level).ThenByDescending(x => x.power).ToArray();
        }
        return new HomePet[0];
    }

    /// <summary>
    /// 根据宠物Uuid清除宠物
    /// </summary>
    /// <returns></returns>
    public bool RemovePet(string uuid)
    {
        return PetList.Remove(uuid);
    }

    /// <summary>
    /// 将所有宠物的宠物状态置为false
    /// </summary>
    public void ResetBattlePet()
    {
        foreach (var item in PetList)
        {
            item.Value.isBattle = false;
        }
    }

    /// <summary>
    /// 返回战宠
    /// </summary>
    /// <returns></returns>
    public HomePet FindBattlePet()
    {
        foreach (var item in PetList)
        {
            if (item.Value.isBattle)
            {
                return item.Value;
            }
        }
        return null;
    }

    //根据下标获取列表宠物
    public HomePet FindPetByIndex(int index)
    {
        // Walks dictionary order, which need not match the order from PetToArray. An index past
        // the end returns null.
        int i = 0;
        foreach (var item in PetList)
        {
            if (i == index)
            {
                return item.Value;
            }
            i++;
        }
        return null;
    }
    #endregion

    #region 座骑相关

    /// <summary>
    /// 座骑列表
    /// </summary>
    private Dictionary<string, HomeHorse> HorseList { get; set; }

    /// <summary>
    /// 刷新座驾界面信息
    /// </summary>
    public void RefreshHorseListInfo()
    {
        var controller = GameEnvironment.GetInstance.GetSceneLayerController<HorseLayer>("HorseRiding");
        if (controller != null)
        {
            controller.UpdateHorseList(true);
        }
    }


    /// <summary>
    /// 返回玩家拥有的座骑
    /// </summary>
    /// <returns></returns>
    public int HorseCount()
    {
        return HorseList.Count;
    }

    /// <summary>
    /// 增加一只座骑
    /// </summary>
    /// <param name="horse"></param>
    public void AddHorse(HomeHorse horse)
    {
        // A repeated uuid keeps the mount already stored.
        if (!HorseList.ContainsKey(horse.uuid))
        {
            HorseList.Add(horse.uuid, horse);
        }
    }

    /// <summary>
    /// 清空座骑列表
    /// </summary>
    public void HorseClear()
    {
        HorseList.Clear();
    }

    /// <summary>
    /// 返回宠物，没有返回null
    /// </summary>
    /// <param name="uuid"></param>
    /// <returns></returns>
    public HomeHorse FindHorse(string uuid)
    {
        HomeHorse horse = null;
        HorseList.TryGetValue(uuid, out horse);
        return horse;
    }

    /// <summary>
    /// 返回座骑列表
    /// </summary>
    /// <returns></returns>
    public HomeHorse[] HorseToArray()
    {
        // A plain copy in dictionary order, without sorting.
        HomeHorse[] horseList = new HomeHorse[HorseList.Count];
        if (HorseList.Count > 0)
        {
            HorseList.Values.CopyTo(horseList, 0);
        }
        return horseList;
    }

    /// <summary>
    /// 根据座骑Uuid清除宠物
    /// </summary>
    /// <returns></returns>
    public bool RemoveHorse(string uuid)
    {
        return HorseList.Remove(uuid);
    }

    /// <summary>
    /// 将座骑工具提示状态重置
    /// </summary>
    public void ResetRideHorse()
    {
        foreach (var item in HorseList)
        {
            item.Value.isRide = false;
        }
    }

    #endregion

    #region 副本动态创建NPC
    /// <summary>
    /// 是否处于副本地图
    /// </summary>
    public short FubenId { get; set; }
    /// <summary>
    /// 副本唯一ID
    /// </summary>
    public string FubenUUId { get; set; }

    //副本触发器死后，断线重连需要杀死怪物后才能触发下一波怪物，需要一个标志
    public bool FubenReLogin { get; set; }

    public void CreateFubenNpc(short npcId, int posX, int posY, string name, string modelId, bool isShow, bool isNav)
    {
        // Unlike CreateNpc, this neither checks for an existing key nor waits for the scene to
        // finish loading. The null placeholder overwrites any entry under this id.
        npcList[(ushort)npcId] = null;
        GameEnvironment.GetInstance.LoadAsset<GameObject>("Npc", modelId, obj =>
        {
            if (!npcList.ContainsKey((ushort)npcId))
            {
                return;
            }
            GameObject npcObj = UnityEngine.Object.Instantiate(obj) as GameObject;
            npcObj.name = npcId.ToString();
            Vector3 pos = new Vector3(posX, 0, posY);
            OtherPlayer.RectPos(ref pos);
            npcObj.transform.position = pos;
            npcObj.transform.parent = NpcListTransform;
            // Facing comes from MapEventData instead of NpcData.
            npcObj.transform.rotation = Quaternion.Euler(0, MapEventData.GetInstance.GetDirection(npcId), 0);
            npcList[(ushort)npcId] = npcObj.transform;

            foreach (var SkinnedMeshRenderer in npcObj.GetComponentsInChildren<SkinnedMeshRenderer>())
            {
                LODGroup lodGroup = SkinnedMeshRenderer.gameObject.AddComponent<LODGroup>();
                lodGroup.fadeMode = LODFadeMode.CrossFade;
                LOD[] lods = lodGroup.GetLODs();
                lods[0].renderers = new Renderer[] { SkinnedMeshRenderer };
                lods[1].renderers = new Renderer[] { SkinnedMeshRenderer };
                lods[2].renderers = new Renderer[] { SkinnedMeshRenderer };
                lodGroup.SetLODs(lods);
            }

            NpcTrigger npcTrigger = npcObj.AddComponent<NpcTrigger>();
            npcTrigger.npcName = name;
            byte eventType = MapEventData.GetInstance.GetEventType(npcId);
            // Triggered and clicked NPCs each get one listener. The combined type gets both, each
            // calling FubenEnc.ClickNpc with the same arguments.
            if (eventType == (byte)MapEventType.被触发型 || eventType == (byte)MapEventType.被触发或点击)
            {
                npcTrigger.onEnter.AddListener(() =>
                {
                    FubenEnc.ClickNpc(name, posX, posY, npcId);
                });
            }
            if (eventType == (byte)MapEventType.被点击型 || eventType == (byte)MapEventType.被触发或点击)
            {
                npcTrigger.onClick.AddListener(() =>
                {
                    FubenEnc.ClickNpc(name, posX, posY, npcId);
                });
            }
            // Ids 126 to 145 also get a GuiMenCreeper told its id.
            if (npcId > 125 && npcId < 146)
            {
                GuiMenCreeper om = npcObj.AddComponent<GuiMenCreeper>();
                om.setRegion(npcId);

            }


            GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", "RoleName", nameUI =>
            {
                npcTrigger.roleName = UnityEngine.Object.Instantiate(nameUI, GameEnvironment.GetInstance.transform.Find("RoleNameLayer")) as GameObject;
                npcTrigger.roleName.GetComponent<Text>().text = name;
            });

            //显示npc动态小地图标志
            npcTrigger.isNav = isNav;
            // A hidden NPC is deactivated and not put on the minimap; ShowFubenNpc brings both
            // back later.
            if (isShow)
            {
                if (isNav)
                {
                    MyWorldLayer.GetInstance.AddNpcNav(npcTrigger);
                }
            }
            else
            {
                //如果不显示则NPC隐藏
                npcObj.SetActive(false);
                npcObj.GetComponent<NpcTrigger>().roleName.SetActive(false);
            }
            GameEnvironment.GetInstance.LoadAsset<GameObject>("Npc", "NpcMip", mip =>
            {
                Transform mipTransform = (UnityEngine.Object.Instantiate(mip, npcObj.transform) as GameObject).transform;
                mipTransform.localPosition = new Vector3(0, 30, 0);
                mipTransform.eulerAngles = new Vector3(90, 0, 0);
                mipTransform.localScale = new Vector3(20, 20, 1);
            });
        });
    }

    public void ShowFubenNpc(short npcId)
    {
        GameEnvironment Environment = GameEnvironment.GetInstance;
        Environment.AddFuncLoop(() =>
        {
            Transform trans;
            // Waits up to 10 seconds for the model to load. The minimap entry is restored only
            // when the trigger's isNav was set.
            if (npcList.TryGetValue((ushort)npcId, out trans) && trans != null)
            {
                NpcTrigger npcTrigger = trans.gameObject.GetComponent<NpcTrigger>();
                if (npcTrigger != null)
                {
                    if (npcTrigger.isNav)
                    {
                        MyWorldLayer.GetInstance.AddNpcNav(npcTrigger);
                    }
                }
                trans.gameObject.SetActive(true);
                return true;
            }
            return false;
        }, 10f);
    }

    public void HideFubenNpc(short npcId)
    {
        GameEnvironment Environment = GameEnvironment.GetInstance;
        Environment.AddFuncLoop(() =>
        {
            Transform trans;
            if (npcList.TryGetValue((ushort)npcId, out trans) && trans != null)
            {
                NpcTrigger npcTrigger = trans.gameObject.GetComponent<NpcTrigger>();
                // Without an NpcTrigger, the object is neither hidden nor removed from the
                // minimap, but the poll still ends.
                if (npcTrigger != null)
                {
                    trans.gameObject.SetActive(false);
                    MyWorldLayer.GetInstance.RemoveNpcNav(npcTrigger);
                }
                return true;
            }
            return false;
        }, 10f);
    }

    public void DelFubenNpc(short npcId)
    {
        GameEnvironment Environment = GameEnvironment.GetInstance;
        Environment.AddFuncLoop(() =>
        {
            Transform trans;
            if (npcList.TryGetValue((ushort)npcId, out trans) && trans != null)
            {
                NpcTrigger npcTrigger = trans.GetComponent<NpcTrigger>();
                if (npcTrigger != null)
                {
                    MyWorldLayer.GetInstance.RemoveNpcNav(npcTrigger);
                }
                // Unlike RemoveNpc, this leaves the npcList key in place.
                UnityEngine.Object.Destroy(trans.gameObject);
                return true;
            }
            return false;
        }, 10f);
    }
    #endregion

    #region 副本创建玩家
    public bool isHideAllPlayer { get; set; }

    public bool isHideTeamMate
    {
        // Hide mode 4 means teammates are hidden.
        get { return GamePrefs.IsHidePlayer == 4; }
    }
    /// <summary>
    /// 记录其他玩家和队友的总数，判断是否同一场景以及使用
    /// </summary>
    public int playerNumber { get; set; }

    public void CreatePlayer(int userId, string name, ushort modelId, float x, float y, byte horseId)
    {
        // The local player never gets an entry here.
        if (userId == Global.GetInstance.Fairyland.RoleId)
        {
            return;
        }
        // The null placeholder lets DelAllPlayer drop a model that is still loading: the callback
        // finds the key gone and returns.
        playerList[userId] = null;
        GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", EstablishData.GetInstance.GetModel((byte)modelId).ToString(), obj =>
        {
            if (!playerList.ContainsKey(userId))
            {
                return;
            }
            Transform trans = UnityEngine.Object.Instantiate(obj as GameObject).transform;
            // Any hide mode other than 0 creates the player inactive.
            if (GamePrefs.IsHidePlayer != 0)
            {
                trans.gameObject.SetActive(false);
            }
            Vector3 pos = new Vector3(x, 0, y);
            OtherPlayer.RectPos(ref pos);
            trans.position = pos;
            trans.parent = OhterTransform;
            trans.name = userId.ToString();
            playerList[userId] = trans;
            OtherPlayer player = trans.gameObject.AddComponent<OtherPlayer>();
            player.Init();
            player.SetHorse(horseId);
            // Mount sounds for horses 3, 7 and 8 play only when players are shown and mount
            // effects are allowed.
            if (GamePrefs.IsHidePlayer == 0 && !GamePrefs.isBanMountEffect)
            {
                switch (horseId)
                {
                    case 3://仙鹤
                        AudioManager.PlayAudio("Sound/Pace/xianhejiao", false, trans, 0, null, null, true);
                        AudioManager.PlayAudio("Sound/Pace/xianheguangxiao", false, trans, 0, null, null, true);
                        break;
                    case 7://白虎
                        AudioManager.PlayAudio("Sound/Pace/baihu", false, trans, 0, null, null, true);
                        break;
                    case 8://依龙
                        AudioManager.PlayAudio("Sound/Pace/yilong", false, trans, 0, null, null, true);
                        break;
                }
            }

            // The label loads separately; SetPlayerName waits until both the player and its label
            // exist.
            GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", "RoleName", nameUI =>
            {
                player.roleName = UnityEngine.Object.Instantiate(nameUI, GameEnvironment.GetInstance.transform.Find("RoleNameLayer")) as GameObject;
                SetPlayerName(userId, name);
            });
            // Links the captain here for captains whose model loaded after TeamCaptainId was set.
            if (userId == teamCaptainId)
            {
                RoleController.GetInstance.captain = trans;
            }
            // Counted whether or not the player was created inactive.
            playerNumber++;
        });
    }

    /// <summary>
    /// userId为千玩家ID，其他情况下为0
    /// </summary>
    /// <param name="name"></param>
    public void SetPlayerName(int userId, string name)
    {
        GameEnvironment Environment = GameEnvironment.GetInstance;
        // Polls up to 10 seconds for a loaded player with a name label, then styles and sets the
        // name.
        Environment.AddFuncLoop(() =>
        {
            Transform playerTran = null;
            if (playerList.TryGetValue(userId, out playerTran))
            {
                if (playerTran)
                {
                    OtherPlayer op = playerTran.GetComponent<OtherPlayer>();
                    if (op.roleName != null)
                    {
                        Text roleName = op.roleName.GetComponent<Text>();
                        Text roleNameOther = roleName.transform.Find("OtherName").GetComponent<Text>();
                        // name must not be empty. '@' tags the player "ice" and colors the name
                        // blue, '$' tags "fire" and colors it red, and each prefix is then
                        // removed. For example, "$A_B" becomes red "A_B".
                        switch (name[0])
                        {
                            case '@':
                                playerTran.tag = "ice";
                                roleNameOther.color = roleName.color = new Color(0, 0.5f, 1f);
                                name = name.Remove(0, 1);
                                break;
                            case '$':
                                playerTran.tag = "fire";
                                roleNameOther.color = roleName.color = Color.red;
                                name = name.Remove(0, 1);
                                break;
                            default:
                                playerTran.tag = "Untagged";
                                roleNameOther.color = roleName.color = new Color(1, 0.9f, 0);
                                break;
                        }
                        // Text after the last line break goes through
                        // GlobalMethod.ParseServerString; a break at position 0 is not treated
                        // this way.
                        int index = name.LastIndexOf('\n');
                        if (index > 0)
                        {
                            name = name.Substring(0, index + 1) + GlobalMethod.ParseServerString(name.Substring(index + 1));
                        }
                        // "Guild_Bob" puts "Guild" on the OtherName label and "Bob" on the main
                        // label. Without '_' the other label is emptied.
                        if (name.Contains('_'))
                        {
                            string[] arr = name.Split('_');
                            roleNameOther.text = arr[0];
                            roleName.text = arr[1];
                        }
                        else
                        {
                            roleNameOther.text = "";
                            roleName.text = name;
                        }
                        // The minimap gets the player unless all players are hidden or hide mode 3
                        // is on.
                        if (isHideAllPlayer == false && GamePrefs.IsHidePlayer != 3)
                        {
                            MyWorldLayer.GetInstance.AddPlayer(userId, name, op);
                        }
                        return true;
                    }
                }
            }
            return false;
        }, 10f);
    }


    /// <summary>
    /// 删除玩家
    /// </summary>
    /// <param name="userId"></param>
    public void DelPlayer(int userId)
    {
        Transform trans;
        if (playerList.TryGetValue(userId, out trans))
        {
            playerList.Remove(userId);
            if (trans != null)
            {
                UnityEngine.Object.Destroy(trans.gameObject);
            }
        }
        // The minimap entry is removed even for an unknown userId.
        MyWorldLayer.GetInstance.RemovePlayer(userId);
    }

    /// <summary>
    /// 显示玩家
    /// </summary>
    /// <param name="userId"></param>
    public void ShowPlayer(int userId)
    {
        Transform trans;
        if (!playerList.TryGetValue(userId, out trans) || trans == null)
        {
            return;
        }
        var activeSelf = trans.gameObject.activeSelf;
        // Every teammate returns here when teammates are hidden. Active non-captain teammates are
        // hidden, and the captain is left as it is.
        if (isHideTeamMate == true && TeamMemberList.Exists(x => x.id == userId))
        {
            if (userId != TeamCaptainId)
            {
                if (activeSelf == true)
                {
                    HidePlayer(userId);

                }
            }
            return;
        }
        // Activating counts toward playerNumber; an already active player is not counted again.
        if (!activeSelf)
        {
            playerNumber++;
            trans.gameObject.SetActive(true);
        }
        // Under map-wide hiding the object is activated but kept off the minimap.
        if (isHideAllPlayer)
        {
            return;
        }
        OtherPlayer op = trans.GetComponent<OtherPlayer>();
        // Mount sounds play only when newly shown on the map the player arrived from.
        if (CurMapId == LastMapId)
        {
            if (!activeSelf && !GamePrefs.isBanMountEffect)
            {
                switch (op.HorseId)
                {
                    case 3://仙鹤
                        AudioManager.PlayAudio("Sound/Pace/xianhejiao", false, trans, 0, null, null, true);
                        AudioManager.PlayAudio("Sound/Pace/xianheguangxiao", false, trans, 0, null, null, true);
                        break;
                    case 7://白虎
                        AudioManager.PlayAudio("Sound/Pace/baihu", false, trans, 0, null, null, true);
                        break;
                    case 8://依龙
                        AudioManager.PlayAudio("Sound/Pace/yilong", false, trans, 0, null, null, true);
                        break;
                }
            }
        }
        if (op.roleName != null)
        {
            Text rolenameother = op.roleName.GetComponent<Text>();
            string roleName = rolenameother.transform.Find("OtherName").GetComponent<Text>().text;
            if (string.IsNullOrEmpty(roleName))
            {
                roleName = rolenameother.text;
            }
            else
            {
                // Rebuilds the "other_name" form that SetPlayerName split, so the minimap gets the
                // same text as the first time.
                roleName += "_" + rolenameother.text;
            }
            if (MyWorldLayer.GetInstance != null)
            {
                MyWorldLayer.GetInstance.AddPlayer(userId, roleName, op);
            }
        }
    }

    /// <summary>
    /// 隐藏玩家
    /// </summary>
    /// <param name="userId"></param>
    public void HidePlayer(int userId)
    {
        Transform trans;
        if (playerList.TryGetValue(userId, out trans))
        {
            if (trans != null)
            {
                // Only an active player decreases playerNumber, so hiding twice does not count
                // twice.
                if (trans.gameObject.activeSelf)
                {
                    playerNumber--;
                    trans.gameObject.SetActive(false);
                }
            }
        }
        // The minimap entry is removed even if the player was unknown or already hidden.
        MyWorldLayer.GetInstance.RemovePlayer(userId);
    }

    /// <summary>
    /// 清除所有玩家
    /// </summary>
    public void DelAllPlayer()
    {
        foreach (var item in playerList.Values)
        {
            if (item != null)
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }
        }
        // Resets the counter and the registry together; loads still in flight find their key gone.
        playerNumber = 0;
        playerList.Clear();

        MyWorldLayer.GetInstance.CleanPlayerList();
    }

    /// <summary>
    /// 隐藏所有玩家
    /// </summary>
    public void HideAllPlayer()
    {
        // Objects stay in playerList so ShowPlayer can bring them back; only the counter and
        // minimap are reset.
        foreach (var item in playerList.Values)
        {
            if (item != null)
            {
                item.gameObject.SetActive(false);
            }
        }
        playerNumber = 0;
        MyWorldLayer.GetInstance.CleanPlayerList();
    }

    /// <summary>
    /// 隐藏队员
    /// </summary>
    public void SetHideTeamMate()
    {
        // Every team entry is passed, including this player's own id, which has no playerList
        // entry but still goes to RemovePlayer.
        foreach (var item in TeamMemberList)
        {
            HidePlayer(item.id);
        }
    }

    /// <summary>
    /// 移动玩家
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void MovePlayer(int userId, float x, float y, byte v, short dir)
    {
        if (userId == Global.GetInstance.Fairyland.RoleId)
        {
            return;
        }
        Transform trans;
        if (playerList.TryGetValue(userId, out trans))
        {
            if (trans != null)
            {
                // Inactive or still-loading players are skipped; their position is not updated
                // here.
                if (trans.gameObject.activeInHierarchy)
                {
                    trans.GetComponent<OtherPlayer>().MoveRole(x, y, v, dir);
                }
            }
        }
    }
    #endregion
}
