/*
 * Shows a list of goods priced in HomeCoin, lets the player choose a quantity and buy, and reports
 * the purchase in the chat layer. Init wires the close button and the scroll view's row callback,
 * shows the balance and requests list 5. UpdateShopList copies the reply into xianbiShopList and
 * rebuilds the rows. OnInitializeSeedItem fills each visible row from that list. Both its buy
 * button and the spoken-list element from AddComponentTts lead to InputNumber. InputNumber checks
 * quantity and balance, asks for password confirmation, sends the buy and stores a log line, which
 * OnBuyItemSuccess posts as a system chat message after refreshing the balance and the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JYShopLayer2 : GameBase
{
    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Shop");
    }

    public override void Init()
    {
        // The close button removes the layer by destroying its GameObject; no other cleanup is
        // done here.
        base.transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
        // The list must exist before any reply or row callback arrives, because UpdateShopList,
        // OnInitializeSeedItem and the TTS element all index into it.
        xianbiShopList = new List<HomeShopInfoItem>();

        xianbiUIWrapContent = base.transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>();
        // The row callback is set before Init so that every row the view builds is filled by
        // OnInitializeSeedItem; with a count of 0 the view starts empty until UpdateShopList
        // supplies entries.
        xianbiUIWrapContent.onInitializeItem = OnInitializeSeedItem;
        xianbiUIWrapContent.Init(0, 0);
        UpdateCurrency();

        // Requests list 5 from the server; the same 5 is passed to BuyHomeShopItem in InputNumber.
        HomeLogicEnc.ReqHomeShopInfoList(5);//都用一个商店数据
    }

    /// <summary>
    /// The TTS menu element reads this label rather than Global, so it speaks whatever was last
    /// written here.
    /// </summary>
    public void UpdateCurrency()
    {
        base.gameObject.transform.Find("Bg/CurCoinBg/CurCoin").GetComponent<Text>().text = Global.GetInstance.Fairyland.HomeCoin.ToString();
    }


    /// <summary>
    /// Refreshes the balance label and re-requests the list so counts change, then posts buyInfoLog
    /// as a system chat line if a ChatJy layer is found. buyInfoLog is set in InputNumber's
    /// password callback and is not reset here, so it holds the text of the latest confirmed
    /// purchase.
    /// </summary>
    public void OnBuyItemSuccess()
    {
        UpdateCurrency();

        HomeLogicEnc.ReqHomeShopInfoList(5);//都用一个商店数据

        // No chat line is posted when no purchase text has been built, such as before any buy was
        // confirmed in this layer.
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

    /// <summary>
    /// Current entries, refilled by UpdateShopList and indexed by row dataIndex and by the TTS
    /// element's param.Index.
    /// </summary>
    private List<HomeShopInfoItem> xianbiShopList;
    private UIWarpContent xianbiUIWrapContent;
    /// <summary>
    /// Chat text for the last confirmed buy; written in InputNumber and read in OnBuyItemSuccess.
    /// </summary>
    string buyInfoLog;
    /// <summary>
    /// Copies the entries into the layer's own list, then ClearAll and Init with the new count
    /// rebuild the rows; 4 entries give Init(4, 0) and rows with dataIndex 0 to 3.
    /// </summary>
    public void UpdateShopList(List<HomeShopInfoItem> shopList)//来自协议返回
    {
        xianbiShopList.Clear();
        for (ushort i = 0; i < shopList.Count; i++)
        {
            xianbiShopList.Add(shopList[i]);
        }

        xianbiUIWrapContent.ClearAll();
        xianbiUIWrapContent.Init(xianbiShopList.Count, 0);
    }

    /// <summary>
    /// The scroll view calls this for each row it shows, and dataIndex picks the entry. Text fields
    /// are set at once, while the icon sprite is set later inside the LoadAsset callback.
    /// </summary>
    private void OnInitializeSeedItem(UnityEngine.GameObject go, int dataIndex)
    {
        HomeShopInfoItem homeShopItem = xianbiShopList[dataIndex];

        //物品名字
        go.transform.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(homeShopItem.ItemID);

        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(homeShopItem.ItemID).ToString(), (obj) =>
        {
            go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = obj as Sprite;
        });

        // A CanBuyNum of 255 leaves the count label empty; AddComponentTts likewise drops the
        // count from the spoken text for 255.
        if (homeShopItem.CanBuyNum == 255)
        {
            go.transform.Find("IconBg/CanBuyNum").GetComponent<Text>().text = "";
        }
        else
        {
            go.transform.Find("IconBg/CanBuyNum").GetComponent<Text>().text = homeShopItem.CanBuyNum.ToString();
        }

        //物品介绍
        go.transform.Find("Describe").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(homeShopItem.ItemID);

        go.transform.Find("BuyPrice").GetComponent<Text>().text = homeShopItem.MoneyNumber.ToString();

        // Row objects are reused by the scroll view, so old listeners are removed first; otherwise
        // one click would open a dialog for each item the row had shown.
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            InputNumber(homeShopItem);
        });
    }

    /// <summary>
    /// Opens the quantity dialog for one item, limited to three integer digits and starting at 1.
    /// On confirm the quantity must be above 0 and the price times the quantity must not exceed
    /// HomeCoin. For example, price 30 and quantity 4 cost 120, which is rejected when the balance
    /// is 100. Then the password prompt shows the cost, and its callback sends the buy.
    /// </summary>
    private void InputNumber(HomeShopInfoItem item)
    {
        GameBase.CreateInputSure((obj) =>
        {
            obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "Please enter the purchase quantity:" : "请输入购买数量：";
            obj.Input.characterLimit = 3;
            obj.Input.contentType = InputField.ContentType.IntegerNumber;
            obj.Input.text = "1";
            obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Purchase Quantity" : "购买数量";

            obj.OnSure = () =>
            {
                int number = int.Parse(obj.Input.text.Trim());
                int totalCost = item.MoneyNumber * number;
                if (number <= 0)
                {
                    GameBase.Msg("请输入大于0的整数", "Please enter an integer greater than 0");
                    return;
                }

                GlobalHome home = Global.GetInstance.Fairyland;
                if (totalCost > home.HomeCoin)
                {
                    GameBase.Msg(string.Format("仙币不足{1}，当前仙币{0}", home.HomeCoin, totalCost), string.Format("Immortal Coin is less than {1}. Current: {0}", home.HomeCoin, totalCost));
                    return;
                }

                string needCoinStr = PlatformAdaptManage.GetInstance.UseEnglish ?
                    $"Buying <color=yellow>{number}</color> <color=yellow>{HomeItemData.GetInstance.GetItemName(item.ItemID)}</color> costs <color=yellow>{totalCost}</color> Immortal Coins. Are you sure?" :
                    $"购买<color=yellow>{number}</color>个<color=yellow>{HomeItemData.GetInstance.GetItemName(item.ItemID)}</color>需要<color=yellow>{totalCost}</color>仙币，确定要购买吗？";
                Global.GetInstance.Fairyland.UseItemPasswordSure(needCoinStr, (inputPassword) =>
                {
                    // Sends GoodID, not ItemID, with the chosen quantity; balance and list are
                    // refreshed in OnBuyItemSuccess, not here.
                    HomeLogicEnc.BuyHomeShopItem(item.GoodID, number, 5, 0);

                    buyInfoLog = PlatformAdaptManage.GetInstance.UseEnglish ?
                        $"Spent {totalCost} Immortal Coins to buy {number} {HomeItemData.GetInstance.GetItemName(item.ItemID)}" :
                        $"花费了{totalCost}仙币，购买{number}个{HomeItemData.GetInstance.GetItemName(item.ItemID)}";
                }, false);
            };
        }, false);
    }


    /// <summary>
    /// Registers screen-reader elements: a dynamic element over xianbiShopList, bound to the same
    /// scroll view, and a menu element that speaks the balance.
    /// </summary>
    public override void AddComponentTts()
    {
        CreateMainDynamicElement("商品", "Goods",
                    (param) =>
                    {
                        HomeShopInfoItem item = xianbiShopList[param.Index];
                        // A speak request reads name, price, the purchase count unless it is 255,
                        // and the description; a function request opens the same quantity dialog
                        // as the buy button.
                        if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                        {
                            string itemName = HomeItemData.GetInstance.GetItemName(item.ItemID);
                            string describe = HomeItemData.GetInstance.GetItemDec(item.ItemID);
                            string canBuyStr = "";
                            string canBuyEnStr = "";
                            if (item.CanBuyNum != 255)
                            {
                                canBuyStr = "，今日还可购买数量" + item.CanBuyNum;
                                canBuyEnStr = ", Remaining daily limit " + item.CanBuyNum;
                            }
                            PlatformAdaptManage.GetInstance.PlayTextSound(
                                $"{itemName}，价格{item.MoneyNumber}仙币{canBuyStr}，{describe}",
                                $"{itemName}, Price {item.MoneyNumber} Immortal Coins{canBuyEnStr}, {describe}");
                        }
                        else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                        {
                            InputNumber(item);
                        }
                    }, xianbiShopList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, xianbiUIWrapContent, GesturesElementControl.GEC_NONE);



        CreateMainMenuElement("", "",
            GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    string numText = transform.Find("Bg/CurCoinBg/CurCoin").GetComponent<Text>().text;
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        cb.SoundString = $"You currently possess {numText} Immortal Coins";
                    }
                    else
                    {
                        cb.SoundString = $"您当前拥有仙币{transform.Find("Bg/CurCoinBg/CurCoin").GetComponent<Text>().text}";

                    }
                }
            }, ScreenArea.Screen_PartI, null, transform.Find("Bg/CurCoinBg"), GesturesElementControl.GEC_NONE
        );
    }
}
