/*
 * Shows a red packet dialog filled from a server result and registers each visible text, in
 * Chinese and English, as a sound-text element of Screen_PartI. If shares remain and the player
 * has none yet, only the open button is shown, and clicking it sends the stored packet id through
 * HongBaoEnc.GetHongBaoMoney. Otherwise it shows the totals, the player's own share and one line
 * per grabber. SetHongbaoInfo must run before that click, because it is what sets the id. When the
 * result reports an open action, it also shows a message, plays a sound and adds the amount to the
 * local balance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HongBaoLayer : GameBase
{
    /// <summary>
    /// Set only by SetHongbaoInfo and read when the open button is clicked.
    /// </summary>
    string hongbaoId;
    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() => { Destroy(gameObject); });
        transform.Find("Bg/OpenBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            HongBaoEnc.GetHongBaoMoney(hongbaoId, 1);
        });
    }


    public void SetHongbaoInfo(ActionResult actionResult)
    {
        // Clears this area's elements from earlier calls so a refresh does not leave stale or
        // duplicate entries.
        DelAllElement(ScreenArea.Screen_PartI);
        hongbaoId =(string)actionResult["hongBaoID"];
        UInt16 getNum = (UInt16)actionResult["getNum"];
        UInt16 totalNum = (UInt16)actionResult["totalNum"];
        UInt32 meGetMoney= (UInt32)actionResult["meGetMoney"];
        // The value 1 selects the 灵石 labels; any other value selects the coin labels.
        bool isLingshiHongBao = (byte)actionResult["moneyType"] == 1;//0：灵币  1：灵石
        string money1 = isLingshiHongBao ? "灵石" : "仙币";
        string money2 = isLingshiHongBao ? "Spirit Stone" : "Immortal Coin";
        // The packet is openable only when shares remain and this player has none: getNum 3 and
        // totalNum 5 with meGetMoney 0 shows the button, while getNum 5 or any meGetMoney above
        // zero shows the details.
        if (getNum<totalNum && meGetMoney == 0)
        {
            transform.Find("Bg/OpenBtn").gameObject.SetActive(true);
            transform.Find("Bg/Detail").gameObject.SetActive(false);
            CreateMainMenuElement("拆红包","Open Red Packet", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/OpenBtn").GetComponent<Button>());
            JumpToLayer(0, 0, ScreenArea.Screen_PartI);
        }
        else
        {
            transform.Find("Bg/OpenBtn").gameObject.SetActive(false);
            transform.Find("Bg/Detail").gameObject.SetActive(true);
            uint money = (uint)actionResult["money"];
            // The UInt16 operands are promoted to int for the subtraction, so totalNum 5 and
            // getNum 3 show 2 remaining.
            string text = string.Format("{0}{1}红包，共{2}份，已拆开{3}份，剩余{4}份", money, money1, totalNum, getNum, totalNum - getNum);
            string text1 = string.Format("{0} {1} Red Packet, Total {2}, Opened {3}, Remaining {4}", money , money2, totalNum, getNum, totalNum - getNum);
            transform.Find("Bg/Detail/Tips1").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? text1 : text;
            CreateMainMenuElement(text , text1, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/Detail/Tips1"));

            if (meGetMoney > 0)
            {
                string meGetText = "你拆到的金额：" + meGetMoney.ToString() + GetTypeStr((byte)actionResult["meType"]);
                string meGetText1= "Amount you got: " + meGetMoney.ToString() +GetTypeStrEn((byte)actionResult["meType"]);
                transform.Find("Bg/Detail/Tips2").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? meGetText1 : meGetText;
                CreateMainMenuElement(meGetText, meGetText1, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/Detail/Tips2"));
            }

            Transform content = transform.Find("Bg/Detail/UserList/Viewport/Content");
            // Child 0 is kept and every later child, from a previous fill, is destroyed; Unity's
            // Destroy takes effect at frame end.
            for (int i = 1; i < content.childCount; i++)
            {
                Destroy(content.GetChild(i).gameObject);
            }
            GameObject obj = transform.Find("Bg/Detail/UserList/Viewport/Content/Text").gameObject;
            ActionResult[]  allUser = (ActionResult[])actionResult["Children_1"];
            for (int i = 0; i < allUser.Length; i++)
            {
                string name = (string)allUser[i]["name"];
                uint grabMoney = (uint)allUser[i]["money"];
                byte type = (byte)allUser[i]["type"];
                string text2 = name + "拆到了" + grabMoney.ToString()+ money1 + GetTypeStr(type);
                string text3 = name +" got "+ grabMoney.ToString() + " "+ money2 + GetTypeStrEn(type);
                // Each entry is a copy of the "Text" object, added under its parent and then
                // activated.
                GameObject item = GameObject.Instantiate(obj, obj.transform.parent);
                item.gameObject.SetActive(true);
                item.GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish? text3 : text2;
                CreateMainMenuElement(text2,  text3, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, item.gameObject.transform);
            }

        }
        // Action 1 means this result answers an open attempt; meGetMoney 0 then means every share
        // was already taken.
        if ((byte)actionResult["action"] == 1)//拆红包
        {
            if (meGetMoney > 0)
            {
                GameBase.Msg("恭喜你抢到了" + meGetMoney.ToString() + money1, "Congratulations, you grabbed "+ meGetMoney.ToString() + " " + money2);
                AudioManager.PlayAudio("Sound/Game/EnvelopeSucess");
                if ((byte)actionResult["moneyType"] == 1)
                {
                    // Only the local copy of the balance is changed, with the unsigned amount cast
                    // to int.
                    Global.GetInstance.Fairyland.Lingshi += (int)meGetMoney;
                }
                else
                {
                    Global.GetInstance.Fairyland.HomeCoin += (int)meGetMoney;
                }
            }
            else
            {
                GameBase.Msg("很遗憾，红包被抢光了", "Sorry, all Red Packets have been grabbed");
                AudioManager.PlayAudio("Sound/Game/EnvelopeFailure");
            }
        }
    }
    /// <summary>
    /// Each set bit appends one label, so type 3 gives the fastest and best-luck labels in bit
    /// order. Type 0 returns null, which adds nothing when concatenated.
    /// </summary>
    string GetTypeStr(byte type)
    {
        string str = null;
        if ((type & 1) != 0)
        {
            str += "，速度最快";
        }
        if ((type & 2) != 0)
        {
            str += "，手气最佳";
        }
        if ((type & 4) != 0)
        {
            str += "，手气最差";
        }
        return str;
    }

    /// <summary>
    /// English counterpart of GetTypeStr, using the same bit meanings and order.
    /// </summary>
    string GetTypeStrEn(byte type)
    {
        string str = null;
        if ((type & 1) != 0)
        {
            str += ", Fastest";
        }
        if ((type & 2) != 0)
        {
            str += ", Best Luck";
        }
        if ((type & 4) != 0)
        {
            str += ", Worst Luck";
        }
        return str;
    }
}
