/*
 * Builds a three-tier membership panel. Tiers are keyed 1, 2 and 3 and map to the zhenbao,
 * huangjin and baiyin child nodes. Init binds the labels and buttons, fills price, name and
 * description from HuiYuanData, wires the close button, then calls HuiYuanInfoEnc.GetHuiyuanInfo.
 * The per-tier status labels are written only when GetHuiyuanText receives a list. Each activate
 * button opens a confirmation dialog; on confirm it checks the Xianshi balance before calling
 * HuiYuanEnc.GetKaiTong with the tier key. AddComponentTts builds the gesture menu from the same
 * fields, so it relies on Init having run first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 会员界面
/// </summary>
public class HuiYuanLayer : GameBase
{
   
    /// <summary>
    /// Status lines per tier, written only in GetHuiyuanText and read aloud by cbw, cbx and cby.
    /// </summary>
    private Text zhenbaotof;
    private Text huangjintof;
    private Text baiyintof;
    private Text zhenbaotitle;
    private Text huangjintitle;
    private Text baiyintitle;
    /// <summary>
    /// Description labels, read aloud by the gesture callbacks cbz, ccb and ccd.
    /// </summary>
    private Text zhenbaocontent;
    private Text huangjincontent;
    private Text baiyincontent;
    /// <summary>
    /// Price labels showing GetHuiyuanXian for each tier.
    /// </summary>
    private Text zhenbaomoney;
    private Text huangjinmoney;
    private Text baiyinmoney;
    /// <summary>
    /// Activate buttons. The gesture entries cca, ccc and cce press them through onClick.Invoke, so
    /// touch and gesture follow the same path.
    /// </summary>
    private Button zhenbaoBtn;
    private Button huangjinBtn;
    private Button baiyinBtn;
    private Button closeBtn;
    /// <summary>
    /// Every Find path must exist under this object's transform. Otherwise GetComponent is called
    /// on null and Init throws before the later listeners are added.
    /// </summary>
    public override void Init()
    {
        zhenbaotof = transform.Find("Bg/zhenbaoBg/tof").GetComponent<Text>();
        huangjintof = transform.Find("Bg/huangjinBg/tof").GetComponent<Text>();
        baiyintof = transform.Find("Bg/baiyinBg/tof").GetComponent<Text>();

        zhenbaotitle = transform.Find("Bg/zhenbaoBg/title").GetComponent<Text>();
        huangjintitle = transform.Find("Bg/huangjinBg/title").GetComponent<Text>();
        baiyintitle = transform.Find("Bg/baiyinBg/title").GetComponent<Text>();
        
        zhenbaocontent = transform.Find("Bg/zhenbaoBg/content").GetComponent<Text>();
        huangjincontent = transform.Find("Bg/huangjinBg/content").GetComponent<Text>();
        baiyincontent = transform.Find("Bg/baiyinBg/content").GetComponent<Text>();

        zhenbaomoney = transform.Find("Bg/zhenbaoBg/numbg/Text").GetComponent<Text>();
        huangjinmoney= transform.Find("Bg/huangjinBg/numbg/Text").GetComponent<Text>();
        baiyinmoney = transform.Find("Bg/baiyinBg/numbg/Text").GetComponent<Text>();

        zhenbaoBtn = transform.Find("Bg/zhenbaoBg/kaitong").GetComponent<Button>();
        zhenbaoBtn.onClick.AddListener(OnzhenbaoBtnClick);

        huangjinBtn = transform.Find("Bg/huangjinBg/kaitong").GetComponent<Button>();
        huangjinBtn.onClick.AddListener(OnhuangjinBtnClick);

        baiyinBtn = transform.Find("Bg/baiyinBg/kaitong").GetComponent<Button>();
        baiyinBtn.onClick.AddListener(OnbaiyinBtnClick);

        // Tier keys 1, 2 and 3 are used consistently for price, name, description, validity and
        // activation. Changing a tier's key means changing all of these calls together.
        zhenbaomoney.text = HuiYuanData.GetInstance.GetHuiyuanXian(1).ToString();
        huangjinmoney.text = HuiYuanData.GetInstance.GetHuiyuanXian(2).ToString();
        baiyinmoney.text = HuiYuanData.GetInstance.GetHuiyuanXian(3).ToString();

        zhenbaotitle.text = HuiYuanData.GetInstance.GetName(1);
        huangjintitle.text = HuiYuanData.GetInstance.GetName(2);
        baiyintitle.text = HuiYuanData.GetInstance.GetName(3);

        zhenbaocontent.text = HuiYuanData.GetInstance.GetDes(1);
        huangjincontent.text = HuiYuanData.GetInstance.GetDes(2);
        baiyincontent.text = HuiYuanData.GetInstance.GetDes(3);

        // Closing destroys the panel's GameObject rather than deactivating it.
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(()=>{
            Destroy(gameObject);
        });
        // Issued after the static fields are filled. The status labels keep their layout text
        // until GetHuiyuanText is called.
        HuiYuanInfoEnc.GetHuiyuanInfo();
    }
    
    /// <summary>
    /// The cost is read once when the button is clicked and captured by the dialog callback, but
    /// the balance is compared only when the player confirms. Example: a cost of 100 with a balance
    /// of 99 shows the top-up message, while a balance of 100 sends GetKaiTong(1). The Chinese and
    /// English prompts take the same cost and validity arguments.
    /// </summary>
    void OnzhenbaoBtnClick()
    {
        short needMoeny = HuiYuanData.GetInstance.GetHuiyuanXian(1);
        Global.GetInstance.Fairyland.UseItemPasswordSure(string.Format("是否确定开通珍宝会员，本次开通需要{0}仙石，有效期{1}天！", needMoeny, HuiYuanData.GetInstance.GetHuiyuanValidity(1)), (a) =>
        {
            if (Global.GetInstance.Fairyland.Xianshi >= needMoeny)
            {
                HuiYuanEnc.GetKaiTong(1);
            }
            else
            {
                Msg("仙石不足，请先充值！", "Not enough Immortal Stones, please top up!", true);
            }
        },false, string.Format("Are you sure to activate Treasure VIP? It requires {0} Immortal Stones, valid for {1} days!", needMoeny, HuiYuanData.GetInstance.GetHuiyuanValidity(1)));
    }

    /// <summary>
    /// Same flow as the treasure tier, using tier key 2 for cost, validity and activation.
    /// </summary>
    void OnhuangjinBtnClick()
    {
        short needMoeny = HuiYuanData.GetInstance.GetHuiyuanXian(2);
        Global.GetInstance.Fairyland.UseItemPasswordSure(string.Format("是否确定开通黄金会员，本次开通需要{0}仙石，有效期{1}天！", needMoeny, HuiYuanData.GetInstance.GetHuiyuanValidity(2)), (a) =>
        {
            if (Global.GetInstance.Fairyland.Xianshi >= needMoeny)
            {
                HuiYuanEnc.GetKaiTong(2);
            }
            else
            {
                Msg("仙石不足，请先充值！", "Not enough Immortal Stones, please top up!", true);
            }
        },false, string.Format("Are you sure to activate Gold VIP? It requires {0} Immortal Stones, valid for {1} days!", needMoeny, HuiYuanData.GetInstance.GetHuiyuanValidity(2)));
    }

    /// <summary>
    /// Same flow, using tier key 3.
    /// </summary>
    void OnbaiyinBtnClick()
    {
        short needMoeny = HuiYuanData.GetInstance.GetHuiyuanXian(3);
        Global.GetInstance.Fairyland.UseItemPasswordSure(string.Format("是否确定开通白银会员，本次开通需要{0}仙石，有效期{1}天！", needMoeny,HuiYuanData.GetInstance.GetHuiyuanValidity(3)), (a) =>
        {
            if (Global.GetInstance.Fairyland.Xianshi >= needMoeny)
            {
                HuiYuanEnc.GetKaiTong(3);
            }
            else
            {
                Msg("仙石不足，请先充值！", "Not enough Immortal Stones, please top up!", true);
            }
        },false, string.Format("Are you sure to activate Silver VIP? It requires {0} Immortal Stones, valid for {1} days!", needMoeny, HuiYuanData.GetInstance.GetHuiyuanValidity(3)));
    }

    /// <summary>
    /// Expects at least three entries, ordered treasure, gold, silver; fewer entries throw
    /// IndexOutOfRangeException. An entry counts as active only when its type equals its position
    /// plus one, so huiyuanlist[1].type == 0 shows the gold tier as not activated. The expiry text
    /// is HuiyuanDateTime appended after a line break. The language is chosen once per call.
    /// </summary>
    public void GetHuiyuanText(HuiYuan[] huiyuanlist)
    {
        zhenbaoBtn.onPointerEnter.RemoveAllListeners();
        huangjinBtn.onPointerEnter.RemoveAllListeners();

        var isEnglish =PlatformAdaptManage.GetInstance.UseEnglish;
        if (huiyuanlist[0].type == 1)
        {
            zhenbaotof.text = isEnglish? "Treasure VIP valid until:\n" + huiyuanlist[0].HuiyuanDateTime: "珍宝会员有效期到：\n" + huiyuanlist[0].HuiyuanDateTime;
        }
        else
        {
            zhenbaotof.text = isEnglish ? "Treasure VIP not activated" : "未开通珍宝会员";
        }

        if (huiyuanlist[1].type == 2)
        {
            huangjintof.text = isEnglish ? "Gold VIP valid until:\n" + huiyuanlist[1].HuiyuanDateTime : "黄金会员有效期到：\n" + huiyuanlist[1].HuiyuanDateTime;
        }
        else
        {
            huangjintof.text = isEnglish ? "Gold VIP not activated" : "未开通黄金会员";
        }
        if (huiyuanlist[2].type == 3)
        {
            baiyintof.text = isEnglish ? "Silver VIP valid until:\n" + huiyuanlist[2].HuiyuanDateTime : "白银会员有效期到：\n" + huiyuanlist[2].HuiyuanDateTime;
        }
        else
        {
            baiyintof.text = isEnglish ? "Silver VIP not activated" : "未开通白银会员";
        }
    }

    #region 手势操作
    //手势操作表述
    public override void AddComponentTts()
    {
        // Uses the title labels' current text, so Init must have filled them from HuiYuanData
        // first. Each call returns an index that the child entries below attach to. The entry
        // itself speaks the tier's status line through cbw, cbx or cby.
        int triedInfoindex0 = CreateMainMenuElement(zhenbaotitle.text, "Treasure VIP", GesturesActionType.AT_CALLBACKTEXT, cbw, ScreenArea.Screen_PartI, null, transform.Find("Bg/zhenbaoBg"));
        int triedInfoindex1 = CreateMainMenuElement(huangjintitle.text, "Gold VIP", GesturesActionType.AT_CALLBACKTEXT, cbx, ScreenArea.Screen_PartI, null, transform.Find("Bg/huangjinBg"));
        int triedInfoindex2 = CreateMainMenuElement(baiyintitle.text, "Silver VIP", GesturesActionType.AT_CALLBACKTEXT, cby, ScreenArea.Screen_PartI, null, transform.Find("Bg/baiyinBg"));
        //权益
        CreateMenuElement(triedInfoindex0, "", "", GesturesActionType.AT_CALLBACKTEXT, cbz, ScreenArea.Screen_PartI, null, zhenbaocontent);
        // This price entry builds its speech from HuiYuanData on each sound-text request instead
        // of reading the label. It combines validity days and cost, and checks the language every
        // time, so a language switch takes effect on the next read.
        CreateMenuElement(triedInfoindex0, "", "", GesturesActionType.AT_SOUNDTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = String.Format("Treasure VIP {0} days cost {1} Immortal Stones", HuiYuanData.GetInstance.GetHuiyuanValidity(1), HuiYuanData.GetInstance.GetHuiyuanXian(1));
                }
                else
                    cb.SoundString = String.Format("珍宝会员{0}天需要花费{1}仙石", HuiYuanData.GetInstance.GetHuiyuanValidity(1), HuiYuanData.GetInstance.GetHuiyuanXian(1));
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/zhenbaoBg/numbg/Text").GetComponent<Text>());
        // Goes through cca, which presses zhenbaoBtn and so opens the same confirmation dialog as
        // a tap.
        CreateMenuElement(triedInfoindex0, "开通", "Activate", GesturesActionType.AT_CALLBACKTEXT, cca, ScreenArea.Screen_PartI, null, zhenbaoBtn);

        //权益
        CreateMenuElement(triedInfoindex1, "", "", GesturesActionType.AT_CALLBACKTEXT, ccb, ScreenArea.Screen_PartI, null, huangjincontent);
        CreateMenuElement(triedInfoindex1, "", "", GesturesActionType.AT_SOUNDTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = String.Format("Gold VIP {0} days cost {1} Immortal Stones", HuiYuanData.GetInstance.GetHuiyuanValidity(2), HuiYuanData.GetInstance.GetHuiyuanXian(2));
                }
                else
                    cb.SoundString = String.Format("黄金会员{0}天需要花费{1}仙石", HuiYuanData.GetInstance.GetHuiyuanValidity(2), HuiYuanData.GetInstance.GetHuiyuanXian(2));
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/huangjinBg/numbg/Text").GetComponent<Text>());
        CreateMenuElement(triedInfoindex1, "开通", "Activate", GesturesActionType.AT_CALLBACKTEXT, ccc, ScreenArea.Screen_PartI, null, huangjinBtn);

        //权益
        CreateMenuElement(triedInfoindex2, "", "", GesturesActionType.AT_CALLBACKTEXT, ccd, ScreenArea.Screen_PartI, null, baiyincontent);
        CreateMenuElement(triedInfoindex2, "", "", GesturesActionType.AT_SOUNDTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = String.Format("Silver VIP {0} days cost {1} Immortal Stones", HuiYuanData.GetInstance.GetHuiyuanValidity(3), HuiYuanData.GetInstance.GetHuiyuanXian(3));
                }
                else
                    cb.SoundString = String.Format("白银会员{0}天需要花费{1}仙石", HuiYuanData.GetInstance.GetHuiyuanValidity(3), HuiYuanData.GetInstance.GetHuiyuanXian(3));
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/baiyinBg/numbg/Text").GetComponent<Text>());
        CreateMenuElement(triedInfoindex2, "开通", "Activate", GesturesActionType.AT_CALLBACKTEXT, cce, ScreenArea.Screen_PartI, null, baiyinBtn);


        JumpToLayer(0, -1, ScreenArea.Screen_PartI, true);
    }
    /// <summary>
    /// The sound-text callbacks (cbw, cbx, cby, cbz, ccb, ccd) only fill SoundString and ignore
    /// other update types. Each reads its label's text at the moment of the request, so status
    /// changes made by GetHuiyuanText are picked up.
    /// </summary>
    private void cbw(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = zhenbaotof.text;
        }
    }
    private void cbx(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = huangjintof.text;
        }
    }
    private void cby(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = baiyintof.text;
        }
    }
    private void cbz(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = zhenbaocontent.text;
        }
    }
    /// <summary>
    /// The function callbacks (cca, ccc, cce) react only to Update_cb_function and ignore
    /// sound-text requests.
    /// </summary>
    private void cca(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            zhenbaoBtn.onClick.Invoke();
        }
    }
    private void ccb(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = huangjincontent.text;
        }
    }
    private void ccc(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            huangjinBtn.onClick.Invoke();
        }
    }
    private void ccd(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = baiyincontent.text;
        }
    }
    private void cce(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            baiyinBtn.onClick.Invoke();
        }
    }
    #endregion
}
