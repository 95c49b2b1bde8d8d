/*
 * Drives a level-gated practice window with seven-plus-one tabs. Tab 0 shows rules, tabs 1–6 show
 * the practice group for one level bracket, and tab 7 shows titles and total practice minutes. Tab
 * clicks and buttons send requests through LangyaFudiEnc. The public methods UpdatePanel,
 * PracticeBuyNumSuccess, OnGetTotalTime, StartPraticeSuccess and AddLangyaFudiChat then refresh
 * the shared fields and widgets from the data they are given. UpdateLogic counts practice minutes
 * locally while isIn is set, and a hold-to-talk button handles voice chat. AddComponentTts builds
 * a gesture and speech menu tree, and the window's methods move its cursor through the stored menu
 * ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 狼牙福地窗口
/// </summary>
public class LangyaFudiLayer : GameBase
{
    #region 数据成员
    /// <summary>
    /// Holds the rows of the practice group currently shown. It is cleared and refilled in place,
    /// never reassigned, so the same list object passed to CreateDynamicElement stays in use.
    /// </summary>
    private List<BiwuInfo> memberList = new List<BiwuInfo>(); //排位成员列表
    /// <summary>
    /// Tab index 0–7: 0 is rules, 7 is titles/total minutes, and 1–6 are level brackets as returned
    /// by GetTypeByRoleLv.
    /// </summary>
    private int nowType = 0; //当前窗口类型
    /// <summary>
    /// Index into memberList of the row picked through the gesture menu; the detail panel's Details
    /// and Challenge entries read it and check it against memberList.Count first.
    /// </summary>
    private int nowIndex = 0; //当前选中的成员下标
    /// <summary>
    /// Hours on the UTC+8 clock compared in UpdateLogic; minutes are counted only while the hour is
    /// greater than openTime.
    /// </summary>
    private int openTime = 17; //开放活动开始时间
    private int stopTime = 23; //开放活动结束时间
    /// <summary>
    /// Set only from the status passed to UpdateText; while true, UpdateLogic ticks the minute
    /// counter and the start button ends practice instead of beginning it.
    /// </summary>
    private bool isIn = false; //是否在修炼
    /// <summary>
    /// Minutes shown in useTimeText; UpdateText seeds it from the server total, then UpdateLogic
    /// adds one per observed minute change.
    /// </summary>
    private int useTime = 0; //今日累计修炼时间
    /// <summary>
    /// -1 means the total has not been fetched yet, so opening tab 7 requests it only once per
    /// window.
    /// </summary>
    private int totalTime = -1; //总修炼分钟数目
    /// <summary>
    /// Today's purchase count, used to price the next purchase at 50 stones per earlier purchase.
    /// </summary>
    private short everyDayBuyNum = 0; //购买挑战次数次数
    /// <summary>
    /// Last UTC+8 minute seen by UpdateLogic; a change against newRemaindTime is what marks one
    /// elapsed minute.
    /// </summary>
    private int oldRemaindTime = 0; //上一次修炼剩余时间
    private int newRemaindTime = 0; //最新修炼剩余时间

    /// <summary>
    /// Cached in Awake because UpdateLogic rewrites it every minute and the gesture menu reads it
    /// back as speech.
    /// </summary>
    private Text useTimeText = null;

    /// <summary>
    /// Gesture menu ids stay 0 until AddComponentTts assigns them; AddLangyaFudiChat checks
    /// voiceMenuId against 0 before moving its cursor.
    /// </summary>
    private int voiceMenuId = 0;
    private int part1DetailMenuId = 0;
    private int part2DetailMenuId = 0;
    private int part4DetailMenuId = 0;

    /// <summary>
    /// Message key of the voice chat entry last read aloud, or empty when that entry was text;
    /// Space and ReadVoiceMessages replay it.
    /// </summary>
    private string curVoice = "";
    #endregion

    #region 全局变量

    #endregion

    #region 脚本方法
    void Awake()
    {
        // Path lookups like this throw if the prefab hierarchy is renamed, so the child names
        // under Bg must match the code.
        useTimeText = transform.Find("Bg/Right/Other/Time").GetComponent<Text>();
    }
    #endregion

    #region 组件方法
    /// <summary>
    /// 界面初始化
    /// </summary>
    public override void Init()
    {
        // Listeners must be attached before UpdateVoice so the voice list is ready when rows are
        // built.
        ButtonAddListener();
        UpdateVoice();
    }

    /// <summary>
    /// Runs each logic tick but does work only once per minute change. For example, if
    /// oldRemaindTime is 14 and the clock reads 15, the counter advances once and oldRemaindTime
    /// becomes 15.
    /// </summary>
    public override void UpdateLogic()
    {
        if(isIn)
        {
            // Adding eight hours to UTC gives a fixed UTC+8 clock, independent of the device's
            // time zone.
            DateTime time = DateTime.UtcNow.AddHours(8);
            newRemaindTime = time.Minute;
            if(newRemaindTime != oldRemaindTime)
            {
                oldRemaindTime = newRemaindTime;
                // The end check comes first, so past stopTime the window closes instead of
                // counting another minute.
                if(stopTime < time.Hour)
                {
                    Msg("活动结束", "Event Ended");
                    GameObject.Destroy(gameObject);
                }
                else if(openTime < time.Hour)
                {
                    // Only the local display changes here; the value is replaced by the server
                    // total the next time UpdateText runs.
                    useTime += 1;
                    if(PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        useTimeText.text = string.Format("Accumulated practice time today: {0}",useTime);
                    }
                    else
                    {
                        useTimeText.text = string.Format("今天积累仙池修炼时间：{0}", useTime);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Wires the close button, the eight tab toggles, the start and shop buttons, and the three
    /// pointer events of the record button.
    /// </summary>
    void ButtonAddListener()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            GameObject.Destroy(gameObject);
        });
        // Only the player's own bracket toggle is made interactable; tabs 0 and 7 and the other
        // brackets keep whatever interactable state the prefab gives them.
        int myType = GetTypeByRoleLv();
        for(int i = 0; i < 8; i++)
        {
            // Copies the loop variable so each lambda captures its own tab number rather than the
            // final value of i.
            int index = i;
            Toggle toggle = transform.Find(string.Format("Bg/Left/{0}", index)).GetComponent<Toggle>();
            if(index != 0 && index != 7 && index == myType)
            {
                toggle.interactable = true;
            }
            // The click is taken from the EXUI component, not Toggle.onValueChanged, so clicking
            // an already selected tab still refreshes it.
            toggle.GetComponent<EXUI>().onClick.AddListener(() =>
            {
                OnToggleClick(index);
            });
        }
        transform.Find("Bg/Right/Other/StartBtn").GetComponent<Button>().onClick.AddListener(()=>
        {
            StartPratice();
        });
        transform.Find("Bg/Right/Other/ShopBtn").GetComponent<Button>().onClick.AddListener(()=>
        {
            PracticeBuyNum();
        });
        EXUI exui=transform.Find("Bg/Right/RecordVoiceBtn").GetComponent<EXUI>();
        Text stateText = transform.Find("Bg/Right/RecordVoiceBtn/Text").GetComponent<Text>();
        // Press starts recording, release sends it, and dragging off the button cancels it,
        // because the exit handler passes cancelRecord = true.
        exui.onPointerDown.AddListener(() =>
        {
            OnStartRecordVoice();
        });
        exui.onPointerUp.AddListener(() =>
        {
            OnStopRecordVoice();
        });
        exui.onPointerExit.AddListener(() =>
        {
            OnStopRecordVoice(true);
        });
    }

    /// <summary>
    /// 切换面板训话
    /// </summary>
    /// <param name="type"></param>
    void OnToggleClick(int type)
    {
        // Tabs 0 and 7 are open to everyone; brackets 1–6 only to a player whose level maps to
        // that bracket. For example, a level-75 player (bracket 3) is refused on tab 4.
        if(type != 0 && type != 7 && GetTypeByRoleLv() != type)
        {
            Msg("等级不符合无法进入", "Level requirement not met, cannot enter");
            return;
        }
        this.nowType = type;
        if(nowType == 0)
        {
            ActivePanel();
        }
        else if(nowType == 7)//总修炼分钟数
        {
            ActivePanel();
            if(this.totalTime == -1)
            {
                // Tab 7's panel is shown at once with the old text; OnGetTotalTime fills in the
                // minutes when called.
                LangyaFudiEnc.GetTotalTime();
            }
        }
        else
        {
            // Bracket tabs do not switch panels here; ActivePanel runs from UpdatePanel once the
            // group data arrives.
            LangyaFudiEnc.GetQueryPracticeGroup((byte)nowType);
        }
    }

    /// <summary>
    /// Shows exactly one of the Rule, Right and Chenghao panels for nowType. SetActive runs only
    /// when the target is hidden, but the gesture cursor is moved on every call.
    /// </summary>
    void ActivePanel()
    {
        GameObject rule = transform.Find("Bg/Rule").transform.gameObject;
        GameObject right = transform.Find("Bg/Right").transform.gameObject;
        GameObject chenghao = transform.Find("Bg/Chenghao").transform.gameObject;
        if(nowType == 0)
        {
            if(!rule.activeSelf)
            {
                rule.SetActive(true);
                right.SetActive(false);
                chenghao.SetActive(false);
            }
            // Moves the gesture cursor into the rules detail menu. For bracket tabs, UpdateMember
            // moves it into the member menu instead.
            JumpToLayer(part1DetailMenuId, -1, ScreenArea.Screen_PartI, true);
        }
        else if(nowType == 7)
        {
            if(!chenghao.activeSelf)
            {
                rule.SetActive(false);
                right.SetActive(false);
                chenghao.SetActive(true);
            }
            JumpToLayer(part4DetailMenuId, -1, ScreenArea.Screen_PartI, true);
        }
        else
        {
            if(!right.activeSelf)
            {
                rule.SetActive(false);
                right.SetActive(true);
                chenghao.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The bigRecord flag skips the label change. The label text is the only recording flag
    /// OnStopRecordVoice checks, so with bigRecord set, a later stop call neither sends nor
    /// cancels.
    /// </summary>
    public void OnStartRecordVoice(bool bigRecord=false)
    {
        Text stateText = transform.Find("Bg/Right/RecordVoiceBtn/Text").GetComponent<Text>();
        GameEnvironment.GetInstance.StartRecordVoice();
        // Channel 7 is written before any message is sent, which routes the recording to this
        // window's chat.
        Global.GetInstance.Fairyland.CurVoiceChannel = 7;
        if (!bigRecord)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                stateText.text = "Release to Send";
            }
            else
            {
                stateText.text = "松开发送";
            }
        }
    }

    /// <summary>
    /// Acts only if the label shows the "release" text, meaning a recording started through the
    /// normal path. Otherwise it just resets the label, which makes repeated exit and up events
    /// harmless.
    /// </summary>
    public void OnStopRecordVoice(bool cancelRecord=false)
    {
        Text stateText = transform.Find("Bg/Right/RecordVoiceBtn/Text").GetComponent<Text>();
        string curText = PlatformAdaptManage.GetInstance.UseEnglish ? "Release to Send" : "松开发送";
        if (stateText.text == curText)
        {
            if (false == cancelRecord)
            {
                GameEnvironment.GetInstance.StopRecordVoice();
            }
            else
            {
                GameEnvironment.GetInstance.CancelRecordVoice();
            }
        }
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            stateText.text = "Hold to Talk";
        }
        else
        {
            stateText.text = "按住说话";
        }
    }

    /// <summary>
    /// 购买挑战次数次数
    /// </summary>
    public void PracticeBuyNum()
    {
        // The price grows with today's purchase count. For example, with everyDayBuyNum = 2 the
        // prompt shows 100 stones for 5 challenges.
        string content = "";
        if(PlatformAdaptManage.GetInstance.UseEnglish)
        {
            content = string.Format("Spend <color=yellow>{0}</color> Immortal Stones to buy <color=yellow>5</color> challenges?",everyDayBuyNum*50);
        }
        else
        {
            content = string.Format("是否花费<color=yellow>{0}</color>仙石购买<color=yellow>5</color>次挑战次数？", everyDayBuyNum * 50);
        }
        // The password prompt's input is ignored; confirming the dialog is what sends the purchase
        // request.
        Global.GetInstance.Fairyland.UseItemPasswordSure(content, delegate (string inputPassword)
        {
            LangyaFudiEnc.GetPracticeBuyNum();
        });
    }

    /// <summary>
    /// Also called from UpdateText. The parameter shadows the field, so the assignment needs this.
    /// </summary>
    public void PracticeBuyNumSuccess(int num, short everyDayBuyNum)
    {
        this.everyDayBuyNum = everyDayBuyNum;
        if(PlatformAdaptManage.GetInstance.UseEnglish)
        {
            transform.Find("Bg/Right/Other/Number").GetComponent<Text>().text = string.Format("Remaining challenges: {0}", num);
        }
        else
        {
            transform.Find("Bg/Right/Other/Number").GetComponent<Text>().text = string.Format("剩余挑战次数：{0}", num);
        }
    }

    public void OnGetTotalTime(int time)
    {
        // Caching a non-negative value stops OnToggleClick from requesting the total again.
        this.totalTime = time;
        if(PlatformAdaptManage.GetInstance.UseEnglish)
        {
            transform.Find("Bg/Chenghao/Viewport/Content/7").GetComponent<Text>().text = "Total practice minutes: " + time;
        }
        else
        {
            transform.Find("Bg/Chenghao/Viewport/Content/7").GetComponent<Text>().text = "当前总修炼分钟数：" + time;
        }

    }

    /// <summary>
    /// 开始修炼
    /// </summary>
    public void StartPratice()
    {
        // The same button toggles practice: when already in, it asks to end. Otherwise it enforces
        // a one-second gap between start requests and refuses during battle.
        if(isIn)
        {
            LangyaFudiEnc.GetEndPractice();
        }
        else if(Time.time - lastReqStartTime < 1f)
        {
            Msg("点击太过频繁，请稍后再试", "Clicking too fast, please try again later");
        }
        else if(GameEnvironment.GetInstance.isInBattle)
        {
            Msg("战斗中不能开始修炼", "Cannot practice during battle");
        }
        else
        {
            // The timestamp is taken only when a request is actually sent, so refused clicks do
            // not extend the wait.
            lastReqStartTime = Time.time;
            LangyaFudiEnc.GetBeginPractice();
        }
    }
    /// <summary>
    /// Time.time of the last begin request; it starts at 0, so a click in the first second of play
    /// is also throttled.
    /// </summary>
    float lastReqStartTime;
    public void StartPraticeSuccess()
    {
        // On the rules tab nothing is refreshed. On other tabs a re-query runs after 0.25 s.
        if(nowType != 0)
        {
            AnimationMethod.GetInstance.DoInTime(() =>
            {
                // Unity's overloaded null check is true once the window's GameObject has been
                // destroyed during the delay, so the callback stops before touching transforms.
                if(this == null)
                {
                    return;
                }
                int myType = GetTypeByRoleLv();
                // If the player's level bracket differs from the open tab, the code selects the
                // correct tab, disables the old one, and queries the new bracket instead.
                if(myType != nowType)
                {
                    transform.Find(string.Format("Bg/Left/{0}", myType)).GetComponent<Toggle>().isOn = true;
                    transform.Find(string.Format("Bg/Left/{0}", nowType)).GetComponent<Toggle>().interactable = false;
                    nowType = myType;
                }
                LangyaFudiEnc.GetQueryPracticeGroup((byte)nowType);
            }, 0.25f);
        }
    }

    /// <summary>
    /// 界面信息刷新
    /// </summary>
    /// <param name="list"></param>
    /// <param name="status"></param>
    /// <param name="num"></param>
    /// <param name="energy"></param>
    /// <param name="totalMintues"></param>
    public void UpdatePanel(List<BiwuInfo> list, bool status, int num, int energy, int totalMintues, short everyDayBuyNum)
    {
        // Order matters: the panel is activated first, then memberList is filled, and then
        // UpdateText reads memberList.Count for the "n/7" title.
        ActivePanel();
        UpdateMember(list);
        UpdateText(status, num, energy, totalMintues, everyDayBuyNum);
    }

    /// <summary>
    /// 更新排位成员
    /// </summary>
    void UpdateMember(List<BiwuInfo> list)
    {
        // UIWarpContent reuses a few row objects and calls onInitializeItem with a data index; the
        // callback is assigned once and kept on later refreshes.
        UIWarpContent content = transform.Find("Bg/Right/Rank/ScrollView/Viewport").GetComponent<UIWarpContent>();
        if (null == content.onInitializeItem)
        {
            content.onInitializeItem = onInitMemberItem;
        }
        // Clearing the view before replacing memberList prevents rows from being initialized
        // against indices from the old list.
        content.ClearAll();
        memberList.Clear();
        memberList.AddRange(list);
        content.Init(memberList.Count, 0);
        // Moves the gesture cursor into the member menu whenever a group is shown.
        JumpToLayer(part2DetailMenuId, -1, ScreenArea.Screen_PartI, true);
    }

    /// <summary>
    /// 更新仙池聊天
    /// </summary>
    void UpdateVoice()
    {
        // The chat list lives on the global Fairyland object rather than in this window, so
        // messages received while the window is closed are shown on open.
        List<ChatInfo> voiceList = Global.GetInstance.Fairyland.langyaFudiChatList;
        UIWarpContent content = transform.Find("Bg/Right/VoiceList/Viewport").GetComponent<UIWarpContent>();
        if (null == content.onInitializeItem)
        {
            content.onInitializeItem = onInitVoiceItem;
        }
        content.ClearAll();
        content.Init(voiceList.Count, 0);
    }

    /// <summary>
    /// Copies server state into the fields and labels. When status is true, oldRemaindTime is set
    /// to the current minute so UpdateLogic counts the first minute only after the clock next
    /// changes.
    /// </summary>
    void UpdateText(bool status, int num, int energy, int totalMintues, short everyDayBuyNum)
    {
        GlobalHome globalHome = Global.GetInstance.Fairyland;
        if(status)
        {
            oldRemaindTime = DateTime.UtcNow.AddHours(8).Minute;
        }
        isIn = status;
        useTime = totalMintues;
        // The second number is a fixed 7, shown as a denominator for the group size.
        transform.Find("Bg/Right/Rank/TitleBg/Title4").GetComponent<Text>().text = string.Format("{0}/{1}", memberList.Count, 7);
        if(PlatformAdaptManage.GetInstance.UseEnglish)
        {
            transform.Find("Bg/Right/Other/State").GetComponent<Text>().text = string.Format("Status: {0}", isIn ? "Practicing" : "Idle");
            transform.Find("Bg/Right/Other/Energy").GetComponent<Text>().text = string.Format("Energy: {0}", energy);
            useTimeText.text = string.Format("Accumulated practice time today: {0}", useTime);
            transform.Find("Bg/Right/Other/StartBtn/Text").GetComponent<Text>().text = isIn ? "Cancel Practice" : "Start Practice";
        }
        else
        {
            transform.Find("Bg/Right/Other/State").GetComponent<Text>().text = string.Format("状态：{0}", isIn ? "修炼中" : "空闲中");
            transform.Find("Bg/Right/Other/Energy").GetComponent<Text>().text = string.Format("精力：{0}", energy);
            useTimeText.text = string.Format("今天积累仙池修炼时间：{0}", useTime);
            transform.Find("Bg/Right/Other/StartBtn/Text").GetComponent<Text>().text = isIn ? "取消修炼" : "开始修炼";
        }
        // Reuses the purchase callback to store the purchase count and refresh the
        // remaining-challenges label.
        PracticeBuyNumSuccess(num, everyDayBuyNum);
    }

    /// <summary>
    /// Fills one recycled member row. Clicking the row requests that player's rank info. The
    /// challenge button gets a listener only for other players; for the local player it is
    /// disabled.
    /// </summary>
    void onInitMemberItem(GameObject go, int dataIndex)
    {
        BiwuInfo data = memberList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = data.name;
        go.transform.Find("Level").GetComponent<Text>().text = data.level.ToString();
        go.transform.Find("Sect").GetComponent<Text>().text = EstablishData.GetInstance.GetSchoolNameBySchoolId(data.sect);
        // The row objects come from a recycling scroll list, so earlier handlers are removed
        // before this one is added.
        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        go.GetComponent<EXUI>().onClick.AddListener(()=>
        {
            ChatEnc.RankRoleInfo(data.id);
        });
        Button btn = go.transform.Find("Btn").GetComponent<Button>();
        btn.onClick.RemoveAllListeners();
        if(data.id == Global.GetInstance.Fairyland.RoleId)
        {
            // Nothing in this method sets interactable back to true, so a row object reused for
            // another player keeps the state it had before.
            btn.interactable = false;
        }
        else
        {
            btn.onClick.AddListener(()=>
            {
                LangyaFudiEnc.GetPracticeChallenge(data.id);
            });
        }
    }

    /// <summary>
    /// Guards against the view asking for an index beyond the global chat list, which can happen if
    /// the list shrinks before the view is reinitialized.
    /// </summary>
    void onInitVoiceItem(GameObject go, int dataIndex)
    {
        if (Global.GetInstance.Fairyland.langyaFudiChatList.Count <= dataIndex)
        {
            return;
        }
        ChatInfo data = Global.GetInstance.Fairyland.langyaFudiChatList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = data.senderName;
        EXUI exui = go.GetComponent<EXUI>();
        exui.onClick.RemoveAllListeners();
        // A senderId of 0 and the player's own id get no click action, so no info request is sent
        // for them.
        if (data.senderId != 0 && data.senderId != Global.GetInstance.Fairyland.RoleId)
        {
            exui.onClick.AddListener(()=>
            {
                ChatEnc.ReqRoleInfo(data.senderId, null, 0);
            });
        }
        if (data.bIsVoice)
        {
            Button btn = go.transform.Find("Voice").GetComponent<Button>();
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(()=>
            {
                GameEnvironment.GetInstance.VoiceDownloadRecord(data.msg);
            });
        }
    }

    /// <summary>
    /// Updates the view for a message at the head of the global chat list. This method does not
    /// insert into the list; it only trims the tail at 50 entries and shifts the view.
    /// </summary>
    public void AddLangyaFudiChat()
    {
        List<ChatInfo> voiceList = Global.GetInstance.Fairyland.langyaFudiChatList;
        UIWarpContent content = transform.Find("Bg/Right/VoiceList/Viewport").GetComponent<UIWarpContent>();
        // The scroll index and offset are read before the view changes, so fixedScrollPosition can
        // restore them one row lower after the insert.
        var tmpIndex = content.ScrollIndex;
        var offset = content.offsetScrollPosition();
        //限制最大表项
        if (voiceList.Count >= 50)
        {
            // At 50 or more entries the last one is removed from both the list and the view. For
            // example, 50 entries become 49 here.
            var idx = voiceList.Count - 1;
            voiceList.RemoveAt(idx);
            content.DelItem(idx);
        }
        content.AddItem(0);

        if (voiceMenuId != 0)
        {
            // Moves the gesture cursor down one so it stays on the same message after the insert,
            // capped at 50 to match the list limit.
            SetCurrentSound(voiceMenuId, Math.Min(GetCurrentSound(voiceMenuId, ScreenArea.Screen_PartI) + 1, 50), ScreenArea.Screen_PartI);
        }
        content.fixedScrollPosition(offset, tmpIndex + 1);
    }
    /// <summary>
    /// 根据玩家等级获取修炼类型
    /// </summary>
    int GetTypeByRoleLv()
    {
        // Maps level to bracket in 20-level steps from 30. Below 30 gives 0 (no bracket), 30–49
        // gives 1, 70–89 gives 3, and 130 or above gives 6. For example, level 75 gives bracket 3.
        GlobalHome globalHome = Global.GetInstance.Fairyland;
        int type = 0;
        if(globalHome.RoleLv >= 30)
        {
            if(globalHome.RoleLv < 50)
            {
                type = 1;
            }
            else if(globalHome.RoleLv < 70)
            {
                type = 2;
            }
            else if(globalHome.RoleLv < 90)
            {
                type = 3;
            }
            else if(globalHome.RoleLv < 110)
            {
                type = 4;
            }
            else if(globalHome.RoleLv < 130)
            {
                type = 5;
            }
            else
            {
                type = 6;
            }
        }
        return type;
    }
    /// <summary>
    /// 添加全局手势组件
    /// </summary>
    public override void AddComponentTts()
    {
        // Local, but captured by the member menu's lambda, which jumps into it after it is
        // assigned further down.
        int part3DetailMenuId = 0;
        int xianchiMenuId = 0;
        #region 左侧菜单
        // One entry per left tab. Selecting it sets isOn only for tabs the player may open, then
        // invokes the same EXUI click as a mouse click, so OnToggleClick still shows the refusal
        // message for other brackets.
        for (int i = 0; i < 8; i++)
        {
            int index = i;
            Toggle go = transform.Find(string.Format("Bg/Left/{0}",index)).GetComponent<Toggle>();
            CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
             {
                 if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                 {
                     cb.SoundString = go.transform.Find("Text").GetComponent<Text>().text;
                 }
                 else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                 {
                     if (index == 0 || index == 7 || GetTypeByRoleLv() == index)
                     {
                         go.isOn = true;
                     }
                     go.GetComponent<EXUI>().onClick.Invoke();
                 }
             }, ScreenArea.Screen_PartI, null, go.transform);
        }
        #endregion

        #region 窗口菜单
        // Four detail menus: rules, group view, member detail and titles. ActivePanel and
        // UpdateMember jump into the first, second and fourth; the member entry jumps into the
        // third.
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, area: ScreenArea.Screen_PartI, ctrl: GesturesElementControl.GEC_LR_SKIP);
        part2DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, area: ScreenArea.Screen_PartI, ctrl: GesturesElementControl.GEC_LR_SKIP);
        part3DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, area: ScreenArea.Screen_PartI, ctrl: GesturesElementControl.GEC_LR_SKIP);
        part4DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, area: ScreenArea.Screen_PartI, ctrl: GesturesElementControl.GEC_LR_SKIP);
        
        #region 修炼规则
        // One speech entry per child of the rules content. The children must be named by their
        // index ("0", "1", ...) for the Find call to succeed.
        for (int i = 0; i < transform.Find("Bg/Rule/Viewport/Content").childCount; i++)
        {
            int index = i;
            Text item = transform.Find(string.Format("Bg/Rule/Viewport/Content/{0}",index)).GetComponent<Text>();
            CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    // The text is read when spoken, not when built, so later edits to the label
                    // are picked up.
                    cb.SoundString = GlobalMethod.ReplaceSymbol(item.text);
                }
            }, area: ScreenArea.Screen_PartI, UIObject: item);
        }
        #endregion

        #region 修炼玩家
        // Dynamic entries map cursor positions to memberList indices. Reading speaks name, level
        // and faction; selecting records nowIndex and opens the member detail menu.
        xianchiMenuId = CreateDynamicElement(part2DetailMenuId, "仙池修炼玩家", "Xianchi Practice Players", (DGCallbackParams param) =>
        {
            BiwuInfo biwuInfo = memberList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string soundStr = string.Format("姓名{0}、等级{1}、门派{2}、点击可查看详细信息和进行挑战",
                    biwuInfo.name,
                    biwuInfo.level,
                    EstablishData.GetInstance.GetSchoolNameBySchoolId(biwuInfo.sect));
                string englishStr = string.Format("Name {0}, Level {1}, Faction {2}, click for details and challenge",
                    biwuInfo.name,
                    biwuInfo.level,
                    EstablishData.GetInstance.GetSchoolNameBySchoolId(biwuInfo.sect));
                PlatformAdaptManage.GetInstance.PlayTextSound(soundStr, englishStr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                nowIndex = param.Index;
                JumpToLayer(part3DetailMenuId, -1, ScreenArea.Screen_PartI, true);
            }
        }, memberList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, UIObject: transform.Find("Bg/Right/Rank/ScrollView/Viewport").GetComponent<UIWarpContent>());
        // Each label entry reads its Text at speech time, so values written later by UpdateText
        // and UpdateLogic are spoken current.
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("Bg/Right/Other/State").GetComponent<Text>().text;
            }
        }, area: ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/Right/Other/State"));
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("Bg/Right/Other/Energy").GetComponent<Text>().text;
            }
        }, area: ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/Right/Other/Energy"));
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("Bg/Right/Other/Number").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Selecting the count entry invokes the shop button, which opens the
                // password-confirmed purchase prompt.
                transform.Find("Bg/Right/Other/ShopBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, UIObject: transform.Find("Bg/Right/Other/Number"), objRef: null, DetailText: "点击打开商城购买挑战次数", EnDetailText: "Click to open shop and buy challenges");
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = useTimeText.text;
            }
        }, area: ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/Right/Other/Time"));
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("Bg/Right/Other/StartBtn/Text").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Invokes the real start button so the throttle, battle check and in/out toggle in
                // StartPratice apply to gesture use too.
                transform.Find("Bg/Right/Other/StartBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, UIObject: transform.Find("Bg/Right/Other/StartBtn").GetComponent<Button>(), DetailText: "可以参加和取消对应等级的仙池修炼", EnDetailText: "Can join or cancel practice for corresponding level");
        #endregion

        #region 语音聊天
        // Speaks each chat entry. For voice entries the message key is stored in curVoice so Space
        // can replay it; text entries clear curVoice. Selecting an entry requests the sender's
        // info unless the sender is the player or id 0.
        voiceMenuId = CreateDynamicElement(part2DetailMenuId,
            "仙池语音聊天", 
            "Xianchi Voice Chat", 
            (DGCallbackParams param) =>
            {
                ChatInfo voiceData = Global.GetInstance.Fairyland.langyaFudiChatList[param.Index];
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    string chatTitle = "：";
                    string chatContent = voiceData.msg;
                    if (voiceData.bIsVoice)
                    {
                        chatTitle = "发送了一条语音消息";
                        chatContent = "";
                        curVoice = voiceData.msg;
                    }
                    else
                    {
                        curVoice = "";
                    }
                    string soundString = string.Format("{0}{1}{2}", voiceData.senderName, chatTitle, chatContent);
                    string chatTitleEn = voiceData.bIsVoice ? " sent a voice message" : ": ";
                    string soundStringEn = string.Format("{0}{1}{2}", voiceData.senderName, chatTitleEn, voiceData.bIsVoice ? "" : voiceData.msg);
                    PlatformAdaptManage.GetInstance.PlayTextSound(soundString, soundStringEn);
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    if (voiceData.senderId > 0 && voiceData.senderId != Global.GetInstance.Fairyland.RoleId)
                    {
                        ChatEnc.ReqRoleInfo(voiceData.senderId, null, 0);
                    }
                }
            },
            Global.GetInstance.Fairyland.langyaFudiChatList,
            ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    OnStopRecordVoice(true);
                }
            },
            UIObject: transform.Find("Bg/Right/VoiceList/Viewport").GetComponent<UIWarpContent>(),
            DetailText: "修炼中的人才可以进行语音聊天",
            EnDetailText: "Only practicing players can voice chat");

        // A gesture alternative to holding the button. The first selection starts recording when
        // the label reads "hold", and the next one sends it. A down action cancels the recording.
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            Text stateText = transform.Find("Bg/Right/RecordVoiceBtn/Text").GetComponent<Text>();
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("Bg/Right/RecordVoiceBtn/Text").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                bool useEn = PlatformAdaptManage.GetInstance.UseEnglish;
                string curText = PlatformAdaptManage.GetInstance.UseEnglish ? "Hold to Talk" : "按住说话";
                if (stateText.text == curText)
                {
                    OnStartRecordVoice();
                }
                else
                {
                    OnStopRecordVoice();
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                OnStopRecordVoice(true);
            }
        }, UIObject: transform.Find("Bg/Right/RecordVoiceBtn").GetComponent<Button>(), DetailText: "修炼中的人才可以进行语音聊天", EnDetailText: "Only practicing players can voice chat");
        #endregion

        #region 仙池详细信息面板
        // Both detail actions check nowIndex against memberList.Count because a group refresh may
        // have shortened the list since the row was picked.
        CreateMenuElement(part3DetailMenuId, "详细信息", "Details", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if(cb.UpdateType == ActionCallBackUpdate.Update_cb_function && memberList.Count>nowIndex)
            {
                ChatEnc.RankRoleInfo(memberList[nowIndex].id);
            }
        }, area: ScreenArea.Screen_PartI);
        CreateMenuElement(part3DetailMenuId, "挑战", "Challenge", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (memberList.Count > nowIndex && memberList[nowIndex].id != Global.GetInstance.Fairyland.RoleId)
                {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Challenge Button" : "挑战按钮";
                }
                else
                {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Challenge Button, disabled" : "挑战按钮,不可点击";
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                if (memberList.Count > nowIndex && memberList[nowIndex].id != Global.GetInstance.Fairyland.RoleId)
                {
                    LangyaFudiEnc.GetPracticeChallenge(memberList[nowIndex].id);
                    // After a challenge the cursor returns to the member list at its remembered
                    // position.
                    JumpToLayer(xianchiMenuId, GetCurrentSound(xianchiMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                }
            }
        }, area: ScreenArea.Screen_PartI);
        #endregion
        
        #region 称号详细信息
        // Same index-named child rule as the rules section. Entry 7 is the label that
        // OnGetTotalTime fills.
        for (int i = 0; i < transform.Find("Bg/Chenghao/Viewport/Content").childCount; i++)
        {
            int index = i;
            Text item = transform.Find(string.Format("Bg/Chenghao/Viewport/Content/{0}", index)).GetComponent<Text>();
            CreateMenuElement(part4DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    cb.SoundString = item.text;
                }
            }, area: ScreenArea.Screen_PartI, UIObject: item);
        }
        #endregion
        
        #endregion
        //初始化为滚动界面的光标
        JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
    }
    /// <summary>
    /// Replays the stored voice message only when the gesture focus is inside the voice chat menu
    /// and the last entry read was a voice message.
    /// </summary>
    void ReadVoiceMessages()
    {
        Debug.Log("---ScreenI Two Fingers Up---");
        if(IsFocusBelongToParent(voiceMenuId, ScreenArea.Screen_PartI) && curVoice != "")
        {
            GameEnvironment.GetInstance.VoiceDownloadRecord(curVoice);
        }
    }
    /// <summary>
    /// Calls the base first so shared key handling runs. F2 starts recording, and Space does the
    /// same replay as ReadVoiceMessages.
    /// </summary>
    public override void KeyBoardEvent()
    {
        base.KeyBoardEvent();
        if (Input.GetKeyDown(KeyCode.F2))
        {
            OnStartRecordVoice();
        }
        else if (Input.GetKeyDown(KeyCode.Space))
        {
            if (IsFocusBelongToParent(voiceMenuId, ScreenArea.Screen_PartI) && curVoice != "")
            {
                GameEnvironment.GetInstance.VoiceDownloadRecord(curVoice);
            }
        }
    }
    #endregion
    #region 全局方法
    #endregion
}
