/*
 * Shows the player's quests in two panels, accepted and available, each with a list and a detail
 * pane, and also exposes them through spoken, gesture-driven menus. SetAllTaskList splits an
 * incoming list by taskState into connectedTaskList and accessibleTaskList, then
 * UpdataTaskListPanel rebuilds whichever panels are active through UIWarpContent. The row
 * callbacks fill each row and collect its Toggle so the first row can be switched on. Toggle
 * changes store the chosen index and call ShowConnected or ShowAccessible, which fill the detail
 * texts and the shared isReward flag that the spoken menus read. Button handlers send requests
 * through JYTaskItemEnc, and the DoWith* methods apply the results, two of the three then closing
 * the layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Overrides GameBase hooks (Init, sound, spoken menu setup, keyboard and two-finger input), so the
/// base class decides when each of them runs.
/// </summary>
public class JYTaskLayer : GameBase
{

	/// <summary>
	/// Detail-pane texts and buttons assigned in the Inspector; AddComponentTts reads these texts
	/// back aloud and checks the buttons' active state, so they must always reflect the currently
	/// selected quest.
	/// </summary>
	[SerializeField] private Text accessibleTaskDecValue;
	[SerializeField] private Text accessibleTaskRewardValue;
	[SerializeField] private Text accessibleTaskTypeValue;
	[SerializeField] private UIWarpContent connectedTaskUIWarpContent;
	[SerializeField] private UIWarpContent accessibleTaskUIWarpContent;
	[SerializeField] private Text connectedTaskDecValue;
	[SerializeField] private Text connectedTaskRewardValue;
	[SerializeField] private Text connectedTaskTypeValue;
	[SerializeField] private Button closeBtn;
	[SerializeField] private GameObject connectedTaskPanel;
	[SerializeField] private GameObject accessibleTaskPanel;
	[SerializeField] private Button giveUpButton;
	[SerializeField] private Button trackButton;
	[SerializeField] private Button fetchButton;
	[SerializeField] private Button taskMemButton;
	/// <summary>
	/// Filled by onInitConnectedItem in the order UIWarpContent initialises rows and cleared on
	/// each rebuild; callers index it with the selected data index and assume element 0 exists
	/// whenever connectedTaskList is non-empty.
	/// </summary>
	private List<Toggle> connectedTaskItemList = new List<Toggle>();
	/// <summary>
	/// 任务列表(已接任务)
	/// </summary>
	private List<Task> connectedTaskList = new List<Task>();

	/// <summary>
	/// Same role as connectedTaskItemList, but for the available-quest rows built by
	/// onInitAccessibleItem.
	/// </summary>
	private List<Toggle> accessibleTaskItemList = new List<Toggle>();
	/// <summary>
	/// 任务列表（可接任务）
	/// </summary>
	private List<Task> accessibleTaskList = new List<Task>();

	private List<int> groupIdList = new List<int>();
	/// <summary>
	/// 有任务奖励
	/// </summary>
	private bool isReward = true;
	/// <summary>
	/// 是否是首次，首次进入偶尔会出现某些按钮失效
	/// </summary>
	private bool isFirst = true;
    /// <summary>
    /// 当前选择的已接任务的index
    /// </summary>
    private byte nowConnectedTaskIndex = 0;
    /// <summary>
    /// 当前选择的可接任务的index
    /// </summary>
    private byte nowAccessibleTaskIndex = 0;
    /// <summary>
    /// In SetAllTaskList an accepted quest with exactly this id is kept out of the accepted list,
    /// and accepted ids from 10001 up to this value inclusive become the main task id.
    /// </summary>
    private int MAX_ZHUXIAN_ID = 10151;
    /// <summary>
    /// Clip played when the layer finishes; the path is resolved by AudioManager.
    /// </summary>
    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Task");
    }

    /// <summary>
    /// Lists are filled later by SetAllTaskList, which rebuilds only panels whose GameObject is
    /// active, so enabling this panel here makes the accepted list the one built first.
    /// </summary>
    public override void Init ()
	{
		//第一次进入，显示已接任务面板
		connectedTaskPanel.SetActive (true);
    }

    /// <summary>
    /// 更新已接任务面板
    /// </summary>
    public void UpdateConnectedTaskPanel()
    {
        //清空列表
        connectedTaskUIWarpContent.ClearAll();
        // The row callback appends to this list, so without clearing it, index 0 would still point
        // at a toggle from the previous build.
        connectedTaskItemList.Clear();
        //初始化
        connectedTaskUIWarpContent.viewCount = connectedTaskList.Count;
        connectedTaskUIWarpContent.onInitializeItem = onInitConnectedItem;
        connectedTaskUIWarpContent.Init(connectedTaskList.Count);
        //按钮显示
        if (connectedTaskList.Count != 0)
        {
            // Both buttons are shown whenever any quest exists; ShowConnected below may hide the
            // give-up button again for quests that cannot be abandoned.
            giveUpButton.gameObject.SetActive(true);
            trackButton.gameObject.SetActive(true);
        }
        else
        {
            //不应该任务档期没有任务
            giveUpButton.gameObject.SetActive(false);
            trackButton.gameObject.SetActive(false);
        }
        //默认选中：如果已接任务的列表不为空，将第一个任务设置为选中
        if (connectedTaskList.Count != 0)
        {

            // Switching the first toggle on fires its listener, which sets nowConnectedTaskIndex
            // from the row and refreshes the details; if it was already on, no change event fires,
            // which is why ShowConnected is also called directly below.
            connectedTaskItemList[0].isOn = true;
        }
        //显示：存在吗？
        ShowConnected();

        // Only the first rebuild moves the spoken-menu focus to layer 0; later rebuilds, such as
        // after giving up or handing in a quest, leave the focus where it is.
        if (isFirst)
        {
            isFirst = false;
            JumpToLayer(0);
        }
    }

    /// <summary>
    /// 更新可接任务面板
    /// </summary>
    public void UpdateAccessibleTaskPanel()
    {
        //清空列表
        accessibleTaskUIWarpContent.ClearAll();
        // Cleared for the same reason as connectedTaskItemList: the row callback appends to it.
        accessibleTaskItemList.Clear();
        //初始化
        accessibleTaskUIWarpContent.viewCount = accessibleTaskList.Count;
        accessibleTaskUIWarpContent.onInitializeItem = onInitAccessibleItem;
        accessibleTaskUIWarpContent.Init(accessibleTaskList.Count);
        //按钮显示
        if (accessibleTaskList.Count != 0)
        {
            fetchButton.gameObject.SetActive(true);
        }
        else
        {
            //不应该任务档期没有任务
            fetchButton.gameObject.SetActive(false);
        }
        //默认选中：如果可接任务的列表不为空，将第一个任务设置为选中
        if (accessibleTaskList.Count != 0)
        {

            // Fires OnAccessibleToggleClick through the row listener, and ShowAccessible is then
            // called directly in case the toggle was already on.
            accessibleTaskItemList[0].isOn = true;
        }
        //显示：存在吗？
        ShowAccessible();
    }

    //使用无限极UIWarpContent后，需要绑定每一个实物的数据
    private void onInitConnectedItem(GameObject go, int dataIndex)
    {
        //toggle
        Toggle toggle = go.GetComponent<Toggle>();
        // The toggle is stored in the order this callback runs, and the ToggleGroup looked up by
        // path makes the rows mutually exclusive, so switching one on switches the others off.
        connectedTaskItemList.Add(toggle);
        toggle.group = transform.Find("Bg/TaskFunctionPanelList/ConnectedTaskPanel/TaskItemList/Viewport/Content").GetComponent<ToggleGroup>();
        //名称
        Text taskNameText = go.transform.Find("Item/TaskName").GetComponent<Text>();
        //任务详细：任务进度
        Text taskScheduleText = go.transform.Find("Item/TaskSchedule").GetComponent<Text>();
        //状态
        GameObject state = go.transform.Find("Item/state").gameObject;
        //赋值
        taskNameText.text = connectedTaskList[dataIndex].name;
        //任务进度为0的不显示
        if (connectedTaskList[dataIndex].condition1 == 0)
        {
            taskScheduleText.gameObject.SetActive(false);
            
        }
        else
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                // For example value1 3 and condition1 5 give "Progress:3/5"; the Chinese branch
                // differs only in its label.
                taskScheduleText.text = "Progress:" + connectedTaskList[dataIndex].value1 + "/" + connectedTaskList[dataIndex].condition1;
            }
            else 
            {
                taskScheduleText.text = "进度:" + connectedTaskList[dataIndex].value1 + "/" + connectedTaskList[dataIndex].condition1;

            }
            taskScheduleText.gameObject.SetActive(true);
            //进度完成后，显示完成标志：黄色感叹号
            if (connectedTaskList[dataIndex].value1 >= connectedTaskList[dataIndex].condition1)
            {
                state.SetActive(true);
            }
        }
        //按钮添加监听
        go.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        go.GetComponent<Toggle>().onValueChanged.AddListener(
            (a) => {
                OnConnectedToggleClick(go);
                });

    }
    void OnConnectedToggleClick(GameObject go)
    {
        // UIWarpContentItem.Index is the row's data index into connectedTaskList, not its position
        // in connectedTaskItemList, and it is narrowed to the byte field.
        int index = go.GetComponent<UIWarpContentItem>().Index;
        nowConnectedTaskIndex = (byte)index;
        //刷新任务描述
        ShowConnected();
    }

    /// <summary>
    /// 显示已接任务
    /// </summary>
    public void ShowConnected()
    {
        //任务详情面板
        if (connectedTaskList.Count!=0)
        {
            //任务描述
            connectedTaskDecValue.text = connectedTaskList[nowConnectedTaskIndex].des;
            //任务奖励
            int type1 = JYTaskData.GetInstance.GetTaskType(connectedTaskList[nowConnectedTaskIndex].id);
            // For types 0, 1, 2, 6 and 7 the reward panel is hidden and isReward is cleared;
            // isReward is shared with ShowAccessible, so it reflects whichever panel was shown
            // last.
            if (type1 == 0 || type1 == 1 || type1 == 2 || type1 == 6 || type1 == 7)
            {
                //师门、成就、赏金、侠缘、宝图任务没有奖励
                isReward = false; 
                transform.Find("Bg/TaskFunctionPanelList/ConnectedTaskPanel/TaskDecPanel/TaskReward").gameObject.SetActive(false);

            }
            else
            {
                isReward = true;
                transform.Find("Bg/TaskFunctionPanelList/ConnectedTaskPanel/TaskDecPanel/TaskReward").gameObject.SetActive(true);
                // Reward text depends on the quest id and its taskNum, plus the role level read
                // inside GetRewardText.
                connectedTaskRewardValue.text = GetRewardText(connectedTaskList[nowConnectedTaskIndex].id, connectedTaskList[nowConnectedTaskIndex].taskNum);
            }
            //任务类型
            connectedTaskTypeValue.text = GetTaskType(connectedTaskList[nowConnectedTaskIndex].type);
            //放弃按钮控制
            int isAbandon = JYTaskData.GetInstance.GetTaskAbandon(connectedTaskList[nowConnectedTaskIndex].id);
            // An abandon flag of 1 hides the give-up button, and any other value shows it; the
            // spoken give-up element checks this active state to decide whether to skip itself.
            if (isAbandon == 1)
            {
                //无法放弃
                giveUpButton.gameObject.SetActive(false);
            }
            else
            {
                //可以放弃
                giveUpButton.gameObject.SetActive(true);
            }
        }
        else
        {
            //不应该存在的：这个面板一定存在已接任务
            connectedTaskDecValue.text = "";
            connectedTaskRewardValue.text = "";
            connectedTaskTypeValue.text = "";
        }
    }
    public void OnSubmitButtonClicked()
    {
        return;
    }
   
    //使用无限极UIWarpContent后，需要绑定每一个实物的数据
    private void onInitAccessibleItem(GameObject go, int dataIndex)
    {
        //toggle
        Toggle toggle = go.GetComponent<Toggle>();
        // The toggle is collected and grouped in the same way as the accepted rows.
        accessibleTaskItemList.Add(toggle);
        toggle.group = transform.Find("Bg/TaskFunctionPanelList/AccessibleTaskPanel/TaskItemList/Viewport/Content").GetComponent<ToggleGroup>();
        //名称
        Text taskNameText = go.transform.Find("Item/TaskName").GetComponent<Text>();
        //任务详细：任务进度
        Text taskScheduleText = go.transform.Find("Item/TaskSchedule").GetComponent<Text>();
        //赋值
        taskNameText.text = accessibleTaskList[dataIndex].name;
        // Available quests never show a progress line, whatever their counts.
        taskScheduleText.gameObject.SetActive(false);

        //按钮添加监听
        go.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
        // Listeners are replaced rather than appended for the same reason as in the accepted rows.
        go.GetComponent<Toggle>().onValueChanged.AddListener(
            (a) => {
                OnAccessibleToggleClick(go);
            }
            );
    }
    void OnAccessibleToggleClick(GameObject go)
    {
        int index = go.GetComponent<UIWarpContentItem>().Index;
        // Stores the available row's data index; it is used by ShowAccessible and
        // OnFetchTaskButtonClicked.
        nowAccessibleTaskIndex = (byte)index;
        //刷新任务描述
        ShowAccessible();
    }
    /// <summary>
    /// 显示可接任务
    /// </summary>
    public void ShowAccessible()
    {
        //任务详情面板
        if (accessibleTaskList.Count != 0)
        {
            //任务描述
            accessibleTaskDecValue.text = accessibleTaskList[nowAccessibleTaskIndex].des;
            //任务奖励
            int type1 = JYTaskData.GetInstance.GetTaskType(accessibleTaskList[nowAccessibleTaskIndex].id);
            // Same type rule as ShowConnected, and this writes the same shared isReward flag.
            if (type1 == 0 || type1 == 1 || type1 == 2 || type1 == 6 || type1 == 7)
            {
                //师门、成就、赏金、侠缘、宝图任务没有奖励
                isReward = false;
                transform.Find("Bg/TaskFunctionPanelList/AccessibleTaskPanel/TaskDecPanel/TaskReward").gameObject.SetActive(false);
            }
            else
            {
                isReward = true;
                transform.Find("Bg/TaskFunctionPanelList/AccessibleTaskPanel/TaskDecPanel/TaskReward").gameObject.SetActive(true);
                accessibleTaskRewardValue.text = GetRewardText(accessibleTaskList[nowAccessibleTaskIndex].id, accessibleTaskList[nowAccessibleTaskIndex].taskNum);
            }
            //任务类型
            accessibleTaskTypeValue.text = GetTaskType(accessibleTaskList[nowAccessibleTaskIndex].type);
        }
        else
        {
            //不应该存在的：这个面板一定存在可接任务
            accessibleTaskDecValue.text = "";
            accessibleTaskRewardValue.text = "";
            accessibleTaskTypeValue.text = "";
        }
    }
    /// <summary>
    /// Both lists are rebuilt from scratch each call, so the incoming list must hold every quest,
    /// not just changes.
    /// </summary>
    public void SetAllTaskList(List<Task> list)
    {
        
        accessibleTaskList.Clear();
        connectedTaskList.Clear();
        foreach (Task item in list)
        {
            // taskState 1 sends a quest to the accepted list, and every other state goes to the
            // available list.
            if (item.taskState == 1)
            {
                //仙剑客栈任务过滤掉,过滤卷轴任务
                if (item.id != MAX_ZHUXIAN_ID)
                {
                    connectedTaskList.Add(item);
                }
                // For example id 10050 in state 1 is listed and becomes MainTaskId, while id 10151
                // is not listed but still sets MainTaskId; with several ids in the range, the last
                // one in list order wins.
                if (item.id >= 10001 && item.id <= MAX_ZHUXIAN_ID)
                {
                    Global.GetInstance.Fairyland.MainTaskId = item.id;
                }
                          
            }
            else
            {
                accessibleTaskList.Add(item);
            }
        }
        UpdataTaskListPanel();
    }
    /// <summary>
    /// 刷新任务列表
    /// </summary>
    public void UpdataTaskListPanel()
    {
        //已接任务面板
        if (connectedTaskPanel.gameObject.activeSelf)
        {
            UpdateConnectedTaskPanel();
        }
        //可接任务面板
        if (accessibleTaskPanel.gameObject.activeSelf)
        {
            UpdateAccessibleTaskPanel();
        }
    }
    /// <summary>
    /// 获取任务对应奖励
    /// </summary>
    /// <returns>The reward.</returns>
    private string GetRewardText(int id, int taskNum)
    {
        //经验
        int exp = JYTaskData.GetInstance.RewardExp(Global.GetInstance.Fairyland.RoleLv, taskNum, id);
        //仙币
        int xianbi = JYTaskData.GetInstance.RewardMoney(Global.GetInstance.Fairyland.RoleLv, taskNum, id);


        string text = "";

        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            text = $"Exp:{exp}, Coins:{xianbi}\n";
        }
        else
        {
            text = $"角色经验:{exp}，仙币:{xianbi}\n";
        }
     


        //道具一数量
        if (JYTaskData.GetInstance.GetItemOneNumber(id) != 0)

        {

            //道具一数量
            string item1Value = JYTaskData.GetInstance.GetItemOneNumber(id).ToString() ?? "";
            //道具一名称
            string item1Name = item1Value.Equals("") ? "" : HomeItemData.GetInstance.GetItemName(JYTaskData.GetInstance.GetRewardItemIDOne(id));

            string str = "";

            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                 str = $"{item1Name}: {item1Value} ";
            }
            else
            {
                 // The Chinese variant uses a full-width colon and no space after it; the English
                 // variant uses ": ".
                 str = $"{item1Name}：{item1Value} ";
            }

            text += str;
        }
        if (JYTaskData.GetInstance.GetItemTwoNumber(id) != 0)
        {
            //道具二数量
            string item2Value = JYTaskData.GetInstance.GetItemTwoNumber(id).ToString() ?? "";
            //道具二名称
            string item2Name = item2Value.Equals("") ? "" : HomeItemData.GetInstance.GetItemName(JYTaskData.GetInstance.GetRewardItemIDTwo(id));
            string str = "";

            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                str = $"{item2Name}: {item2Value} ";
            }
            else
            {
                str = $"{item2Name}：{item2Value} ";
            }

            text += (str);
		}
        if (JYTaskData.GetInstance.GetItemThreeNumber(id) != 0)
        {
            //道具三数量
            string item3Value = JYTaskData.GetInstance.GetItemThreeNumber(id).ToString() ?? "";
            //道具三名称
            string item3Name = item3Value.Equals("") ? "" : HomeItemData.GetInstance.GetItemName(JYTaskData.GetInstance.GetRewardItemIDThree(id));

            string str = "";

            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                str = $"{item3Name}: {item3Value} ";
            }
            else
            {
                str = $"{item3Name}：{item3Value} ";
            }

            text += (str);
		}
        return text;
	}
    /// <summary>
    /// Maps the type values 0 to 7 to a label in the current language; any other value returns
    /// null.
    /// </summary>
    private string GetTaskType(byte id)
    {
        bool isUSeEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
        if (id == 0)
        {
            if (!isUSeEnglish)
                return "师门任务";
            else
                return "Sect Quests";
        }
    
        if (id == 1)
        {
            if (!isUSeEnglish)
                return "驱魔任务";
            else
                return "Exorcism Quests";
        }

        if (id == 2)
        {
            if (!isUSeEnglish)
                return "修炼任务";
            else
                return "Cultivation Quests";
        }
          
        if (id == 3)
        {
            if (!isUSeEnglish)
                return "副本任务";
            else
                return "Dungeon Quests";
        }

        if (id == 4)
        {
            if (!isUSeEnglish)
                return "主线任务";
            else
                return "Main Quests";
        }
            
        if (id == 5)
        {
            if (!isUSeEnglish)
                return "成就任务";
            else
                return "Achievement Quests";
        }
            
        if (id == 6)
        {
            if (!isUSeEnglish)
                return "赏金任务";
            else
                return "Bounty Quests";
        }
            
        if (id == 7)
        {
            if (!isUSeEnglish)
                return "宝图任务";
            else
                return "Treasure Map Quests";
        }
            
        return null;
	}
	public void OnCloseButtonClicked ()
	{
		// Closing destroys the whole layer object, and with it both lists and all spoken menus.
		Destroy (this.gameObject);
	}
	public void OnConnectedTaskBtnValueChanged (bool value)
	{
		// A true value hides the accepted panel and shows the available one; the rebuild that
		// follows then covers only the panel now active.
		connectedTaskPanel.SetActive (!value);
		accessibleTaskPanel.SetActive (value);
		UpdataTaskListPanel ();
	}
	public void OnAccessibleTaskBtnValueChanged (bool value)
	{
		// The mirror of the handler above: a true value shows the accepted panel.
		accessibleTaskPanel.SetActive (!value);
		connectedTaskPanel.SetActive (value);
		UpdataTaskListPanel ();
	}

    /// <summary>
    /// 放弃任务(系统消息框)
    /// </summary>
    public void OnGiveUpButtonClicked()
    {
        // The request is sent only after the player confirms, for the quest selected at that
        // moment; the server result is applied in DoWithGiveUpTask.
        CreateMakeSure("确定要放弃此任务吗？", () =>
        {
            //发送协议，判断
            JYTaskItemEnc.GiveUpTask(connectedTaskList[nowConnectedTaskIndex]);
        }, entext: "Are you sure you want to give up this quest?");
    }
    /// <summary>
    /// 放弃任务成功，移动已经赋值
    /// </summary>
    public void DoWithGiveUpTask(Task newTask)
    {
        //已接任务列表删除
        connectedTaskList.RemoveAt(nowConnectedTaskIndex);
        //可接任务列表添加
        accessibleTaskList.Add(newTask);
        //排序
        accessibleTaskList = accessibleTaskList.OrderBy(a => a.type).ToList();
        //选择等于0
        nowConnectedTaskIndex = 0;
        //更新界面
        UpdataTaskListPanel();

        //选择第一个
        if (connectedTaskList.Count != 0 && connectedTaskItemList[nowConnectedTaskIndex])
        {

            // Besides the count check, this tests the toggle through Unity's object-to-bool
            // conversion, which is false for a destroyed object.
            connectedTaskItemList[nowConnectedTaskIndex].isOn = true;
        }
        PlatformAdaptManage.GetInstance.PlayTextSound("放弃任务成功", "Quest abandoned successfully");

        // The layer closes right after the lists are updated and the confirmation is spoken.
        Destroy(this.gameObject);

    }
    /// <summary>
    /// 追踪任务
    /// </summary>
    public void OnTrackButtonClicked()
    {
        Transform t;
        // On map 3, if NPC 98 is loaded and the role is inside its trigger, tracking is refused
        // with a spoken message and the layer stays open.
        if(Global.GetInstance.Fairyland.CurMapId==3 && Global.GetInstance.Fairyland.npcList.TryGetValue(98,out t))
        {
            NpcTrigger npcTrigger = t.GetComponent<NpcTrigger>();
            if(npcTrigger!=null && npcTrigger.isRoleIn)
            {
                Msg("此处无法追踪任务，请先离开碧水寒潭", $"Unable to track quest in this area, please leave from the {npcTrigger.npcName} first.", true);
                return;
            }
        }
        //控制hero进行寻路
        RoleController.GetInstance.StartTraceNpc(JYTaskData.GetInstance.GetTrackDest(connectedTaskList[nowConnectedTaskIndex].id), MyWorldLayer.GetInstance.OnDialogBtnFromServerNav);
        // The layer closes once navigation has started, so the role can move.
        Destroy(this.gameObject);
    }
    /// <summary>
    /// 任务提交
    /// </summary>
    public void OnDeliveryButtonClicked()
    {
        // Only sends the hand-in request for the selected quest; the list changes are made in
        // DoWithHandInTask.
        JYTaskItemEnc.HandInTask(connectedTaskList[nowConnectedTaskIndex]);
    }
    /// <summary>
    /// 提交任务后，移动已经赋值
    /// </summary>
    public void DoWithHandInTask()
    {
        // Unlike give-up and accept, hand-in keeps the layer open: it removes the quest, resets
        // the selection to the first row, rebuilds, asks again for the task item list and
        // reselects row 0.
        connectedTaskList.RemoveAt(nowConnectedTaskIndex);
        nowConnectedTaskIndex = 0;
        UpdataTaskListPanel();
        //更新NEW提示
        JYTaskItemEnc.GetTaskItemList();
        //选择第一个
        if (connectedTaskList.Count != 0)
        {
            connectedTaskItemList[nowConnectedTaskIndex].isOn = true;
        }
    }

    /// <summary>
    /// 接受任务按钮
    /// </summary>
    public void OnFetchTaskButtonClicked()
    {
        // Only sends the accept request; the panels do not change here.
        JYTaskItemEnc.AcceptTask(accessibleTaskList[nowAccessibleTaskIndex]);
    }
    /// <summary>
    /// 接取任务成功后，移动已经赋值
    /// </summary>
    public void DoWithAcceptTask(int taskId, UInt16 value1, UInt16 value2)
    {
        // The arguments are not used; a successful accept just closes the layer.
        Destroy(this.gameObject);
    }
    /// <summary>
    /// 任务提交按钮点击事件
    /// </summary>
    public void OnTaskSubmitButtonClicked()
    {
        return;
    }
    public void OnTaskMemButtonClick()
    {
        //加载场景
        GameEnvironment.GetInstance.LoadScene("TaskRem", false, false, null);
        // Requests the task recall scene, then destroys this layer.
        Destroy(this.gameObject);
    }

    public override void AddComponentTts()
    {
        // The detail menu ids are assigned only after the lambdas below are created; the lambdas
        // capture the variables themselves, so by the time they run they hold the real ids rather
        // than 0.
        int part1MenuId, part1DetailMenuId = 0, part2DetailMenuId = 0, part2MenuId;

        // isJumpRw and isJumpBtn are captured locals shared across the detail-menu callbacks; they
        // remember the direction of the last skip, because a hidden element can only redirect
        // focus.
        bool isJumpRw = true;
        bool isJumpBtn = false;
        // Builds a spoken list over connectedTaskItemList: the sound callback reads the quest at
        // the given index, and the function callback selects that row and enters the accepted
        // detail menu.
        part1MenuId = CreateMainDynamicElement("已接任务", "Accepted Quests", (param) =>
            {
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    Task task = connectedTaskList[((DGCallbackParams)param).Index];
                    string progress = "";

                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {

                        if (task.condition1 > 0)
                        {
                            // For example value1 3 and condition1 5 read "X, Progress 3 out of 5,
                            // ", and "Ready to submit" is added once value1 reaches condition1.
                            progress = string.Format(", Progress {0} out of {1}, {2}", task.value1, task.condition1, task.condition1 <= task.value1 ? "Ready to submit" : "");
                        }

                        PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}", task.name, progress));
                    }
                    else
                    {
                        if (task.condition1 > 0)
                        {
                            // The Chinese fraction phrase names the denominator first, so
                            // condition1 comes before value1 here; full-width brackets are
                            // stripped from the name before it is spoken.
                            progress = string.Format("，进度{0}分之{1}，{2}", task.condition1, task.value1, task.condition1 <= task.value1 ? "可提交" : "");
                        }

                        PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}", task.name.Replace("（", "").Replace("）", ""), progress));
                    }
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    connectedTaskItemList[((DGCallbackParams)param).Index].isOn = true;
                    JumpToLayer(part1DetailMenuId);
                }
            }, connectedTaskItemList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    // When this menu is spoken, the ConnectedTaskBtn toggle is switched on, which
                    // keeps the on-screen tab in line with the spoken focus.
                    transform.Find("Bg/ConnectedTaskBtn").GetComponent<Toggle>().isOn = true;
                }
            }, null, connectedTaskUIWarpContent, DetailText: "查看已接任务的详细信息，对任务处理功能", EnDetailText: "View details of accepted quests and process them");

        // Same pattern for available quests, but only the quest name is spoken.
        part2MenuId = CreateMainDynamicElement("可接任务", "Available Quests", (param) =>
            {
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound(accessibleTaskList[((DGCallbackParams)param).Index].name);
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    accessibleTaskItemList[((DGCallbackParams)param).Index].isOn = true;
                    JumpToLayer(part2DetailMenuId);
                }
            }, accessibleTaskItemList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    transform.Find("Bg/AccessibleTaskBtn").GetComponent<Toggle>().isOn = true;
                }
            }, null, accessibleTaskUIWarpContent, DetailText: "查看可接任务的详细信息，对任务处理功能", EnDetailText: "View details of available quests and accept them");

        // Top-level entry bound to the recall button; the base class is left to speak it and run
        // its action.
        CreateMainMenuElement("任务回忆", "Quest Recall",GesturesActionType.AT_SOUNDTEXT, UIObject: taskMemButton);

        // Two unnamed sub-menus that are entered only through JumpToLayer from the list callbacks;
        // in the accepted menu its elements are indexed 0 description, 1 reward, 2 type, 3 give up
        // and 4 track.
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, ctrl: GesturesElementControl.GEC_LR_SKIP);
        part2DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, ctrl: GesturesElementControl.GEC_LR_SKIP);

        CreateMenuElement(part1DetailMenuId,"", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                

                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = string.Format("Quest Description, {0}", GlobalMethod.GetRichTextString(connectedTaskDecValue.text));

                }
                else 
                {
                    cb.SoundString = string.Format("任务描述，{0}", GlobalMethod.GetRichTextString(connectedTaskDecValue.text));
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                // The down gesture in every detail element returns to the parent list at the quest
                // that list last spoke.
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
            }
        },
            UIObject: connectedTaskDecValue.transform.parent);
        CreateMenuElement(part1DetailMenuId,"", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (isReward)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        cb.SoundString = string.Format("Quest Reward, {0}", connectedTaskRewardValue.text);
                    }
                    else 
                    {
                        cb.SoundString = string.Format("任务奖励，{0}", connectedTaskRewardValue.text);
                    }
                }
                else
                {
                    // With no reward, element 1 redirects focus and alternates its target: the
                    // first skip goes to element 2 (type), the next to element 0 (description),
                    // and so on.
                    if(isJumpRw)
                    {
                        isJumpRw = false;
                        JumpToLayer(part1DetailMenuId, 2);
                    }else
                    {
                        isJumpRw = true;
                        JumpToLayer(part1DetailMenuId, 0);
                    }
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
            }
        },
            UIObject: connectedTaskRewardValue.transform.parent);
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = string.Format("Quest Type, {0}", connectedTaskTypeValue.text);
                }
                else
                {
                    cb.SoundString = string.Format("任务类型，{0}", connectedTaskTypeValue.text);
                }
                // Clearing this records that focus came through the type element, so a hidden
                // give-up button then skips forward to track.
                isJumpBtn = false;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
            }
        },
            UIObject: connectedTaskTypeValue.transform.parent);

        CreateMenuElement(part1DetailMenuId,"", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (!giveUpButton.gameObject.activeSelf)
                {
                    // A hidden give-up button redirects focus: coming from type (isJumpBtn false)
                    // goes on to 4, and coming back from track (true) returns to 2.
                    if (!isJumpBtn)
                    {
                        JumpToLayer(part1DetailMenuId, 4);
                    }else
                    {
                        JumpToLayer(part1DetailMenuId, 2);
                    }
                }
                else {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        cb.SoundString = "Give up quest button";

                    }else
                    cb.SoundString = "放弃任务按钮";
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // The action runs only when rows exist; the button's own handler then asks for
                // confirmation.
                if(connectedTaskItemList.Count>0)
                    giveUpButton.onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
            }
        }, UIObject: giveUpButton.transform, DetailText: "放弃已经接取的当前任务", EnDetailText: "Give up the currently accepted quest");

        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Setting this marks that focus came from the track element, so a hidden give-up
                // button then sends focus back to type.
                isJumpBtn = true;
                if (!trackButton.gameObject.activeSelf)
                    JumpToLayer(part1DetailMenuId, 3);
                else
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        cb.SoundString = "Track quest button";

                    }else
                    cb.SoundString = "追踪任务按钮";
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Invoking the button runs OnTrackButtonClicked, including its map check, so the
                // layer may stay open.
                if(connectedTaskItemList.Count>0)
                    trackButton.onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
            }
        },
            UIObject: trackButton.transform, DetailText: "自动导航到任务点", EnDetailText: "Auto-navigate to the quest location");

        // In the available detail menu the elements are indexed 0 description, 1 reward and 2
        // accept.
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = string.Format("Quest Description, {0}", GlobalMethod.GetRichTextString(accessibleTaskDecValue.text));
                }
                else
                {
                    cb.SoundString = string.Format("任务描述，{0}", GlobalMethod.GetRichTextString(accessibleTaskDecValue.text));
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId));
            }
        },
            UIObject: accessibleTaskDecValue.transform.parent);
        // The branches are ordered differently from the accepted reward element, but the behaviour
        // matches: speak the reward when isReward is set, otherwise skip alternately to 2 and 0.
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType != ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId));
                }
            }
            else if (isReward)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {

                    cb.SoundString = string.Format("Quest Reward, {0}", accessibleTaskRewardValue.text);
                }
                else 
                {
                    cb.SoundString = string.Format("任务奖励，{0}", accessibleTaskRewardValue.text);

                }
            }
            else
            {
                if (isJumpRw)
                {
                    isJumpRw = false;
                    JumpToLayer(part2DetailMenuId, 2);
                }
                else
                {
                    isJumpRw = true;
                    JumpToLayer(part2DetailMenuId, 0);
                }
            }
        },
            UIObject: accessibleTaskRewardValue.transform.parent);
        // This element has spoken names and no sound callback branch, so the base class speaks its
        // label; its action invokes the fetch button only when rows exist.
        CreateMenuElement(part2DetailMenuId, "接取任务", "Accept Quest", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                if(accessibleTaskItemList.Count>0)
                    fetchButton.onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId));
            }
        },
            UIObject: fetchButton, DetailText: "接取已选择的任务类型的任务", EnDetailText: "Accept the selected quest");
        
    }

    public override void KeyBoardEvent()
    {
        base.KeyBoardEvent();
        // activeInHierarchy is also false while the accepted panel is hidden, so R tracks only
        // when the track button is actually visible.
        if (Input.GetKeyDown(KeyCode.R) && trackButton.gameObject.activeInHierarchy)
        {
            AudioManager.PlayAudio("Sound/System/click");
            trackButton.onClick.Invoke();
        }
    }
    public override void TwoFingersDown(int nFingerClick, int nID)
    {
        // The two-finger gesture does the same as the R key, with the switch sound instead of a
        // click.
        if (this.trackButton.gameObject.activeInHierarchy)
        {
            AudioManager.PlayAudio("Sound/System/switch");
            this.trackButton.onClick.Invoke();
        }
    }
    public override void TwoFingersDownII(int nFingerClick, int nID)
    {
        // Same behaviour as TwoFingersDown, for the second gesture variant.
        if (this.trackButton.gameObject.activeInHierarchy)
        {
            AudioManager.PlayAudio("Sound/System/switch");
            this.trackButton.onClick.Invoke();
        }
    }
}
