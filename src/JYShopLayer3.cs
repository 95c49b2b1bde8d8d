/*
 * Shows a list of goods priced in BangGong, lets the player buy a capped quantity, and reports
 * purchases in the chat layer. Init wires the close button and scroll view, shows the balance and
 * calls GangEnc.GetDrugShop. UpdateShopList replaces yaoshanShopList and rebuilds the rows. Each
 * entry's ItemID is mapped through GuildFoodData.GetItemID before HomeItemData is asked for name,
 * icon or description, but the buy request sends the unmapped ItemID. InputNumber caps the dialog
 * by stock and balance, checks quantity and cost, asks for password confirmation, calls
 * GangEnc.BuyDrug and stores buyInfoLog, which OnBuyItemSuccess posts after refreshing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class JYShopLayer3 : GameBase
{
    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Shop");
    }

    public override void Init()
    {
        // The close button removes the layer by destroying its GameObject.
        base.transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
        yaoshanShopList = new List<HomeShopInfoItem>();

        yaoshanUIWrapContent = base.transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>();
        // The row callback is set before Init so rows are filled from yaoshanShopList; Init(0, 0)
        // starts the view empty until UpdateShopList runs.
        yaoshanUIWrapContent.onInitializeItem = OnInitializeSeedItem;
        yaoshanUIWrapContent.Init(0, 0);
        UpdateCurrency();

        GangEnc.GetDrugShop();
    }

    public void UpdateCurrency()
    {
        // Shows BangGong; the TTS menu element reads this label's text, so it speaks the value
        // last written here.
        base.gameObject.transform.Find("Bg/CurCoinBg/CurCoin").GetComponent<Text>().text = Global.GetInstance.Fairyland.BangGong.ToString();
    }


    /// <summary>
    /// Refreshes the balance and re-requests the list, then posts buyInfoLog as a system chat line
    /// when a ChatJy layer exists. buyInfoLog is not reset, so it keeps the latest confirmed
    /// purchase text.
    /// </summary>
    public void OnBuyItemSuccess()
    {
        UpdateCurrency();

        GangEnc.GetDrugShop();

        if (string.IsNullOrEmpty(buyInfoLog))
        {
            return;
        }
        ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        if (chatJyLayer != null)
        {
            ChatInfo chatInfo = new ChatInfo();
            chatInfo.msg = buyInfoLog;
            chatInfo.dateTime = System.DateTime.Now;
            chatJyLayer.AddSystemChat(chatInfo);
        }
    }

    private List<HomeShopInfoItem> yaoshanShopList;
    private UIWarpContent yaoshanUIWrapContent;
    /// <summary>
    /// Chat text for the last confirmed buy, written in InputNumber's password callback.
    /// </summary>
    string buyInfoLog;
    /// <summary>
    /// Replaces the entries with the new list and rebuilds the rows with the new count, so
    /// dataIndex values run from 0 to Count minus 1.
    /// </summary>
    public void UpdateShopList(List<HomeShopInfoItem> shopList)//来自协议返回
    {
        yaoshanShopList.Clear();
        yaoshanShopList.AddRange(shopList);

        yaoshanUIWrapContent.ClearAll();
        yaoshanUIWrapContent.Init(yaoshanShopList.Count, 0);
    }

    private void OnInitializeSeedItem(UnityEngine.GameObject go, int dataIndex)
    {
        HomeShopInfoItem homeShopItem = yaoshanShopList[dataIndex];
        // Shop entries carry an ID that is mapped here to the item ID HomeItemData expects; the
        // same mapping is repeated in InputNumber and AddComponentTts.
        int itemId = GuildFoodData.GetInstance.GetItemID((short)homeShopItem.ItemID);

        go.transform.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(itemId);//物品名字

        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(itemId).ToString(), (obj) =>
        {
            go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = obj as Sprite;
        });

        go.transform.Find("Describe").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(itemId);//物品介绍

        // The Level and NeedLevel fields are reused to show stock and its label, and are switched
        // on because the row may start with them hidden.
        go.transform.Find("Level").GetComponent<Text>().text = homeShopItem.ItemNum.ToString();

        go.transform.Find("NeedLevel").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Stock" : "剩余数量";
        go.transform.Find("NeedLevel").gameObject.SetActive(true);
        go.transform.Find("Level").gameObject.SetActive(true);

        go.transform.Find("BuyPrice").GetComponent<Text>().text = homeShopItem.MoneyNumber.ToString();

        // Rows are reused, so earlier listeners are cleared before binding this entry.
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            InputNumber(homeShopItem);
        });
    }

    /// <summary>
    /// Opens the quantity dialog for one item with a cap set from stock and balance. On confirm it
    /// checks quantity and cost, then asks for password confirmation, and its callback sends the
    /// buy.
    /// </summary>
    private void InputNumber(HomeShopInfoItem item)
    {
        GameBase.CreateInputSure((obj) =>
        {
            obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "Please enter purchase quantity:" : "请输入购买数量：";
            obj.Input.characterLimit = 3;
            obj.Input.contentType = InputField.ContentType.IntegerNumber;
            obj.Input.text = "1";
            obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Quantity" : "购买数量";


            // The cap starts at the stock and drops to what BangGong can pay for. For example,
            // stock 10, BangGong 350 and price 50 give 350 / 50 = 7. A price of 0 skips the
            // division, so only the stock limits the cap.
            int maxNum = item.ItemNum;
            if (item.MoneyNumber > 0)
            {
                int num = Global.GetInstance.Fairyland.BangGong / item.MoneyNumber;
                if (num < maxNum)
                {
                    maxNum = num;
                }
            }
            // The cap is kept between 1 and 999, matching the three-digit input. BangGong 20 with
            // price 50 gives 0, which is raised to 1, so the dialog still opens and the cost check
            // below rejects the buy.
            if (maxNum < 1)
            {
                maxNum = 1;
            }
            if (maxNum > 999)
            {
                maxNum = 999;
            }
            // A cap of exactly 255 becomes 254; other values, including 254 and 256, pass
            // unchanged.
            if (maxNum == 255)
            {
                maxNum = 255 - 1;
            }
            obj.maxNum = maxNum;


            obj.OnSure = () =>
            {
                int number = int.Parse(obj.Input.text.Trim());
                // The quantity is sent as a byte, so a typed amount above that range is cut to it.
                if (number > byte.MaxValue)
                {
                    number = byte.MaxValue;
                }

                // The cost uses the quantity after the cut, so typing 300 at price 2 is charged as
                // 255 items, costing 510.
                int totalCost = item.MoneyNumber * number;
                if (number <= 0)
                {
                    GameBase.Msg("请输入大于0的整数", "Please enter an integer greater than 0");
                    return;
                }

                GlobalHome home = Global.GetInstance.Fairyland;
                if (totalCost > home.BangGong)
                {
                    GameBase.Msg(string.Format("帮贡不足{1}，当前帮贡{0}", home.BangGong, totalCost), string.Format("Gang Contribution is less than {1}, current: {0}", home.BangGong, totalCost));
                    return;
                }

                // The shop ID is mapped again so the prompt and chat texts name the same item as
                // the row.
                int itemId = GuildFoodData.GetInstance.GetItemID((short)item.ItemID);

                string itemName = HomeItemData.GetInstance.GetItemName(itemId);
                string needCoinStr = string.Format("购买{0}个{1}需要{2}帮贡，确定要购买吗？", number, itemName, totalCost);
                string needCoinEnStr = string.Format("Buying {0} {1} costs {2} Gang Contribution. Confirm?", number, itemName, totalCost);
                // Both prompt texts go to UseItemPasswordSure along with the callback that carries
                // out the buy.
                Global.GetInstance.Fairyland.UseItemPasswordSure(needCoinStr, (inputPassword) =>
                {
                    // The balance is read again inside the callback. If it no longer covers the
                    // cost, the buy is dropped without a message, and buyInfoLog keeps its old
                    // text.
                    if (totalCost > Global.GetInstance.Fairyland.BangGong)
                    {
                        return;
                    }

                    // The quantity is sent as a byte. The cut at the top of OnSure keeps it in
                    // range.
                    GangEnc.BuyDrug((short)item.ItemID, (byte)number);

                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        buyInfoLog = string.Format("Spent {0} Gang Contribution to buy {1} {2}", totalCost, number, itemName);
                    }
                    else
                    {
                        buyInfoLog = string.Format("花费了{0}帮贡，购买{1}个{2}", totalCost, number, itemName);
                    }
                }, false, needCoinEnStr);

            };
        }, false);
    }


    public override void AddComponentTts()
    {
        // Registers a spoken element over yaoshanShopList, bound to the same scroll view, and a
        // menu element that speaks the balance.
        CreateMainDynamicElement("商品", "Goods",
            (param) =>
            {
                // param.Index indexes the same list the rows use, so the spoken entry matches the
                // row order.
                HomeShopInfoItem item = yaoshanShopList[param.Index];
                // A speak request reads name, price, stock and description through the mapped ID;
                // a function request opens the quantity dialog.
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    int itemId = GuildFoodData.GetInstance.GetItemID((short)item.ItemID);

                    string itemName = HomeItemData.GetInstance.GetItemName(itemId);
                    string describe = HomeItemData.GetInstance.GetItemDec(itemId);
                    PlatformAdaptManage.GetInstance.PlayTextSound(
                        $"{itemName}，价格{item.MoneyNumber}帮贡，库存{item.ItemNum}，{describe}",
                        $"{itemName}, Price {item.MoneyNumber} Gang Contribution, Stock {item.ItemNum}, {describe}"
                        );
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    InputNumber(item);
                }
            }, yaoshanShopList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, yaoshanUIWrapContent, GesturesElementControl.GEC_NONE);



        CreateMainMenuElement("", "",
            GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        cb.SoundString = $"You currently have {transform.Find("Bg/CurCoinBg/CurCoin").GetComponent<Text>().text} Gang Contribution";
                    }
                    else
                    {
                        cb.SoundString = $"您当前拥有帮贡{transform.Find("Bg/CurCoinBg/CurCoin").GetComponent<Text>().text}";
                    }
                }
            }, ScreenArea.Screen_PartI, null, transform.Find("Bg/CurCoinBg"), GesturesElementControl.GEC_NONE
        );
    }
}
