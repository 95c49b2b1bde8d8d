/*
 * Shows the match table for one gang battle, chosen by battleID: Init wires the close and refresh
 * buttons and asks GangEnc for the table, and UpdateMemberIdList takes a list of matches, copies
 * it into tableList, settles results and rebuilds the virtual scroll list. InitBattleResult sets
 * each match's result from its scores, the battle's rules and the weekly end time. onInitTableItem
 * fills one scroll row from tableList by index, and AddComponentTts builds spoken text for the
 * same rows and the title. tableList is created once in Init and then only cleared and refilled.
 */
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class GangBattleTableLayer : GameBase
{
    [SerializeField]
    Sprite win;
    [SerializeField]
    Sprite fault;
    [SerializeField]
    Sprite tie;

    /// <summary>
    /// Created once in Init and refilled in place, so the same list object handed to
    /// CreateMainDynamicElement in AddComponentTts always holds the current matches.
    /// </summary>
    List<GangBattleTable> tableList; // 帮派表格列表数据

    /// <summary>
    /// Selects the request, the title and the result rules; only 1 and 2 get a title and result
    /// rules, and any other value leaves the title empty and results untouched.
    /// </summary>
    public byte battleID;

    // Use this for initialization
    // 在此处对组件进行绑定、事件添加
    public override void Init()
    {
        //数据初始化
        tableList = new List<GangBattleTable>();

        //添加事件监听
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            Object.Destroy(gameObject);
        });

        // The scroll view calls onInitTableItem with a row object and an index into tableList for
        // each row it fills.
        transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitTableItem;

        transform.Find("Bg/Refresh").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            GangEnc.GetBattleTable(battleID);
        });

        // Initial request uses whatever battleID holds when Init runs; the refresh button repeats
        // the same request.
        GangEnc.GetBattleTable(battleID);
    }

    public void UpdateMemberIdList(List<GangBattleTable> tableList)
    {
        string title = string.Empty;
        if (battleID == 1)
        {
            title = PlatformAdaptManage.GetInstance.UseEnglish ? "Mirror Fate Match List" : "镜中缘对阵表";
        }
        else if (battleID == 2)
        {
            title = PlatformAdaptManage.GetInstance.UseEnglish ? "Ice and Fire Match List" : "冰火战歌对阵表";
        }
        transform.Find("Bg/Title").GetComponent<Text>().text = title;

        //清除旧数据
        this.tableList.Clear();
        // The field is cleared and refilled rather than replaced; the parameter shadows the field,
        // so the count used below is the parameter's, which equals the field's after the copy.
        this.tableList.AddRange(tableList);
        // Results are set before the scroll view is rebuilt, so rows drawn by Init already see
        // them.
        InitBattleResult();
        transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>().ClearAll();
        transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>().Init(tableList.Count, 0);

        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
    }

    public void InitBattleResult()
    {
        foreach (GangBattleTable tb in tableList)
        {
            bool isOpen = false;
            int startDay = GuildBattleData.GetInstance.GetStartDay(battleID);
            // Maps a configured 7 to 0 so it lines up with DayOfWeek, where Sunday is 0.
            startDay = (startDay == 7) ? 0 : startDay;
            // Clock is shifted to UTC+8 so day and hour checks use that time zone regardless of
            // the device.
            DateTime curTime = DateTime.UtcNow.AddHours(8);
            DateTime startDate = new DateTime(curTime.Year, curTime.Month, curTime.Day);
            // Moves today to the start day of the current Sunday-based week, e.g. today Wednesday
            // (3) with startDay 5 gives +2 days, the coming Friday; with startDay 1 it gives -2,
            // the past Monday.
            startDate = startDate.AddDays(startDay - (int)curTime.DayOfWeek);
            // End is start day midnight plus start hour plus duration, e.g. start 20 and duration
            // 2 give 22:00 on that day; isOpen is true once the current time passes it.
            DateTime endTime = startDate.AddHours(GuildBattleData.GetInstance.GetStartTime(battleID) + GuildBattleData.GetInstance.GetDuration(battleID));
            if (curTime > endTime)
            {
                isOpen = true;
            }

            if (battleID == 1)
            {
                // Battle 1 is decided once the two scores sum to 150 or the time has passed, e.g.
                // 80 and 70 give aWin; otherwise result keeps its previous value.
                if ((tb.aScore + tb.bScore >= 150) || isOpen) // 已打满150次或活动结束
                {
                    if (tb.aScore > tb.bScore)
                    {
                        tb.result = (byte)GangBattleTable.Result.aWin;
                    }
                    else if (tb.aScore < tb.bScore)
                    {
                        tb.result = (byte)GangBattleTable.Result.bWin;
                    }
                    else
                    {
                        tb.result = (byte)GangBattleTable.Result.Tie;
                    }
                }
            }
            else if (battleID == 2)
            {
                // Battle 2 is decided when either side's score is 0 or the time has passed, e.g. 5
                // and 0 give aWin, and 0 and 0 give Tie.
                if ((tb.aScore == 0 || tb.bScore == 0) || isOpen) // 一方完全击败或活动结束
                {
                    if (tb.aScore > tb.bScore)
                    {
                        tb.result = (byte)GangBattleTable.Result.aWin;
                    }
                    else if (tb.aScore < tb.bScore)
                    {
                        tb.result = (byte)GangBattleTable.Result.bWin;
                    }
                    else
                    {
                        tb.result = (byte)GangBattleTable.Result.Tie;
                    }

                }
            }
        }
    }

    // 虚拟滚动内容项初始化
    void onInitTableItem(GameObject go, int dataIndex)
    {
        Text level1 = go.transform.Find("Level1").GetComponent<Text>();
        Text level2 = go.transform.Find("Level2").GetComponent<Text>();
        Text name1 = go.transform.Find("Name1").GetComponent<Text>();
        Text name2 = go.transform.Find("Name2").GetComponent<Text>();
        Text score1 = go.transform.Find("Score1").GetComponent<Text>();
        Text score2 = go.transform.Find("Score2").GetComponent<Text>();
        Image result1 = go.transform.Find("Result1").GetComponent<Image>();
        Image result2 = go.transform.Find("Result2").GetComponent<Image>();


        GangBattleTable data = tableList[dataIndex];

        level1.text = data.aLv.ToString();
        level2.text = data.bLv.ToString();
        name1.text = data.aName.ToString();
        name2.text = data.bName.ToString();

        result1.gameObject.SetActive(true);
        result2.gameObject.SetActive(true);
        // Result codes 1, 2 and 3 pick win/fault, fault/win and tie/tie for the two image slots
        // and return right after.
        if (data.result == 1)
        {
            result1.sprite = win;
            result2.sprite = fault;
            return;
        }
        else if (data.result == 2)
        {
            result1.sprite = fault;
            result2.sprite = win;
            return;
        }
        else if (data.result == 3)
        {
            result1.sprite = tie;
            result2.sprite = tie;
            return;
        }
        else
        {
            // Any other result code hides both result images.
            result1.gameObject.SetActive(false);
            result2.gameObject.SetActive(false);
        }

        score1.text = data.aScore.ToString();
        score2.text = data.bScore.ToString();
    }

    // 子类添加可触摸导航
    public override void AddComponentTts()
    {
        // ========== 为滚动面板添加 ==========
        CreateMainDynamicElement("", "", (param) =>
        {
            // Only the sound text request is handled; other callback types do nothing here.
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // 根据滚动项数据生成语音文本
                var data = tableList[param.Index];

                StringBuilder cnText = new StringBuilder();
                StringBuilder enText = new StringBuilder();

                cnText.AppendFormat("{0}级帮派{1}对阵{2}级帮派{3}、", data.aLv, data.aName, data.bLv, data.bName);
                enText.AppendFormat("Level {0} Gang {1} VS Level {2} Gang {3}, ", data.aLv, data.aName, data.bLv, data.bName);

                // Decided matches speak the winner or draw; undecided ones speak the current score
                // instead.
                if (data.result == (byte)GangBattleTable.Result.aWin)
                {
                    cnText.AppendFormat("{0}胜", data.aName);
                    enText.AppendFormat("{0} Wins", data.aName);
                }
                else if (data.result == (byte)GangBattleTable.Result.bWin)
                {
                    cnText.AppendFormat("{0}胜", data.bName);
                    enText.AppendFormat("{0} Wins", data.bName);
                }
                else if (data.result == (byte)GangBattleTable.Result.Tie)
                {
                    cnText.Append("平局");
                    enText.Append("Draw");
                }
                else
                {
                    cnText.AppendFormat("分数{0}比{1}", data.aScore, data.bScore);
                    enText.AppendFormat("Score {0} to {1}", data.aScore, data.bScore);
                }

                PlatformAdaptManage.GetInstance.PlayTextSound(cnText.ToString(), enText.ToString());
            }
        }, tableList,
            ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                // Supplies the same battle title as the visible header as the spoken text for the
                // list itself.
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    string title = string.Empty;
                    if (battleID == 1)
                    {
                        title = PlatformAdaptManage.GetInstance.UseEnglish ? "Mirror Fate Match List" : "镜中缘对阵表";
                    }
                    else if (battleID == 2)
                    {
                        title = PlatformAdaptManage.GetInstance.UseEnglish ? "Ice and Fire Match List" : "冰火战歌对阵表";
                    }
                    cb.SoundString = title;
                }

            }, null, transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>());

        // ========== 为刷新对阵表按钮添加 ==========
        CreateMainMenuElement(
            "刷新对阵表", "Refresh Match List", // 菜单语音文本
            GesturesActionType.AT_SOUNDTEXT,
            null,
            ScreenArea.Screen_PartI, // 菜单所属区域
            null,
            transform.Find("Bg/Refresh").GetComponent<Button>());

        // ! 打开窗口后的初始自动跳转
        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
    }
}
