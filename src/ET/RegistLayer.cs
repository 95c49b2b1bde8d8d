/*
 * Runs the registration screen. The user enters a phone number or email, requests a verification
 * code, then submits account, code and password. Both actions check input locally and then run
 * coroutines that post forms to the official website through the shared Post helper, which calls
 * exactly one of a success or error callback. The code button stays disabled while its request
 * runs and is re-enabled by either callback. Server replies are parsed with JsonUtility and shown
 * as messages.
 */
using ProtoBuf;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ET;

namespace ET
{
    public class RegistLayer : GameBase
    {
        /// <summary>
        /// Controls are assigned in the Inspector rather than looked up by path, so a missing
        /// reference shows up as a null reference in Init.
        /// </summary>
        [SerializeField]
        private Button closeBtn;
        [SerializeField]
        private Button registBtn;
        [SerializeField]
        private Button vaildcodeBtn;
        [SerializeField]
        private InputField accountInputField;
        [SerializeField]
        private InputField passwordInputField;
        [SerializeField]
        private InputField vaildcodeInputField;

        private int titleListMenuId;                //界面列表元素
        private int contentMenuId;                  //下属列表元素


        /// <summary>
        /// Initializes the Global singleton when the component awakes; the requests below read
        /// Global.official_website and the header helper from it.
        /// </summary>
        private void Awake()
        {
            Global.GetInstance.Init();
        }

        bool ifCanGetVc = true;
        public override void Init()
        {
            closeBtn.onClick.AddListener(() =>
            {
                Destroy(this.gameObject);
            });

            //注册
            registBtn.onClick.AddListener(() =>
            {
                // A result of 0 from CheckRegAccount is treated as rejection; any other value lets
                // registration continue.
                if (ResetPasswordLayer.CheckRegAccount(accountInputField.text) == 0)
                {
                    Msg("请输入正确的手机号或邮箱地址", "Please enter a valid phone number or email address.");
                    return;
                }

                // The code must be exactly 4 characters long; its content is not checked.
                if (vaildcodeInputField.text.Length != 4)
                {
                    Msg("请输入4位验证码", "Please enter a 4-digit verification code.");
                    return;
                }

                // Password length must be 6 to 25 inclusive: 5 characters is rejected, while 6 and
                // 25 are accepted.
                if (passwordInputField.text.Length < 6 ||
                    passwordInputField.text.Length > 25)
                {
                    Msg("密码长度限制6到25位，请输入合理的密码", "The password must be between 6 and 25 characters in length. Please enter a valid password.");
                    return;
                }
                // The password is passed as typed, without trimming.
                StartCoroutine(RegNewAccount(accountInputField.text, passwordInputField.text, vaildcodeInputField.text));
            });

            //获取验证码
            vaildcodeBtn.onClick.AddListener(() =>
            {
                if (ResetPasswordLayer.CheckRegAccount(accountInputField.text) == 0)
                {
                    Msg("请输入正确的手机号或邮箱地址", "Please enter a valid phone number or email address.");
                    return;
                }

                string strTarget = accountInputField.text;

                // Disabled before the request so repeated taps cannot start parallel requests;
                // each callback of the two code coroutines sets it back.
                vaildcodeBtn.interactable = false;
                // Any text containing @ goes to the email endpoint; everything else is sent as a
                // phone number with the SMS option.
                if (strTarget.Contains("@"))
                {
                    StartCoroutine(RegGetValidCodeByEmail(strTarget));
                }
                else
                {
                    StartCoroutine(RegGetValidCodeByMobilePhone(strTarget, true));
                }
            });
        }

        /// <summary>
        /// Registers spoken labels for the three fields and two buttons in Screen_PartI, then calls
        /// JumpToLayer.
        /// </summary>
        public override void AddComponentTts()
        {
            this.CreateMainMenuElement("账号", "Account", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, accountInputField, GesturesElementControl.GEC_NONE, null, null);
            this.CreateMainMenuElement("密码", "Password", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, passwordInputField, GesturesElementControl.GEC_NONE, null, null);
            this.CreateMainMenuElement("验证码", "Verification code", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, vaildcodeInputField, GesturesElementControl.GEC_NONE, null, null);
            this.CreateMainMenuElement("获取验证码", "Get Verification code", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, vaildcodeBtn, GesturesElementControl.GEC_NONE, null, null);
            this.CreateMainMenuElement("注册", "Register", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, registBtn, GesturesElementControl.GEC_NONE, null, null);

            JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
        }

