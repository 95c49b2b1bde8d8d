/*
 * Shows a list of goods priced in BangGong, lets the player buy a capped quantity, and reports
 * purchases in the chat layer. Init wires the close button and scroll view, shows the balance and
 * calls GangEnc.GetGoodsList. UpdateShopList copies the reply into bangpaiShopList and rebuilds
 * the rows. Entry ItemIDs go straight to HomeItemData for row text and icon. InputNumber caps the
 * dialog by stock and balance, checks quantity and cost, asks for password confirmation, calls
 * GangEnc.GetBuy and stores buyInfoLog, which OnBuyItemSuccess posts after refreshing balance and
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class JYShopLayer4 : GameBase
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
        bangpaiShopList = new List<HomeShopInfoItem>();

        bangpaiUIWrapContent = base.transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>();
        // The row callback is set before Init so rows built later are filled from bangpaiShopList;
        // the view stays empty until UpdateShopList runs.
        bangpaiUIWrapContent.onInitializeItem = OnInitializeSeedItem;
        bangpaiUIWrapContent.Init(0, 0);
        UpdateCurrency();

        GangEnc.GetGoodsList();
    }

    public void UpdateCurrency()
    {
        // Shows BangGong; the TTS menu element speaks this label's text.
        base.gameObject.transform.Find("Bg/CurCoinBg/CurCoin").GetComponent<Text>().text = Global.GetInstance.Fairyland.BangGong.ToString();
    }


    /// <summary>
    /// Refreshes the balance, re-requests the list, then posts buyInfoLog to chat when a ChatJy
    /// layer is found; buyInfoLog is not reset, so it holds the latest confirmed purchase text.
    /// </summary>
    public void OnBuyItemSuccess()
    {
        UpdateCurrency();

        GangEnc.GetGoodsList();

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

    private List<HomeShopInfoItem> bangpaiShopList;
    private UIWarpContent bangpaiUIWrapContent;
    /// <summary>
    /// Chat text for the last confirmed buy, set in InputNumber's password callback.
    /// </summary>
    string buyInfoLog;
    /// <summary>
    /// Copies entries into the layer's list, then ClearAll and Init with the new count rebuild the
    /// rows; 3 entries give Init(3, 0).
    /// </summary>
    public void UpdateShopList(List<HomeShopInfoItem> shopList)//来自协议返回
    {
        bangpaiShopList.Clear();
        for (ushort i = 0; i < shopList.Count; i++)
        {
            bangpaiShopList.Add(shopList[i]);
        }

        bangpaiUIWrapContent.ClearAll();
        bangpaiUIWrapContent.Init(bangpaiShopList.Count, 0);
    }

    /// <summary>
    /// Fills one reused row from bangpaiShopList[dataIndex]; the icon sprite is assigned later
    /// inside the LoadAsset callback.
    /// </summary>
    private void OnInitializeSeedItem(UnityEngine.GameObject go, int dataIndex)
    {
        HomeShopInfoItem homeShopItem = bangpaiShopList[dataIndex];

        go.transform.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(homeShopItem.ItemID);//物品名字

        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(homeShopItem.ItemID).ToString(), (obj) =>
        {
            go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = obj as Sprite;
        });

        go.transform.Find("Describe").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(homeShopItem.ItemID);//物品介绍

        // Level and NeedLevel show the stock and its label, and are switched on in case the row
        // starts with them hidden.
        go.transform.Find("Level").GetComponent<Text>().text = homeShopItem.ItemNum.ToString();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            go.transform.Find("NeedLevel").GetComponent<Text>().text = "Remaining";
        }
        else
        {
            go.transform.Find("NeedLevel").GetComponent<Text>().text = "剩余数量";
        }
        go.transform.Find("NeedLevel").gameObject.SetActive(true);
        go.transform.Find("Level").gameObject.SetActive(true);

        go.transform.Find("BuyPrice").GetComponent<Text>().text = homeShopItem.MoneyNumber.ToString();

        // Old listeners are removed because the scroll view reuses row objects for other entries.
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            InputNumber(homeShopItem);
        });
    }

    /// <summary>
    /// Opens the quantity dialog for one item with a cap from stock and balance, then checks
    /// quantity and cost on confirm before the password prompt.
    /// </summary>
    private void InputNumber(HomeShopInfoItem item)
    {
        GameBase.CreateInputSure((obj) =>
        {
            obj.Tip = UseEnglish ? "Please enter quantity:" : "请输入购买数量：";
            obj.Input.characterLimit = 3;
            obj.Input.contentType = InputField.ContentType.IntegerNumber;
            obj.Input.text = "1";
            obj.inputTtsName = UseEnglish ? "Quantity" : "购买数量";

            // The cap is the smaller of stock and BangGong / price. For example, stock 5, BangGong
            // 1000 and price 100 give min(5, 10) = 5. A price of 0 leaves only the stock as the
            // limit.
            int maxNum = item.ItemNum;
            if (item.MoneyNumber > 0)
            {
                int num = Global.GetInstance.Fairyland.BangGong / item.MoneyNumber;
                if (num < maxNum)
                {
                    maxNum = num;
                }
            }
            // The cap is kept between 1 and 999 to match three-digit input, and a cap of exactly
            // 255 becomes 254.
            if (maxNum < 1)
            {
                maxNum = 1;
            }
            if (maxNum > 999)
            {
                maxNum = 999;
            }
            if (maxNum == 255)
            {
                maxNum = 255 - 1;
            }
            obj.maxNum = maxNum;

            obj.OnSure = () =>
            {
                // The quantity is used as typed, up to 999, and reaches GetBuy as an int.
                int number = int.Parse(obj.Input.text.Trim());

                int totalCost = item.MoneyNumber * number;
                if (number <= 0)
                {
                    GameBase.Msg("请输入大于0的整数", "Please enter an integer greater than 0");
                    return;
                }

                GlobalHome home = Global.GetInstance.Fairyland;
                // The check compares cost against BangGong; for example, price 40 and quantity 3
                // cost 120 and are rejected at a balance of 100.
                if (totalCost > home.BangGong)
                {
                    GameBase.Msg(string.Format("帮贡不足{1}，当前帮贡{0}", home.BangGong, totalCost), string.Format("Gang Contribution is less than {1}, current: {0}", home.BangGong, totalCost));
                    return;
                }

                string needCoinStr = string.Format("购买{0}个{1}需要{2}帮贡，确定要购买吗？", number, HomeItemData.GetInstance.GetItemName(item.ItemID), totalCost);
                string needCoinEnStr = string.Format("Buying {0} {1} costs {2} Gang Contribution. Are you sure?", number, HomeItemData.GetInstance.GetItemName(item.ItemID), totalCost);
                Global.GetInstance.Fairyland.UseItemPasswordSure(needCoinStr, (inputPassword) =>
                {
                    // The balance is checked again inside the callback; if it no longer covers the
                    // cost, nothing is sent and buyInfoLog keeps its old text.
                    if (totalCost > Global.GetInstance.Fairyland.BangGong)
                    {
                        return;
                    }

                    // Sends ItemID and the quantity; the balance and list refresh later in
                    // OnBuyItemSuccess.
                    GangEnc.GetBuy(item.ItemID, number);

                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        buyInfoLog = string.Format("Spent {0} Gang Contribution to buy {1} {2}", totalCost, number, HomeItemData.GetInstance.GetItemName(item.ItemID));
                    }
                    else
                    {
                        buyInfoLog = string.Format("花费了{0}帮贡，购买{1}个{2}", totalCost, number, HomeItemData.GetInstance.GetItemName(item.ItemID));
                    }
                }, false, needCoinEnStr);

            };
        }, false);
    }


    public override void AddComponentTts()
    {
        // Registers a spoken element over bangpaiShopList, bound to the same scroll view, and a
        // menu element that speaks the balance.
        CreateMainDynamicElement("商品", "Goods",
            (param) =>
            {
                HomeShopInfoItem item = bangpaiShopList[param.Index];
                // A speak request reads name, price, stock and description; a function request
                // opens the same quantity dialog as the buy button.
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    string itemName = HomeItemData.GetInstance.GetItemName(item.ItemID);
                    string describe = HomeItemData.GetInstance.GetItemDec(item.ItemID);
                    PlatformAdaptManage.GetInstance.PlayTextSound(
                        $"{itemName}，价格{item.MoneyNumber}帮贡，库存{item.ItemNum}，{describe}",
                        $"{itemName}, Price {item.MoneyNumber} Gang Contribution, Stock {item.ItemNum}, {describe}"
                        );
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    InputNumber(item);
                }
            }, bangpaiShopList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, bangpaiUIWrapContent, GesturesElementControl.GEC_NONE);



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
