/*
 * Shows the exchange offers between immortal stones, immortal coins and gold, and the player's
 * stone and coin balances. Init wires the list widget and close button, shows balances and calls
 * HomeLogicEnc.ReqExchangeInfoList. UpdateExchangeList then stores the offers and
 * OnDuihuanTypeOnClick rebinds the widget to them. Each item's button builds a cost message and
 * passes it to a confirmation prompt and a password prompt, and either one calls
 * HomeLogicEnc.Exchange. A voice menu reads offers and balances, and a down gesture on it closes
 * the layer through the close button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExchangeLayer : GameBase
{
    private int PartDadMenuId = 0;
    /// <summary>
    /// exchangexianbiList keeps the last received offers, and exchangeInfoList is the copy the list
    /// widget and voice menu index into.
    /// </summary>
    private List<ExchangeInfoItem> exchangexianbiList = new List<ExchangeInfoItem>();
    private List<ExchangeInfoItem> exchangeInfoList = new List<ExchangeInfoItem>();
    /// <summary>
    /// 交易列表控件
    /// </summary>
    UIWarpContent exchangeUIWrapContent = null;

    public override void Init()
    {
        exchangeUIWrapContent = transform.Find("ExchangeLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        exchangeUIWrapContent.onInitializeItem = OnInitExchangeItem;

        transform.Find("CloseBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // Before closing, the bag layer's money display is refreshed if that layer exists, so
            // it shows balances changed by exchanges.
            var bagLayer = GameEnvironment.GetInstance.GetSceneLayerController<BagLayer>("Bag");
            if (bagLayer != null)
            {
                bagLayer.ShowMoney();
            }
            Destroy(gameObject);
        });
        UpdateCurrency();
        HomeLogicEnc.ReqExchangeInfoList();
    }

    public void UpdateCurrency()
    {
        GlobalHome fairyland = Global.GetInstance.Fairyland;
        gameObject.transform.Find("XianShi/Number").GetComponent<Text>().text = fairyland.Xianshi.ToString();
        gameObject.transform.Find("XianBi/Number").GetComponent<Text>().text = fairyland.HomeCoin.ToString();
    }

    public void UpdateExchangeList(List<ExchangeInfoItem> exchangeList)
    {
        // Clears and copies the list rather than keeping the caller's reference, so a later change
        // to the caller's list does not alter the displayed offers.
        exchangexianbiList.Clear();
        exchangexianbiList.AddRange(exchangeList);
        OnDuihuanTypeOnClick();
    }

    /// <summary>
    /// 初始化兑换项
    /// </summary>
    private void OnInitExchangeItem(GameObject go, int dataIndex)
    {
        // dataIndex indexes exchangeInfoList, so that list must be filled before the widget's Init
        // count is set.
        ExchangeInfoItem exchangeInfoItem = exchangeInfoList[dataIndex];

        Text titleTxt = go.transform.Find("Name").GetComponent<Text>();
        Text des = go.transform.Find("Describe").GetComponent<Text>();
        Button btnExchange = go.transform.Find("ExchangeBtn").GetComponent<Button>();

        // Type 1 is titled as exchanging for gold; types 2 and 3 share the immortal coin title.
        if (exchangeInfoItem.ExchangeType == 1)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                titleTxt.text = "Exchange Gold";
            }
            else
            {
                titleTxt.text = "兑换金币";
            }
        }
        else if (exchangeInfoItem.ExchangeType == 2)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                titleTxt.text = "Exchange Immortal Coins";
            }
            else
            {
                titleTxt.text = "兑换仙币";
            }
        }
        else if (exchangeInfoItem.ExchangeType == 3)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                titleTxt.text = "Exchange Immortal Coins";
            }
            else
            {
                titleTxt.text = "兑换仙币";
            }
        }
        des.text = ExchangeData.GetInstance.GetExchangeDec(exchangeInfoItem.ExchangeID);

        // Without this, each time this item object is initialised again another handler would be
        // added, and one click would fire several exchange requests.
        btnExchange.onClick.RemoveAllListeners();
        btnExchange.onClick.AddListener(delegate ()
        {
            string mess = string.Empty;
            string messTts = string.Empty;
            if (exchangeInfoItem.ExchangeType == 1)
            {
                // Amounts are shown in units of ten thousand, for example ConsumeNumer 50000 and
                // ExchangeNumber 100000 give "5" and "10" followed by the Chinese ten-thousand
                // unit.
                mess = string.Format("是否确定花费<color=yellow>{0}</color>万仙币兑换<color=yellow>{1}</color>万金币",
                    (exchangeInfoItem.ConsumeNumer / 10000f),
                    (exchangeInfoItem.ExchangeNumber / 10000f));
                // The English text appends "0k" to the value divided by ten thousand, so 50000
                // gives "5" followed by "0k", which reads as 50k.
                messTts = string.Format("Are you sure to spend <color=yellow>{0}</color>0k Immortal Coins to exchange for <color=yellow>{1}</color>0k Gold?",
                                    (exchangeInfoItem.ConsumeNumer / 10000f),
                                    (exchangeInfoItem.ExchangeNumber / 10000f));
            }
            else if (exchangeInfoItem.ExchangeType == 2)
            {
                mess = string.Format("是否确定花费<color=yellow>{0}</color>万金币兑换<color=yellow>{1}</color>万仙币",
                    (exchangeInfoItem.ConsumeNumer / 10000f),
                    (exchangeInfoItem.ExchangeNumber / 10000f));
                messTts = string.Format("Are you sure to spend <color=yellow>{0}</color>0k Gold to exchange for <color=yellow>{1}</color>0k Immortal Coins?",
                    (exchangeInfoItem.ConsumeNumer / 10000f),
                    (exchangeInfoItem.ExchangeNumber / 10000f));
            }
            else if (exchangeInfoItem.ExchangeType == 3)
            {
                // Type 3 spends stones, so ConsumeNumer is shown as a plain count while the coins
                // received stay in units of ten thousand.
                mess = string.Format("是否确定花费<color=yellow>{0}</color>仙石兑换<color=yellow>{1}</color>万仙币",
                    exchangeInfoItem.ConsumeNumer,
                    (exchangeInfoItem.ExchangeNumber / 10000f));
                messTts = string.Format("Are you sure to spend <color=yellow>{0}</color> Immortal Stones to exchange for <color=yellow>{1}</color>0k Immortal Coins?",
                    exchangeInfoItem.ConsumeNumer,
                    (exchangeInfoItem.ExchangeNumber / 10000f));
            }
            // Both this confirmation and the password prompt below receive the same messages, and
            // each callback calls HomeLogicEnc.Exchange with this offer's id.
            CreateMakeSure(mess, () =>
            {
                HomeLogicEnc.Exchange(exchangeInfoItem.ExchangeID);
            } , null, messTts);

            Global.GetInstance.Fairyland.UseItemPasswordSure(mess, inputPassword =>
            {
                HomeLogicEnc.Exchange(exchangeInfoItem.ExchangeID);
            } , false, messTts);

        });
    }

    /// <summary>
    /// 兑换选项被点击
    /// </summary>
    public void OnDuihuanTypeOnClick()
    {
        // The widget is cleared before the list is replaced, and Init then rebuilds it with the
        // new count.
        exchangeUIWrapContent.ClearAll();
        exchangeInfoList.Clear();
        exchangeInfoList.AddRange(exchangexianbiList);
        exchangeUIWrapContent.Init(exchangeInfoList.Count);
    }

    /// <summary>
    /// 主语音菜单的初始化
    /// </summary>
    override public void AddComponentTts()
    {
        PartDadMenuId = CreateMainDynamicElement("兑换", "Exchange", (param) => {
            // The entry is read from exchangeInfoList before the update type is checked, so
            // param.Index must be within that list.
            ExchangeInfoItem exchangeInfoItem = exchangeInfoList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(ExchangeData.GetInstance.GetExchangeDec(exchangeInfoItem.ExchangeID));
            }else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // The function action finds the child named ScrollItem plus the index and runs its
                // exchange button's click, which starts the same confirmation flow as a tap.
                exchangeUIWrapContent.transform.Find(string.Format("Content/ScrollItem{0}/ExchangeBtn", param.Index)).GetComponent<Button>().onClick.Invoke();
            }
        }, exchangeInfoList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, SkillUpGradeBtnOnClick, null, exchangeUIWrapContent);
        // These two entries speak the stone and coin balances through the callbacks below, which
        // also close the layer on a down action.
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, getXiansiNumber, ScreenArea.Screen_PartI, null, transform.Find("XianShi"));
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, getXianbiNumber, ScreenArea.Screen_PartI, null, transform.Find("XianBi"));
    }

    #region 按钮和语音菜单相应函数
    /// <summary>
    /// Only a down action is handled; it runs the close button's click so the bag refresh and
    /// destroy happen exactly as for a tap.
    /// </summary>
    void SkillUpGradeBtnOnClick(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            transform.Find("CloseBtn").GetComponent<Button>().onClick.Invoke();
        }   
    }

    void getXiansiNumber(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                // The balance is read when the speech is built, so the spoken value matches the
                // current Fairyland state even if the labels were not refreshed.
                cb.SoundString = string.Format("You have {0} Immortal Stones", Global.GetInstance.Fairyland.Xianshi);
            }
            else
            {
                cb.SoundString = string.Format("你拥有的仙石{0}", Global.GetInstance.Fairyland.Xianshi);
            }
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            transform.Find("CloseBtn").GetComponent<Button>().onClick.Invoke();
        }
    }

    void getXianbiNumber(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                cb.SoundString = string.Format("You have {0} Immortal Coins", Global.GetInstance.Fairyland.HomeCoin);
            }
            else
            {
                cb.SoundString = string.Format("你拥有的仙币{0}", Global.GetInstance.Fairyland.HomeCoin);
            }
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            transform.Find("CloseBtn").GetComponent<Button>().onClick.Invoke();
        }
    }
    #endregion
}
