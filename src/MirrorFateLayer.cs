/*
 * Runs a gang-battle screen with fifty challenge levels, a countdown to the event's end, two
 * member score rankings, and gesture and speech navigation. Init builds level slots with IDs 1 to
 * 50 and asks for battle info. OnGetBattleInfo stores the event times and gang summaries, then
 * requests level states in batches of twenty IDs. Each OnGetBattleId reply merges its results into
 * the level list and both rank lists and sends the next batch; once every ID has been sent, it
 * redraws the levels. UpdateLogic refreshes the countdown once per changed second, and
 * isOpenMyGangRank picks which rank both the rank panel and the speech elements read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Init, UpdateLogic and AddComponentTts override GameBase hooks; the public On* methods receive
/// server replies.
/// </summary>
public class MirrorFateLayer : GameBase
{
    //帮派战列表
    private List<GangBattle> mirrorList;
    //念念抉择关卡信息
    private List<MirrorLvInfo> mirrorLevelList;
    //我方积分排行
    private List<MirrorLvInfo> myMirrorRank;
    //敌方积分排行
    private List<MirrorLvInfo> enemyMirrorRank;
    /// <summary>
    /// Row objects built by the rank scroll view, handed to the score-rank speech element as its
    /// item list.
    /// </summary>
    private List<GameObject> mirrorRankItemList;
    private DateTime openTime;
    private DateTime stopTime;
    private string gangId;
    /// <summary>
    /// Holds only the seconds field of the UTC+8 clock, used to detect when a new second begins.
    /// </summary>
    private int oldRemaindTime;
    private int newRemaindTime;
    private bool isOpenTime;
    /// <summary>
    /// Batch cursor: how many level IDs have been requested so far in the current query round.
    /// </summary>
    private int sendTimes;
    /// <summary>
    /// List index of the level most recently chosen for a challenge, from a tap or a gesture.
    /// </summary>
    private byte childIndex;
    /// <summary>
    /// Selects which rank list the rank panel rows and the score-rank speech element read.
    /// </summary>
    private bool isOpenMyGangRank;

    public override void Init()
    {
        mirrorList = new List<GangBattle>();

        mirrorLevelList = new List<MirrorLvInfo>();
        // Gives fifty entries whose list index is battleID - 1, the mapping that MirrorSort and
        // the challenge requests rely on.
        for (int i = 1; i < 51; ++i)
        {
            MirrorLvInfo mirrorLvInfo = new MirrorLvInfo();
            mirrorLvInfo.battleID = (byte)i;
            mirrorLevelList.Add(mirrorLvInfo);
        }
        myMirrorRank = new List<MirrorLvInfo>();
        enemyMirrorRank = new List<MirrorLvInfo>();
        mirrorRankItemList = new List<GameObject>();
        // Rows are filled by these callbacks, which read the shared lists when each row is built,
        // so the lists must be current before the view's Init is called.
        transform.Find("Bg1/ScrollView/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitLvItem;
        transform.Find("Bg2/ScrollView/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitMirrorRankItem;
        MirrorButtonAddListener();
        // The reply arrives through OnGetBattleInfo, which starts the batched level queries.
        GangEnc.GetGangBattle();
    }

    public override void UpdateLogic()
    {
        if (isOpenTime)
        {
            // Now is UTC shifted by eight hours; openTime and stopTime are compared against this
            // clock.
            DateTime nowTime = DateTime.UtcNow.AddHours(8);
            newRemaindTime = nowTime.Second;
            // The body runs only when the seconds field changes, so it runs once per second and
            // not every frame; for example, 12:00:07 to 12:00:08 triggers it, and later frames
            // within :08 do not.
            if (newRemaindTime != oldRemaindTime)
            {
                oldRemaindTime = newRemaindTime;
                // Once the event is past its end, the message shows and isOpenTime is cleared, so
                // ticking stops until StartUpdateTime runs again.
                if (stopTime < nowTime)
                {
                    Msg("活动结束", "Event Ended");
                    isOpenTime = false;
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                        transform.Find("Bg1/ActivityTime/Text").GetComponent<Text>().text = "Event Countdown\n0:0:0";
                    else
                        transform.Find("Bg1/ActivityTime/Text").GetComponent<Text>().text = "活动结束倒计时\n0:0:0";
                }
                else if (openTime < nowTime)
                {
                    // Using (int)TotalHours folds days into the hour count, and fields are not
                    // padded: 1 day 2 h 5 min 3 s left shows as 26:5:3. Before openTime neither
                    // branch runs, so the label keeps the full duration written by
                    // OnGetBattleInfo.
                    TimeSpan ts = stopTime - nowTime;
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                        transform.Find("Bg1/ActivityTime/Text").GetComponent<Text>().text = string.Format("Event Countdown\n{0}:{1}:{2}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
                    else
                        transform.Find("Bg1/ActivityTime/Text").GetComponent<Text>().text = string.Format("活动结束倒计时\n{0}:{1}:{2}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
                    // 如果刚过整点则更新数据
                    if (openTime.AddSeconds(1.0f) > nowTime)
                    {
                        // A tick that lands within one second after openTime redraws the level
                        // rows, so the panel refreshes as the event begins.
                        UpdateGangBattlePanel();
                    }
                }
            }
        }
    }

    private void StartUpdateTime()
    {
        isOpenTime = true;
        // Seeding with the current second makes the first countdown update happen at the next
        // second change.
        oldRemaindTime = DateTime.UtcNow.AddHours(8).Second;
    }

    private void MirrorButtonAddListener()
    {
        transform.Find("Bg1/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            Destroy(gameObject);
        });
        transform.Find("Bg1/MyGangInfo/CheckInfoBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // The first argument picks our gang's rank or the enemy's; the second opens the panel.
            IsOpenScorePanel(true,true);
        });
        transform.Find("Bg1/EnemyGangInfo/CheckInfoBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            IsOpenScorePanel(false, true);
        });
        transform.Find("Bg2/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // Closing leaves isOpenMyGangRank unchanged, so the score-rank speech element still
            // reads the last shown list.
            IsOpenScorePanel(false,false);
        });
    }

    /// <summary>
    /// 开关积分排行界面
    /// </summary>
    /// <param name="isOpenMyGangRank">是否打开自己帮派排行</param>
    private void IsOpenScorePanel(bool isOpenMyGangRank,bool isopen)
    {
        if (isopen)
        {
            // This is stored before UpdateMirrorRank because both it and onInitMirrorRankItem pick
            // their list from this field.
            this.isOpenMyGangRank = isOpenMyGangRank;

            UpdateMirrorRank();
        }
        // With isopen false only the visibility changes; the rank data stays as it was.
        transform.Find("Bg2").gameObject.SetActive(isopen);
    }

    /// <summary>
    /// 刷新帮派战面板
    /// </summary>
    private void UpdateGangBattlePanel()
    {
        // ClearAll followed by Init with the full count rebuilds every row through onInitLvItem
        // from the current mirrorLevelList.
        transform.Find("Bg1/ScrollView/Viewport").GetComponent<UIWarpContent>().ClearAll();
        transform.Find("Bg1/ScrollView/Viewport").GetComponent<UIWarpContent>().Init(mirrorLevelList.Count, 0);
    }

    /// <summary>
    /// 关卡
    /// </summary>
    public void onInitLvItem(GameObject go, int dataIndex)
    {
        // dataIndex is the row position and maps directly into mirrorLevelList, whose entries are
        // ordered by battleID.
        MirrorLvInfo mirrorLevelInfo = mirrorLevelList[dataIndex];
        Button battleBtn = go.transform.Find("BattleBtn").GetComponent<Button>();
        go.transform.Find("Star").GetComponent<Text>().text = GuildMirrorData.GetInstance.GetName(mirrorLevelInfo.battleID);
        // A Rolelv above zero marks a level already cleared by someone; other levels fall into the
        // challengeable branch.
        if (mirrorLevelInfo.Rolelv > 0)
        {
            Text nameText = go.transform.Find("State").GetComponent<Text>();
            // The colour shows whose gang cleared the level: blue when the clearer's gangId equals
            // ours (set in OnGetBattleId), red otherwise.
            if (mirrorLevelInfo.gangId == gangId)
            {
                nameText.color = Color.blue;
            }
            else
            {
                nameText.color = Color.red;
            }

            if (PlatformAdaptManage.GetInstance.UseEnglish)
                go.transform.Find("State").GetComponent<Text>().text = string.Format("Score {0}", GuildMirrorData.GetInstance.GetBattleScore(mirrorLevelInfo.battleID));
            else
                go.transform.Find("State").GetComponent<Text>().text = string.Format("获得{0}分", GuildMirrorData.GetInstance.GetBattleScore(mirrorLevelInfo.battleID));
            Text grassTypeText = go.transform.Find("Name").GetComponent<Text>();
            if (PlatformAdaptManage.GetInstance.UseEnglish)
                grassTypeText.text = string.Format("{0}(Lv.{1})", mirrorLevelInfo.RoleName, mirrorLevelInfo.Rolelv);
            else
                grassTypeText.text = string.Format("{0}({1}级)", mirrorLevelInfo.RoleName, mirrorLevelInfo.Rolelv);
            // A cleared level cannot be challenged from its row; the button is disabled rather
            // than having its listeners removed.
            battleBtn.interactable = false;
        }
        else
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
                go.transform.Find("State").GetComponent<Text>().text = string.Format("{0} Pts", GuildMirrorData.GetInstance.GetBattleScore(mirrorLevelInfo.battleID));
            else
                go.transform.Find("State").GetComponent<Text>().text = string.Format("{0}分", GuildMirrorData.GetInstance.GetBattleScore(mirrorLevelInfo.battleID));
            go.transform.Find("Name").GetComponent<Text>().text = "";
            battleBtn.interactable = true;
            // The same row object can be initialised again on every refresh, so without this call
            // each refresh would stack one more challenge handler.
            battleBtn.onClick.RemoveAllListeners();
            battleBtn.onClick.AddListener(delegate ()
            {
                // The closure passes the row object, not dataIndex; the level is resolved later
                // from the row's UIWarpContentItem.Index.
                OnBattleButtonClick(go);
            });
        }
        // Joining the viewport's ToggleGroup keeps at most one level row toggled on.
        go.GetComponent<Toggle>().group = transform.Find("Bg1/ScrollView/Viewport").GetComponent<ToggleGroup>();
    }

    /// <summary>
    /// 帮派战信息：活动起始时间、活动结束时间、挑战次数、帮派战分数、其中一个帮派战的帮派ID、其中的帮派名称和本帮派主题，和帮派2的相应四项
    /// </summary>
    /// <param name="times">挑战次数</param>
    /// <param name="score">帮派战分数</param>
    public void OnGetBattleInfo(UInt64 begintime, UInt64 endtime, byte times, Int16 score, List<GangBattle> gangBattles)
    {
        // FromBinary reads each 64-bit value as a DateTime in its binary form (ticks plus kind
        // bits).
        openTime = DateTime.FromBinary((long)begintime);
        stopTime = DateTime.FromBinary((long)endtime);
        mirrorList = gangBattles;
        StringBuilder result = new StringBuilder();
        // Resetting the batch cursor and clearing both ranks starts a fresh query round;
        // OnGetBattleId then appends to the ranks batch by batch.
        sendTimes = 0;
        myMirrorRank.Clear();
        enemyMirrorRank.Clear();
        // 找到帮派战数据，打包发送给服务器获得关卡信息
        for (int i = 0; i < mirrorLevelList.Count; ++i)
        {
            // Builds a semicolon-separated string such as 1;2;...;20; and stops at index 19. With
            // 50 levels, the first request carries IDs 1 to 20 and sendTimes ends at 20; a list
            // shorter than twenty is sent whole.
            result.Append(mirrorLevelList[i].battleID.ToString() + ";");
            ++sendTimes;
            // 如果每次发送的数量满20或不足20全部发送就发送数据到服务器
            if (i == 19 || i == mirrorLevelList.Count - 1)
            {
                GangEnc.BattleIdList(result.ToString());
                break;
            }
        }

        // If the event has started, the label shows the time left until stopTime; otherwise it
        // shows the full event length, stopTime - openTime.
        if (openTime<DateTime.UtcNow.AddHours(8))
        {
            TimeSpan stopTs = stopTime - DateTime.UtcNow.AddHours(8);
            if (PlatformAdaptManage.GetInstance.UseEnglish)
                transform.Find("Bg1/ActivityTime/Text").GetComponent<Text>().text = string.Format("Event Countdown\n{0}:{1}:{2}",
                    (int)stopTs.TotalHours, stopTs.Minutes, stopTs.Seconds);
            else
                transform.Find("Bg1/ActivityTime/Text").GetComponent<Text>().text = string.Format("活动结束倒计时\n{0}:{1}:{2}",
                    (int)stopTs.TotalHours, stopTs.Minutes, stopTs.Seconds);
        }
        else
        {
            TimeSpan stopTs = stopTime - openTime;
            if (PlatformAdaptManage.GetInstance.UseEnglish)
                transform.Find("Bg1/ActivityTime/Text").GetComponent<Text>().text = string.Format("Event Countdown\n{0}:{1}:{2}",
                    (int)stopTs.TotalHours, stopTs.Minutes, stopTs.Seconds);
            else
                transform.Find("Bg1/ActivityTime/Text").GetComponent<Text>().text = string.Format("活动结束倒计时\n{0}:{1}:{2}",
                    (int)stopTs.TotalHours, stopTs.Minutes, stopTs.Seconds);
        }
        // Ticking starts here, so UpdateLogic does nothing until the first battle info arrives.
        StartUpdateTime();
        foreach (GangBattle gb in gangBattles)
        {
            // Gangs are told apart by name: the entry matching the player's faction name fills our
            // box and every other entry fills the enemy box, so with several other entries the
            // last one wins.
            if (gb.gangName == Global.GetInstance.Fairyland.factionName)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    transform.Find("Bg1/MyGangInfo/Text").GetComponent<Text>().text = string.Format("My Gang:{0}(Lv.{1})\nMy Score:{2}\nMy Attempts:{3}", gb.gangName, gb.gangLv, gb.totalScore, gb.totalNum);
                else
                    transform.Find("Bg1/MyGangInfo/Text").GetComponent<Text>().text = string.Format("我方帮派:{0}({1}级)\n我方分数:{2}\n我方已挑战次数:{3}", gb.gangName, gb.gangLv, gb.totalScore, gb.totalNum);
            }
            else
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    transform.Find("Bg1/EnemyGangInfo/Text").GetComponent<Text>().text = string.Format("Enemy Gang:{0}(Lv.{1})\nEnemy Score:{2}\nEnemy Attempts:{3}", gb.gangName, gb.gangLv, gb.totalScore, gb.totalNum);
                else
                    transform.Find("Bg1/EnemyGangInfo/Text").GetComponent<Text>().text = string.Format("敌方帮派:{0}({1}级)\n敌方分数:{2}\n敌方已挑战次数:{3}", gb.gangName, gb.gangLv, gb.totalScore, gb.totalNum);
            }
        }
        // Remaining attempts are 2 minus the used count; for example, times = 1 shows 1.
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            transform.Find("Bg1/Challege").GetComponent<Text>().text = "Attempts Left: " + (2 - times);
        else
            transform.Find("Bg1/Challege").GetComponent<Text>().text = "剩余挑战次数：" + (2 - times);
    }

    /// <summary>
    /// 帮派战中的关卡
    /// </summary>
    /// <param name="MirrorLvInfo1">帮派1中所点亮关卡</param>
    /// <param name="MirrorLvInfo2">帮派2中所点亮关卡</param>
    public void OnGetBattleId(List<MirrorLvInfo> MirrorLvInfo1, List<MirrorLvInfo> MirrorLvInfo2)
    {
        // Our gangId is looked up by faction name in the list saved by OnGetBattleInfo, so that
        // reply has to arrive before this one.
        gangId = mirrorList.Find(item => item.gangName == Global.GetInstance.Fairyland.factionName).gangID;
        // Which incoming list is ours is decided by its first element's gangId; if both lists are
        // empty, neither rank changes but the batching below still continues.
        if (MirrorLvInfo1.Count > 0)
        {
            if (MirrorLvInfo1[0].gangId == gangId)
            {
                MirrorSort(myMirrorRank, MirrorLvInfo1);
                MirrorSort(enemyMirrorRank, MirrorLvInfo2);
            }
            else
            {
                MirrorSort(myMirrorRank, MirrorLvInfo2);
                MirrorSort(enemyMirrorRank, MirrorLvInfo1);
            }
        }
        else if (MirrorLvInfo2.Count > 0)
        {
            if (MirrorLvInfo2[0].gangId == gangId)
            {
                MirrorSort(myMirrorRank, MirrorLvInfo2);
                MirrorSort(enemyMirrorRank, MirrorLvInfo1);
            }
            else
            {
                MirrorSort(myMirrorRank, MirrorLvInfo1);
                MirrorSort(enemyMirrorRank, MirrorLvInfo2);
            }
        }
        StringBuilder result = new StringBuilder();
        // Resumes from sendTimes. With 50 levels, the second reply sends IDs 21 to 40 (it stops at
        // i = 39 because 40 % 20 == 0) and the third sends 41 to 50. The fourth finds sendTimes at
        // 50, skips the loop and redraws.
        for (int i = sendTimes; i < mirrorLevelList.Count; ++i)
        {
            result.Append(mirrorLevelList[i].battleID.ToString() + ";");
            ++sendTimes;
            // 如果每次发送的数量满20或不足20全部发送就发送数据到服务器
            if ((i + 1) % 20 == 0 || i == mirrorLevelList.Count - 1)
            {
                GangEnc.BattleIdList(result.ToString());
                // Returning here defers the redraw until the reply to this batch arrives.
                return;
            }
        }
        // This is reached only after every ID has been requested, so the rows are drawn once with
        // all merged data.
        UpdateGangBattlePanel();
    }

    /// <summary>
    /// 关卡排序
    /// </summary>
    /// <param name="oldList">本地关卡数据</param>
    /// <param name="addList">增加关卡数据</param>
    private void MirrorSort(List<MirrorLvInfo> oldList, List<MirrorLvInfo> addList)
    {
        //根据新获得的数据刷新本地的数据
        foreach (MirrorLvInfo item in addList)
        {
            // battleID must lie between 1 and the level count because it indexes the list
            // directly; the server entry replaces the slot wholesale.
            mirrorLevelList[item.battleID - 1] = item;
            if (!string.IsNullOrEmpty(item.RoleName))
            {
                // Rank entries are unique by RoleName: the first entry for a name is kept, later
                // ones with that name are ignored even if their scores differ, and entries without
                // a name never join.
                if (oldList.Find(a => a.RoleName == item.RoleName) == null)
                {
                    oldList.Add(item);
                }
            }
        }
        //根据积分排序和挑战次数排序，和等级排序
        List<MirrorLvInfo> list = (from a in oldList orderby a.score descending,
                                   a.times,
                                   a.Rolelv descending
                                   select a).ToList();
        // Entries are ordered by score high to low, then fewer attempts first, then higher level;
        // ties keep insertion order. The result is copied back into the same list object because
        // the rank fields and views hold that reference.
        oldList.Clear();
        foreach (MirrorLvInfo item in list)
        {
            oldList.Add(item);
        }
    }

    /// <summary>
    /// 点击挑战按钮
    /// </summary>
    private void OnBattleButtonClick(GameObject go)
    {
        // 找到对应关卡Id
        childIndex = (byte)go.GetComponent<UIWarpContentItem>().Index;
        // 发送挑战请求给服务器
        GangEnc.GetEnterBattle(mirrorLevelList[childIndex].battleID);
    }

    /// <summary>
    /// 进入挑战
    /// </summary>
    public void EnterBattle()
    {
        // Shows the enter-battle message, passing Chinese and English text.
        Msg("进入挑战","Enter Battle");
    }

    /// <summary>
    /// 刷新积分排行
    /// </summary>
    private void UpdateMirrorRank()
    {
        List<MirrorLvInfo> list = null;
        string gangName = Global.GetInstance.Fairyland.factionName;
        // The flag decides both the panel title and which list backs the rows.
        if (isOpenMyGangRank)
        {
            list = myMirrorRank;
            if (PlatformAdaptManage.GetInstance.UseEnglish)
                transform.Find("Bg2/Title").GetComponent<Text>().text = "My Score Rank";
            else
                transform.Find("Bg2/Title").GetComponent<Text>().text = "我方积分排行";
        }
        else
        {
            list = enemyMirrorRank;
            if (PlatformAdaptManage.GetInstance.UseEnglish)
                transform.Find("Bg2/Title").GetComponent<Text>().text = "Enemy Score Rank";
            else
                transform.Find("Bg2/Title").GetComponent<Text>().text = "敌方积分排行";
        }
        // Clearing the tracked rows before Init lets onInitMirrorRankItem re-add the rows built
        // for the new list, keeping the speech element in step with what is shown.
        mirrorRankItemList.Clear();
        transform.Find("Bg2/ScrollView/Viewport").GetComponent<UIWarpContent>().ClearAll();
        transform.Find("Bg2/ScrollView/Viewport").GetComponent<UIWarpContent>().Init(list.Count, 0);
    }

    /// <summary>
    /// 初始化积分排行
    /// </summary>
    public void onInitMirrorRankItem(GameObject go, int dataIndex)
    {
        // Each initialised row is recorded for the score-rank speech element.
        mirrorRankItemList.Add(go);
        List<MirrorLvInfo> list = null;
        if (isOpenMyGangRank)
            list = myMirrorRank;
        else
            list = enemyMirrorRank;
        // Reads the same list UpdateMirrorRank used to size the view, so dataIndex stays below its
        // Count.
        MirrorLvInfo MirrorLvInfo = list[dataIndex];
        // The displayed rank is 1-based: dataIndex 0 prints 1.
        go.transform.Find("Rank").GetComponent<Text>().text = (dataIndex + 1).ToString();
        go.transform.Find("Job").GetComponent<Text>().text = JobToString(MirrorLvInfo.job);
        go.transform.Find("Level").GetComponent<Text>().text = MirrorLvInfo.Rolelv.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = MirrorLvInfo.RoleName;
        go.transform.Find("Number").GetComponent<Text>().text = MirrorLvInfo.times.ToString();
        go.transform.Find("Score").GetComponent<Text>().text = MirrorLvInfo.score.ToString();
    }

    /// <summary>
    /// 根据职位编号显示对应的职位
    /// </summary>
    private string JobToString(byte job)
    {
        // Codes 0 to 6 map to gang positions, with 0 meaning the member has left; any other code
        // yields an empty string.
        string jobString = string.Empty;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            switch (job)
            {
                case 0:
                    jobString = "Left";
                    break;
                case 1:
                    jobString = "Master";
                    break;
                case 2:
                    jobString = "Vice Master";
                    break;
                case 3:
                    jobString = "Elder";
                    break;
                case 4:
                    jobString = "Elite";
                    break;
                case 5:
                    jobString = "Member";
                    break;
                case 6:
                    jobString = "Beauty";
                    break;
            }
        }
        else
        {
            switch (job)
            {
                case 0:
                    jobString = "已退帮";
                    break;
                case 1:
                    jobString = "帮主";
                    break;
                case 2:
                    jobString = "副帮主";
                    break;
                case 3:
                    jobString = "长老";
                    break;
                case 4:
                    jobString = "精英";
                    break;
                case 5:
                    jobString = "帮众";
                    break;
                case 6:
                    jobString = "帮花";
                    break;
            }
        }
        return jobString;
    }

    #region TTS
    // TTS相关
    public override void AddComponentTts() 
    {
        int mainMenu = 0;
        // The returned id is both the jump target of the two rank buttons and the parent of the
        // score-rank dynamic element, which links them.
        mainMenu = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        MainTextTTS("Bg1/MyGangInfo/Text");
        MainButtonTTS("查看我方帮派积分排名", "View My Gang Score Rank", "Bg1/MyGangInfo/CheckInfoBtn", mainMenu);
        MainTextTTS("Bg1/EnemyGangInfo/Text");
        MainButtonTTS("查看敌方帮派积分排名", "View Enemy Gang Score Rank", "Bg1/EnemyGangInfo/CheckInfoBtn", mainMenu);
        // The countdown element speaks through CbTime, which computes the time left when asked
        // instead of reading the label.
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, CbTime, ScreenArea.Screen_PartI, null, transform.Find("Bg1/ActivityTime"));

        // The level element walks mirrorLevelList through the level scroll view, and dgcp.Index is
        // the level list index.
        CreateMainDynamicElement("关卡", "Level", (dgcp) =>
        {
            if (dgcp.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                MirrorLvInfo mirrorInfo;
                mirrorInfo = mirrorLevelList[dgcp.Index];
                StringBuilder sb1 = new StringBuilder(), sb2 = new StringBuilder();
                string battleName = GuildMirrorData.GetInstance.GetName(mirrorInfo.battleID);
                sb1.AppendFormat("{0}", battleName);
                sb2.AppendFormat("{0}", battleName);
                // Uses the same cleared or challengeable split as onInitLvItem, building the
                // Chinese and English sentences side by side for PlayTextSound.
                if (mirrorInfo.Rolelv > 0)
                {
                    sb1.AppendFormat("已击败、{0}获得{1}分", mirrorInfo.gangId == gangId ? "我方" : "敌方", GuildMirrorData.GetInstance.GetBattleScore(mirrorInfo.battleID));
                    sb1.AppendFormat("通关者{0}、{1}级", mirrorInfo.RoleName, mirrorInfo.Rolelv);

                    sb2.AppendFormat("Defeated, {0} gained {1} points", mirrorInfo.gangId == gangId ? "My side" : "Enemy side", GuildMirrorData.GetInstance.GetBattleScore(mirrorInfo.battleID));
                    sb2.AppendFormat("Cleared by {0}, Level {1}", mirrorInfo.RoleName, mirrorInfo.Rolelv);
                }
                else
                {
                    sb1.AppendFormat("可挑战、{0}分", GuildMirrorData.GetInstance.GetBattleScore(mirrorInfo.battleID));
                    sb2.AppendFormat("Challengeable, {0} points", GuildMirrorData.GetInstance.GetBattleScore(mirrorInfo.battleID));
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(sb1.ToString(), sb2.ToString());
            }
            else if (dgcp.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // Sends the same request as OnBattleButtonClick, but the index comes straight from
                // the gesture element.
                childIndex = (byte)dgcp.Index;
                // 发送挑战请求给服务器
                GangEnc.GetEnterBattle(mirrorLevelList[childIndex].battleID);
            }
        }, mirrorLevelList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT,
           null, null, transform.Find("Bg1/ScrollView/Viewport").GetComponent<UIWarpContent>());
        MainTextTTS("Bg1/Challege");
        MainTextTTS("Bg1/Tip");
        // Reads whichever rank isOpenMyGangRank last selected, iterates mirrorRankItemList, and
        // lets CbScoreCloseRank handle the down gesture.
        CreateDynamicElement(mainMenu, "积分排行", "Score Rank", (dgcp) =>
        {
            if (dgcp.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                List<MirrorLvInfo> list = null;
                if (isOpenMyGangRank)
                    list = myMirrorRank;
                else
                    list = enemyMirrorRank;
                var mirror = list[dgcp.Index];
                string cs = string.Format("排名第{0}、名称{1}、职务{2}、等级{3}、挑战次数{4}、分数{5}", dgcp.Index + 1, mirror.RoleName, JobToString(mirror.job), mirror.Rolelv, mirror.times, mirror.score);
                string en = string.Format("Rank {0}, Name {1}, Job {2}, Level {3}, Attempts {4}, Score {5}", dgcp.Index + 1, mirror.RoleName, JobToString(mirror.job), mirror.Rolelv, mirror.times, mirror.score);
                PlatformAdaptManage.GetInstance.PlayTextSound(cs, en);
            }
        }, mirrorRankItemList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT,
            CbScoreCloseRank, null, transform.Find("Bg2/ScrollView/Viewport").GetComponent<UIWarpContent>());
        JumpToLayer(0, 0, ScreenArea.Screen_PartI);   
    }

    private void MainTextTTS(string Path, string addCb = "")
    {
        Text text = transform.Find(Path).GetComponent<Text>();
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // text.text is read when speech is requested, so the element speaks the current
                // label prefixed by addCb.
                cb.SoundString = addCb + text.text;
            }
        }, ScreenArea.Screen_PartI, null, text);
    }

    private void MainButtonTTS(string Name, string EnName, string Path, int JumpID)
    {
        Button btn = transform.Find(Path).GetComponent<Button>();
        CreateMainMenuElement(Name, EnName, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Invoking onClick runs the same handlers as a tap, here opening a rank panel,
                // before focus moves to layer JumpID.
                btn.onClick.Invoke();
                JumpToLayer(JumpID, -1, ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, btn);
    }

    private void CbTime(ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Hours come from TotalHours, so days fold into the hour count just as on the
                // label.
                TimeSpan stopTs = stopTime - DateTime.UtcNow.AddHours(8);
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    cb.SoundString = string.Format("Event countdown {0} hours {1} minutes {2} seconds",
                        (int)stopTs.TotalHours, stopTs.Minutes, stopTs.Seconds);
                else
                    cb.SoundString = string.Format("活动结束倒计时{0}小时{1}分{2}秒",
                        (int)stopTs.TotalHours, stopTs.Minutes, stopTs.Seconds);
            }
        }        

        private void CbScoreCloseRank(ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                // The down gesture only hides Bg2, leaving the rank data and isOpenMyGangRank as
                // they were, like the close button does.
                transform.Find("Bg2").gameObject.SetActive(false);
            }
        }
    #endregion
}