        /// <summary>
        /// Static, so it uses no instance state. The nested yield makes it wait until Post
        /// finishes. A failed request is only logged and the user sees no message; a parsed reply
        /// shows success or the server's error text.
        /// </summary>
        static IEnumerator RegNewAccount(string strAccountName, string strPwdPlain, string strValidCode)
        {
            var dicPost = new Dictionary<string, string>();
            dicPost.Add("username", strAccountName);
            dicPost.Add("password", strPwdPlain);
            dicPost.Add("validatorcode", strValidCode);

            yield return Post(Global.official_website + "users/api/Passport/Register", dicPost, (strRet) =>
            {
                Debug.Log((PlatformAdaptManage.GetInstance.UseEnglish?"Registration response: ":"注册返回:") + strRet);
                JsApiRetCode j = JsonUtility.FromJson<JsApiRetCode>(strRet);
                if (j.issucceed)
                {
                    Msg("注册成功", "Registration successful.");
                }
                else
                {
                    Msg(j.error);
                }
            }, (strErr) =>
            {
                Debug.Log((PlatformAdaptManage.GetInstance.UseEnglish ? "Registration error: " : "注册错误:") + strErr);
            });
        }

        static IEnumerator Post(string url, Dictionary<string, string> postData, System.Action<string> actOnOk, System.Action<string> actOnErr)
        {
            WWWForm form = new WWWForm();
            foreach (var item in postData)
            {
                form.AddField(item.Key, item.Value);
            }

            var headers = new Dictionary<string, string>();
            Global.CheckAddHostOpen(headers);
            WWW www = new WWW(url, form.data, headers);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                actOnErr(www.error);
            }
            else
            {
                actOnOk(www.text);
            }
        }

        /// <summary>
        /// 请求目标手机号获取手机短信验证码
        /// </summary>
        /// <param name="strMobilPhoneNumber">手机号</param>
        /// <param name="bSms">是否以短信形式，默认为短信，为false则为语音验证码</param>
        IEnumerator RegGetValidCodeByMobilePhone(string strMobilPhoneNumber, bool bSms)
        {
            var dicPost = new Dictionary<string, string>();
            dicPost.Add("appId", "YOUR_APP_ID");
            dicPost.Add("appSecret", "YOUR_APP_SECRET");

            dicPost.Add("phone", strMobilPhoneNumber);
            dicPost.Add("type", bSms ? "1" : "2");

            // Both callbacks re-enable the code button; the success path shows either the send
            // confirmation or the server's error.
            yield return Post(Global.official_website + "users/api/ValidateCode/RegCodeByPhone", dicPost, (strRet) =>
            {
                Debug.Log((PlatformAdaptManage.GetInstance.UseEnglish ? "Request sending mobile verification code response: " : "请求发送手机验证码返回:") + strRet);
                JsApiRet j = JsonUtility.FromJson<JsApiRet>(strRet);
                if (j.issucceed)
                {
                    Msg("发送验证码成功", "The verification code was sent successfully.");
                }
                else
                {
                    Msg(j.error);
                }
                
                vaildcodeBtn.interactable = true;
            }, (strErr) =>
            {
                Debug.Log((PlatformAdaptManage.GetInstance.UseEnglish ? "Request sending mobile verification code error: " : "请求发送手机验证码错误:") + strErr);
                vaildcodeBtn.interactable = true;
            });
        }

        /// <summary>
        /// Same flow as the phone request, but posts the address under mail to the email endpoint;
        /// its log text reuses the phone wording.
        /// </summary>
        IEnumerator RegGetValidCodeByEmail(string strEmail)
        {
            var dicPost = new Dictionary<string, string>();
            dicPost.Add("appId", "YOUR_APP_ID");
            dicPost.Add("appSecret", "YOUR_APP_SECRET");

            dicPost.Add("mail", strEmail);

            yield return Post(Global.official_website + "users/api/ValidateCode/RegCodeByEmail", dicPost, (strRet) =>
            {
                Debug.Log((PlatformAdaptManage.GetInstance.UseEnglish ? "Request sending mobile verification code response: " : "请求发送手机验证码返回:") + strRet);
                JsApiRet j = JsonUtility.FromJson<JsApiRet>(strRet);
                if (j.issucceed)
                {
                    Msg("发送验证码成功", "The verification code was sent successfully.");
                }
                else
                {
                    Msg(j.error);
                }

                vaildcodeBtn.interactable = true;
            }, (strErr) =>
            {
                Debug.Log((PlatformAdaptManage.GetInstance.UseEnglish ? "Request sending mobile verification code error: " : "请求发送手机验证码错误:") + strErr);
                vaildcodeBtn.interactable = true;
            });
        }

        /// <summary>
        /// Registration reply; code is parsed but not read here, and field names must match the
        /// JSON keys for JsonUtility.
        /// </summary>
        [System.Serializable]
        class JsApiRetCode
        {
            public bool issucceed;
            public string error;

            public int code;
        }

        /// <summary>
        /// Reply shape of both verification-code requests.
        /// </summary>
        [System.Serializable]
        class JsApiRet
        {
            public bool issucceed;
            public string error;
        }
    }
}
