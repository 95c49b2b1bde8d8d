/*
 * Runs the home shop screen with two tabs, seeds and tools, each a wrap-content list filled from
 * server data. Init wires the close button, the toggles and the list callbacks, shows the balances
 * and requests both lists; UpdateShopList receives a list and the row callbacks fill the visible
 * rows. A purchase goes through InputNumber: a quantity prompt, a balance check, a confirmation
 * with password, then the purchase request. The buyInfoLog set there is posted to chat by
 * OnBuyItemSuccess. moneyType is shared state: row setup, the prompt and the speech callbacks each
 * set it before GetMoneyName or GetMoneyNameEn reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class JiaYuanShopLayer : GameBase
{
    List<HomeShopInfoItem> seedShopList;    //种子商店列表
    List<HomeShopInfoItem> toolShopList;    //工具商店列表
    UIWarpContent seedUIWrapContent;
    UIWarpContent toolUIWrapContent;
    /// <summary>
    /// Tab sent with a purchase; it starts at 1 (seeds) and is changed by the toggles.
    /// </summary>
    int shopType = 1;
    /// <summary>
    /// Currency code read by GetMoneyName and GetMoneyNameEn: 1 home coin, 2 immortal stone, 3
    /// spirit stone, 4 diamond. Whichever code was set last decides the name they return.
    /// </summary>
    int moneyType;
    string buyInfoLog;//购买物品时，输出到聊天的相关信息
    

    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
        //种子，工具列表
        seedShopList = new List<HomeShopInfoItem>();
        toolShopList = new List<HomeShopInfoItem>();

        seedUIWrapContent = transform.Find("Bg/SeedLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        // Rows are filled through these callbacks once UpdateShopList calls Init with a count.
        seedUIWrapContent.onInitializeItem = OnInitializeSeedItem;
        toolUIWrapContent = transform.Find("Bg/ToolLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        toolUIWrapContent.onInitializeItem = OnInitializeToolItem;
        //默认种子层
        transform.Find("Bg/SeedToggle").GetComponent<Toggle>().onValueChanged.AddListener((a) =>
        {
            // The bool argument is not read, so any change of the seed toggle's value sets
            // shopType to 1.
            shopType = 1;
        });
        //道具层
        transform.Find("Bg/ToolToggle").GetComponent<Toggle>().onValueChanged.AddListener((a) =>
        {
            // Likewise, any change of the tool toggle's value sets shopType to 2.
            shopType = 2;
        });

        UpdateCurrency();
        //请求商店信息
        HomeLogicEnc.ReqHomeShopInfoList(1);
        // Requests both shop lists, 1 for seeds and 2 for tools, which match the shop types that
        // UpdateShopList handles.
        HomeLogicEnc.ReqHomeShopInfoList(2);
    }

    /// <summary>
    /// Shows the home coin and immortal stone balances; it runs at start and on each purchase
    /// success.
    /// </summary>
    public void UpdateCurrency()
    {
        //顶部的货币信息
        gameObject.transform.Find("Bg/XianBi/Number").GetComponent<Text>().text = Global.GetInstance.Fairyland.HomeCoin.ToString();
        gameObject.transform.Find("Bg/XianShi/Number").GetComponent<Text>().text = Global.GetInstance.Fairyland.Xianshi.ToString();
    }

    /// <summary>
    /// Refreshes the balances. When InputNumber has prepared a purchase message, the method also
    /// posts that message as a system chat line, provided the chat layer exists.
    /// </summary>
    public void OnBuyItemSuccess()
    {
        UpdateCurrency();
        if (string.IsNullOrEmpty(buyInfoLog)) { return; }
        //输出到聊天记录中
        ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        if (chatJyLayer != null)
        {
            ChatInfo chatInfo = new ChatInfo();
            chatInfo.msg = buyInfoLog;
            chatInfo.dateTime = System.DateTime.Now;
            chatJyLayer.AddSystemChat(chatInfo);
        }
    }

    public void OnToolClick(bool value)
    {

    }

    /// <summary>
    /// 更新商店列表数据，显示数据
    /// </summary>
    public void UpdateShopList(int shopType, List<HomeShopInfoItem> shopList)
    {
        // The parameter shadows the shopType field, so it only picks which list to refill and
        // leaves the current tab unchanged. The items are copied into this layer's own list before
        // the rows are rebuilt.
        if (shopType == 1)
        {
            seedShopList.Clear();
            seedShopList.AddRange(shopList);
            seedUIWrapContent.ClearAll();
            seedUIWrapContent.Init(seedShopList.Count);
        }
        else if (shopType == 2)
        {
            toolShopList.Clear();
            toolShopList.AddRange(shopList);
            toolUIWrapContent.ClearAll();
            toolUIWrapContent.Init(toolShopList.Count);
        }
        // Runs after either update: while the tool list is still empty, focus is reset with
        // JumpToLayer(0, 0).
        if (toolShopList.Count == 0)
        {
            JumpToLayer(0, 0, ScreenArea.Screen_PartI);
        }
    }

    /// <summary>
    /// Fills a seed row from seedShopList[dataIndex]; the wrap content only passes indices below
    /// the count given to Init.
    /// </summary>
    void OnInitializeSeedItem(GameObject go, int dataIndex)
    {
        HomeShopInfoItem homeShopItem = seedShopList[dataIndex];
        //名称
        go.transform.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(homeShopItem.ItemID);
        //图标
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(homeShopItem.ItemID).ToString(), (obj) =>
        {
            go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = (Sprite)obj;
        });
        //描述
        go.transform.Find("Describe").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(homeShopItem.ItemID);
        //等级
        go.transform.Find("Level").GetComponent<Text>().text = homeShopItem.BuyLv.ToString();
        go.transform.Find("NeedLevel").gameObject.SetActive(true);
        go.transform.Find("Level").gameObject.SetActive(true);
        //价格
        moneyType = homeShopItem.BuyCurrency;

        // moneyType was just set from this item, so the currency name matches its price. For
        // example, MoneyNumber 30 with BuyCurrency 1 shows 30仙币 or 30 Home Coin.
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            go.transform.Find("BuyPrice").GetComponent<Text>().text = string.Format("{0} {1}", homeShopItem.MoneyNumber, GetMoneyNameEn());
        else
            go.transform.Find("BuyPrice").GetComponent<Text>().text = string.Format("{0}{1}", homeShopItem.MoneyNumber, GetMoneyName());

        //按钮
        Button buyBtn = go.transform.Find("BuyBtn").GetComponent<Button>();
        // Earlier listeners are cleared, so a reused row opens the quantity prompt only for its
        // current item.
        buyBtn.onClick.RemoveAllListeners();
        buyBtn.onClick.AddListener(() =>
        {
            //输入数量
            InputNumber(homeShopItem);
        });
    }

    /// <summary>
    /// Works like the seed row, except the price is always shown in immortal stones and moneyType
    /// is not changed.
    /// </summary>
    void OnInitializeToolItem(GameObject go, int dataIndex)
    {
        HomeShopInfoItem homeShopItem = toolShopList[dataIndex];
        //名称
        go.transform.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(homeShopItem.ItemID);
        //图标
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(homeShopItem.ItemID).ToString(), (obj) =>
        {
            go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = (Sprite)obj;
        });
        //描述
        go.transform.Find("Describe").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(homeShopItem.ItemID);
        //等级
        go.transform.Find("Level").GetComponent<Text>().text = homeShopItem.BuyLv.ToString();
        go.transform.Find("NeedLevel").gameObject.SetActive(true);
        go.transform.Find("Level").gameObject.SetActive(true);
        //价格
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            go.transform.Find("BuyPrice").GetComponent<Text>().text = string.Format("{0} Immortal Stones", homeShopItem.MoneyNumber);
        else
            go.transform.Find("BuyPrice").GetComponent<Text>().text = string.Format("{0}仙石", homeShopItem.MoneyNumber);
        //按钮
        Button buyBtn = go.transform.Find("BuyBtn").GetComponent<Button>();
        buyBtn.onClick.RemoveAllListeners();
        buyBtn.onClick.AddListener(() =>
        {
            //输入数量
            InputNumber(homeShopItem);
        });
    }

    /// <summary>
    /// Opens the quantity prompt for one shop item. OnSure parses the quantity, prices it, and
    /// checks the balance in the item's currency. It then asks for confirmation with a password,
    /// and only that last callback sends the purchase and sets buyInfoLog.
    /// </summary>
    void InputNumber(HomeShopInfoItem item)
    {
        
        CreateInputSure((obj) =>
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                obj.Tip = "Please enter purchase quantity:";
                obj.inputTtsName = "Purchase Quantity";
            }
            else
            {
                obj.Tip = "请输入购买数量：";
                obj.inputTtsName = "购买数量";
            }
            // A limit of three characters with integer content keeps the quantity at 999 or less.
            obj.Input.characterLimit = 3;
            obj.Input.contentType = InputField.ContentType.IntegerNumber;
            obj.Input.text = "1";
            obj.OnSure = () =>
            {
                int number;
                // Input that cannot be parsed, such as an empty field, becomes 0 and is rejected
                // below with the greater-than-zero message.
                if (!int.TryParse(obj.Input.text.Trim(), out number))
                {
                    number = 0;
                }
                // For example, MoneyNumber 25 and quantity 4 give a total of 100.
                int totalCost = item.MoneyNumber * number;
                if (number <= 0)
                {
                    Msg("请输入大于0的数值", "Please enter a value greater than 0");
                    return;
                }
                GlobalHome gh = Global.GetInstance.Fairyland;
                int holdMoney = 0;
                // Set here so that GetMoneyName names this item's currency in the messages below,
                // whatever row set it last.
                moneyType = item.BuyCurrency;
                // A currency code outside 1..4 leaves holdMoney at 0.
                switch (moneyType)
                {
                    case 1: holdMoney = gh.HomeCoin; break;
                    case 2: holdMoney = gh.Xianshi; break;
                    case 3: holdMoney = gh.Lingshi; break;
                    case 4: holdMoney = gh.Diamond; break;
                }
                // For example, a cost of 100 with 80 immortal stones held stops here, and the
                // message names both numbers.
                if (totalCost > holdMoney)
                {
                    Msg(string.Format("{0}不足{2}，当前{0}{1}", GetMoneyName(), holdMoney, totalCost), 
                        string.Format("{0} is less than {2}, currently {1}", GetMoneyNameEn(), holdMoney, totalCost));
                    return;
                }
                string content;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    content = string.Format("Buying <color=yellow>{0}</color> <color=yellow>{1}</color> costs <color=yellow>{2}</color> {3}. Confirm purchase?", 
                        number, HomeItemData.GetInstance.GetItemName(item.ItemID), totalCost, GetMoneyNameEn());
                }
                else
                {
                    content = string.Format("购买<color=yellow>{0}</color>个<color=yellow>{1}</color>需要消耗<color=yellow>{2}</color>{3}，是否确定购买？", 
                        number, HomeItemData.GetInstance.GetItemName(item.ItemID), totalCost, GetMoneyName());
                }
                // The purchase is sent with shopType as set by the toggles when the password is
                // confirmed, cast to byte.
                Global.GetInstance.Fairyland.UseItemPasswordSure(content, (inputPassword) =>
                {
                    //请求购买
                    HomeLogicEnc.BuyHomeShopItem(item.GoodID, number, (byte)shopType, 0);
                    // The chat message is built right after the request is sent; OnBuyItemSuccess
                    // posts it when called.
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        buyInfoLog = string.Format("Spent {0} {1} to buy {2} {3}", totalCost, GetMoneyNameEn(), number, HomeItemData.GetInstance.GetItemName(item.ItemID));
                    }
                    else
                    {
                        buyInfoLog = string.Format("花费了{0}{1}，购买{2}个{3}", totalCost, GetMoneyName(), number, HomeItemData.GetInstance.GetItemName(item.ItemID));
                    }
                });
            };
        }, false, false);
    }

    /// <summary>
    /// Chinese name of the moneyType currency; an unknown code gives an empty string.
    /// </summary>
    string GetMoneyName()
    {
        string moneyName = string.Empty;
        switch (moneyType)
        {
            case 1: moneyName = "仙币"; break;
            case 2: moneyName = "仙石"; break;
            case 3: moneyName = "灵石"; break;
            case 4: moneyName = "钻石"; break;
        }
        return moneyName;
    }
    /// <summary>
    /// English counterpart, using the same codes and the same empty result for unknown ones.
    /// </summary>
    string GetMoneyNameEn()
    {
        string moneyName = string.Empty;
        switch (moneyType)
        {
            case 1: moneyName = "Home Coin"; break;
            case 2: moneyName = "Immortal Stone"; break;
            case 3: moneyName = "Spirit Stone"; break;
            case 4: moneyName = "Diamond"; break;
        }
        return moneyName;
    }

    /// <summary>
    /// Registers the speech navigation: one dynamic element per list, which reads out an item or
    /// opens the quantity prompt when activated, plus two elements that speak the current balances.
    /// When an element is spoken, the gesture callbacks turn on the matching toggle, so voice focus
    /// also switches the visible tab and shopType.
    /// </summary>
    public override void AddComponentTts()
    {
        CreateMainDynamicElement("种子购买", "Seed Purchase", (param) =>
        {
            HomeShopInfoItem homeShopItem = seedShopList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string itemName = HomeItemData.GetInstance.GetItemName(homeShopItem.ItemID);
                string itemDec = HomeItemData.GetInstance.GetItemDec(homeShopItem.ItemID);
                // Set before the names are read, so the spoken price uses this item's currency.
                moneyType = homeShopItem.BuyCurrency;
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，价格{1}{4}，购买需要家园等级{2}，{3}", 
                    itemName, homeShopItem.MoneyNumber, homeShopItem.BuyLv, itemDec, GetMoneyName()), 
                    string.Format("{0}, Price {1} {4}, Requires Home Level {2}, {3}", itemName, homeShopItem.MoneyNumber, homeShopItem.BuyLv, itemDec, GetMoneyNameEn()));
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                InputNumber(homeShopItem);
            }
        }, seedShopList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                transform.Find("Bg/SeedToggle").GetComponent<Toggle>().isOn = true;
            }
        }, null, seedUIWrapContent);
        CreateMainDynamicElement("药水购买", "Potion Purchase", (param) =>
        {
            HomeShopInfoItem homeShopItem = toolShopList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string itemName = HomeItemData.GetInstance.GetItemName(homeShopItem.ItemID);
                string itemDec = HomeItemData.GetInstance.GetItemDec(homeShopItem.ItemID);

                // Tool prices are always spoken in immortal stones, matching the row text.
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，价格{1}仙石，购买需要家园等级{2}，{3}", 
                    itemName, homeShopItem.MoneyNumber, homeShopItem.BuyLv, itemDec),
                    string.Format("{0}, Price {1} Immortal Stones, Requires Home Level {2}, {3}", itemName, homeShopItem.MoneyNumber, homeShopItem.BuyLv, itemDec));
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                InputNumber(homeShopItem);
            }
        }, toolShopList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                transform.Find("Bg/ToolToggle").GetComponent<Toggle>().isOn = true;
            }
        }, null, toolUIWrapContent);
        // The names are empty; the spoken text is built in the callback from the live home coin
        // balance, and the element is tied to the coin number text.
        CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = string.Format("You currently possess {0} Home Coins", Global.GetInstance.Fairyland.HomeCoin);
                }
                else
                {
                    cb.SoundString = string.Format("您当前拥有仙币{0}", Global.GetInstance.Fairyland.HomeCoin);
                }
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/XianBi/Number"));
        // Same as above, for the immortal stone balance and its number text.
        CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = string.Format("You currently possess {0} Immortal Stones", Global.GetInstance.Fairyland.Xianshi);
                }
                else
                {
                    cb.SoundString = string.Format("您当前拥有仙石{0}", Global.GetInstance.Fairyland.Xianshi);
                }
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/XianShi/Number"));
    }
}
