/*
 * Shows an activity calendar: Init wires the close button, four tab toggles, four activity-reward
 * buttons, sign-in and the reset-time label, and UpdatePanel takes the server's completion counts,
 * activity value, reward bit mask and boss counts. UpdatePanel stores these in fields, rebuilds
 * four id lists and gives each list's count to a UIWarpContent scroll view whose row callbacks
 * pass each id to onInitItem, so it must run before any row is filled. A reward click records
 * curRewardIndex before its request so OnGetReward can disable that button on reply.
 * AddComponentTts adds gesture and spoken-text elements that read the same rows and invoke the
 * same buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fields below are written by UpdatePanel and read later by the row callbacks, the GoBtn
/// closures and the reward gestures, so every one of them reflects the most recent UpdatePanel call
/// rather than live game state.
/// </summary>
public class ScheduleLayer : GameBase
{
    /// <summary>
    /// 活跃度奖励的索引
    /// </summary>
    private byte curRewardIndex = 0;
    /// <summary>
    /// 当前活跃度
    /// </summary>
    private byte actValue = 0;

    /// <summary>
    /// 当前7地图Boss剩余数量
    /// </summary>
    private byte map7BossNum = 0;
    /// <summary>
    /// 当前8地图Boss剩余数量
    /// </summary>
    private byte map8BossNum = 0;
    /// <summary>
    /// 当前9地图Boss剩余数量
    /// </summary>
    private byte map9BossNum = 0;
    /// <summary>
    /// 当前10地图首领剩余数量
    /// </summary>
    private byte map10BossNum = 0;
    /// <summary>
    /// 虚空之地Boss剩余数量
    /// </summary>
    private byte xukongBossNum = 0;

    /// <summary>
    /// 日常活动的完成次数
    /// </summary>
    private Dictionary<ushort, ushort> completionTimesDic = new Dictionary<ushort, ushort>();
    /// <summary>
    /// 日常任务
    /// </summary>
    private List<ushort> dailyIdList = new List<ushort>();
    /// <summary>
    /// 限时活动
    /// </summary>
    private List<ushort> limityIdList = new List<ushort>();
    /// <summary>
    /// 帮派活动
    /// </summary>
    private List<ushort> gangIdList = new List<ushort>();
    /// <summary>
    /// 休闲玩法
    /// </summary>
    private List<ushort> xiuxianIdList = new List<ushort>();

    /// <summary>
    /// 客户端与UTC+8时间的差值
    /// </summary>
    private TimeSpan localTimeSpan = DateTime.Now - DateTime.UtcNow.AddHours(8);

    #region dynamicBuild
    /// <summary>
    /// Plays the panel's sound clip through AudioManager; this override makes no other call.
    /// </summary>
    public override void PlayFinishSound()
    {
        // 活动面板
        AudioManager.PlayAudio("Sound/UI/Calendar");
    }
    #endregion

    #region InitUI
    /// <summary>
    /// 初始化UI
    /// </summary>
    public override void Init()
    {
        // 关闭
        this.transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(
            delegate ()
            {
                // Destroying the panel's GameObject closes it; the asynchronous sprite callbacks
                // further down check this != null because they can arrive after this has happened.
                Destroy(this.gameObject);
            }
        ));

        // 日常
        this.transform.Find("Bg/DailyToggle").GetComponent<Toggle>().onValueChanged.AddListener(new UnityEngine.Events.UnityAction<bool>(
            delegate (bool isOn)
            {
                // The delegate ignores isOn, so a toggle being switched off also calls
                // OnToggleClick with its own tab number; the tab left visible is the one from
                // whichever call runs last.
                OnToggleClick(1);
            }
        ));

        // 限时
        this.transform.Find("Bg/LimitToggle").GetComponent<Toggle>().onValueChanged.AddListener(new UnityEngine.Events.UnityAction<bool>(
            delegate (bool isOn)
            {
                OnToggleClick(2);
            }
        ));

        // 帮派
        this.transform.Find("Bg/GangToggle").GetComponent<Toggle>().onValueChanged.AddListener(new UnityEngine.Events.UnityAction<bool>(
            delegate (bool isOn)
            {
                OnToggleClick(3);
            }
        ));
        // 休闲
        this.transform.Find("Bg/XiuxianToggle").GetComponent<Toggle>().onValueChanged.AddListener(new UnityEngine.Events.UnityAction<bool>(
            delegate (bool isOn)
            {
                OnToggleClick(4);
            }
        ));

        // curRewardIndex is set before the request because OnGetReward uses it to find the button
        // to disable when the reply comes back; 201 to 204 go with Reward0 to Reward3 in that
        // order.
        this.transform.Find("Bg/Active/Reward0").GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(
            delegate ()
            {
                curRewardIndex = 0;
                RechargeEnc.GetRechargeReward(201);
            }
        ));
        this.transform.Find("Bg/Active/Reward1").GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(
            delegate ()
            {
                curRewardIndex = 1;
                RechargeEnc.GetRechargeReward(202);
            }
        ));
        this.transform.Find("Bg/Active/Reward2").GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(
            delegate ()
            {
                curRewardIndex = 2;
                RechargeEnc.GetRechargeReward(203);
            }
        ));
        this.transform.Find("Bg/Active/Reward3").GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(
            delegate ()
            {
                curRewardIndex = 3;
                RechargeEnc.GetRechargeReward(204);
            }
        ));

        // LoadAsset reports through a callback, so the panel may already be destroyed when it
        // fires; the this != null test uses Unity's overloaded null check to skip a destroyed
        // panel instead of touching a dead transform.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", "10002", delegate (UnityEngine.Object obj)
        {
            if (this != null)
            {
                this.transform.Find("Bg/Active/Reward0").GetComponent<Image>().sprite = obj as Sprite;
            }
        });
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", "12001", delegate (UnityEngine.Object obj)
        {
            if (this != null)
            {
                this.transform.Find("Bg/Active/Reward1").GetComponent<Image>().sprite = obj as Sprite;
            }
        });
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", "12237", delegate (UnityEngine.Object obj)
        {
            if (this != null)
            {
                this.transform.Find("Bg/Active/Reward2").GetComponent<Image>().sprite = obj as Sprite;
            }
        });
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", "13001", delegate (UnityEngine.Object obj)
        {
            if (this != null)
            {
                this.transform.Find("Bg/Active/Reward3").GetComponent<Image>().sprite = obj as Sprite;
            }
        });

        // 签到按钮
        this.transform.Find("Bg/signButton").GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(
            delegate ()
            {
                // Loads the scene named DailySign; the calendar panel is not destroyed here.
                GameEnvironment.GetInstance.LoadScene("DailySign");
            }
        ));

        // Starting from 0:00 in UTC+8 and shifting it with GetLocalTime gives the device-local
        // clock time of the UTC+8 midnight reset. On a UTC+9 device localTimeSpan is one hour, so
        // the label reads 1 and 0; minutes are printed without zero padding, so English shows
        // "1:0".
        int tempHour = 0;
        int tempMin = 0;
        GetLocalTime(ref tempHour, ref tempMin);
        this.transform.Find("Bg/Time").GetComponent<Text>().text = UseEnglish ? string.Format("Daily reset time: {0}:{1}", tempHour, tempMin) : string.Format("每日重置时间：{0}点{1}分", tempHour, tempMin);
    }

    /// <summary>
    /// 根据UTC+8时间获取本地时间（可传入的为参考时间结果）
    /// </summary>
    /// <param name="hour"></param>
    /// <param name="minutes"></param>
    private void GetLocalTime(ref int hour, ref int minutes)
    {
        // 这里 hour 和 minutes 存储的是接口传过来的时间段数据，要处理的时候也是存储在这里
        minutes = minutes + localTimeSpan.Minutes;
        // The minute part of the offset is applied first, with one borrow or carry into the hour.
        // Example at UTC+5:30, offset -2:30: input 12:50 becomes 20 minutes, then hour 12 - 2 =
        // 10, giving 10:20. Input 0:10 becomes -20, borrows to 40 with hour -1, then -1 - 2 = -3
        // wraps to 21, giving 21:40.
        if (minutes < 0)
        {
            minutes = minutes + 60;
            hour = hour - 1;
        }
        else if (minutes > 59)
        {
            minutes = minutes - 60;
            hour = hour + 1;
        }

        // Only the hour part of the offset is added here; a single wrap of 24 keeps the result in
        // 0 to 23 for inputs already in range, and the day change is dropped, so only the clock
        // time is kept.
        hour = hour + localTimeSpan.Hours;
        if (hour < 0)
        {
            hour = hour + 24;
        }
        else if (hour > 23)
        {
            hour = hour - 24;
        }
    }

    /// <summary>
    /// 更新界面
    /// </summary>
    /// <param name="completionTimesDic">活动Id，完成次数（16位：高位剩余，低位参数）</param>
    /// <param name="actValue">活跃度</param>
    /// <param name="actReward">活跃度奖励</param>
    /// <param name="map7BossNum">当前7地图Boss剩余数量</param>
    /// <param name="map8BossNum">当前8地图Boss剩余数量</param>
    /// <param name="map9BossNum">当前9地图Boss剩余数量</param>
    /// <param name="map10BossNum">当前10地图首领剩余数量</param>
    /// <param name="xukongBossNum">虚空之地Boss剩余数量</param>
    public void UpdatePanel(Dictionary<ushort, ushort> completionTimesDic, byte actValue, byte actReward, byte map7BossNum, byte map8BossNum, byte map9BossNum, byte map10BossNum, byte xukongBossNum)
    {
        // These copies feed the reward gestures (actValue) and the boss-count row texts built
        // later in onInitItem.
        this.actValue = actValue;
        this.map7BossNum = map7BossNum;
        this.map8BossNum = map8BossNum;
        this.map9BossNum = map9BossNum;
        this.map10BossNum = map10BossNum;
        this.xukongBossNum = xukongBossNum;

        // 活跃度信息更新
        this.transform.Find("Bg/ActiveBg/Text").GetComponent<Text>().text = actValue.ToString();
        // 150 activity points fill the bar; 90 gives 0.6, and Unity's Slider clamps any value
        // outside its range.
        this.transform.Find("Bg/Active/ActiveSlider").GetComponent<Slider>().value = actValue / 150f;
        // Set when at least one reward button ends up enabled, which triggers one prompt rather
        // than one per reward.
        bool hasReceive = false;
        for (int i = 0; i < 4; i++)
        {
            Button rb = this.transform.Find("Bg/Active/Reward" + i).GetComponent<Button>();
            // Bit i of actReward marks reward i as claimed, and reward i needs 30 × (i + 1)
            // points. With actReward 1 and actValue 70: Reward0 is claimed and disabled, Reward1
            // (60) is enabled, Reward2 (90) and Reward3 (120) stay disabled, and hasReceive
            // becomes true.
            rb.interactable = (actReward & (1 << i)) == 0 && (actValue >= (i + 1) * 30);
            if (rb.interactable)
            {
                hasReceive = true;
            }
        }
        // 弹窗提示
        if (hasReceive)
        {
            GameBase.Msg("有活跃度奖励可领取", "Activity rewards are available to claim");
        }

        // 检查是否签到了
        if ((actReward & (1 << 7)) == 0)
        {
            // Reached when bit 7 of actReward is clear; bits 0 to 3 hold the reward claims and bit
            // 7 is read as the sign-in state.
            GameBase.Msg("可签到", "Sign-in available");
        }

        // The caller's dictionary is kept by reference and read again whenever a row is filled or
        // a GoBtn is clicked. The lists are cleared so that repeated UpdatePanel calls rebuild
        // them instead of appending duplicates.
        this.completionTimesDic = completionTimesDic;
        dailyIdList.Clear();
        limityIdList.Clear();
        gangIdList.Clear();
        xiuxianIdList.Clear();
        // 日常任务中，将已完成的排到列表尾部
        List<ushort> tempIdList = ScheduleData.GetInstance.GetIdListByType(0).OrderBy(x => completionTimesDic.ContainsKey(x) && completionTimesDic[x] >= ScheduleData.GetInstance.GetAwardLimit(x)).ToList();
        // The OrderBy key is false for unfinished ids and true for ids whose count has reached the
        // award limit; false sorts before true and OrderBy is stable, so unfinished ids keep their
        // configured order and finished ones follow. Example: configured 1, 2, 3 with only 2
        // finished gives 1, 3, 2.
        dailyIdList.AddRange(tempIdList);
        if (!completionTimesDic.ContainsKey(21))
        {
            // onInitItem reads completionTimesDic[21] with the indexer, so id 21 is taken off the
            // daily list when the server sent no entry for it, which keeps that read from
            // throwing.
            dailyIdList.Remove(21);
        }
        // The other three categories keep their configured order with no sorting.
        limityIdList.AddRange(ScheduleData.GetInstance.GetIdListByType(1));
        gangIdList.AddRange(ScheduleData.GetInstance.GetIdListByType(2));
        xiuxianIdList.AddRange(ScheduleData.GetInstance.GetIdListByType(3));
        // 初始化日常任务
        UIWarpContent dailyContent = this.transform.Find("Bg/DailyScrollView/Viewport").GetComponent<UIWarpContent>();
        // Each scroll view gets its row callback and the row count of its list; the callbacks
        // index the list by dataIndex, so the lists must be filled before Init is called.
        dailyContent.onInitializeItem = onInitDailyItem;
        dailyContent.Init(dailyIdList.Count);
        // 初始化限时活动
        UIWarpContent limityContent = this.transform.Find("Bg/LimitScrollView/Viewport").GetComponent<UIWarpContent>();
        limityContent.onInitializeItem = onInitLimitItem;
        limityContent.Init(limityIdList.Count);
        // 初始化帮派活动
        UIWarpContent gangContent = this.transform.Find("Bg/GangScrollView/Viewport").GetComponent<UIWarpContent>();
        gangContent.onInitializeItem = onInitGangItem;
        gangContent.Init(gangIdList.Count);
        // 初始化休闲玩法
        UIWarpContent xiuxianContent = this.transform.Find("Bg/XiuxianScrollView/Viewport").GetComponent<UIWarpContent>();
        xiuxianContent.onInitializeItem = onInitXiuxianItem;
        xiuxianContent.Init(xiuxianIdList.Count);

        // 查定位
        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
    }

    /// <summary>
    /// 领取奖励反馈
    /// </summary>
    public void OnGetReward()
    {
        // The button is chosen only from the index the last reward click stored; actReward is not
        // read again here, so the bit mask state catches up only on the next UpdatePanel.
        Button rb = this.transform.Find("Bg/Active/Reward" + curRewardIndex).GetComponent<Button>();
        rb.interactable = false;
        GameBase.Msg("领取成功", "Claimed successfully");
    }

    private void onInitDailyItem(GameObject go, int dataIndex)
    {
        // dataIndex is the position in dailyIdList, whose order comes from the sort in
        // UpdatePanel.
        onInitItem(go, dailyIdList[dataIndex]);
    }

    private void onInitLimitItem(GameObject go, int dataIndex)
    {
        onInitItem(go, limityIdList[dataIndex]);
    }

    private void onInitGangItem(GameObject go, int dataIndex)
    {
        onInitItem(go, gangIdList[dataIndex]);
    }

    private void onInitXiuxianItem(GameObject go, int dataIndex)
    {
        onInitItem(go, xiuxianIdList[dataIndex]);
    }

    private void onInitItem(GameObject go, ushort id)
    {
        // Ins is read now and captured by the GoBtn closure below, which checks its team-follow
        // state at click time.
        GlobalHome Ins = Global.GetInstance.Fairyland;
        go.transform.Find("Name").GetComponent<Text>().text = ScheduleData.GetInstance.GetTitle(id);
        // These three texts are filled only for some ids further down, so they are blanked first;
        // a row object passed in again with another id would otherwise keep the previous id's
        // text.
        go.transform.Find("Number").GetComponent<Text>().text = "";
        go.transform.Find("OtherNumber").GetComponent<Text>().text = "";
        go.transform.Find("Time").GetComponent<Text>().text = "";
        // limitNumber is also the cap shown in the Number text; a value of 0 leaves Number blank.
        ushort limitNumber = ScheduleData.GetInstance.GetAwardLimit(id);

        // 部分活动只在特定星期开放（按UTC+8计算）
        if (id == 103 || id == 104 || id == 112 || id == 115 || id == 117)
        {
            // The open weekday is computed from UTC plus 8 hours, not from the device clock.
            // Example: Wednesday 23:00 UTC is Thursday 07:00 in UTC+8, so id 103 is closed and id
            // 115 is open; a closed day forces limitNumber to 0.
            bool bOpen = false;
            DateTime utcTime = DateTime.UtcNow;
            utcTime = utcTime.AddHours(8);
            DayOfWeek day = utcTime.DayOfWeek;

            if (id == 103) // 仙盟守卫战
            {
                bOpen = day == DayOfWeek.Wednesday;
            }
            else if (id == 104) // 世界首领守卫战
            {
                bOpen = day == DayOfWeek.Friday || day == DayOfWeek.Tuesday;
            }
            else if (id == 112) // 仙盟建设
            {
                bOpen = day == DayOfWeek.Sunday;
            }
            else if (id == 115) // 世界首领讨伐战
            {
                bOpen = day == DayOfWeek.Monday || day == DayOfWeek.Thursday;
            }
            else if (id == 117) // 世界首领攻坚战
            {
                bOpen = day == DayOfWeek.Saturday;
            }

            if (!bOpen)
            {
                limitNumber = 0;
            }
        }

        // Boss活动
        if (id == 114)
        {
            // Boss counts come from the fields set in UpdatePanel; English reads map names 7 and
            // 10 from MapData, while Chinese uses fixed names in the format string.
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = string.Format("{2}: {0}, {3}: {1}", map7BossNum, map10BossNum, MapData.GetInstance.GetMapName(7), MapData.GetInstance.GetMapName(10));
            }
            else
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = string.Format("落雪冰原剩余{0}，望月岛剩余{1}", map7BossNum, map10BossNum);
            }
        }
        else if (id == 105)
        {
            // Same pattern for maps 8 and 9, using map8BossNum and map9BossNum.
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = string.Format("{2}: {0}, {3}: {1}", map8BossNum, map9BossNum, MapData.GetInstance.GetMapName(8), MapData.GetInstance.GetMapName(9));
            }
            else
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = string.Format("惊鸿岭剩余{0}，烈焰谷剩余{1}", map8BossNum, map9BossNum);
            }
        }
        else if (id == 106)
        {
            // Map 11 is named through MapData in English; only xukongBossNum is shown.
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = string.Format("{1}: {0}", xukongBossNum, MapData.GetInstance.GetMapName(11));
            }
            else
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = string.Format("虚空之地剩余{0}", xukongBossNum);
            }
        }

        // 功德
        if (id == 21)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                // Id 21 shows its raw count against a fixed 6000 in the text; reaching this line
                // relies on UpdatePanel having kept 21 only when the server sent it.
                go.transform.Find("OtherNumber").GetComponent<Text>().text = string.Format("Merit earned today {0}, Limit 6000", completionTimesDic[id]);
            }
            else
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = string.Format("今日获得功德{0}，上限6000", completionTimesDic[id]);
            }
        }
        // 精力
        else if (id == 101)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                // Id 101 shows its dictionary value directly as remaining energy.
                go.transform.Find("OtherNumber").GetComponent<Text>().text = string.Format("Energy Remaining {0}", completionTimesDic[id]);
            }
            else
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = string.Format("剩余精力{0}", completionTimesDic[id]);
            }
        }
        // 修炼宝箱
        else if (id == 314)
        {
            // Id 314 packs two counts into one ushort: the high byte is chests opened, the low
            // byte is the pill bonus count. Example: 0x0302 (770) gives 3 and 2.
            ushort curCount = completionTimesDic[id];
            int highCount = curCount >> 8;
            int lowCount = curCount & 0xFF;
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = string.Format("Training Chests Opened Today {0}, Extra Bonus from Pills {1}", highCount, lowCount);
            }
            else
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = string.Format("今日开启修炼宝箱数量{0}，使用修炼丹获得额外加成数量{1}", highCount, lowCount);
            }
        }
        // 疑神殿
        else if (id == 316)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                // Id 316 shows its raw value against a fixed maximum of 10 written in the text.
                go.transform.Find("OtherNumber").GetComponent<Text>().text = string.Format("Today victory points {0}, with a maximum limit of 10", completionTimesDic[id]);
            }
            else
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = string.Format("今日已增加{0}点胜利场次进度，上限10", completionTimesDic[id]);
            }
        }

        // 开启时间
        string limitTime = ScheduleData.GetInstance.GetTime(id);
        // The config time is split on '|' into entries and each entry on '@' into a time part and
        // an optional weekday part. Example on a UTC+8 device: "12:00-13:00@3&7" becomes
        // "开启时间：每周三、日：12点0分到13点0分" or "Open time: Every Wednesday, Sunday: 12:0 to 13:0". Entries
        // with more than two '@' parts add nothing.
        if (!string.IsNullOrEmpty(limitTime))
        {
            StringBuilder timeStr = new StringBuilder();
            timeStr.Append(UseEnglish ? "Open time: " : "开启时间：");
            string[] timeArray = limitTime.Split('|');
            for (byte i = 0; i < timeArray.Length; i++)
            {
                string[] dsArray = timeArray[i].Split('@');
                // 只有两种配置格式："10:51&20:20|每日"或"12:00-13:00|3&7&8"，但有一个活动特殊配置是"0@1|每日"所以这里是1和2
                if (dsArray.Length == 1 || dsArray.Length == 2)
                {
                    string[] subArray;
                    // 如果是第一种格式
                    if (dsArray.Length == 1)
                    {
                        int sub = 0;
                        if (int.TryParse(dsArray[0], out sub))
                        {
                            int subHour = 0;
                            // A bare integer is read as a minute past every hour; only the minute
                            // part of the offset changes it, and the hour passed in is thrown
                            // away. Example at UTC+5:30: "30" becomes 0, shown as "每小时0分".
                            GetLocalTime(ref subHour, ref sub);
                            timeStr.Append(UseEnglish ? "Every hour at " + sub.ToString() + " minutes" : "每小时" + sub.ToString() + "分");
                            continue;
                        }
                        // A time part without weekdays reads as daily; English adds no word for
                        // it.
                        timeStr.Append(UseEnglish ? "" : "每日");
                    }
                    else
                    {
                        // Weekdays are '&'-separated numbers passed to GetWeekStr, which expects 1
                        // for Monday through 7 for Sunday; byte.Parse throws on anything
                        // non-numeric.
                        subArray = dsArray[1].Split('&');
                        timeStr.Append(UseEnglish ? "Every " : "每周");

                        for (byte x = 0; x < subArray.Length; x++)
                        {
                            timeStr.Append(GetWeekStr(byte.Parse(subArray[x])));
                            if (x < subArray.Length - 1)
                            {
                                timeStr.Append(UseEnglish ? ", " : "、");
                            }
                        }
                        timeStr.Append(UseEnglish ? ": " : "：");
                    }

                    // The time part is a '&'-separated list of slots, each either one "h:m" or
                    // "h:m-h:m"; every point is converted to device time separately.
                    subArray = dsArray[0].Split('&');
                    for (byte x = 0; x < subArray.Length; x++)
                    {
                        string[] aArray = subArray[x].Split('-');
                        for (byte j = 0; j < aArray.Length; j++)
                        {
                            if (j > 0)
                            {
                                timeStr.Append(UseEnglish ? " to " : "到");
                            }
                            // 转换为本地时间
                            string[] bArray = aArray[j].Split(':');
                            // Each point must be "h:m" with both numbers present, or int.Parse and
                            // the array index throw.
                            int h = int.Parse(bArray[0]);
                            int m = int.Parse(bArray[1]);
                            GetLocalTime(ref h, ref m);
                            timeStr.Append(UseEnglish ? h.ToString() + ":" + m.ToString() : h.ToString() + "点" + m.ToString() + "分");
                        }

                        // A separator goes between slots, not after the last one.
                        if (x < subArray.Length - 1)
                        {
                            timeStr.Append(UseEnglish ? ", " : "、");
                        }
                    }
                    // 如果不是最后一项
                    if (i < timeArray.Length - 1)
                    {
                        // The entry separator depends on the entry's position in the original
                        // split, so a skipped entry still counts toward that position.
                        timeStr.Append(UseEnglish ? "; " : "；");
                    }
                }
            }
            // Time stays empty when the config has no time string, and the spoken text for limited
            // and gang rows then omits it.
            go.transform.Find("Time").GetComponent<Text>().text = timeStr.ToString();
        }

        // 任务简要描述
        go.transform.Find("Describe").GetComponent<Text>().text = ScheduleData.GetInstance.GetDescribe(id);
        // 目前的完成次数
        ushort tempNumber = 0;

        // 确定是属于哪个大类
        ushort bigId = id;
        // Ids 305 to 307 have no count of their own and read the count stored under 304; a missing
        // key leaves tempNumber at 0.
        if (bigId >= 305 && bigId <= 307)
        {
            bigId = 304;
        }
        completionTimesDic.TryGetValue(bigId, out tempNumber);
        // 魂晶
        if (id == 315)
        {
            // Id 315 packs two values: bit 0 is the completion count and the remaining bits are
            // this week's remaining crystals. Example: 9 gives 4 remaining and count 1, so Number
            // shows "1/limit".
            int lastNumber = tempNumber >> 1;
            tempNumber = (ushort)(tempNumber & 1);
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = "Soul Crystals remaining this week " + lastNumber;
            }
            else
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = "本周剩余魂晶" + lastNumber;
            }
        }
        // 揭竿而起的时候
        if (limitNumber > 0)
        {
            if (id == 103 || id == 117)
            {
                // Ids 103 and 117 pack wins in the high byte and joins in the low byte, shown
                // against fixed caps of 2 and 5. Example: 0x0103 shows 1 win and 3 joins.
                int winNumber = tempNumber >> 8;
                int joinNumber = tempNumber & 0xFF;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    go.transform.Find("Number").GetComponent<Text>().text = string.Format("Wins {0}/2, Joined {1}/5", winNumber, joinNumber);
                }
                else
                {
                    go.transform.Find("Number").GetComponent<Text>().text = string.Format("胜场{0}/2，参与{1}/5", winNumber, joinNumber);
                }
            }
            else
            {
                // Shows done/limit such as "3/5"; the spoken text later turns the slash into a
                // limit phrase.
                go.transform.Find("Number").GetComponent<Text>().text = string.Format("{0}/{1}", tempNumber, limitNumber);
            }
        }

        // 世界首领
        if (id == 111)
        {
            // For id 111 the count is a map selector: 1 to 4 name where the boss appeared, and any
            // other value leaves OtherNumber blank. The same values pick the pathing target in the
            // GoBtn closure.
            if (tempNumber == 1)
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "World Boss Punisher has appeared in Snowfield" : "落雪冰原的世界首领·罚恶已出现";
            }
            else if (tempNumber == 2)
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "World Boss Melody has appeared in Jinghong Ridge" : "惊鸿岭的世界首领·音律已出现";
            }
            else if (tempNumber == 3)
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "World Boss GreenEye has appeared in Flame Valley" : "烈焰谷的世界首领·青眼已出现";
            }
            else if (tempNumber == 4)
            {
                go.transform.Find("OtherNumber").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "World Boss WhiteDragon has appeared in Moon Island" : "望月岛的世界首领·白龙已出现";
            }
        }

        // 前往按钮
        go.transform.Find("GoBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        // Listeners are removed first so a row object passed in again carries only this id's
        // handler. The closure captures id, tempNumber, limitNumber and Ins as they were when the
        // row was filled.
        go.transform.Find("GoBtn").GetComponent<Button>().onClick.AddListener(new UnityEngine.Events.UnityAction(
            delegate ()
            {
                if (Ins.IsFollowTeam)
                {
                    // Pathing is refused while the role follows a team.
                    GameBase.Msg("请先暂离或离开队伍", "Please leave the team temporarily or permanently first");
                    return;
                }
                // The completion cap only blocks ids below 10; every other id, including a
                // weekday-closed one whose limitNumber is 0, passes this check.
                if (id < 10 && tempNumber >= limitNumber)
                {
                    GameBase.Msg("完成次数已达到上限", "Max completion limit reached");
                    return;
                }
                // 这里需要根据NPCId去找到NPC对象
                // 对应地图传送之类的活动直接传送
                ushort npcId = ScheduleData.GetInstance.GetNpc(id);
                // npcId comes from config: 0 means no auto-pathing, except id 111, which picks its
                // target from tempNumber further down.
                if (npcId == 0 && id != 111)
                {
                    GameBase.Msg("当前活动无法自动寻路，请手动前往参加", "Auto-pathing not available for this activity, please go manually");
                    return;
                }
                // npcId 1 is a special case: id 106 traces to NPC 618 unless the role is already
                // in map 11, and every other id loads the Fly scene.
                if (npcId == 1)
                {
                    // 如果是虚空之地，特殊处理
                    if (id == 106)
                    {
                        if (Global.GetInstance.Fairyland.CurMapId == 11)
                        {
                            GameBase.Msg("请自行在虚空之地中寻找虚空之主", "Please find the Void Lord in the Void Land yourself");
                        }
                        else
                        {
                            // StartTraceNpc takes a "(map,x,z)" string, here built from NpcData
                            // for NPC 618.
                            RoleController.GetInstance.StartTraceNpc(string.Format("({0},{1},{2})", NpcData.GetInstance.GetMapId(618), NpcData.GetInstance.GetNpcPosX(618), NpcData.GetInstance.GetNpcPosZ(618)));
                        }
                    }
                    else
                    {
                        GameEnvironment.GetInstance.LoadScene("Fly");
                    }
                    // The panel is closed after every branch of the npcId 1 case, including the
                    // one that only shows a message.
                    Destroy(this.gameObject);
                    return;
                }
                string strId = null;
                // npcId values 3 to 12 give fixed "(map,x,z)" targets; this chain is tested before
                // id 111, so a 111 row with one of these npcIds uses the fixed target.
                if (npcId == 3)
                {
                    strId = "(6,528,337)";
                }
                else if (npcId == 4)
                {
                    strId = "(6,332,293)";
                }
                else if (npcId == 5)
                {
                    strId = "(3,37,159)";
                }
                else if (npcId == 6)
                {
                    strId = "(6,145,423)";
                }
                else if (npcId == 7)
                {
                    strId = "(6,119,289)";
                }
                else if (npcId == 8)
                {
                    strId = "(6,372,97)";
                }
                else if (npcId == 9)
                {
                    strId = "(8,330,337)";
                }
                else if (npcId == 10)
                {
                    strId = "(6,169,474)";
                }
                else if (npcId == 11)
                {
                    strId = "(2,101,98)";
                }
                else if (npcId == 12)
                {
                    strId = "(6,350,245)";
                }
                // 世界首领活动
                else if (id == 111)
                {
                    // Id 111 with any other npcId, including the 0 let through above, picks its
                    // map from tempNumber 1 to 4; any other value means the boss has not appeared
                    // and nothing is started.
                    if (tempNumber == 1)
                    {
                        strId = "(7,238,55)";
                    }
                    else if (tempNumber == 2)
                    {
                        strId = "(8,334,324)";
                    }
                    else if (tempNumber == 3)
                    {
                        strId = "(9,298,56)";
                    }
                    else if (tempNumber == 4)
                    {
                        strId = "(10,92,319)";
                    }
                    else
                    {
                        GameBase.Msg("活动还未开始", "Activity has not started yet");
                        return;
                    }
                }
                else
                {
                    // 帮派Boss单独处理
                    if (npcId == 2)
                    {
                        // Integer division pairs MyRole values: 1 and 2 give 1 (NPC 104), 3 and 4
                        // give 2 (204), 5 and 6 give 3 (304), 7 and 8 give 4 (404), and 0 or
                        // anything from 9 up falls to 502.
                        int nowMapId = (Ins.MyRole + 1) / 2;
                        if (nowMapId == 1)
                        {
                            npcId = 104;
                        }
                        else if (nowMapId == 2)
                        {
                            npcId = 204;
                        }
                        else if (nowMapId == 3)
                        {
                            npcId = 304;
                        }
                        else if (nowMapId == 4)
                        {
                            npcId = 404;
                        }
                        else
                        {
                            npcId = 502;
                        }
                    }
                    // Any remaining npcId, or the one chosen for npcId 2, is looked up in NpcData
                    // to build the "(map,x,z)" target string.
                    strId = string.Format("({0},{1},{2})", NpcData.GetInstance.GetMapId(npcId), NpcData.GetInstance.GetNpcPosX(npcId), NpcData.GetInstance.GetNpcPosZ(npcId));
                }
                // 执行寻路操作
                RoleController.GetInstance.StartTraceNpc(strId);
                // The panel closes once tracing starts, so the role is no longer behind the
                // calendar.
                Destroy(this.gameObject);
            }
        ));
    }

    /// <summary>
    /// Built once on first use; the language chosen then stays for later calls on this panel.
    /// </summary>
    private string[] weekDays = null;
    private string GetWeekStr(int day)
    {
        if (weekDays == null)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                weekDays = new string[] { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };
            }
            else
            {
                weekDays = new string[] { "一", "二", "三", "四", "五", "六", "日" };
            }
        }
        // day is 1-based: 1 maps to index 0 (Monday) and 7 to index 6 (Sunday), so only 1 to 7 are
        // in range.
        day--;
        return weekDays[day];
    }

    /// <summary>
    /// 根据传入的最小整数和最大整数返回在本地图中符合这个区间的NPC数量
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    private int NowMapNpcNumber(int min, int max)
    {
        // Counts npcList entries whose Transform name parses to an integer strictly between min
        // and max; a name that fails to parse gives 0, which counts only when min is negative. An
        // exception during enumeration ends the loop, and the count reached so far is returned.
        int number = 0;
        int npcId = 0;
        Dictionary<ushort, Transform> dic = Global.GetInstance.Fairyland.npcList;
        try
        {
            foreach (KeyValuePair<ushort, Transform> info in dic)
            {
                int.TryParse(info.Value.name, out npcId);
                if (npcId > min && npcId < max)
                {
                    number++;
                }
            }
        }
        catch (Exception)
        {

        }

        return number;
    }
    #endregion

    /// <summary>
    /// toggle切换页面
    /// </summary>
    /// <param name="type"></param>
    private void OnToggleClick(byte type)
    {
        // Exactly one scroll view is shown for types 1 to 4; any other value hides all four.
        this.transform.Find("Bg/DailyScrollView").gameObject.SetActive(type == 1);
        this.transform.Find("Bg/LimitScrollView").gameObject.SetActive(type == 2);
        this.transform.Find("Bg/GangScrollView").gameObject.SetActive(type == 3);
        this.transform.Find("Bg/XiuxianScrollView").gameObject.SetActive(type == 4);
    }

    /// <summary>
    /// 触摸反馈构建
    /// </summary>
    #region dynamicBuild
    public override void AddComponentTts()
    {
        // 日常任务
        CreateMainDynamicElement("日常任务", "Daily Tasks", delegate (DGCallbackParams param)
        {
            // The row is looked up by the name ScrollItem plus the gesture index under Content.
            // The spoken text joins name, counts, other info and description; "3/5" becomes ",
            // Completed 3, Limit 5".
            Transform itemTran = this.transform.Find(string.Format("Bg/DailyScrollView/Viewport/Content/ScrollItem{0}", param.Index));
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string tempStr;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    // 限制
                    string tempNumbers = itemTran.transform.Find("Number").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempNumbers))
                    {
                        tempNumbers = string.Format(", Completed {0}", tempNumbers.Replace("/", ", Limit "));
                    }
                    // 其它次数
                    string tempOtherNumbers = itemTran.transform.Find("OtherNumber").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempOtherNumbers))
                    {
                        tempOtherNumbers = ", " + tempOtherNumbers;
                    }
                    // 最终字符串拼接
                    tempStr = string.Format("{0}{1}{2}, {3}, Click to go", itemTran.transform.Find("Name").GetComponent<Text>().text, tempNumbers, tempOtherNumbers, itemTran.transform.Find("Describe").GetComponent<Text>().text);
                }
                else
                {
                    // 限制
                    string tempNumbers = itemTran.transform.Find("Number").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempNumbers))
                    {
                        tempNumbers = string.Format("，已完成次数{0}", tempNumbers.Replace("/", "，上限"));
                    }
                    // 其它次数
                    string tempOtherNumbers = itemTran.transform.Find("OtherNumber").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempOtherNumbers))
                    {
                        tempOtherNumbers = "，" + tempOtherNumbers;
                    }
                    tempStr = string.Format("{0}{1}{2}，{3}，点击立即前往", itemTran.transform.Find("Name").GetComponent<Text>().text, tempNumbers, tempOtherNumbers, itemTran.transform.Find("Describe").GetComponent<Text>().text);
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(tempStr, tempStr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // Invoking GoBtn runs the same closure a tap runs, with the same team, cap and
                // pathing checks.
                itemTran.transform.Find("GoBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, dailyIdList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, OnDailyTabGesture, null, (this.transform.Find("Bg/DailyScrollView/Viewport").GetComponent<UIWarpContent>()));
        // 限时活动
        CreateMainDynamicElement("限时活动", "Limited Events", delegate (DGCallbackParams param)
        {
            // Limited rows also speak the Time text, inserted before the description through the
            // {4} placeholder.
            Transform itemTran = this.transform.Find(string.Format("Bg/LimitScrollView/Viewport/Content/ScrollItem{0}", param.Index));
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string tempStr;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    // 限制
                    string tempNumbers = itemTran.transform.Find("Number").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempNumbers))
                    {
                        tempNumbers = string.Format(", Completed {0}", tempNumbers.Replace("/", ", Limit "));
                    }
                    // 其它次数
                    string tempOtherNumbers = itemTran.transform.Find("OtherNumber").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempOtherNumbers))
                    {
                        tempOtherNumbers = ", " + tempOtherNumbers;
                    }
                    // 时间
                    string tempTime = itemTran.transform.Find("Time").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempTime))
                    {
                        tempTime = ", " + tempTime;
                    }
                    // 最终字符串拼接
                    tempStr = string.Format("{0}{1}{2}{4}, {3}, Click to go", itemTran.transform.Find("Name").GetComponent<Text>().text, tempNumbers, tempOtherNumbers, itemTran.transform.Find("Describe").GetComponent<Text>().text, tempTime);
                }
                else
                {
                    // 限制
                    string tempNumbers = itemTran.transform.Find("Number").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempNumbers))
                    {
                        tempNumbers = string.Format("，已完成次数{0}", tempNumbers.Replace("/", "，上限"));
                    }
                    // 其它次数
                    string tempOtherNumbers = itemTran.transform.Find("OtherNumber").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempOtherNumbers))
                    {
                        tempOtherNumbers = "，" + tempOtherNumbers;
                    }
                    // 时间
                    string tempTime = itemTran.transform.Find("Time").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempTime))
                    {
                        tempTime = "，" + tempTime;
                    }
                    tempStr = string.Format("{0}{1}{2}{4}，{3}，点击立即前往", itemTran.transform.Find("Name").GetComponent<Text>().text, tempNumbers, tempOtherNumbers, itemTran.transform.Find("Describe").GetComponent<Text>().text, tempTime);
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(tempStr, tempStr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                itemTran.transform.Find("GoBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, limityIdList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, OnLimitTabGesture, null, (this.transform.Find("Bg/LimitScrollView/Viewport").GetComponent<UIWarpContent>()));
        // 帮派活动
        CreateMainDynamicElement("帮派活动", "Gang Events", delegate (DGCallbackParams param)
        {
            // Gang rows use the same format as limited rows, Time text included.
            Transform itemTran = this.transform.Find(string.Format("Bg/GangScrollView/Viewport/Content/ScrollItem{0}", param.Index));
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string tempStr;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    // 限制
                    string tempNumbers = itemTran.transform.Find("Number").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempNumbers))
                    {
                        tempNumbers = string.Format(", Completed {0}", tempNumbers.Replace("/", ", Limit "));
                    }
                    // 其它次数
                    string tempOtherNumbers = itemTran.transform.Find("OtherNumber").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempOtherNumbers))
                    {
                        tempOtherNumbers = ", " + tempOtherNumbers;
                    }
                    // 时间
                    string tempTime = itemTran.transform.Find("Time").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempTime))
                    {
                        tempTime = ", " + tempTime;
                    }
                    // 最终字符串拼接
                    tempStr = string.Format("{0}{1}{2}{4}, {3}, Click to go", itemTran.transform.Find("Name").GetComponent<Text>().text, tempNumbers, tempOtherNumbers, itemTran.transform.Find("Describe").GetComponent<Text>().text, tempTime);
                }
                else
                {
                    // 限制
                    string tempNumbers = itemTran.transform.Find("Number").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempNumbers))
                    {
                        tempNumbers = string.Format("，已完成次数{0}", tempNumbers.Replace("/", "，上限"));
                    }
                    // 其它次数
                    string tempOtherNumbers = itemTran.transform.Find("OtherNumber").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempOtherNumbers))
                    {
                        tempOtherNumbers = "，" + tempOtherNumbers;
                    }
                    // 时间
                    string tempTime = itemTran.transform.Find("Time").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempTime))
                    {
                        tempTime = "，" + tempTime;
                    }
                    tempStr = string.Format("{0}{1}{2}{4}，{3}，点击立即前往", itemTran.transform.Find("Name").GetComponent<Text>().text, tempNumbers, tempOtherNumbers, itemTran.transform.Find("Describe").GetComponent<Text>().text, tempTime);
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(tempStr, tempStr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                itemTran.transform.Find("GoBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, gangIdList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, OnGangTabGesture, null, (this.transform.Find("Bg/GangScrollView/Viewport").GetComponent<UIWarpContent>()));
        // 休闲玩法
        CreateMainDynamicElement("休闲活动", "Leisure Events", delegate (DGCallbackParams param)
        {
            // Leisure rows use the daily format and leave out the Time text.
            Transform itemTran = this.transform.Find(string.Format("Bg/XiuxianScrollView/Viewport/Content/ScrollItem{0}", param.Index));
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string tempStr;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    // 限制
                    string tempNumbers = itemTran.transform.Find("Number").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempNumbers))
                    {
                        tempNumbers = string.Format(", Completed {0}", tempNumbers.Replace("/", ", Limit "));
                    }
                    // 其它次数
                    string tempOtherNumbers = itemTran.transform.Find("OtherNumber").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempOtherNumbers))
                    {
                        tempOtherNumbers = ", " + tempOtherNumbers;
                    }
                    // 最终字符串拼接
                    tempStr = string.Format("{0}{1}{2}, {3}, Click to go", itemTran.transform.Find("Name").GetComponent<Text>().text, tempNumbers, tempOtherNumbers, itemTran.transform.Find("Describe").GetComponent<Text>().text);
                }
                else
                {
                    // 限制
                    string tempNumbers = itemTran.transform.Find("Number").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempNumbers))
                    {
                        tempNumbers = string.Format("，已完成次数{0}", tempNumbers.Replace("/", "，上限"));
                    }
                    // 其它次数
                    string tempOtherNumbers = itemTran.transform.Find("OtherNumber").GetComponent<Text>().text;
                    if (!string.IsNullOrEmpty(tempOtherNumbers))
                    {
                        tempOtherNumbers = "，" + tempOtherNumbers;
                    }
                    tempStr = string.Format("{0}{1}{2}，{3}，点击立即前往", itemTran.transform.Find("Name").GetComponent<Text>().text, tempNumbers, tempOtherNumbers, itemTran.transform.Find("Describe").GetComponent<Text>().text);
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(tempStr, tempStr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                itemTran.transform.Find("GoBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, xiuxianIdList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, OnXiuxianTabGesture, null, (this.transform.Find("Bg/XiuxianScrollView/Viewport").GetComponent<UIWarpContent>()));
        // 活跃度奖励
        int subMenuId = CreateMainMenuElement("活跃度奖励", "Activity Rewards", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, this.transform.Find("Bg/Active"));
        // Reward0 to Reward3 are read by OnReward0Gesture to OnReward3Gesture against thresholds of
        // 30, 60, 90 and 120. These must match the check in UpdatePanel.
        CreateMenuElement(subMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, OnActiveValueGesture, ScreenArea.Screen_PartI, null, this.transform.Find("Bg/ActiveBg"));
        // Each reward element's callback chooses its spoken text from actValue and the button's
        // interactable state set in UpdatePanel.
        CreateMenuElement(subMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, OnReward0Gesture, ScreenArea.Screen_PartI, null, this.transform.Find("Bg/Active/Reward0"));
        CreateMenuElement(subMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, OnReward1Gesture, ScreenArea.Screen_PartI, null, this.transform.Find("Bg/Active/Reward1"));
        CreateMenuElement(subMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, OnReward2Gesture, ScreenArea.Screen_PartI, null, this.transform.Find("Bg/Active/Reward2"));
        CreateMenuElement(subMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, OnReward3Gesture, ScreenArea.Screen_PartI, null, this.transform.Find("Bg/Active/Reward3"));
        // 签到按钮
        CreateMainMenuElement("签到", "Sign In", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, this.transform.Find("Bg/signButton").GetComponent<Button>());
        // 每日刷新时间
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, OnRefreshTimeGesture, ScreenArea.Screen_PartI, null, this.transform.Find("Bg/Time"));

        // 查定位
        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
    }

    /// <summary>
    /// 切换到日常页签
    /// </summary>
    /// <param name="cb"></param>
    private void OnDailyTabGesture(ref GesturesCb cb)
    {
        // Only the spoken-text update switches tabs; turning the toggle on fires its
        // onValueChanged and so OnToggleClick. A toggle already on fires nothing, because Unity's
        // Toggle ignores setting the same value.
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            this.transform.Find("Bg/DailyToggle").GetComponent<Toggle>().isOn = true;
        }
    }

    /// <summary>
    /// 切换到限时页签
    /// </summary>
    /// <param name="cb"></param>
    private void OnLimitTabGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            this.transform.Find("Bg/LimitToggle").GetComponent<Toggle>().isOn = true;
        }
    }

    /// <summary>
    /// 切换到帮派页签
    /// </summary>
    /// <param name="cb"></param>
    private void OnGangTabGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            this.transform.Find("Bg/GangToggle").GetComponent<Toggle>().isOn = true;
        }
    }

    /// <summary>
    /// 切换到休闲页签
    /// </summary>
    /// <param name="cb"></param>
    private void OnXiuxianTabGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            this.transform.Find("Bg/XiuxianToggle").GetComponent<Toggle>().isOn = true;
        }
    }

    /// <summary>
    /// 活跃度centent
    /// </summary>
    /// <param name="cb"></param>
    private void OnActiveValueGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                // Reads the label written by UpdatePanel, not the actValue field, so it speaks
                // whatever that label last showed.
                cb.SoundString = "Current Activity Value " + this.transform.Find("Bg/ActiveBg/Text").GetComponent<Text>().text;
            }
            else
            {
                cb.SoundString = "当前活跃度" + this.transform.Find("Bg/ActiveBg/Text").GetComponent<Text>().text;
            }
        }
    }

    /// <summary>
    /// 活版领取奖励btn
    /// </summary>
    /// <param name="cb"></param>
    private void OnReward0Gesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                // Three states: below 30 points; at 30 or more with the button disabled, read as
                // already claimed; otherwise claimable.
                if (actValue < 30)
                {
                    cb.SoundString = "Level 1 Activity Reward, requires 30 activity value, grants 1 random Gem";
                }
                else if (!this.transform.Find("Bg/Active/Reward0").GetComponent<Button>().interactable)
                {
                    cb.SoundString = "Level 1 Activity Reward, already claimed";
                }
                else
                {
                    cb.SoundString = "Level 1 Activity Reward, click to claim, grants 1 random Gem";
                }
            }
            else
            {
                if (actValue < 30)
                {
                    cb.SoundString = "一级活跃度奖励，领取需要30活跃度，领取可随机获得1个宝石";
                }
                else if (!this.transform.Find("Bg/Active/Reward0").GetComponent<Button>().interactable)
                {
                    cb.SoundString = "一级活跃度奖励，已经领取";
                }
                else
                {
                    cb.SoundString = "一级活跃度奖励，点击领取，领取可随机获得1个宝石";
                }
            }
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            // onClick.Invoke does not check interactable, so these tests are what stop an early or
            // repeated claim; the invoked listener from Init sets curRewardIndex and sends the
            // request.
            if (actValue < 30)
            {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Requires 30 activity value" : "领取需要30活跃度";
            }
            else if (!this.transform.Find("Bg/Active/Reward0").GetComponent<Button>().interactable)
            {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Already claimed" : "已经领取";
            }
            else
            {
                this.transform.Find("Bg/Active/Reward0").GetComponent<Button>().onClick.Invoke();
            }
        }
    }

    /// <summary>
    /// 活版领取奖励btn
    /// </summary>
    /// <param name="cb"></param>
    private void OnReward1Gesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                // Same three states as Reward0 with a threshold of 60.
                if (actValue < 60)
                {
                    cb.SoundString = "Level 2 Activity Reward, requires 60 activity value, grants 1 Cultivation Pill, gain extra 100 vitality after  open realm system";
                }
                else if (!this.transform.Find("Bg/Active/Reward1").GetComponent<Button>().interactable)
                {
                    cb.SoundString = "Level 2 Activity Reward, already claimed";
                }
                else
                {
                    cb.SoundString = "Level 2 Activity Reward, click to claim, grants 1 Cultivation Pill, gain extra 100 vitality after open realm system";
                }
            }
            else
            {
                if (actValue < 60)
                {
                    cb.SoundString = "二级活跃度奖励，领取需要60活跃度，领取可获得1个修炼丹，飞升后可额外获得100活力";
                }
                else if (!this.transform.Find("Bg/Active/Reward1").GetComponent<Button>().interactable)
                {
                    cb.SoundString = "二级活跃度奖励，已经领取";
                }
                else
                {
                    cb.SoundString = "二级活跃度奖励，点击领取，领取可获得1个修炼丹，飞升后可额外获得100活力";
                }
            }
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            if (actValue < 60)
            {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Requires 60 activity value" : "领取需要60活跃度";
            }
            else if (!this.transform.Find("Bg/Active/Reward1").GetComponent<Button>().interactable)
            {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Already claimed" : "已经领取";
            }
            else
            {
                this.transform.Find("Bg/Active/Reward1").GetComponent<Button>().onClick.Invoke();
            }
        }
    }

    /// <summary>
    /// 活版领取奖励btn
    /// </summary>
    /// <param name="cb"></param>
    private void OnReward2Gesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                // Same three states with a threshold of 90.
                if (actValue < 90)
                {
                    cb.SoundString = "Level 3 Activity Reward, requires 90 activity value, grants 1 Role Experience Insights";
                }
                else if (!this.transform.Find("Bg/Active/Reward2").GetComponent<Button>().interactable)
                {
                    cb.SoundString = "Level 3 Activity Reward, already claimed";
                }
                else
                {
                    cb.SoundString = "Level 3 Activity Reward, click to claim, grants 1 Role Experience Insights";
                }
            }
            else
            {
                if (actValue < 90)
                {
                    cb.SoundString = "三级活跃度奖励，领取需要90活跃度，领取可获得1个角色经验心得";
                }
                else if (!this.transform.Find("Bg/Active/Reward2").GetComponent<Button>().interactable)
                {
                    cb.SoundString = "三级活跃度奖励，已经领取";
                }
                else
                {
                    cb.SoundString = "三级活跃度奖励，点击领取，领取可获得1个角色经验心得";
                }
            }
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            if (actValue < 90)
            {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Requires 90 activity value" : "领取需要90活跃度";
            }
            else if (!this.transform.Find("Bg/Active/Reward2").GetComponent<Button>().interactable)
            {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Already claimed" : "已经领取";
            }
            else
            {
                this.transform.Find("Bg/Active/Reward2").GetComponent<Button>().onClick.Invoke();
            }
        }
    }

    /// <summary>
    /// 活版领取奖励btn
    /// </summary>
    /// <param name="cb"></param>
    private void OnReward3Gesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                // Same three states with a threshold of 120.
                if (actValue < 120)
                {
                    cb.SoundString = "Level 4 Activity Reward, requires 120 activity value, grants 2 Snow Scrolls";
                }
                else if (!this.transform.Find("Bg/Active/Reward3").GetComponent<Button>().interactable)
                {
                    cb.SoundString = "Level 4 Activity Reward, already claimed";
                }
                else
                {
                    cb.SoundString = "Level 4 Activity Reward, click to claim, grants 2 Snow Scrolls";
                }
            }
            else
            {
                if (actValue < 120)
                {
                    cb.SoundString = "四级活跃度奖励，领取需要120活跃度，领取可获得2个落雪之卷";
                }
                else if (!this.transform.Find("Bg/Active/Reward3").GetComponent<Button>().interactable)
                {
                    cb.SoundString = "四级活跃度奖励，已经领取";
                }
                else
                {
                    cb.SoundString = "四级活跃度奖励，点击领取，领取可获得2个落雪之卷";
                }
            }
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            if (actValue < 120)
            {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Requires 120 activity" : "领取需要120活跃度";
            }
            else if (!this.transform.Find("Bg/Active/Reward3").GetComponent<Button>().interactable)
            {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Already claimed" : "已经领取";
            }
            else
            {
                this.transform.Find("Bg/Active/Reward3").GetComponent<Button>().onClick.Invoke();
            }
        }
    }

    /// <summary>
    /// 每日刷新时间
    /// </summary>
    /// <param name="cb"></param>
    private void OnRefreshTimeGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            // Speaks the reset-time label exactly as Init wrote it.
            cb.SoundString = this.transform.Find("Bg/Time").GetComponent<Text>().text;
        }
    }
    #endregion
}
