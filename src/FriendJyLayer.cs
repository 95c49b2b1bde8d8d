/*
 * Runs a friends window with three tabs: friends, incoming friend requests and a blacklist. Each
 * tab shows a scrolling list that builds rows through a row callback. Init wires the buttons and
 * tabs, finds the three list views and asks for the friend list. Opening the request or blacklist
 * tab sends its own request, and the matching Update method later refills that list.
 * AddComponentTts builds a parallel gesture and spoken-text menu over the same lists and buttons.
 * Its three sub-menu ids are what the Update methods jump to, and its friend summary reads the
 * counters that ShowFriendNumber fills in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A window with two parallel ways in: the visible UI, and the gesture menu built in
/// AddComponentTts, whose entries call the same handlers as the buttons.
/// </summary>
public class FriendJyLayer : GameBase
{
    [SerializeField]
    private Button closeButton;

    /// <summary>
    /// Tab toggles for the friend, request and blacklist pages. The gesture menu switches pages by
    /// setting their isOn and also anchors its top-level entries to them.
    /// </summary>
    [SerializeField]
    private Toggle friendToggle;
    [SerializeField]
    private Toggle applyToggle;
    [SerializeField]
    private Toggle blackToggle;

    /// <summary>
    /// friendNum1 and friendNum2 always show the same "online/hosted/total/limit" text. Each one's
    /// parent is the anchor for a spoken summary entry on a different page.
    /// </summary>
    [SerializeField]
    private Text friendNum1;
    [SerializeField]
    private Text friendNum2;
    [SerializeField]
    private Text blackNum;

    [SerializeField]
    private InputField addFriendInputField;
    [SerializeField]
    private Button addUpperLimitButton;
    [SerializeField]
    private Button addFriendButton;
    [SerializeField]
    private Button allIgnoreButton;
    [SerializeField]
    private Button allCancelButton;

    /// <summary>
    /// A copy of the last request list passed to UpdateFriendApplyList. Both the visible rows and
    /// the gesture entries index into it, so it must be refilled before the request list view is
    /// re-initialised.
    /// </summary>
    private List<FriendApplyItem> applyList;

    // 好友列表UIWrapContent
    private UIWarpContent friendListUIWrapContent;
    private UIWarpContent applyListUIWrapContent;
    private UIWarpContent blackListUIWrapContent;

    /// <summary>
    /// Ids of the three second-level gesture menus: friends, requests and blacklist. They are
    /// assigned in AddComponentTts and stay 0 until it runs.
    /// </summary>
    private int part1MenuId;
    private int part2MenuId;
    private int part3MenuId;

    /// <summary>
    /// Destroys the whole window object, so every listener added in Init goes with it.
    /// </summary>
    public void Close()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    // 播放打开音效
    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Friend");
    }

    /// <summary>
    /// Wiring must finish before the friend list is requested on the last line, because
    /// UpdateFriendList uses the list view found here.
    /// </summary>
    public override void Init()
    {
        // 关闭窗口
        closeButton.onClick.AddListener(() => { Close(); });

        // 增加好友上限
        addUpperLimitButton.onClick.AddListener(OnAddFriendUpperLimit);

        // 添加好友
        addFriendButton.onClick.AddListener(OnAddFriend);

        // 忽略所有
        allIgnoreButton.onClick.AddListener(OnAllIgnore);

        // 取消所有黑名单
        allCancelButton.onClick.AddListener(OnAllCancel);

        // 申请页签
        transform.Find("Bg/ApplyToggle").GetComponent<Toggle>().onValueChanged.AddListener((bool arg0) =>
        {
            // Only the switch to on sends a request, so leaving the tab does not fetch the request
            // list again.
            if (arg0)
            {
                FriendJyEnc.GetFriendApplyList();
            }
        });

        // 黑名单页签
        transform.Find("Bg/BlackToggle").GetComponent<Toggle>().onValueChanged.AddListener((bool arg0) =>
        {
            if (arg0)
            {
                FriendJyEnc.GetBlackList();
            }
        });

        // Created before any request is sent, so UpdateFriendApplyList and the request row
        // callback always have a list to work on.
        applyList = new List<FriendApplyItem>();

        // Each list view gets a row callback that fills a row object from the data index it is
        // handed. The friend and blacklist rows read the shared data lists, and the request rows
        // read applyList.
        friendListUIWrapContent = transform.Find("Bg/FriendLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        friendListUIWrapContent.onInitializeItem = OnInitializeFriendItem;

        applyListUIWrapContent = transform.Find("Bg/ApplyLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        applyListUIWrapContent.onInitializeItem = OnInitializeApplyItem;

        blackListUIWrapContent = transform.Find("Bg/BlackLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        blackListUIWrapContent.onInitializeItem = OnInitializeBlackItem;

        // Fetches the friend list at start, because the friend tab is the one shown first.
        FriendJyEnc.GetFriendList();
    }

    #region "增加好友"相关
    // 增加好友上限
    private void OnAddFriendUpperLimit()
    {
        // Returns early at 100 or more, which also keeps the price table index below in range.
        if (Global.GetInstance.Fairyland.FriendLimit >= 100)
        {
            Msg("好友位上限已达到最大值", "The maximum friend limit has been reached", true);
            return;
        }

        // Price per step, chosen by the current limit in bands of ten. For example, a limit of 35
        // gives (35-1)/10 = 3 and a cost of 35. A limit of 95 gives 94/10 = 9 and a cost of 125.
        // Any limit from 1 to 99 maps to index 0 to 9.
        short[] array = new short[] { 20, 20, 20, 35, 50, 65, 80, 95, 110, 125 };
        int cost = array[((int)Global.GetInstance.Fairyland.FriendLimit - 1) / 10];
        string chineseMessage = string.Format("增加好友位上限需要{0}仙石，可以增加5个上限，是否确定？", cost);
        string englishMessage = string.Format("Increasing the friend limit requires {0} Spirit Stones and will add 5 slots. Are you sure?", cost);

        // The request goes out only from the confirm callback. The text passed to that callback is
        // ignored.
        Global.GetInstance.Fairyland.UseItemPasswordSure(chineseMessage, (string text) =>
       {
           FriendJyEnc.AddFriendUpperLimit();
       }, false, englishMessage);
    }

    /// <summary>
    /// Success callback. It only redraws the counters and does not rebuild the list view.
    /// </summary>
    public void AddUpperLimitSuccess()
    {
        Msg("增加好友位成功", "Friend limit increased successfully", true);

        ShowFriendNumber();
    }

    // 添加好友
    private void OnAddFriend()
    {
        // An empty field stops here with a message, so neither add request is ever sent with empty
        // text.
        if (addFriendInputField.text == "")
        {
            Msg("请先输入角色ID或角色名", "Please enter Character ID or Name first", true);
            return;
        }

        int id;
        // Input that parses to a number from 10001 to 999999 is sent as an id. Anything else goes
        // out as a name, including text such as "999" or "abc". For example, "12345" is sent as an
        // id and "1000000" is sent as a name.
        if (int.TryParse(addFriendInputField.text, out id) && id > 10000 && id < 1000000)    // ID范围为5~6位数
        {
            FriendJyEnc.AddFriendById(id);
        }
        else
        {
            FriendJyEnc.AddFriendByName(addFriendInputField.text);
        }
    }

    // 全部忽略
    private void OnAllIgnore()
    {
        // Sends one bulk request and does not touch applyList here. The view changes only when an
        // update arrives.
        FriendJyEnc.IgnoreAllFriendApply();
    }
    #endregion

    #region "取消所有黑名单"
    private void OnAllCancel()
    {
        FriendJyEnc.CancelAllBlack();
    }
    #endregion

    /// <summary>
    /// The count and limit from the shared friend data go to the list view. The friend row callback
    /// reads that same FriendList by index, so the two must match.
    /// </summary>
    public void UpdateFriendList()
    {
        GlobalHome fairyland = Global.GetInstance.Fairyland;

        // 好友负载
        ShowFriendNumber();

        // Clears the old rows before Init so stale rows do not remain after a refresh.
        friendListUIWrapContent.ClearAll();
        friendListUIWrapContent.Init(fairyland.FriendList.Count, fairyland.FriendLimit);
    }

    /// <summary>
    /// Recounts online and hosted friends on every call and keeps the totals in fields, so the
    /// spoken friend summary repeats what was last drawn.
    /// </summary>
    private void ShowFriendNumber()
    {
        GlobalHome fairyland = Global.GetInstance.Fairyland;

        // 获取在线人数
        onlineCount = 0;
        // Both counters reset first; otherwise each refresh would add to the previous totals.
        tuoguanCount = 0;
        foreach (var item in fairyland.FriendList)
        {
            // isOnline doubles as a status code: 0 counts as online, 1 to 59 count as hosted,
            // matching the list rows.
            if (item.isOnline == 0)
            {
                onlineCount++;
            }
            else if (item.isOnline < 60)
            {
                tuoguanCount++;
            }
        }

        // Gives a four-part display, for example 3 online, 1 hosted, 10 friends and a limit of 50
        // shows as "3/1/10/50". Values of 60 or more fall in neither counter and appear only in
        // the total.
        friendNum1.text = string.Format("{0}/{1}/{2}/{3}", onlineCount, tuoguanCount, fairyland.FriendList.Count, fairyland.FriendLimit);
        friendNum2.text = friendNum1.text;
    }

    /// <summary>
    /// Copies the items into applyList rather than keeping the caller's list. The visible rows and
    /// the gesture entries keep using that copy after the call returns.
    /// </summary>
    public void UpdateFriendApplyList(ushort friendApplyLimit, List<FriendApplyItem> friendApplyList)
    {
        applyListUIWrapContent.ClearAll();

        applyList.Clear();
        for (int i = 0; i < friendApplyList.Count; ++i)
        {
            applyList.Add(friendApplyList[i]);
        }

        // Passes 0 as the second value, where the friend and blacklist views pass their limits.
        applyListUIWrapContent.Init(friendApplyList.Count, 0);

        // 跳转到上级
        JumpToLayer(part2MenuId, 0);
    }

    /// <summary>
    /// Draws the "count/limit" text and rebuilds the blacklist rows from the shared BlackList, then
    /// puts gesture focus on the blacklist sub-menu.
    /// </summary>
    public void UpdateBlackList()
    {
        int blackCount = Global.GetInstance.Fairyland.BlackList.Count;
        ushort blackLimit = Global.GetInstance.Fairyland.BlackLimit;

        blackNum.text = string.Format("{0}/{1}", blackCount, blackLimit);

        blackListUIWrapContent.ClearAll();
        blackListUIWrapContent.Init(blackCount, blackLimit);

        // 跳转到上级
        JumpToLayer(part3MenuId, 0);

    }

    /// <summary>
    /// Turns a second count into one coarse unit with whole-number division. For example, 59 gives
    /// "1 min", 125 gives "2 mins", 7200 gives "2 hours" and 90000 gives "1 days". Anything under a
    /// minute shows as one minute, not zero.
    /// </summary>
    public static string GetTimeDes(uint seconds)
    {
        bool isEn = PlatformAdaptManage.GetInstance.UseEnglish;
        if (seconds < 60)
        {
            return isEn ? "1 min" : "1分钟";
        }
        else if (seconds < 60 * 60)
        {
            return (seconds / 60).ToString() + (isEn ? " mins" : "分钟");
        }
        else if (seconds < 24 * 60 * 60)
        {
            return (seconds / (60 * 60)).ToString() + (isEn ? " hours" : "小时");
        }
        else
        {
            return (seconds / (24 * 60 * 60)).ToString() + (isEn ? " days" : "天");
        }
    }

    /// <summary>
    /// Filled by ShowFriendNumber and read by the friend summary entry in the gesture menu.
    /// </summary>
    int onlineCount;
    int tuoguanCount;

    #region "动态列表UIWarpContent"
    /// <summary>
    /// dataIndex indexes straight into the shared FriendList, so it has to be lower than the count
    /// passed to the list view's Init.
    /// </summary>
    private void OnInitializeFriendItem(GameObject go, int dataIndex)
    {
        FriendItem friendItem = Global.GetInstance.Fairyland.FriendList[dataIndex];

        // 是否用英文渲染文本
        bool isEnglish = PlatformAdaptManage.GetInstance.UseEnglish;

        // 名字
        go.transform.Find("nickName").GetComponent<Text>().text = friendItem.name;

        // 门派
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySchool", EstablishData.GetInstance.GetSchool((byte)(friendItem.faceId)).ToString(), delegate (UnityEngine.Object obj)
         {
             // The sprite is set when the asset-loading callback runs. It looks the School child
             // up again from the row object captured here.
             go.transform.Find("School").GetComponent<Image>().sprite = obj as Sprite;
         }
        );

        // 等级
        go.transform.Find("level").GetComponent<Text>().text = friendItem.level.ToString();

        // 是否在线
        Text isOnline = go.transform.Find("isOnline").GetComponent<Text>();
        // Same three status bands as ShowFriendNumber, so the row colours match the counters. For
        // example, 0 is green "Online", 15 is yellow with 15 minutes hosted, and 3700 is gray
        // "Offline 1 hours" through GetTimeDes.
        if (friendItem.isOnline == 0)
        {
            isOnline.text = isEnglish ? "Online" : "在线";
            isOnline.color = Color.green;
        }
        else if (friendItem.isOnline < 60)
        {
            isOnline.text = isEnglish ? "Hosted " + friendItem.isOnline + " mins" : "托管" + friendItem.isOnline + "分钟";
            isOnline.color = Color.yellow;
        }
        else
        {
            isOnline.text = (isEnglish ? "Offline " : "离线") + GetTimeDes(friendItem.isOnline);
            isOnline.color = Color.gray;
        }


        // 头像
        Image imageBg = go.transform.Find("ImageBg/Image").GetComponent<Image>();
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyRole", friendItem.faceId.ToString(), delegate (UnityEngine.Object obj)
        {
            imageBg.sprite = obj as Sprite;
        }
            );

        // 是否为特殊好友
        Gradient gradient = go.GetComponent<Gradient>();
        // Friends marked for attention get a different background gradient from regular friends.
        if (friendItem.isAttention)
        {
            gradient.startColor = new Color32(228, 231, 121, 255);
            gradient.endColor = new Color32(173, 222, 255, 255);
        }
        else
        {
            gradient.startColor = new Color32(110, 165, 210, 255);
            gradient.endColor = new Color32(142, 195, 225, 255);
        }

        // 好友详情
        Button button = go.GetComponent<Button>();
        // Clears earlier listeners before adding one, so a row object that is filled again still
        // opens a single detail request per click.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            // 角色信息
            ChatEnc.ReqRoleInfo(friendItem.userId, null);
        });
    }

    private void OnInitializeApplyItem(GameObject go, int dataIndex)
    {
        // Rows here read applyList, the copy made in UpdateFriendApplyList, not shared data.
        FriendApplyItem applyItem = applyList[dataIndex];

        // 名字
        go.transform.Find("nickName").GetComponent<Text>().text = applyItem.name;

        // 等级
        go.transform.Find("level").GetComponent<Text>().text = applyItem.level.ToString();

        // 门派
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySchool", EstablishData.GetInstance.GetSchool((byte)(applyItem.faceId)).ToString(), delegate (UnityEngine.Object obj)
         {
             go.transform.Find("School").GetComponent<Image>().sprite = obj as Sprite;
         }
        );

        // 头像
        Image imageBg = go.transform.Find("ImageBg/Image").GetComponent<Image>();
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyRole", applyItem.faceId.ToString(), delegate (UnityEngine.Object obj)
        {
            imageBg.sprite = obj as Sprite;
        }
        );

        // 点击添加
        Button addButton = go.transform.Find("addButton").GetComponent<Button>();
        // Clears earlier listeners so a refilled row sends only one agree request per click.
        addButton.onClick.RemoveAllListeners();
        addButton.onClick.AddListener(() =>
        {
            // The item is looked up in applyList when the button is clicked, not when the row is
            // filled, so it follows whatever applyList holds at that moment.
            FriendJyEnc.AgreeFriendApply(applyList[dataIndex].userId);
        });
    }

    private void OnInitializeBlackItem(GameObject go, int dataIndex)
    {
        // Rows index into the shared BlackList, the same list whose count UpdateBlackList passes
        // to the view.
        BlackPlayerItem blackItem = Global.GetInstance.Fairyland.BlackList[dataIndex];

        // 名字
        go.transform.Find("nickName").GetComponent<Text>().text = blackItem.name;

        // 等级
        go.transform.Find("level").GetComponent<Text>().text = blackItem.level.ToString();

        // 门派
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySchool", EstablishData.GetInstance.GetSchool((byte)(blackItem.faceId)).ToString(), delegate (UnityEngine.Object obj)
        {
            go.transform.Find("School").GetComponent<Image>().sprite = obj as Sprite;
        }
        );

        // 头像
        Image image = go.transform.Find("ImageBg/Image").GetComponent<Image>();
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyRole", blackItem.faceId.ToString(), delegate (UnityEngine.Object obj)
        {
            image.sprite = obj as Sprite;
        }
        );

        // 取消黑名单
        Button cancelButton = go.transform.Find("cancelButton").GetComponent<Button>();
        cancelButton.onClick.RemoveAllListeners();
        cancelButton.onClick.AddListener(() =>
        {
            // Captures this row's item, so the click unblocks the player the row showed when it
            // was filled.
            FriendJyEnc.CancelBlack(blackItem.userId);
        });
    }
    #endregion

    #region "动静态元素"相关
    /// <summary>
    /// Builds the gesture menu. There are three top-level entries that switch tabs, then three
    /// silent sub-menus whose ids are kept for JumpToLayer. Each sub-menu gets a dynamic list bound
    /// to the same data and list view as the visible tab, plus a summary entry and action entries.
    /// </summary>
    public override void AddComponentTts()
    {
        // ------ 一级菜单 -------
        CreateMainMenuElement("好友页面", "Friends Page", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            // 功能回调
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // 切换好友tableview
                friendToggle.isOn = true;

                // Only the friend entry jumps by itself. The request and blacklist pages get focus
                // when UpdateFriendApplyList or UpdateBlackList runs.
                JumpToLayer(part1MenuId, 0);
            }
        }, ScreenArea.Screen_PartI, null, friendToggle, 0);

        CreateMainMenuElement("好友申请页面", "Friend Requests Page", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            // 功能回调
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // 切换好友申请
                applyToggle.isOn = true;
            }
        }, ScreenArea.Screen_PartI, null, applyToggle, 0);

        CreateMainMenuElement("黑名单页面", "Blacklist Page", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            // 功能回调
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // 黑名单
                blackToggle.isOn = true;
            }
        }, ScreenArea.Screen_PartI, null, blackToggle, 0);

        // 二级菜单
        part1MenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        // These empty-text sub-menus act as containers. Their returned ids are the first argument
        // to the element calls below and to JumpToLayer.
        part2MenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        part3MenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        // 一级菜单 -> 动态好友列表
        CreateDynamicElement(part1MenuId, "好友", "Friends", (DGCallbackParams param) =>
        {
            // param.Index looks up the same shared FriendList the visible rows use, before the
            // callback type is checked.
            FriendItem friendItem = Global.GetInstance.Fairyland.FriendList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // 信息
                var school = EstablishData.GetInstance.GetSchoolNameByModelId((byte)friendItem.faceId);
                // A gender code of 0 is spoken as female and any other value as male.
                var gender = (EstablishData.GetInstance.GetGender((byte)friendItem.faceId) == 0 ? "女" : "男");

                string message = "";
                // Spoken status uses the same bands as the visible row: 0 is online, 1 to 59 is
                // hosted minutes, and 60 or more is offline time.
                if (friendItem.isOnline == 0)
                {
                    message = "在线";
                }
                else if (friendItem.isOnline < 60)
                {
                    message = "托管" + friendItem.isOnline + "分钟";
                }
                else
                {
                    message = "离线" + GetTimeDes(friendItem.isOnline);
                }

                if (!PlatformAdaptManage.GetInstance.UseEnglish && friendItem.isOnline >= 60)
                    message = "离线" + GetTimeDes(friendItem.isOnline);


                // The English text is built separately from the Chinese text. Both go to
                // PlayTextSound, which takes the two versions.
                string genderEn = (EstablishData.GetInstance.GetGender((byte)friendItem.faceId) == 0 ? "Female" : "Male");
                string messageEn = "";

                if (friendItem.isOnline == 0)
                {
                    messageEn = "Online";
                }
                else if (friendItem.isOnline < 60)
                {
                    messageEn = "Hosted " + friendItem.isOnline + " mins";
                }
                else
                {
                    string timeDes = "";
                    // Offline time for English uses the same whole-number bands as GetTimeDes,
                    // worked out from isOnline here.
                    if (friendItem.isOnline < 60) timeDes = "1 min";
                    else if (friendItem.isOnline < 60 * 60) timeDes = (friendItem.isOnline / 60).ToString() + " mins";
                    else if (friendItem.isOnline < 24 * 60 * 60) timeDes = (friendItem.isOnline / 60 / 60).ToString() + " hours";
                    else timeDes = (friendItem.isOnline / 60 / 60 / 24).ToString() + " days";

                    messageEn = "Offline " + timeDes;
                }


                // Builds one spoken line per friend with name, school, level, gender and status,
                // ending with the double-tap hint.
                string soundString = string.Format("{0}，{1}，等级{2}，性别{3}，{4}，点击查看详情", friendItem.name, school, friendItem.level, gender, message);
                string soundStringEn = string.Format("{0}, {1}, Level {2}, Gender {3}, {4}, Double tap to view details", friendItem.name, school, friendItem.level, genderEn, messageEn);

                PlatformAdaptManage.GetInstance.PlayTextSound(soundString, soundStringEn);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // 角色信息
                ChatEnc.ReqRoleInfo(friendItem.userId, null);
            }
        }, Global.GetInstance.Fairyland.FriendList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, friendListUIWrapContent, 0, "您所有的好友信息，以及好友功能", "All your friend information and functions");

        // 一级菜单 -> 好友 -> 信息
        CreateMenuElement(part1MenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                GlobalHome fairyland = Global.GetInstance.Fairyland;

                // onlineCount and tuoguanCount come from the last ShowFriendNumber call, so this
                // summary matches the drawn counters and does not recount.
                string soundString = string.Format("好友数量{0},在线{1}，托管{2}，上限{3}", fairyland.FriendList.Count, onlineCount, tuoguanCount, fairyland.FriendLimit);
                string soundStringEn = string.Format("Friends {0}, Online {1}, Hosted {2}, Limit {3}", fairyland.FriendList.Count, onlineCount, tuoguanCount, fairyland.FriendLimit);
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? soundStringEn : soundString;
            }
        }, ScreenArea.Screen_PartI, null, friendNum1.transform.parent);

        // 一级菜单 -> 增加好友人数上限
        CreateMenuElement(part1MenuId, "增加好友人数上限", "Increase Friend Limit", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Goes through the same limit check and confirmation dialog as the visible button.
                OnAddFriendUpperLimit();
            }
        }, ScreenArea.Screen_PartI, null, addUpperLimitButton, 0, "增加好友上限可以添加更多好友", "Increasing friend limit allows you to add more friends");

        // 一级菜单 -> 添加好友ID或名称
        CreateMenuElement(part1MenuId, "添加好友角色ID或角色名", "Enter Friend Character ID or Name", GesturesActionType.AT_CALLBACKTEXT, null, ScreenArea.Screen_PartI, null, addFriendInputField);

        // 一级菜单 -> 添加好友
        CreateMenuElement(part1MenuId, "确定添加", "Confirm Add", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Uses the same empty check and id-or-name choice as the visible button.
                OnAddFriend();
            }
        }, ScreenArea.Screen_PartI, null, addFriendButton, 0, "对你所输入的好友ID进行添加好友申请", "Send friend request to the entered ID");


        // 一级菜单 -> 动态好友申请列表
        CreateDynamicElement(part2MenuId, "好友申请", "Friend Requests", (DGCallbackParams param) =>
        {
            // The index points into applyList. This is also the list given to
            // CreateDynamicElement, so the count and the items come from one place.
            FriendApplyItem applyItem = applyList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // 信息
                var school = EstablishData.GetInstance.GetSchoolNameByModelId((byte)applyItem.faceId);
                var gender = (EstablishData.GetInstance.GetGender((byte)applyItem.faceId) == 0 ? "女" : "男");

                string genderEn = (EstablishData.GetInstance.GetGender((byte)applyItem.faceId) == 0 ? "Female" : "Male");

                string soundString = string.Format("{0}，{1}，等级{2}，性别{3}，点击同意添加为好友", applyItem.name, school, applyItem.level, gender);
                string soundStringEn = string.Format("{0}, {1}, Level {2}, Gender {3}, Double tap to accept friend request", applyItem.name, school, applyItem.level, genderEn);

                PlatformAdaptManage.GetInstance.PlayTextSound(soundString, soundStringEn);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // The item is captured when the callback runs, and the agree request goes out for
                // its userId.
                FriendJyEnc.AgreeFriendApply(applyItem.userId);
            }
        }, applyList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, applyListUIWrapContent, 0, "好友申请的数量，进行添加好友申请进行操作", "Manage friend requests");


        // 一级菜单 -> 好友申请 -> 信息
        CreateMenuElement(part2MenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                GlobalHome fairyland = Global.GetInstance.Fairyland;

                // The request page summary gives only the friend count and limit, not the online
                // and hosted counts.
                string soundString = string.Format("好友数量{0},上限{1}", fairyland.FriendList.Count, fairyland.FriendLimit);
                string soundStringEn = string.Format("Friends {0}, Limit {1}", fairyland.FriendList.Count, fairyland.FriendLimit);
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? soundStringEn : soundString;
            }
        }, ScreenArea.Screen_PartI, null, friendNum2.transform.parent);

        // 一级菜单 -> 忽略所有好友申请
        CreateMenuElement(part2MenuId, "忽略所有好友添加申请", "Ignore All Friend Requests", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                OnAllIgnore();
            }
        }, ScreenArea.Screen_PartI, null, allIgnoreButton, 0, "清空好友申请列表的请求", "Clear all requests in the friend application list");

        // 一级菜单 -> 动态黑名单
        CreateDynamicElement(part3MenuId, "黑名单", "Blacklist", (DGCallbackParams param) =>
        {
            // Reads the shared BlackList by index, the same list bound to this element below.
            BlackPlayerItem blackItem = Global.GetInstance.Fairyland.BlackList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // 信息
                var school = EstablishData.GetInstance.GetSchoolNameByModelId((byte)blackItem.faceId);
                var gender = (EstablishData.GetInstance.GetGender((byte)blackItem.faceId) == 0 ? "女" : "男");

                string genderEn = (EstablishData.GetInstance.GetGender((byte)blackItem.faceId) == 0 ? "Female" : "Male");

                string soundString = string.Format("{0}，{1}，等级{2}，性别{3}，点击从黑名单中移除该玩家", blackItem.name, school, blackItem.level, gender);
                string soundStringEn = string.Format("{0}, {1}, Level {2}, Gender {3}, Double tap to remove from blacklist", blackItem.name, school, blackItem.level, genderEn);

                PlatformAdaptManage.GetInstance.PlayTextSound(soundString, soundStringEn);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // Removes one player, the same as the row's cancel button.
                FriendJyEnc.CancelBlack(blackItem.userId);
            }
        }, Global.GetInstance.Fairyland.BlackList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, blackListUIWrapContent, 0, "名单里的人禁止与角色进行互动", "Players on this list cannot interact with you");

        // 一级菜单 -> 好友黑名单 -> 信息
        CreateMenuElement(part3MenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                GlobalHome fairyland = Global.GetInstance.Fairyland;

                string soundString = string.Format("屏蔽数量{0},上限{1}", fairyland.BlackList.Count, fairyland.BlackLimit);
                string soundStringEn = string.Format("Blocked {0}, Limit {1}", fairyland.BlackList.Count, fairyland.BlackLimit);
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? soundStringEn : soundString;
            }
        }, ScreenArea.Screen_PartI, null, blackNum.transform.parent);

        // 一级菜单 -> 好友黑名单 -> 取消所有
        CreateMenuElement(part3MenuId, "取消所有黑名单", "Unblock All", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // The spoken label is replaced only when IsDetail is set; otherwise the entry's
                // set text stays.
                if (Global.GetInstance.Fairyland.IsDetail)
                {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Cancel All" : "全部取消";
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                OnAllCancel();
            }
        }, ScreenArea.Screen_PartI, null, allCancelButton, 0, "将黑名单里的全部玩家清空", "Clear all players from the blacklist");

        // Starts gesture focus at the top level once every entry exists.
        JumpToLayer(0, 0);
    }
    #endregion
}
