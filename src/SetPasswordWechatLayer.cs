/*
 * Sets a login password for an account signed in through WeChat. Init wires the buttons and builds
 * a tip that names the current account, and OnSureBtn validates the two password fields. It then
 * starts the WeixinModifyLoginPwd coroutine, which posts to the official site and reports the JSON
 * result. The layer closes only when the server reports success.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SetPasswordWechatLayer : GameBase
{
    [SerializeField]
    private Text tip;
    [SerializeField]
    private InputField input1;
    [SerializeField]
    private InputField input2;
    [SerializeField]
    private Button sureBtn;

    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            Destroy(gameObject);
        });
        sureBtn.onClick.AddListener(OnSureBtn);

        // The current account name is spliced into both language versions of the tip.
        string str = "设置登录密码后您可以在任何设备使用用户名+密码的验证方式登录游戏，您当前的用户名是“" + Global.GetInstance.Account + "”，您可在蓝海科技官网www.callarix.com设置修改用户名";
        string str_English = "After setting the login password, you can log in to the game on any device using username + password verification. Your current username is \"" + Global.GetInstance.Account + "\". You can modify your username on the official website www.callarix.com";
        tip.text = PlatformAdaptManage.GetInstance.UseEnglish ? str_English : str;
        PlatformAdaptManage.GetInstance.PlayTextSound(str, str_English);
        base.Init();
    }
    /// <summary>
    /// 修改
    /// </summary>
    private void OnSureBtn()
    {
        // Matching is checked before emptiness, so two blank fields report the empty-password
        // message.
        if (input1.text != input2.text)
        {
            GameBase.Msg(text: "两次输入密码不一致", entext: "The entered passwords do not match", true);
            return;
        }
        if (input1.text == "")
        {
            GameBase.Msg(text: "密码不能为空", entext: "Password cannot be empty", true);
            return;
        }
        StartCoroutine(WeixinModifyLoginPwd());
    }

    private IEnumerator WeixinModifyLoginPwd()
    {
        // Disabling the button while the request is pending stops repeated taps from sending
        // duplicate posts.
        sureBtn.interactable = false;
        WWWForm postData = new WWWForm();
        postData.AddField("userid", Global.GetInstance.UserID.ToString());
        postData.AddField("strWeixinToken", Global.GetInstance.Fairyland.WeixinToken);
        // The server receives an MD5 from Aip.GetPwdMd5, not the typed password.
        postData.AddField("strPwdMd5", Aip.GetPwdMd5(input1.text));

        string url = Global.official_website + "api/UserInfo/WeiXinModifyPwd";

        Debug.Log("准备访问" + url);

        // tempDic is handed to Global.CheckAddHostOpen and then sent as the request headers.
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        Global.CheckAddHostOpen(tempDic);
        WWW req = new WWW(url, postData.data, tempDic);
        yield return req;
        // A transport error shows only a network-failure message; the response body is not parsed.
        if (req.error != null)
        {
            GameBase.Msg(text: "网络连接失败", entext: "Network connection failed", true);
        }
        else
        {
           JsRegisterRet js= JsonUtility.FromJson<JsRegisterRet>(req.text);
            if (js.issucceed)
            {
                GameBase.Msg(text: "设置登录密码成功", entext: "Login password set successfully", true);
                Destroy(gameObject);
            }
            else
            {
                // The server's error text is appended to both language messages.
                GameBase.Msg(text: "设置登录密码失败，" + js.error, entext: "Failed to set login password, " + js.error, true);
            }
        }

        // Reached on every path, so the button works again after a failure; on success Unity
        // destroys the object later in the frame.
        sureBtn.interactable = true;
    }
    public override void AddComponentTts()
    {
        CreateMainMenuElement(tip.text, "", GesturesActionType.AT_SOUNDTEXT, UIObject: tip);
        CreateMainMenuElement("登录密码", "Login Password", GesturesActionType.AT_SOUNDTEXT, UIObject: input1);
        CreateMainMenuElement("重复登录密码", "Repeat Login Password", GesturesActionType.AT_SOUNDTEXT, UIObject: input2);
        CreateMainMenuElement("确定", "Confirm", GesturesActionType.AT_SOUNDTEXT, UIObject: sureBtn);
        SetCurrentSound(0, 0);
    }
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back");
        Destroy(gameObject);
    }

    /// <summary>
    /// JsonUtility fills only public fields of a serializable class, matching JSON keys by field
    /// name.
    /// </summary>
    [Serializable]
    internal class JsRegisterRet
    {
        public bool issucceed;
        public string error;
        public int code;
    }
}
