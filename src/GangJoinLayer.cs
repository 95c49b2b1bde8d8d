/*
 * Lists the gangs a player can apply to join. Init wires the buttons and asks GangEnc for all gang
 * ids; GetGangIdListSuccess stores them and requests gang details in batches of up to 20 ids.
 * GetGangListSuccess appends each batch and sends the next one, so the requests go out one after
 * another, each sent from the handler for the previous reply, until every id is used and the
 * virtual scroll list is rebuilt. RankGangList reorders gangList in place, toggling between
 * descending and ascending per sort key, and both OnInitGangListItem and the spoken callbacks in
 * AddComponentTts read rows from gangList by index.
 */
using System.Collections.Generic;
using System.Text;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GangJoinLayer : GameBase
{
    #region 序列化字段(不可更改)
    [SerializeField] Button closeBtn;       // 关闭按钮
    [SerializeField] Button refreshBtn;     // 刷新按钮
    [SerializeField] Button levelRankBtn;   // 按等级排序按钮
    [SerializeField] Button memberRankBtn;  // 按成员数量排序按钮
    [SerializeField] UIWarpContent gangListUIWarpContent;//帮派列表虚拟滚动
    #endregion

    bool isFirst = true;//标记是否第一次点击排序
    /// <summary>
    /// Kept between replies so GetGangListSuccess can continue sending from where the previous
    /// batch stopped.
    /// </summary>
    List<string> gangIdList;//帮派id列表
    List<GangInfo> gangList;
    /// <summary>
    /// Counts ids already sent in batch requests; it is also the index where the next batch starts.
    /// </summary>
    int sendTimes;
    /// <summary>
    /// Holds 0 until a sort is used, then 1 for level or 2 for member count.
    /// </summary>
    byte curGangListRank;//当前帮派列表排序方式

    public override void Init()
    {
        closeBtn.onClick.AddListener(delegate { Destroy(gameObject); });
        refreshBtn.onClick.AddListener(delegate { GangEnc.GetGangIdList(); });

        transform.Find("Bg/CurNumBg").GetComponent<EXUI>().onPointerEnter.AddListener(delegate
        {
            // Reads gangList when the pointer enters; before the first reply completes this speaks
            // the count so far.
            PlatformAdaptManage.GetInstance.PlayTextSound("帮派数量" + gangList.Count.ToString(), "Gang Count: " + gangList.Count.ToString());
        });

        levelRankBtn.onClick.AddListener(delegate { RankGangList(1); });
        memberRankBtn.onClick.AddListener(delegate { RankGangList(2); });

        gangListUIWarpContent.onInitializeItem = OnInitGangListItem;

        gangList = new List<GangInfo>();

        GangEnc.GetGangIdList();
    }

    /// <summary>
    /// 获取帮派id列表成功
    /// </summary>
    /// <param name="gangIdList"></param>
    public void GetGangIdListSuccess(List<string> gangIdList)
    {
        this.gangIdList = gangIdList;
        StringBuilder sb = new StringBuilder();
        sendTimes = 0;
        // Cleared here, not per batch, because batch replies append to it.
        gangList.Clear();
        for (int i = 0; i < gangIdList.Count; i++)
        {
            sb.Append(gangIdList[i] + ";");
            sendTimes++;
            // Sends ids 0 to 19 in the first batch, or all of them if there are fewer; an empty id
            // list skips the loop and shows an empty panel.
            if (i == 19 || i == gangIdList.Count - 1)
            {
                GangEnc.GetGangList(sb.ToString());
                return;
            }
        }
        UpdateGangListPanel();
    }

    /// <summary>
    /// 获取帮派列表成功
    /// </summary>
    /// <param name="gangList"></param>
    public void GetGangListSuccess(List<GangInfo> gangList)
    {
        // Appends this batch and then builds the next one from sendTimes, e.g. with 45 ids: ids 20
        // to 39 next, sendTimes 40; then ids 40 to 44, sendTimes 45; the reply after that finds no
        // ids left and shows the list.
        this.gangList.AddRange(gangList);
        StringBuilder sb = new StringBuilder();
        for (int i = sendTimes; i < gangIdList.Count; i++)
        {
            sb.Append(gangIdList[i] + ";");
            sendTimes++;
            // (i + 1) % 20 closes a batch on every 20th id, matching the first batch's cut after
            // index 19.
            if ((i + 1) % 20 == 0 || i == gangIdList.Count - 1)
            {
                GangEnc.GetGangList(sb.ToString());
                return;
            }
        }

        //全部发送完了
        //显示列表数据
        UpdateGangListPanel();
    }

    #region 帮派列表
    /// <summary>
    /// 显示帮派列表
    /// </summary>
    void UpdateGangListPanel()
    {
        gangListUIWarpContent.ClearAll();
        gangListUIWarpContent.Init(gangList.Count, 0);
        transform.Find("Bg/CurNumBg/CurNum").GetComponent<Text>().text = gangList.Count.ToString();
    }

    /// <summary>
    /// 滚动列表初始化
    /// </summary>
    /// <param name="go"></param>
    /// <param name="dataIndex"></param>
    void OnInitGangListItem(GameObject go, int dataIndex)
    {
        GangInfo defaultData = gangList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = defaultData.name;
        go.transform.Find("Master").GetComponent<Text>().text = defaultData.masterName;
        go.transform.Find("Level").GetComponent<Text>().text = defaultData.level.ToString();
        short gangCapacity = GuildBuildingData.GetInstance.GetCapacity(defaultData.level);
        go.transform.Find("Member").GetComponent<Text>().text = string.Format("{0}/{1}", defaultData.nowMemberNum, gangCapacity);
        Button applyBtn = go.transform.Find("Apply").GetComponent<Button>();
        // A row object can be initialized again, so old listeners are removed; otherwise one click
        // would send several join requests.
        applyBtn.onClick.RemoveAllListeners();
        applyBtn.onClick.AddListener(delegate
        {
            // The lambda captures this row's gang, so the confirmation and the request use the
            // gang shown at that time.
            CreateMakeSure(string.Format("确定申请加入帮派<color=yellow>{0}</color>吗？", defaultData.name), () => { GangEnc.GetApplyJoin(defaultData.id); }, null,
                string.Format("Are you sure you want to apply to join gang <color=yellow>{0}</color>?", defaultData.name));
        });
    }
    #endregion
    #region 子类添加组件导航
    // 子类添加可触摸导航
    public override void AddComponentTts()
    {
        // ========== 为帮派列表按钮添加 ==========
        CreateMainDynamicElement("帮派", "Gang", (param) =>
        {
            // Reads the gang at the spoken row index; speech gives name, leader, level, members
            // and capacity, and the function callback opens the same join confirmation as the
            // button.
            GangInfo defaultData = gangList[param.Index];
            short gangCapacity = GuildBuildingData.GetInstance.GetCapacity(defaultData.level);
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，帮主{1}，等级{2}，成员数量{3}，上限{4}，点击申请加入",
                        defaultData.name, defaultData.masterName, defaultData.level, defaultData.nowMemberNum, gangCapacity),
                    string.Format("{0}, Leader {1}, Level {2}, Members {3}, Limit {4}, click to apply.",
                        defaultData.name, defaultData.masterName, defaultData.level, defaultData.nowMemberNum, gangCapacity));
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                CreateMakeSure(string.Format("确定申请加入帮派<color=yellow>{0}</color>吗？", defaultData.name), () => { GangEnc.GetApplyJoin(defaultData.id); }, null,
                    string.Format("Are you sure you want to apply to join gang <color=yellow>{0}</color>?", defaultData.name));
            }
        }, gangList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, gangListUIWarpContent);

        // ========== 为帮派列表排序种类选择菜单添加 ==========
        int rankMenuIndex = CreateMainMenuElement(
            "帮派列表排序方式选择", "Select Gang List Sorting Method" // 菜单语音文本
            , GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI // 菜单所属区域
            , null, transform.Find("Bg/GangList/TitleBg"));
        CreateMenuElement(rankMenuIndex
            , "帮派等级排序", "Sort by Gang Level" // 组件语音文本
            , GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI
            , null, levelRankBtn);
        CreateMenuElement(rankMenuIndex
            , "成员数量排序", "Sort by Member Count" // 组件语音文本
            , GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI
            , null, memberRankBtn);

        // ========== 为刷新按钮添加 ==========
        CreateMainMenuElement(
            "刷新列表", "Refresh List", // 菜单语音文本
            GesturesActionType.AT_SOUNDTEXT,
            null,
            ScreenArea.Screen_PartI, // 菜单所属区域
            null,
            refreshBtn);

    }
    #endregion

    #region 列表排序

    void RankGangList(byte index)
    {
        // Switching to a different key resets the toggle so the new key starts descending.
        if (index != curGangListRank)
        {
            isFirst = true;
        }

        List<GangInfo> rankList = null;

        // Callers pass only 1 (level) or 2 (member count); e.g. level, level, members gives level
        // descending, level ascending, members descending.
        switch (index)
        {
            case 1:
                if (isFirst)
                {
                    rankList = gangList.OrderByDescending(a => a.level).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按帮派等级降序排列", "Sorted by gang level descending.");
                }
                else
                {
                    rankList = gangList.OrderBy(a => a.level).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按帮派等级升序排列", "Sorted by gang level ascending.");
                }
                break;
            case 2:
                if (isFirst)
                {
                    rankList = gangList.OrderByDescending(a => a.nowMemberNum).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按成员数量降序排列", "Sorted by member count descending.");
                }
                else
                {
                    rankList = gangList.OrderBy(a => a.nowMemberNum).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按成员数量升序排列", "Sorted by member count ascending.");
                }
                break;

            default:
                break;
        }

        // ToList produced a separate list, so clearing gangList before copying does not lose data,
        // and the same list object given to the dynamic element is kept.
        gangList.Clear();
        foreach (var item in rankList)
        {
            gangList.Add(item);
        }
        gangListUIWarpContent.ClearAll();
        gangListUIWarpContent.Init(gangList.Count, 0); //刷新列表
        curGangListRank = index;

        // Flips so the next press on the same key reverses the order.
        isFirst = !isFirst;
    }
    #endregion
}
