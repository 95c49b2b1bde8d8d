/*
 * Drives the main in-world HUD: it binds the on-screen buttons to scene loads or server requests,
 * keeps the NPC, player, buff and map-line lists shown on screen, and builds the spoken (TTS) menu
 * tree and the keyboard shortcuts that reach the same buttons. Init must run first, because it
 * looks up every UI child, wires the listeners, creates the UIWarpContent lists with zero items
 * and points the role's minimap camera at a new RenderTexture. Each backing list (npcList,
 * playerList, playerBuffList, mapLineList) is matched to its UIWarpContent by index, so every add,
 * remove or rebuild changes both together. The beginner guide is a small state machine:
 * StartGuide, SetGuideNpcId, OverGuide, OverGuide2 and FinishGuide move `process` and `npcId`
 * forward, and JudgeTTs and the NPC-list callback read them to block other actions. Treasure
 * hunting (GetTreasure, SetNewTreasure) and the sound beacon (UseGps, EditGps) keep their own
 * state in this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.AI;

using UnityEngine.Events;

/// <summary>
/// The framework calls the GameBase overrides (Init, UpdateAlways, AddComponentTts, KeyBoardEvent,
/// FingerDown). Other code reaches this layer through the static GetInstance, which is null before
/// Init runs and again after OnDestroy.
/// </summary>
public class MyWorldLayer : GameBase
{
    /// <summary>
    /// 世界场景主层
    /// </summary>
    static MyWorldLayer instance;
    /// <summary>
    /// 获取实例
    /// </summary>
    public static MyWorldLayer GetInstance
    {
        get { return instance; }
    }
    //分线
    int fenxian;

    //是否执行新手引导
    bool isguide = false;
    //新手引导进度
    GuideProcess process;
    //新手引导帮助菜单ID
    int helpId;
    //新手引导进度对应的Npc
    int npcId = 1301;
    public Dictionary<string,int> TtsMenuidDic
    {
        get { return ttsMenuiddic; }
    }
    /// <summary>
    /// Works as an insert-or-overwrite, so the last value stored for a key wins. JudgeTTs reads the
    /// "设置" entry, so that key has to be registered here before the help stage of the guide runs.
    /// </summary>
    public void AddTtsId(string key,int value)
    {
            if (!ttsMenuiddic.ContainsKey(key))
            {
                ttsMenuiddic.Add(key, value);
            }
            else
            {
                ttsMenuiddic[key] = value;
            }   
    }
    //保存各菜单的TTS菜单ID
    Dictionary<string, int> ttsMenuiddic = new Dictionary<string,int>();
    //保存宝图数据
    Dictionary<int, Vector3> treasureDic = new Dictionary<int, Vector3>();
    // 挖宝包裹数据
    public HomeBagInfoItem treasureBagInfoItem { get; set; }
    // 旧的挖宝包裹数据，用于寻找下一个同种类型的宝藏
    HomeBagInfoItem oldTreasureItem { get; set; }
    //记录是否进江新手村，进过则不再进
    bool isload = true;
    public bool isLoad { get { return isload; } }
    /// <summary>
    /// 是否飞仙(不需要新手任务的飞)
    /// </summary>
    public bool isFly { get; set; }
    //新手村第一次加载
    bool isfrist = true;
    /// <summary>
    /// 是否执行新手指引
    /// </summary>
    public bool IsGuide { get { return isguide; } set { isguide = value; } }

    /* 下面这些按钮的用途是避免直接使用Find函数 */
    Button fuliBtn;

    Button horseBtn;

    Button roleBtn;

    Button petBtn;

    Button soulBtn;
    
    Button WarSpiritBtn;

    Button lingmaiBtn;

    Button packBtn;

    Button equipBtn;

    Button partnerBtn;

    Button kidBtn;

    Button teamBtn;

    Button gangBtn;

    Button taskBtn;

    Button skillBtn;

    Button friendBtn;

    Button settingBtn;

    Button okBtn;

    Button chatBtn;

    Button flyBtn;

    Button shopBtn;

    Button mailBtn;

    Button rankBtn;

    Button scheduleBtn;

    Button showLineBtn;

    Button showNavBtn;

    Text posText;    // 当前坐标输出文本
    EXUI move;    // 移动摇杆
    EXUI turn;    // 转身摇杆
    int moveFingerId;// 移动摇杆响应的触控ID

    Transform myRole;    // 主角Transform

    RenderTexture mipMap;    // 小地图显示图
    Transform mipMapDir;    // 小地图方向指示器
    public Text CurMapName { get { return curmapname; } }
    Text curmapname;        // 当前地图名字
    
    [HideInInspector]
    public List<byte> mapLineList;
    UIWarpContent mapLineListUIWarpContent;    // 该地图线路列表

    /// <summary>
    /// Index i here is item i of npcNavListUIWarpContent. SetNpcNavList, AddNpcNav, RemoveNpcNav
    /// and CleanNpcList change both together, so editing the list any other way breaks
    /// OnInitNpcNavItem and the TTS callbacks, which index into it.
    /// </summary>
    List<NpcTrigger> npcList;        // 同地图NPC列表
    UIWarpContent npcNavListUIWarpContent;    // NPC列表

    /// <summary>
    /// Kept in the same index order as playerListUIWarpContent by AddPlayer, RemovePlayer and
    /// CleanPlayerList.
    /// </summary>
    public List<PlayerItem> playerList;        // 同地图玩家列表
    UIWarpContent playerListUIWarpContent;    // 玩家列表

    /// <summary>
    /// Kept in the same order as playerBuffUIWarpContent. Every change ends in
    /// UpdatePlayerBuffShow, which rebuilds the list view and starts or stops the minute countdown.
    /// </summary>
    public List<Buff> playerBuffList;        // 玩家BUff状态
    UIWarpContent playerBuffUIWarpContent;

    int npcListMenuId;    // Npc列表菜单ID
    int playerListMenuId;    // 玩家列表菜单ID

    float flytime1 = 0;

    /// <summary>
    /// Scratch table that UpdateFoodBuff fills and clears within a single call. It holds the
    /// remaining counts of the two food buffs once they are at or below 5, and is used to choose
    /// and fill the warning message.
    /// </summary>
    Dictionary<int ,int> BuffId = new Dictionary<int, int>();
    /// <summary>
    /// Despite the names, this pair holds the clock's minute of the hour (0–59), not a remaining
    /// time. UpdateBuff decrements timed buffs whenever the minute changes.
    /// </summary>
    int oldRemaindTime;// 上次更新时间
    int newRemaindTime;// 新的更新时间
    bool isOpenTime;// 是否开启时间倒数
    /// <summary>
    /// GPS Object
    /// </summary>
    public GameObject gpsObject;    // GPS 对象
    /// <summary>
    /// Backing fields for the EditGps and UseGps properties. Writing them through the properties
    /// keeps gpsObject shown, hidden or created to match.
    /// </summary>
    bool editGps;    // 编辑GPS
    bool useGps;    // 启用GPS导航
    bool isRecordVoice;// 是否开启录音

    /// <summary>
    /// 新手引导进度对应的Npc
    /// </summary>
    public int NpcId
    {
        get { return npcId; }
    }

    /// <summary>
    /// 新手引导帮助菜单ID
    /// </summary>
    public int HelpId
    {
        get { return helpId; }
    }

    /// <summary>
    /// Runs the setup that every other method relies on. The instance is published before anything
    /// else, so code called during setup can already reach GetInstance.
    /// </summary>
    public override void Init()
    {
        // 保存实例
        instance = this;
        isFly = true;
        Debug.Log("MyWorldLayer instance = this");
        // 查找组件

        roleBtn = transform.Find("MyRole/PortraitBg").GetComponent<Button>();

        petBtn = transform.Find("MyPet/PortraitBg").GetComponent<Button>();

        okBtn = transform.Find("OkBtn").GetComponent<Button>();

        rankBtn = transform.Find("RankBtn").GetComponent<Button>();

        scheduleBtn = transform.Find("ScheduleBtn").GetComponent<Button>();

        soulBtn = transform.Find("BtnGroup2/SoulBtn").GetComponent<Button>();
        
        WarSpiritBtn = transform.Find("BtnGroup2/WarSpiritBtn").GetComponent<Button>();

        lingmaiBtn = transform.Find("BtnGroup2/LingmaiBtn").GetComponent<Button>();

        packBtn = transform.Find("BtnGroup/PackBtn").GetComponent<Button>();

        equipBtn = transform.Find("BtnGroup/EquipBtn").GetComponent<Button>();

        partnerBtn = transform.Find("BtnGroup/PartnerBtn").GetComponent<Button>();

        kidBtn = transform.Find("BtnGroup/KidBtn").GetComponent<Button>();

        teamBtn = transform.Find("BtnGroup/TeamBtn").GetComponent<Button>();

        gangBtn = transform.Find("BtnGroup/GangBtn").GetComponent<Button>();

        taskBtn = transform.Find("BtnGroup/TaskBtn").GetComponent<Button>();

        horseBtn = transform.Find("BtnGroup/HorseBtn").GetComponent<Button>();

        skillBtn = transform.Find("BtnGroup/SkillBtn").GetComponent<Button>();

        friendBtn = transform.Find("BtnGroup/FriendBtn").GetComponent<Button>();

        settingBtn = transform.Find("BtnGroup/SettingBtn").GetComponent<Button>();

        fuliBtn = transform.Find("FuliBtn").GetComponent<Button>();

        chatBtn = transform.Find("ChatBtn").GetComponent<Button>();

        flyBtn = transform.Find("ShimenBtn").GetComponent<Button>();

        shopBtn = transform.Find("ShopBtn").GetComponent<Button>();

        mailBtn = transform.Find("MailBtn").GetComponent<Button>();


        showLineBtn = transform.Find("MapLineBg").GetComponent<Button>();
        showNavBtn = transform.Find("MapNameBg").GetComponent<Button>();

        posText = transform.Find("MapNameBg/Pos").GetComponent<Text>();
        curmapname = transform.Find("MapNameBg/MapName").GetComponent<Text>();

        mapLineListUIWarpContent = transform.Find("MapLineList/Viewport").GetComponent<UIWarpContent>();

        npcNavListUIWarpContent = transform.Find("RoleList/NpcNavList/Viewport").GetComponent<UIWarpContent>();

        playerListUIWarpContent = transform.Find("RoleList/PlayerList/Viewport").GetComponent<UIWarpContent>();
        playerBuffUIWarpContent = transform.Find("PlayerBuffList/Viewport").GetComponent<UIWarpContent>();
        

        // 主角
        myRole = RoleController.GetInstance.transform;

        // 绑定监听
        okBtn.onClick.AddListener(OnDialogBtn);

        gangBtn.onClick.AddListener(OnFaction);

        // Welfare and partner are bound straight to static request methods. Task and schedule
        // likewise send requests rather than opening a scene. Most other buttons call LoadScene
        // with the scene name.
        fuliBtn.onClick.AddListener(RechargeEnc.GetActivityInfo);

        horseBtn.onClick.AddListener(() => 
        {
            GameEnvironment.GetInstance.LoadScene("HorseRiding", false);
        });

        roleBtn.onClick.AddListener(() => {
            GameEnvironment.GetInstance.LoadScene("Role", false);
        });

        petBtn.onClick.AddListener(() => {
            GameEnvironment.GetInstance.LoadScene("Pet", false);
        });

        packBtn.onClick.AddListener(() => {
            GameEnvironment.GetInstance.LoadScene("Bag", false);
        });

        equipBtn.onClick.AddListener(() => {
            GameEnvironment.GetInstance.LoadScene("Equipment", false);
        });

        partnerBtn.onClick.AddListener(PattnerEnc.ReqGetList);

        kidBtn.onClick.AddListener(OnKidBtn);

        teamBtn.onClick.AddListener(() => {
            GameEnvironment.GetInstance.LoadScene("Team", false);
        });

        taskBtn.onClick.AddListener(() =>
        {
            JYTaskItemEnc.GetTaskItemList();
        });

        skillBtn.onClick.AddListener(() => {
            GameEnvironment.GetInstance.LoadScene("Skill", false);
        });

        friendBtn.onClick.AddListener(() => {
            GameEnvironment.GetInstance.LoadScene("FriendJy", false);
        });

        settingBtn.onClick.AddListener(() =>
        {
            GameEnvironment.GetInstance.LoadScene("Setting", false);
        });

        // The cross-server flag is read on every click, so the same button works or refuses
        // depending on the state at that moment.
        rankBtn.onClick.AddListener(() =>
        {
            // 跨服状态下此功能不可用
            if (Global.GetInstance.Fairyland.IsCrossServer)
            {
                Msg(104);
                return;
            }

            GameEnvironment.GetInstance.LoadScene("Rank", false);
        });

        chatBtn.onClick.AddListener(() =>
        {
            // The chat layer is looked up under this layer's parent on each click. It relies on
            // the ChatJy scene loaded at the end of Init having been placed there.
            transform.parent.Find("ChatJy").GetComponent<ChatJyLayer>().ShowChatLayer();
        });

        flyBtn.onClick.AddListener(OnflyBtn);

        shopBtn.onClick.AddListener(()=>
        {
            GameEnvironment.GetInstance.LoadScene("ShopJy1",false);
        });

        mailBtn.onClick.AddListener(() =>
        {
            GameEnvironment.GetInstance.LoadScene("Mail",false);
        });

        scheduleBtn.onClick.AddListener(() =>
        {
            JYTaskItemEnc.GetScheduleList();
        });

        soulBtn.onClick.AddListener(OnSoulBtn);

        WarSpiritBtn.onClick.AddListener(OnWarSpiritBtn);

        lingmaiBtn.onClick.AddListener(OnLingmaiBtn);

        showLineBtn.onClick.AddListener(() => {
            // Flips the line list's visibility on each click. activeInHierarchy is read, so a list
            // whose parent is inactive counts as hidden.
            transform.Find("MapLineList").gameObject.SetActive(!transform.Find("MapLineList").gameObject.activeInHierarchy);
        });
        //动态UI响应
        transform.Find("MapLineBg").GetComponent<EXUI>().onPointerEnter.AddListener(() =>
        {
            PlatformAdaptManage.GetInstance.PlayTextSound( transform.Find("MapLineBg/MapLine").GetComponent<Text>().text, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
        });
        showNavBtn.onClick.AddListener(() => {
            transform.Find("RoleList").gameObject.SetActive(!transform.Find("RoleList").gameObject.activeInHierarchy);
        });
        //动态UI响应
        transform.Find("MapNameBg").GetComponent<EXUI>().onPointerEnter.AddListener(() =>
        {
            PlatformAdaptManage.GetInstance.PlayTextSound(transform.Find("MapNameBg/MapName").GetComponent<Text>().text, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
        });

        // 地图线路选择列表
        mapLineListUIWarpContent.onInitializeItem = OnInitMapLineItem;
        mapLineListUIWarpContent.Init(0, 0);
        mapLineList = new List<byte>();

        // NPC导航列表初始化
        npcNavListUIWarpContent.onInitializeItem = OnInitNpcNavItem;
        npcNavListUIWarpContent.Init(0, 0);

        npcList = new List<NpcTrigger>();

        playerListUIWarpContent.onInitializeItem = OnInitPlayerItem;
        playerListUIWarpContent.Init(0, 0);
        playerList = new List<PlayerItem>();

        playerBuffUIWarpContent.onInitializeItem = OnInitPlayerBuffItem;
        // Scrolling is switched off for the buff list only.
        playerBuffUIWarpContent.isStopScroll = true;
        playerBuffUIWarpContent.Init(0, 0);
        playerBuffList = new List<Buff>();

        // 更新角色信息
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyRole", Global.GetInstance.Fairyland.MyRole.ToString(),
            (obj) => {
                transform.Find("MyRole/PortraitBg/Portrait").GetComponent<Image>().sprite = obj as Sprite;
            });
        UpdateRoleInfo();


        // 打开聊天模块层
        GameEnvironment.GetInstance.LoadScene("ChatJy",false,false,
            (GameObject a) => { 
                GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy").Initi(); 
                });
        // 小地图初始化
        UICircle mipImg = transform.Find("MipMapBg/MipMap").GetComponent<UICircle>();
        // The texture is sized from the UICircle's sizeDelta, truncated to whole pixels, with a
        // 16-bit depth buffer. The camera under the role draws into it, so UpdateRoleModel has to
        // redo the camera link if the role object is replaced.
        mipMap = new RenderTexture(
            (int)mipImg.GetComponent<RectTransform>().sizeDelta.x,
            (int)mipImg.GetComponent<RectTransform>().sizeDelta.y,
            16);
        mipImg.texture = mipMap;
        myRole.Find("MipCamera").GetComponent<Camera>().targetTexture = mipMap;
        mipMapDir = transform.Find("MipMapDir");
        // Map ids above 11 are refused except 101. For example, 11 opens the minimap, 12 shows the
        // message and 101 opens it. The M key in KeyBoardEvent uses the same rule.
        transform.Find("MipMapBg").GetComponent<Button>().onClick.AddListener(()=>
        {
            // 在地图ID大于11的地图打开小地图提示
            if (Global.GetInstance.Fairyland.CurMapId > 11&&Global.GetInstance.Fairyland.CurMapId!=101)
            {
                GameBase.Msg("当前地图不支持小地图", "The current map does not support mini-map");

                return;
            }
            GameEnvironment.GetInstance.LoadScene("MipMap", false);
        });
        //动态UI响应
        transform.Find("MipMapBg").GetComponent<EXUI>().onPointerEnter.AddListener(() =>
        {
            // Speaks the current region name followed by the role's x and z, each cast to int.
            PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1} ， {2}", RoleController.GetInstance.curRegion, (int)RoleController.GetInstance.transform.position.x, (int)RoleController.GetInstance.transform.position.z), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
        });
    }
    /// <summary>
    /// 角色模型更新
    /// </summary>
    public void UpdateRoleModel()
    {
        myRole = RoleController.GetInstance.transform;
        myRole.Find("MipCamera").GetComponent<Camera>().targetTexture = mipMap;
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyRole", Global.GetInstance.Fairyland.MyRole.ToString(),
              (obj) => {
                  transform.Find("MyRole/PortraitBg/Portrait").GetComponent<Image>().sprite = obj as Sprite;
              });
    }
    /// <summary>
    /// 设置新手引导的Npcid
    /// </summary>
    public void SetGuideNpcId()
    {
        process = GuideProcess.task;
        if (npcId == 1301)
        {
            npcId = 1302;

        }
        else if (NpcId == 1302)
        {
            npcId = 608;

        }
        else if (NpcId == 608)
        {
            npcId = 1303;

        }
    }
    /// <summary>
    /// 确认进行游戏指引的响应
    /// </summary>
    public void OverGuide()
    {
        IsGuide = false;
        process = GuideProcess.nav;
        PlatformAdaptManage.GetInstance.PlayTextSound("少侠干得漂亮，请进行下一步操作。", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
        AddComponentTts();
        Invoke("PlaySoundText", 3);
    }
    /// <summary>
    /// 自动报Npc寻路
    /// </summary>
    /// <returns></returns>
    public bool OverGuide2()
    {
        process = GuideProcess.nav;
        if (NpcId == 1303)
        {
            process = GuideProcess.help;
            GameBase.Msg(743, false);
            AudioManager.PlayAudio("Voice/Wine/wanchengxinshouyindao", false, null, 0, (bl) =>
            {
                PlatformAdaptManage.GetInstance.PlayTextSound("请将焦点切换到设置按钮，再按上光标确定", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            });
            return false;
        }
        return true;
    }
    void PlaySoundText()
    {
        PlatformAdaptManage.GetInstance.PlayTextSound("请把焦点左右切换到到导航列表，按上光标进入导航列表，然后把焦点左右切换到精灵小双，再按上光标进行自动寻路", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
    }
    public bool Isfrist {
        get { return isfrist; }
        set { isfrist = value; }
    }
    public GuideProcess Process
    {
        get { return process; }
        set { process = value; }
    }
    /// <summary>
    /// 进入页面执行引导事件
    /// </summary>
    public void StartGuide()
    {
        if (!isload||!GamePrefs.GestureEnable)
            return;
        //第一次创建角色
        if (Global.GetInstance.Fairyland.RoleLv == 1 && Global.GetInstance.Fairyland.CurExp == 0 && Global.GetInstance.Fairyland.CurMapId == 6)
        {

            PlatformAdaptManage.GetInstance.PlayTextSound("欢迎您来到凌云仙旅，如果要进行新手指引请向右切换焦点到确定按钮，按上光标进入，否则按下光标退出。请注意新手请不要在此退出。", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            // The confirm callback sets IsGuide, which blocks KeyBoardEvent, removes every
            // Screen_PartI element so the guide starts with an empty spoken menu, and hides click
            // input. If the player declines, nothing changes.
            GameBase.CreateMakeSure("欢迎你来到凌云仙旅，是否需要进行新手指引", () =>
            {
                IsGuide = true;
                DelAllElement(ScreenArea.Screen_PartI);
                GameEnvironment.GetInstance.HideClick();
            });
        }
        //第二次进入
        else if (Global.GetInstance.Fairyland.RoleLv == 2 && Global.GetInstance.Fairyland.CurExp == 0 && Global.GetInstance.Fairyland.CurMapId == 6)
        {
            GameBase.CreateMakeSure("是否继续进行新手引导？",
                () =>
                {
                    GameEnvironment.GetInstance.HideClick();
                    PlatformAdaptManage.GetInstance.PlayTextSound("请将焦点左右切换至导航列表选择陆奇峰进行自动寻路", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                    // Resuming at level 2 or 3 skips SetGuideNpcId and goes straight to
                    // navigation, with the target NPC set for that stage.
                    npcId = 1302;
                    process = GuideProcess.nav;
                });
        }
        //第三次进入
        else if (Global.GetInstance.Fairyland.RoleLv == 3 && Global.GetInstance.Fairyland.CurExp == 0 && Global.GetInstance.Fairyland.CurMapId == 6)
        {
            GameBase.CreateMakeSure("是否继续进行新手引导？",
              () =>
              {
                  GameEnvironment.GetInstance.HideClick();
                  PlatformAdaptManage.GetInstance.PlayTextSound("请将焦点左右切换至导航列表选择药商进行自动寻路", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                  npcId = 608;
                  process = GuideProcess.nav;
              });
        }
        isload = false;
    }

    /// <summary>
    /// Clears the static reference so GetInstance stops returning a destroyed layer. The beacon
    /// object survives scene loads through DontDestroyOnLoad, so UseGps = false is needed to hide
    /// it and also clears edit mode.
    /// </summary>
    void OnDestroy()
    {
        Debug.Log("----MyWorldLayer Destory------");
        instance = null;
        UseGps = false;
    }

    #region 调试
    void CancelClick()
    {
    }

    public void TestBattle()
    {
        BattleEnc.BattleStart();
    }

    public void TestSuperSpeed()
    {
        // Sets the role's MoveSpeed to a fixed 12.
        RoleController.GetInstance.MoveSpeed = 12;
    }

    public void TestClip(bool isOn)
    {
        // Turning clipping on disables the role's NavMeshAgent; turning it off enables the agent
        // again.
        RoleController.GetInstance.GetComponent<NavMeshAgent>().enabled = !isOn;
    }

    public void TestAutoMove(bool isOn)
    {
        // Starts and stops the coroutine by its string name. StopCoroutine with a string only
        // stops coroutines started the same way, which is why both calls use the name.
        if (isOn)
            StartCoroutine("RandomMove");
        else
        {
            StopCoroutine("RandomMove");
            RoleController.GetInstance.StopAutomove();
        }
    }

    /// <summary>
    /// Runs every frame for as long as it is active, and treats MoveSpeed 0 as idle. Offsets come
    /// from the int overload of Random.Range, whose upper bound is exclusive, so each axis moves by
    /// -50 to 49 units from the current position.
    /// </summary>
    IEnumerator RandomMove()
    {
        RoleController ins = RoleController.GetInstance;

        while (true)
        {
            if (ins.MoveSpeed == 0)
            {
                Vector3 pos = ins.transform.position + new Vector3(
                    UnityEngine.Random.Range(-50, 50), 0, UnityEngine.Random.Range(-50, 50));
                RoleController.GetInstance.StartAutomove(pos);
            }
            yield return null;
        }
    }
    #endregion

    /// <summary>
    /// 帮派
    /// </summary>
    void OnFaction()
    {
        // 没有参加帮派时弹出提示对话框
        if (Global.GetInstance.Fairyland.factionName == null)
        {
            CreateDialog((DialogLayer obj) =>
            {
                obj.SetContent("帮派管理员", "你还没有加入帮派，你可以选择加入一个现有的帮派或自己创建一个帮派。",true,null, "Gang administrator", "You haven't joined a gang yet. You can choose to join an existing one or create your own.");
                obj.AddOption("加入帮派", () =>
                {
                    GameEnvironment.GetInstance.LoadScene("GangJoin", false);
                },"Join a gang");
                obj.AddOption("创建帮派", OnCreateFaction, "Create a gang");
            });
            return;
        }
        // 已经有帮派了直接显示帮派
        GameEnvironment.GetInstance.LoadScene("GangJy", false);
    }

    /// <summary>
    /// 创建帮派
    /// </summary>
    void OnCreateFaction()
    {
        // The tip and the TTS label follow UseEnglish, and the input allows at most 5 characters.
        // The gang name is read from the input when the user confirms, so it reflects the final
        // text. The 888 cost appears in the tip only and is not checked here.
        CreateInputSure((InputSureLayer obj) =>
        {
            obj.Tip = UseEnglish ? "Creating a gang requires <color=yellow>888</color> immortal stones. Please enter the name of the gang to confirm creation:" : "创建帮派需要<color=yellow>888</color>仙石，请输入帮派名称确定创建：";
            obj.Input.characterLimit = 5;
            obj.Input.contentType = InputField.ContentType.Standard;
            obj.inputTtsName = UseEnglish ? "Gang name": "帮派名称";
            obj.OnSure = delegate ()
            {
                Global.GetInstance.Fairyland.UseItemPasswordSure("你确定要创建帮派" + obj.input.text + "吗？",
                     delegate (string text)
                     {
                         GangEnc.GetCreateGang(obj.Input.text);
                     },false, "Are you sure you want to create a gang named "+ obj.input.text +"?");
            };
        }, false, true);
    }

    // 子女
    void OnKidBtn()
    {
        // Without a fighting kid it shows message 432; otherwise it requests that kid's details by
        // uuid.
        HomeKid kid = Global.GetInstance.Fairyland.fightingKid;
        if (kid == null)
        {
            GameBase.Msg(432);
            return;
        }

        KidEnc.OnGetKidInfo(kid.uuid);
    }

    /// <summary>
    /// 更新角色属性
    /// </summary>
    public void UpdateRoleInfo()
    {
        var role = Global.GetInstance.Fairyland;
        // 更新等级
        transform.Find("MyRole/Level").GetComponent<Text>().text = role.RoleLv.ToString();
        // 更新血
        if (role.MaxHp > 0)
            transform.Find("MyRole/HpSlider").GetComponent<Slider>().value = (float)role.CurHp / role.MaxHp;
        // 更新蓝
        if (role.MaxMp > 0)
            transform.Find("MyRole/MpSlider").GetComponent<Slider>().value = (float)role.CurMp / role.MaxMp;
        // 更新经验
        transform.Find("MyRole/ExpSlider").GetComponent<Slider>().value = (float)role.CurExp / GamelvData.GetInstance.GetUpgradeExp(role.RoleLv);
    }

    /// <summary>
    /// 更新宠物属性
    /// </summary>
    public void UpdatePetInfo()
    {
        var petInfo = Global.GetInstance.Fairyland.FindBattlePet();
        if (petInfo == null)
        {
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyPet", "0", 
                (obj) => {
                    transform.Find("MyPet/PortraitBg/Portrait").GetComponent<Image>().sprite = obj as Sprite;
                });
            transform.Find("MyPet/Level").GetComponent<Text>().text = "";
            transform.Find("MyPet/HpSlider").GetComponent<Slider>().value = 0;
            transform.Find("MyPet/MpSlider").GetComponent<Slider>().value = 0;
            return;
        }

        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyPet", PetData.GetInstance.GetIcon(petInfo.id).ToString(),
            (obj) => {
                transform.Find("MyPet/PortraitBg/Portrait").GetComponent<Image>().sprite = obj as Sprite;
            });
        transform.Find("MyPet/Level").GetComponent<Text>().text = petInfo.level.ToString();
        // With a pet present, both bars get the fixed value 100 rather than a ratio, so how they
        // look depends on each Slider's range.
        transform.Find("MyPet/HpSlider").GetComponent<Slider>().value = 100;
        transform.Find("MyPet/MpSlider").GetComponent<Slider>().value = 100;
    }

    /// <summary>
    /// 神秘按钮
    /// </summary>
    public void OnflyBtn()
    {
        GameEnvironment.GetInstance.LoadScene("Fly", false);
    }

    /// <summary>
    /// 回家按钮
    /// </summary>
    /// <param name="forceHome">强制回家，不检查跟随状态，地图ID</param>
    public void OnHomeBtn(bool forceHome = false)
    {
        if (Global.GetInstance.Fairyland.IsFollowTeam)
        {
            GameBase.Msg("请先暂离或离开队伍", "Please temporarily leave or exit the team");
            return;
        }
        if (Global.GetInstance.Fairyland.CurMapId != 255 || forceHome)
        {
            if (Global.GetInstance.Fairyland.CurMapId > 10 && !forceHome&&Global.GetInstance.Fairyland.CurMapId!=101)
            {
                GameBase.Msg(437);
                return;
            }

            // bangpaiLayer is cast with `as`, so any other type counts as not being in FuDi. When
            // the role is in FuDi, the exit request is sent before the trip home.
            BangPai bp = Global.GetInstance.Fairyland.bangpaiLayer as BangPai;
            if (bp != null && bp.IsInFuDi)
            {
                GangEnc.GetExitFuDiExp();
            }

            // Stops auto-movement and clears the traced NPC, so no earlier automove or NPC trace
            // is still active when the trip home starts.
            RoleController.GetInstance.StopAutomove();
            Global.GetInstance.Fairyland.TraceNpcData = null;

            // Passing the player's own RoleId with (50,50) makes this a trip to the player's own
            // home. The line-switch TTS element is then removed along with the hidden MapLineBg.
            FriendJyEnc.GoFriendHome(Global.GetInstance.Fairyland.RoleId, 50, 50, false);
            DeleteFenXianTts();
        }
        else
        {
            // 其他的地图创建角色进入创建角色的默认地图
            MapEnc.EnterWorldMap(6, 300, 300);
        }
    }

    /// <summary>
    /// 对话按钮
    /// </summary>
    public void OnDialogBtn()
    {
        // 没有NPC交互按钮时不可用
        if (!okBtn.interactable)
            return;

        if (Global.GetInstance.Fairyland.IsFollowTeam)
            return;

        List<NpcTrigger> listNpcList = new List<NpcTrigger>();
        // Goes through every NPC transform known globally. Null entries and objects without an
        // NpcTrigger are skipped; an NPC counts only when the role is inside its range and it has
        // a click handler.
        foreach (Transform npcItem in Global.GetInstance.Fairyland.npcList.Values)
        {
            if (npcItem == null)
                continue;
            NpcTrigger npc = npcItem.GetComponent<NpcTrigger>();
            if (npc != null && npc.isRoleIn && npc.onClick != null)
            {
                listNpcList.Add(npc);
            }
        }

        int count = listNpcList.Count;
        if (count > 1)
        {
            // With two or more candidates, it lists each one's name bound to that NPC's own
            // onClick, plus a cancel option whose handler is null. With exactly one it interacts
            // at once, and with none it does nothing.
            GameBase.CreateDialog(obj =>
            {
                obj.SetContent("", "请选择对话目标。",true, null, null, "Please select the conversation target");
                foreach (NpcTrigger n in listNpcList)
                {
                    if (n != null)
                    {
                        obj.AddOption(n.npcName, n.onClick.Invoke);
                    }
                }
                obj.AddOption("再做准备", null, "Cancel the conversation");
            }, false);       
        }
        else if (count == 1 && listNpcList[0] != null)
        {
            listNpcList[0].onClick.Invoke();
        }
    }

    /// <summary>
    /// 对话按钮
    /// </summary>
    public void OnDialogBtnFromServerNav()
    {
        // 没有NPC交互按钮时不可用
        if (!okBtn.interactable)
            return;

        if (Global.GetInstance.Fairyland.IsFollowTeam)
            return;

        List<NpcTrigger> listNpcList = new List<NpcTrigger>();
        foreach (Transform npcItem in Global.GetInstance.Fairyland.npcList.Values)
        {
            if (npcItem == null)
                continue;
            NpcTrigger npc = npcItem.GetComponent<NpcTrigger>();
            if (npc != null && npc.isRoleIn && npc.isNav && npc.onClick != null)
            {
                listNpcList.Add(npc);
            }
        }

        int count = listNpcList.Count;
        if (count > 1)
        {
            foreach (NpcTrigger n in listNpcList)
            {
                // The ranges are inclusive: 1223 to 1226, 1233, and 2501 to 2642. If every
                // candidate falls in them, the loop ends without triggering anything.
                if (n.dataId >= 1223 && n.dataId <= 1226 || n.dataId == 1233 || (n.dataId >= 2501 && n.dataId <= 2642))//七日寻路（日常任务npc7件套），和装扮寻路
                {
                    continue;
                }
                else
                {
                    n.onClick.Invoke();
                    return;
                }
            }
        }
        else if (count == 1 && listNpcList[0] != null)
        {
            listNpcList[0].onClick.Invoke();
        }
    }

    /// <summary>
    /// 退出
    /// </summary>
    public void OnQuit()
    {
        // The order matters: the role is destroyed and global state cleared before the network is
        // dropped and the input hook released. Login loads last, so no gameplay object outlives
        // the session.
        RoleController.Destroy();
        Global.GetInstance.Clear();

        Global.GetInstance.DisconnectFairylandNet();

        WindowPlatformAdaptManage.Win32Help.ForcedUnhook();
        GameEnvironment.GetInstance.LoadScene("Login", false, true);
    }

    /// <summary>
    /// 命魂
    /// </summary>
    public void OnSoulBtn()
    {
        // Does nothing while the Soul layer is already open. UpLv 0 means no ascension data yet,
        // so the data is requested first; otherwise the layer opens at once.
        if (GameEnvironment.GetInstance.GetSceneLayerController<SoulLayer>("Soul") == null)
        {
            var info = Global.GetInstance.Fairyland;
            // 飞升数据为空，发送请求
            if (info.UpLv == 0)
            {
                // The flag is cleared before the request, so only the new response can set it and
                // let the waiting loop below go on.
                info.isTipSoul = false;

                // 发送数据请求
                SoulEnc.GetFlyUpInfo();
                // 延时进入命魂界面
                GameEnvironment.GetInstance.AddFuncLoop(() =>
                {
                    if (info.isTipSoul)
                    {
                        // 飞升等级为0表示未飞升不可提前进入命魂界面
                        if (info.UpLv > 0)
                        {
                            GameEnvironment.GetInstance.LoadScene("Soul", false);
                        }
                        else
                        {
                            GameBase.Msg("70级后前往无瑕城武曲星君处可开启命魂", "After reaching level 70, you can proceed to the Wuqu Xingjun's location in Wuxia City to unlock the Life Soul.", true);
                        }

                        info.isTipSoul = false;

                        return true;
                    }

                    return false;
                }, 10);
            }
            // 飞升数据不为空，直接打开界面
            else
            {
                GameEnvironment.GetInstance.LoadScene("Soul", false);
            }
        }
    }
    /// <summary>
    /// 战灵
    /// </summary>
    public void OnWarSpiritBtn()
    {
        // Skips everything while the layer is already open. A role below level 55 is refused, so
        // level 54 gets the message and level 55 opens the layer.
        if (GameEnvironment.GetInstance.GetSceneLayerController<WarSpiritLayer>("WarSpiritLayer") == null)
        {
            if (Global.GetInstance.Fairyland.RoleLv<55)
            {
                GameBase.Msg("角色达到55级后开启战灵", "The Battle Spirit feature becomes available when the role reaches level 55.", true);
                return;
            }
            GameEnvironment.GetInstance.LoadScene("WarSpiritLayer", false);
        }
    }
    public void OnLingmaiBtn()
    {
        if (GameEnvironment.GetInstance.GetSceneLayerController<LingmaiLayer>("LingMai") == null)
        {
            // Same pattern with level 80 as the threshold: level 79 gets the message and level 80
            // opens LingMai.
            if (Global.GetInstance.Fairyland.RoleLv < 80)
            {
                GameBase.Msg("角色达到80级后开启灵脉", "The spirit meridian will be unlocked when the character reaches level 80.", true);
                return;
            }
            GameEnvironment.GetInstance.LoadScene("LingMai", false);
        }
    }

    /// <summary>
    /// 设定当前地图名
    /// </summary>
    public void SetMapName(string name)
    {
        curmapname.text = name;
    }
   
    /// <summary>
    /// 更改回家按钮相关状态
    /// </summary>
    public void ChangeHomeBtn(bool isHome)
    {
    }

    #region 可选线路列表界面
    void OnInitMapLineItem(GameObject go, int dataIndex)
    {
        byte lineId = mapLineList[dataIndex];
        go.GetComponent<Text>().text = string.Format("{0}线", lineId);
        go.GetComponent<Button>().onClick.RemoveAllListeners();
        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            MapEnc.ChangeMapLine(lineId);
        });
    }
    #endregion
    /// <summary>
    /// 刷新线路信息
    /// </summary>
    public void UpdateCurMapLine()
    {
        // Shows the line currently stored globally in the same "N线" format as the list items. The
        // spoken map-line element reads this label.
        transform.Find("MapLineBg/MapLine").GetComponent<Text>().text = string.Format("{0}线", Global.GetInstance.Fairyland.CurMapLine);
    }

    /// <summary>
    /// 更新线路列表显示
    /// </summary>
    public void UpdateMapLineList()
    {
        // Clears the pooled items and rebuilds with the current count, so the view matches
        // mapLineList after any change to it.
        mapLineListUIWarpContent.ClearAll();
        mapLineListUIWarpContent.Init(mapLineList.Count, 0);
        UpdateCurMapLine();
    }

    #region NPC列表界面
    /// <summary>
    /// 设置当前地图NPC列表
    /// </summary>
    /// <param name="npcList"></param>
    public void SetNpcNavList(List<NpcTrigger> npcList)
    {
        // The parameter hides the field of the same name; `this.npcList` is the field. The entries
        // are copied one by one, so later changes to the caller's list do not reach the view. The
        // loop counter is a ushort.
        this.npcList.Clear();
        for (ushort i = 0; i < npcList.Count; i++)
        {
            this.npcList.Add(npcList[i]);
        }

        npcNavListUIWarpContent.ClearAll();
        npcNavListUIWarpContent.Init(npcList.Count, 0);
    }
    /// <summary>
    /// 清空NPC列表界面
    /// </summary>
    public void CleanNpcList()
    {
        // Resets the spoken focus position of the NPC menu element and scrolls the view back to
        // the first item before clearing. This keeps the focus from pointing past a list that is
        // about to be empty.
        SetCurrentSound(npcListMenuId, 0, ScreenArea.Screen_PartI);

        npcNavListUIWarpContent.setScrollItem(0, GesturesDirection.GD_RIGHT);
        npcList.Clear();
        npcNavListUIWarpContent.ClearAll();
    }
    /// <summary>
    /// 增加一条NPC列表内容
    /// </summary>
    public void AddNpcNav(NpcTrigger npc,bool isFirst = false)
    {
        // The index given to AddItem is where the NPC went in npcList: 0 for a front insert,
        // otherwise the last index. This keeps the view aligned with the list.
        if (isFirst)
        {
            npcList.Insert(0, npc);
            npcNavListUIWarpContent.AddItem(0);
            return;
        }
        npcList.Add(npc);
        npcNavListUIWarpContent.AddItem(npcList.Count - 1);
    }
    /// <summary>
    /// 移除NPC导航
    /// </summary>
    public void RemoveNpcNav(NpcTrigger npc)
    {
        // Uses reference equality. An NPC not in the list is ignored; otherwise the same index is
        // removed from both the list and the view.
        if (!npcList.Contains(npc))
            return;
        int index = npcList.IndexOf(npc);
        npcList.RemoveAt(index);
        npcNavListUIWarpContent.DelItem(index);
    }
    void OnInitNpcNavItem(GameObject go, int dataIndex)
    {
        var npc = npcList[dataIndex];
        go.GetComponent<Text>().text = npc.npcName;
        go.GetComponent<Button>().onClick.RemoveAllListeners();
        // The NPC is captured when the item is bound. A click inside range stops auto-movement and
        // interacts at once. Otherwise the role walks to the NPC, and on arrival isRoleIn and
        // onClick are checked again, since either may have changed on the way.
        go.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // 如果已经进入Npc响应范围则直接触发交互事件
            if (npc.isRoleIn)
            {
                RoleController.GetInstance.StopAutomove();
                // 检查交互委托是否为空，防止出现空指针异常
                if (npc.onClick != null)
                {
                    npc.onClick.Invoke();
                }
            }
            else
            {
                RoleController.GetInstance.StartAutomove(npc.transform.position, () =>
                {
                    if(npc.onClick!=null&&npc.isRoleIn)
                        npc.onClick.Invoke();
                });
            }
        });
    }
    #endregion

    #region 玩家列表界面
    /// <summary>
    /// 清空玩家列表界面
    /// </summary>
    public void CleanPlayerList()
    {
        // Same reset order as CleanNpcList, applied to the player menu element and its view.
        SetCurrentSound(playerListMenuId, 0, ScreenArea.Screen_PartI);

        playerListUIWarpContent.setScrollItem(0, GesturesDirection.GD_RIGHT);
        playerList.Clear();
        playerListUIWarpContent.ClearAll();
    }
    /// <summary>
    /// 增加玩家列表内容
    /// </summary>
    public void AddPlayer(int roleId, string roleName, OtherPlayer otherPlayer)
    {
        // Players are matched by roleId, so a repeated add never creates a second entry. A new id
        // is appended at the end of both the list and the view.
        PlayerItem findPlayer = playerList.Find((PlayerItem item) =>
        {
            return item.roleId == roleId;
        });
        if (findPlayer == null)
        {
            playerList.Add(new PlayerItem(roleId, roleName, otherPlayer));
            playerListUIWarpContent.AddItem(playerList.Count - 1);
        }
        else
        {
            // The entry is refreshed only when the name differs, and only then is its OtherPlayer
            // replaced. A call with the same name but a new OtherPlayer keeps the old reference.
            if (findPlayer.roleName != roleName)
            {
                int index = playerList.FindIndex((PlayerItem item) =>
                {
                    return item.roleId == roleId;
                });
                findPlayer.roleName = roleName;
                findPlayer.otherPlayer = otherPlayer;
                playerListUIWarpContent.UpdateItem(index);
            }
        }
    }
    /// <summary>
    /// 移除玩家列表内容
    /// </summary>
    public void RemovePlayer(int roleId)
    {
        // FindIndex returns -1 for an unknown roleId, so a player who is not listed is ignored.
        int index = playerList.FindIndex((PlayerItem item) =>
        {
            return item.roleId == roleId;
        });
        if (index >= 0)
        {
            playerList.RemoveAt(index);
            playerListUIWarpContent.DelItem(index);
        }
    }
    void OnInitPlayerItem(GameObject go, int dataIndex)
    {
        var player = playerList[dataIndex];
        go.GetComponent<Text>().text = player.roleName;
        go.GetComponent<Button>().onClick.RemoveAllListeners();
        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Clicking a player sends a request for that roleId's info and does nothing else here.
            ChatEnc.ReqRoleInfo(player.roleId);
        });
    }
    #endregion

    /// <summary>
    /// 设置NPC交互按钮显示状态
    /// </summary>
    public void SetOkBtn(bool isShow)
    {
        
        // The button's visibility and interactable flag always change together, and OnDialogBtn
        // reads the interactable flag as its gate. The prompt sound plays only when the button is
        // shown.
        okBtn.gameObject.SetActive(isShow);
        okBtn.interactable = isShow;
        if (isShow)
        {
            // 播放按钮出现声音提示玩家 
            AudioManager.PlayAudio("Sound/Game/duihua", false, null, 0, null);
        }
    }
    //保证对话框出来
    public void ActiveOkBtn()
    {
        // Shows and enables the button without the sound that SetOkBtn plays, and only when it is
        // not already interactable.
        if (!okBtn.interactable)
        {
            okBtn.gameObject.SetActive(true);
            okBtn.interactable = true;
        }
    }

    /// <summary>
    /// Called every frame by the base class. Position (123.7, 5, 45.2) shows "(123,45)"; the int
    /// cast truncates toward zero, so -0.6 shows as 0. The minimap arrow turns about z by the
    /// role's yaw.
    /// </summary>
    public override void UpdateAlways()
    {
        if (myRole != null)
        {
            posText.text = string.Format("({0},{1})", (int)myRole.position.x, (int)myRole.position.z);
            if (mipMapDir != null)
                mipMapDir.eulerAngles = new Vector3(0, 0, myRole.eulerAngles.y);
        }
    }
    #region 玩家增益状态列表
    /// <summary>
    /// 移除Buff
    /// </summary>
    /// <param name="id"></param>
    public void RemoveBuff(int id)
    {
        // Removes every buff with that id and rebuilds the view after each removal.
        for (int i = 0; i < playerBuffList.Count; i++)
        {
            if (playerBuffList[i].id == id)
            {
                playerBuffList.RemoveAt(i);
                UpdatePlayerBuffShow();
            }
        }
    }
    /// <summary>
    /// 间隔一分钟及时更新Buff剩余时间但是非食物buff，食物buff在减离场时和开始时进行剩余时间的减少记录
    /// </summary>
    public void UpdateBuff()
    {
        // Runs only while StartUpdateTime has switched the countdown on. A timed buff loses one
        // minute whenever the minute of the hour differs from the stored one. For example, with 59
        // stored and now 0, each timed buff drops by 1.
        if (isOpenTime)
        {
            newRemaindTime = DateTime.Now.Minute;
            if (newRemaindTime != oldRemaindTime)
            {
                oldRemaindTime = newRemaindTime; 
                for (int i = 0; i < playerBuffList.Count; i++)
                {
                    //食物buffid
                    if (playerBuffList[i].id != 100002&& playerBuffList[i].id != 100003)
                    {
                        playerBuffList[i].remaindTime--;
                        if (playerBuffList[i].remaindTime < 1)
                        {
                            playerBuffList.RemoveAt(i);
                            // Stepping back after RemoveAt keeps the element that slid into slot i
                            // from being skipped on the next pass.
                            i--;
                            UpdatePlayerBuffShow();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 获取角色食物buff
    /// </summary>
    public void UpdateFoodBuff()
    {
        //观战不需要
        if (Global.GetInstance.Fairyland.isLookBattle)
        {
            return;
        }
        //血气过低提醒
        if(Global.GetInstance.Fairyland.CurHp<10)
        {
            GameBase.Msg("您当前血气过低，可以前往无暇城找药商恢复血量！", "Your current HP is too low. You can head to the Wuxia City and find a medicine merchant to restore your HP!", true);
        }
        for (int i = 0; i < playerBuffList.Count; i++)
        {
            //食物buffid
            if (playerBuffList[i].id == 100002|| playerBuffList[i].id == 100003)
            {
                playerBuffList[i].remaindTime--;
                // For example, a count of 6 becomes 5 and is recorded for the warning. A count of
                // 1 becomes 0, is recorded, and the buff is then removed below.
                if (playerBuffList[i].remaindTime <= 5)
                {
                    if (playerBuffList[i].id == 100002)
                    {
                        if (!BuffId.ContainsKey(100002))
                        {
                            BuffId.Add(100002, playerBuffList[i].remaindTime);
                        }
                        else
                        {
                            BuffId[100002]= playerBuffList[i].remaindTime;
                        }
                    }
                    else if (playerBuffList[i].id == 100003)
                    {
                        if (!BuffId.ContainsKey(100003))
                        {
                            BuffId.Add(100003, playerBuffList[i].remaindTime);
                        }
                        else
                        {
                            BuffId[100003] = playerBuffList[i].remaindTime;

                        }
                    }
                }
                if (playerBuffList[i].remaindTime < 1)
                {
                    playerBuffList.RemoveAt(i);
                    i--;
                    UpdatePlayerBuffShow();
                }
            }
        }
        // With one low buff, its own message is shown, chosen by which key is present; with both,
        // a combined message gives both counts.
        if (BuffId.Count > 0)
        {
            if (BuffId.Count == 1)
            {
                if (BuffId.ContainsKey(100002))
                {
                    GameBase.Msg(string.Format("您当前剩余益气场次为{0}，请及时在背包药品分类下使用食物补充场次", BuffId[100002]), string.Format("You currently have {0} remaining Vitality Boost sessions. Please use food to replenish your sessions in a timely manner under the backpack's medicine category", BuffId[100002]), true);
                }
                else
                {
                    GameBase.Msg(string.Format("您当前剩余凝神场次为{0}，请及时在背包药品分类下使用食物补充场次", BuffId[100003]), string.Format("You currently have {0} remaining Focus Recovery sessions. Please use food to replenish your sessions in a timely manner under the backpack's medicine category", BuffId[100003]), true);
                }
            }
            else if (BuffId.Count == 2)
            {
                GameBase.Msg(string.Format("您当前剩余益气场次为{0}，凝神场次为{1}，请及时在背包药品分类下使用食物补充场次", BuffId[100002], BuffId[100003]), string.Format("Your current remaining Vitality Boost sessions are {0}, and Focus Recovery sessions are {1}. Please use food to replenish sessions in a timely manner under the Backpack Medicine category", BuffId[100002], BuffId[100003]), true);
            }
        }
        // Cleared after every call, so a warning appears only for counts that were low on this
        // call.
        BuffId.Clear();
    }
    /// <summary>
    /// 开始Buff时间更新
    /// </summary>
    void StartUpdateTime()
    {
        //当buff存在是开始倒数
        if (playerBuffList.Count > 0)
        {
           
            // The baseline minute is stored only when the countdown switches on. Adding more buffs
            // while it is running does not restart the current minute.
            if (!isOpenTime)
            {
                isOpenTime = true;
                oldRemaindTime = DateTime.Now.Minute;
            }
        }
        else
        {
            if (isOpenTime)
            {
                isOpenTime =false;
            }
        }
    }
    /// <summary>
    /// 更新玩家Buff列表
    /// </summary>
    public void UpdatePlayerBuffList(List<Buff> buffList)
    {
        // Replaces the whole list with the given buffs; the view and countdown are rebuilt once at
        // the end.
        playerBuffList.Clear();
        playerBuffList.AddRange(buffList);
        UpdatePlayerBuffShow();
    }
    /// <summary>
    /// 添加玩家Buff
    /// </summary>
    public void AddPlayerBuff(Buff buff)
    {
        //先查找是否存在婚姻buff
        if (buff.id > 0 && buff.id < 1000)
        {
            for (int i = 0; i < playerBuffList.Count; i++)
            {
                if (playerBuffList[i].id > 0 && playerBuffList[i].id < 1000)
                {
                    playerBuffList.RemoveAt(i);
                    break;
                }
            }
        }
        //查找是否有相同的Buff
        Buff findBuff = playerBuffList.Find((Buff item) =>
        {
            return item.id == buff.id;
        });
        if (findBuff != null)
        {
            findBuff.remaindTime = buff.remaindTime;
        }
        else
        {
            playerBuffList.Add(buff);
        }
        //刷新显示
        UpdatePlayerBuffShow();
    }
    /// <summary>
    /// 更新玩家Buff显示
    /// </summary>
    void UpdatePlayerBuffShow()
    {
        // Rebuilds the view from scratch with the current count, then starts or stops the minute
        // countdown depending on whether any buff is left.
        playerBuffUIWarpContent.ClearAll();
        playerBuffUIWarpContent.Init(playerBuffList.Count, 0);
        StartUpdateTime();
    }
    void OnInitPlayerBuffItem(GameObject go, int dataIndex)
    {
        var icon = go.transform.Find("Icon").GetComponent<Image>();

        var buff = playerBuffList[dataIndex];
        string url;
        // Ids 1–999 get their icon key by mapping through GuildBuffData to a BuffData effect name.
        // All other ids use the id itself as the key in Icon/JyBuff.
        if (buff.id > 0 && buff.id < 1000)
        {
            url = BuffData.GetInstance.GetEffect(GuildBuffData.GetInstance.GetBuffID((short)buff.id));
        }else
        {
            url = buff.id.ToString();
        }
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyBuff",url,
            (obj) => {
                icon.sprite = obj as Sprite;
            });

        // Pressing the item shows its description popup next to it.
        go.GetComponent<EXUI>().onPointerDown.AddListener(() =>
        {
            showBuffDec(go.GetComponent<EXUI>(), buff);
        });
    }
    /// <summary>
    /// Despite the default, `info` must be non-null, because its id is read at once. The name comes
    /// from one of three tables chosen by id range. The text is shown as a popup unless isTTs is
    /// set, and is always returned for speech.
    /// </summary>
    string showBuffDec(EXUI target = null,Buff info = null,bool isTTs = false)
    {
        StringBuilder sb = new StringBuilder();
        //祈福时buffid为1-999，世界buff为100001-999999
        if (info.id > 0 && info.id < 1000)
        {
            sb.AppendFormat(UseEnglish ? "Pray: {0}\n" : "祈福:{0}\n", GuildBuffData.GetInstance.GetDescribe((short)info.id));
        }
        else if (info.id > 100000 && info.id < 1000000)
        {
            sb.AppendFormat("{0}\n",WorldBuffData.GetInstance.GetName(info.id));
        }
        else
        {
            sb.AppendFormat("{0}\n", BuffData.GetInstance.GetName((short)info.id));

        }
        sb.Append(UseEnglish ? "Remaining time:" : "剩余时间:");
        //益气和凝神的传的是场次
        if (info.id == 100002 || info.id == 100003)
        {
            sb.AppendFormat(UseEnglish ? " {0} session" : "{0}场次", info.remaindTime);

        }
        //其他的Buff传的是分钟数
        else
        {
            // Minutes are normalized through TimeSpan and zero units are left out. For example,
            // 1500 becomes 1 day 1 hour ("1天1时"), 90 becomes "1时30分", and 0 adds nothing after the
            // label.
            TimeSpan ts = new TimeSpan(0, info.remaindTime, 0);
            //天
            if (ts.Days > 0)
            {
                sb.AppendFormat(UseEnglish ? " {0} days" : "{0}天", ts.Days);
            }
            //时
            if (ts.Hours > 0)
            {
                sb.AppendFormat(UseEnglish ? " {0} hours" : "{0}时",ts.Hours);
            }
            //分钟
            if (ts.Minutes > 0)
            {
                sb.AppendFormat(UseEnglish ? " {0} minutes" : "{0}分", ts.Minutes);
            }
        }
        // Only buffs in the world-buff range, 100001–999999, add a description line.
        if (info.id > 100000 && info.id < 1000000)
        {
            sb.AppendFormat("\n{0}", WorldBuffData.GetInstance.GetDec(info.id));
        }
        if (!isTTs)
        {
            GameBase.Detail(target, sb.ToString(), "none");
        }
        return sb.ToString();
    }
    #endregion
    #region 自动挖宝事件
    /// <summary>
    /// 自动寻找宝图位置事件。
    /// </summary>
    /// <param name="homeBagInfoItem"></param>
    public void GetTreasure(HomeBagInfoItem homeBagInfoItem = null)
    {
        // Movement and NPC tracing are stopped before any check, so even a call that returns early
        // leaves the role standing. A passed item becomes the current treasure item; with no
        // argument, the previous one is reused.
        RoleController.GetInstance.StopAutomove();
        Global.GetInstance.Fairyland.TraceNpcData = null;
        if (homeBagInfoItem != null)
            treasureBagInfoItem = homeBagInfoItem;
        //没有宝图背包对象，不执行
        if (treasureBagInfoItem == null)
            return;
        //正在战斗中，先不执行
        if (GameEnvironment.GetInstance.isInBattle)
            return;
        //在地图ID大于10的地图不执行
        if (Global.GetInstance.Fairyland.CurMapId > 10&& Global.GetInstance.Fairyland.CurMapId!=255)
        {
            GameBase.Msg("当前地图不支持挖宝", "The current map does not support treasure hunting");
            return;
        }
        bool isValid = false;

        
        //得到宝图当前坐标
        if (treasureDic.ContainsKey(treasureBagInfoItem.ItemID))
        {
            Vector3 pos = Vector3.zero;
            Vector3 newPos = GetRectPos(new Vector3(treasureDic[treasureBagInfoItem.ItemID].x, treasureDic[treasureBagInfoItem.ItemID].y, treasureDic[treasureBagInfoItem.ItemID].z));
            if (newPos != Vector3.zero && newPos.y > -1 && newPos.y < 1)
            {
                pos = newPos;
            }
            //使用计算得到位置
            if (pos == Vector3.zero)
            {
                isValid = true;
            }
        }
        //第一次获取该宝图所在地图则领取所在地图随机位置
        if (!treasureDic.ContainsKey(treasureBagInfoItem.ItemID) || isValid)
        {
            Vector3 temp = Vector3.zero;
            //此处为寻路设置的默认位置和宝图生成的默认位置保持一致
            var navAgent = RoleController.GetInstance.GetComponent<NavMeshAgent>();
            // Tries up to 100 random points inside the width and length MapData reports for map id
            // 6. The first point that snaps to the NavMesh with height between -1 and 1 is kept;
            // if none does, the role's own position is used and a warning logged.
            for (int p = 0; p < 100; p++)
            {
                int x = UnityEngine.Random.Range(0, MapData.GetInstance.GetMapWidth(6));
                int z = UnityEngine.Random.Range(0, MapData.GetInstance.GetMapLength(6));
                Vector3 pos = GetRectPos(new Vector3(x, 0, z));
                if (pos != Vector3.zero && pos.y > -1 && pos.y < 1)
                {
                    temp = pos;
                    break;
                }
            }
            if (temp == Vector3.zero)
            {
                temp = RoleController.GetInstance.transform.position;
                Debug.LogWarning("无法正常生成宝图位置");
            }
            if (treasureDic.ContainsKey(treasureBagInfoItem.ItemID))
            {
                treasureDic[treasureBagInfoItem.ItemID] = temp;
            }
            else
            {
                treasureDic.Add(treasureBagInfoItem.ItemID, temp);
            }

        }
        // 播放一个寻宝的声音
        AudioManager.PlayAudio("Sound/Game/wadi", false, null, 0, null);
        // 计算两点的距离判断是否挖出宝藏
        Vector3 newpos = treasureDic[treasureBagInfoItem.ItemID] - RoleController.GetInstance.transform.position;
        if (newpos.magnitude < 15)
        {
            //保存旧的宝图数据用于在背包内查询下一个宝图
            oldTreasureItem = treasureBagInfoItem;

            treasureDic.Remove(treasureBagInfoItem.ItemID);
            treasureBagInfoItem = null;

            // 使用宝图
            BagEnc.GetBatchUse(oldTreasureItem.ItemUUID, 1);
        }
        //拥有100007号Buff时直接使用宝图
        else if(playerBuffList.Find((Buff item) =>
        {
            return item.id == 100007;
        })!=null)
        {
            //保存旧的宝图数据用于在背包内查询下一个宝图
            oldTreasureItem = treasureBagInfoItem;

            treasureDic.Remove(treasureBagInfoItem.ItemID);
            treasureBagInfoItem = null;

            // 使用宝图
            BagEnc.GetBatchUse(oldTreasureItem.ItemUUID, 1);
        }
        else
        {
            // The trace target is the string "(map,x,z)", built from the item's treasure map id
            // and the spot's whole-number x and z. On arrival the callback uses the item, which
            // clears treasureBagInfoItem and removes the stored spot.
            RoleController.GetInstance.StartTraceNpc(string.Format("({0},{1},{2})", HomeItemData.GetInstance.GetTreasuresMap(treasureBagInfoItem.ItemID), (int)treasureDic[treasureBagInfoItem.ItemID].x, (int)treasureDic[treasureBagInfoItem.ItemID].z),
                ()=>
                {
                    GameBase.Msg("自动寻找宝藏地点结束", "End of automatic treasure location search");
                    //保存旧的宝图数据用于在背包内查询下一个宝图
                    oldTreasureItem = treasureBagInfoItem;

                    treasureDic.Remove(treasureBagInfoItem.ItemID);
                    treasureBagInfoItem = null;

                    // 使用宝图
                    BagEnc.GetBatchUse(oldTreasureItem.ItemUUID, 1);
                });
            GameBase.Msg(string.Format("宝藏就在<color=yellow>{0}、{1}</color>附近,自动寻找宝藏地点中……", (int)treasureDic[treasureBagInfoItem.ItemID].x, (int)treasureDic[treasureBagInfoItem.ItemID].z), string.Format("The treasure is nearby <color=yellow>{0}, {1}</color>. Automatically searching for the treasure location", (int)treasureDic[treasureBagInfoItem.ItemID].x, (int)treasureDic[treasureBagInfoItem.ItemID].z));
        }
    }
    /// <summary>
    /// 背包中查找同种宝图，找到后直接重新获取位置寻找，未找到怎返回刚刚使用的宝图
    /// </summary>
    public void SetNewTreasure()
    {
        // Does nothing unless a treasure item was just used. If the bag still holds that item id,
        // the same item is reused; otherwise the bag is searched.
        if (oldTreasureItem == null)
            return;
        //再次检测背包中是否含有宝图不会导致物品不足的问题
        if (Global.GetInstance.Fairyland.GetBagItemNum(oldTreasureItem.ItemID) > 0)
        {
            treasureBagInfoItem = oldTreasureItem;
        }
        else
        {
            oldTreasureItem = null;
            //保存找到的宝图数据
            List<HomeBagInfoItem> homeBagItemList = Global.GetInstance.Fairyland.CloneBagItem();
            // Scans a cloned bag for items of type 19. The first whose treasure map equals the
            // current map wins and stops the loop. Failing that, the first type-19 item found is
            // used, and a later match on the current map still replaces it.
            for (int i = 0; i < homeBagItemList.Count; i++)
            {
                HomeBagInfoItem temp = homeBagItemList[i];
            //物品类型19是挖宝功能的宝图物品
                if (HomeItemData.GetInstance.GetItemType(temp.ItemID) == 19)
                {
                    //找到匹配的宝图退出循环
                    if (HomeItemData.GetInstance.GetTreasuresMap(temp.ItemID) == Global.GetInstance.Fairyland.CurMapId)
                    {
                        treasureBagInfoItem = temp;
                        break;
                    }
                    //找不到匹配的宝图先保存一个宝图数据以后备用
                    if (oldTreasureItem == null)
                        oldTreasureItem = temp;
                }
                //如果匹配失败则使用备用宝图
                if (treasureBagInfoItem == null)
                    treasureBagInfoItem = oldTreasureItem;
            }
        }
        // 清理保存的旧宝图数据
        oldTreasureItem = null;
        // 根据下一个宝图的地图ID决定生成宝藏的坐标
        GetTreasure();
    }
    #endregion
    /// <summary>
    /// Snaps a point to the nearest NavMesh position within 5 units, area mask 1. Vector3.zero is
    /// returned when nothing is found, so a real hit exactly at the origin cannot be told apart
    /// from a miss.
    /// </summary>
    public Vector3 GetRectPos(Vector3 pos)
    {
        Vector3 tempPos = Vector3.zero;
        NavMeshHit navMeshHit;
        if (NavMesh.SamplePosition(pos, out navMeshHit, 5, 1))
        {
            tempPos = navMeshHit.position;
        }
        return tempPos;
    }

    #region 新手引导
    /// <summary>
    /// 结束新手引导
    /// </summary>
    public void FinishGuide()
    {
        // Marks the guide finished, which JudgeTTs and the NPC callback let through unchecked, and
        // shows click input again.
        process = GuideProcess.finsh;
        GameEnvironment.GetInstance.ShowClick();
        PlatformAdaptManage.GetInstance.PlayTextSound("新手引导已结束，请把焦点左右切换到你要了解的内容，按上光标进入", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
    }
    /// <summary>
    /// 新手引导中判断当前焦点元素是否允许操作
    /// </summary>
    public bool JudgeTTs(ScreenElement elem)
    {
        if (Process == GuideProcess.nav)
        {
            if (elem.GetElmentID == npcListMenuId)
                return true;
            if (elem.parentNode == null || elem.parentNode.GetElmentID != npcListMenuId)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound("请将焦点移动到无暇城导航列表，再按上光标确定", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                return false;
            }
            return true;
        }
        if (Process == GuideProcess.help)
        {
            if (elem.GetElmentID == helpId)
                return true;
            if (elem.parentNode == null)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound("请将焦点移动到功能列表，再按上光标确定", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                return false;
            }
            if (elem.parentNode.GetElmentID != helpId)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound("请按下光标退出到主菜单", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                return false;
            }
            // The "设置" key must have been stored through AddTtsId, because a missing key makes the
            // dictionary indexer throw.
            if (elem.GetElmentID != ttsMenuiddic["设置"])
            {
                PlatformAdaptManage.GetInstance.PlayTextSound("请将焦点切换到设置按钮，再按上光标确定", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                return false;
            }
            PlatformAdaptManage.GetInstance.PlayTextSound("请把焦点左右切换到帮助按钮,按上光标确定", PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT, true);
            process = GuideProcess.help1;
            return true;
        }
        return true;
    }
    #endregion

    #region 地图线路分线相关事件
    /// <summary>
    /// 创建分线地图中TTS
    /// </summary>
    public void CreateFenXianTts()
    {
        // Shows the line panel and registers the spoken line list. DeleteFenXianTts checks that
        // panel's active state before removing the element.
        transform.Find("MapLineBg").gameObject.SetActive(true);

        fenxian = CreateMainDynamicElement("", "", (DGCallbackParams cb) =>
        {
            // The element reports an index into mapLineList. A sound request speaks "N线", or "Line
            // N" in English; a function request switches to that line.
            byte lineId = mapLineList[cb.Index];
            if (cb.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}线",lineId),"Line "+lineId.ToString());
            }
            else if (cb.Type == ActionCallBackUpdate.Update_cb_function)
            {   
                MapEnc.ChangeMapLine(mapLineList[cb.Index]);
            }
        },
            mapLineList,
            ScreenArea.Screen_PartI,
            GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    cb.SoundString = UseEnglish ? string.Format("{0}, click to switch the line", transform.Find("MapLineBg/MapLine").GetComponent<Text>().text): string.Format("{0}，点击切换分线", transform.Find("MapLineBg/MapLine").GetComponent<Text>().text);
                }
            }, null, mapLineListUIWarpContent,
            GesturesElementControl.GEC_NONE, "同地图玩家过多时会将玩家分到不同线路，不同线路的玩家即时在相同坐标也互相看不到", null);

    }
    public void DeleteFenXianTts()
    {
        // Acts only while the panel is active, so calling this with no line element registered
        // does nothing.
        if (transform.Find("MapLineBg").gameObject.activeSelf)
        {
            transform.Find("MapLineBg").gameObject.SetActive(false);
            DelElement(fenxian, ScreenArea.Screen_PartI);
        }
    }
    #endregion

    #region 功能性按钮
    /// <summary>
    /// Both gesture variants play the back sound and fire the return event of the first screen in
    /// screenList.
    /// </summary>
    public override void FingerDown(int nFingerClick,int nID)
    {
        AudioManager.PlayAudio("Sound/System/back", false, null, 0, null);
        screenList[0].TriggerReturnEvent();
    }
    public override void FingerDownII(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back", false, null, 0, null);
        screenList[0].TriggerReturnEvent();
    }
    /// <summary>
    /// 当前界面添加组件的TTS语音
    /// </summary>
    public override void AddComponentTts()
    {
        CreateMainMenuElement("对话", "Dialogue", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, okBtn, GesturesElementControl.GEC_NONE, "与Npc进行交流", "Interact and converse with NPC");

       
        CreateMainMenuElement("角色", "Role", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, roleBtn, GesturesElementControl.GEC_NONE, "查看角色详细信息情况", "View detailed role information");

        CreateMainDynamicElement("角色状态", "Role status",
            (DGCallbackParams cb) => {
                if (cb.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    Buff buff = playerBuffList[cb.Index];
                    // Passing isTTs as true returns the buff text for speech without opening the
                    // popup.
                    PlatformAdaptManage.GetInstance.PlayTextSound(showBuffDec( null ,buff, true),  PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                }

            }, playerBuffList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    StringBuilder sb = new StringBuilder();
                    // Speaks the buff count followed by each buff's short name. A BuffData name
                    // containing a full-width colon is cut at the colon, so "名：描述" is spoken as
                    // "名".
                    sb.Append(UseEnglish ? "Role statuses" : "角色状态、");
                    sb.AppendFormat(UseEnglish ? " with {0} items: " : "当前有{0}项状态、", playerBuffList.Count);
                    for (int i = 0; i < playerBuffList.Count; i++)
                    {
                        int index = i;
                        Buff buff = playerBuffList[index];
                        string strName = string.Empty;
                        if (buff.id > 0 && buff.id < 1000)
                        {
                            strName = UseEnglish? "Pray" : "祈福" ;
                        }
                        else if (buff.id > 100000 && buff.id < 1000000)
                        {
                            strName = WorldBuffData.GetInstance.GetName(buff.id);
                        }
                        else
                        {
                            strName = BuffData.GetInstance.GetName((short)buff.id);
                            if (strName.Contains('：'))
                            {
                                int dot = strName.IndexOf('：');
                                strName = strName.Remove(dot);
                            }
                        }

                        sb.AppendFormat(UseEnglish ? "{0}, " : "{0}、", strName);
                    }

                    if (playerBuffList.Count > 0)
                    {
                        sb.Append(UseEnglish? "Click to view details" : "点击进行查看");
                    }
                    cb.SoundString = sb.ToString();
                }
            }, null, playerBuffUIWarpContent, GesturesElementControl.GEC_NONE);

        npcListMenuId = CreateMainDynamicElement("", "",
            (DGCallbackParams cb) => {
                NpcTrigger npc = npcList[cb.Index];
                if (cb.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    // The arguments are ordered so the distance ({3}) is spoken second, after the
                    // NPC name and before its whole-number x and z.
                    PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，{3}米，{1}， {2}", npc.npcName, (int)npc.transform.position.x, (int)npc.transform.position.z, (int)Vector3.Distance(RoleController.GetInstance.transform.position, npc.transform.position)), string.Format("{0}, {3} meters, {1}, {2}", npc.npcName, (int)npc.transform.position.x, (int)npc.transform.position.z, (int)Vector3.Distance(RoleController.GetInstance.transform.position, npc.transform.position)));
                }
                else if (cb.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    // During guide navigation, every NPC except the guide's target is refused with
                    // a spoken hint. For the target, the no-interrupt message is shown and the
                    // code then goes on to navigate. During the help stage, every NPC is refused.
                    if (this.process == GuideProcess.nav)
                    {
                        if (npc.npcName != NpcData.GetInstance.GetNpcName((ushort)NpcId))
                        {
                            PlatformAdaptManage.GetInstance.PlayTextSound("请把焦点左右切换到" + NpcData.GetInstance.GetNpcName((ushort)NpcId) + "Npc按上光标进行自动寻路", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                            return;
                        }
                        else
                        {
                            GameBase.Msg("新手引导中不允许进行移动操作打断自动寻路", null, true);
                        }
                    }
                    else if (this.process == GuideProcess.help)
                    {
                        PlatformAdaptManage.GetInstance.PlayTextSound("请按下光标退出到主菜单", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                        return;
                    }
                    // 如果已经进入Npc响应范围则直接触发交互事件
                    if (npc.isRoleIn)
                    {
                        RoleController.GetInstance.StopAutomove();
                        // 检查交互委托是否为空，防止出现空指针异常
                        if (npc.onClick != null)
                        {
                            npc.onClick.Invoke();
                        }
                    }
                    else
                    {
                        RoleController.GetInstance.StartAutomove(npc.transform.position, () =>
                        {
                            if (npc.onClick != null && npc.isRoleIn)
                                npc.onClick.Invoke();
                        });
                    }
                }
            },
            npcList,
            ScreenArea.Screen_PartI,
            GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    cb.SoundString = string.Format(UseEnglish ? "{0}, Click to open the navigation for current map" : "{0}，点击打开当前地图导航", transform.Find("MapNameBg/MapName").GetComponent<Text>().text);
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    // Activating the list header opens the role list if it is hidden and switches
                    // its tab to NPCs.
                    if (!transform.Find("RoleList").gameObject.activeInHierarchy)
                        showNavBtn.onClick.Invoke();
                    if (!transform.Find("RoleList/NpcSel").GetComponent<Toggle>().isOn)
                        transform.Find("RoleList/NpcSel").GetComponent<Toggle>().isOn = true;
                }
            }, null, npcNavListUIWarpContent, GesturesElementControl.GEC_NONE, "查看当前地图所有npc，可自动寻路至选择的npc处", "View all NPC on the current map and automatically navigate to the selected NPC");

        playerListMenuId = CreateMainDynamicElement("附近玩家", "Nearby players",
            (DGCallbackParams cb) => {
                PlayerItem player = playerList[cb.Index];
                if (cb.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，{1}米", player.roleName, (int)Vector3.Distance(RoleController.GetInstance.transform.position, player.otherPlayer.transform.position)),string.Format("{0}, {1} meters", player.roleName, (int)Vector3.Distance(RoleController.GetInstance.transform.position, player.otherPlayer.transform.position)));
                }
                else if (cb.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    // 发送请求获取玩家信息并弹出菜单
                    ChatEnc.ReqRoleInfo(player.roleId);
                }
            },
            playerList,
            ScreenArea.Screen_PartI,
            GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    int map = Global.GetInstance.Fairyland.CurMapId;
                    // On maps 13, 14 and 19 the header speaks the global playerNumber; on other
                    // maps it only speaks the list name.
                    if (map == 13 || map == 14 || map == 19)
                    {
                        cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish? "Number of nearby players: " + Global.GetInstance.Fairyland.playerNumber + "," : "附近玩家人数：" + Global.GetInstance.Fairyland.playerNumber + "，";
                    }
                    else
                    {
                        cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Nearby players" : "附近玩家列表";
                    }
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    if (!transform.Find("RoleList").gameObject.activeInHierarchy)
                        showNavBtn.onClick.Invoke();
                    if (!transform.Find("RoleList/PlayerSel").GetComponent<Toggle>().isOn)
                        transform.Find("RoleList/PlayerSel").GetComponent<Toggle>().isOn = true;
                }
            }, null, playerListUIWarpContent, GesturesElementControl.GEC_NONE, "查看当前位置周围所有在线的玩家，选择一个玩家可与之交互", "View all online players around your current location and select one to interact with");


        CreateMainMenuElement("队伍", "Team", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, teamBtn, GesturesElementControl.GEC_NONE, "与其他玩家一起组队游戏会更有乐趣", "Playing in a team with other players will be more fun");

        CreateMainMenuElement("好友", "Friend", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, friendBtn, GesturesElementControl.GEC_NONE, "查看你的好友、申请添加你为好友的人和被你屏蔽的人", "View your friends, people who have applied to add you as a friend, and people you have blocked");

        CreateMainMenuElement("任务", "Task", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, taskBtn, GesturesElementControl.GEC_NONE, "查看已经接取或可以接取的任务", "View the tasks that have been accepted or can be accepted");

        CreateMainMenuElement("日程", "Schedule", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, scheduleBtn, GesturesElementControl.GEC_NONE, "查看活动任务情况", "Check the status of activities and tasks");
 
        CreateMainMenuElement("传送", "Teleport", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, flyBtn, GesturesElementControl.GEC_NONE, "在这里可以将你传送到你想到的地图", "Here, you can teleport to the map you want");
        // Created with a null button, this is a container: the menu elements below attach to it by
        // the returned id.
        int subMenu1 = CreateMainMenuElement("助战", "Support", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_NONE, "打开宠物、子女、伙伴、坐骑等功能", "Activate features such as pets, children, partners, and mounts");

        CreateMenuElement(subMenu1, "宠物", "Pet", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, petBtn, GesturesElementControl.GEC_NONE, "查看宠物详细信息情况", "View detailed information about pets");

        CreateMenuElement(subMenu1, "子女", "Children", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, kidBtn, GesturesElementControl.GEC_NONE, "查看你已经携带出游的子女信息", "Check the information of your children who have been traveling with you");

        CreateMenuElement(subMenu1, "伙伴", "Partner", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, partnerBtn, GesturesElementControl.GEC_NONE, "查看你的伙伴信息，在打绝大部分非玩家对战的战斗时，如队伍人数不满，将会使用队长的出战伙伴来补全队伍人数", "Check your partner information. During most non-player versus battles, if the team is short of members, the captain's combat partner will be used to make up the team");

        CreateMenuElement(subMenu1, "坐骑", "Mount", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, horseBtn, GesturesElementControl.GEC_NONE, "查看你所拥有的坐骑信息", "View the information of the mounts you own");

        int subMenu2 = CreateMainMenuElement("提升", "Enhance", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_NONE, "打开装备、技能、战灵、命魂、灵脉等功能", "Activate functions such as equipment, skills, battle spirits, life souls, and spirit meridians");

        CreateMenuElement(subMenu2, "装备", "Equipment", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, equipBtn, GesturesElementControl.GEC_NONE, "查看你的装备信息", "Check your equipment information");

        CreateMenuElement(subMenu2, "技能", "Skill", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, skillBtn, GesturesElementControl.GEC_NONE, "查看你的技能信息", "Check your skill information");

        CreateMenuElement(subMenu2, "战灵", "War Spirit", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, WarSpiritBtn, GesturesElementControl.GEC_NONE, "操作战灵的各种功能", "Various functions of operating War Spirit");

        CreateMenuElement(subMenu2, "命魂", "Life soul", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, soulBtn, GesturesElementControl.GEC_NONE, "操作命魂的各种功能", "Various functions of operating Life soul");

        CreateMenuElement(subMenu2, "灵脉", "Spirit meridian", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, lingmaiBtn, GesturesElementControl.GEC_NONE, "操作灵脉的各种功能", "Various functions of operating Spirit meridian");

        CreateMainMenuElement("帮派", "Gang", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, gangBtn, GesturesElementControl.GEC_NONE, "加入帮派与更多玩家一起游戏", "Join a gang and play with more players");

        CreateMainMenuElement("背包", "Backpack", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, packBtn, GesturesElementControl.GEC_NONE, "你拥有的所有游戏道具都存放在背包中", "All game items you own are stored in your backpack");

        CreateMainMenuElement("邮件", "Mail", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, mailBtn, GesturesElementControl.GEC_NONE, "系统发送的奖励可在邮件领取", "The rewards sent by the system can be claimed via mail");

        CreateMainMenuElement("商城", "Mall", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, shopBtn, GesturesElementControl.GEC_NONE, "在商城可花费仙石或灵石购买部分游戏道具", "In the mall, you can purchase some game items with immortal stones or spirit stones");

        CreateMainMenuElement("福利", "Welfare", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, fuliBtn, GesturesElementControl.GEC_NONE, "查看各种优惠活动", "Check out various promotional activities");

        CreateMainMenuElement("排行榜", "Rank", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, rankBtn, GesturesElementControl.GEC_NONE, "查看游戏内玩家各项数据排行", "View the rankings of various player statistics within the game");

        CreateMainMenuElement("设置", "Setting", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, settingBtn, GesturesElementControl.GEC_NONE, "对游戏功能、消息、声音等进行设置", "Set game functions, messages, sounds, etc");
       
        int subMenu3 = CreateMainMenuElement("信标导航", "Beacon navigation", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_NONE, "使用信标定位导航功能", "Use beacon positioning and navigation function");

        CreateMenuElement(subMenu3,
            string.Empty,
            string.Empty,
            GesturesActionType.AT_CALLBACKTEXT,
            (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    cb.SoundString = UseEnglish? (editGps ? "Edit beacon, selected" : "Edit beacon, not selected") : (editGps ? "编辑信标已选择" : "编辑信标未选择");
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    // The label is built at speech time from editGps, so it always states the
                    // current state. Toggling goes through EditGps, so turning edit on also turns
                    // the beacon on.
                    EditGps = !editGps;
                    if (editGps) { PlatformAdaptManage.GetInstance.PlayTextSound("已选择", "Selected"); }
                    else
                    { PlatformAdaptManage.GetInstance.PlayTextSound("未选择", "Not selected"); }
                }
            }, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_NONE, "在编辑信标时无法手动移动角色，移动操作会以每秒20米的速度移动信标位置", "When editing a beacon, you cannot manually move the character; instead, the movement operation will shift the beacon position at a speed of 20 meters per second");

        CreateMenuElement(subMenu3, "寻路至信标所在位置",
            "Navigate to the location of the beacon",
            GesturesActionType.AT_CALLBACKTEXT,
            (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    // Refuses when the beacon object has not been created or is switched off.
                    if (gpsObject == null || !useGps)
                    {
                        PlatformAdaptManage.GetInstance.PlayTextSound("你没有启用信标", "You haven't activated the beacon");
                        return;
                    }
                    NavMeshHit hit;
                    // Snaps the beacon to the NavMesh within 600 units and compares x and z. If
                    // either differs by more than 1, the gap is spoken first; with dx 3 and dz 4
                    // it says 5 meters. The role then walks to the snapped point.
                    if (NavMesh.SamplePosition(gpsObject.transform.position, out hit, 600, 1))
                    {
                        float dx = Math.Abs(gpsObject.transform.position.x - hit.position.x);
                        float dy = Math.Abs(gpsObject.transform.position.z - hit.position.z);
                        if (dx > 1 || dy > 1)
                        {
                            PlatformAdaptManage.GetInstance.PlayTextSound(UseEnglish ? "The beacon is located in an inaccessible area. It will navigate to a position within " + ((int)Math.Sqrt(dx * dx + dy * dy)).ToString() + " meters of the beacon" : "信标所在位置不可达，将寻路至信标附近" + ((int)Math.Sqrt(dx * dx + dy * dy)).ToString() + "米的位置", PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT, true);
                        }
                        RoleController.GetInstance.StartAutomove(hit.position, () =>
                        {
                            // 到达信标后关闭信标声音
                            gpsObject.GetComponent<AudioSource>().enabled = false;
                        });
                    }
                    else
                    {
                        PlatformAdaptManage.GetInstance.PlayTextSound("无法寻路至信标所在位置", "Unable to navigate to the beacon location");
                    }
                }
            }, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_NONE, "尝试自动寻路至信标所在位置", "Attempt to automatically navigate to the beacon's location");

        CreateMenuElement(subMenu3,
            string.Empty,
            string.Empty,
            GesturesActionType.AT_CALLBACKTEXT,
            (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    cb.SoundString = (UseEnglish ? (useGps ? "Use beacon, selected" : "Use beacon, not selected") : useGps ? "使用信标已选择" : "使用信标未选择");
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    // Toggles through UseGps so the beacon is created, moved, shown or hidden as
                    // needed, then speaks the new state.
                    UseGps = !useGps;
                    if (useGps) { PlatformAdaptManage.GetInstance.PlayTextSound("已选择", "Selected"); }
                    else
                    { PlatformAdaptManage.GetInstance.PlayTextSound("未选择", "Not selected"); }
                }
            }, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_NONE, "启用信标后将在角色当前所在位置创建一个不断发出声音的信标", "After enabling the beacon, a beacon that continuously emits sound will be created at the current location of the character");
    }

    /// <summary>
    /// 编辑信标状态
    /// </summary>
    public bool EditGps
    {
        // Turning edit on forces the beacon on through UseGps. Turning it off leaves the beacon as
        // it is.
        get
        {
            return editGps;
        }
        set
        {
            editGps = value;

            // 开启编辑GPS功能，如果GPS未启用则启用
            if (value)
            {
                if (useGps == false)
                    UseGps = true;
            }
        }
    }

    /// <summary>
    /// 启用GPS功能
    /// </summary>
    public bool UseGps
    {
        // Turning the beacon off also ends edit mode through EditGps. The two setters cannot call
        // each other in a loop, because each only calls the other in the direction that needs no
        // reply.
        get
        {
            return useGps;
        }
        set
        {
            useGps = value;
            // 启用GPS则创建GPS对象，否则隐藏对象
            if (value)
            {
                // The first enable loads the prefab asynchronously. The callback checks useGps
                // again, because the beacon may have been switched off while it was loading.
                // DontDestroyOnLoad keeps the object across scene loads.
                if (gpsObject == null)
                    GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles/MyRole", "Gps", (obj) =>
                     {
                         gpsObject = Instantiate(obj) as GameObject;
                         DontDestroyOnLoad(gpsObject);

                         if (useGps)
                             gpsObject.transform.position = RoleController.GetInstance.transform.position;
                         else
                             gpsObject.gameObject.SetActive(false);
                     });
                else
                {
                    // An existing beacon is moved to the role's current position and shown again.
                    gpsObject.transform.position = RoleController.GetInstance.transform.position;
                    gpsObject.gameObject.SetActive(true);
                }
            }
            else
            {
                if (editGps)
                    EditGps = false;
                if (gpsObject != null)
                    gpsObject.SetActive(false);
            }
                
        }
    }
    /// <summary>
    /// While the guide runs, every shortcut is blocked, including the base class's. Alt chords are
    /// checked before Ctrl chords, and unmodified keys only when neither modifier is held, so
    /// Ctrl+Z opens mounts and never equipment. In each group the first key matched wins.
    /// </summary>
    public override void KeyBoardEvent()
    {
        //新手引导时不能使用PC端快捷键操作
        if (IsGuide)
            return;
        base.KeyBoardEvent();
        //X：获取当前的位置坐标（必须角色已生成）
        if (RoleController.GetInstance != null && RoleController.GetInstance.GetKeyDown(KeyCode.X))
        {
            PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1} ， {2}", RoleController.GetInstance.curRegion, (int)RoleController.GetInstance.transform.position.x, (int)RoleController.GetInstance.transform.position.z),PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST,true);
        }
        if (Input.anyKeyDown)
        {
            //Alt
            if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
            {
                //Alt + C：充值
                if (Input.GetKeyDown(KeyCode.C))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    GameEnvironment.GetInstance.LoadScene("Recharge",false);
                    return;
                }
                //Alt + F2：语音按键
                if (Input.GetKeyDown(KeyCode.F2))
                {
                    GameEnvironment.GetInstance.StartRecordVoice();
                    Global.GetInstance.Fairyland.CurVoiceChannel = 3;
                    // Alt+F2 starts recording on voice channel 3; isRecordVoice records that a
                    // recording was started.
                    isRecordVoice = true;
                    return;
                }
                //Alt + S：商城
                if (Input.GetKeyDown(KeyCode.S))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    GameEnvironment.GetInstance.LoadScene("ShopJy1",false);
                }
            }
            //Ctrl
            else if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
            {
                //Ctrl + Z：坐骑
                if (Input.GetKeyDown(KeyCode.Z))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    horseBtn.onClick.Invoke();
                    return;
                }
                //Ctrl + F2：帮战语音
                if (Input.GetKeyDown(KeyCode.F2))
                {
                    // Ctrl+F2 needs a gang; without one it shows message 129 and clears
                    // isRecordVoice. With one it records on channel 5.
                    if (Global.GetInstance.Fairyland.factionName == null)
                    {
                        GameBase.Msg(129);
                        isRecordVoice = false;
                        return;
                    }
                    GameEnvironment.GetInstance.StartRecordVoice();
                    Global.GetInstance.Fairyland.CurVoiceChannel = 5;
                    isRecordVoice = true;
                    return;
                }
                //Ctrl + F3：加入和退出队伍语音
                if (Input.GetKeyDown(KeyCode.F3))
                {
                    AudioManager.PlayAudio("Sound/System/switch", false, null, 0, null);
                    Global.GetInstance.Fairyland.IsJoinTeamVoice = !Global.GetInstance.Fairyland.IsJoinTeamVoice;
                    return;
                }
                //Ctrl + F4：开关麦克风
                if (Input.GetKeyDown(KeyCode.F4))
                {
                    AudioManager.PlayAudio("Sound/System/switch", false, null, 0, null);
                    Global.GetInstance.Fairyland.IsOpenTeamVoiceMic = !Global.GetInstance.Fairyland.IsOpenTeamVoiceMic; 
                    return;
                }
                //Ctrl + X：传送
                if (Input.GetKeyDown(KeyCode.X))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    flyBtn.onClick.Invoke();
                    return;
                }
                //Ctrl + F：福利
                if (Input.GetKeyDown(KeyCode.F))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    fuliBtn.onClick.Invoke();
                    return;
                }
                //Ctrl + B：帮派
                if (Input.GetKeyDown(KeyCode.B))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    gangBtn.onClick.Invoke();
                    return;
                }
                //Ctrl + Y：邮件
                if (Input.GetKeyDown(KeyCode.Y))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    mailBtn.onClick.Invoke();
                    return;
                }
                //Ctrl + P：排行
                if (Input.GetKeyDown(KeyCode.P))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    rankBtn.onClick.Invoke();
                    return;
                }
                //Ctrl + L：灵脉
                if (Input.GetKeyDown(KeyCode.L))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    lingmaiBtn.onClick.Invoke();
                    return;
                }
            }
            else
            {
                //空格：对话
                if (Input.GetButtonDown("Dialog"))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    OnDialogBtn();
                    return;
                }
                //I：命魂按钮
                if (Input.GetKeyDown(KeyCode.I))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    soulBtn.onClick.Invoke();
                    return;
                }
                //~：缩放箭头
                if (Input.GetKeyDown(KeyCode.BackQuote))
                {
                    RoleController.GetInstance.PlayForwardName();
                    return;
                }
                //R：任务按钮
                if (Input.GetKeyDown(KeyCode.R))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    taskBtn.onClick.Invoke();
                    return;
                }
                //C：跳转到Npc导航列表
                if (Input.GetKeyDown(KeyCode.C))
                {
                    //在所有状态下先判定界面是否开启然后再做后续操作
                    if (!transform.Find("RoleList").gameObject.activeInHierarchy)
                        showNavBtn.onClick.Invoke();
                    //进入Npc的列表
                    if (!transform.Find("RoleList/NpcSel").GetComponent<Toggle>().isOn)
                        transform.Find("RoleList/NpcSel").GetComponent<Toggle>().isOn = true;
                    //跳转到该Tts最顶层
                    AudioManager.PlayAudio("Sound/System/click2", false, null, 0, null);
                    JumpToLayer(npcListMenuId, -1, ScreenArea.Screen_PartI, true);
                    return;
                }
                //H：好友按钮
                if (Input.GetKeyDown(KeyCode.H))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    friendBtn.onClick.Invoke();
                    return;
                }
                //P：伙伴按钮
                if (Input.GetKeyDown(KeyCode.P))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    partnerBtn.onClick.Invoke();
                    return;
                }
                //N：子女按钮
                if (Input.GetKeyDown(KeyCode.N))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    kidBtn.onClick.Invoke();
                    return;
                }
                //Z：装备按钮
                if (Input.GetKeyDown(KeyCode.Z))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    equipBtn.onClick.Invoke();
                    return;
                }
                //J：技能按钮
                if (Input.GetKeyDown(KeyCode.J))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    skillBtn.onClick.Invoke();
                    return;
                }
                //B：背包按钮
                if (Input.GetKeyDown(KeyCode.B))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    packBtn.onClick.Invoke();
                    return;
                }
                //G：角色按钮
                if (Input.GetKeyDown(KeyCode.G))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    roleBtn.onClick.Invoke();
                    return;
                }
                //U;日程按钮
                if (Input.GetKeyDown(KeyCode.U))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    scheduleBtn.onClick.Invoke();
                    return;
                }
                //V：在场玩家
                if (Input.GetKeyDown(KeyCode.V))
                {
                    AudioManager.PlayAudio("Sound/System/click2", false, null, 0, null);
                    JumpToLayer(playerListMenuId, -1, ScreenArea.Screen_PartI, true);
                    return ;
                }
                //M：小地图
                if (Input.GetKeyDown(KeyCode.M))
                {
                    // M works as a toggle: an open minimap under NormalLayer is destroyed;
                    // otherwise the same map-id rule as the minimap button decides whether it
                    // opens.
                    if (GameEnvironment.GetInstance.transform.Find("NormalLayer/MipMap") != null)
                    {
                        Destroy(GameEnvironment.GetInstance.transform.Find("NormalLayer/MipMap").gameObject);
                        return;
                    }
                    if (Global.GetInstance.Fairyland.CurMapId > 11&&Global.GetInstance.Fairyland.CurMapId!=101)
                    {
                        GameBase.Msg("当前地图不支持小地图", "The current map does not support mini-map");
                        return;
                    }

                    GameEnvironment.GetInstance.LoadScene("MipMap", false);
                    return;
                }
                //T：自动寻宝
                if (Input.GetKeyDown(KeyCode.T))
                {
                    GetTreasure();
                    return;
                }
                //F2：语音聊天
                if (Input.GetKeyDown(KeyCode.F2))
                {
                    // On channel 7, recording starts without changing the channel. Otherwise the
                    // player must be in a team (message 185 if not), and recording starts on
                    // channel 4.
                    if (Global.GetInstance.Fairyland.CurVoiceChannel == 7)
                    {
                        GameEnvironment.GetInstance.StartRecordVoice();
                        isRecordVoice = true;
                        return;
                    }
                    if (!Global.GetInstance.Fairyland.IsInTeam)
                    {
                        GameBase.Msg(185);
                        isRecordVoice = false;
                        return;
                    }
                    GameEnvironment.GetInstance.StartRecordVoice();
                    Global.GetInstance.Fairyland.CurVoiceChannel = 4;
                    isRecordVoice = true;
                    return;
                }
                //O：宠物按钮
                if (Input.GetKeyDown(KeyCode.O))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    petBtn.onClick.Invoke();
                    return;
                }
                //K：队伍按钮
                if (Input.GetKeyDown(KeyCode.K))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    teamBtn.onClick.Invoke();
                    return;
                }
                //L：战灵按钮
                if (Input.GetKeyDown(KeyCode.L))
                {
                    AudioManager.PlayAudio("Sound/System/click", false, null, 0, null);
                    WarSpiritBtn.onClick.Invoke();
                    return;
                }
            }

        }
    }
    #endregion

    /// <summary>
    /// 玩家列表项
    /// </summary>
    public class PlayerItem
    {
        public int roleId;
        public string roleName;
        public OtherPlayer otherPlayer;

        public PlayerItem(int roleId, string roleName, OtherPlayer otherPlayer)
        {
            this.roleId = roleId;
            this.roleName = roleName;
            this.otherPlayer = otherPlayer;
        }
    }
}
