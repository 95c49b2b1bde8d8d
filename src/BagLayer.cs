/*
 * Shows the player's home items by category, shows the selected item's details, and lets the
 * player use, batch-use, auto-use, discard or sell items. The same actions are also reachable
 * through a gesture and spoken menu. Init fills the list from a copy of the bag held by
 * Global.GetInstance.Fairyland. UpdateBag filters that copy by the current category, sorts it,
 * splits stacks into display rows in bagList and rebuilds the scrolling list, whose rows
 * onInitBagItem binds. The selection lives in nowIndex, and nowUuid names the item to reselect
 * after a refresh. Actions pass through confirm or password dialogs before reaching BagEnc or a
 * network send.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public class BagLayer : GameBase
{
    #region Member

    /// <summary>
    /// Remembers the click listener added to each row GameObject, so that a recycled row can drop
    /// its old listener before it gets a new one.
    /// </summary>
    Dictionary<UnityEngine.GameObject, UnityEngine.Events.UnityAction> bagClickHandlers = new Dictionary<UnityEngine.GameObject, UnityEngine.Events.UnityAction>();
    /// <summary>
    /// Display rows for the current category after sorting and stack splitting. One bag item can
    /// become several rows that share the same ItemUUID. The list object is created once in Init
    /// and then cleared and refilled, so the voice menu keeps seeing the current rows through the
    /// same reference.
    /// </summary>
    private List<HomeBagInfoItem> bagList;
    /// <summary>
    /// Toggles indexed like bagList and filled in by onInitBagItem as rows are initialized. Slots
    /// may stay null until their row is bound.
    /// </summary>
    private List<Toggle> bagToggleList;
    private UIWarpContent bagWarpContent;
    private ToggleGroup bagToggleGroup;
    /// <summary>
    /// Index into bagList of the selected row. CtrlToggleShow clamps it to the last toggle, and
    /// ShowItemDes and the action handlers read it.
    /// </summary>
    private int nowIndex;
    /// <summary>
    /// Current category label, compared against HomeItemData.GetItemLabelType. The four toggle
    /// buttons set it to 0, 1, 2 or 3.
    /// </summary>
    private byte bagType;

    /// <summary>
    /// Voice menu IDs returned by AddComponentTts and used later with JumpToLayer to move spoken
    /// focus between the item list, the detail actions and the auto-use panel.
    /// </summary>
    private int part1MenuId;
    private int part1DetailMenuId;
    private int autoUseMenuId;

    /// <summary>
    /// The running AutoUse coroutine, kept so StopAutoUse can cancel it. It is null when no auto
    /// use is running or after a stop.
    /// </summary>
    private Coroutine autoUseTask;

    /// <summary>
    /// UUID of the item the player last acted on. UpdateBag uses it to restore the selection, and
    /// an empty value disables that lookup.
    /// </summary>
    string nowUuid = string.Empty;
    /// <summary>
    /// Holds the row the player confirmed for discard or sale, so OnThrowSureButtonClik can read it
    /// after the dialogs return.
    /// </summary>
    private HomeBagInfoItem throwItem;
    #endregion   

    #region Override Function

    /// <summary>
    /// Plays the bag sound clip when the layer's opening finishes.
    /// </summary>
    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/baoguo");

    }



    /// <summary>
    /// The order matters here. The list component and its ToggleGroup are found, and the row
    /// callback is set, before UpdateBag calls bagWarpContent.Init. The item info cache is ensured
    /// first because UpdateBag queries HomeItemData for every item.
    /// </summary>
    public override void Init()
    {
        bagList = new List<HomeBagInfoItem>();
        bagToggleList = new List<Toggle>();
        bagWarpContent = transform.Find("Bg/bagItemList/Viewport").GetComponent<UIWarpContent>();
        bagToggleGroup = bagWarpContent.GetComponent<ToggleGroup>();

        bagWarpContent.onInitializeItem = onInitBagItem;

        HomeItemData.GetInstance.EnsureItemInfoCache();
        // Works on CloneBagItem's result rather than the live bag, since UpdateBag sorts its own
        // copy of the list and AddBagItem decrements the counts on the items it is given.
        UpdateBag(Global.GetInstance.Fairyland.CloneBagItem());
        ButtonAddListener();
    }

    private void ButtonAddListener()
    {
        // Closing destroys the whole layer GameObject. Any running auto-use coroutine therefore
        // ends with it, because coroutines stop with their owner.
        transform.Find("Bg/closeBtn").GetComponent<Button>().onClick.AddListener(() => { Destroy(this.gameObject); });

        // The four category toggles pass fixed label values 0 to 3 to OnBagByteToggleClick, which
        // resets the selection and rebuilds the list.
        transform.Find("Bg/PropToggle").GetComponent<EXUI>().onClick.AddListener(() => { OnBagByteToggleClick(0); });
        transform.Find("Bg/DrugToggle").GetComponent<EXUI>().onClick.AddListener(() => { OnBagByteToggleClick(1); });
        transform.Find("Bg/MaterialToggle").GetComponent<EXUI>().onClick.AddListener(() => { OnBagByteToggleClick(2); });
        transform.Find("Bg/SoulToggle").GetComponent<EXUI>().onClick.AddListener(() => { OnBagByteToggleClick(3); });

        transform.Find("Bg/itemFuctionPanel/itemProperty/throwBtn").GetComponent<Button>().onClick.AddListener(OnThrowOrSellButtonClik);
        transform.Find("Bg/itemFuctionPanel/itemProperty/batchBtn").GetComponent<Button>().onClick.AddListener(OnBatchUseButtonClik);
        transform.Find("Bg/itemFuctionPanel/itemProperty/useBtn").GetComponent<Button>().onClick.AddListener(OnUseButtonClick);
        transform.Find("Bg/itemFuctionPanel/moneyPanel/XianBi/ExchangeBtn").GetComponent<Button>().onClick.AddListener(OnExchangeButtonClick);
        transform.Find("Bg/itemFuctionPanel/moneyPanel/XianShi/RechargeBtn").GetComponent<Button>().onClick.AddListener(OnRechargeButtonClick);
        transform.Find("Bg/itemFuctionPanel/storeBtn").GetComponent<Button>().onClick.AddListener(OnStoreButtonClick);

        // The cancel button on the auto-use overlay is the only on-screen control that stops
        // AutoUse. The voice path calls StopAutoUse on a down action.
        transform.Find("AutoUse/cancleBtn").GetComponent<Button>().onClick.AddListener(StopAutoUse);
    }

    #endregion

    #region Private Function

    /// <summary>
    /// 更新背包物品列表
    /// </summary>
    /// <param name="list">背包列表</param>
    /// <param name="isBag">列表类型：true(背包)，false(收货地址）</param>
    public void UpdateBag(List<HomeBagInfoItem> list, bool isBag = true)
    {
        // Stays true unless the remembered nowUuid is found among the filtered rows. When it stays
        // true with a non-empty nowUuid, the selected item is gone from this category and spoken
        // focus is sent back to the item list at the end.
        bool isAutoTts = true;
        // The rows are rebuilt from scratch on every call, so rows from a previous category or an
        // earlier bag state never survive.
        bagList.Clear();

        if (null == list)
        {
            // A null input is treated as an empty bag. The screen then shows "No Item" and
            // disables the action buttons through ShowItemDes.
            list = new List<HomeBagInfoItem>();
        }
        else
        {
            // The sort runs on a new list so the caller's list order is left alone. The elements
            // themselves are still shared, and AddBagItem changes their counts.
            list = new List<HomeBagInfoItem>(list);
            list.Sort(CompareBagItem);
        }

        int count = list.Count;


        for (int i = 0; i < count; i++)
        {
            HomeBagInfoItem item = list[i];

            // Only items whose label type equals bagType are added, which is how each category
            // toggle filters the bag.
            if (HomeItemData.GetInstance.GetItemLabelType(item.ItemID) == bagType)
            {
                AddBagItem(item);
                if (item.ItemUUID == nowUuid)
                {
                    // Because this runs after AddBagItem has added all split rows for the item, a
                    // match selects the last row created for that UUID. For example, a stack split
                    // into rows 3, 4 and 5 sets nowIndex to 5.
                    nowIndex = bagList.Count - 1;
                    isAutoTts = false;
                }
            }

        }

        // The scroll list, toggle list and listener map are all reset before Init rebuilds rows
        // for the new bagList.Count. Stale toggles or listeners would otherwise point at rows of
        // the old list.
        bagWarpContent.ClearAll();
        bagToggleList.Clear();
        bagClickHandlers.Clear();
        bagWarpContent.Init(bagList.Count, 0);

        #region 金钱显示

        ShowMoney();
        #endregion
        // Runs after the list is rebuilt, so the selection is clamped against the toggles
        // registered for the new rows before the details are shown.
        CtrlToggleShow();

        if (isAutoTts && !string.IsNullOrEmpty(nowUuid))
        {
            // Moves spoken focus back to the item list at its current position when the item acted
            // on no longer appears, for example after the last unit was used or sold.
            JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
        }

    }


    /// <summary>
    /// Comparison for List.Sort. Item IDs strictly between 12100 and 12120 sort ahead of all
    /// others, then items go by ascending ItemID, then larger ItemNum first, then larger
    /// ItemLimitNum first. For example, IDs 10001 and 12105 order as 12105 then 10001, and two
    /// 10001 entries with ItemNum 5 and 2 order as 5 then 2.
    /// </summary>
    private static int CompareBagItem(HomeBagInfoItem a, HomeBagInfoItem b)
    {
        bool aIsFairyEquipment = a.ItemID > 12100 && a.ItemID < 12120;
        bool bIsFairyEquipment = b.ItemID > 12100 && b.ItemID < 12120;
        // Returns -1 when only a falls in the range, putting a first, and 1 when only b does.
        if (aIsFairyEquipment != bIsFairyEquipment)
        {
            return aIsFairyEquipment ? -1 : 1;
        }
        if (a.ItemID != b.ItemID)
        {
            return a.ItemID.CompareTo(b.ItemID);
        }
        if (a.ItemNum != b.ItemNum)
        {
            // The arguments are swapped here and on the next test, so this and the ItemLimitNum
            // comparison sort in descending order.
            return b.ItemNum.CompareTo(a.ItemNum);
        }
        return b.ItemLimitNum.CompareTo(a.ItemLimitNum);
    }

    /// <summary>
    /// 向背包列表添加道具
    /// <param name="item">道具信息</param>
    /// </summary>
    public void AddBagItem(HomeBagInfoItem item)
    {
        // Stackable items are split into rows of at most GetMaxLapped units each, with ordinary
        // units (ItemNum) and limited units (ItemLimitNum) in separate rows. Non-stackable items
        // are added as they are.
        if (HomeItemData.GetInstance.GetIsLapped(item.ItemID))
        {
            int lapped = HomeItemData.GetInstance.GetMaxLapped(item.ItemID);
            if (lapped <= 0)
            {
                // A non-positive stack limit means no cap, so all units go into a single row.
                lapped = int.MaxValue;
            }
            //添加叠加物品
            while (item.ItemNum>0)
            {
                // Each split row is a new object that carries only the ID, the UUID and one of the
                // two counts. Quality and ItemType are not copied by these lines.
                HomeBagInfoItem newLappedItem = new HomeBagInfoItem(item.ItemID);
                newLappedItem.ItemUUID = item.ItemUUID;
                if (item.ItemNum < lapped)
                {
                    newLappedItem.ItemNum = item.ItemNum;
                }
                else
                {
                    newLappedItem.ItemNum = lapped;
                }
                item.ItemNum -= lapped;
               
                bagList.Add(newLappedItem);
            }

            //添加限时物品
            while (item.ItemLimitNum > 0)
            {
                HomeBagInfoItem newLappedItem = new HomeBagInfoItem(item.ItemID);
                newLappedItem.ItemUUID = item.ItemUUID;
                if (item.ItemLimitNum < lapped)
                {
                    newLappedItem.ItemLimitNum = item.ItemLimitNum;
                }
                else
                {
                    newLappedItem.ItemLimitNum = lapped;
                }
                item.ItemLimitNum -= lapped;

                bagList.Add(newLappedItem);
            }
        }
        else
        {
            bagList.Add(item);
        }
    }

    /// <summary>
    /// 选中状态控制
    /// </summary>
    private void CtrlToggleShow()
    {
        // The clamp uses the number of registered toggles, not bagList.Count, so the selection
        // cannot point past a toggle that exists. With no toggles, nowIndex is left as it is.
        if (bagToggleList.Count > 0)
        {
            // For example, with 3 toggles and nowIndex 7, the selection moves to index 2, the last
            // row.
            if (bagToggleList.Count - 1 < nowIndex)
            {
                nowIndex = bagToggleList.Count - 1;
            }
            if (bagToggleList[nowIndex] != null)
            {
                bagToggleList[nowIndex].isOn = true;
            }
        }

        // The details are refreshed even when nothing was toggled, so an empty list still shows
        // the "No Item" state.
        ShowItemDes();
    }

    /// <summary>
    /// 设置背包列表item信息与事件
    /// </summary>
    /// <param name="go">物品UI</param>
    /// <param name="dataIndex">数据下标</param>
    private void onInitBagItem(UnityEngine.GameObject go, int dataIndex)
    {
        // Called by the scrolling list for each row it binds. Indexes outside bagList are ignored,
        // so a recycled row beyond the data is left untouched.
        if (dataIndex < 0 || dataIndex >= bagList.Count)
            return;

        Toggle temp = go.GetComponent<Toggle>();
        // Pads with nulls so that dataIndex is a valid slot even when rows bind out of order. For
        // example, binding row 5 while the list holds 2 entries adds nulls at 2 to 5 and then
        // stores the toggle at 5.
        while (bagToggleList.Count <= dataIndex)
        {
            bagToggleList.Add(null);
        }
        bagToggleList[dataIndex] = temp;

        // Joining the shared ToggleGroup keeps only one row selected at a time.
        temp.group = bagToggleGroup;
        Text textName = go.transform.Find("name").GetComponent<Text>();
        Text textNum = go.transform.Find("number").GetComponent<Text>();

        HomeBagInfoItem infoIem = bagList[dataIndex];

        HomeItemData itemData = HomeItemData.GetInstance;       
        // The icon loads asynchronously. The callback checks go, and the icon child, because the
        // row may have been destroyed before the sprite arrives. Unity reports destroyed objects
        // as equal to null.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", itemData.GetItemIcon(infoIem.ItemID).ToString(),
        (UnityEngine.Object obj) =>
        {
            if (go != null)
            {
                Transform icon = go.transform.Find("icon");
                if (icon != null)
                {
                    icon.GetComponent<Image>().sprite = (Sprite)obj;
                }
            }
       
        });
       
        textName.text = itemData.GetItemName(infoIem.ItemID);

        // A split row holds either ordinary or limited units, so the label shows ItemNum when it
        // is positive and ItemLimitNum otherwise.
        int itemCount = 0;
        if(infoIem.ItemNum > 0)
        {
            itemCount = infoIem.ItemNum;
        }
        else
        {
            itemCount = infoIem.ItemLimitNum;
        }
        if (PlatformAdaptManage.GetInstance.UseEnglish) {
            textNum.text = "Count: " + itemCount.ToString();
        } else {
            textNum.text = "剩余：" + itemCount;
        }

        EXUI exUI = go.GetComponent<EXUI>();
        // 移除之前的监听（如果有）
        UnityEngine.Events.UnityAction existingAction;
        // Rows are reused by the scrolling list. Without removing the earlier listener, one click
        // would fire OnBagToggleClick once for each time the row had been bound.
        if (bagClickHandlers.TryGetValue(go, out existingAction) && existingAction != null)
        {
            exUI.onClick.RemoveListener(existingAction);
        }
        // 添加新监听
        UnityEngine.Events.UnityAction newAction = () => OnBagToggleClick(temp);
        bagClickHandlers[go] = newAction;
        exUI.onClick.AddListener(newAction);
    }
    #endregion

    #region Event Function

    /// <summary>
    /// 显示背包道具信息
    /// </summary>
    /// <param name="go"></param>
    private void OnBagToggleClick(Toggle go)
    {
        // The index is taken from the row's UIWarpContentItem, which tracks the data index of the
        // row, not from the toggle's position in bagToggleList.
        int index = go.GetComponent<UIWarpContentItem>().Index;
        nowIndex = index;
        ShowItemDes();
    }


    /// <summary>
    /// 显示物品属性
    /// </summary>
    private void ShowItemDes()
    {
        // The buttons are looked up on every call rather than cached. Their interactable state is
        // what the voice menu checks before invoking them.
        Button item_throwBtn = transform.Find("Bg/itemFuctionPanel/itemProperty/throwBtn").GetComponent<Button>();
        Button item_batchBtn = transform.Find("Bg/itemFuctionPanel/itemProperty/batchBtn").GetComponent<Button>();
        Button item_useBtn = transform.Find("Bg/itemFuctionPanel/itemProperty/useBtn").GetComponent<Button>();
        Text item_desText = transform.Find("Bg/itemFuctionPanel/itemProperty/Text").GetComponent<Text>();
        // With an empty list, every action button is disabled and the method returns before
        // bagList[nowIndex] is read.
        if (bagList.Count <= 0)
        {
            item_throwBtn.interactable = false;
            item_batchBtn.interactable = false;
            item_useBtn.interactable = false;
            item_desText.text = PlatformAdaptManage.GetInstance.UseEnglish ? "No Item" : "无道具";
            return;
        }

        HomeBagInfoItem item = bagList[nowIndex];

        item_throwBtn.interactable = true;        
        // A price of 0 labels the button "Discard". Any other price labels it "Sell", matching the
        // branch taken in OnThrowOrSellButtonClik.
        if (HomeItemData.GetInstance.GetItemPrice(item.ItemID) == 0)
        {
            item_throwBtn.GetComponentInChildren<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Discard" : "丢弃";
        }
        else
        {
            item_throwBtn.GetComponentInChildren<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Sell" : "出售";
        }


        // A batch flag of 2 labels the button "Auto Use", which OnBatchUseButtonClik routes to the
        // AutoUse coroutine. Other values keep the "Batch Use" label.
        byte isBatchUse = HomeItemData.GetInstance.GetIsBatchUse(item.ItemID);
        if (isBatchUse == 2)
        {
            item_batchBtn.GetComponentInChildren<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Auto Use" : "自动使用";
        }
        else
        {
            item_batchBtn.GetComponentInChildren<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Batch Use" : "批量使用";
        }
        // Batch use is disabled when the flag is 1, when the row has at most one unit of each
        // kind, when the use type is not 1, or when the ID is in the forbidden range. For example,
        // a row with ItemNum 3 and use type 1 outside that range stays enabled unless its flag is
        // 1.
        if ((isBatchUse == 1) || (((item.ItemNum <= 1) && (item.ItemLimitNum <= 1))) || (HomeItemData.GetInstance.GetUseType(item.ItemID) != 1) || (isForbidUse(item.ItemID)))
        {
            item_batchBtn.interactable = false;
        }
        else
        {
            item_batchBtn.interactable = true;
        }
        // Single use follows the same use-type and forbidden-range rules, but has no count or
        // batch-flag condition.
        if (HomeItemData.GetInstance.GetUseType(item.ItemID) != 1 || isForbidUse(item.ItemID))
        {
            item_useBtn.interactable = false;
        }
        else
        {
            item_useBtn.interactable = true;
        }

        StringBuilder stateBuffer = new StringBuilder();
        if (PlatformAdaptManage.GetInstance.UseEnglish) {
            stateBuffer.AppendFormat("【{0}】\n", HomeItemData.GetInstance.GetItemName(item.ItemID));
            // Quality 0 shows as normal quality in green; any other value shows as high quality in
            // orange.
            stateBuffer.AppendFormat("\n{0}\n\n", (item.Quality == 0) ? "<color=green>Normal Quality</color>" : "<color=orange>High Quality</color>");
            stateBuffer.AppendFormat("{0}\n\n", HomeItemData.GetInstance.GetItemDec(item.ItemID));
            if (HomeItemData.GetInstance.GetUseLv(item.ItemID) > 0) {
                stateBuffer.AppendFormat("【Level】{0}\n", HomeItemData.GetInstance.GetUseLv(item.ItemID));
            }
            if (HomeItemData.GetInstance.GetMoneyNumber(item.ItemID) > 0) {
                stateBuffer.AppendFormat("【Price】{0}\n", HomeItemData.GetInstance.GetMoneyNumber(item.ItemID));
            }
            // Rows with ordinary units are described as tradable. Rows made only of limited units
            // are described as not tradable.
            if (item.ItemNum > 0) {
                stateBuffer.Append("【Trade】<color=green>Yes</color>");
            } else {
                stateBuffer.Append("【Trade】<color=red>No</color>");
            }
            // A usage interval is shown only when it is positive, in minutes.
            ushort timeInterval = HomeItemData.GetInstance.GetIntervalMinutes(item.ItemID);
            if (timeInterval > 0) {
                stateBuffer.AppendFormat("【Interval】{0} mins\n", timeInterval);
            }
        } else {
            stateBuffer.AppendFormat("【{0}】\n", HomeItemData.GetInstance.GetItemName(item.ItemID));
            stateBuffer.AppendFormat("\n{0}\n\n", (item.Quality == 0) ? "<color=green>普通品质</color>" : "<color=orange>高级品质</color>");
            stateBuffer.AppendFormat("{0}\n\n", HomeItemData.GetInstance.GetItemDec(item.ItemID));
            if (HomeItemData.GetInstance.GetUseLv(item.ItemID) > 0) {
                stateBuffer.AppendFormat("【使用等级】{0}\n", HomeItemData.GetInstance.GetUseLv(item.ItemID));
            }
            
            if (HomeItemData.GetInstance.GetMoneyNumber(item.ItemID) > 0) {
                stateBuffer.AppendFormat("【售价】{0}\n", HomeItemData.GetInstance.GetMoneyNumber(item.ItemID));
            }
            if (item.ItemNum > 0) {
                stateBuffer.Append("【交易性质】<color=green>可以交易</color>");
            } else {
                stateBuffer.Append("【交易性质】<color=red>不可交易</color>");
            }
            ushort timeInterval = HomeItemData.GetInstance.GetIntervalMinutes(item.ItemID);
            if (timeInterval > 0) {
                stateBuffer.AppendFormat("【使用间隔】{0}分钟\n", timeInterval);
            }
        }
        // The finished text also feeds the voice menu, which reads this Text component with its
        // newlines turned into commas.
        item_desText.text = stateBuffer.ToString();

    }



    /// <summary>
    /// 动态显示货币数值
    /// </summary>
    public void ShowMoney()
    {
        // The red "Max" suffix is added to the coin total only when IsXianbiMax holds. A null on
        // the other branch adds nothing to the concatenation.
        string mes = PlatformAdaptManage.GetInstance.UseEnglish ? "<color=red>Max</color>" : "<color=red>满</color>";

        transform.Find("Bg/itemFuctionPanel/moneyPanel/XianBi/Number").GetComponent<Text>().text = Global.GetInstance.Fairyland.HomeCoin.ToString() + (IsXianbiMax() ? mes : null);
        transform.Find("Bg/itemFuctionPanel/moneyPanel/XianShi/Number").GetComponent<Text>().text = Global.GetInstance.Fairyland.Xianshi.ToString();
        transform.Find("Bg/itemFuctionPanel/moneyPanel/LingShi/Number").GetComponent<Text>().text = Global.GetInstance.Fairyland.Lingshi.ToString();
    }


    /// <summary>
    /// 背包类型toggle
    /// </summary>
    private void OnBagByteToggleClick(byte type)
    {
        //切换后清楚默认索引
        bagType = type;
        // Clearing both the index and the UUID makes the new category open on its first row. It
        // also keeps UpdateBag from moving spoken focus, because an empty nowUuid skips that jump.
        nowIndex = 0;
        nowUuid = "";
        UpdateBag(Global.GetInstance.Fairyland.CloneBagItem());
    }


    private void OnThrowOrSellButtonClik()
    {
        // Acts on the selected display row, so the discard or sale covers at most that row's
        // units, not the whole stack across rows.
        HomeBagInfoItem infoItem = bagList[nowIndex];

        var price = HomeItemData.GetInstance.GetItemPrice(infoItem.ItemID);
        // The price decides the path. Zero discards all units in the row after one confirmation; a
        // positive price first asks how many units to sell.
        if (price == 0) //丢弃
        {
            int infoNum = infoItem.ItemNum;
            if (infoNum <= 0)
            {
                infoNum = infoItem.ItemLimitNum;
            }
            string message = string.Format("你确定丢弃【{0}】个【{1}】吗", infoNum, HomeItemData.GetInstance.GetItemName(infoItem.ItemID));
            string messageEn = string.Format("Are you sure to discard {0} {1}?", infoNum, HomeItemData.GetInstance.GetItemName(infoItem.ItemID));
            // nowUuid and throwItem are set only once the player confirms, so cancelling leaves
            // the current selection and the pending item unchanged.
            CreateMakeSure(PlatformAdaptManage.GetInstance.UseEnglish ? messageEn : message, delegate ()
            {
                nowUuid = infoItem.ItemUUID;
                throwItem = infoItem;
                OnThrowSureButtonClik(infoNum);
            });


        }
        else //出售输入数值
        {
            CreateInputSure(

                delegate (InputSureLayer obj)
                {
                    obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "Please enter selling quantity:" : "请输入出售数量：";
                    // The input allows up to 3 digits and integers only, and starts at 1. maxNum
                    // is set to the row's count.
                    obj.Input.characterLimit = 3;
                    obj.Input.contentType = InputField.ContentType.IntegerNumber;
                    obj.Input.text = "1";
                    obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Selling quantity" : "出售数量";
                    int maxVal = infoItem.ItemNum;
                    if (maxVal <= 0)
                    {
                        maxVal = infoItem.ItemLimitNum;
                    }
                    obj.maxNum = maxVal;
                    obj.OnSure = delegate ()
                    {
                        int number;
                        // Unparseable text counts as 0 and is rejected by the next check, so an
                        // empty field never reaches the request.
                        if (!int.TryParse(obj.Input.text.Trim(), out number))
                        {
                            number = 0;
                        }
                        if (number <= 0)
                        {
                            Msg("请输入大于0的数值", "Please enter a value greater than 0");
                            return;
                        }
                        // For example, a row of 5 rejects an input of 8 with a message naming 5.
                        // An input of 3 with a price of 20 goes on to a confirmation quoting 60
                        // Lingshi.
                        if (number > maxVal)
                        {
                            Msg(
                            string.Format("该物品只有{0}个，请输入正确的数量", maxVal),
                            string.Format("There are only {0} of this item, please enter correct quantity", maxVal)
                            );
                            return;
                        }
                        string message = string.Format("出售{0}个{1}物品，预计可获得灵石{2}，是否确定出售？注意：物品一经出售将无法拿回！", number, HomeItemData.GetInstance.GetItemName(infoItem.ItemID), price * number);
                        string messageEn = string.Format("Selling {0} {1}, expected to get {2} Lingshi. Confirm? Note: Items cannot be recovered!", number, HomeItemData.GetInstance.GetItemName(infoItem.ItemID), price * number);
                        CreateMakeSure(
                        PlatformAdaptManage.GetInstance.UseEnglish ? messageEn : message, delegate ()
                         {
                             nowUuid = infoItem.ItemUUID;
                             throwItem = infoItem;
                             OnThrowSureButtonClik(number);
                         });
                    };
                }
            );
        }
    }

    /// <summary>
    /// 出售或丢弃物品确认
    /// </summary>
    private void OnThrowSureButtonClik(int num)
    {
        // Uses the item the user confirmed, stored in throwItem by the caller.
        HomeBagInfoItem infoItem = throwItem;
        // Counts of zero or below are dropped silently before any password prompt appears.
        if (num <= 0)
            return;
        // 显示口令输入框
        var price = HomeItemData.GetInstance.GetItemPrice(infoItem.ItemID);
        string passwordStr = string.Empty;
        string passwordStrEn = string.Empty;
        // The password prompt repeats the discard or sale text using the same price-based split as
        // the caller, with the figures highlighted in yellow.
        if (price == 0) //丢弃
        {
            passwordStr = string.Format("确定丢弃<color=yellow>{0}</color>个<color=yellow>{1}</color>吗？", num, HomeItemData.GetInstance.GetItemName(infoItem.ItemID));
            passwordStrEn = string.Format("Are you sure to discard <color=yellow>{0}</color> <color=yellow>{1}</color>?", num, HomeItemData.GetInstance.GetItemName(infoItem.ItemID));
        }
        else
        {
            passwordStr = string.Format("出售<color=yellow>{0}</color>个<color=yellow>{1}</color>，预计可获得<color=yellow>{2}</color>灵石，是否确定出售？注意：物品一经出售将无法拿回！", num, HomeItemData.GetInstance.GetItemName(infoItem.ItemID), price * num);
            passwordStrEn = string.Format("Selling <color=yellow>{0}</color> <color=yellow>{1}</color>, expected to get <color=yellow>{2}</color> Lingshi. Confirm? Note: Items cannot be recovered!", num, HomeItemData.GetInstance.GetItemName(infoItem.ItemID), price * num);
        }

        // The throw request is sent only from the password callback, passing the UUID of the
        // chosen row, the count and the entered password.
        Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? passwordStrEn : passwordStr, (string inputPassword) =>
        {
            BagEnc.GetThrow(infoItem.ItemUUID, num, inputPassword);
        });
    }

    /// <summary>
    /// 请求丢弃或出售物品返回
    /// <param name="varyLingshi">校对灵石变化数值（如果丢弃，该参数为0）</param>
    /// </summary>
    public void ThrowSuccess(int varyLingshi)
    {
        // A non-zero value is treated as a completed sale: the money panel is refreshed and the
        // Lingshi gained is shown. Zero is treated as a completed discard.
        if (varyLingshi != 0)
        {
            ShowMoney();
            Msg(string.Format("出售成功，获得灵石{0}", varyLingshi), string.Format("Sold successfully, obtained {0} Lingshi", varyLingshi));
        }
        else
        {
            Msg("丢弃成功", "Discard successfully");
        }

    }



    /// <summary>
    /// 批量使用道具
    /// </summary>
    public void OnBatchUseButtonClik()
    {
        // Pet and mount items divert to their own screens through GoToLayer. A true result ends
        // this handler whether or not the player accepts the jump.
        if (GoToLayer())
            return;
        // A batch flag of 0 asks the player for a count. Any other value reaching this point
        // starts auto use, which sends one unit at a time.
        if (HomeItemData.GetInstance.GetIsBatchUse(bagList[nowIndex].ItemID) == 0)
        {
            if (NeedCheckPassword(bagList[nowIndex].ItemID))
            {
                // The row is captured before the password dialog, so the later count prompt uses
                // the item selected at click time even if nowIndex changes while the dialog is
                // open.
                HomeBagInfoItem batchItem = bagList[nowIndex];
                Global.GetInstance.Fairyland.UseItemPasswordSure(null, (string b) =>
                {
                    InputNumber(batchItem);
                });
            }
            else
            {
                InputNumber(bagList[nowIndex]);
            }
        }
        else
        {
            string message = string.Format("是否自动使用{0}？自动使用后会一直使用此道具，直到数量为0，中途可向下终止使用",
              HomeItemData.GetInstance.GetItemName(bagList[nowIndex].ItemID));
            string messageEn = string.Format("Auto use {0}? It will be used continuously until quantity is 0. Can be stopped manually.", HomeItemData.GetInstance.GetItemName(bagList[nowIndex].ItemID));
            var temp = PlatformAdaptManage.GetInstance.UseEnglish ? messageEn : message;

            // Captured for the same reason. Both the password path and the confirm path start
            // AutoUse on this row.
            HomeBagInfoItem autoItem = bagList[nowIndex];
            if (NeedCheckPassword(bagList[nowIndex].ItemID))
            {
                Global.GetInstance.Fairyland.UseItemPasswordSure(temp, (string b) =>
                {
                    // Uses the entry captured when the button was clicked.
                    autoUseTask = StartCoroutine(AutoUse(autoItem));
                });
            }
            else
            {
                CreateMakeSure(temp,
                 delegate ()
                 {
                     autoUseTask = StartCoroutine(AutoUse(autoItem));
                 });
            }
        }


    }

    /// <summary>
    /// Safe to call when no auto use is running. It still hides the overlay and moves spoken focus
    /// to the detail menu.
    /// </summary>
    private void StopAutoUse()
    {
        if (autoUseTask != null)
        {
            StopCoroutine(autoUseTask);
            autoUseTask = null;
        }
        transform.Find("AutoUse").gameObject.SetActive(false);
        JumpToLayer(part1DetailMenuId, GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
    }

    /// <summary>
    /// Sends one-unit use requests in a loop and follows the item by UUID. The loop ends when the
    /// item is gone, when its total reaches zero, or when a request leaves the total unchanged, for
    /// example when the server refused the use. For a total of 5: request, 4 remain, wait 2
    /// seconds, and so on until 0 ends the loop.
    /// </summary>
    private IEnumerator AutoUse(HomeBagInfoItem infoItem)
    {
        transform.Find("AutoUse").gameObject.SetActive(true);
        string des = "正在自动使用" + HomeItemData.GetInstance.GetItemName(infoItem.ItemID) + "，剩余数量";
        string enDes = "Auto using " + HomeItemData.GetInstance.GetItemName(infoItem.ItemID) + ", remaining: ";
        Text showText = transform.Find("AutoUse/Text").GetComponent<Text>();
        // The first count shown comes from the display row. Later counts come from the bag entry
        // returned by FindItemByUUID.
        showText.text = (PlatformAdaptManage.GetInstance.UseEnglish ? enDes : des) + (infoItem.ItemNum + infoItem.ItemLimitNum).ToString();

        // Moves spoken focus onto the auto-use overlay so its text is read and a down gesture can
        // cancel.
        JumpToLayer(autoUseMenuId, 1, ScreenArea.Screen_PartI, false);
        HomeBagInfoItem item = infoItem;
        while (true)
        {
            int num = item.ItemLimitNum + item.ItemNum;
            // The request always uses the original UUID, so auto use follows the same bag entry
            // even as its counts change.
            BagEnc.GetBatchUse(infoItem.ItemUUID, 1);
            // Waits frame by frame while the network layer reports a pending action, so the bag is
            // read only after this request's response has been handled.
            while (Global.GetInstance.FairylandNet._WaitActionId > 0)
            {
                yield return null;
            }
            item = Global.GetInstance.Fairyland.FindItemByUUID(infoItem.ItemUUID);
            if (item == null || (item.ItemLimitNum + item.ItemNum) == 0)
            {
                transform.Find("AutoUse").gameObject.SetActive(false);
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, false);
                break;
            }
            int nowNum = item.ItemLimitNum + item.ItemNum;
            showText.text = (PlatformAdaptManage.GetInstance.UseEnglish ? enDes : des) + nowNum.ToString();
            // A total that did not drop means the last use had no effect. Auto use then stops here
            // instead of repeating every 2 seconds.
            if (nowNum >= num)
            {
                transform.Find("AutoUse").gameObject.SetActive(false);
                JumpToLayer(part1DetailMenuId, GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, false);
                break;
            }
            yield return new WaitForSeconds(2);
        }
    }

    /// <summary>
    /// 批量使用道具返回
    /// </summary>
    public void BatchUseSuccess()
    {
        // Shows message number 738 through Msg, then plays the success voice clip.
        Msg(738);
        AudioManager.PlayAudio("Voice/Wine/shiyongchenggong");
    }


    /// <summary>
    /// 使用道具
    /// </summary>
    public void OnUseButtonClick()
    {
        if (GoToLayer())
            return;

        HomeBagInfoItem infoItem = bagList[nowIndex];
        // Remembering the UUID lets the next UpdateBag reselect this item, or move spoken focus to
        // the list if the item is gone.
        nowUuid = infoItem.ItemUUID;

        // The branches are checked top to bottom, so the type checks here run before any
        // ID-specific gift box check. An item matching an earlier branch never reaches the later
        // ones.
        if (infoItem.ItemType == 4 || infoItem.ItemType == 6 || infoItem.ItemType == 7 || infoItem.ItemType == 8 || infoItem.ItemType == 9)
        {
            CreateMakeSure(
                PlatformAdaptManage.GetInstance.UseEnglish ? "This item requires going to the Equipment interface. Proceed?" : "该物品需要跳转装备界面使用，是否确定调转",
               delegate ()
               {
                   GoToEquipLayer();
               }
               );
        }
        else if (infoItem.ItemType == 19)
        {
            // The item is handed to MyWorldLayer and the bag layer closes right away, with no
            // confirmation.
            MyWorldLayer.GetInstance.GetTreasure(infoItem);
            Destroy(gameObject);
        }
        else if (infoItem.ItemType == 23)
        {
            // Placement is allowed only when CurMapId is 255 and the current home is the player's
            // own. Otherwise a message is shown and no dialog opens.
            if (Global.GetInstance.Fairyland.CurMapId != 255 || !Global.GetInstance.Fairyland.IsMyHome())
            {
                Msg("只能在自己的家园摆放", "Can only be placed in your own home");
                return;
            }
            string message = string.Format("你确定要在此处摆放<color=yellow>{0}</color>吗？", HomeItemData.GetInstance.GetItemName(infoItem.ItemID));
            string messageEn = string.Format("Are you sure you want to place <color=yellow>{0}</color> here?", HomeItemData.GetInstance.GetItemName(infoItem.ItemID));
            CreateMakeSure(PlatformAdaptManage.GetInstance.UseEnglish ? messageEn : message,
                 delegate ()
                 {
                     HomeLogicEnc.SetHomeBuilding(infoItem.ItemID, Global.GetInstance.Fairyland.ShareHome);
                 }
                 );
        }
        else if (infoItem.ItemType == 29)
        {
            // A password is required before the text prompt. The message is then sent as network
            // action 1247 with the item ID and the typed text, and OnUseWishCallBack handles the
            // reply.
            Global.GetInstance.Fairyland.UseItemPasswordSure(null, (string b) =>
             {
                 CreateInputSure(
                 delegate (InputSureLayer obj)
                 {
                     obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "Please enter a blessing within 50 characters:" : "请输入一段50字以内的祝福文字：";
                     obj.Input.characterLimit = 50;
                     obj.Input.contentType = InputField.ContentType.Standard;
                     obj.Input.lineType = InputField.LineType.SingleLine;
                     obj.Input.text = "";
                     obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Blessing text" : "祝福文字";
                     obj.OnSure = delegate ()
                     {
                         ActionParam param = new ActionParam();
                         param["ID"] = infoItem.ItemID;
                         param["Content"] = obj.Input.text;
                         Global.GetInstance.FairylandNet.Send(1247, OnUseWishCallBack, param, true);
                     };
                 }, true);
             });
        }
        else if (infoItem.ItemID == 20034) //帮派口令红包
        {
            Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? "Use a Gang Password Red Packet?" : "是否使用一个帮派口令红包？", (string b) =>
            {
                ShowCipherHongbaoPanel();
            });
        }
        else if (infoItem.ItemID == 20035) //帮派成语接龙红包
        {
            Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? "Use a Gang Idiom Solitaire Red Packet?" : "是否使用一个帮派成语接龙红包？", (string b) =>
            {
                ShowCYJLHongbaoPanel();
            });
        }
        else if (infoItem.ItemID == 20100)//转魂珠
        {
            CreateMakeSure(PlatformAdaptManage.GetInstance.UseEnglish ? "Use Soul Turning Bead?" : "是否使用转魂珠?", delegate ()
            {
                ShowZhuanhunPanel();
            });
        }
        else if (infoItem.ItemID == 13233) //战灵礼盒
        {
            // Offers options 1 through 12, labelled from WarSpiritData. The chosen number is
            // passed as the extra argument to GetBatchUse after a password check.
            GameBase.CreateDialog(delegate (DialogLayer ms)
            {
                ms.SetContent(PlatformAdaptManage.GetInstance.UseEnglish ? "Select War Spirit" : "选择战灵", PlatformAdaptManage.GetInstance.UseEnglish ? "Please select an S-Rank War Spirit" : "请选择获得一个S品战灵");

                for (int i = 1; i <= 12; i++)
                {
                    // The copy is needed because a for-loop variable is shared by every lambda in
                    // C#. Without it, every option would send the loop's final value.
                    var id = i;
                    string spiritName = WarSpiritData.GetInstance.GetItemName(i);
                    ms.AddOption(spiritName, () =>
                    {
                        Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Are you sure you want to select War Spirit {0}?", spiritName) : string.Format("你确定要选择获得战灵{0}吗？", spiritName), (string b) =>
                         {
                             BagEnc.GetBatchUse(infoItem.ItemUUID, 1, id);
                         });
                    });
                }
            });
        }
        else if (infoItem.ItemID == 13235) //命魂礼盒
        {
            GameBase.CreateDialog(delegate (DialogLayer ms)
            {
                ms.SetContent(PlatformAdaptManage.GetInstance.UseEnglish ? "Select Soul" : "选择命魂", PlatformAdaptManage.GetInstance.UseEnglish ? "Please select a Lv4 Soul" : "请选择获得一个4级命魂");

                // Offers item IDs 14161 through 14180 inclusive, 20 options in all, each labelled
                // with its item name and soul description.
                for (int i = 14161; i <= 14180; i++)
                {
                    var id = i;
                    string soulName = HomeItemData.GetInstance.GetItemName(i) + "（" + SoulAttributeData.GetInstance.GetSoulDec(i) + "）";
                    ms.AddOption(soulName, () =>
                    {
                        Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Are you sure you want to select {0}?", soulName) : string.Format("你确定要选择获得{0}吗？", soulName), (string b) =>
                         {
                             BagEnc.GetBatchUse(infoItem.ItemUUID, 1, id);
                         });
                    });
                }
            });
        }
        else if (infoItem.ItemID == 13239)//战灵命魂礼盒
        {
            GameBase.CreateDialog(delegate (DialogLayer ms)
            {
                ms.SetContent(PlatformAdaptManage.GetInstance.UseEnglish ? "Select Reward" : "选择奖励", PlatformAdaptManage.GetInstance.UseEnglish ? "Please select a reward" : "请选择获得一个奖励");
                // The two options are themselves gift box item IDs. Choosing one asks the server
                // to grant that box, which can then be opened through its own branch above.
                int[] rewards = { 13235, 13233 };
                for (int i = 0; i < rewards.Length; i++)
                {
                    var id = rewards[i];
                    string rewardName = HomeItemData.GetInstance.GetItemName(id);
                    ms.AddOption(rewardName, () =>
                    {
                        Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Are you sure you want to select {0}?", rewardName) : string.Format("你确定要选择获得{0}吗？", rewardName), (string b) =>
                         {
                             BagEnc.GetBatchUse(infoItem.ItemUUID, 1, id);
                         });
                    });
                }
            });
        }
        else if (infoItem.ItemID == 12306)
        {
            GameBase.CreateDialog(delegate (DialogLayer ms)
            {
                ms.SetContent(PlatformAdaptManage.GetInstance.UseEnglish ? "Select Reward" : "选择奖励", PlatformAdaptManage.GetInstance.UseEnglish ? "Please select a reward" : "请选择获得一个奖励");
                // Offers entries from HorseData in the listed order, 4, 2, 1, 6, 5, labelled by
                // HorseData.GetName.
                int[] rewards = { 4, 2, 1, 6, 5 };
                for (int i = 0; i < rewards.Length; i++)
                {
                    var id = rewards[i];
                    string rewardName = HorseData.GetInstance.GetName(id);
                    ms.AddOption(rewardName, () =>
                    {
                        Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Are you sure you want to select {0}?", rewardName) : string.Format("你确定要选择获得{0}吗？", rewardName), (string b) =>
                        {
                            BagEnc.GetBatchUse(infoItem.ItemUUID, 1, id);
                        });
                    });
                }
            });
        }
        else if (infoItem.ItemType == 32 && RoleController.GetInstance.curRegion != "无暇坛" && RoleController.GetInstance.curRegion != "Flawless Altar")
        {
            CreateMakeSure(
                PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("{0} can only be used at Flawless Altar. Go there?", HomeItemData.GetInstance.GetItemName(infoItem.ItemID)) : string.Format("只能在无暇坛使用{0}，是否前往无暇坛？", HomeItemData.GetInstance.GetItemName(infoItem.ItemID)),
               delegate ()
               {
                   // The completion callback passed to StartTraceNpc is empty, so nothing more
                   // happens when the trace ends.
                   RoleController.GetInstance.StartTraceNpc("(6,299,303)", delegate ()
                   {

                   });
               }
               );
        }
        else
        {
            // Ordinary items use one unit. Listed IDs ask for the password; all others ask for a
            // plain confirmation.
            if (NeedCheckPassword(infoItem.ItemID))
            {
                Global.GetInstance.Fairyland.UseItemPasswordSure(
                    PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Use {0}?", HomeItemData.GetInstance.GetItemName(infoItem.ItemID)) : string.Format("是否使用{0}？", HomeItemData.GetInstance.GetItemName(infoItem.ItemID)),
                    (string a) =>
                    {
                        BagEnc.GetBatchUse(infoItem.ItemUUID, 1);
                    });
            }
            else
            {
                CreateMakeSure(
                    PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Use {0}?", HomeItemData.GetInstance.GetItemName(infoItem.ItemID)) : string.Format("是否使用{0}？", HomeItemData.GetInstance.GetItemName(infoItem.ItemID)),
                delegate ()
                {
                    BagEnc.GetBatchUse(infoItem.ItemUUID, 1);
                }
                );
            }
        }
    }

    /// <summary>
    /// Returns true for a fixed set of single IDs and inclusive ranges, and false for every other
    /// ID. OnBatchUseButtonClik and the default branch of OnUseButtonClick both use it to choose
    /// between a password prompt and a plain confirmation.
    /// </summary>
    private bool NeedCheckPassword(int ItemID)
    {
        //需要口令检查
        if (ItemID == 10301 || ItemID == 10303 || ItemID == 10304 || ItemID == 10505 || ItemID == 12001 || ItemID == 12237
            || (ItemID >= 12241 && ItemID <= 12250) || (ItemID >= 13201 && ItemID <= 13204) || ItemID == 13209 || (ItemID >= 13214 && ItemID <= 13316)
            || ItemID == 13222 || ItemID == 13223 || (ItemID >= 13227 && ItemID <= 13231) || ItemID == 13238 || ItemID == 13358 || ItemID == 13359
            || (ItemID >= 20028 && ItemID <= 20031) || ItemID == 20101 || (ItemID >= 20107 && ItemID <= 20112) || (ItemID >= 20114 && ItemID <= 20126))
        {
            return true;
        }
        return false;
    }

    private void OnUseWishCallBack(ActionResult result)
    {
        // Updates the local bag count from the ItemUUID, FreePropNum and LimitPropNum fields of
        // the reply before showing the success message.
        Global.GetInstance.Fairyland.SetBagItemNum(result, "ItemUUID", "", "FreePropNum", "LimitPropNum");
        Msg("发送成功!", "Sent successfully!");
    }

    private void ShowCipherHongbaoPanel()
    {
        // Loads the shared ChatHongbao scene and, once it is loaded, switches it into password
        // mode. ShowCYJLHongbaoPanel below loads the same scene in its other mode.
        GameEnvironment.GetInstance.LoadScene("ChatHongbao", false, false, (GameObject chatHongbaoGameObject) =>
        {
            ChatHongbao chatHongbao = chatHongbaoGameObject.GetComponent<ChatHongbao>();
            chatHongbao.SetCipherHongbao();
        });
    }
    private void ShowCYJLHongbaoPanel()
    {
        GameEnvironment.GetInstance.LoadScene("ChatHongbao", false, false, (GameObject chatHongbaoGameObject) =>
        {
            ChatHongbao chatHongbao = chatHongbaoGameObject.GetComponent<ChatHongbao>();
            chatHongbao.SetCYJLHongbao();
        });
    }
    private void ShowZhuanhunPanel()
    {
        GameEnvironment.GetInstance.LoadScene("ZhuanHun");
    }
    /// <summary>
    /// 前往兑换页面--兑换仙币
    /// </summary>
    private void OnExchangeButtonClick()
    {
        // Exchange is blocked when coins are at the cap, so the Exchange scene is never opened in
        // that state.
        if (IsXianbiMax())
        {
            Msg("携带仙币已达上限，不能兑换", "Carry limit reached for Xianbi, cannot exchange");
            return;
        }
        GameEnvironment.GetInstance.LoadScene("Exchange");
    }

    /// <summary>
    /// 前往充值页面--兑换仙石
    /// </summary>
    private void OnRechargeButtonClick()
    {
        GameEnvironment.GetInstance.LoadScene("Recharge");
    }

    /// <summary>
    /// 跳转仙石商场
    /// </summary>
    public void OnStoreButtonClick()
    {
        GameEnvironment.GetInstance.LoadScene("StoreJy");
    }

    private void GoToEquipLayer()
    {
        // The layer controller is looked up straight after LoadScene. A null result means no
        // controller was found, and the item type is then not forwarded.
        GameEnvironment.GetInstance.LoadScene("Equipment");
        EquipmentLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<EquipmentLayer>("Equipment");

        if (layer != null)
        {
            HomeBagInfoItem infoItem = bagList[nowIndex];
            // Type 4 items open the Equipment screen without a further call. Types 6 to 9 are
            // passed to GoToOtherUI.
            if (infoItem.ItemType != 4)
            {
                layer.GoToOtherUI(infoItem.ItemType);
            }
        }
    }


    /// <summary>
    /// 判断是否跳转到宠物或坐骑界面
    /// </summary>
    private bool GoToLayer()
    {
        HomeBagInfoItem infoItem = bagList[nowIndex];
        bool isGo = false;
        // The type comes from HomeItemData rather than the row's ItemType field. Types 12 to 15
        // lead to the pet screen and types 17 to 18 to the mount screen, both inclusive.
        if ((HomeItemData.GetInstance.GetItemType(infoItem.ItemID) >= 12) &&
            (HomeItemData.GetInstance.GetItemType(infoItem.ItemID) <= 15))
        {
            CreateMakeSure(
                PlatformAdaptManage.GetInstance.UseEnglish ? "This item requires going to the Pet interface. Proceed?" : "该物品需要跳转宠物界面使用，是否确定跳转",
               delegate ()
               {
                   GameEnvironment.GetInstance.LoadScene("Pet");
               }
               );
            // Returns true once the prompt is shown, even though the scene loads only if the
            // player confirms.
            isGo = true;
        }
        else if ((HomeItemData.GetInstance.GetItemType(infoItem.ItemID) >= 17) &&
            (HomeItemData.GetInstance.GetItemType(infoItem.ItemID) <= 18))
        {
            CreateMakeSure(
                PlatformAdaptManage.GetInstance.UseEnglish ? "This item requires going to the Mount interface. Proceed?" : "该物品需要跳转坐骑界面使用，是否确定跳转",
               delegate ()
               {
                   GameEnvironment.GetInstance.LoadScene("HorseRiding");
               }
               );
            isGo = true;
        }
        return isGo;
    }

    /// <summary>
    /// True only for IDs 13336 through 13341 inclusive, which ShowItemDes uses to disable both use
    /// buttons.
    /// </summary>
    private bool isForbidUse(int id)
    {
        bool isForbid = false;
        if (id >= 13336 && id <= 13341)
        {
            isForbid = true;
        }
        return isForbid;
    }

    private void InputNumber(HomeBagInfoItem item)
    {
        CreateInputSure(
            delegate (InputSureLayer obj)
            {
                // The prompt and the upper limit use this row's ordinary count, or its limited
                // count when there are no ordinary units.
                int infoNum = item.ItemNum;
                if (infoNum <= 0)
                {
                    infoNum = item.ItemLimitNum;
                }
                string itemName = HomeItemData.GetInstance.GetItemName(item.ItemID);
                obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "You have " + infoNum.ToString() + " " + itemName + ", enter batch use quantity:" : "你拥有" + infoNum.ToString() + "个" + itemName + "，请输入批量使用数量：";
                obj.Input.characterLimit = 3;
                obj.Input.contentType = InputField.ContentType.IntegerNumber;
                obj.Input.text = "";
                obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Batch Quantity" : "批量数量";
                // The input limit is clamped to between 1 and 999, and a count of exactly 255 is
                // lowered to 254. For example, 1200 gives 999, 0 gives 1, and 255 gives 254.
                int maxVal = infoNum;
                if (maxVal > 999)
                {
                    maxVal = 999;
                }
                if (maxVal < 1)
                {
                    maxVal = 1;
                }
                if (maxVal == 255) {
                    maxVal = 254;
                }
                obj.maxNum = maxVal;
                obj.OnSure = delegate ()
                {
                    int number;
                    if (!int.TryParse(obj.Input.text.Trim(), out number))
                    {
                        number = 0;
                    }
                    if (number <= 0)
                    {
                        Msg("请输入大于0的数值", "Please enter a value greater than 0");
                        return;
                    }
                    // This check compares against infoNum, not the clamped maxVal. Any count from
                    // 1 up to the row's total passes here.
                    if (number > infoNum)
                    {
                        Msg(
                        string.Format("该物品只有{0}个，请输入正确的数量", infoNum),
                        string.Format("There are only {0} of this item, please enter correct quantity", infoNum)
                        );
                        return;
                    }
                    string message = string.Format("是否使用{0}个{1}物品？", number, itemName);
                    string messageEn = string.Format("Use {0} {1}?", number, itemName);
                    CreateMakeSure(
                    PlatformAdaptManage.GetInstance.UseEnglish ? messageEn : message, delegate ()
                     {
                         // The UUID is stored just before the request, so the refresh after the
                         // reply reselects this item.
                         nowUuid = item.ItemUUID;
                         BagEnc.GetBatchUse(item.ItemUUID, number);
                     });
                };
            }
        );
    }

    private bool IsXianbiMax()
    {
        // Coins count as full at 500,000,000 or more. This hides nothing and only drives the "Max"
        // label, the spoken note and the exchange block.
        return Global.GetInstance.Fairyland.HomeCoin >= 500000000;
    }
    #endregion

    #region Ctrl Tts

    /// <summary>
    /// Builds the voice menu that mirrors the screen: a dynamic list over bagList, one entry per
    /// category, money and shortcut entries, and detail and auto-use sub-menus whose elements
    /// invoke the same buttons as the touch UI. The menu IDs returned here are stored in fields for
    /// later JumpToLayer calls.
    /// </summary>
    public override void AddComponentTts()
    {
        // Shared by the closures below. The category entries set it to 1 when the player steps
        // into the list, and 0 when a category is read out. The list's own read-out then either
        // jumps back to a menu position or falls back to the first category.
        int recordDir = 0;

        // The dynamic element is bound to bagList itself, and param.Index addresses rows in it.
        // Refilling the same list in UpdateBag therefore updates the spoken list without
        // recreating the element.
        part1MenuId = CreateMainDynamicElement("", "", delegate (DGCallbackParams param)
          {
              if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
              {
                  // Reads the row's name and its remaining count, using the limited count when the
                  // row has no ordinary units, just like the on-screen label.
                  HomeBagInfoItem item = bagList[param.Index];
                  int infoNum = item.ItemNum;
                  if (infoNum <= 0)
                  {
                      infoNum = item.ItemLimitNum;
                  }
                  PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0},剩余{1}", HomeItemData.GetInstance.GetItemName(item.ItemID), infoNum),
                  string.Format("{0}, Remaining {1}", HomeItemData.GetInstance.GetItemName(item.ItemID), infoNum));
              }
              else if (param.Type == ActionCallBackUpdate.Update_cb_function)
              {
                  // Selecting by voice turns the toggle on and runs the same handler as a tap,
                  // then moves focus into the detail menu.
                  this.bagToggleList[param.Index].isOn = true;
                  this.OnBagToggleClick(this.bagToggleList[param.Index]);
                  this.JumpToLayer(part1DetailMenuId, -1, ScreenArea.Screen_PartI, true);
              }
          }, bagList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    // When the player arrived from a category entry, reading the list heading
                    // sends focus back to menu position 1 or 2 instead of switching category.
                    if (recordDir == 1)
                    {
                        JumpToLayer(0, 1, ScreenArea.Screen_PartI);
                        return;
                    }
                    else if (recordDir == 2)
                    {
                        JumpToLayer(0, 2, ScreenArea.Screen_PartI);
                        return;
                    }
                    // Otherwise the list heading selects category 0, turns its toggle on and
                    // announces it.
                    bagType = 0;
                    this.OnBagByteToggleClick(bagType);
                    this.transform.Find("Bg/PropToggle").GetComponent<Toggle>().isOn = true;
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Usable Items" : "可使用道具";
                }

                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    JumpToLayer(this.part1MenuId, 0, ScreenArea.Screen_PartI);
                }

            }
            , null, transform.Find("Bg/bagItemList/Viewport").GetComponent<UIWarpContent>());

        // This and the next two entries read out categories 1, 2 and 3. Reading an entry switches
        // the category, turns its toggle on and speaks the row count. Activating it steps into the
        // list at its first row.
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                recordDir = 0;
                bagType = 1;
                this.OnBagByteToggleClick(bagType);
                this.transform.Find("Bg/DrugToggle").GetComponent<Toggle>().isOn = true;
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Food/Drug list, {0} items", bagList.Count) : string.Format("药食品列表共{0}项", bagList.Count);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                recordDir = 1;
                JumpToLayer(this.part1MenuId, 0, ScreenArea.Screen_PartI);
            }

        }
            , ScreenArea.Screen_PartI, null, transform.Find("Bg/bagItemList").transform);

        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                recordDir = 0;
                bagType = 2;
                this.OnBagByteToggleClick(bagType);
                this.transform.Find("Bg/MaterialToggle").GetComponent<Toggle>().isOn = true;
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Material list, {0} items", bagList.Count) : string.Format("材料列表共{0}项", bagList.Count);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                recordDir = 1;
                JumpToLayer(this.part1MenuId, 0, ScreenArea.Screen_PartI);
            }

        }
            , ScreenArea.Screen_PartI, null, transform.Find("Bg/bagItemList").transform);

        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                recordDir = 0;
                bagType = 3;
                this.OnBagByteToggleClick(bagType);
                this.transform.Find("Bg/SoulToggle").GetComponent<Toggle>().isOn = true;
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Soul list, {0} items", bagList.Count) : string.Format("命魂列表共{0}项", bagList.Count);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                recordDir = 1;
                JumpToLayer(this.part1MenuId, 0, ScreenArea.Screen_PartI);
            }

        }
            , ScreenArea.Screen_PartI, null, transform.Find("Bg/bagItemList").transform);

        // Both IDs are created as empty elements with the left-right skip flag. Their items are
        // added further down with CreateMenuElement, which needs these IDs to exist first.
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        autoUseMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string maxText = PlatformAdaptManage.GetInstance.UseEnglish ? "Max limit reached" : "已达上限";
                // Speaks the coin total, adding the limit note when IsXianbiMax holds, the same
                // condition that adds the on-screen "Max" tag.
                cb.SoundString = (PlatformAdaptManage.GetInstance.UseEnglish ? "Immortal Coin " : "仙币") + Global.GetInstance.Fairyland.HomeCoin.ToString() + (IsXianbiMax() ? "，" + maxText : null);
            }
        }
            , ScreenArea.Screen_PartI, null, transform.Find("Bg/itemFuctionPanel/moneyPanel/XianBi/Number"), 0, "学习技能，强化装备等会消耗仙币", "Used for skills and equipment enhancement");

        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = (PlatformAdaptManage.GetInstance.UseEnglish ? "Immortal Stone " : "仙石") + Global.GetInstance.Fairyland.Xianshi.ToString();

            }

        }
           , ScreenArea.Screen_PartI, null, transform.Find("Bg/itemFuctionPanel/moneyPanel/XianShi/Number"), 0, "仙石只能通过充值获得，仙石可在商城仙石商店购买游戏道具", "Immortal Stone is obtained via recharge, used in Mall");

        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = (PlatformAdaptManage.GetInstance.UseEnglish ? "Spirit Stone " : "灵石") + Global.GetInstance.Fairyland.Lingshi.ToString();
            }
        }
           , ScreenArea.Screen_PartI, null, transform.Find("Bg/itemFuctionPanel/moneyPanel/LingShi/Number"), 0, "灵石可通过部分活动或系统奖励获得，灵石可在商城灵石商店购买游戏道具", "Spirit Stone is obtained via events, used in Mall");

        // Plain sound-text entries bound to the exchange, recharge and store buttons, each with a
        // fixed spoken name and hint.
        CreateMainMenuElement("兑换仙币", "Exchange Immortal Coin", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/itemFuctionPanel/moneyPanel/XianBi/ExchangeBtn").GetComponent<Button>(), 0, "可使用仙石兑换仙币", "Exchange Immortal Stone for Immortal Coin");
        CreateMainMenuElement("充值", "Recharge", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/itemFuctionPanel/moneyPanel/XianShi/RechargeBtn").GetComponent<Button>(), 0, "充值可获得仙石", "Recharge to get Immortal Stone");
        CreateMainMenuElement("乾坤袋", "Universe Bag", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/itemFuctionPanel/storeBtn").GetComponent<Button>(), 0, "存放家园相关道具的袋子", "Bag for Home items");

        #region Part1-3
        // The first detail item reads the item description, with line breaks turned into commas
        // and the text passed through GetRichTextString. A down gesture returns to the list at its
        // current position.
        CreateMenuElement(this.part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    cb.SoundString = GlobalMethod.GetRichTextString(transform.Find("Bg/itemFuctionPanel/itemProperty/Text").GetComponent<UnityEngine.UI.Text>().text.Replace('\n', ','));
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    JumpToLayer(this.part1MenuId, this.GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
                }
            }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/itemFuctionPanel/itemProperty/Text").GetComponent<UnityEngine.UI.Text>());

        CreateMenuElement(this.part1DetailMenuId, "使用", "Use", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    // Invokes the button only while it is interactable, so the voice path obeys
                    // the same enabling rules ShowItemDes sets for taps.
                    if (transform.Find("Bg/itemFuctionPanel/itemProperty/useBtn").GetComponent<Button>().interactable)
                    {
                        transform.Find("Bg/itemFuctionPanel/itemProperty/useBtn").GetComponent<Button>().onClick.Invoke();

                    }
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    JumpToLayer(this.part1MenuId, this.GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
                }
            }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/itemFuctionPanel/itemProperty/useBtn").GetComponent<Button>());
        CreateMenuElement(this.part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
          delegate (ref GesturesCb cb)
          {
              if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
              {
                  // Speaks the batch button's current label, so the player hears "Auto Use" or
                  // "Batch Use" as ShowItemDes set it.
                  cb.SoundString = GlobalMethod.GetRichTextString(transform.Find("Bg/itemFuctionPanel/itemProperty/batchBtn/Text").GetComponent<UnityEngine.UI.Text>().text);
              }
              else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
              {
                  if (transform.Find("Bg/itemFuctionPanel/itemProperty/batchBtn").GetComponent<Button>().interactable)
                  {
                      transform.Find("Bg/itemFuctionPanel/itemProperty/batchBtn").GetComponent<Button>().onClick.Invoke();

                  }
              }
              else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
              {
                  JumpToLayer(this.part1MenuId, this.GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
              }
          }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/itemFuctionPanel/itemProperty/batchBtn").GetComponent<Button>());
        CreateMenuElement(this.autoUseMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
          delegate (ref GesturesCb cb)
          {
              if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
              {
                  // Reads the overlay text that AutoUse keeps updated with the remaining count. A
                  // down gesture here cancels auto use.
                  cb.SoundString = transform.Find("AutoUse/Text").GetComponent<UnityEngine.UI.Text>().text;
              }
              else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
              {
                  StopAutoUse();
              }
          }
        , ScreenArea.Screen_PartI, null, transform.Find("AutoUse/Text"));
        CreateMenuElement(this.part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
         delegate (ref GesturesCb cb)
         {
             if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
             {
                 // Speaks the throw button's label, which reads "Discard" or "Sell" depending on
                 // the item's price.
                 cb.SoundString = transform.Find("Bg/itemFuctionPanel/itemProperty/throwBtn").GetComponentInChildren<Text>().text;
             }
             else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
             {
                 if (transform.Find("Bg/itemFuctionPanel/itemProperty/throwBtn").GetComponent<Button>().interactable)
                 {
                     transform.Find("Bg/itemFuctionPanel/itemProperty/throwBtn").GetComponent<Button>().onClick.Invoke();

                 }
             }
             else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
             {
                 JumpToLayer(this.part1MenuId, this.GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
             }

         }
       , ScreenArea.Screen_PartI, null, transform.Find("Bg/itemFuctionPanel/itemProperty/throwBtn").GetComponent<Button>());
        #endregion

        // Puts the initial spoken focus on the first element of the main menu once all elements
        // exist.
        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
    }
    #endregion
}
