/*
 * Shows the player's real-name status, lets them enter or remove a name and ID number, and posts
 * the change to the server. Init wires the buttons and ends with Refresh, which reads
 * Global.RealnameType (0 unverified, 1 under 18, anything else verified) to set the tip text, the
 * change-button label and which buttons can be used. Submitting and removing both run the Submit
 * coroutine. On success the server reply goes through CheckRealnameType, the result is stored back
 * in Global, and Refresh redraws the layer. The input panel at Bg/Input is opened by changeBtn and
 * closed by closeChangeBtn, and gesture navigation switches to or from the menu id that
 * AddComponentTts keeps in changeMenuId.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class RealnameLayer : GameBase
{
    /// <summary>
    /// Status sentence written by Refresh; the first gesture element reads it aloud.
    /// </summary>
    [SerializeField]
    Text tips;

    [SerializeField]
    Button changeBtn;
    [SerializeField]
    Button removeBtn;
    [SerializeField]
    Button quitBtn;
    [SerializeField]
    Button closeBtn;

    [SerializeField]
    Button closeChangeBtn;
    [SerializeField]
    Button submitBtn;
    [SerializeField]
    InputField nameInput;
    [SerializeField]
    InputField idnoInput;

    /// <summary>
    /// Id returned when the change entry is registered; the input-panel elements are attached under
    /// it, and changeBtn jumps gesture navigation to it.
    /// </summary>
    int changeMenuId;

    /// <summary>
    /// Returns 0 when idno is empty or fails the 18-character pattern, 1 when the birth date in
    /// characters 6–13 is less than 18 years before datetime, and 2 otherwise. The check compares
    /// year, then month, then day, so the 18th birthday itself counts as adult. For example, if
    /// birth year + 18 equals the current year, the months are equal and the birth day is 20
    /// against current day 19, the result is 1; with current day 20 it is 2.
    /// </summary>
    public static byte CheckRealnameType(string idno, string datetime)
    {
        byte t = 2;
        if (string.IsNullOrEmpty(idno) || !Regex.IsMatch(idno, @"^[1-9]\d{5}(19|20|(3\d))\d{2}((0[1-9])|(1[0-2]))(([0-2][1-9])|10|20|30|31)\d{3}[0-9Xx]$"))
        {
            t = 0;//错误
        }
        else
        {
            // Parsed only after idno passes the pattern; DateTime.Parse throws if the text is not
            // a date.
            DateTime datetimedata = DateTime.Parse(datetime);
            // Offsets 6–9, 10–11 and 12–13 hold year, month and day; the pattern guarantees digits
            // there, so these parses succeed.
            ushort year = ushort.Parse(idno.Substring(6, 4));
            ushort month = ushort.Parse(idno.Substring(10, 2));
            ushort day = ushort.Parse(idno.Substring(12, 2));
            if (year + 18 > datetimedata.Year)
            {
                t = 1;//未满18岁
            }
            else if(year + 18 == datetimedata.Year)
            {
                if (month > datetimedata.Month)
                {
                    t = 1;//未满18岁
                }
                else if (month == datetimedata.Month && day > datetimedata.Day)
                {
                    t = 1;//未满18岁
                }
            }
        }
        return t;
    }

    public override void Init()
    {
        // Only reachable when Refresh has enabled closeBtn, that is, for a verified player.
        closeBtn.onClick.AddListener(() => { 
            Destroy(gameObject);
        });

        // Hides the input panel and moves gesture navigation off the change menu, the reverse of
        // changeBtn below.
        closeChangeBtn.onClick.AddListener(() => {
            transform.Find("Bg/Input").gameObject.SetActive(false);
            JumpToLayer(0, -1, ScreenArea.Screen_PartI, true);
        });
        // Shows the panel and points gesture navigation at the elements registered under
        // changeMenuId.
        changeBtn.onClick.AddListener(() => {
            transform.Find("Bg/Input").gameObject.SetActive(true);
            JumpToLayer(changeMenuId, 0, ScreenArea.Screen_PartI, true);
        });

        quitBtn.onClick.AddListener(GameEnvironment.GetInstance.QuitGame);

        //提交实名验证
        submitBtn.onClick.AddListener(() => {
            // The name must be 2 to 15 characters long.
            if (nameInput.text.Length < 2 || nameInput.text.Length > 15)
            {
                GameBase.Msg("姓名错误", "Name Error", true);
                return;
            }

            // Same pattern as CheckRealnameType, so anything sent here will not score 0 there.
            if (!Regex.IsMatch(idnoInput.text, "^[1-9]\\d{5}(19|20|(3\\d))\\d{2}((0[1-9])|(1[0-2]))(([0-2][1-9])|10|20|30|31)\\d{3}[0-9Xx]$"))
            {
                GameBase.Msg("身份证号错误", "ID Number Error", true);
                return;
            }

            // The pattern accepts day 31 for any month, so this rejects days that do not exist in
            // that month, such as day 31 in month 04.
            if (int.Parse(idnoInput.text.Substring(12, 2)) > DateTime.DaysInMonth(int.Parse(idnoInput.text.Substring(6, 4)), int.Parse(idnoInput.text.Substring(10, 2))))
            {
                GameBase.Msg("身份证号错误", "ID Number Error", true);
                return;
            }

            // Indexed by the weighted digit sum mod 11 to give the expected final character.
            const string v = "10X98765432";//校验码

            // The pattern guarantees the first 17 characters are digits, so each parse succeeds;
            // each digit is multiplied by its position weight.
            int sum = int.Parse(idnoInput.text[0].ToString()) * 7
                + int.Parse(idnoInput.text[1].ToString()) * 9
                + int.Parse(idnoInput.text[2].ToString()) * 10
                + int.Parse(idnoInput.text[3].ToString()) * 5
                + int.Parse(idnoInput.text[4].ToString()) * 8
                + int.Parse(idnoInput.text[5].ToString()) * 4
                + int.Parse(idnoInput.text[6].ToString()) * 2
                + int.Parse(idnoInput.text[7].ToString())
                + int.Parse(idnoInput.text[8].ToString()) * 6
                + int.Parse(idnoInput.text[9].ToString()) * 3
                + int.Parse(idnoInput.text[10].ToString()) * 7
                + int.Parse(idnoInput.text[11].ToString()) * 9
                + int.Parse(idnoInput.text[12].ToString()) * 10
                + int.Parse(idnoInput.text[13].ToString()) * 5
                + int.Parse(idnoInput.text[14].ToString()) * 8
                + int.Parse(idnoInput.text[15].ToString()) * 4
                + int.Parse(idnoInput.text[16].ToString()) * 2;
            // Example: a sum of 23 gives 23 % 11 = 1, so the last character must equal v[1].
            // ToUpper lets a lowercase x match 'X'.
            int number = sum % 11;
            if (idnoInput.text.ToUpper()[17] != v[number])
            {
                GameBase.Msg("身份证号错误", "ID Number Error", true);
                return;
            }

            // Passing submitBtn lets Submit disable it while the request is pending.
            StartCoroutine(Submit(nameInput.text, idnoInput.text, submitBtn));
        });

        //解除实名验证
        removeBtn.onClick.AddListener(() => {
            // Removal sends "-" as both name and ID, but only after the player confirms the
            // prompt.
            GameBase.CreateMakeSure("解除实名信息后将无法登录游戏，你确定要解除吗？", () => {
                StartCoroutine(Submit("-", "-", removeBtn));
            }, null, "You will not be able to log in to the game after removing real-name information. Are you sure you want to remove it?");
        });

        // Sets the initial text and button states before any input.
        Refresh();
    }

    public override void AddComponentTts()
    {
        // On a sound request, speaks whatever Refresh last wrote into tips.
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT,
            (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound(tips.text, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
                }
            }, ScreenArea.Screen_PartI, null, tips, GesturesElementControl.GEC_NONE);

        // Speaks the button's current label, which Refresh changes. On activation it runs the same
        // click handler as a tap, opening the panel.
        changeMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(changeBtn.transform.Find("Text").GetComponent<Text>().text, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                changeBtn.onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, changeBtn.transform, GesturesElementControl.GEC_NONE);
        // These four elements are attached under changeMenuId, the same id that changeBtn jumps
        // to.
        CreateMenuElement(changeMenuId, transform.Find("Bg/Input/Bg/Tips").GetComponent<Text>().text, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/Input/Bg/Tips"));
        CreateMenuElement(changeMenuId, "姓名", "Name", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, nameInput);
        CreateMenuElement(changeMenuId, "身份证号", "ID Number", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, idnoInput);
        CreateMenuElement(changeMenuId, "提交认证", "Submit Verification", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, submitBtn);
        CreateMainMenuElement("解除实名信息", "Remove Real-name Info", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, removeBtn);
        CreateMainMenuElement("退出游戏", "Quit Game", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, quitBtn);

    }

    /// <summary>
    /// Called from Init and after each successful Submit. It must run after RealnameType is updated
    /// so the buttons match the stored status.
    /// </summary>
    public void Refresh()
    {
        byte realnameType = Global.GetInstance.RealnameType;
        if (realnameType == 0)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                tips.text = "You have not verified your real name yet. According to relevant policies, you can continue playing only after verification. Click to verify.";
                changeBtn.transform.Find("Text").GetComponent<Text>().text = "Fill in Real-name Info";
            }
            else
            {
                tips.text = "您尚未实名认证。根据相关政策法规，实名认证后才可以继续游戏，点击进行实名认证";
                changeBtn.transform.Find("Text").GetComponent<Text>().text = "填写实名信息";
            }
            // FingerDown also checks closeBtn.interactable, so the back gesture cannot close the
            // layer in this state either.
            closeBtn.interactable = false;//不可以退出页面
            removeBtn.interactable = false;//不可以解除实名信息
        }
        else if (realnameType == 1)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                tips.text = "According to your real-name info, you are under 18 and cannot continue playing (This game is for players over 18).";
                changeBtn.transform.Find("Text").GetComponent<Text>().text = "Modify Real-name Info";
            }
            else
            {
                tips.text = "根据您的实名认证信息，您尚未满18岁，无法继续游戏（本游戏适合18岁以上玩家）";
                changeBtn.transform.Find("Text").GetComponent<Text>().text = "修改实名信息";
            }
            // An under-18 player may remove the stored info but cannot leave the layer.
            closeBtn.interactable = false;//不可以退出页面
            removeBtn.interactable = true;//可以解除实名信息
        }
        else
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                tips.text = "You have passed real-name verification. You can close this interface to continue playing.";
                changeBtn.transform.Find("Text").GetComponent<Text>().text = "Modify Real-name Info";
            }
            else
            {
                tips.text = "您已经通过实名认证，可关闭此界面继续游戏";
                changeBtn.transform.Find("Text").GetComponent<Text>().text = "修改实名信息";
            }
            closeBtn.interactable = true;//可以退出页面
            removeBtn.interactable = true;//可以解除实名信息
        }
    }

    /// <summary>
    /// Shape of the JSON reply; field names must match its keys for JsonUtility. On success, error
    /// carries the date text that CheckRealnameType compares against.
    /// </summary>
    [Serializable]
    class JsRet
    {
        public bool issucceed;
        public string error;
    }

    IEnumerator Submit(string fullname, string idno, Button btn)
    {
        // Stays disabled until the response arrives, then is re-enabled whether the request failed
        // or succeeded.
        btn.interactable = false;
        string url = Global.official_website + "api/UserInfo/RealnameSubmit";

        WWWForm form = new WWWForm();
        form.AddField("userid", Global.GetInstance.UserID.ToString());
        // pwd is the Fairyland token when one is set, otherwise the stored password.
        if (string.IsNullOrEmpty(Global.GetInstance.Fairyland.WeixinToken))
        {
            form.AddField("pwd", Global.GetInstance.Password);
        }
        else
        {
            form.AddField("pwd", Global.GetInstance.Fairyland.WeixinToken);
        }
        form.AddField("fullname", fullname);
        form.AddField("idno", idno);

        Dictionary<string, string> header = new Dictionary<string, string>();
        // Global.CheckAddHostOpen fills the header dictionary before the request is built.
        Global.CheckAddHostOpen(header);
        WWW www = new WWW(url, form.data, header);

        // Suspends the coroutine until the request completes.
        yield return www;

        btn.interactable = true;
        if (www.error != null)
        {
            GameBase.Msg("网络连接失败", "Network connection failed", true);
        }
        else
        {
            JsRet jsret = JsonUtility.FromJson<JsRet>(www.text);

            if (jsret.issucceed)
            {
                // For a removal, idno is "-", which fails the pattern, so the type becomes 0 and
                // Refresh disables close and remove again.
                Global.GetInstance.RealnameType = CheckRealnameType(idno, jsret.error);
                Refresh();
                if (idno == "-")
                {
                    GameBase.Msg("解除实名信息成功", "Real-name info removed successfully", true);
                }
                else
                {
                    // After a successful verification the input panel is closed the same way as
                    // pressing its close button.
                    closeChangeBtn.onClick.Invoke();
                    GameBase.Msg("实名认证成功", "Real-name verification successful", true);
                }
            }
            else
            {
                // The server's error text is shown unchanged.
                GameBase.Msg(jsret.error);
            }
        }
    }

    /// <summary>
    /// The back gesture first closes the input panel if it is open. Otherwise it closes the layer
    /// only when closeBtn is enabled.
    /// </summary>
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back");
        if (transform.Find("Bg/Input").gameObject.activeInHierarchy)
        {
            closeChangeBtn.onClick.Invoke();
        }
        else
        {
            if (closeBtn.interactable)
            {
                Destroy(gameObject);
            }
        }

    }
}
