/*
 * Runs a shop panel where items are exchanged for a contribution score that arrives with each
 * server update instead of being read from global state. Init wires the close button and an empty
 * scrolling list, then requests the AdventureMedalShop list. UpdateShopList and OnBuyItemSuccess
 * receive the current score, store it in BangZhanScore and refresh the label; UpdateShopList also
 * replaces bangpaiShopList and rebuilds the rows. Rows filled by OnInitializeSeedItem, and the
 * gesture callback in AddComponentTts, both open InputNumber. InputNumber checks the cost against
 * BangZhanScore, confirms, sends the buy request and stores a chat message in buyInfoLog for
 * OnBuyItemSuccess to post.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class JYShopLayer6 : GameBase
{
    /// <summary>
    /// Rows behind the scrolling list. The row callback and the gesture callback both index into it
    /// by position.
    /// </summary>
    List<HomeShopInfoItem> bangpaiShopList;

    /// <summary>
    /// Recycling scroll view that calls OnInitializeSeedItem for each row it shows.
    /// </summary>
    UIWarpContent bangpaiUIWrapContent;

    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Shop");
    }

    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Closing destroys the panel object, so reopening runs Init again.
            Destroy(gameObject);
        });

        bangpaiShopList = new List<HomeShopInfoItem>();

        bangpaiUIWrapContent = transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>();
        // The row callback is set before Init so that later rows are filled. Starting at zero rows
        // keeps the empty list from being indexed.
        bangpaiUIWrapContent.onInitializeItem = OnInitializeSeedItem;
        bangpaiUIWrapContent.Init(0, 0);

        // No score is shown until the first UpdateShopList or OnBuyItemSuccess call, because the
        // score arrives only with those.
        HomeLogicEnc.ReqHomeShopInfoList((byte)ConStr.HomeShopType.AdventureMedalShop);
    }

    public void UpdateCurrency(int curMoney)
    {
        // The cached score used by the purchase checks and the displayed label are set from the
        // same server value, so they stay equal.
        BangZhanScore = curMoney;
        gameObject.transform.Find("Bg/CurCoinBg/CurCoin").GetComponent<Text>().text 
            = BangZhanScore.ToString();
    }

    public void OnBuyItemSuccess(int curMoney)
    {
        UpdateCurrency(curMoney);
        // The list is requested again so that remaining counts reflect the purchase.
        HomeLogicEnc.ReqHomeShopInfoList((byte)ConStr.HomeShopType.AdventureMedalShop);
        // Posts the message stored by the last confirmed exchange, if any, to the ChatJy layer
        // when it exists.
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

    public void UpdateShopList(List<HomeShopInfoItem> shopList, int curMoney)
    {
        // The score is stored before the rows are rebuilt, so any purchase started from the new
        // rows checks against the new value.
        UpdateCurrency(curMoney);
        bangpaiShopList.Clear();
        for (ushort i = 0; i < shopList.Count; i++)
        {
            bangpaiShopList.Add(shopList[i]);
        }
        // ClearAll followed by Init with the new count refills every row from bangpaiShopList.
        bangpaiUIWrapContent.ClearAll();
        bangpaiUIWrapContent.Init(bangpaiShopList.Count, 0);
    }

    void OnInitializeSeedItem(GameObject go, int dataIndex)
    {
        HomeShopInfoItem homeShopItem = bangpaiShopList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(homeShopItem.ItemID);
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(homeShopItem.ItemID).ToString(), (System.Action<UnityEngine.Object>)(obj =>
        {
            // The icon is assigned whenever the asynchronous load completes, which can be after
            // the row is shown.
            go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = (Sprite)obj;
        }));
        // A CanBuyNum of 255 leaves the count label blank. AddComponentTts skips the
        // remaining-count speech for the same value.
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
        // Recycled rows keep their old listeners unless these are removed, and one click would
        // then open several dialogs.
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
            obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "Please enter the exchange quantity:" : "请输入兑换数量：";
            // Three integer characters keep a typed quantity at most 999.
            obj.Input.characterLimit = 3;
            obj.Input.contentType = InputField.ContentType.IntegerNumber;
            obj.Input.text = "1";
            obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Exchange Quantity" : "兑换数量";
            obj.OnSure = () =>
            {
                int number;
                // A failed parse leaves number at 0, which the next check rejects. For example, a
                // price of 15 and an input of "4" give a totalCost of 60.
                int.TryParse(obj.Input.text.Trim(), out number);
                int totalCost = item.MoneyNumber * number;
                if (number <= 0)
                {
                    GameBase.Msg("请输入大于0的整数", "Please enter an integer greater than 0", true);
                    return;
                }

                GlobalHome home = Global.GetInstance.Fairyland;
                // Unlike the EXP shop, this check uses the cached BangZhanScore, which changes
                // only when a new value comes in through UpdateCurrency.
                if (totalCost > BangZhanScore)
                {
                    GameBase.Msg(string.Format("贡献不足{1}，当前贡献{0}", BangZhanScore, totalCost), string.Format("Contribution is less than {1}. Current contribution {0}", BangZhanScore, totalCost), true);
                    return;
                }

                string str = string.Format("兑换{0}个{1}需要{2}冰火战歌贡献，确定要兑换吗？", number, HomeItemData.GetInstance.GetItemName(item.ItemID), totalCost);
                string str_tra = string.Format("Exchange {0} {1} requires {2} Ice and Fire Song Contribution. Are you sure?", number, HomeItemData.GetInstance.GetItemName(item.ItemID), totalCost);

                Global.GetInstance.Fairyland.UseItemPasswordSure(
                    str,
                    (string inputPassword) =>
                    {
                        // Rechecked at confirmation, because BangZhanScore may have been replaced
                        // by an update that arrived while the dialog was open.
                        if (totalCost > BangZhanScore)
                        {
                            Msg(string.Format("冰火战歌贡献不足{1}，当前贡献{0}", BangZhanScore, totalCost), string.Format("Ice and Fire Song Contribution is less than {1}. Current contribution {0}", BangZhanScore, totalCost), true);
                            return;
                        }

                        // The chat message is prepared only after the buy request has been sent.
                        HomeLogicEnc.BuyHomeShopItem(item.GoodID, number, (byte)ConStr.HomeShopType.AdventureMedalShop, 0);

                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                            buyInfoLog = string.Format("Spent {0} Ice and Fire Song Contribution to exchange for {1} {2}", totalCost, number, HomeItemData.GetInstance.GetItemName(item.ItemID));
                        else
                            buyInfoLog = string.Format("花费了{0}冰火战歌贡献，兑换{1}个{2}", totalCost, number, HomeItemData.GetInstance.GetItemName(item.ItemID));
                    }, false, str_tra);
            };
        }, false, false);
    }

    private string buyInfoLog;
    /// <summary>
    /// Last score received from the server. It starts at 0, so until a score arrives, any item with
    /// a positive price fails the balance check.
    /// </summary>
    private int BangZhanScore;
    /// <summary>
    /// Registers a spoken element that is bound to bangpaiShopList and the scroll view, plus one
    /// that reads the score label.
    /// </summary>
    public override void AddComponentTts()
    {
        CreateMainDynamicElement("商品", "Goods", new DynamicGestures.DynamicGesturesCallback(
        (param) =>
        {
            // param.Index indexes bangpaiShopList directly and relies on the same ordering as the
            // rows.
            HomeShopInfoItem homeShopInfoItem = bangpaiShopList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string itemName = HomeItemData.GetInstance.GetItemName(homeShopInfoItem.ItemID);
                string dec = HomeItemData.GetInstance.GetItemDec(homeShopInfoItem.ItemID);
                string canbuy = "";
                string canbuyEns = "";
                // The remaining count is spoken as a weekly amount here, and 255 suppresses it, as
                // in the row label.
                if (homeShopInfoItem.CanBuyNum != 255)
                {
                    canbuy = "，本周还可兑换数量" + homeShopInfoItem.CanBuyNum.ToString();
                    canbuyEns = ", exchange limit remaining this week " + homeShopInfoItem.CanBuyNum.ToString();
                }

                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，需要{1}冰火战歌贡献{2}，{3}", itemName, homeShopInfoItem.MoneyNumber, canbuy, dec),
                    string.Format("{0}, requires {1} Ice and Fire Song Contribution{2}, {3}", itemName, homeShopInfoItem.MoneyNumber, canbuyEns, dec));
                return;
            }
            if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // The function gesture opens the same quantity dialog as the buy button.
                InputNumber(homeShopInfoItem);
                return;
            }
        }), bangpaiShopList, ScreenArea.Screen_PartI,
            GesturesActionType.AT_SOUNDTEXT, null, null, bangpaiUIWrapContent);

        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // This reads the label text, so it speaks the value UpdateCurrency last displayed.
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    cb.SoundString = string.Format("You currently have {0} Ice and Fire Song Contribution", transform.Find("Bg/CurCoinBg/CurCoin").GetComponent<Text>().text);
                else
                    cb.SoundString = string.Format("您当前拥有冰火战歌贡献{0}", transform.Find("Bg/CurCoinBg/CurCoin").GetComponent<Text>().text);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/CurCoinBg"));
    }
}
