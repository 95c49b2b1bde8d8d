/*
 * Runs a shop panel where items are exchanged for the home's current EXP, which is read from
 * Global.GetInstance.Fairyland.CurExp. Init wires the close button and an empty scrolling list,
 * then requests the PetEquipStore list. UpdateShopList later copies the received items into
 * expShopList and rebuilds the list, and OnInitializeSeedItem fills each row. A row's buy button,
 * or the gesture callback in AddComponentTts, opens InputNumber, which checks quantity and cost,
 * asks for confirmation, sends the buy request and stores a chat message in buyInfoLog.
 * OnBuyItemSuccess refreshes the balance and the list and posts that message to the chat layer.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class JYShopLayer5 : GameBase
{
    /// <summary>
    /// Rows behind the scrolling list. Both the row callback and the gesture callback index into it
    /// by position, so its length must match the count passed to expUIWrapContent.Init.
    /// </summary>
    List<HomeShopInfoItem> expShopList;

    /// <summary>
    /// Recycling scroll view that calls OnInitializeSeedItem for each row it shows, passing the row
    /// object and its data index.
    /// </summary>
    UIWarpContent expUIWrapContent;

    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Shop");
    }

    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Closing destroys the whole panel object rather than hiding it, so reopening runs
            // Init again and requests a fresh list.
            Destroy(gameObject);
        });

        expShopList = new List<HomeShopInfoItem>();

        expUIWrapContent = transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>();
        // The row callback is assigned before Init so that every row created later is filled by
        // OnInitializeSeedItem. Starting at zero rows keeps the scroll view from indexing the
        // still-empty list.
        expUIWrapContent.onInitializeItem = OnInitializeSeedItem;
        expUIWrapContent.Init(0, 0);

        // The balance is shown from local state at once. The item list arrives later through
        // UpdateShopList, after the request below.
        UpdateCurrency();
        HomeLogicEnc.ReqHomeShopInfoList((byte)ConStr.HomeShopType.PetEquipStore);
    }

    public void UpdateCurrency()
    {
        gameObject.transform.Find("Bg/CurCoinBg/CurCoin").GetComponent<Text>().text 
            = Global.GetInstance.Fairyland.CurExp.ToString();
    }

    public void OnBuyItemSuccess()
    {
        UpdateCurrency();
        // The list is requested again so that remaining counts reflect the purchase just made.
        HomeLogicEnc.ReqHomeShopInfoList((byte)ConStr.HomeShopType.PetEquipStore);
        // buyInfoLog holds the text built by the last confirmed exchange in InputNumber. Nothing
        // is posted if no exchange has been confirmed yet or if no ChatJy layer is found.
        if (!string.IsNullOrEmpty(buyInfoLog))
        {
            ChatJyLayer chatLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
            if (chatLayer != null)
            {
                ChatInfo sysChatInfo = new ChatInfo();
                sysChatInfo.msg = buyInfoLog;
                sysChatInfo.dateTime = DateTime.Now;
                chatLayer.AddSystemChat(sysChatInfo);
            }
        }
    }

    public void UpdateShopList(List<HomeShopInfoItem> shopList)
    {
        // Clearing first drops the previous server list. Copying element by element means later
        // changes to the caller's list do not alter the rows.
        expShopList.Clear();
        for (ushort i = 0; i < shopList.Count; i++)
        {
            expShopList.Add(shopList[i]);
        }
        // ClearAll followed by Init with the new count rebuilds every row, so all rows are
        // refilled from the updated expShopList.
        expUIWrapContent.ClearAll();
        expUIWrapContent.Init(expShopList.Count, 0);
    }

    void OnInitializeSeedItem(GameObject go, int dataIndex)
    {
        // dataIndex is the position in expShopList that the scroll view supplies for this row.
        HomeShopInfoItem homeShopItem = expShopList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(homeShopItem.ItemID);
        // The icon loads asynchronously, and the sprite is set only when the callback runs, which
        // can be after the row is already visible.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(homeShopItem.ItemID).ToString(), (System.Action<UnityEngine.Object>)(obj =>
        {
            go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = (Sprite)obj;
        }));
        // A CanBuyNum of 255 is handled as a special value. The count label is left blank, and
        // AddComponentTts also omits the remaining-count speech for it.
        if (homeShopItem.CanBuyNum == 255)
        {
            go.transform.Find("IconBg/CanBuyNum").GetComponent<Text>().text = "";
        }
        else
        {
            go.transform.Find("IconBg/CanBuyNum").GetComponent<Text>().text = homeShopItem.CanBuyNum.ToString();
        }
        go.transform.Find("Describe").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(homeShopItem.ItemID);
        go.transform.Find("BuyPrice").GetComponent<Text>().text = homeShopItem.MoneyNumber.ToString();
        // Rows are recycled, so old listeners are removed first. Without this, one click would
        // open a quantity dialog for every item the row has ever shown.
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            InputNumber(homeShopItem);
        });

        go.transform.Find("BuyBtn/Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Exchange" : "兑换";
    }

    void InputNumber(HomeShopInfoItem item)
    {
        GameBase.CreateInputSure((obj) =>
        {
            obj.Tip = UseEnglish ? "Please enter the exchange quantity:" : "请输入兑换数量：";
            // Input is limited to three integer characters, so a typed quantity is at most 999.
            // The number <= 0 check below rejects zero and negative entries.
            obj.Input.characterLimit = 3;
            obj.Input.contentType = InputField.ContentType.IntegerNumber;
            obj.Input.text = "1";
            obj.inputTtsName = UseEnglish ? "Exchange quantity" : "兑换数量";
            obj.maxNum = item.CanBuyNum;
            obj.OnSure = () =>
            {
                int number;
                // A failed parse leaves number at 0, which the next check rejects. For example, a
                // price of 20 and an input of "3" give a totalCost of 60.
                int.TryParse(obj.Input.text.Trim(), out number);
                int totalCost = item.MoneyNumber * number;
                if (number <= 0)
                {
                    GameBase.Msg("请输入大于0的整数", "Please enter an integer greater than 0", true);
                    return;
                }

                GlobalHome home = Global.GetInstance.Fairyland;
                // This first balance check runs before any confirmation dialog is shown.
                if (totalCost > home.CurExp)
                {
                    GameBase.Msg(string.Format("经验不足{1}，当前经验{0}", home.CurExp, totalCost), string.Format("EXP is less than {1}, current EXP {0}", home.CurExp, totalCost), true);
                    return;
                }

                string str = string.Format("兑换{0}个{1}需要{2}经验，确定要兑换吗？", number, HomeItemData.GetInstance.GetItemName(item.ItemID), totalCost);
                string str_tra = string.Format("Exchanging {0} {1} requires {2} experience. Are you sure?", number, HomeItemData.GetInstance.GetItemName(item.ItemID), totalCost);

                Global.GetInstance.Fairyland.UseItemPasswordSure(
                    str,
                    (string inputPassword) =>
                    {
                        // The balance is read again when the player confirms, not when the dialog
                        // opened, so a change to CurExp in between is caught here.
                        if (totalCost > Global.GetInstance.Fairyland.CurExp)
                        {
                            Msg(string.Format("经验不足{1}，当前经验{0}", Global.GetInstance.Fairyland.CurExp, totalCost), string.Format("EXP is less than {1}, current EXP {0}", Global.GetInstance.Fairyland.CurExp, totalCost), true);
                            return;
                        }

                        // The chat message is prepared only after the buy request has been sent.
                        HomeLogicEnc.BuyHomeShopItem(item.GoodID, number, (byte)ConStr.HomeShopType.PetEquipStore, 0);

                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                            buyInfoLog = string.Format("Spent {0} experience to exchange {1} {2}", totalCost, number, HomeItemData.GetInstance.GetItemName(item.ItemID));
                        else
                            buyInfoLog = string.Format("花费了{0}经验，兑换{1}个{2}", totalCost, number, HomeItemData.GetInstance.GetItemName(item.ItemID));
                    }, false, str_tra);
            };
        }, false, false);
    }

    private string buyInfoLog;
    /// <summary>
    /// Registers two spoken gesture elements. The first is bound to expShopList and the scroll
    /// view; its callback speaks or buys the item at param.Index. The second reads out the balance
    /// label.
    /// </summary>
    public override void AddComponentTts()
    {
        CreateMainDynamicElement("商品", "Goods", new DynamicGestures.DynamicGesturesCallback(
        (param) =>
        {
            // param.Index indexes expShopList directly, so it relies on the same ordering as the
            // displayed rows.
            HomeShopInfoItem homeShopInfoItem = expShopList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string itemName = HomeItemData.GetInstance.GetItemName(homeShopInfoItem.ItemID);
                string dec = HomeItemData.GetInstance.GetItemDec(homeShopInfoItem.ItemID);
                string canbuy = "";
                string canbuyEns = "";
                if (homeShopInfoItem.CanBuyNum != 255)
                {
                    canbuy = "，今日还可兑换数量" + homeShopInfoItem.CanBuyNum.ToString();
                    canbuyEns = ", quantity available today " + homeShopInfoItem.CanBuyNum.ToString();
                }

                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，需要{1}经验{2}，{3}", itemName, homeShopInfoItem.MoneyNumber, canbuy, dec), 
                    string.Format("{0}, requires {1} experience{2}, {3}", itemName, homeShopInfoItem.MoneyNumber, canbuyEns, dec));
                return;
            }
            // The function gesture opens the same quantity dialog as the row's buy button.
            if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                InputNumber(homeShopInfoItem);
                return;
            }
        }), expShopList, ScreenArea.Screen_PartI,
            GesturesActionType.AT_SOUNDTEXT, null, null, expUIWrapContent);

        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // This speaks the label text rather than CurExp, so it repeats whatever
                // UpdateCurrency last displayed.
                cb.SoundString = UseEnglish ? string.Format("You currently have {0} EXP", transform.Find("Bg/CurCoinBg/CurCoin").GetComponent<Text>().text) : string.Format("您当前拥有经验{0}", transform.Find("Bg/CurCoinBg/CurCoin").GetComponent<Text>().text);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/CurCoinBg"));
    }
}
