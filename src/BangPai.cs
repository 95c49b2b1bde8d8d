/*
 * Runs the gang territory scene's NPC menus. Start renames the NPCs when English is on, wires
 * their click, enter and exit events, registers most of them with the shared Fairyland object, and
 * sends the first GangEnc requests for the activity list and the buildings. Each menu is a chain
 * of DialogLayer callbacks: an option either builds another dialog, or ends in a GangEnc request,
 * and "Return" options rebuild the previous dialog. Public methods take back activity records,
 * building lists, practice rooms, counts and battle data, and turn them into dialogs or NPC
 * visibility. Several fields carry state between these steps: activity times, practice-room level,
 * a flag that hides the first building dialog, and the Blessing Land presence flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Only Start and OnDestroy are Unity lifecycle hooks here; every other entry point is an NPC event
/// or a public method called from elsewhere.
/// </summary>
public class BangPai : MonoBehaviour
{
    /// <summary>
    /// Inspector-assigned NPC triggers. Seven are registered in Start. The bandit leader, the Demon
    /// Star and the Blessing Land are registered or hidden only through ShowFengMoSet, ShowBossSet
    /// and ShowDongTianSet.
    /// </summary>
    [SerializeField]
    private NpcTrigger tuteng;
    [SerializeField]
    private NpcTrigger tree;
    [SerializeField]
    private NpcTrigger fudi;
    [SerializeField]
    private NpcTrigger zhenyao;
    [SerializeField]
    private NpcTrigger fengmo;
    [SerializeField]
    private NpcTrigger yaoshan;
    [SerializeField]
    private NpcTrigger liangong;
    [SerializeField]
    private NpcTrigger fuli;
    [SerializeField]
    private NpcTrigger shiye;
    [SerializeField]
    private NpcTrigger jingxin;

    /// <summary>
    /// Activity records keyed by activity id, filled by SaveActivityInfo. The Celebration, Blessing
    /// Land, Bandit and Demon Star menus read their open and stop times from here.
    /// </summary>
    private Dictionary<int, GangActivity> ActivityShowDict;

    /// <summary>
    /// When true, the next OnGetBuilding call stores data without opening a dialog. Start sets it
    /// before its own Getbuild request, so only player-initiated requests show the building list.
    /// </summary>
    bool isHideBuild;
    /// <summary>
    /// Practice Room building level. OnGetBuilding and UpLvBuildSuccess write it, and
    /// OnGetLiangongListInfo reads it to decide how many rooms are unlocked.
    /// </summary>
    short practiceRoomLv;
    /// <summary>
    /// Set by the Blessing Land enter event and cleared by its exit event. Other code reads it
    /// through IsInFuDi.
    /// </summary>
    bool isInFuDi;

    private void Start()
    {
        // The dictionary is created here, so SaveActivityInfo and GetActivity work only after
        // Start has run.
        ActivityShowDict = new Dictionary<int, GangActivity>();

        // Publishes this component on the shared Fairyland object so other code can reach it.
        // OnDestroy clears the reference again.
        Global.GetInstance.Fairyland.bangpaiLayer = this;

        // Only the display names change; the Chinese names set on the triggers stay when English
        // is off.
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            fuli.npcName = "Welfare Director";
            shiye.npcName = "Gang Master";
            yaoshan.npcName = "Tonic Diet Room Manager";
            liangong.npcName = "Practice Room Manager";
            tuteng.npcName = "Gang Totem";
            tree.npcName = "Money Tree";
            jingxin.npcName = "Meditation Hall";
            fengmo.npcName = "Bandit leader";
            zhenyao.npcName = "Demon Star · Black Dragon";
            fudi.npcName = "Blessing Land";
        }


        // Each registered NPC follows the same pattern: attach the click handler, then call AddNpc
        // with a fixed id (1 to 7 here). Ids 8, 9 and 10 are kept for the activity NPCs.
        fuli.onClick.AddListener(OnFulizongguan);
        Global.GetInstance.Fairyland.AddNpc(1, fuli, true, true, true);

        shiye.onClick.AddListener(OnShiye);
        Global.GetInstance.Fairyland.AddNpc(2, shiye, true, true, true);

        yaoshan.onClick.AddListener(OnYaoshanfangzongguan);
        Global.GetInstance.Fairyland.AddNpc(3, yaoshan, true, true, true);

        liangong.onClick.AddListener(OnLiangongfangzongguan);
        Global.GetInstance.Fairyland.AddNpc(4, liangong, true, true, true);

        tuteng.onClick.AddListener(OnTuteng);
        // The totem, the tree and the meditation hall pass false as the fourth AddNpc flag, where
        // the staff NPCs pass true.
        Global.GetInstance.Fairyland.AddNpc(5, tuteng, true, false, true);

        tree.onClick.AddListener(OnTree);
        Global.GetInstance.Fairyland.AddNpc(6, tree, true, false, true);

        // Clicking the meditation hall sends the request directly, with no dialog first. The reply
        // is shown by OnJingxindian.
        jingxin.onClick.AddListener(GangEnc.GetCalmHeart);
        Global.GetInstance.Fairyland.AddNpc(7, jingxin, true, false, true);

        // The bandit leader gets its click handler now, but it is added to the NPC list only when
        // ShowFengMoSet(true) runs.
        fengmo.onClick.AddListener(GangEnc.GetFengMoDong);

        // The Blessing Land uses the enter and exit events as well as click. Those events keep
        // isInFuDi and the server in step with the player's presence.
        fudi.onClick.AddListener(OnFuDi);
        fudi.onEnter.AddListener(EnterFuDi);
        fudi.onExit.AddListener(ExitFuDi);

        zhenyao.onClick.AddListener(OnZhenyaoxing);

        // Asks for the activity list. Activity records reach this class through SaveActivityInfo.
        GangEnc.GetActivityList();

        // The flag must be set before Getbuild, so this first reply only fills practiceRoomLv and
        // does not pop up the building dialog.
        isHideBuild = true;
        GangEnc.Getbuild();
    }

    public bool IsInFuDi
    {
        get { return isInFuDi; }
    }

    private void OnDestroy()
    {
        // Clears the shared reference so nothing reaches a destroyed layer.
        Global.GetInstance.Fairyland.bangpaiLayer = null;
    }

    public void SaveActivityInfo(GangActivity activity)
    {
        // Compares UTC shifted by eight hours with the activity times, so openTime and stopTime
        // are read as UTC+8 wall-clock values. Both bounds are exclusive: at exactly openTime the
        // activity is still hidden.
        bool isShow = System.DateTime.UtcNow.AddHours(8) > activity.openTime && System.DateTime.UtcNow.AddHours(8) < activity.stopTime;
        HideOrShow(activity.id, isShow);
        // Dictionary.Add throws on a repeated id, and by then HideOrShow has already applied the
        // visibility for that record.
        ActivityShowDict.Add(activity.id, activity);
    }

    public GangActivity GetActivity(int id)
    {
        // Returns null when the id was never saved. Callers that read openTime straight away
        // depend on the record being present.
        GangActivity result = null;
        this.ActivityShowDict.TryGetValue(id, out result);
        return result;
    }

    public void HideOrShow(int id, bool isShow)
    {
        // Only the bandit, Blessing Land and boss activities have an NPC to toggle. Other ids,
        // such as the Celebration, fall through without effect.
        switch (id)
        {
            case ((int)GlobalDefine.GuildActivity.QIANG_DAO):
                ShowFengMoSet(isShow);
                break;
            case ((int)GlobalDefine.GuildActivity.DONG_TIAN):
                ShowDongTianSet(isShow);
                break;
            case ((int)GlobalDefine.GuildActivity.BOSS):
                ShowBossSet(isShow);
                break;
            default:
                break;
        }
    }

    private void OnFulizongguan()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // Stops the clip tagged 1001 before starting it again on the same tag. Each staff NPC
            // uses its own tag (1001 to 1004).
            AudioManager.StopAudio(1001);
            AudioManager.PlayAudio("Voice/Npc/31090002", true, fuli.transform , 1001);
            obj.SetContent(fuli.npcName, "当个总管真是不容易啊，什么鸡毛蒜皮的事情都要我管。",false,null,null,"Being a general manager is really not easy, I have to take care of every trivial matter.");
            // Each option pairs a Chinese label and a handler with an English label as the third
            // argument.
            obj.AddOption("帮派商店", OnShop, "Gang Store");
            obj.AddOption("领取工资", OnLinggongzi, "Receive Wage");
            obj.AddOption("普天同庆", OnPutian, "Celebration for All");
            obj.AddOption("洞天福地", OnDongTian, "Blessing Land");
        });
    }

    private void OnShop()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // The Return option below rebuilds the welfare director's first dialog, which also
            // replays the voice line.
            obj.SetContent(fuli.npcName, "帮派商店中的商品库存为全帮派成员共享，每周日22点补充库存。", true,null,null,"The inventory of goods in the gang store is shared among all gang members, and the inventory is replenished every Sunday at 22:00.");
            obj.AddOption("进入帮派商店", OnOpenShop, "Enter the gang store");
            obj.AddOption("返回", OnFulizongguan, "Return");
        });
    }

    private void OnOpenShop()
    {
        // Opens the gang shop as a separate scene. Nothing in this class tracks the shop's stock.
        GameEnvironment.GetInstance.LoadScene(GlobalDefine.SCENE_SHOP_JY4, false, false);
    }

    private void OnLinggongzi()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent(fuli.npcName, "帮派成员每周可以在此花费<color=yellow>100</color>帮贡领取1次帮派工资，帮派工资包含一定的经验和仙币，帮派等级越高，领取的经验越多。", true, null, null, "Gang members can spend <color=yellow>100</color> gang contribution here once a week to receive gang wages. Gang wages include certain EXP and immortal coins, and the higher the gang level, the more EXP they receive.");
            // The confirm option sends the wage request directly; this class does not check gang
            // contribution first.
            obj.AddOption("确定领取", GangEnc.GetWages, "Confirm to receive");
            obj.AddOption("返回", OnFulizongguan, "Return");
        });
    }

    private void OnPutian()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // Relies on SaveActivityInfo having stored the Celebration record; GetActivity returns
            // null otherwise.
            GangActivity putianActivity = GetActivity((int)GlobalDefine.GuildActivity.PUTIAN);
            bool isPutian = System.DateTime.UtcNow.AddHours(8) > putianActivity.openTime && System.DateTime.UtcNow.AddHours(8) < putianActivity.stopTime;
            // The {0} placeholder is the gang-fund cost read from GuildActivityData for this
            // activity, in both languages.
            string db = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Within 48 hours after starting the Celebration for All, all gang members who have been in the gang for more than 7 days and complete the exorcism task can receive double EXP bonuses. It can be activated once a week, and activation requires the consumption of <color=yellow>{0}</color> gang funds." : "开启普天同庆后48小时内，所有入帮超过7天的帮派成员完成驱魔任务可以获得双倍经验加成。每周可开启1次，开启需要消耗帮派资金<color=yellow>{0}</color>。", GuildActivityData.GetInstance.GetCapital((int)GlobalDefine.GuildActivity.PUTIAN));
            // The text has three states: running (inside the window), not yet started (now before
            // openTime), and otherwise just the description.
            if (isPutian)
            {
                obj.SetContent(fuli.npcName, db + (PlatformAdaptManage.GetInstance.UseEnglish ? " The activity is currently underway." : "活动正在进行。"), true,null,null,null);
            }
            else if (System.DateTime.Compare(System.DateTime.UtcNow.AddHours(8),putianActivity.openTime) < 0)
            {
                obj.SetContent(fuli.npcName, string.Format("{0}将在{1}开始活动。", db, putianActivity.openTime.ToString("MM月dd日H时整")), true,null,null, string.Format("{0} The activity will start in ", db, putianActivity.openTime.ToString("MM/dd HH:mm")));
            }
            else
            {
                obj.SetContent(fuli.npcName, db, true,null,null,null);
            }

            // Members with job 2 get the two scheduling options only when the activity's
            // start-post setting is 0; job 1 always gets them.
            byte job = Global.GetInstance.Fairyland.MyJob;
            //是否帮主或允许副帮主设置
            if (job == 1 || (job == 2 && GuildActivityData.GetInstance.GetStartPost((int)GlobalDefine.GuildActivity.PUTIAN) == 0))
            {
                obj.AddOption("设定开启时间", OpenPuTianSelectWeek, "Set opening time");
                // The automatic toggle sends hour 255 with week 0. Every activity's automatic
                // option in this class uses the same pair.
                obj.AddOption("切换自动设定开启时间", () => { GangEnc.GetOpenActivity((int)GlobalDefine.GuildActivity.PUTIAN, (byte)255, 0); }, "Switch automatic setting of opening time");
            }
            obj.AddOption("返回", OnFulizongguan, "Return");
        });
    }

    void OpenPuTianSelectWeek()
    {
        // Builds the weekday choices from the activity's start-day config, a semicolon-separated
        // list of numbers 1 to 7.
        List<byte> weekList = new List<byte>();
        string[] str = GuildActivityData.GetInstance.GetStartDay((int)GlobalDefine.GuildActivity.PUTIAN).Split(';');
        // A first entry of "8" stands for every day, so the loop adds 1 to 7. With "1;3;5"
        // instead, the else branch produces Monday, Wednesday and Friday.
        if (str[0] == "8")
        {
            for (byte i = 1; i < 8; i++)
            {
                weekList.Add(i);
            }
        }
        else
        {
            foreach (string week in str)
            {
                // byte.Parse throws on any entry that is not a plain number, including an empty
                // entry from a trailing semicolon.
                weekList.Add(byte.Parse(week));
            }
        }

        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent(fuli.npcName, "请选择在本周几开启。",true,null,null,"Please choose which day of the week to open.");
            foreach (byte week in weekList)
            {
                // Copies the loop value so each option's lambda sends its own weekday.
                byte selectWeek = week;
                // The Celebration schedule has no hour picker; it sends hour 0 with the chosen
                // weekday.
                obj.AddOption(GetWeekName(selectWeek), () => { GangEnc.GetOpenActivity((int)GlobalDefine.GuildActivity.PUTIAN , 0, selectWeek); });
            }
            obj.AddOption("返回", OnPutian, "Return");
        });

    }

    private void OnDongTian()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // Same three-state text as the Celebration menu, read from the Blessing Land record,
            // which must already be saved.
            GangActivity dongtianActivity = GetActivity((int)GlobalDefine.GuildActivity.DONG_TIAN);
            bool isDongTian = System.DateTime.UtcNow.AddHours(8) > dongtianActivity.openTime && System.DateTime.UtcNow.AddHours(8) < dongtianActivity.stopTime;
            string db = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "This activity is open at level 5 of the gang. Within 24 hours of opening, gang members can enter the Blessing Land to practice. Practice can increase role EXP, and each player can only practice for a maximum of 1 hour. It can be activated once a week, and activation requires the consumption of <color=yellow>{0}</color> gang funds." : "帮派5级开放此活动，开启后24小时内帮派成员可以进入洞天福地打坐修炼，打坐修炼可以增加人物经验，每个玩家最多只能修炼1个小时。每周可开启1次，开启需要消耗帮派资金<color=yellow>{0}</color>。", GuildActivityData.GetInstance.GetCapital((int)GlobalDefine.GuildActivity.DONG_TIAN));
            if (isDongTian)
            {
                obj.SetContent(fuli.npcName, db + (PlatformAdaptManage.GetInstance.UseEnglish ? " The activity is currently underway." : "活动正在进行。"), true,null,null,null);
            }
            else if (System.DateTime.Compare(System.DateTime.UtcNow.AddHours(8), dongtianActivity.openTime) < 0)
            {
                obj.SetContent(fuli.npcName, string.Format("{0}将在{1}开始活动。", db, dongtianActivity.openTime.ToString("MM月dd日H时整")), true,null,null, string.Format("{0} The activity will start in ", db, dongtianActivity.openTime.ToString("MM/dd HH:mm")));
            }
            else
            {
                obj.SetContent(fuli.npcName, db, true,null,null,null);
            }

            // Same permission rule as the Celebration menu, checked against the Blessing Land
            // start-post setting.
            byte job = Global.GetInstance.Fairyland.MyJob;
            //是否帮主或允许副帮主设置
            if (job == 1 || (job == 2 && GuildActivityData.GetInstance.GetStartPost((int)GlobalDefine.GuildActivity.DONG_TIAN) == 0))
            {
                obj.AddOption("设定开启时间", OpenFudiSelectWeek, "Set opening time");
                obj.AddOption("切换自动设定开启时间", () => { GangEnc.GetOpenActivity((int)GlobalDefine.GuildActivity.DONG_TIAN, (byte)255, 0); }, "Switch automatic setting of opening time");
            }
            obj.AddOption("返回", OnFulizongguan, "Return");
        });
    }

    void OpenFudiSelectWeek()
    {
        // Checks the gang level required by the Blessing Land config before any weekday is
        // offered. The Celebration picker has no such check.
        if (Global.GetInstance.Fairyland.BangpaiLv < GuildActivityData.GetInstance.GetGuildLv((int)GlobalDefine.GuildActivity.DONG_TIAN))
        {
            GameBase.Msg("帮派等级不足", "Insufficient gang level", true);
            return;
        }
        else
        {
            List<byte> weekList = new List<byte>();
            string[] str = GuildActivityData.GetInstance.GetStartDay((int)GlobalDefine.GuildActivity.DONG_TIAN).Split(';');
            if (str[0] == "8")
            {
                for (byte i = 1; i < 8; i++)
                {
                    weekList.Add(i);
                }
            }
            else
            {
                foreach (string week in str)
                {
                    weekList.Add(byte.Parse(week));
                }
            }

            GameBase.CreateDialog((DialogLayer obj) =>
            {
                obj.SetContent(fuli.npcName, "请选择在每周几开启。",true,null,null, "Please choose which day of the week to open.");
                foreach (byte week in weekList)
                {
                    byte selectWeek = week;
                    // Picking a weekday moves on to the hour picker instead of sending the
                    // request.
                    obj.AddOption(GetWeekName(selectWeek), () => { OpenFudiSelectTime(selectWeek); });
                }
                obj.AddOption("返回", OnDongTian, "Return");
            });
        }

    }

    void OpenFudiSelectTime(byte weekSelect)
    {
        // Hour choices come from the start-time config, split on semicolons. Each entry is parsed
        // as a byte, so a bad entry throws before the dialog opens.
        List<byte> timeList = new List<byte>();
        foreach (string time in GuildActivityData.GetInstance.GetStartTime((int)GlobalDefine.GuildActivity.DONG_TIAN).Split(';'))
        {
            timeList.Add(byte.Parse(time));
        }

        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent(fuli.npcName, "请选择在几时开启。",true,null,null, "Please choose wich hour of the day to open");
            foreach (byte time in timeList)
            {
                byte selectTime = time;
                // Labels the hour as "14:00" in English or "14时" in Chinese. The request carries
                // the hour and the weekday chosen one step earlier.
                obj.AddOption(selectTime.ToString() + (PlatformAdaptManage.GetInstance.UseEnglish ? ":00" : "时"), () => { GangEnc.GetOpenActivity((int)GlobalDefine.GuildActivity.DONG_TIAN, selectTime, weekSelect); });
            }
            // Return rebuilds the weekday picker, which runs the gang-level check again.
            obj.AddOption("返回", OpenFudiSelectWeek, "Return");
        });
    }

    string GetWeekName(byte id)
    {
        // Maps 1 to 7 to Monday through Sunday in the active language.
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            switch (id)
            {
                case 1:
                    return "Monday";
                case 2:
                    return "Tuesday";
                case 3:
                    return "Wednesday";
                case 4:
                    return "Thursday";
                case 5:
                    return "Friday";
                case 6:
                    return "Saturday";
                case 7:
                    return "Sunday";
            }
        }
        else
        {
            switch (id)
            {
                case 1:
                    return "星期一";
                case 2:
                    return "星期二";
                case 3:
                    return "星期三";
                case 4:
                    return "星期四";
                case 5:
                    return "星期五";
                case 6:
                    return "星期六";
                case 7:
                    return "星期日";
            }

        }
        // Any id outside 1 to 7 returns null, so the option built from it would have no label.
        return null;
    }

    private void OnShiye()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            AudioManager.StopAudio(1002);
            AudioManager.PlayAudio("Voice/Npc/31120001", true, shiye.transform, 1002);
            obj.SetContent(shiye.npcName, "帮会重地，不得喧哗！",false,null,null, "Gang stronghold, no noise allowed!");
            // Each option here either opens a sub-dialog or, for build, donate and impeach, starts
            // a request or a password prompt.
            obj.AddOption("帮派建设", OnBuild, "Gang building");
            obj.AddOption("镜中缘", OnJingzhongyuan, "Mirror Fate");
            obj.AddOption("冰火战歌", OnDuoqi, "Ice-Fire Battle");
            obj.AddOption("领地争夺", OnLingdi, "Territorial competition");
            obj.AddOption("强盗入侵", OpenQiangDao, "Bandit invasion");
            obj.AddOption("镇妖星", OpenZhenyaoxing, "Suppress Demon Star");
            obj.AddOption("捐献仙石", OnDonate, "Donate Immortal Stones");
            obj.AddOption("弹劾帮主", OnTanhe, "Impeach gang leader");
        });

    }

    void OnBuild()
    {
        // The reply comes back through OnGetBuilding. After Start's first request, isHideBuild is
        // false, so this call does show the dialog.
        GangEnc.Getbuild();
    }

    public void OnGetBuilding(List<GangBuild> buildList)
    {
        // Sorts by building type so the fixed indexes below line up: 0 Practice Room, 1 Tonic Diet
        // Room, 2 Meditation Hall, 3 Zhuque, 4 Qinglong, 5 Baihu, 6 Xuanwu. The list must hold at
        // least seven entries.
        buildList = (from a in buildList orderby GuildBuildingData.GetInstance.GetBuildingType(a.id) select a).ToList();

        // The first call after Start arrives with isHideBuild true and only falls through to the
        // state updates below.
        if(!isHideBuild)
        {
            GameBase.CreateDialog((DialogLayer obj) =>
            {
                bool isEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
                obj.SetContent(shiye.npcName, "这些就是帮派的建筑了。请在升级前留足每周一10点需要扣除的帮派资金，以免造成帮派活动冻结。", true,null,null, "These are the buildings of the gang. Please leave enough gang funds that need to be deducted every Monday at 10 o'clock before upgrading to avoid freezing gang activities.");
                // Each option passes the sorted list on, so the detail and upgrade dialogs and
                // their Return options reuse it without a new request.
                obj.AddOption(string.Format(isEnglish ? "Practice Room (Level {0})" : "练功房（{0}级）", GuildBuildingData.GetInstance.GetBuildingLv(buildList[0].id)), () => { OnBuildingLiangong(buildList); });
                obj.AddOption(string.Format(isEnglish ? "Tonic Diet Room (Level {0})" : "药膳房（{0}级）", GuildBuildingData.GetInstance.GetBuildingLv(buildList[1].id)), () => { OnBuildingYaoshan(buildList); });
                obj.AddOption(string.Format(isEnglish ? "Meditation Hall (Level {0})" : "静心殿（{0}级）", GuildBuildingData.GetInstance.GetBuildingLv(buildList[2].id)), () => { OnBuildingJingxin(buildList); });
                obj.AddOption(string.Format(isEnglish ? "Zhuque Hall (Level {0})" : "朱雀堂（{0}级）", GuildBuildingData.GetInstance.GetBuildingLv(buildList[3].id)), () => { OnBuildingZhuque(buildList); });
                obj.AddOption(string.Format(isEnglish ? "Qinglong Hall (Level {0})" : "青龙堂（{0}级）", GuildBuildingData.GetInstance.GetBuildingLv(buildList[4].id)), () => { OnBuildingQinglong(buildList); });
                obj.AddOption(string.Format(isEnglish ? "Baihu Hall (Level {0})" : "白虎堂（{0}级）", GuildBuildingData.GetInstance.GetBuildingLv(buildList[5].id)), () => { OnBuildingBaihu(buildList); });
                obj.AddOption(string.Format(isEnglish ? "Xuanwu Hall (Level {0})" : "玄武堂（{0}级）", GuildBuildingData.GetInstance.GetBuildingLv(buildList[6].id)), () => { OnBuildingXuanwu(buildList); });
                // Gang upgrade is offered to job 1 and job 2 members without the start-post check
                // that the activity menus use.
                if (Global.GetInstance.Fairyland.MyJob == 1 || Global.GetInstance.Fairyland.MyJob == 2)
                {
                    // UpLvJudge is given the gang level here, while the building dialogs give it a
                    // building record id.
                    if (!UpLvJudge(Global.GetInstance.Fairyland.BangpaiLv))
                    {
                        obj.AddOption("升级帮派", () => { OnBangpaiLevelUp(buildList); }, "Upgrade the gang");
                    }
                }
                obj.AddOption("返回", OnShiye, "Return");
            });
        }
        // Clearing the flag after the first reply makes every later reply open the dialog.
        isHideBuild = false;
        // Index 0 is the Practice Room after the sort. Its level controls how many rooms
        // OnGetLiangongListInfo unlocks.
        practiceRoomLv = GuildBuildingData.GetInstance.GetBuildingLv(buildList[0].id);
    }

    void OnBuildingLiangong(List<GangBuild> buildList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // The {1} slot holds the highest-level note when UpLvJudge is true, and an empty
            // string otherwise.
            obj.SetContent(shiye.npcName,string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Pets can be assigned to participate in training and gain pet EXP. The higher the level of the practice room, the more open spaces there are. \nCurrent number of practice rooms: <color=yellow>{0}</color>\n{1}" : "可以指派宠物进入挂机训练，会获得宠物经验。练功房等级越高，开放的位置越多。\n当前练功房数量：<color=yellow>{0}</color>\n{1}",GuildBuildingData.GetInstance.GetPracticeNumber(buildList[0].id), UpLvJudge(buildList[0].id)? PlatformAdaptManage.GetInstance.UseEnglish ?"The current level is the highest level":"当前等级为最高级" :""), true, null, null, null);
            if (Global.GetInstance.Fairyland.MyJob == 1 || Global.GetInstance.Fairyland.MyJob == 2)
            {
                // The upgrade option appears only for job 1 or job 2 and only below the highest
                // level.
                if (!UpLvJudge(buildList[0].id))
                {
                    obj.AddOption((PlatformAdaptManage.GetInstance.UseEnglish ? "Upgrade " : "升级")+BuildTypeToString((int)GlobalDefine.GuildBuilding.LIANGONG), () => { OnLiangongLevelUp(buildList); }, "Upgrade the Practice Room");
                }
            }
            // Return calls OnGetBuilding with the same list, so it shows the levels stored when
            // the list was fetched, not live values.
            obj.AddOption("返回", () => { OnGetBuilding(buildList); }, "Return");
        });
    }
    void OnLiangongLevelUp(List<GangBuild> buildList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // Building record ids step by level: for a Practice Room record n, the preview shows
            // the room count of record n+1 and the cost stored on record n.
            obj.SetContent(shiye.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Current number of practice rooms: <color=yellow>{0}</color>\nNumber of upgraded practice rooms: <color=yellow>{1}</color>\nUpgrading consumes gang funds: <color=yellow>{2}</color>" : "当前练功房数量：<color=yellow>{0}</color>\n升级后练功房数量：<color=yellow>{1}</color>\n升级消耗帮派资金：<color=yellow>{2}</color>",GuildBuildingData.GetInstance.GetPracticeNumber(buildList[0].id),GuildBuildingData.GetInstance.GetPracticeNumber((short)(buildList[0].id+1)),GuildBuildingData.GetInstance.GetUpLvMoney(buildList[0].id)), true, null, null,null);
            // Confirming goes through the password prompt in UpLvBuildPassword, which sends the
            // upgrade by building type, not by record id.
            obj.AddOption("确定升级", () => {UpLvBuildPassword((byte)GlobalDefine.GuildBuilding.LIANGONG, BuildTypeToString((int)GlobalDefine.GuildBuilding.LIANGONG)); }, "Confirm upgrade");
            obj.AddOption("返回", () => { OnBuildingLiangong(buildList); }, "Return");
        });
    }

    void OnBuildingYaoshan(List<GangBuild> buildList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // Same layout as the Practice Room dialog, reading item-type counts from index 1.
            obj.SetContent(shiye.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Drugs and food sales will be refreshed at random every week. The higher the level of Tonic Diet room, the more types and quantities will be refreshed. \nCurrent item refresh type: <color=yellow>{0}</color>\n{1}" : "每周会随机刷新药品和食品出售，药膳房等级越高，刷新的种类和数量越多。\n当前物品刷新种类：<color=yellow>{0}</color>\n{1}", GuildBuildingData.GetInstance.GetItemTypeNumber(buildList[1].id), UpLvJudge(buildList[1].id) ? PlatformAdaptManage.GetInstance.UseEnglish ? "The current level is the highest level" : "当前等级为最高级" : ""), true, null, null,null);
            if (Global.GetInstance.Fairyland.MyJob == 1 || Global.GetInstance.Fairyland.MyJob == 2)
            {
                if (!UpLvJudge(buildList[1].id))
                {
                    obj.AddOption((PlatformAdaptManage.GetInstance.UseEnglish ? "Upgrade " : "升级") + BuildTypeToString((int)GlobalDefine.GuildBuilding.YAOSHAN), () => { OnYaoshanLevelUp(buildList); }, "Upgrade Tonic Diet room");
                }
            }
            obj.AddOption("返回", () => { OnGetBuilding(buildList); }, "Return");
        });
    }
    void OnYaoshanLevelUp(List<GangBuild> buildList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // Compares the item-type count of record n with record n+1 and shows record n's
            // upgrade cost.
            obj.SetContent(shiye.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Current item refresh type: <color=yellow>{0}</color>\nUpgraded item refresh type: <color=yellow>{1}</color>\nUpgrade consumes gang funds: <color=yellow>{2}</color>" : "当前物品刷新种类：<color=yellow>{0}</color>\n升级后物品刷新种类：<color=yellow>{1}</color>\n升级消耗帮派资金：<color=yellow>{2}</color>",GuildBuildingData.GetInstance.GetItemTypeNumber(buildList[1].id), GuildBuildingData.GetInstance.GetItemTypeNumber((short)(buildList[1].id+1)), GuildBuildingData.GetInstance.GetUpLvMoney(buildList[1].id)), true, null, null,null);
            obj.AddOption("确定升级", () => { UpLvBuildPassword((byte)GlobalDefine.GuildBuilding.YAOSHAN, BuildTypeToString((int)GlobalDefine.GuildBuilding.YAOSHAN)); }, "Confirm upgrade");
            obj.AddOption("返回", () => { OnBuildingYaoshan(buildList); }, "Return");
        });
    }


    void OnBuildingJingxin(List<GangBuild> buildList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // The Meditation Hall value comes from GetPracticeTime and is shown as an EXP
            // multiple.
            obj.SetContent(shiye.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "When gang members go offline, they can enter the meditation hall for seclusion, and the next time they go online, they can gain seclusion EXP. Seclusion has a maximum of 30 minutes per day. The higher the level of Meditation Hall, the bigger the EXP times.\nCurrent EXP times: <color=yellow>{0} times</color>\n{1}" : "帮派成员下线时可以进入静心殿闭关，下次上线可获得闭关经验，每天最多闭关30分钟。静心殿等级越高，挂机获得经验倍数越高。\n当前经验倍数：<color=yellow>{0}倍</color>\n{1}", GuildBuildingData.GetInstance.GetPracticeTime(buildList[2].id), UpLvJudge(buildList[2].id) ? PlatformAdaptManage.GetInstance.UseEnglish ? "The current level is the highest level" : "当前等级为最高级" : ""), true, null, null, null);
            if (Global.GetInstance.Fairyland.MyJob == 1 || Global.GetInstance.Fairyland.MyJob == 2)
            {
                if (!UpLvJudge(buildList[2].id))
                {
                    obj.AddOption((PlatformAdaptManage.GetInstance.UseEnglish ? "Upgrade " : "升级") + BuildTypeToString((int)GlobalDefine.GuildBuilding.JINGXIN), () => { OnJingxinLevelUp(buildList); }, "Upgrade Meditation Hall");
                }
            }
            obj.AddOption("返回", () => { OnGetBuilding(buildList); }, "Return");
        });
    }
    void OnJingxinLevelUp(List<GangBuild> buildList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // The before and after multiples come from records n and n+1 of the Meditation Hall
            // entry at index 2.
            obj.SetContent(shiye.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Current EXP times: <color=yellow>{0} times</color>\nEXP times after upgrade: <color=yellow>{1} times</color>\nUpgrade consumes gang funds: <color=yellow>{2}</color>" : "当前经验倍数：<color=yellow>{0}倍</color>\n升级后经验倍数：<color=yellow>{1}倍</color>\n升级消耗帮派资金：<color=yellow>{2}</color>", GuildBuildingData.GetInstance.GetPracticeTime(buildList[2].id), GuildBuildingData.GetInstance.GetPracticeTime((short)(buildList[2].id+1)), GuildBuildingData.GetInstance.GetUpLvMoney(buildList[2].id)), true,null,null,null );
            obj.AddOption("确定升级", () => { UpLvBuildPassword((byte)GlobalDefine.GuildBuilding.JINGXIN, BuildTypeToString((int)GlobalDefine.GuildBuilding.JINGXIN)); }, "Confirm upgrade");
            obj.AddOption("返回", () => { OnBuildingJingxin(buildList); }, "Return");
        });
    }


    void OnBuildingZhuque(List<GangBuild> buildList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {

            // The Zhuque Hall shows the resource-pack count of index 3. Its upgrade option below
            // has no English label argument.
            obj.SetContent(shiye.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Each week, several resource packs will be produced and allocated to members by the gang leader, with a limit of one per person per week. The higher the level of Zhuque Hall, the more resource packs are produced.\nCurrent number of available resource packages: <color=yellow>{0}</color>\n{1}" : "每周会产出若干资源包，由帮主分配给成员，每人每周限领1个。朱雀堂等级越高，资源包出产越多。\n当前可获得资源包数量：<color=yellow>{0}</color>\n{1}", GuildBuildingData.GetInstance.GetResources(buildList[3].id), UpLvJudge(buildList[3].id) ? PlatformAdaptManage.GetInstance.UseEnglish ? "The current level is the highest level" : "当前等级为最高级" : ""), true, null, null,null );
            if (Global.GetInstance.Fairyland.MyJob == 1 || Global.GetInstance.Fairyland.MyJob == 2)
            {
                if (!UpLvJudge(buildList[3].id))
                {
                    obj.AddOption((PlatformAdaptManage.GetInstance.UseEnglish ? "Upgrade " : "升级") + BuildTypeToString((int)GlobalDefine.GuildBuilding.ZHUQUE), () => { OnZhuqueLevelUp(buildList); });
                }
            }
            obj.AddOption("返回", () => { OnGetBuilding(buildList); }, "Return");
        });
    }
    void OnZhuqueLevelUp(List<GangBuild> buildList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // Compares pack counts for records n and n+1 and shows record n's cost.
            obj.SetContent(shiye.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Current number of available resource packages: <color=yellow>{0}</color>\nNumber of resource packages available after upgrading: <color=yellow>{1}</color>\nUpgrading consumes gang funds: <color=yellow>{2}</color>" : "当前可获得资源包数量：<color=yellow>{0}</color>\n升级后可获得资源包数量：<color=yellow>{1}</color>\n升级消耗帮派资金：<color=yellow>{2}</color>", GuildBuildingData.GetInstance.GetResources(buildList[3].id), GuildBuildingData.GetInstance.GetResources((short)(buildList[3].id+1)), GuildBuildingData.GetInstance.GetUpLvMoney(buildList[3].id)), true, null, null,null);
            obj.AddOption("确定升级", () => { UpLvBuildPassword((byte)GlobalDefine.GuildBuilding.ZHUQUE, BuildTypeToString((int)GlobalDefine.GuildBuilding.ZHUQUE)); }, "Confirm upgrade");
            obj.AddOption("返回", () => { OnBuildingZhuque(buildList); }, "Return");
        });
    }

    void OnBuildingQinglong(List<GangBuild> buildList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // The Qinglong Hall shows the HP value from index 4 as stored, with no scaling.
            obj.SetContent(shiye.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Increase the upper limit of HP for gang members. The higher the level of Qinglong Hall, the greater the HP.\nCurrent increase HP: <color=yellow>{0}</color>\n{1}" : "增加帮派成员血气上限。青龙堂等级越高增加气血上限越多。\n当前增加血气上限：<color=yellow>{0}</color>\n{1}", GuildBuildingData.GetInstance.GetHPUnlimited(buildList[4].id), UpLvJudge(buildList[4].id) ? PlatformAdaptManage.GetInstance.UseEnglish ? "The current level is the highest level" : "当前等级为最高级" : ""), true, null, null,null);
            if (Global.GetInstance.Fairyland.MyJob == 1 || Global.GetInstance.Fairyland.MyJob == 2)
            {
                if (!UpLvJudge(buildList[4].id))
                {
                    obj.AddOption((PlatformAdaptManage.GetInstance.UseEnglish ? "Upgrade " : "升级") + BuildTypeToString((int)GlobalDefine.GuildBuilding.QINGLONG), () => { OnQinglongLevelUp(buildList); });
                }
            }
            obj.AddOption("返回", () => { OnGetBuilding(buildList); }, "Return");
        });
    }
    void OnQinglongLevelUp(List<GangBuild> buildList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // HP values for records n and n+1, with record n's cost.
            obj.SetContent(shiye.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Current added HP: <color=yellow>{0}%</color>\nUpgraded added HP: <color=yellow>{1}%</color>\nUpgrades consume gang funds: <color=yellow>{2}</color>" : "当前增加血气上限：<color=yellow>{0}</color>\n升级后增加血气上限：<color=yellow>{1}</color>\n升级消耗帮派资金：<color=yellow>{2}</color>", GuildBuildingData.GetInstance.GetHPUnlimited(buildList[4].id), GuildBuildingData.GetInstance.GetHPUnlimited((short)(buildList[4].id+1)), GuildBuildingData.GetInstance.GetUpLvMoney(buildList[4].id)), true, null, null,null);
            obj.AddOption("确定升级", () => { UpLvBuildPassword((byte)GlobalDefine.GuildBuilding.QINGLONG, BuildTypeToString((int)GlobalDefine.GuildBuilding.QINGLONG)); }, "Confirm upgrade");
            obj.AddOption("返回", () => { OnBuildingQinglong(buildList); }, "Return");
        });
    }

    void OnBuildingBaihu(List<GangBuild> buildList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // The attack value is stored in hundredths of a percent and divided by 100 for
            // display, so a stored 250 shows as 2.5%.
            obj.SetContent(shiye.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Increase the Attack for gang members. The higher the level of Baihu Hall, the greater the Attack.\nCurrent increase Attack: <color=yellow>{0}</color>\n{1}" : "百分比增加帮派成员部分攻击。白虎堂等级越高增加的攻击百分比越高。\n当前增加攻击：<color=yellow>{0}%</color>\n{1}", GuildBuildingData.GetInstance.GetAttackProportion(buildList[5].id)/100.0f , UpLvJudge(buildList[5].id) ? PlatformAdaptManage.GetInstance.UseEnglish ? "The current level is the highest level" : "当前等级为最高级" : ""), true, null, null,null);
            if (Global.GetInstance.Fairyland.MyJob == 1 || Global.GetInstance.Fairyland.MyJob == 2)
            {
                if (!UpLvJudge(buildList[5].id))
                {
                    obj.AddOption((PlatformAdaptManage.GetInstance.UseEnglish ? "Upgrade " : "升级") + BuildTypeToString((int)GlobalDefine.GuildBuilding.BAIHU), () => { OnBaihuLevelUp(buildList); });
                }
            }
            obj.AddOption("返回", () => { OnGetBuilding(buildList); }, "Return");
        });
    }
    void OnBaihuLevelUp(List<GangBuild> buildList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // Both the current and next attack values get the same divide-by-100 scaling.
            obj.SetContent(shiye.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Current added attack: <color=yellow>{0}%</color>\nUpgraded added attack: <color=yellow>{1}%</color>\nUpgrades consume gang funds: <color=yellow>{2}</color>" : "当前增加攻击：<color=yellow>{0}%</color>\n升级后增加攻击：<color=yellow>{1}%</color>\n升级消耗帮派资金：<color=yellow>{2}</color>", GuildBuildingData.GetInstance.GetAttackProportion(buildList[5].id) / 100.0f , GuildBuildingData.GetInstance.GetAttackProportion((short)(buildList[5].id+1)) / 100.0f , GuildBuildingData.GetInstance.GetUpLvMoney(buildList[5].id)), true, null, null,null);
            obj.AddOption("确定升级", () => { UpLvBuildPassword((byte)GlobalDefine.GuildBuilding.BAIHU, BuildTypeToString((int)GlobalDefine.GuildBuilding.BAIHU)); }, "Confirm upgrade");
            obj.AddOption("返回", () => { OnBuildingBaihu(buildList); }, "Return");
        });
    }

    void OnBuildingXuanwu(List<GangBuild> buildList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // Defense uses the same hundredths-of-a-percent scaling as Baihu: a stored 300 shows
            // as 3%.
            obj.SetContent(shiye.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Increase the Defense for gang members. The higher the level of Xuanwu Hall, the greater the Defense.\nCurrent increase Defense: <color=yellow>{0}</color>\n{1}" : "百分比增加帮派成员部分防御。玄武堂等级越高增加的防御百分比越高。\n当前增加防御：<color=yellow>{0}%</color>\n{1}", GuildBuildingData.GetInstance.GetDefenseProportion(buildList[6].id)/100.0f, UpLvJudge(buildList[6].id) ? PlatformAdaptManage.GetInstance.UseEnglish ? "The current level is the highest level" : "当前等级为最高级" : ""), true, null, null,null);
            if (Global.GetInstance.Fairyland.MyJob == 1 || Global.GetInstance.Fairyland.MyJob == 2)
            {
                if (!UpLvJudge(buildList[6].id))
                {
                    obj.AddOption((PlatformAdaptManage.GetInstance.UseEnglish ? "Upgrade " : "升级") + BuildTypeToString((int)GlobalDefine.GuildBuilding.XUANWU), () => { OnXuanwuLevelUp(buildList); });
                }
            }
            obj.AddOption("返回", () => { OnGetBuilding(buildList); }, "Return");
        });
    }

    void OnXuanwuLevelUp(List<GangBuild> buildList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // Current and next defense values from records n and n+1, each divided by 100.
            obj.SetContent(shiye.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Current added defense: <color=yellow>{0}%</color>\nUpgraded added defense: <color=yellow>{1}%</color>\nUpgrades consume gang funds: <color=yellow>{2}</color>" : "当前增加防御：<color=yellow>{0}%</color>\n升级后增加防御：<color=yellow>{1}%</color>\n升级消耗帮派资金：<color=yellow>{2}</color>", GuildBuildingData.GetInstance.GetDefenseProportion(buildList[6].id) / 100.0f, GuildBuildingData.GetInstance.GetDefenseProportion((short)(buildList[6].id+1)) / 100.0f, GuildBuildingData.GetInstance.GetUpLvMoney(buildList[6].id)), true, null, null,null);
            obj.AddOption("确定升级", () => { UpLvBuildPassword((byte)GlobalDefine.GuildBuilding.XUANWU, BuildTypeToString((int)GlobalDefine.GuildBuilding.XUANWU)); }, "Confirm upgrade");
            obj.AddOption("返回", () => { OnBuildingXuanwu(buildList); }, "Return");
        });
    }

    void OnBangpaiLevelUp(List<GangBuild> buildList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // The gang upgrade cost is looked up with the current gang level as the key, the same
            // lookup used for building records.
            obj.SetContent(shiye.npcName, string.Format("升级帮派需要{0}帮派资金，确定升级吗？", GuildBuildingData.GetInstance.GetUpLvMoney(Global.GetInstance.Fairyland.BangpaiLv)), true,null,null,null);
            // Type 0 marks a gang upgrade. UpLvBuildSuccess treats a non-positive building type as
            // the gang branch.
            obj.AddOption("确定升级", () => { UpLvBuildPassword((byte)0, PlatformAdaptManage.GetInstance.UseEnglish ? "Gang" : "帮派"); });
            obj.AddOption("返回", () => { OnGetBuilding(buildList); }, "Return");
        });
    }

    bool UpLvJudge(short id)
    {
        // True when the config's max-level value for this id is 1. Callers use it to show the
        // highest-level note and to hide upgrade options.
        return GuildBuildingData.GetInstance.GetMaxLv(id) == 1;
    }

    void UpLvBuildPassword(byte upLvType,string UpLvName)
    {
        string upLvNameStr =string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Are you sure to upgrade <color=yellow>{0}</color>?" : "是否确定升级<color=yellow>{0}</color>？", UpLvName);
        // The password typed into the prompt is not used here; confirming the prompt only sends
        // the upgrade request.
        Global.GetInstance.Fairyland.UseItemPasswordSure(upLvNameStr, (string inputPassword) =>
        {
            GangEnc.GetUpLvBuild(upLvType);
        });
    }

    public void UpLvBuildSuccess(short id, int money)
    {
        // The id received is the record reached by the upgrade, so its level is the new level.
        short buildingType = GuildBuildingData.GetInstance.GetBuildingType(id);
        string db = null;
        //练功房记录练功房等级
        if (buildingType == (byte)GlobalDefine.GuildBuilding.LIANGONG)
        {
            practiceRoomLv = GuildBuildingData.GetInstance.GetBuildingLv(id);
        }
        if (buildingType > 0)
        {
            // The cost is read from record id-1, the record the building was upgraded from.
            // Example: upgrading to record n+1 reports the cost stored on n.
            db = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "{0} successfully upgraded to level {1}, deducting {2} gang funds." : "{0}成功提升至{1}级，扣除帮派资金{2}。", BuildTypeToString(buildingType),GuildBuildingData.GetInstance.GetBuildingLv(id), GuildBuildingData.GetInstance.GetUpLvMoney((short)(id - 1)));
        }
        else
        {
            // The gang branch raises the local gang level by one instead of reading it back.
            db = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Our gang has successfully upgraded to level {0}" : "本帮成功提升至{0}级！", GuildBuildingData.GetInstance.GetBuildingLv(id));
            Global.GetInstance.Fairyland.BangpaiLv++;
        }

        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent(shiye.npcName, db, true, null, null, null);
            obj.AddOption("我知道了", null, "I see");
        });

    }

    string BuildTypeToString(int type)
    {
        // Unknown types, including the gang type 0, return an empty string.
        string buildingName = string.Empty;
        switch (type)
        {
            case ((int)GlobalDefine.GuildBuilding.LIANGONG):
                buildingName = PlatformAdaptManage.GetInstance.UseEnglish ? "Practice Room" : "练功房";
                break;
            case ((int)GlobalDefine.GuildBuilding.YAOSHAN):
                buildingName = PlatformAdaptManage.GetInstance.UseEnglish ? "Tonic Diet room" : "药膳房";
                break;
            case ((int)GlobalDefine.GuildBuilding.JINGXIN):
                buildingName = PlatformAdaptManage.GetInstance.UseEnglish ? "Meditation Hall" : "静心殿";
                break;
            case ((int)GlobalDefine.GuildBuilding.ZHUQUE):
                buildingName = PlatformAdaptManage.GetInstance.UseEnglish ? "Zhuque Hall" : "朱雀堂";
                break;
            case ((int)GlobalDefine.GuildBuilding.QINGLONG):
                buildingName = PlatformAdaptManage.GetInstance.UseEnglish ? "Qinglong Hall" : "青龙堂";
                break;
            case ((int)GlobalDefine.GuildBuilding.BAIHU):
                buildingName = PlatformAdaptManage.GetInstance.UseEnglish ? "Baihu Hall" : "白虎堂";
                break;
            case ((int)GlobalDefine.GuildBuilding.XUANWU):
                buildingName = PlatformAdaptManage.GetInstance.UseEnglish ? "Xuanwu Hall" : "玄武堂";
                break;
            default:
                break;
        }

        return buildingName;
    }

    private void OnJingzhongyuan()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent(shiye.npcName, "帮派2级开放此活动，单人战斗，周三中午12点开启，持续48小时，和敌对帮派比拼击杀数量，每人最多只有2次机会挑战。（获得活动奖励需要加入帮派时间大于7天）", true,null,null, "This activity is open at level 2 of the gang, single player combat, starting at 12:00 on Wednesday, lasting for 48 hours, competing with enemy gangs for the number of kills. Each person only has a maximum of 2 opportunities to challenge. (To receive activity rewards, you need to join the gang for more than 7 days)");
            // The Mirror Fate battle enters through OnEnterBattle with its battle enum value.
            obj.AddOption("进入", () => { OnEnterBattle((int)GlobalDefine.GuildBattle.DRAGON); }, "Enter");
            obj.AddOption("镜中缘对阵表", () =>
             {
                 GameEnvironment.GetInstance.LoadScene(GlobalDefine.SCENE_GANGBATTLETABLE, false, false, (GameObject uiLayer) =>
                 {
                     // The callback runs once the battle-table scene has loaded and tells its
                     // layer which battle to list.
                     uiLayer.GetComponent<GangBattleTableLayer>().battleID = (byte)GlobalDefine.GuildBattle.DRAGON;
                 });
             }, "Against plan of Mirror Fate");
            obj.AddOption("返回", OnShiye, "Return");
        });

    }

    public void OnDuoqi()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent(shiye.npcName, "帮派3级开放此活动，多人战斗，周六晚上22点开启，持续1小时，在战场中为我帮采集军需或攻打敌帮玩家与建筑。", true,null,null, "This activity is open at level 3 of the gang, with multiplayer battles starting at 22:00 on Saturday and lasting for 1 hour. In the battlefield, collect military supplies for our gang or attack enemy players and buildings.");
            // Passes the literal 3, which OnEnterBattle routes to the Ice-Fire battle request.
            obj.AddOption("进入", () => { OnEnterBattle(3); }, "Enter");
            obj.AddOption("冰火战歌对阵表", () =>
            {
                GameEnvironment.GetInstance.LoadScene(GlobalDefine.SCENE_GANGBATTLETABLE, false, false, (GameObject uiLayer) =>
                {
                    uiLayer.GetComponent<GangBattleTableLayer>().battleID = (byte)GlobalDefine.GuildBattle.DUOQI;
                });
            }, "Against plan of Ice-Fire Battle");
            obj.AddOption("冰火战歌贡献兑换", () =>
             {
                 // Opens the contribution exchange shop scene with no setup callback.
                 GameEnvironment.GetInstance.LoadScene(GlobalDefine.SCENE_SHOP_JY6, false, false, null);
             }, "Ice-Fire Battle Contribution Exchange");
            obj.AddOption("返回", OnShiye, "Return");
        });
    }

    public void Duoqi(List<GangBattle> gangBattles, ulong beginTime, ulong endTime)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // Picks the first entry whose gang name differs from the player's own faction name. It
            // relies on the list holding the opposing gang; Find returns null when no entry
            // differs.
            GangBattle gang = gangBattles.Find((item) => { return item.gangName != Global.GetInstance.Fairyland.factionName; });
            // Both times are DateTime binary values carried as ulong and cast back with
            // FromBinary. English shows month, day and time; Chinese adds the year.
            string msg = PlatformAdaptManage.GetInstance.UseEnglish ?
                string.Format("This battle against {0} level gang {1}.\nStart time: {2}\nEnd time: {3}", gang.gangLv, gang.gangName,System.DateTime.FromBinary((long)beginTime).ToString("MM/dd HH:mm"), System.DateTime.FromBinary((long)endTime).ToString("MM/dd HH:mm")) :
                string.Format("本次对战{0}级帮派{1}。\n开始时间:{2}\n结束时间:{3}", gang.gangLv, gang.gangName, System.DateTime.FromBinary((long)beginTime).ToString("yyyy年MM月dd日HH点mm分"), System.DateTime.FromBinary((long)endTime).ToString("yyyy年MM月dd日HH点mm分"));
            obj.SetContent(shiye.npcName,msg , true,null,null,null );
            obj.AddOption("进入", ()=> { MapEnc.EnterDuoQi(); }, "Enter");
            obj.AddOption("返回", OnDuoqi, "Return");
        });
    }

    void OnEnterBattle(int index)
    {
        // Only the Mirror Fate value and 3 send a request; any other index does nothing.
        switch (index)
        {
            //镜中缘
            case ((int)GlobalDefine.GuildBattle.DRAGON):
                GangEnc.GetGangBattle();
                break;
            //冰火战歌
            case 3:
                GangEnc.GetDuoQiBattle();
                break;
            default:
                break;
        }
    }

    public void OnLingdi()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent(shiye.npcName, "帮派3级开放此活动，周五晚上22点开启，帮主需提前安排最多4个队长争夺领地，只有安排了的队长带领的队伍才会进行匹配，参赛队伍提前10分钟进入场地，最终决出每个领地的获胜队伍，获胜队伍所属帮派占有此领地一周，帮派成员在占有领地完成相关任务将获得额外效果", true, null, null,"This activity is open at level 3 of the gang and starts at 22:00 on Friday. The gang leader needs to arrange up to 4 captains in advance to compete for territory. Only teams led by the arranged captains will be matched. The participating teams enter the venue 10 minutes in advance, and the winning team for each territory will be determined. The winning team's gang will occupy this territory for one week, and gang members who complete related tasks in the occupied territory will receive additional effects.");
            // Both views use the same request, told apart by the territory view type.
            obj.AddOption("当前领地安排", () => { GangEnc.ViewLingdi((byte)GlobalDefine.LingdiType.ARRANGEMENTS); }, "Current territorial arrangements");
            obj.AddOption("当前领地归属", () => { GangEnc.ViewLingdi((byte)GlobalDefine.LingdiType.OWNED); }, "Current territorial ownership");
            obj.AddOption("查看领地福利", OnLingdiFuli, "View Territory Welfare");
            obj.AddOption("进入参与争夺", OnLingdiEnter, "Enter to participate in the competition");
            obj.AddOption("返回", OnShiye, "Return");
        });
    }


    public void OnLingdiFuli()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent(shiye.npcName, "落雪冰原：鬼境中开启宝箱可额外获得10%积分\n惊鸿岭：完成驱魔任务可额外获得10%基础经验\n烈焰谷：完成全部宝图任务可额外获得2个落雪之卷\n望月岛：完成赏金任务可额外获得10%仙币",true,null,null,"Snowfall Tundra: Opening treasure chests in the Ghost Realm can earn an additional 10% points. Startled Swan Ridge: Completing exorcism missions can earn an additional 10% basic EXP. Blazing Fury Valley: Completing all treasure map missions can earn an additional 2 Falling Snow Scrolls. Moonwatch Isle: Completing bounty missions can earn an additional 10% immortal coins.");
            obj.AddOption("返回", OnLingdi, "Return");
        });
    }

    public void OnLingdiEnter()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent(shiye.npcName, "你要进入哪里呢？",true,null,null, "Where are you going to enter?");
            // Map name ids 7 to 10 are paired with the four territory map enums sent to
            // EnterLingdi.
            obj.AddOption(MapData.GetInstance.GetMapName(7), () => { GangEnc.EnterLingdi((int)GlobalDefine.MapData.BINGYUAN); });
            obj.AddOption(MapData.GetInstance.GetMapName(8), () => { GangEnc.EnterLingdi((int)GlobalDefine.MapData.JINGHONG); });
            obj.AddOption(MapData.GetInstance.GetMapName(9), () => { GangEnc.EnterLingdi((int)GlobalDefine.MapData.LIEYAN); });
            obj.AddOption(MapData.GetInstance.GetMapName(10), () => { GangEnc.EnterLingdi((int)GlobalDefine.MapData.DAO); });
            obj.AddOption("返回", OnLingdi, "Return");
        });
    }


    //药膳房
    private void OnYaoshanfangzongguan()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            AudioManager.StopAudio(1003);
            AudioManager.PlayAudio("Voice/Npc/31100001", true, yaoshan.transform, 1003);
            obj.SetContent(yaoshan.npcName, "多吃吃才会更健康。",false,null,null, "Eating more is healthier.");
            obj.AddOption("购买", OnYaoshanShop, "Buy");
        });
    }

    private void OnYaoshanShop()
    {
        GameEnvironment.GetInstance.LoadScene(GlobalDefine.SCENE_SHOP_JY3, false, false);
    }
    //练功房
    private void OnLiangongfangzongguan()
    {
        // The practice room list comes back through OnGetLiangongListInfo, which builds the actual
        // dialog.
        GangEnc.GetPractiseInfo();
    }
    public void OnGetLiangongListInfo(List<GangPracticeRoom> roomList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            string AudioId=null;
            string str=null;
            // Random.Range with int bounds excludes the upper bound, so this picks 0 or 1 with
            // equal chance, choosing one of two voice lines and greetings.
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                AudioId = "Voice/Npc/31110001";
                str = PlatformAdaptManage.GetInstance.UseEnglish ? "To seek the path of immortality, one must first cultivate oneself, self cultivated, and the path of immortality will be formed on its own." : "欲求仙道,先修自身,自身修好，仙道自成。";
            }
            else
            {
                AudioId = "Voice/Npc/31110002";
                str = PlatformAdaptManage.GetInstance.UseEnglish ? "What can be learned is exercise, what cannot be learned is training." : "学的到的是锻炼，学不到的是磨练。";
            }
            // Tag 1004 belongs to the practice room manager's voice, stopped first like the other
            // NPCs.
            AudioManager.StopAudio(1004);
            AudioManager.PlayAudio(AudioId, true, liangong.transform, 1004);
            obj.SetContent(liangong.npcName,str ,false,null,null,null);

            for (int i = 0; i < roomList.Count; i++)
            {
                // A for loop shares one variable across iterations, so index and roomInfo are
                // copied. Without the copies, every lambda would see the final loop values.
                byte index = (byte)i;
                GangPracticeRoom roomInfo = roomList[i];
                string db = null;
                UnityAction action = () => { OnLiangong(index, roomInfo, roomList); };
                //是否开放
                if (index >= (practiceRoomLv / 2 + 1))
                {
                    db = PlatformAdaptManage.GetInstance.UseEnglish ? "Not unlocked" : "未解锁";
                    // A locked room still appears in the list but has a null action.
                    action = null;
                }
                else if (string.IsNullOrEmpty(roomInfo.petUUID))
                {
                    db = PlatformAdaptManage.GetInstance.UseEnglish ? "Idle":"空闲";
                }
                else
                {
                    // An occupied room shows its pet's name looked up by UUID; this expects the
                    // pet to be among the player's pets.
                    db = Global.GetInstance.Fairyland.FindPet(roomInfo.petUUID).name;
                }
                // Room numbers shown to the player start at 1, while the index sent on starts at
                // 0.
                obj.AddOption(string.Format("{0}号练功房（{1}）", index + 1, db), action,string.Format("Practice Room {0} ({1})", index + 1, db));
            }
            // Instructions take the room list along so Return can rebuild the list without a new
            // request.
            obj.AddOption("修炼说明", () => { OnPracticeInstructions(roomList); }, "Practice Instructions");
        });
    }

    void OnPracticeInstructions(List<GangPracticeRoom> roomList)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent(liangong.npcName, "每个宠物每天在此最多修炼8小时，修炼时间越长，获得的经验越多。结束修炼时，若开始修炼时间不在今天，最多结算两天的修炼时间。", true,null,null, "Each pet can practice here for a maximum of 8 hours per day. The longer the practice time, the more EXP gained. When ending practice, if the start time is not today, up to two days of practice time can be settled.");
            obj.AddOption("返回", () => { OnGetLiangongListInfo(roomList); }, "Return");
        });
    }

    void OnLiangong(byte id, GangPracticeRoom roomInfo, List<GangPracticeRoom> roomList)
    {
        //是否空闲
        if (string.IsNullOrEmpty(roomInfo.petUUID))
        {
            GameBase.CreateDialog((DialogLayer obj) =>
            {
                obj.SetContent(liangong.npcName, "这间练功房空着，你可以派遣一只宠物在此处修炼。",true,null,null, "This practice room is idle, you can send a pet to practice here.");
                for (int i = 0; i < Global.GetInstance.Fairyland.PetCount(); i++)
                {
                    HomePet pet = Global.GetInstance.Fairyland.FindPetByIndex(i);
                    // Eligible pets are not in battle, not already practicing, below role level +
                    // 5 and below level 150. With role level 60, pets up to level 64 are listed.
                    if (!pet.isBattle && !pet.isPratice && pet.level<Global.GetInstance.Fairyland.RoleLv+5 && pet.level<150)
                    {
                        // pet is declared inside the loop body, so each option captures its own
                        // pet and sends its UUID with the room index.
                        obj.AddOption(string.Format("{0}（{1}级）",pet.name, pet.level), () => {GangEnc.GetStartPractice(pet.uuid, id); }, string.Format("{0} (Level {1})", pet.name, pet.level));
                    }
                }

                obj.AddOption("返回", () => { OnGetLiangongListInfo(roomList); }, "Return");

            });
        }
        else
        {
            GameBase.CreateDialog((DialogLayer obj) =>
            {
                bool isEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
                HomePet pet = Global.GetInstance.Fairyland.FindPet(roomInfo.petUUID);
                System.TimeSpan timeSpan;
                string timeDes;
                // Elapsed time is UTC+8 now minus the room's start time, the same shifted clock
                // used for activities.
                timeSpan = System.DateTime.UtcNow.AddHours(8).Subtract(roomInfo.starTime);
                timeDes = null;
                // Display and EXP are capped at 8 hours, 480 minutes. A level 40 pet earns 480 ×
                // (40/2 + 30) = 24000.
                if (timeSpan.TotalHours >= 8)
                {
                    timeDes = isEnglish ? "8 hours" : "8小时";
                    // The computed EXP is written into roomInfo and shown only in this dialog.
                    roomInfo.exp = 480 * (pet.level/2+30);
                }
                else if (timeSpan.TotalHours >= 1)
                {
                    // Between 1 and 8 hours, EXP is whole minutes × (level/2 + 30). 90 minutes for
                    // a level 40 pet gives 90 × 50 = 4500.
                    timeDes = string.Format(isEnglish ? "{0} hours {1} minutes" : "{0}小时{1}分钟", timeSpan.Hours, timeSpan.Minutes);
                    roomInfo.exp = ((int)timeSpan.TotalMinutes) * (pet.level / 2 + 30);
                }
                else
                {
                    // Under an hour only minutes are shown; the same per-minute formula applies.
                    timeDes = string.Format(isEnglish ? "{0} minutes" : "{0}分钟", timeSpan.Minutes);
                    roomInfo.exp = ((int)timeSpan.TotalMinutes) * (pet.level / 2 + 30);
                }

                obj.SetContent(liangong.npcName, string.Format(isEnglish ? "Your pet {0} is practicing in this practice room, has practiced for <color=yellow>{1}</color>, and gained <color=yellow>{2}</color> EXP." : "你的宠物{0}正在此练功房修炼，已修炼<color=yellow>{1}</color>，获得<color=yellow>{2}</color>经验。", pet.name, timeDes, roomInfo.exp), true, null, null, null);
                // Stopping sends the pet's UUID, not the room index.
                obj.AddOption("停止修炼", () => { GangEnc.GetStopPractice(roomInfo.petUUID); }, "Stop practicing");
                obj.AddOption("返回", () => { OnGetLiangongListInfo(roomList); }, "Return");
            });
        }
    }

    public void StartLiangong(string uuid)
    {
        // Marks the pet as practicing locally, so the idle-room picker stops offering it.
        HomePet pet = Global.GetInstance.Fairyland.FindPet(uuid);
        pet.isPratice = true;
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent(liangong.npcName,
            string.Format("你的宠物<color=yellow>{0}</color>开始修炼了。", pet.name), true,null,null,string.Format("Your pet <color=yellow>{0}</color> has started practicing.", pet.name));
            obj.AddOption("我知道了", null, "I see");
        });
    }

    //帮派图腾
    private void OnTuteng()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {

            obj.SetContent(tuteng.npcName, "帮派成员每天可以向帮派图腾祈福，普通祈福花费10帮贡，诚心祈福花费1000灵石，祈福后获得持续24小时的随机增益状态，同时最多获得1个增益状态，可以通过反复祈福来重新获取增益状态。", true,null,null, "Gang members can pray to the gang totem every day. Ordinary prayer costs 10 gang contribution, while sincere prayer costs 1000 spirit stones. After praying, they will receive a random gain state that lasts for 24 hours, with a maximum of 1 gain state. They can regain their gain state by repeatedly praying.");
            obj.AddOption("普通祈福", OnPray, "Ordinary pray");
            obj.AddOption("诚心祈福", OnChengxinPray, "Sincere pray");
            // A null action on an option gives a close-only choice.
            obj.AddOption("以后再说", null, "I do not");
        });
    }

    void OnPray()
    {
        Global.GetInstance.Fairyland.UseItemPasswordSure("普通祈福获得属性类型和属性大小都为随机，你确定要花费10帮贡进行普通祈福吗？", (string pwd) =>
        {
            // Checks gang contribution locally before sending the ordinary prayer. Below 10, it
            // shows message 303 and sends nothing.
            if (Global.GetInstance.Fairyland.BangGong >= 10)
            {
                GangEnc.GetPray((byte)GlobalDefine.PrayType.GENERAL);
            }
            else
            {
                GameBase.Msg(303);
            }
        },false,"The type and size of attributes obtained by ordinary prayer are both random. Are you sure you want to spend 10 gang contribution for ordinary prayer?");
    }

    void OnChengxinPray()
    {
        Global.GetInstance.Fairyland.UseItemPasswordSure("诚心祈福获得属性类型随机，必定获得最大属性，你确定要花费1000灵石进行诚心祈福吗？", (string pwd) =>
        {
            // The sincere prayer first checks for at least 1000 spirit stones locally.
            if (Global.GetInstance.Fairyland.Lingshi >= 1000)
            {
                GangEnc.GetPray((byte)GlobalDefine.PrayType.CHENGXIN);
            }
            else
            {
                GameBase.Msg("灵石不足", "Insufficient spirit stones", true);
            }
        }, false,"Sincere prayer obtains random attribute types and will definitely obtain the maximum attribute. Are you sure you want to spend 1000 spirit stones for sincere prayer?");
    }

    private void OnTree()
    {
        // The tree's click only asks for the shake count; this class shows no dialog for it.
        GangEnc.GetShakeNum();
    }

    public void OnJingxindian(int usetime,int exp)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // usetime is in minutes and exp is today's total; both are shown before the
            // description.
            string db = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Accumulated seclusion time today: {0} minutes\nAccumulated seclusion EXP today: {1}\nWhen gang members go offline, they can enter the meditation hall for seclusion, and the next time they go online, they can gain seclusion EXP. Seclusion has a maximum of 30 minutes per day. The higher the level of Meditation Hall, the bigger the EXP times." : "今天累计挂机时间：{0}分钟\n今天累计获得挂机经验：{1}\n帮派成员下线时可以进入静心殿闭关，下次上线可获得闭关经验，每天最多闭关30分钟。静心殿等级越高，挂机获得经验倍数越高。", usetime, exp);
            obj.SetContent(BuildTypeToString((int)GlobalDefine.GuildBuilding.JINGXIN), db, true,null,null,null );
            // The option passes true while today's usage is under the 30-minute limit. usetime 25
            // gives true; 30 or more gives false.
            obj.AddOption("挂机下线", () => {  OnHangUpButtonClick((30 - usetime > 0));}, "Go offline for seclusion");
            obj.AddOption("以后再说", null, "I do not");
        });
    }

    void OnHangUpButtonClick(bool isHangUp)
    {
        if (isHangUp)
        {
            // Under the limit, confirming sends the hang-up request.
            GameBase.CreateMakeSure("挂机下线会退出游戏然后持续获得角色经验，是否确定现在挂机下线？", () => { GangEnc.GetHangUp(); }, null,"Are you sure you want to log out of the game and continue gaining role EXP now?",false);
        }
        else
        {
            GameBase.CreateMakeSure("今天累计挂机时间已达上限，是否继续退出游戏？", () => {
                // At the limit, confirming quits. It acts only while canQuit is false: it cancels
                // any pending quit, sets the flag, stops screen reading and text sound, runs the
                // global quit hook, then quits.
                if (!GameEnvironment.GetInstance.canQuit)
                {
                    Application.CancelQuit();
                    GameEnvironment.GetInstance.canQuit = true;
                    PlatformAdaptManage.GetInstance.ReadScrn(true, true);
                    PlatformAdaptManage.GetInstance.StopTextSoundPlay();
                    Global.GetInstance.OnQuit();
                    Application.Quit();
                }
            }, null, "The accumulated seclusion time today has reached the limit. Do you want to continue exiting the game?",false);
        }
    }

    void OpenQiangDao()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // Needs the bandit activity record to be saved already. Its Return goes back to the
            // gang master rather than the welfare director.
            GangActivity qiangDaoActivity = GetActivity((int)GlobalDefine.GuildActivity.QIANG_DAO);
            bool isFengMo = System.DateTime.UtcNow.AddHours(8) > qiangDaoActivity.openTime && System.DateTime.UtcNow.AddHours(8) < qiangDaoActivity.stopTime;
            string db = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "This activity is open at level 4 of the gang. Within 24 hours of activation, gang members can kill bandits up to 5 times per member, and can be activated once a week. Activation requires consumption of <color=yellow>{0}</color> gang funds." : "帮派4级开放此活动，开启后24小时内，帮派成员可击杀强盗，每个成员最多5次，每周可开启1次，开启需要消耗帮派资金<color=yellow>{0}</color>。", GuildActivityData.GetInstance.GetCapital((int)GlobalDefine.GuildActivity.QIANG_DAO));
            if (isFengMo)
            {
                obj.SetContent(shiye.npcName, db + (PlatformAdaptManage.GetInstance.UseEnglish ? " The activity is currently underway." : "活动正在进行。"), true,null,null,null);
            }
            else if (System.DateTime.Compare(System.DateTime.UtcNow.AddHours(8), qiangDaoActivity.openTime) < 0)
            {
                obj.SetContent(shiye.npcName, string.Format("{0}将在{1}开始活动。", db, qiangDaoActivity.openTime.ToString("MM月dd日H时整")), true,null,null, string.Format("{0} The activity will start in ", db, qiangDaoActivity.openTime.ToString("MM/dd HH:mm")));
            }
            else
            {
                obj.SetContent(shiye.npcName, db, true,null,null,null);
            }

            // Same permission rule as the other activity menus, using the bandit start-post
            // setting.
            byte job = Global.GetInstance.Fairyland.MyJob;
            //是否帮主或允许副帮主设置
            if (job == 1 || (job == 2 && GuildActivityData.GetInstance.GetStartPost((int)GlobalDefine.GuildActivity.QIANG_DAO) == 0))
            {
                obj.AddOption("设定开启时间", OpenFengmoSelectWeek, "Set opening time");
                obj.AddOption("切换自动设定开启时间", () => { GangEnc.GetOpenActivity((int)GlobalDefine.GuildActivity.QIANG_DAO, (byte)255, 0); }, "Switch automatic setting of opening time");
            }
            obj.AddOption("返回", OnShiye, "Return");
        });
    }

    public void OnQiangDao(int[] number)
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // number[0] is the remaining challenge count. number[1] to number[4] are the remaining
            // counts for bandits 1 to 4, so the array must hold at least five values.
            obj.SetContent(fengmo.npcName, string.Format("听说你们这里富得流油，仙兽神兽一堆一堆，我们想借用一下，还不起的那种，哈哈！\n剩余挑战次数:{0}", number[0]), true, null,null, string.Format("I heard that you are so rich here, with piles of immortal and divine beasts. We would like to borrow the kind that we cannot afford to repay, haha!\nRemaining challenge times: {0}", number[0]));
            string db = PlatformAdaptManage.GetInstance.UseEnglish ? "Challenge {0} (Remaining {1})" : "挑战{0}(剩余{1}个)";
            // Bandit names come from GuildFengMoDongData by ids 1 to 4, and each option sends the
            // matching id.
            obj.AddOption(string.Format(db, GuildFengMoDongData.GetInstance.GetName(1), number[1]), () => { BattleQiangDao(1); });
            obj.AddOption(string.Format(db, GuildFengMoDongData.GetInstance.GetName(2), number[2]), () => { BattleQiangDao(2); });
            obj.AddOption(string.Format(db, GuildFengMoDongData.GetInstance.GetName(3), number[3]), () => { BattleQiangDao(3); });
            obj.AddOption(string.Format(db, GuildFengMoDongData.GetInstance.GetName(4), number[4]), () => { BattleQiangDao(4); });
        });
    }
    void BattleQiangDao(byte id)
    {
        GangEnc.GetFengMoDongBattle(id);
    }

    //强盗
    void OpenFengmoSelectWeek()
    {
        // Checks the gang level needed for the bandit activity before any weekday is offered.
        if (Global.GetInstance.Fairyland.BangpaiLv < GuildActivityData.GetInstance.GetGuildLv((int)GlobalDefine.GuildActivity.QIANG_DAO))
        {
            GameBase.Msg("帮派等级不足", "Insufficient gang level", true);
            return;
        }

        List<byte> weekList = new List<byte>();
        string[] str = GuildActivityData.GetInstance.GetStartDay((int)GlobalDefine.GuildActivity.QIANG_DAO).Split(';');
        if (str[0] == "8")
        {
            for (byte i = 1; i < 8; i++)
            {
                weekList.Add(i);
            }
        }
        else
        {
            foreach (string week in str)
            {
                weekList.Add(byte.Parse(week));
            }
        }
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent(shiye.npcName, "请选择在每周几开启。",true,null,null, "Please choose which day of the week to open.");
            foreach (byte week in weekList)
            {
                byte selectWeek = week;
                // As with the Blessing Land, choosing a weekday leads to the hour picker.
                obj.AddOption(GetWeekName(selectWeek), () => { OpenFengmoSelectTime(selectWeek); });
            }
            obj.AddOption("返回", OpenQiangDao, "Return");
        });
    }

    void OpenFengmoSelectTime(byte weekSelect)
    {
        List<byte> timeList = new List<byte>();
        foreach (string time in GuildActivityData.GetInstance.GetStartTime((int)GlobalDefine.GuildActivity.QIANG_DAO).Split(';'))
        {
            timeList.Add(byte.Parse(time));
        }

        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent(shiye.npcName, "请选择在几时开启。",true,null,null, "Please choose wich hour of the day to open");
            foreach (byte time in timeList)
            {
                byte selectTime = time;
                // Sends the bandit activity id with the chosen hour and weekday.
                obj.AddOption(selectTime.ToString() + (PlatformAdaptManage.GetInstance.UseEnglish ? ":00" : "时"), () => { GangEnc.GetOpenActivity((int)GlobalDefine.GuildActivity.QIANG_DAO, selectTime, weekSelect); });
            }
            obj.AddOption("返回", OpenFengmoSelectWeek, "Return");
        });
    }

    public void ShowFengMoSet(bool isOpen)
    {
        // The object is shown or hidden first; then it is registered as NPC 8 or removed from the
        // NPC list.
        fengmo.gameObject.SetActive(isOpen);

        if (isOpen)
        {
            Global.GetInstance.Fairyland.AddNpc(8, fengmo, true, true, true);
        }
        else
        {
            // Hiding removes the NPC list entry and its navigation entry through HideNpc.
            HideNpc(8);
        }

    }

    void OnFuDi()
    {
        // Clicking the Blessing Land asks for its EXP info; entering and leaving are handled by
        // the trigger events.
        GangEnc.GetFuDiExp();
    }

    void EnterFuDi()
    {
        // Sets the flag before sending the enter request.
        isInFuDi = true;
        GangEnc.GetEnterFuDi();
    }

    void ExitFuDi()
    {
        isInFuDi = false;
        // After clearing the flag, the exit EXP request is sent only when the current map id is
        // 101.
        if (!isInFuDi && Global.GetInstance.Fairyland.CurMapId == 101)
        {
            GangEnc.GetExitFuDiExp();
        }
    }

    public void ShowDongTianSet(bool isOpen)
    {
        if (isOpen)
        {
            // Registers the Blessing Land as NPC 10 before activating it. The bandit and boss
            // methods activate first and then register.
            Global.GetInstance.Fairyland.AddNpc(10, fudi, true, false, true);
        }
        else
        {
            HideNpc(10);
        }

        fudi.gameObject.SetActive(isOpen);
    }

    private void OpenZhenyaoxing()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // Reads the boss record, which must be saved already. It uses the same three-state
            // text as the other activity menus.
            GangActivity zhenyaoActivity = GetActivity((int)GlobalDefine.GuildActivity.BOSS);
            bool isZhenyao = System.DateTime.UtcNow.AddHours(8) > zhenyaoActivity.openTime && System.DateTime.UtcNow.AddHours(8) < zhenyaoActivity.stopTime;
            string db = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "This activity is open at level 6 of the gang. Within 24 hours of activating the Suppress Demon Star, gang members can kill the Demon Star. Each person has one chance, and the reward is related to the amount of HP killed. It is recommended to form a team. Activate it once a week. Activating it requires consuming <color=yellow>{0}</color> gang funds." : "帮派6级开放此活动，开启镇妖星后24小时内帮派成员可以击杀妖星，每人1次机会，奖励与击杀血量有关，建议组队，每周可开启1次，开启需要消耗帮派资金<color=yellow>{0}</color>。", GuildActivityData.GetInstance.GetCapital((int)GlobalDefine.GuildActivity.BOSS));
            if (isZhenyao)
            {
                obj.SetContent(shiye.npcName, db + (PlatformAdaptManage.GetInstance.UseEnglish ? " The activity is currently underway." : "活动正在进行。"), true,null,null,null);
            }
            else if (System.DateTime.Compare(System.DateTime.UtcNow.AddHours(8), zhenyaoActivity.openTime) < 0)
            {
                obj.SetContent(shiye.npcName, string.Format("{0}将在{1}开始活动。", db, zhenyaoActivity.openTime.ToString("MM月dd日H时整")), true,null,null, string.Format("{0} The activity will start in ", db, zhenyaoActivity.openTime.ToString("MM/dd HH:mm")));
            }
            else
            {
                obj.SetContent(shiye.npcName, db, true,null,null,null);
            }

            // The scheduling options follow the same job 1 / job 2 rule, checked against the boss
            // start-post setting.
            byte job = Global.GetInstance.Fairyland.MyJob;
            //是否帮主或允许副帮主设置
            if (job == 1 || (job == 2 && GuildActivityData.GetInstance.GetStartPost((int)GlobalDefine.GuildActivity.BOSS) == 0))
            {
                obj.AddOption("设定开启时间", OpenZhenyaoSelectWeek, "Set opening time");
                obj.AddOption("切换自动设定开启时间", () => { GangEnc.GetOpenActivity((int)GlobalDefine.GuildActivity.BOSS, (byte)255, 0); }, "Switch automatic setting of opening time");
            }
            obj.AddOption("返回", OnShiye, "Return");
        });
    }

    void OnZhenyaoxing()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            // The Demon Star NPC's own dialog offers only the fight option, which sends the battle
            // request.
            obj.SetContent(zhenyao.npcName, "凌云的阳光，都快忘了，你们终于动手了！", true,null,null, "The sunshine is almost forgotten, you finally took action!");
            obj.AddOption("战斗", BattleZhenyao, "Fight");
        });
    }
    void BattleZhenyao()
    {
        // Sends the battle request directly; no result is handled in this class.
        GangEnc.GetzhenyaoXingBattle();
    }

    //镇妖星
    void OpenZhenyaoSelectWeek()
    {
        // Gang-level check for the boss activity, matching the bandit and Blessing Land pickers.
        if (Global.GetInstance.Fairyland.BangpaiLv < GuildActivityData.GetInstance.GetGuildLv((int)GlobalDefine.GuildActivity.BOSS))
        {
            GameBase.Msg("帮派等级不足", "Insufficient gang level", true);
            return;
        }

        List<byte> weekList = new List<byte>();
        string[] str = GuildActivityData.GetInstance.GetStartDay((int)GlobalDefine.GuildActivity.BOSS).Split(';');
        if (str[0] == "8")
        {
            for (byte i = 1; i < 8; i++)
            {
                weekList.Add(i);
            }
        }
        else
        {
            foreach (string week in str)
            {
                weekList.Add(byte.Parse(week));
            }
        }
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent(shiye.npcName, "请选择在每周几开启。",true,null,null, "Please choose which day of the week to open.");
            foreach (byte week in weekList)
            {
                byte selectWeek = week;
                // A chosen weekday leads to the boss hour picker.
                obj.AddOption(GetWeekName(selectWeek), () => { OpenZhenyaoSelectTime(selectWeek); });
            }
            obj.AddOption("返回", OpenZhenyaoxing, "Return");
        });
    }

    void OpenZhenyaoSelectTime(byte weekSelect)
    {
        List<byte> timeList = new List<byte>();
        foreach (string time in GuildActivityData.GetInstance.GetStartTime((int)GlobalDefine.GuildActivity.BOSS).Split(';'))
        {
            timeList.Add(byte.Parse(time));
        }

        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent(shiye.npcName, "请选择在几时开启。",true,null,null, "Please choose wich hour of the day to open");
            foreach (byte time in timeList)
            {
                byte selectTime = time;
                // Sends the boss activity id with the chosen hour and weekday.
                obj.AddOption(selectTime.ToString() + (PlatformAdaptManage.GetInstance.UseEnglish ? ":00" : "时"), () => { GangEnc.GetOpenActivity((int)GlobalDefine.GuildActivity.BOSS, selectTime, weekSelect); });
            }
            obj.AddOption("返回", OpenZhenyaoSelectWeek, "Return");
        });
    }

    public void ShowBossSet(bool isOpen)
    {
        zhenyao.gameObject.SetActive(isOpen);

        if (isOpen)
        {
            // The Demon Star uses NPC id 9.
            Global.GetInstance.Fairyland.AddNpc(9, zhenyao, true, true, true);
        }
        else
        {
            HideNpc(9);
        }

    }

    void OnDonate()
    {
        // The password from the prompt is unused; confirming sends the donation request.
        Global.GetInstance.Fairyland.UseItemPasswordSure("捐献20仙石可以获得60帮贡，增加600帮派资金，每日最多可捐献5次，你确定要捐献吗？", (string inputPassword) =>
        {
            GangEnc.GangDonate();
        }, false,"Donating 20 Immortal Stones can earn 60 Gang Contribution and increase Gang funds by 600. You can donate up to 5 times a day. Are you sure you want to donate?");
    }
    void OnTanhe()
    {
        // Confirming sends the impeachment request. Eligibility is not checked in this class.
        Global.GetInstance.Fairyland.UseItemPasswordSure("帮内比自己职位高的所有成员都离线超过15天后，可以弹劾帮主以使自己成为帮主，你确定要弹劾吗？", (string inputPassword) =>
        {
            GangEnc.Tanhe();
        }, false,"After all members in the gang who hold higher positions than you have been offline for more than 15 days, you can impeach the gang leader to make yourself the leader. Are you sure you want to impeach it?");
    }

    public void HideNpc(ushort npcId)
    {
        Transform npcObj;
        // Ids that are not in the NPC list are ignored.
        if (Global.GetInstance.Fairyland.npcList.TryGetValue(npcId, out npcObj))
        {
            NpcTrigger trigger = npcObj.GetComponent<NpcTrigger>();
            if (trigger != null)
            {
                // The navigation entry is removed only if the stored object carries an NpcTrigger.
                MyWorldLayer.GetInstance.RemoveNpcNav(trigger);
            }
            // The list entry is removed whether or not a trigger was found; the GameObject itself
            // is left as it is.
            Global.GetInstance.Fairyland.npcList.Remove(npcId);
        }
    }
}
