/*
 * Runs a home-store panel where seeds and fruit from the home bag can be sold for XianBi, while
 * fertilizer is only listed as not for sale. Init wires three tabs. Each tab is a toggle plus a
 * recycled scroll list whose rows are filled by index from Global.GetInstance.Fairyland. The tab
 * number kept in curBagType (1 seeds, 2 fertilizer, 3 fruit) decides which total UpdateTotalPrice
 * shows and which bag OnSellAll sells. Single sales go through InputNumber's quantity dialog, and
 * both sale paths end in a password confirmation that hands the request to HomeLogicEnc.
 * UpdateStoreList and OnSellAllItemSuccess later rebuild or clear a tab, and AddComponentTts
 * repeats the same tabs, rows, total and sell-all button as spoken gesture menus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel controller built on GameBase; Init must run before AddComponentTts, because the gesture
/// menus use the wrap contents and item lists that Init creates.
/// </summary>
public class JiaYuanStoreLayer : GameBase
{
    /// <summary>
    /// One recycled list view per tab; each one's onInitializeItem callback fills a row from the
    /// matching home bag by data index.
    /// </summary>
    UIWarpContent seedUIWrapContent;
    UIWarpContent fertilizerUIWrapContent;
    UIWarpContent fruitUIWrapContent;

    /// <summary>
    /// Tab currently shown: 1 for seeds, 2 for fertilizer, 3 for fruit, set by the toggle handlers
    /// and read by OnSellAll and OnSellAllItemSuccess.
    /// </summary>
    int curBagType;
    /// <summary>
    /// True only when the last UpdateTotalPrice found at least one item in a sellable bag;
    /// OnSellAll refuses to prompt while it is false.
    /// </summary>
    bool canSell;

    /// <summary>
    /// Sum over the shown bag of unit price times (ItemNum + ItemLimitNum), recomputed from zero on
    /// each UpdateTotalPrice call.
    /// </summary>
    int totalSellXianBi;

    /// <summary>
    /// One entry is appended per row initialization; these lists are handed to CreateDynamicElement
    /// in AddComponentTts, so their contents track the rows the gesture menus walk.
    /// </summary>
    List<byte> seedItemList;
    List<byte> fertilizerItemList;
    List<byte> fruitItemList;

    public override void Init()
    {
        AudioManager.PlayAudio("Sound/Home/zhiwuleidaoju");

        // Closing first asks the bag layer to refresh its money display, so sales made here show
        // up there, and then destroys this panel.
        transform.Find("CloseBtn").GetComponent<Button>().onClick.AddListener(delegate
        {
            GameEnvironment.GetInstance.GetSceneLayerController<BagLayer>("Bag").ShowMoney();
            Destroy(gameObject);
        });

        seedItemList = new List<byte>();
        fertilizerItemList = new List<byte>();
        fruitItemList = new List<byte>();

        // The seed tab is the default, so the total computed at the end of Init is the seed total.
        curBagType = 1;
        GlobalHome home = Global.GetInstance.Fairyland;
        // Each onInitializeItem handler is assigned before the matching Init call below, so the
        // rows Init fills already have a handler to populate them.
        seedUIWrapContent = transform.Find("SeedLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        seedUIWrapContent.onInitializeItem = OnInitializeSeedItem;
        fertilizerUIWrapContent = transform.Find("FertilizerLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        fertilizerUIWrapContent.onInitializeItem = OnInitializeFertilizerItem;
        fruitUIWrapContent = transform.Find("FruitLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        fruitUIWrapContent.onInitializeItem = OnInitializeFruitItem;

        transform.Find("SeedToggle").GetComponent<Toggle>().onValueChanged.AddListener(OnSeedClick);
        transform.Find("FertilizerToggle").GetComponent<Toggle>().onValueChanged.AddListener(OnFertilizerClick);
        transform.Find("FruitToggle").GetComponent<Toggle>().onValueChanged.AddListener(OnFruitClick);

        transform.Find("SellAllBtn").GetComponent<Button>().onClick.AddListener(OnSellAll);


        // Each list is sized from the current bag count; a bag with zero items gives an empty
        // list.
        seedUIWrapContent.Init(home.SeedCount());
        fertilizerUIWrapContent.Init(home.FertilizerCount());
        fruitUIWrapContent.Init(home.FruitCount());
        UpdateTotalPrice(curBagType);

    }

    /// <summary>
    /// The parameter shadows the field of the same name, so the total is computed for the argument,
    /// not necessarily for the shown tab. Only bags 1 and 3 are summed, so for fertilizer (2) or
    /// any other value the total stays 0 and canSell stays false. Example: one seed with ItemNum 3,
    /// ItemLimitNum 2 and MoneyNumber 10 gives sellNum 5 and a total of 50.
    /// </summary>
    public void UpdateTotalPrice(int curBagType)
    {
        canSell = false;
        totalSellXianBi = 0;
        GlobalHome home = Global.GetInstance.Fairyland;
        if (curBagType == 1)
        {
            for (int i = 0; i < home.SeedCount(); i++)
            {
                HomeBagInfoItem bagInfo = home.FindSeedByIndex(i);
                // Set inside the loop, so canSell becomes true exactly when the bag has at least
                // one entry, whatever its count or price.
                canSell = true;
                int sellNum = bagInfo.ItemNum + bagInfo.ItemLimitNum;
                totalSellXianBi += bagInfo.MoneyNumber * sellNum;
            }
        }
        else if (curBagType == 3)
        {
            for (int i = 0; i < home.FruitCount(); i++)
            {
                HomeBagInfoItem bagInfo = home.FindFruitByIndex(i);
                canSell = true;
                int sellNum = bagInfo.ItemNum + bagInfo.ItemLimitNum;
                totalSellXianBi += bagInfo.MoneyNumber * sellNum;
            }
        }

        // Defaults used when nothing is sellable, so an empty bag shows a zero total instead of a
        // stale one.
        string text = "0仙币",textEnglish ="0 XianBi";

        if (canSell)
        {
            text = string.Format("{0}仙币 ", totalSellXianBi);
            textEnglish = string.Format("{0} XianBi ", totalSellXianBi);
        }
        // The label written here is read back by the spoken "total value" menu items, so speech
        // and screen agree.
        transform.Find("CurTotalPrice").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? textEnglish : text;

    }

    /// <summary>
    /// Sells the whole bag of the shown tab after a password confirmation; the entered password is
    /// not used by the callback, and local data is only cleared later, in OnSellAllItemSuccess.
    /// </summary>
    public void OnSellAll()
    {
        if (!canSell)
        {
            Msg("当前没有可出售物品", "No items available for sale");
            return;
        }
        string hint = string.Format("全部出售将获得<color=yellow>{0}</color>仙币,确定要全部出售吗？", totalSellXianBi);
        string hint2 = string.Format("Selling all will get <color=yellow>{0}</color> XianBi, are you sure?", totalSellXianBi);
        Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? hint2 : hint, delegate (string inputPassword)
        {
            // curBagType is read when the confirmation callback runs, not when the prompt was
            // opened.
            HomeLogicEnc.SellAllHomeBagItem(curBagType);
        });
    }


    /// <summary>
    /// Toggles report false when switched off too; only the true call changes the tab, so the total
    /// is recomputed once per switch.
    /// </summary>
    public void OnSeedClick(bool value)
    {
        if (value)
        {
            curBagType = 1;
            UpdateTotalPrice(curBagType);
        }
    }

    public void OnFertilizerClick(bool value)
    {
        if (value)
        {
            // Fertilizer has no sale total, so this recompute always ends with a zero total and
            // canSell false.
            curBagType = 2;
            UpdateTotalPrice(curBagType);
        }
    }

    public void OnFruitClick(bool value)
    {
        if (value)
        {
            curBagType = 3;
            UpdateTotalPrice(curBagType);
        }
    }

    /// <summary>
    /// Rebuilds one tab's list after its bag changes. The entry list is cleared before ClearAll and
    /// Init, so the entries the row callbacks append start from empty rather than adding to the old
    /// rows. The total is then recomputed for bagType, even when it is not the tab currently shown.
    /// </summary>
    public void UpdateStoreList(int bagType)
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        if (bagType == 1)
        {
            seedItemList.Clear();
            seedUIWrapContent.ClearAll();
            seedUIWrapContent.Init(home.SeedCount());
            UpdateTotalPrice(bagType);
        }
        else if (bagType == 2)
        {
            fertilizerItemList.Clear();
            fertilizerUIWrapContent.ClearAll();
            fertilizerUIWrapContent.Init(home.FertilizerCount());
            UpdateTotalPrice(bagType);
        }
        else if (bagType == 3)
        {
            fruitItemList.Clear();
            fruitUIWrapContent.ClearAll();
            fruitUIWrapContent.Init(home.FruitCount());
            UpdateTotalPrice(bagType);
        }
    }

    /// <summary>
    /// Clears the local home data and the rows for the sold tab, then recomputes the total for
    /// the tab that is currently shown.
    /// </summary>
    public void OnSellAllItemSuccess(int bagType)
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        if (bagType == 1)
        {
            home.SeedClear();
            seedItemList.Clear();
            // Unlike UpdateStoreList, no Init follows ClearAll, so the sold tab stays empty until
            // it is rebuilt.
            seedUIWrapContent.ClearAll();
        }
        else if (bagType == 2)
        {
            home.FertilizerClear();
            fertilizerItemList.Clear();
            fertilizerUIWrapContent.ClearAll();
        }
        else if (bagType == 3)
        {
            home.FruitClear();
            fruitItemList.Clear();
            fruitUIWrapContent.ClearAll();
        }
        UpdateTotalPrice(curBagType);
    }


    /// <summary>
    /// Fills one seed row: name, asynchronously loaded icon, description, remaining count, unit
    /// price and a Sell button that opens the quantity dialog for this exact bag item.
    /// </summary>
    private void OnInitializeSeedItem(GameObject go, int dataIndex)
    {
        // Each call appends a placeholder entry, so the list length follows the number of row
        // initializations since the last clear.
        seedItemList.Add((byte)1);

        GlobalHome home = Global.GetInstance.Fairyland;
        HomeBagInfoItem homeBagItem = home.FindSeedByIndex(dataIndex);

        string itemName = HomeItemData.GetInstance.GetItemName(homeBagItem.ItemID);
        go.transform.Find("Name").GetComponent<Text>().text = itemName;

        // The icon sprite is assigned only when the load callback fires, so it can show up after
        // the rest of the row.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem",
            HomeItemData.GetInstance.GetItemIcon(homeBagItem.ItemID).ToString(), delegate (UnityEngine.Object obj)
            {
                go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = (Sprite)obj;
            });

        go.transform.Find("Describe").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(homeBagItem.ItemID);

        // The count shown is ItemNum plus ItemLimitNum, the same sum used for the total and for
        // the quantity check in InputNumber; for example 4 and 1 show as 5.
        int sellNum = homeBagItem.ItemNum + homeBagItem.ItemLimitNum;
        Text text = go.transform.Find("NeedLevel").GetComponent<Text>();
        Text text2 = go.transform.Find("Level").GetComponent<Text>();
        text.text = PlatformAdaptManage.GetInstance.UseEnglish ?  "Remaining:" : "剩余数量";
        text2.text = sellNum.ToString();
        text.gameObject.SetActive(true);
        text2.gameObject.SetActive(true);

        string text3 = string.Format("{0}仙币", homeBagItem.MoneyNumber);
        string text3English = string.Format("{0} XianBi", homeBagItem.MoneyNumber);
        go.transform.Find("BuyPrice").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ?  text3English : text3;

        Button button = go.transform.Find("BuyBtn").GetComponent<Button>();
        button.GetComponentInChildren<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Sell" : "出售";
        // Rows are recycled and reinitialized, so earlier listeners are removed first; without
        // this, one click could open several dialogs for items that had used this row before.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(delegate {
            InputNumber(homeBagItem);
        });
    }

    /// <summary>
    /// Fills one fertilizer row the same way as a seed row, but shows a not-for-sale price text and
    /// hides the sell button, so no sale can start from this tab.
    /// </summary>
    private void OnInitializeFertilizerItem(GameObject go, int dataIndex)
    {
        fertilizerItemList.Add((byte)1);

        GlobalHome home = Global.GetInstance.Fairyland;
        HomeBagInfoItem homeBagItem = home.FindFertilizerByIndex(dataIndex);

        string itemName = HomeItemData.GetInstance.GetItemName(homeBagItem.ItemID);
        go.transform.Find("Name").GetComponent<Text>().text = itemName;

        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem",
         HomeItemData.GetInstance.GetItemIcon(homeBagItem.ItemID).ToString(), delegate (UnityEngine.Object obj)
         {
             go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = (Sprite)obj;
         });

        go.transform.Find("Describe").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(homeBagItem.ItemID);

        int sellNum = homeBagItem.ItemNum + homeBagItem.ItemLimitNum;
        Text text = go.transform.Find("NeedLevel").GetComponent<Text>();
        Text text2 = go.transform.Find("Level").GetComponent<Text>();
        text.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Remaining:" : "剩余数量";
        text2.text = sellNum.ToString();
        text.gameObject.SetActive(true);
        text2.gameObject.SetActive(true);

        go.transform.Find("BuyPrice").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ?  "Not for sale" : "不可出售";
        go.transform.Find("BuyBtn").gameObject.SetActive(false);

    }

    /// <summary>
    /// Fills one fruit row; apart from looking items up with FindFruitByIndex, it matches the seed
    /// row, including the recycled-button handling.
    /// </summary>
    private void OnInitializeFruitItem(GameObject go, int dataIndex)
    {
        fruitItemList.Add((byte)1);

        GlobalHome home = Global.GetInstance.Fairyland;
        HomeBagInfoItem homeBagItem = home.FindFruitByIndex(dataIndex);

        string itemName = HomeItemData.GetInstance.GetItemName(homeBagItem.ItemID);
        go.transform.Find("Name").GetComponent<Text>().text = itemName;

        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem",
            HomeItemData.GetInstance.GetItemIcon(homeBagItem.ItemID).ToString(), delegate (UnityEngine.Object obj)
            {
                go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = (Sprite)obj;
            });

        go.transform.Find("Describe").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(homeBagItem.ItemID);

        int sellNum = homeBagItem.ItemNum + homeBagItem.ItemLimitNum;
        Text text = go.transform.Find("NeedLevel").GetComponent<Text>();
        Text text2 = go.transform.Find("Level").GetComponent<Text>();
        text.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Remaining:" : "剩余数量";
        text2.text = sellNum.ToString();
        text.gameObject.SetActive(true);
        text2.gameObject.SetActive(true);

        string text3 = string.Format("{0}仙币", homeBagItem.MoneyNumber);
        string text3English = string.Format("{0} XianBi", homeBagItem.MoneyNumber);
        go.transform.Find("BuyPrice").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? text3English : text3;

        Button button = go.transform.Find("BuyBtn").GetComponent<Button>();
        button.GetComponentInChildren<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Sell" :"出售";
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(delegate {
            InputNumber(homeBagItem);
        });
    }

    /// <summary>
    /// Opens a quantity dialog for one bag item and, once a valid number is entered, asks for a
    /// password confirmation before sending the sale of that many units by the item's UUID.
    /// </summary>
    private void InputNumber(HomeBagInfoItem item)
    {
        CreateInputSure(delegate (InputSureLayer obj)
        {
            obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "Please enter the quantity to sell:" : "请输入出售数量：";
            // Nine digits keep any accepted entry below int.MaxValue, so the parse in OnSure
            // cannot overflow.
            obj.Input.characterLimit = 9;
            obj.Input.contentType = InputField.ContentType.IntegerNumber;
            obj.Input.text = "1";
            obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Sale Quantity" : "出售数量";
            // The dialog's maximum is ItemNum unless that is zero or less, in which case
            // ItemLimitNum is used; for example ItemNum 0 and ItemLimitNum 4 give a maximum of 4.
            int maxNum = item.ItemNum;
            if (maxNum <= 0)
            {
                maxNum = item.ItemLimitNum;
            }
            obj.maxNum = maxNum;
            obj.OnSure = delegate
            {
                int number;
                // A failed parse leaves number at 0, which the check below rejects with a message.
                int.TryParse(obj.Input.text.Trim(), out number);
                int Money = item.MoneyNumber * number;
                // Uses the counts held by the item captured when the row or menu was built, not
                // freshly read bag data.
                int sellNum = item.ItemNum + item.ItemLimitNum;
                if (number <= 0)
                {
                    Msg("请输入大于0的数值","Please enter a value greater than 0");
                    return;
                }
                // Upper bound is the combined count; for example ItemNum 3 and ItemLimitNum 2
                // accept 1 to 5.
                if (number > sellNum)
                {
                    Msg(string.Format("该物品只有{0}个，请输入正确的数量", sellNum),string.Format("There are only {0} items, please enter the correct quantity", sellNum));
                    return;
                }
                string hint = string.Format("出售<color=yellow>{0}</color>个<color=yellow>{1}</color>可获得<color=yellow>{2}</color>仙币，是否确定出售？",
                            number, HomeItemData.GetInstance.GetItemName(item.ItemID), Money);
                string hint2 = string.Format("Selling <color=yellow>{0}</color> <color=yellow>{1}</color> will get <color=yellow>{2}</color> XianBi, are you sure?",
                            number, HomeItemData.GetInstance.GetItemName(item.ItemID), Money);
                // The password string passed to the callback is not used; the sale request is sent
                // only if the user confirms.
                Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? hint2 : hint, delegate (string inputPassword)
                {
                    HomeLogicEnc.SellHomeBagItem(item.ItemUUID, number);
                });
            };
        });
    }

    /// <summary>
    /// Builds the spoken gesture navigation: three tab entries at the top, each jumping to its own
    /// detail menu, and in each detail menu a row list, the current total and a sell-all entry.
    /// </summary>
    public override void AddComponentTts()
    {
        // These ids are captured by the callbacks below as variables, not values, so the jumps use
        // the ids assigned further down even though the callbacks are created first.
        int part1DetailMenuId = 0;
        int part2DetailMenuId = 0;
        int part3DetailMenuId = 0;

        //种子
        CreateMainMenuElement("种子","Seeds", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    // Turning the toggle on fires OnSeedClick, so the tab switch and total
                    // recompute match what a tap would do.
                    JumpToLayer(part1DetailMenuId);
                    transform.Find("SeedToggle").GetComponent<Toggle>().isOn = true;
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    // A down gesture closes the panel through the close button's own handler, so
                    // the bag money refresh still runs.
                    transform.Find("CloseBtn").GetComponent<Button>().onClick.Invoke();
                }
            },
            ScreenArea.Screen_PartI,null, transform.Find("SeedToggle"));

        //药水
        CreateMainMenuElement("药水", "Potions",GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    JumpToLayer(part2DetailMenuId);
                    transform.Find("FertilizerToggle").GetComponent<Toggle>().isOn = true;
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    transform.Find("CloseBtn").GetComponent<Button>().onClick.Invoke();
                }
            },
            ScreenArea.Screen_PartI, null, transform.Find("FertilizerToggle"));

        //作物
        CreateMainMenuElement("作物", "Crops", GesturesActionType.AT_CALLBACKTEXT,
           delegate (ref GesturesCb cb)
           {
               if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
               {
                   JumpToLayer(part3DetailMenuId);
                   transform.Find("FruitToggle").GetComponent<Toggle>().isOn = true;
               }
               else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
               {
                   transform.Find("CloseBtn").GetComponent<Button>().onClick.Invoke();
               }
           },
           ScreenArea.Screen_PartI, null, transform.Find("FruitToggle"));


        // The three detail menus are created after the tab entries; their ids are stored into the
        // captured variables that the jump callbacks read.
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        part2DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        part3DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);


        #region 菜单一
        //(列表)
        CreateDynamicElement(part1DetailMenuId, "种子", "Seeds", delegate (DGCallbackParams param)
        {
            // param.Index is used as the bag index, the same index the on-screen seed row uses.
            HomeBagInfoItem homeBagItem = Global.GetInstance.Fairyland.FindSeedByIndex(param.Index);

            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string itemName = HomeItemData.GetInstance.GetItemName(homeBagItem.ItemID);
                string itemDes = HomeItemData.GetInstance.GetItemDec(homeBagItem.ItemID);
                int sellNum = homeBagItem.ItemNum + homeBagItem.ItemLimitNum;
                string text3 ="";
                text3 = string.Format("{0}，数量{1}，{2}，出售单价{3}仙币，确定可出售", itemName, sellNum, itemDes, homeBagItem.MoneyNumber);
                string text3English = "";
                text3English = string.Format("{0}, Quantity {1}, {2}, Unit Price {3} XianBi, Confirm to sell",  itemName, sellNum, itemDes, homeBagItem.MoneyNumber);
                PlatformAdaptManage.GetInstance.PlayTextSound(text3, text3English);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // Activating a spoken row opens the same quantity dialog as that row's Sell
                // button.
                InputNumber(homeBagItem);
            }

        }, seedItemList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, seedUIWrapContent);

        //总的价值
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    // Speaks whatever UpdateTotalPrice last wrote to the label, including its
                    // zero-total default.
                    string ts = transform.Find("CurTotalPrice").GetComponent<Text>().text;
                    cb.SoundString = string.Format("当前总价值{0}", ts);
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        cb.SoundString = string.Format("Current total value {0}", ts);
                    }
                }
            }, ScreenArea.Screen_PartI, null, transform.Find("CurTotalPriceText"));
        
        //全部出售
        CreateMenuElement(part1DetailMenuId, "全部出售", "Sell All", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    // Goes through the real button's handler, so the canSell check and password
                    // confirmation in OnSellAll apply here too.
                    transform.Find("SellAllBtn").GetComponent<Button>().onClick.Invoke();
                }
            }, ScreenArea.Screen_PartI, null, transform.Find("SellAllBtn").GetComponent<Button>());
        #endregion
        #region 菜单二
        //(列表)
        CreateDynamicElement(part2DetailMenuId, "药水", "Potions", delegate (DGCallbackParams param)
        {
            // Fertilizer rows only speak; there is no function branch, so no sale can start from
            // this list.
            HomeBagInfoItem homeBagItem = Global.GetInstance.Fairyland.FindFertilizerByIndex(param.Index);

            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string itemName = HomeItemData.GetInstance.GetItemName(homeBagItem.ItemID);
                string itemDes = HomeItemData.GetInstance.GetItemDec(homeBagItem.ItemID);
                int sellNum = homeBagItem.ItemNum + homeBagItem.ItemLimitNum;
                string text3 = string.Format("{0}，数量{1}，{2}，不可出售", itemName, sellNum, itemDes);
                string text3English = string.Format("{0}, Quantity {1}, {2}, Not for sale", itemName, sellNum, itemDes);
                PlatformAdaptManage.GetInstance.PlayTextSound(text3, text3English);
            }

        }, fertilizerItemList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, fertilizerUIWrapContent);

        //总的价值
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    string ts = transform.Find("CurTotalPrice").GetComponent<Text>().text;
                    cb.SoundString = string.Format("当前总价值{0}", ts);
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        cb.SoundString = string.Format("Current total value {0}", ts);
                    }
                }
            }, ScreenArea.Screen_PartI, null, transform.Find("CurTotalPriceText"));
        //全部出售
        CreateMenuElement(part2DetailMenuId, "全部出售", "Sell All", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    // The fertilizer menu's sell-all only speaks a not-for-sale message and never
                    // invokes the button, which differs from the seed and fruit menus.
                    Msg("不可出售", "Not for sale");
                }
            }, ScreenArea.Screen_PartI, null, transform.Find("SellAllBtn").GetComponent<Button>());
        #endregion
        #region 菜单三
        //(列表)
        CreateDynamicElement(part3DetailMenuId, "作物", "Crops", delegate (DGCallbackParams param)
        {
            // Fruit rows are looked up with FindFruitByIndex, matching the indexes of the
            // on-screen fruit list.
            HomeBagInfoItem homeBagItem = Global.GetInstance.Fairyland.FindFruitByIndex(param.Index);

            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string itemName = HomeItemData.GetInstance.GetItemName(homeBagItem.ItemID);
                string itemDes = HomeItemData.GetInstance.GetItemDec(homeBagItem.ItemID);
                int sellNum = homeBagItem.ItemNum + homeBagItem.ItemLimitNum;

                string text3 = string.Format("{0}，数量{1}，{2}，出售单价{3}仙币，确定可出售", itemName, sellNum, itemDes, homeBagItem.MoneyNumber);
                string text3English = string.Format("{0}, Quantity {1}, {2}, Unit Price {3} XianBi, Confirm to sell", itemName, sellNum, itemDes, homeBagItem.MoneyNumber);
                PlatformAdaptManage.GetInstance.PlayTextSound(text3, text3English);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                InputNumber(homeBagItem);
            }

        }, fruitItemList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, fruitUIWrapContent);

        //总的价值
        CreateMenuElement(part3DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    // Speaks the shared total label, which holds the fruit total once the fruit
                    // toggle has been turned on.
                    string ts = transform.Find("CurTotalPrice").GetComponent<Text>().text;
                    cb.SoundString = string.Format("当前总价值{0}", ts);
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        cb.SoundString = string.Format("Current total value {0}", ts);
                    }
                }
            }, ScreenArea.Screen_PartI, null, transform.Find("CurTotalPriceText"));
        //全部出售
        CreateMenuElement(part3DetailMenuId, "全部出售", "Sell All", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    // Invokes the real sell-all button, so selling needs the fruit tab to be the
                    // current curBagType when the confirmation runs.
                    transform.Find("SellAllBtn").GetComponent<Button>().onClick.Invoke();
                }
            }, ScreenArea.Screen_PartI, null, transform.Find("SellAllBtn").GetComponent<Button>());
        #endregion

    }
}
