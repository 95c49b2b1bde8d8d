/*
 * Runs the turn-based battle screen: Init looks up every button and list view, wires their click
 * and hover handlers, loads the player's portrait and level, and creates the role, skill, tool and
 * pet collections. It then polls until both the object tagged 3DRootBattle and the start packet
 * `pack` exist, and only then starts the PlayStart coroutine, enables cameras and adjusts the auto
 * and quit buttons. UpdateLogic repositions every role's UI each frame. The stat properties push
 * HP, MP, EP and round values into sliders and texts. The skill-list item builder uses those
 * values and curRound to show costs and cooldown, then stores the chosen skill in the shared
 * command fields.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class Battle : GameBase
{
    public Battle() : base(ScreenAreaSpiltType.SAAT_Two)
    {
    }

    /// <summary>
    /// Assigned only inside the startup poll in Init, to the Pos child of the 3DRootBattle object;
    /// it stays null until that poll succeeds.
    /// </summary>
    Transform rolePos;

    #region 生命周期

    /// <summary>
    /// Creates the list lazily, then inserts at index 0, so the newest action always sits first and
    /// a front-to-back walk meets callbacks in reverse order of registration.
    /// </summary>
    public void AddCallbackAtEnd(System.Action action)
    {
        if (callbackList == null)
        {
            callbackList = new List<System.Action>();
        }
        callbackList.Insert(0, action);
    }

    public override void Destroy()
    {
        // The exit reply is sent only when a battle UUID was set; with a null or empty uuid,
        // Destroy sends nothing.
        if(!string.IsNullOrEmpty(uuid))
          {
            ActionParam ap = new ActionParam();
            ap["BattleUUID"] = uuid;
            Global.GetInstance.FairylandNet.SendReplyAsync(2105, null, ap);//回复退出战斗
        }
    }

    public override void Init()
    {
        AudioManager.EnableAudioListener(false);
        // Each lookup chains GetComponent onto transform.Find, so a renamed or missing child path
        // throws a NullReferenceException here, before any listener below is attached.
        quitBtn = transform.Find("Handle/Quit").GetComponent<Button>();
        skillBtn = transform.Find("Handle/Skill").GetComponent<Button>();
        equipSkillBtn = transform.Find("Handle/EquipSkill").GetComponent<Button>();
        toolBtn = transform.Find("Handle/Tool").GetComponent<Button>();
        defenceBtn = transform.Find("Handle/Defence").GetComponent<Button>();
        protectBtn = transform.Find("Handle/Protect").GetComponent<Button>();
        callPetBtn = transform.Find("Handle/CallPet").GetComponent<Button>();
        petBackBtn = transform.Find("PetHandle/Back").GetComponent<Button>();
        petQuitBtn = transform.Find("PetHandle/Quit").GetComponent<Button>();
        petSkillBtn = transform.Find("PetHandle/Skill").GetComponent<Button>();
        petAttackBtn = transform.Find("PetHandle/Attack").GetComponent<Button>();
        petToolBtn = transform.Find("PetHandle/Tool").GetComponent<Button>();
        petDefenceBtn = transform.Find("PetHandle/Defence").GetComponent<Button>();
        petProtectBtn = transform.Find("PetHandle/Protect").GetComponent<Button>();
        autoBtn = transform.Find("Auto").GetComponent<Button>();
        unAutoBtn = transform.Find("UnAuto").GetComponent<Button>();
        cancelBtn = transform.Find("Cancel").GetComponent<Button>();
        quitLookBtn = transform.Find("Quit").GetComponent<Button>();
        skillPlanBtn = transform.Find("SkillPlan").GetComponent<Button>();
        chatBtn = transform.Find("ChatBtn").GetComponent<Button>();
        myRoleSkillListWarpContent = transform.Find("SkillList/Bg/Viewport").GetComponent<UIWarpContent>();
        myRoleEquipSkillListWarpContent = transform.Find("EquipSkillList/Bg/Viewport").GetComponent<UIWarpContent>();
        toolListWarpContent = transform.Find("ToolList/Bg/Viewport").GetComponent<UIWarpContent>();
        petListWarpContent = transform.Find("PetList/Bg/Viewport").GetComponent<UIWarpContent>();
        petSkillListWarpContent = transform.Find("PetSkillList/Bg/Viewport").GetComponent<UIWarpContent>();

        quitBtn.onClick.AddListener(OnQuit);
        skillBtn.onClick.AddListener(OnSkill);
        equipSkillBtn.onClick.AddListener(OnEquipSkill);
        toolBtn.onClick.AddListener(OnTool);
        defenceBtn.onClick.AddListener(OnDefence);
        protectBtn.onClick.AddListener(OnProtect);
        callPetBtn.onClick.AddListener(OnCallPet);
        petBackBtn.onClick.AddListener(OnBackToRoleCmd);
        petQuitBtn.onClick.AddListener(OnPetQuit);
        petSkillBtn.onClick.AddListener(OnPetSkill);
        petAttackBtn.onClick.AddListener(OnPetAttack);
        petToolBtn.onClick.AddListener(OnPetTool);
        petDefenceBtn.onClick.AddListener(OnPetDefence);
        petProtectBtn.onClick.AddListener(OnPetProtect);
        autoBtn.onClick.AddListener(OnAuto);
        // Both auto toggles share OnAuto; the startup poll swaps which of the two is visible when
        // AutoSkill is already on.
        unAutoBtn.onClick.AddListener(OnAuto);
        quitLookBtn.onClick.AddListener(OnQuitLook);
        skillPlanBtn.onClick.AddListener(() =>
        {
            GameEnvironment.GetInstance.LoadScene("SkillPlanLayer", false, false, null, false);
        });
        chatBtn.onClick.AddListener(() =>
        {
            transform.parent.Find("ChatJy").GetComponent<ChatJyLayer>().ShowChatLayer(ChatJyLayer.ChatChannelEnum.none);
        });
        // Hovering the round counter reads its current text aloud, so it always speaks the latest
        // value written by the CurRound setter.
        transform.Find("RoundNumBg/RoundNum").GetComponent<EXUI>().onPointerEnter.AddListener(() =>
        {
            PlatformAdaptManage.GetInstance.PlayTextSound(transform.Find("RoundNumBg/RoundNum").GetComponent<Text>().text, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
        });
        transform.Find("SkillList/Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            JumpToLayer(roleHandleMenuId, -1, ScreenArea.Screen_PartI, true);
        });
        transform.Find("EquipSkillList/Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            JumpToLayer(roleHandleMenuId, -1, ScreenArea.Screen_PartI, true);
        });
        transform.Find("ToolList/Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The tool list serves both the role and the pet, so closing it returns to whichever
            // command menu opened it, chosen by isPetUseTool.
            if (isPetUseTool)
            {
                JumpToLayer(petHandleMenuId, -1, ScreenArea.Screen_PartI, true);
                return;
            }
            JumpToLayer(roleHandleMenuId, -1, ScreenArea.Screen_PartI, true);
        });
        transform.Find("PetList/Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            JumpToLayer(roleHandleMenuId, -1, ScreenArea.Screen_PartI, true);
        });
        transform.Find("PetSkillList/Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            JumpToLayer(petHandleMenuId, -1, ScreenArea.Screen_PartI, true);
        });

        // The sprite arrives asynchronously; the portrait keeps its previous image until the
        // callback runs.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyRole", Global.GetInstance.Fairyland.MyRole.ToString(), obj =>
        {
            transform.Find("MyRole/PortraitBg/Portrait").GetComponent<Image>().sprite = (Sprite)obj;
        });
        transform.Find("MyRole/Level").GetComponent<Text>().text = Global.GetInstance.Fairyland.RoleLv.ToString();

        // One slot per battle position, 24 in all; GetRoleNameColor splits these positions at 11.
        roles = new FightRole[24];
        myRoleSkillList = new List<Skill>();
        myRoleEquipSkillList = new List<Skill>();
        toolList = new List<HomeBagInfoItem>();
        // Must come after toolList is created, because UpdateToolList clears and refills that list
        // rather than allocating it.
        UpdateToolList();
        calledPetList = new List<string>();
        petSkillList = new List<Skill>();

        // Callbacks are assigned before Init(0, 0), so the views start empty and items are built
        // only once real counts are supplied.
        myRoleSkillListWarpContent.onInitializeItem = OnInitSkillListItem;
        myRoleSkillListWarpContent.Init(0, 0);
        myRoleEquipSkillListWarpContent.onInitializeItem = OnInitEquipSkillListItem;
        myRoleEquipSkillListWarpContent.Init(0, 0);
        toolListWarpContent.onInitializeItem = OnInitToolListItem;
        petList = new List<HomePet>(Global.GetInstance.Fairyland.PetToArray());
        toolListWarpContent.Init(0, 0);
        petListWarpContent.onInitializeItem = OnInitPetListItem;
        petListWarpContent.Init(0, 0);
        petSkillListWarpContent.onInitializeItem = OnInitPetSkillListItem;
        petListWarpContent.Init(0, 0);

        enemyTargetList = new List<FightRole>();
        selfTargetList = new List<FightRole>();

        transform.Find("EnvBg/Env1").GetComponent<EXUI>().onPointerEnter.AddListener(() =>
        {
            ShowEnviromentDetail(1);
        });
        transform.Find("EnvBg/Env2").GetComponent<EXUI>().onPointerEnter.AddListener(() =>
        {
            ShowEnviromentDetail(2);
        });
        transform.Find("EnvBg/Env3").GetComponent<EXUI>().onPointerEnter.AddListener(() =>
        {
            ShowEnviromentDetail(3);
        });
        env1Audio = transform.Find("EnvAudio1").GetComponent<AudioSource>();
        env2Audio = transform.Find("EnvAudio2").GetComponent<AudioSource>();

        // Polling callback: it returns false while the 3DRootBattle object or the start packet is
        // missing, and returns true only after the whole startup block below has run.
        GameEnvironment.GetInstance.AddFuncLoop(() =>
        {
            GameObject root = GameObject.FindWithTag("3DRootBattle");
            if (root != null && pack != null)
            {
                if (RoleController.GetInstance != null)
                {
                    // Moves the 3D battle root to the player's world position when a
                    // RoleController exists; otherwise the root keeps its own position.
                    root.transform.position = RoleController.GetInstance.transform.position;
                }
                rolePos = GameObject.FindWithTag("3DRootBattle").transform.Find("Pos");
                WindowPlatformAdaptManage.Win32Help.ForcedUnhook();
                StartCoroutine(PlayStart());
                if (GamePrefs.GraphicsEnable)
                {
                    Camera mainCamera = root.transform.Find("MainCamera").GetComponent<Camera>();
                    mainCamera.enabled = true;
                    mainCamera.transform.Find("Camera").GetComponent<Camera>().enabled = true;
                }
                // With AutoSkill on, the UnAuto button is shown in place of Auto, so the visible
                // button reflects the current mode.
                if (Global.GetInstance.Fairyland.AutoSkill)
                {
                    unAutoBtn.gameObject.SetActive(true);
                    autoBtn.gameObject.SetActive(false);
                }
                // When the packet asks for hidden buttons, the quit button is deactivated. On map
                // 254 with FubenId 6 the pet quit button is hidden too.
                if (pack.isHideBtn == 1)
                {
                    quitBtn.gameObject.SetActive(false);
                    bool isPetda = Global.GetInstance.Fairyland.CurMapId == 254 && Global.GetInstance.Fairyland.FubenId == 6;
                    if (isPetda)
                    {
                        petQuitBtn.gameObject.SetActive(false);
                    }
                    // The quit menu entries may not exist yet, so a second poll waits until
                    // quitMenuId becomes non-zero and then deletes the entry, plus the pet one
                    // under the same map condition, before returning true.
                    GameEnvironment.GetInstance.AddFuncLoop(() =>
                    {
                        if (quitMenuId != 0)
                        {
                            DelElement(quitMenuId, ScreenArea.Screen_PartI);
                            if (isPetda && petQuitMenuId != 0)
                            {
                                DelElement(petQuitMenuId, ScreenArea.Screen_PartI);
                            }
                            return true;
                        }
                        return false;
                    }, 10f);
                }
                return true;
            }
            return false;
        }, 90f);
    }

    /// <summary>
    /// Rebuilds toolList from a cloned copy of the bag, keeping only items whose use type is 2.
    /// Callers can refresh it any time without touching the bag itself.
    /// </summary>
    public void UpdateToolList()
    {
        List<HomeBagInfoItem> list = new List<HomeBagInfoItem>();
        List<HomeBagInfoItem> bagItems = Global.GetInstance.Fairyland.CloneBagItem();
        bool isPetda = Global.GetInstance.Fairyland.CurMapId == 254 && Global.GetInstance.Fairyland.FubenId == 6;
        foreach (HomeBagInfoItem item in bagItems)
        {
            if (HomeItemData.GetInstance.GetUseType(item.ItemID) == 2)
            {
                // On map 254 with FubenId 6, items whose skill id lies in 110101–110107 inclusive
                // are skipped.
                if (isPetda)
                {
                    int skillId = HomeItemData.GetInstance.GetSkillId(item.ItemID);
                    if (skillId >= 110101 && skillId <= 110107)
                        continue;
                }
                list.Add(item);
            }
        }
        // false sorts before true, so IDs of 11040 and above come first, ascending. Lower IDs
        // follow, ordered by 10 minus their last digit, with 11001 mapped to key 10. Example:
        // 11003 gets key 7, 11005 gets 5 and 11001 gets 10, giving the order 11005, 11003, 11001.
        list = list.OrderBy(x => x.ItemID < 11040)
                   .ThenBy(x => x.ItemID >= 11040 ? x.ItemID : 10 - (x.ItemID == 11001 ? 10 : x.ItemID) % 10)
                   .ToList();
        toolList.Clear();
        toolList.AddRange(list);
    }

    public override void UpdateLogic()
    {
        UpdateRoleUI();
    }

    /// <summary>
    /// Null slots are skipped, so empty positions among the 24 cost nothing each frame.
    /// </summary>
    void UpdateRoleUI()
    {
        for (ushort i = 0; i < roles.Length; i++)
        {
            if (roles[i] != null)
                roles[i].UpdateUIPos();
        }
    }

    private Dictionary<int, short> myRoleToolSkillUseDict = new Dictionary<int, short> { };
    private Dictionary<int, short> petToolSkillUseDict = new Dictionary<int, short> { };

    #region 按钮
    Button quitBtn;
    Button skillBtn;
    Button equipSkillBtn;
    Button toolBtn;
    Button defenceBtn;
    Button protectBtn;
    Button callPetBtn;
    Button petBackBtn;
    Button petQuitBtn;
    Button petSkillBtn;
    Button petAttackBtn;
    Button petToolBtn;
    Button petDefenceBtn;
    Button petProtectBtn;
    Button autoBtn;
    Button unAutoBtn;
    Button cancelBtn;
    Button quitLookBtn;
    Button skillPlanBtn;
    Button chatBtn;
    #endregion

    #region 战斗基础
    FightRole[] roles;
    List<Skill> myRoleSkillList;
    List<Skill> myRoleEquipSkillList;
    List<HomeBagInfoItem> toolList;
    List<HomePet> petList;
    List<string> calledPetList;
    List<Skill> petSkillList;
    UIWarpContent myRoleSkillListWarpContent;
    UIWarpContent myRoleEquipSkillListWarpContent;
    UIWarpContent toolListWarpContent;
    UIWarpContent petListWarpContent;
    UIWarpContent petSkillListWarpContent;


    List<FightRole> enemyTargetList;
    List<FightRole> selfTargetList;
    /// <summary>
    /// Index of the player's own character in roles; self-targeted skills copy it into cmdDest.
    /// </summary>
    [HideInInspector]
    public ushort myPos;
    /// <summary>
    /// Starts at 1 and feeds the cooldown check in OnInitSkillListItem, so it should be updated
    /// through CurRound to keep the label in step.
    /// </summary>
    short curRound = 1;
    byte usePropTimes;
    short lastPlayThunderRound;
    short time;
    public string uuid;
    public bool isPvp;
    [HideInInspector]
    public byte myCamp = 1;
    /// <summary>
    /// Pending role command: clicking a skill stores its id as text in cmdParam and, for
    /// self-target skills, sets cmdDest before OnRoleCmdEnd runs.
    /// </summary>
    byte cmd;
    ushort cmdDest;
    string cmdParam = "";
    byte petCmd;
    int petCmdParam;
    ushort petCmdDest;
    List<BattlePack_Round> roundDataList = new List<BattlePack_Round>();
    HomePet curPet;
    List<System.Action> callbackList;

    /// <summary>
    /// Menu element ids; the nested quit poll in Init treats quitMenuId 0 as not created yet.
    /// </summary>
    int roleHandleMenuId;
    int petHandleMenuId;
    int waitMenuId;
    int actionMenuId;
    int skillListMenuId;
    int equipSkillListMenuId;
    int petListMenuId;
    int toolListMenuId;
    int petSkillListMenuId;
    int enemyTargetListMenuId;
    int selfTargetListMenuId;
    int enemyRoleListMenuId;
    int selfRoleListMenuId;
    bool isSelfMenu;
    int quitMenuId;
    int petQuitMenuId;
    bool isShowEnemy;
    bool isPetUseTool;
    public string Log
    {
        get
        {
            return log;
        }

        set
        {
            // log starts null, and concatenating null with a string yields the string, so the
            // first entry still begins with a newline.
            log += string.Format("\n{0}", value);

            // Clones the template Text under the log content each time, so every assignment adds
            // one visible line and the template itself stays as the source.
            GameObject logTextGo = Instantiate(transform.Find("Log/Viewport/Content/Text").gameObject, transform.Find("Log/Viewport/Content"));

            logTextGo.GetComponent<Text>().text = value;
            logTextGo.gameObject.SetActive(true);


            // Jumps to the bottom only in live battles (isReplay 0) while the user is not pressing
            // the log; ShowLog forces that jump regardless.
            if ((isReplay == 0) && !transform.Find("Log").GetComponent<EXUI>().IsPressed)
                transform.Find("Log").GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
        }
    }

    public void ShowLog()
    {
        transform.Find("Log").GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
    }

    string log;

    /// <summary>
    /// Positions above 11 are tinted red and 0–11 green; the returned string is only an opening
    /// rich-text tag, so callers must append the closing tag themselves.
    /// </summary>
    public string GetRoleNameColor(ushort posId)
    {
        string nameColor = "";
        if (posId > 11)
            nameColor = "<color=red>";
        else
            nameColor = "<color=#00ff00>";
        return nameColor;
    }

    float waitTime;
    int curRoleHp;
    int maxRoleHp;
    int PlanSkillNum = 0;
    byte isInTeam = 0;
    /// <summary>
    /// The setter reads maxRoleHp for both the text and the ratio, so MaxRoleHp must be set before
    /// CurRoleHp. Example: max 200, then current 50, shows "50 / 200" and a slider at 0.25.
    /// </summary>
    public int CurRoleHp
    {
        get
        {
            return curRoleHp;
        }

        set
        {
            curRoleHp = value;
            transform.Find("MyRole/HpSlider/Text").GetComponent<Text>().text = string.Format("{0} / {1}", curRoleHp, maxRoleHp);
            transform.Find("MyRole/HpSlider").GetComponent<Slider>().value = curRoleHp * 1f / maxRoleHp;
        }
    }

    public int MaxRoleHp
    {
        get
        {
            return maxRoleHp;
        }

        set
        {
            maxRoleHp = value;
        }
    }

    int curRoleMp;
    int maxRoleMp;
    /// <summary>
    /// Same ordering rule as HP: set MaxRoleMp first, since the slider value is curRoleMp divided
    /// by maxRoleMp.
    /// </summary>
    public int CurRoleMp
    {
        get
        {
            return curRoleMp;
        }

        set
        {
            curRoleMp = value;
            transform.Find("MyRole/MpSlider/Text").GetComponent<Text>().text = string.Format("{0} / {1}", curRoleMp, maxRoleMp);
            transform.Find("MyRole/MpSlider").GetComponent<Slider>().value = curRoleMp * 1f / maxRoleMp;
        }
    }

    public int MaxRoleMp
    {
        get
        {
            return maxRoleMp;
        }

        set
        {
            maxRoleMp = value;
        }
    }

    int curRoleEp;
    public int CurRoleEp
    {
        get
        {
            return curRoleEp;
        }

        set
        {
            curRoleEp = value;
            // EP has a fixed ceiling of 100 with no max field, so 40 shows "40 / 100" and a slider
            // at 0.4.
            transform.Find("MyRole/EpSlider/Text").GetComponent<Text>().text = string.Format("{0} / 100", curRoleEp);
            transform.Find("MyRole/EpSlider").GetComponent<Slider>().value = curRoleEp * 1f / 100;
        }
    }

    int curPetHp;
    int maxPetHp;
    public int CurPetHp
    {
        get
        {
            return curPetHp;
        }

        set
        {
            curPetHp = value;
            transform.Find("MyPet/HpSlider/Text").GetComponent<Text>().text = string.Format("{0} / {1}", curPetHp, maxPetHp);
            transform.Find("MyPet/HpSlider").GetComponent<Slider>().value = curPetHp * 1f / maxPetHp;
            // Zero or negative pet HP greys out the pet portrait, and any positive value restores
            // it to white.
            if (value > 0)
                transform.Find("MyPet/PortraitBg/Portrait").GetComponent<Image>().color = Color.white;
            else
                transform.Find("MyPet/PortraitBg/Portrait").GetComponent<Image>().color = Color.gray;
        }
    }

    public int MaxPetHp
    {
        get
        {
            return maxPetHp;
        }

        set
        {
            maxPetHp = value;
        }
    }

    int curPetMp;
    int maxPetMp;
    public int CurPetMp
    {
        get
        {
            return curPetMp;
        }

        set
        {
            curPetMp = value;
            transform.Find("MyPet/MpSlider/Text").GetComponent<Text>().text = string.Format("{0} / {1}", curPetMp, maxPetMp);
            transform.Find("MyPet/MpSlider").GetComponent<Slider>().value = curPetMp * 1f / maxPetMp;
        }
    }

    public int MaxPetMp
    {
        get
        {
            return maxPetMp;
        }

        set
        {
            maxPetMp = value;
        }
    }

    public short CurRound
    {
        get
        {
            return curRound;
        }

        set
        {
            curRound = value;
            // Updates the on-screen round label that the hover handler in Init reads aloud.
            transform.Find("RoundNumBg/RoundNum").GetComponent<Text>().text = string.Format("第{0}回合", curRound);
        }
    }
    #endregion

    public BattlePack_Start pack;

    #endregion

    #region 战斗播放

    byte env1; // 战斗环境1
    byte env1EndRound; // 战斗环境1持续回合数
    byte env2; // 战斗环境2
    byte env2EndRound; // 战斗环境2持续回合数

    AudioSource env1Audio;
    AudioSource env2Audio;

    Coroutine sendHeartBeatCoroutine;

    BattlePack_Round playRoundData;

    /// <summary>
    /// 0 means a live battle; the Log setter auto-scrolls only in that case.
    /// </summary>
    byte isReplay;
    bool isRecordVoice;
    #endregion

    /// <summary>
    /// Builds one skill row from myRoleSkillList[dataIndex], using curRoleMp, curRoleEp and
    /// curRound as they are when the row is built.
    /// </summary>
    void OnInitSkillListItem(GameObject go, int dataIndex)
    {
        // Resets interactable first, because the cooldown branch below may disable it and the same
        // GameObject can be built again for another skill.
        go.GetComponent<Button>().interactable = true;
        Skill skill = myRoleSkillList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = skill.name;
        go.transform.Find("Des").GetComponent<Text>().text = skill.des;
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", skill.icon.ToString(), obj =>
        {
            go.transform.Find("Icon").GetComponent<Image>().sprite = (Sprite)obj;
        });

        Text costMpText = go.transform.Find("CostMp").GetComponent<Text>();
        costMpText.text = (UseEnglish ? "MP: " : "真气：") + skill.costMp.ToString();
        // A cost above the current MP or EP turns red, but only the cooldown check disables the
        // button.
        if (skill.costMp > curRoleMp)
            costMpText.color = Color.red;
        else
            costMpText.color = new Color(0.35f, 0.35f, 0.74f);

        Text costEpText = go.transform.Find("CostEp").GetComponent<Text>();
        costEpText.text = (UseEnglish ? "EP: " : "斗气：") + skill.costEp.ToString();
        if (skill.costEp > curRoleEp)
            costEpText.color = Color.red;
        else
            costEpText.color = new Color(1f, 0.5f, 0f);

        go.transform.Find("Cool").GetComponent<Text>().text = (UseEnglish ? "Interval of use: " : "使用间隔：") + skill.cool.ToString();
        Text coolTipsText = go.transform.Find("CoolTips").GetComponent<Text>();
        // Ready only once the current round is past lastUseRound + cool. Example: last use 3 and
        // cool 2 show 1 round remaining at round 5 and Ready at round 6.
        if (skill.lastUseRound + skill.cool < curRound)
        {
            coolTipsText.text = UseEnglish ? "Ready" : "已就绪";
            coolTipsText.color = new Color(0f, 0.5f, 0f);
        }
        else
        {
            // Counts the current round too: in the example above, 3 + 2 − 5 + 1 = 1.
            short remainRound = (short)(skill.lastUseRound + skill.cool - curRound + 1);
            coolTipsText.text = (UseEnglish ? "Remaining rounds: " : "剩余回合：") + remainRound.ToString();
            coolTipsText.color = Color.red;
            go.GetComponent<Button>().interactable = false;
        }

        Text typeText = go.transform.Find("TypeBg/Type").GetComponent<Text>();
        typeText.text = SkillData.GetInstance.GetTypeName(skill.type);
        typeText.color = SkillData.GetInstance.GetTypeColor(skill.type);

        // Clearing first keeps exactly one click handler per row when this method runs again for
        // the same GameObject.
        go.GetComponent<Button>().onClick.RemoveAllListeners();
        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            transform.Find("SkillList").gameObject.SetActive(false);
            // The handler captures this row's skill, so the command uses the skill shown when the
            // row was last built.
            cmdParam = skill.id.ToString();
            // Target 0 needs no selection: the player's own position becomes the destination and
            // the command ends at once.
            if (skill.target == 0)
            {
                cmdDest = myPos;
                OnRoleCmdEnd();
            }
            else if (skill.target == 1)
            {
                // Targets 1, 2 and 3 open target selection with different flag sets. Each cancel
                // handler replaces the earlier ones, hides the targets and reopens the skill list
                // menu.
                SetTargetShow(true, false, false, false, false);
                cancelBtn.onClick.RemoveAllListeners();
                cancelBtn.onClick.AddListener(() =>
                {
                    SetTargetShow(false, false, false, false, false);
                    transform.Find("SkillList").gameObject.SetActive(true);
                    JumpToLayer(skillListMenuId, -1, ScreenArea.Screen_PartI, true);
                });
            }
            else if (skill.target == 2)
            {
                SetTargetShow(true, true, false, false, false);
                cancelBtn.onClick.RemoveAllListeners();
                cancelBtn.onClick.AddListener(() =>
                {
                    SetTargetShow(false, true, false, false, false);
                    transform.Find("SkillList").gameObject.SetActive(true);
                    JumpToLayer(skillListMenuId, -1, ScreenArea.Screen_PartI, true);
                });
            }
            else if (skill.target == 3)
            {
                // The fifth flag is true only for skill ids 100101 and 100102, and the third flag
                // follows isPetUseTool.
                SetTargetShow(true, false, isPetUseTool, true, skill.id == 100101 || skill.id == 100102);
                cancelBtn.onClick.RemoveAllListeners();
                cancelBtn.onClick.AddListener(() =>
                {
                    SetTargetShow(false, false, false, false, false);
                    transform.Find("SkillList").gameObject.SetActive(true);
                    JumpToLayer(skillListMenuId, -1, ScreenArea.Screen_PartI, true);
                });
            }
            else
            {
                // Any other target value issues no command and leaves the skill list hidden, with
                // only the assertion message to report it.
                Debug.Assert(false, "skill.target=" + skill.target.ToString());
            }
        });
    }
}
