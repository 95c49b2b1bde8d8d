/*
 * Password recovery panel: the user gives a phone number or email, requests a verification code,
 * then submits a 4-character code with a new password typed twice. Init hooks the three buttons,
 * and AddComponentTts registers the voiced menu entries. Both actions use CheckRegAccount to
 * choose the phone or email route, post a WWWForm carrying the app credentials, and parse the
 * reply as JstValidRet. A successful reset passes the account and password to the login layer and
 * closes the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Global;

public class ResetPasswordLayer : GameBase
{
    [SerializeField]
    private Button CloseButton;

    [SerializeField]
    private InputField accountInput, newPassword, againPassword, codeInput;

    [SerializeField]
    private Button getCodeButton, sureButton;

    /// <summary>
    /// Sent as appId and appSecret with both the code request and the reset.
    /// </summary>
    private const string strScApiAppId = "YOUR_APP_ID";
    private const string strScApiAppSecret = "YOUR_APP_SECRET";

    /// <summary>
    /// Reply shape shared by both requests; on failure, error is shown to the user as received.
    /// </summary>
    [Serializable]
    public class JstValidRet
    {
        public bool issucceed;
        public string error;
    }
    public override void Init()
    {
        CloseButton.onClick.AddListener(OnCloseButtonClick);
        getCodeButton.onClick.AddListener(OnGetCodeClick);
        sureButton.onClick.AddListener(OnSureButtonClick);
    }

    public void OnCloseButtonClick()
    {
        Destroy(gameObject);
    }

    //0,未知，1=手机,2=邮箱
    public static byte CheckRegAccount(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }
        if (text.Length == 11)
        {
            string strPhone = "^1[3-9]\\d{9}";
            if (System.Text.RegularExpressions.Regex.IsMatch(text, strPhone))
            {
                return 1;
            }
        }
        string strEmail = "^([\\w-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([\\w-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$";
        if (System.Text.RegularExpressions.Regex.IsMatch(text, strEmail))
        {
            return 2;
        }
        return 0;
    }

    public void OnGetCodeClick()
    {
        byte accountType = CheckRegAccount(accountInput.text);
        // The same check gates both buttons, so an account of unknown type never reaches the
        // network.
        if (accountType == 0)
        {
            Msg("请输入正确的手机号或邮箱地址", "Please enter a valid phone number or email address.", true);
            return;
        }
        StartCoroutine(ResetGetValidCode(accountInput.text, accountType == 1));
    }

    /// <summary>
    /// Disables the code button until the reply arrives; isSms picks both the endpoint and the
    /// phone or email field.
    /// </summary>
    private IEnumerator ResetGetValidCode(string account, bool isSms)
    {
        getCodeButton.interactable = false;
        var www_form = new WWWForm();
        www_form.AddField("appId", strScApiAppId);
        www_form.AddField("appSecret", strScApiAppSecret);
        Dictionary<string, string> headerDic = new Dictionary<string, string>();
        // CheckAddHostOpen fills headerDic, which is then sent with the request.
        CheckAddHostOpen(headerDic);

        WWW www;
        if (isSms)
        {
            www_form.AddField("phone", account);
            www = new WWW(official_website + "users/api/ValidateCode/GetFindPwdCodeByPhone", www_form.data, headerDic);
        }
        else
        {
            www_form.AddField("email", account);
            www = new WWW(official_website + "users/api/ValidateCode/GetFindPwdCodeByEmail", www_form.data, headerDic);
        }
        yield return www;
        getCodeButton.interactable = true;
        // An empty error means the transfer succeeded; issucceed then picks between the success
        // message and the server's error text, which has no separate English form.
        if (string.IsNullOrEmpty(www.error))
        {
            JstValidRet httpjs = JsonUtility.FromJson<JstValidRet>(www.text);
            if ((httpjs.issucceed))
            {
                Msg("发送验证码成功", "The verification code was sent successfully.", true);
            }
            else
            {
                Msg(httpjs.error, null, true);
            }
        }
        else
        {
            Msg("网络连接失败", "Network connection failed.", true);
        }
    }


    public void OnSureButtonClick()
    {
        byte accountType = CheckRegAccount(accountInput.text);
        if (accountType == 0)
        {
            Msg("请输入正确的手机号或邮箱地址", "Please enter a valid phone number or email address.", true);
            return;
        }
        // Checks run in order: valid account, code of exactly 4 characters, password of 6 to 25
        // characters, matching repeat. The first failure shows its message and stops, so a
        // 5-character password stops at the third check.
        if (codeInput.text.Length != 4)
        {
            Msg("请输入4位验证码", "Please enter a 4-digit verification code.", true);
            return;
        }
        if (newPassword.text.Length < 6 || newPassword.text.Length > 25)
        {
            Msg("密码长度限制6到25位，请输入合理的密码", "The password must be between 6 and 25 characters in length. Please enter a valid password.", true);
            return;
        }
        if (!newPassword.text.Equals(againPassword.text))
        {
            Msg("两次输入密码不一致，请检查后重新输入", "The passwords entered twice do not match. Please check and try again.", true);
            return;
        }

        StartCoroutine(ResetPassword(accountInput.text, newPassword.text, codeInput.text, accountType == 1));
    }

    /// <summary>
    /// Same pattern as the code request: the sure button is disabled during the call and re-enabled
    /// once any reply or network error returns.
    /// </summary>
    private IEnumerator ResetPassword(string account,string password,string validCode, bool isSms)
    {
        sureButton.interactable = false;
        var www_form = new WWWForm();
        www_form.AddField("appId", strScApiAppId);
        www_form.AddField("appSecret", strScApiAppSecret);
        www_form.AddField("phone", account);
        www_form.AddField("passWord", password);
        www_form.AddField("rePassWord", password);
        www_form.AddField("validateCode", validCode);

        Dictionary<string, string> headerDic = new Dictionary<string, string>();
        CheckAddHostOpen(headerDic);

        WWW www;
        if (isSms)
        {
            www_form.AddField("phone", account);
            www = new WWW(official_website + "users/api/UserInfo/RetakePasswordByPhone", www_form.data, headerDic);
        }
        else
        {
            www_form.AddField("email", account);
            www = new WWW(official_website + "users/api/UserInfo/RetakePasswordByEmail", www_form.data, headerDic);
        }

        yield return www;
        sureButton.interactable = true;
        if (string.IsNullOrEmpty(www.error))
        {
            JstValidRet httpjs = JsonUtility.FromJson<JstValidRet>(www.text);
            if ((httpjs.issucceed))
            {
                // The login layer receives the account and new password to fill its inputs, then
                // this panel closes itself.
                GameEnvironment.GetInstance.GetSceneLayerController<LoginLayer>("Login").OnGetPasswordSucess(account, password);
                Msg("成功重置密码，账号密码已自动填入账号密码输入框", "The password has been successfully reset, and the new account password has been automatically filled into the corresponding input fields.", true);
                OnCloseButtonClick();
            }
            else
            {
                Msg(httpjs.error, null, true);
            }
        }
        else
        {
            // After a network failure the panel stays open with the button re-enabled, so the user
            // can retry.
            Msg("网络连接失败", "Network connection failed.", true);
        }

    }

    /// <summary>
    /// Registers voice entries in form order: account, get code, code, new password, repeat,
    /// confirm.
    /// </summary>
    public override void AddComponentTts()
    {
        CreateMainMenuElement("手机号或邮箱", "Phone number or email address", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, accountInput);
        CreateMainMenuElement("获取验证码", "Get Verification code", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, getCodeButton);
        CreateMainMenuElement("验证码", "Verification code", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, codeInput);
        CreateMainMenuElement("新密码", "New password", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, newPassword);
        CreateMainMenuElement("重复新密码", "New password again", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, againPassword);
        CreateMainMenuElement("确定重置密码", "Confirm password reset", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, sureButton);
    }
}
