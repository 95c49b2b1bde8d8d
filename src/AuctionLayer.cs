/*
 * Shows a list of auction items, lets the player pick one, choose a markup multiple and send a
 * bid, and mirrors the whole panel as spoken gesture menus. Init wires the controls and requests
 * the item list. UpdatePanle fills infoList and refreshes the warp list, and a click on a row sets
 * nowIndex and calls OnClickInfoItem. nowIndex and addMult are shared by the buttons, the price
 * display and the speech menus. Every price comes from GetPrice: base price plus a multiple times
 * a 5 percent step of at least 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AuctionLayer : GameBase
{
    private Image ViewImage;
    private UIWarpContent content;
    private Text Txt_BaseAddPrice, Txt_AddMult, Txt_FinalPrice;
    private Text Txt_Money;
    private Toggle toggle_Auto;
    /// <summary>
    /// Index into infoList of the selected item. It stays -1 until a list row or speech-menu item
    /// is picked, and the markup buttons and Bid do nothing while it is -1.
    /// </summary>
    private int nowIndex = -1;
    /// <summary>
    /// Item data behind both the warp list and the speech list; it is replaced only when
    /// UpdatePanle gets a non-null array.
    /// </summary>
    public List<AuctionInfo> infoList = new List<AuctionInfo>();
    /// <summary>
    /// Markup multiple added on top of the item's NowMult when pricing and bidding. The buttons
    /// keep it within 0 to 5, while the typed field sets it to any parsed int.
    /// </summary>
    private int addMult;
    
    public override void Init()
    {
        // Must run first: it assigns content, Txt_Money and the other fields that UpdatePanle and
        // the price methods use.
        ButtonAddListener();
        AuctionEnc.GetAuctionInfo();
    }


    /// <summary>
    /// Passing null keeps the current infoList and only redraws it, as OnBid does after a bid; a
    /// non-null array replaces the list. The warp content is cleared and rebuilt with the new
    /// count, the Xianshi balance is shown, and speech focus returns to the top menu.
    /// </summary>
    public void UpdatePanle(AuctionInfo[] infolist = null)
    {
        if (infolist != null)
        {
            infoList.Clear();
            infoList.AddRange(infolist);
        }
        content.ClearAll();
        content.Init(infoList.Count);
        Txt_Money.text = Global.GetInstance.Fairyland.Xianshi.ToString();
        JumpToLayer(0, -1, ScreenArea.Screen_PartI);
    }

    /// <summary>
    /// 添加监听
    /// </summary>
    private void ButtonAddListener()
    {
        transform.Find("Auction/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
        transform.Find("Auction/Console/BidBtn").GetComponent<Button>().onClick.AddListener(Bid);
        transform.Find("Auction/Console/Add/bg/Sub").GetComponent<Button>().onClick.AddListener(SubMult);
        transform.Find("Auction/Console/Add/bg/Plus").GetComponent<Button>().onClick.AddListener(PlusMult);
        // The typed field is visible only in auto mode; each change is parsed and applied as the
        // new multiple.
        transform.Find("Auction/Console/Add/Auto").GetComponent<InputField>().onValueChanged.AddListener(OnAutoMultChange);

        toggle_Auto = transform.Find("Auction/Console/Toggle1").GetComponent<Toggle>();
        toggle_Auto.onValueChanged.AddListener(OnAutoToggleChange);

        content = transform.Find("Auction/Content/Viewport").GetComponent<UIWarpContent>();
        // The warp content calls InitAuctionInfoList for each visible row, passing that row's
        // index into infoList.
        content.onInitializeItem = InitAuctionInfoList;

        ViewImage = transform.Find("Auction/Show/View").GetComponent<Image>();
        Txt_BaseAddPrice = transform.Find("Auction/Console/Base/bg/Text").GetComponent<Text>();
        Txt_AddMult = transform.Find("Auction/Console/Add/bg/Text").GetComponent<Text>();
        Txt_FinalPrice = transform.Find("Auction/Console/Final/bg/Text").GetComponent<Text>();
        Txt_Money = transform.Find("Auction/Console/Money/bg/Text").GetComponent<Text>();

        // Starts in manual mode: shows the +/- controls, hides the typed field and sets the
        // multiple to 0. nowIndex is still -1 here, so only the multiple text changes.
        OnAutoToggleChange(false);
    }

    /// <summary>
    /// Switching between typed and button markup always resets the multiple to 0, so a value from
    /// one mode never carries into the other.
    /// </summary>
    private void OnAutoToggleChange(bool bl)
    {
        transform.Find("Auction/Console/Add/Auto").gameObject.SetActive(bl);
        transform.Find("Auction/Console/Add/bg").gameObject.SetActive(!bl);

        SetAddMult(0);
    }

    /// <summary>
    /// Applies a bid result: updates every infoList entry with a matching uuid, then takes money as
    /// the new Xianshi balance. The deducted amount is the old balance minus money; for example,
    /// 500 before and 270 after gives 230. That amount is reported in the system chat before the
    /// list is redrawn.
    /// </summary>
    public void OnBid(string uuid, ushort nowMult, int money, bool isBiding, uint MaxPrice)
    {
        for (int i = 0; i < infoList.Count; i++)
        {
            if (infoList[i].uuid == uuid)
            {
                infoList[i].NowMult = nowMult;
                infoList[i].isBiding = isBiding;
                infoList[i].MaxPrice = MaxPrice;
            }
        }

        // Computed before the overwrite below, since it needs the old balance.
        int value = Global.GetInstance.Fairyland.Xianshi - money;
        Global.GetInstance.Fairyland.Xianshi = money;

        var str = $"拍卖成功,扣除{value}仙石";
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            str = $"Auction successful, deducted {value} Immortal Stones";
        }
        AddSystemChat(str);
        // Passing null keeps the updated entries and redraws the rows and the balance.
        UpdatePanle(null);

        Msg("出价成功", "Bid successful", true);
    }

    /// <summary>
    /// 初始化拍卖物品的列表
    /// </summary>
    private void InitAuctionInfoList(GameObject go, int dataIndex)
    {
        // Fills one reused row from the entry at dataIndex.
        Text txt_name = go.transform.Find("Name").GetComponent<Text>();
        Text txt_Time = go.transform.Find("Time").GetComponent<Text>();
        Text txt_Msg = go.transform.Find("Msg").GetComponent<Text>();

        AuctionInfo info = infoList[dataIndex];
        if (info == null)
        {
            return;
        }
        txt_name.text = GetName(info);
        txt_Time.text = info.Time;
        // While the player is bidding with a nonzero ceiling, the row shows the current price and
        // MaxPrice; otherwise it shows the price alone. For example, base 200 and NowMult 3 with
        // MaxPrice 500 reads 230/500.
        if (info.isBiding && info.MaxPrice != 0)
        {
            txt_Msg.text = GetPrice(info.BasePrice, info.NowMult) + "/" + info.MaxPrice;
        }
        else
        {
            txt_Msg.text = GetPrice(info.BasePrice, info.NowMult).ToString();
        }

        // Warp items are reused, so the listener of an earlier fill is removed first.
        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        // dataIndex is captured on each fill, so a click selects the item the row currently shows.
        go.GetComponent<EXUI>().onClick.AddListener(() =>
        {
            nowIndex = dataIndex;
            OnClickInfoItem();
        });
    }

    private void OnAutoMultChange(string arg0)
    {
        // Non-numeric text is ignored and leaves the multiple as it was. Any int, including a
        // negative one, is applied, and Bid later rejects negatives.
        if (int.TryParse(arg0, out int mult))
        {
            SetAddMult(mult);
            PlayTextSound("加价倍数" + addMult + ",当前出价" + Txt_FinalPrice.text + "仙石", "Markup multiple " + addMult  + ", current bid " + Txt_FinalPrice.text + " Immortal Stones");
        }
    }

    //点击拍卖品
    private void OnClickInfoItem()
    {
        // Reads the item at nowIndex, so callers set nowIndex first.
        AuctionInfo info = infoList[nowIndex];
        // The icon loads through a callback, so ViewImage changes only when it fires, which may be
        // after the texts below are set.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(info.Itemid).ToString(),
            (obj) =>
            {
                ViewImage.sprite = (Sprite)obj;
            });

        transform.Find("Auction/Show/Dec/Text").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(info.Itemid);
        Txt_BaseAddPrice.text = GetAdd(info.BasePrice).ToString();
        // Resets the multiple for the new item and recomputes the final price from its NowMult.
        SetAddMult(0);
    }

    //加倍加价
    private void PlusMult()
    {
        if (nowIndex == -1)
        {
            return;
        }
        // Caps button markup at 5; at the cap, the spoken text reports the limit instead of
        // changing the value.
        if (addMult >= 5)
        {
            PlayTextSound("当前已经是最大加价", "Already at maximum markup");
            return;
        }
        addMult++;
        SetAddMult(addMult);
        PlayTextSound("加价倍数加一,当前出价" + Txt_FinalPrice.text + "仙石", "Markup multiple increased by one, current bid " + Txt_FinalPrice.text + " Immortal Stones");
    }

    //减少加价
    private void SubMult()
    {
        if (nowIndex == -1)
        {
            return;
        }
        // A floor of 0 keeps button bids at or above the item's current price.
        if (addMult <= 0)
        {
            PlayTextSound("当前已经是最小加价", "Already at minimum markup");
            return;
        }
        addMult--;
        SetAddMult(addMult);
        PlayTextSound("加价倍数减一,当前出价" + Txt_FinalPrice.text + "仙石", "Markup multiple decreased by one, current bid " + Txt_FinalPrice.text + " Immortal Stones");
    }

    //设置加价倍数，更新加价显示
    private void SetAddMult(int mult)
    {
        addMult = mult;
        Txt_AddMult.text = addMult.ToString();
        // With nothing selected, only the multiple text updates and the final price keeps its old
        // text.
        if (nowIndex == -1)
        {
            return;
        }

        // Guards against a nowIndex left over from a longer list after UpdatePanle replaced
        // infoList.
        if (infoList.Count == 0 || nowIndex >= infoList.Count)
        {
            return;
        }
        AuctionInfo info = infoList[nowIndex];
        // Prices the sum of the item's multiple and the markup. For example, base 200, NowMult 3
        // and markup 2 give a step of 10, so 200 + 5 × 10 = 250.
        Txt_FinalPrice.text = GetPrice(info.BasePrice, (ushort)(info.NowMult + addMult)).ToString();
    }

    //出价
    private void Bid()
    {
        if (infoList==null||infoList.Count == 0)
        {
            return;
        }
        if (nowIndex == -1 || nowIndex >= infoList.Count)
        {
            return;
        }

        AuctionInfo info = infoList[nowIndex];
        // Negative multiples can only come from the typed field.
        if (addMult < 0)
        {
            Msg("加价倍数不能为负", "Markup multiple cannot be negative", true);
            return;
        }

        // The bid is sent only from the confirmation callback, and the entered password is not
        // passed on. info is fixed when Bid is pressed, but addMult and the toggle are read when
        // the callback runs.
        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (inputPassword) =>
        {
            // Auto mode sends through AutoBid and manual mode through Bid, both with the combined
            // multiple.
            if (toggle_Auto.isOn)
            {
                AuctionEnc.AutoBid(info.uuid, (ushort)(addMult + info.NowMult));
            }
            else
            {
                AuctionEnc.Bid(info.uuid, (ushort)(addMult + info.NowMult));
            }
        }, false);
    }

    //数据部分
    private string GetName(AuctionInfo info)
    {
        // Marks items the player is bidding on, in the active language.
        string add = info.isBiding ? ",你正在竞拍该商品" : "";
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            add = info.isBiding ? ", you are bidding on this item" : "";
        }
        return HomeItemData.GetInstance.GetItemName(info.Itemid) + add;
    }

    /// <summary>
    /// Price for a multiple is the base plus the multiple times the step from GetAdd; for example,
    /// base 200 and multiple 3 give 200 + 3 × 10 = 230.
    /// </summary>
    private uint GetPrice(uint basePrice, ushort nowMult)
    {
        uint add = GetAdd(basePrice);
        return basePrice + nowMult * add;
    }

    private uint GetAdd(uint basePrice)
    {
        // The step is 5 percent of the base, truncated, when that exceeds 1; otherwise it is 1.
        // Base 200 gives 10, base 30 gives 1.5 truncated to 1, and base 20 gives exactly 1 and
        // takes the fallback.
        if (basePrice * 0.05 > 1)
        {
            return (uint)(basePrice * 0.05);
        }
        return 1;
    }

    /// <summary>
    /// TTS专用
    /// </summary>
    public override void AddComponentTts()
    {
        // These menu ids are filled in as the tree is built. menuIdAutoAdd and menuIdAdd are
        // assigned after the lambda that jumps to them, which works because that lambda runs only
        // on later gestures and reads the captured locals then.
        int part1DetailMenuId = 0;
        int part2DetailMenuId = 0;
        int menuIdAutoAdd = 0;
        int menuIdAdd = 0;
        //第一层菜单
        part1DetailMenuId = CreateMainDynamicElement("拍卖", "Auction", DynamicList, infoList, ScreenArea.Screen_PartI,
        GesturesActionType.AT_CALLBACKTEXT, null, null, content);
        //第二层的菜单
        part2DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        // The detail elements read infoList[nowIndex] and the panel texts when they speak, so they
        // always reflect the last selection.
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = HomeItemData.GetInstance.GetItemName(infoList[nowIndex].Itemid) + ":" + transform.Find("Auction/Show/Dec/Text").GetComponent<Text>().text;
                }
                else
                {
                    cb.SoundString = HomeItemData.GetInstance.GetItemName(infoList[nowIndex].Itemid) + ":" + transform.Find("Auction/Show/Dec/Text").GetComponent<Text>().text;
                }
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Auction/Console/Base/bg/Text").GetComponent<Text>());

        CreateMenuElement(part2DetailMenuId, "自动加价", "Auto Markup", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, toggle_Auto);
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Base markup: " + transform.Find("Auction/Console/Base/bg/Text").GetComponent<Text>().text + " Immortal Stones";
                }
                else
                {
                    cb.SoundString = "基本加价:" + transform.Find("Auction/Console/Base/bg/Text").GetComponent<Text>().text + "仙石";
                }
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Auction/Console/Base/bg/Text").GetComponent<Text>());

        // Speaks the multiple. Activating it opens the typed-input submenu in auto mode or the +/-
        // submenu otherwise.
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Markup multiple: " + transform.Find("Auction/Console/Add/bg/Text").GetComponent<Text>().text + ", click to adjust";
                }
                else
                {
                    cb.SoundString = "加价倍数:" + transform.Find("Auction/Console/Add/bg/Text").GetComponent<Text>().text + ",点击调整";
                }
                return;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                if (toggle_Auto.isOn)
                {
                    JumpToLayer(menuIdAutoAdd, -1, ScreenArea.Screen_PartI);
                }
                else
                {
                    JumpToLayer(menuIdAdd, -1, ScreenArea.Screen_PartI);
                }
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Auction/Console/Add/bg/Text").GetComponent<Text>());
        
        // A submenu reached only through the multiple element's jump; it holds just the typed
        // field.
        menuIdAutoAdd = CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        CreateMenuElement(menuIdAutoAdd, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Modify auto-markup multiple";
                }
                else
                {
                    cb.SoundString = "修改自动加价倍数";
                }
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Auction/Console/Add/Auto").GetComponent<InputField>());

        // A manual-mode submenu whose decrease and increase elements call the same methods as the
        // buttons, so they keep the 0 to 5 range.
        menuIdAdd = CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        CreateMenuElement(menuIdAdd, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Decrease markup multiple";
                }
                else
                {
                    cb.SoundString = "减少加价倍数";
                }
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                SubMult();
            }

        }, ScreenArea.Screen_PartI, null, transform.Find("Auction/Console/Add/bg/Sub").GetComponent<Button>());
        CreateMenuElement(menuIdAdd, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Increase markup multiple";
                }
                else
                {
                    cb.SoundString = "增加加价倍数";
                }
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                PlusMult();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Auction/Console/Add/bg/Plus").GetComponent<Button>());

        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Final bid: " + Txt_FinalPrice.text + " Immortal Stones";
                }
                else
                {
                    cb.SoundString = "最终出价:" + Txt_FinalPrice.text + "仙石";
                }
            }
            
        }, ScreenArea.Screen_PartI, null, Txt_FinalPrice);
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Current Immortal Stones: " + transform.Find("Auction/Console/Money/bg/Text").GetComponent<Text>().text;
                }
                else
                {
                    cb.SoundString = "当前仙石:" + transform.Find("Auction/Console/Money/bg/Text").GetComponent<Text>().text;
                }
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Auction/Console/Money/bg/Text").GetComponent<Text>());
        // Activating it bids just as the on-screen button does. A down gesture returns to the item
        // list at the item last spoken there.
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Bid";
                }
                else
                {
                    cb.SoundString = "出价";
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                Bid();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1DetailMenuId, GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Auction/Console/BidBtn").GetComponent<Button>());

      
        // Feeds the item list menu. Sound text speaks the name, current price and start time for
        // each index. Activation selects that item, fills the detail panel and jumps into the
        // detail menu.
        void DynamicList(DGCallbackParams param)
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                var info = infoList[param.Index];
                // Time must be text that Convert.ToDateTime can parse, or speaking the item
                // throws.
                string time = Convert.ToDateTime(info.Time).ToString("MM月dd日HH点mm分");
                var str = GetName(info) + "," + "当前价格" + GetPrice(info.BasePrice, info.NowMult) + "仙石"+",开始拍卖时间:"+time;
                string strEnglish = GetName(info) + ", " + "current price " + GetPrice(info.BasePrice, info.NowMult) + " Immortal Stones" + ", start time: " + Convert.ToDateTime(info.Time).ToString("MM-dd HH:mm");
                if (info.isBiding && info.MaxPrice != 0)
                {
                    str += "您设置的最高自动竞价为" + info.MaxPrice;
                    strEnglish += "Your max auto-bid is " + info.MaxPrice;
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(str, strEnglish);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                nowIndex = param.Index;
                OnClickInfoItem();
                JumpToLayer(part2DetailMenuId, -1, ScreenArea.Screen_PartI);

            }
        }
    }
}
