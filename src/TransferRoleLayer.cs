/*
 * Moves one of the player's roles to another account after checking the form input and a
 * verification code. The SMS and email buttons call the site's send-code endpoint and record the
 * channel of the last code that was sent successfully. The confirm button validates the fields
 * and, while valid is false, posts the code to the check endpoint. A success sets valid and calls
 * OnSureBtn again, which then asks for confirmation and sends RoleChangeAccount with the encrypted
 * bank password. WeChat logins skip the code fields in both the check and the spoken menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class TransferRoleLayer : GameBase
{
    InputField accountInput;
    InputField roleNameInput;
    InputField codeInput;
    InputField pwdInput;

    Button getSmsBtn;
    Button getMailBtn;
    Button sureBtn;

    /// <summary>
    /// The role to move. The confirmation text and the request both read its name and roleId, so it
    /// must be set before the confirm button is used.
    /// </summary>
    public RoleInfo role;

    /// <summary>
    /// Set once the code passes the server check, or on WeChat login or a matching socket host.
    /// Nothing in this class sets it back to false.
    /// </summary>
    bool valid = false;

    public override void Init()
    {
        transform.Find("Bg/closeBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            Destroy(gameObject);
        });

        accountInput = transform.Find("Bg/AccountInput").GetComponent<InputField>();
        roleNameInput = transform.Find("Bg/RoleNameInput").GetComponent<InputField>();
        codeInput = transform.Find("Bg/CodeInput").GetComponent<InputField>();
        pwdInput = transform.Find("Bg/PwdInput").GetComponent<InputField>();

        getSmsBtn = transform.Find("Bg/GetSmsBtn").GetComponent<Button>();
        getMailBtn = transform.Find("Bg/GetMailBtn").GetComponent<Button>();
        sureBtn = transform.Find("Bg/SureBtn").GetComponent<Button>();

        getSmsBtn.onClick.AddListener(OnGetSmsBtn);
        getMailBtn.onClick.AddListener(OnGetMailBtn);
        sureBtn.onClick.AddListener(OnSureBtn);
    }

    void OnGetSmsBtn() 
    {
        StartCoroutine(GetValidateCodeDreamlandTransRole(true));
    }

    void OnGetMailBtn() 
    {
        StartCoroutine(GetValidateCodeDreamlandTransRole(false));
    }

    /// <summary>
    /// Sent with the check request so the server checks the code against the channel it was sent
    /// on. It is updated only when a send succeeds.
    /// </summary>
    bool lastGetValidCodeIsSms = false;

    [Serializable]
    public class JstValidRet 
    {
        public bool issucceed;
        public string error;
    }

    /// <summary>
    /// 获取验证码
    /// </summary>
    /// <returns></returns>
    IEnumerator GetValidateCodeDreamlandTransRole(bool bSms)
    {
        // WeChat logins send no request here; OnSureBtn treats them as already verified.
        if (Global.GetInstance.WeChatLogin)
        {
            Msg("微信登录无需获取验证码", "WeChat login does not need to obtain a verification code");
            yield break;
        }

        WWWForm theForm = new WWWForm();
        theForm.AddField("userid", Global.GetInstance.UserID.ToString());
        // The pwd field carries the WeChat token when one is present, and the stored password
        // otherwise.
        if (string.IsNullOrEmpty(Global.GetInstance.Fairyland.WeixinToken))
        {
            theForm.AddField("pwd", Global.GetInstance.Password);
        }
        else
        {
            theForm.AddField("pwd", Global.GetInstance.Fairyland.WeixinToken);
        }
        theForm.AddField("isSms", bSms.ToString());
        theForm.AddField("type", (int)VerficationType.VT_TransferRole);

        var url = Global.official_website + "users/game/bind/sendcode-old";
        Dictionary<string, string> headers = new Dictionary<string, string>();
        Global.CheckAddHostOpen(headers);
        WWW get_reason = new WWW(url, theForm.data, headers);
        // Waits for the request to finish. A non-empty error means a transport failure; a server
        // refusal arrives as issucceed false with its own message.
        yield return get_reason;
        if (string.IsNullOrEmpty(get_reason.error))
        {
            var validRet = JsonUtility.FromJson<JstValidRet>(get_reason.text);
            if (validRet.issucceed)
            {
                Msg("验证码已发送", "Verification code sent");
                lastGetValidCodeIsSms = bSms;
            }
            else 
            {
                Msg(validRet.error);
            }
        }
        else
        {
            Msg("网络连接失败", "Network connection failed");
        }
    }

    /// <summary>
    /// Same form as the send request, with the entered code added, posted to the check endpoint.
    /// </summary>
    IEnumerator CheckValidateCodeEmailDreamlandTransRole(string strValidatecode)
    {
        WWWForm theForm = new WWWForm();
        theForm.AddField("userid", Global.GetInstance.UserID.ToString());
        if (string.IsNullOrEmpty(Global.GetInstance.Fairyland.WeixinToken))
        {
            theForm.AddField("pwd", Global.GetInstance.Password);
        }
        else
        {
            theForm.AddField("pwd", Global.GetInstance.Fairyland.WeixinToken);
        }
        theForm.AddField("type", (int)VerficationType.VT_TransferRole);
        theForm.AddField("verCode", strValidatecode);
        theForm.AddField("isSms", lastGetValidCodeIsSms.ToString());

        var url = Global.official_website + "users/game/bind/checkcode-old";
        Dictionary<string, string> headers = new Dictionary<string, string>();
        Global.CheckAddHostOpen(headers);
        WWW get_reason = new WWW(url, theForm.data, headers);
        yield return get_reason;

        if (string.IsNullOrEmpty(get_reason.error))
        {
            var validRet = JsonUtility.FromJson<JstValidRet>(get_reason.text);
            if (validRet.issucceed)
            {
                // Marks the code as verified and calls the confirm step again, which now skips the
                // server check and shows the dialog.
                valid = true;
                OnSureBtn();
            }
            else
            {
                Msg("验证码不正确", "Incorrect verification code");
            }
        }
        else
        {
            //显示网络连接失败
            Msg("网络连接失败", "Network connection failed");
        }
    }

    bool CheckInput() 
    {
        {
            int accountId = 0;
            // A parse failure leaves accountId at 0, which fails the range test. For example,
            // 12345 passes, while 1234, 100000 and any text with letters fail.
            int.TryParse(accountInput.text,out accountId);
            if (accountId < 10000 || accountId > 99999)
            {
                Msg("请输入正确的目标账号id", "Please enter a valid target account ID");
                return false;
            }
        }

        {
            if (roleNameInput.text.Length < 2)
            {
                Msg("请输入正确的目标账号下的角色名称", "Please enter a valid character name under the target account");
                return false;
            }
        }

        {
            if (pwdInput.text.Length < 1)
            {
                Msg("请先输入银行密码", "Please enter the bank password first");
                return false;
            }
        }


        // The code must be exactly six characters, except for WeChat logins, which have no code
        // field.
        if (!Global.GetInstance.WeChatLogin)
        {
            if (codeInput.text.Length != 6)
            {
                Msg("请输入合理的验证码", "Please enter a valid verification code");
                return false;
            }
        }

        return true;
    }

    void OnSureBtn() 
    {
        if (!CheckInput())
        {
            return;
        }

        // Either condition counts as verified without a code check.
        if (Global.GetInstance.WeChatLogin || GlobalHome.SOCKET_URL.Contains("game-server.example")) 
        {
            valid = true;
        }

        if (!valid)
        {
            // The code check runs as a coroutine, and the dialog appears only after OnSureBtn is
            // called back on success.
            StartCoroutine(CheckValidateCodeEmailDreamlandTransRole(codeInput.text));
        }
        else
        {


            var showMsg = "你确定要将角色" + role.name + "转移至目标账号" + accountInput.text + "下吗？";
            var showMsgEngLish = "Are you sure you want to transfer role " + role.name + " to target account " + accountInput.text + "?";
            GameBase.CreateMakeSure(PlatformAdaptManage.GetInstance.UseEnglish ? showMsgEngLish : showMsg, delegate
             {
                 // The account text has already passed the 10000–99999 check in CheckInput, so
                 // uint.Parse gets a number in range. The password is trimmed and then encrypted
                 // before it is sent.
                 UserLoginEnc.RoleChangeAccount((uint)role.roleId, roleNameInput.text, GlobalMethod.EncryptData(pwdInput.text.Trim()), uint.Parse(accountInput.text));
             }, null);
        }

    }

    public override void AddComponentTts()
    {
        // The first spoken entry reads the Tip label's text as it is when this menu is built.
        CreateMainMenuElement(transform.Find("Bg/Tip").GetComponent<Text>().text, "", GesturesActionType.AT_SOUNDTEXT, null,
      ScreenArea.Screen_PartI, null, UIObject: transform.Find("Bg/Tip"));

        CreateMainMenuElement("目标账号ID", "Target Account ID", GesturesActionType.AT_SOUNDTEXT, null,
          ScreenArea.Screen_PartI, null, UIObject: accountInput);

        CreateMainMenuElement("目标账号下拥有的任意角色名称", "Any character name owned by the target account", GesturesActionType.AT_SOUNDTEXT, null,
            ScreenArea.Screen_PartI, null, UIObject: roleNameInput);

        // The code entries are left out for WeChat logins, to match CheckInput, which needs no
        // code in that case.
        if (!Global.GetInstance.WeChatLogin)
        {
            CreateMainMenuElement("获取短信验证码", "Get SMS Code", GesturesActionType.AT_SOUNDTEXT, null,
            ScreenArea.Screen_PartI, null, UIObject: getSmsBtn);

            CreateMainMenuElement("获取邮件验证码", "Get Email Code", GesturesActionType.AT_SOUNDTEXT, null,
           ScreenArea.Screen_PartI, null, UIObject: getMailBtn);

            CreateMainMenuElement("验证码", "Verification Code", GesturesActionType.AT_SOUNDTEXT, null,
           ScreenArea.Screen_PartI, null, UIObject: codeInput);
        }


        CreateMainMenuElement("银行密码", "Bank Password", GesturesActionType.AT_SOUNDTEXT, null,
           ScreenArea.Screen_PartI, null, UIObject: pwdInput);

        CreateMainMenuElement("确定转移", "Confirm Transfer", GesturesActionType.AT_SOUNDTEXT, null,
         ScreenArea.Screen_PartI, null, UIObject: sureBtn);

        JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
    }
}
