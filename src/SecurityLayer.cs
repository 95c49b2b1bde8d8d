/*
 * Builds the account security panel, which shows the linked phone, email and WeChat, lets the user
 * bind, change or unbind them, and resets the bank password. Init wires the top-level buttons and
 * starts GetBindInfo, which posts to the server, fills the labels and only then wires every
 * sub-panel control. Each change runs through three panels in order: ChosePlane picks a
 * verification method, VerificationCodePlane checks the old identity, and ChangePlane collects the
 * new value and submits it. changeType and varyType remember the operation and the method between
 * steps, and isReq lets only one request run at a time. AddComponentTts builds a parallel set of
 * spoken menus, and JumpToLayer switches between them as the panels change.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// Panel behaviour sits on top of GameBase, which provides Msg, PlayTextSound, JumpToLayer and the
/// menu-element builders used throughout.
/// </summary>
public class SecurityLayer : GameBase
{
    #region
    [SerializeField]
    private Text Phone; //手机

    [SerializeField]
    private Text Mail; //邮箱

    [SerializeField]
    private Text WeiXin; //微信

    /// <summary>
    /// Holds the three step panels. CloseSubLayer hides it together with them.
    /// </summary>
    [SerializeField]
    private GameObject SubLayer;      //子界面

    [SerializeField]
    private GameObject ChosePlane;    //选择验证方式界面

    [SerializeField]
    private GameObject VerificationCodePlane; //输入密码界面

    [SerializeField]
    private GameObject ChangePlane;           //修改界面

    /// <summary>
    /// Mirrors the first ChangePlane field through its onValueChanged listener. It holds a new
    /// phone number, a new email or a new bank password, depending on changeType.
    /// </summary>
    string newVaryString1  = string.Empty;     //验证界面
    /// <summary>
    /// Mirrors the repeat field of ChangePlane. Send and SureBtn compare it to newVaryString1
    /// before acting.
    /// </summary>
    string newVaryString2 = string.Empty;

    #endregion

    /// <summary>
    /// Lets only one request run at a time. Each request coroutine exits at once if this is set,
    /// sets it before posting and clears it after handling the reply. GetBindInfo only clears it.
    /// </summary>
    bool isReq = false;
    /// <summary>
    /// Selects the operation. 1 is phone, 2 is email and 3 is WeChat, all set from the bind
    /// buttons, and 4 is the bank-password reset from ResetPasswordBtn. It is set in OnChosePlane
    /// and read by every later step.
    /// </summary>
    byte changeType = 0; //修改类型

    /// <summary>
    /// Records how the old identity was verified: 1 phone, 2 email, 3 WeChat. OnVaryCodePlane sets
    /// it only after its checks pass. It selects the isSms flag and the check routine later on.
    /// </summary>
    byte varyType = 0; //验证类型

    /// <summary>
    /// Holds the last successful bind-info reply. It stays null if the fetch failed or the server
    /// reported failure, and OnChosePlane then ignores every bind button.
    /// </summary>
    JsBindInfoRet jsBRet = null; //基本信息

    /// <summary>
    /// Holds the verification code. It is fed by the input fields on both VerificationCodePlane and
    /// ChangePlane, so whichever field was edited last wins. OnChangePlane clears it for phone and
    /// email changes.
    /// </summary>
    string code = "";

    public override void Init()
    {
        // Closing destroys the whole panel, and with it any coroutine still waiting on a request.
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });

        transform.Find("Bg/ChangePassWordBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            GameEnvironment.GetInstance.LoadScene("ModifyPassword", false, false, null, false);
        });

        // The real-name button is shown and wired only when the system language is Simplified
        // Chinese. AddComponentTts later adds a spoken entry only if this button is active.
        if(Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            transform.Find("Bg/RealnameBtn").gameObject.SetActive(true);
            transform.Find("Bg/RealnameBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                // The Realname scene is loaded from the callback passed to UseItemPasswordSure, so
                // it opens only when that call invokes the callback.
                Global.GetInstance.Fairyland.UseItemPasswordSure(null, (str) =>
               {
                    GameEnvironment.GetInstance.LoadScene("Realname", false, false, null, false);
               }, false, null);
            });
        }

        // Restores the remember-password toggle from a per-user key. For user 1001 the key is
        // "SpwdSave1001", and the toggle is on only when the stored value is exactly 1.
        transform.Find("Bg/remPwd").GetComponent<Toggle>().isOn = PlayerPrefs.GetInt("SpwdSave" + Global.GetInstance.UserID.ToString()) == 1;
        // Each change of the toggle saves it at once under the same per-user key.
        transform.Find("Bg/remPwd").GetComponent<Toggle>().onValueChanged.AddListener((isOn) =>
        {
            PlayerPrefs.SetInt("SpwdSave" + Global.GetInstance.UserID.ToString(), isOn ? 1 : 0);

            if (isOn == true)
            {
                Msg("此账号解除风险操作保护后将会记住银行密码，3日内未进行解除风险操作保护则需要重新输入银行密码", "After lifting risk protection, the bank password will be remembered. If risk protection is not lifted within 3 days, you will need to re-enter the bank password.", true);
            }
            else
            {
                // Turning the option off also blanks the stored password under "Spwd" plus the
                // user id, so nothing saved earlier stays remembered.
                PlayerPrefs.SetString("Spwd" + Global.GetInstance.UserID.ToString(), string.Empty);
                Msg("已清除此账号记住的银行密码", "The remembered bank password for this account has been cleared.", true);
            }
        });

        // The bind and sub-panel controls get no listeners until this request returns a response.
        StartCoroutine(GetBindInfo());
    }

    /// <summary>
    /// 获取账户信息
    /// </summary>
    /// <returns></returns>
    IEnumerator GetBindInfo()
    {
        // Every request in this class sends the user id plus a "pwd" field. That field carries the
        // WeChat token when one exists and the account password otherwise.
        WWWForm wf = new WWWForm();
        wf.AddField("userid", Global.GetInstance.UserID.ToString());
        if (string.IsNullOrEmpty(Global.GetInstance.Fairyland.WeixinToken))
            wf.AddField("pwd", Global.GetInstance.Password);
        else
            wf.AddField("pwd", Global.GetInstance.Fairyland.WeixinToken);

        string url = Global.official_website + "users/game/bind/info";
        var headers = new Dictionary<string, string>();
        // Global.CheckAddHostOpen may add entries to the header dictionary before the request is
        // built.
        Global.CheckAddHostOpen(headers);
        var www = new WWW(url, wf.data, headers);
        // Suspends the coroutine until the WWW request has finished, whether it succeeded or
        // failed.
        yield return www;

        // A transport error skips all listener wiring below. After a network failure the bind,
        // verification and change controls stay inert until the panel is reopened.
        if (www.error != null)
        {
            Msg("获取账号信息失败", "Failed to get account information", true);
        }
        else
        {
            JsBindInfoRet jsRet = JsonUtility.FromJson<JsBindInfoRet>(www.text);
            if (jsRet.issucceed)
            {
                // Only a successful reply is kept. A failed one leaves jsBRet null, so the buttons
                // wired below do nothing.
                jsBRet = jsRet;

                // The phone button offers to unbind only when an email is also linked. Phone only
                // gives "Change", both give "Change or Unbind", and no phone gives "Bind".
                if (string.IsNullOrEmpty(jsRet.phone))
                {
                    Phone.text = PlatformAdaptManage.GetInstance.UseEnglish ? ("Linked Phone: " + "None") : ("绑定手机号：" + "无");
                    Phone.transform.Find("BindingButton/Text").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish) ? ("Bind") : ("绑定");
                }
                else
                {
                    Phone.text = PlatformAdaptManage.GetInstance.UseEnglish ? ("Linked Phone: " + jsRet.phone) : ("绑定手机号：" + jsRet.phone);
                    if (string.IsNullOrEmpty(jsRet.mail))
                        Phone.transform.Find("BindingButton/Text").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish) ? ("Change") : ("更换绑定");
                    else
                        Phone.transform.Find("BindingButton/Text").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish) ? ("Change or Unbind") : ("更换或解除绑定");
                }

                // The email label mirrors the phone logic. Unbinding the email is offered only
                // when a phone number remains linked.
                if (string.IsNullOrEmpty(jsRet.mail))
                {
                    Mail.text = PlatformAdaptManage.GetInstance.UseEnglish ? ("Linked Email: " + "None") : ("绑定邮箱：" + "无");
                    Mail.transform.Find("BindingButton/Text").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish) ? ("Bind") : ("绑定"); ;
                }
                else
                {
                    Mail.text = PlatformAdaptManage.GetInstance.UseEnglish ? ("Linked Email: " + jsRet.mail) : ("绑定邮箱：" + jsRet.mail);
                    if (string.IsNullOrEmpty(jsRet.phone))
                        Mail.transform.Find("BindingButton/Text").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish) ? ("Change") : ("更换绑定");
                    else
                        Mail.transform.Find("BindingButton/Text").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish) ? ("Change or Unbind") : ("更换或解除绑定");
                }

                // The WeChat button text is replaced only when WeChat is linked. Otherwise it
                // keeps whatever text the scene already has, since WeChat cannot be bound from
                // here.
                if (!jsRet.wechat)
                    WeiXin.text = PlatformAdaptManage.GetInstance.UseEnglish ? ("Linked WeChat: Not Linked") : ("绑定微信：未绑定");
                else
                {
                    WeiXin.text = PlatformAdaptManage.GetInstance.UseEnglish ? ("Linked WeChat: Linked") : ("绑定微信：已绑定");
                    WeiXin.transform.Find("BindingButton/Text").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish) ? ("Unbind") : ("解除绑定");
                }
            }
            else
            {
                PlayTextSound(jsRet.error, null);
            }

            // These listeners are added after any parsed reply, including a failed one. Each reads
            // the jsBRet field at click time, and OnChosePlane returns early while it is null.
            Phone.transform.Find("BindingButton").GetComponent<Button>().onClick.AddListener(() => { 
                OnChosePlane(1, jsBRet); 
            });

            Mail.transform.Find("BindingButton").GetComponent<Button>().onClick.AddListener(() => { 
                OnChosePlane(2, jsBRet); 
            });

            // WeChat starts a flow only when it is already linked, since its only action here is
            // unbinding.
            WeiXin.transform.Find("BindingButton").GetComponent<Button>().onClick.AddListener(() => {
                if (jsBRet != null && jsBRet.wechat == true)
                    OnChosePlane(3, jsBRet);
            });

            // The bank-password reset shares the same three-step flow under changeType 4.
            transform.Find("Bg/ResetPasswordBtn").GetComponent<Button>().onClick.AddListener(()=> {
                OnChosePlane(4, jsBRet);
            });

            ChosePlane.transform.Find("Phone").GetComponent<Button>().onClick.AddListener(() =>
            {
                OnVaryCodePlane(1);
            });
            ChosePlane.transform.Find("Mail").GetComponent<Button>().onClick.AddListener(() =>
            {
                OnVaryCodePlane(2);
            });
            ChosePlane.transform.Find("WeiXin").GetComponent<Button>().onClick.AddListener(() =>
            {
                OnVaryCodePlane(3);
            });

            // The lambda parameter shadows the field, so the field is written explicitly through
            // this.code.
            VerificationCodePlane.transform.Find("InputField").GetComponent<InputField>().onValueChanged.AddListener((code)=> { 
                this.code = code; 
            });
            VerificationCodePlane.transform.Find("Send").GetComponent<Button>().onClick.AddListener(() =>
            {
                // The old-identity send sends isSms as true only for phone verification. Email
                // gets false. The current changeType goes along as the type.
                StartCoroutine(OnSendVerificationCode(varyType == 1 ? true : false, changeType));
            });
            VerificationCodePlane.transform.Find("CancelBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                CloseSubLayer();
            });
            VerificationCodePlane.transform.Find("SureBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                // Phone and email check the typed code on the server. WeChat verification checks
                // the stored WeChat token instead and needs no code.
                if(varyType == 1 || varyType == 2)
                {
                    StartCoroutine(OnCheckVerificationCode(varyType == 1 ? true : false, this.code, changeType));
                }
                else if(varyType == 3)
                {
                    StartCoroutine(OnCheckWeixinToken(changeType));
                }
            });

            ChangePlane.transform.Find("NewPassword").GetComponent<InputField>().onValueChanged.AddListener((str1) => { 
                newVaryString1 = str1; 
            });
            ChangePlane.transform.Find("AgainNewPassword").GetComponent<InputField>().onValueChanged.AddListener((str2) => { 
                newVaryString2 = str2; 
            });
            // This field writes the same code field as the verification panel's input, so the code
            // typed here replaces the earlier one.
            ChangePlane.transform.Find("InputField").GetComponent<InputField>().onValueChanged.AddListener((nCode)=> { 
                code = nCode; 
            });
            // Sends a code for the new phone or email. Both entries must match, and two empty
            // entries also match. OnChangePlane hides this button for types 3 and 4.
            ChangePlane.transform.Find("Send").GetComponent<Button>().onClick.AddListener(()=> {
                if(newVaryString1 != newVaryString2)
                {
                    Msg("两次输入不一致", "The two inputs do not match", true);
                    return;
                }
                // Calls the (byte, string) overload, which posts the new value to sendcode-new,
                // unlike the (bool, byte) overload used for the old identity.
                StartCoroutine(OnSendVerificationCode(changeType, newVaryString1));
            });
            // Each operation submits differently. Types 1 and 2 send the code from this panel,
            // with isSms taken from how the old identity was verified. Type 3 sends an empty code.
            // Type 4 sends the result of Aip.GetPwdMd5 for the new password.
            ChangePlane.transform.Find("SureBtn").GetComponent<Button>().onClick.AddListener(() =>
            {
                if(changeType == 1 || changeType == 2)
                {
                    StartCoroutine(OnSubmit(varyType == 1 ? true : false, changeType, code));
                }
                else if(changeType == 3)
                {
                    StartCoroutine(OnSubmit(false, changeType, ""));
                }
                else if(changeType == 4)
                {
                    // The match check is repeated here because the Send button, which also checks,
                    // is hidden for the password reset.
                    if (newVaryString1 != newVaryString2)
                    {
                        Msg("两次输入不一致", "The two inputs do not match", true);
                        return;
                    }
                    StartCoroutine(OnSubmit(false, changeType, Aip.GetPwdMd5(newVaryString1)));
                }
            });

            ChangePlane.transform.Find("CancelBtn").GetComponent<Button>().onClick.AddListener(()=> {
                CloseSubLayer();
            });
        }
        // Runs on every path, including a transport error, so a fresh panel starts with no request
        // marked as pending.
        isReq = false;
    }
    /// <summary>
    /// 选择验证方式
    /// </summary>
    void OnChosePlane(byte type, JsBindInfoRet jsBRet)
    {
        // Without bind info none of the panels can be filled, so the flow does not start.
        // changeType is left unchanged in that case.
        if (jsBRet == null) return;
        this.changeType = type;
        SubLayer.SetActive(true);
        ChosePlane.SetActive(true);
        SubLayer.transform.Find("Bg/Title").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Select Verification Method" : "选择验证方式";
        // Switches the spoken menu to match the visible method-selection panel.
        JumpToLayer(MenuID_Chose, 0, ScreenArea.Screen_PartI, true);
    }
    /// <summary>
    /// 发送验证码
    /// </summary>
    /// <param name="type"></param>
    void OnVaryCodePlane(byte type /*1手机2邮箱3微信*/)
    {
        // Each verification method can be used only if it is already linked. The checks read
        // jsBRet, which is never null here because OnChosePlane only shows this panel when bind
        // info exists.
        if (type == 1 && string.IsNullOrEmpty(jsBRet.phone))
        {
            Msg("你还没有绑定手机", "You have not linked a phone number yet", true);
            return;
        }
        if (type == 2 && string.IsNullOrEmpty(jsBRet.mail))
        {
            Msg("你还没有绑定邮箱", "You have not linked an email yet", true);
            return;
        }
        if (type == 3 && jsBRet.wechat == false)
        {
            Msg("你还没有绑定微信", "You have not linked WeChat yet", true);
            return;
        }

        // Code-based methods show the code field and the Send button. Clearing the field text
        // resets the visible input for a new attempt.
        if (type == 1 || type == 2 || type == 4)
        {
            SubLayer.transform.Find("Bg/Title").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Send Verification Code" : "发送验证码";
            VerificationCodePlane.transform.Find("InputField").gameObject.SetActive(true);
            VerificationCodePlane.transform.Find("InputField").GetComponent<InputField>().text = "";
            VerificationCodePlane.transform.Find("Send").gameObject.SetActive(true);
        }
        else if (type == 3)
        {
            // WeChat verification depends on the stored WeChat token, so it is refused for
            // sessions that did not log in through WeChat. The panel stays on the method choice.
            if (string.IsNullOrEmpty(Global.GetInstance.Fairyland.WeixinToken))
            {
                Msg("你没有使用微信登录", "You are not logged in with WeChat", true);
                return;
            }
            VerificationCodePlane.transform.Find("InputField").gameObject.SetActive(false);
            VerificationCodePlane.transform.Find("Send").gameObject.SetActive(false);
        }
        // varyType changes only after every check above has passed, so a refused choice keeps the
        // previous value.
        varyType = type;
        ChosePlane.SetActive(false);
        VerificationCodePlane.SetActive(true);

        // WeChat gets a shorter spoken menu with only Next and Cancel, because its code field and
        // Send button are hidden.
        if (type == 3)
        {
            JumpToLayer(MenuID_SendValidateCode_w, 0, ScreenArea.Screen_PartI, true);
        }
        else
        {
            JumpToLayer(MenuID_SendValidateCode, 0, ScreenArea.Screen_PartI, true);
        }
    }
    /// <summary>
    /// 发送验证码
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    IEnumerator OnSendVerificationCode(bool isPhone, byte type)
    {
        // Exits without resetting isReq while another request is pending.
        if (isReq) yield break;
        isReq = true;
        WWWForm wf = new WWWForm();
        wf.AddField("userid", Global.GetInstance.UserID.ToString());
        if (string.IsNullOrEmpty(Global.GetInstance.Fairyland.WeixinToken))
            wf.AddField("pwd", Global.GetInstance.Password);
        else
            wf.AddField("pwd", Global.GetInstance.Fairyland.WeixinToken);
        // bool.ToString sends "True" or "False". The byte type is sent as its number, for example
        // "2" for an email change.
        wf.AddField("isSms", isPhone.ToString());
        wf.AddField("type", (int)type);
        string url = Global.official_website + "users/game/bind/sendcode-old";
        var headers = new Dictionary<string, string>();
        Global.CheckAddHostOpen(headers);
        var www = new WWW(url, wf.data, headers);
        yield return www;

        if (www.error != null)
        {
            Msg("请求验证码失败", "Failed to request verification code", true);
        }
        else
        {
            JsBindInfoRet jsRet = JsonUtility.FromJson<JsBindInfoRet>(www.text);
            // The reply is read as JsBindInfoRet, which uses only issucceed and error here. A
            // failure shows the server's error text.
            if (jsRet.issucceed)
            {
                Msg("验证码发送成功", "Verification code sent successfully", true);
            }
            else
            {
                Msg(jsRet.error, null, true);
            }
        }
        isReq = false;
    }
    /// <summary>
    /// 效验验证码
    /// </summary>
    /// <param name="type"></param>
    /// <param name="strVerCode"></param>
    /// <returns></returns>
    IEnumerator OnCheckVerificationCode(bool isPhone, string strVerCode, byte type)
    {
        // Both early exits happen before isReq is set, so an empty code leaves request state
        // untouched and the user can simply retry.
        if (isReq) yield break;
        if (string.IsNullOrEmpty(strVerCode))
        {
            Msg("请输入验证码", "Please enter the verification code", true);
            yield break;
        }
        isReq = true;
        WWWForm wf = new WWWForm();
        wf.AddField("userid", Global.GetInstance.UserID.ToString());
        if (string.IsNullOrEmpty(Global.GetInstance.Fairyland.WeixinToken))
            wf.AddField("pwd", Global.GetInstance.Password);
        else
            wf.AddField("pwd", Global.GetInstance.Fairyland.WeixinToken);
        wf.AddField("type", (int)type);
        wf.AddField("verCode", strVerCode);
        wf.AddField("isSms", isPhone.ToString());
        string url = Global.official_website + "users/game/bind/checkcode-old";
        var headers = new Dictionary<string, string>();
        Global.CheckAddHostOpen(headers);
        var www = new WWW(url, wf.data, headers);
        yield return www;

        if (www.error != null)
        {
            Msg("网络连接失败", "Network connection failed", true);
        }
        else
        {
            JsBindInfoRet jsRet = JsonUtility.FromJson<JsBindInfoRet>(www.text);
            // Moves to the change panel only when the server accepts the code. Otherwise the user
            // stays on the verification panel with the server's message.
            if (jsRet.issucceed)
            {
                OnChangePlane();
            }
            else
            {
                Msg("Check failed " + jsRet.error, null, true);
            }
        }
        isReq = false;
    }
    /// <summary>
    /// 验证微信Token
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    IEnumerator OnCheckWeixinToken(byte type)
    {
        if (isReq) yield break;
        isReq = true;
        WWWForm wf = new WWWForm();
        // This request sends the WeChat token in its own field and uses the "userId" spelling,
        // with no "pwd" field.
        wf.AddField("userId", Global.GetInstance.UserID.ToString());
        wf.AddField("weixinToken", Global.GetInstance.Fairyland.WeixinToken);
        wf.AddField("type", (int)type);
        string url = Global.official_website + "users/game/bind/check-wechat";
        var headers = new Dictionary<string, string>();
        Global.CheckAddHostOpen(headers);
        var www = new WWW(url, wf.data, headers);
        yield return www;

        if (www.error != null)
        {
            Msg("网络连接失败", "Network connection failed", true);
        }
        else
        {
            JsBindInfoRet jsRet = JsonUtility.FromJson<JsBindInfoRet>(www.text);
            // On success it moves on to the change step exactly as a verified code does.
            if (jsRet.issucceed)
            {
                OnChangePlane();
            }
            else
            {
                Msg(jsRet.error, null, true);
            }
        }
        isReq = false;
    }
    /// <summary>
    /// 修改界面
    /// </summary>
    void OnChangePlane()
    {
        // Swaps to the change panel and reshapes it for changeType, setting labels, input types,
        // length limits and visible controls, then switches to the matching spoken menu.
        VerificationCodePlane.SetActive(false);
        ChangePlane.SetActive(true);

        // For phone and email both fields accept the new value, and leaving them empty means
        // unbind. Phone fields take digits only, up to 11 characters; email fields take up to 50.
        if (changeType == 1 || changeType == 2)
        {
            SubLayer.transform.Find("Bg/Title").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Confirm Change" : "确认修改";
            ChangePlane.transform.Find("NewPassword").gameObject.SetActive(true);
            ChangePlane.transform.Find("NewPassword/Label").GetComponent<Text>().text = changeType == 1 ?
                (PlatformAdaptManage.GetInstance.UseEnglish ? "Enter new phone number (leave empty to unbind)" : "请输入新手机号，解除绑定无需输入") :
                (PlatformAdaptManage.GetInstance.UseEnglish ? "Enter new email (leave empty to unbind)" : "请输入新邮箱号，解除绑定无需输入");   //密码变化->新手机/邮箱
            ChangePlane.transform.Find("NewPassword").GetComponent<InputField>().text = "";
            ChangePlane.transform.Find("NewPassword").GetComponent<InputField>().contentType = changeType == 1 ? InputField.ContentType.IntegerNumber : InputField.ContentType.EmailAddress;
            ChangePlane.transform.Find("NewPassword").GetComponent<InputField>().characterLimit = changeType == 1 ? 11 : 50;
            ChangePlane.transform.Find("AgainNewPassword").gameObject.SetActive(true);
            ChangePlane.transform.Find("AgainNewPassword/Label").GetComponent<Text>().text = changeType == 1 ?
                (PlatformAdaptManage.GetInstance.UseEnglish ? "Repeat new phone number (leave empty to unbind)" : "重复新手机号，解除绑定无需输入") :
                (PlatformAdaptManage.GetInstance.UseEnglish ? "Repeat new email (leave empty to unbind)" : "重复新邮箱号，解除绑定无需输入");
            ChangePlane.transform.Find("AgainNewPassword").GetComponent<InputField>().text = "";
            ChangePlane.transform.Find("AgainNewPassword").GetComponent<InputField>().contentType = changeType == 1 ? InputField.ContentType.IntegerNumber : InputField.ContentType.EmailAddress;
            ChangePlane.transform.Find("AgainNewPassword").GetComponent<InputField>().characterLimit = changeType == 1 ? 11 : 50;
            ChangePlane.transform.Find("InputField").gameObject.SetActive(true);
            // The earlier verification code is cleared so SureBtn submits only a code entered on
            // this panel.
            code = string.Empty;
            ChangePlane.transform.Find("Send").gameObject.SetActive(true);
            JumpToLayer(MenuID_Change, 0, ScreenArea.Screen_PartI, true);
        }
        else if (changeType == 3)
        {
            SubLayer.transform.Find("Bg/Title").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Confirm Unbind" : "确认解除";
            ChangePlane.transform.Find("NewPassword").gameObject.SetActive(false);
            ChangePlane.transform.Find("AgainNewPassword").gameObject.SetActive(false);
            ChangePlane.transform.Find("InputField").gameObject.SetActive(false);
            ChangePlane.transform.Find("Send").gameObject.SetActive(false);
            JumpToLayer(MenuID_Change_w, 0, ScreenArea.Screen_PartI, true);
        }
        else if(changeType == 4)
        {
            SubLayer.transform.Find("Bg/Title").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish) ? ("Confirm Change") : ("确认修改");
            ChangePlane.transform.Find("NewPassword").gameObject.SetActive(true);
            ChangePlane.transform.Find("NewPassword/Label").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish) ? ("Enter new bank password") : ("请输入新的银行密码");   //密码变化
            ChangePlane.transform.Find("NewPassword").GetComponent<InputField>().text = "";
            ChangePlane.transform.Find("NewPassword").GetComponent<InputField>().contentType = InputField.ContentType.Password; //密码类型
            ChangePlane.transform.Find("NewPassword").GetComponent<InputField>().characterLimit = 30;

            ChangePlane.transform.Find("AgainNewPassword").gameObject.SetActive(true);
            ChangePlane.transform.Find("AgainNewPassword/Label").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish) ? ("Repeat new bank password") : ("重复新银行密码");
            ChangePlane.transform.Find("AgainNewPassword").GetComponent<InputField>().text = "";
            ChangePlane.transform.Find("AgainNewPassword").GetComponent<InputField>().contentType = InputField.ContentType.Password;
            ChangePlane.transform.Find("AgainNewPassword").GetComponent<InputField>().characterLimit = 30;

            ChangePlane.transform.Find("InputField").gameObject.SetActive(false);
            ChangePlane.transform.Find("Send").gameObject.SetActive(false);
            JumpToLayer(MenuID_Change_m, 0, ScreenArea.Screen_PartI, true);
        }
    }
    /// <summary>
    /// 发送验证码-绑定类
    /// </summary>
    /// <param name="type"></param>
    /// <param name="newPhoneOrEmail"></param>
    /// <returns></returns>
    IEnumerator OnSendVerificationCode(byte type/*1绑定手机2绑定邮箱*/, string newPhoneOrEmail)
    {
        // Posts the new phone number or email to sendcode-new. The server is expected to send a
        // code there, which the user types into ChangePlane before submitting.
        if (isReq) yield break;
        isReq = true;
        WWWForm wf = new WWWForm();
        wf.AddField("userId", Global.GetInstance.UserID.ToString());
        if (string.IsNullOrEmpty(Global.GetInstance.Fairyland.WeixinToken))
            wf.AddField("pwd", Global.GetInstance.Password);
        else
            wf.AddField("pwd", Global.GetInstance.Fairyland.WeixinToken);

        wf.AddField("type", (int)type);
        wf.AddField("strNew", newPhoneOrEmail);
        string url = Global.official_website + "users/game/bind/sendcode-new";
        var headers = new Dictionary<string, string>();
        Global.CheckAddHostOpen(headers);
        var www = new WWW(url, wf.data, headers);
        yield return www;

        // A transport error here is spoken through PlayTextSound rather than shown with Msg.
        if (www.error != null)
        {
            PlayTextSound("网络连接失败", "Network connection failed");
        }
        else
        {
            JsBindInfoRet jsRet = JsonUtility.FromJson<JsBindInfoRet>(www.text);
            if (jsRet.issucceed)
            {
                Msg("验证码发送成功", "Verification code sent successfully", true);
            }
            else
            {
                Msg("Send failed " + jsRet.error, null, true);
            }
        }
        isReq = false;
    }
    /// <summary>
    /// 提交信息
    /// </summary>
    /// <param name="isSms"></param>
    /// <param name="type"></param>
    /// <param name="code"></param>
    /// <returns></returns>
    IEnumerator OnSubmit(bool isSms, byte type, string code)
    {
        // Final step for every operation. It posts the type, a code field and the isSms flag to
        // the submit endpoint.
        if (isReq) yield break;
        isReq = true;
        WWWForm wf = new WWWForm();
        wf.AddField("userid", Global.GetInstance.UserID.ToString());
        if (string.IsNullOrEmpty(Global.GetInstance.Fairyland.WeixinToken))
            wf.AddField("pwd", Global.GetInstance.Password);
        else
            wf.AddField("pwd", Global.GetInstance.Fairyland.WeixinToken);
        wf.AddField("type", (int)type);
        // For types 1 and 2 this is the typed verification code, for type 3 it is empty, and for
        // type 4 it is the value derived from the new password.
        wf.AddField("code", code);
        wf.AddField("isSms", isSms.ToString());
        string url = Global.official_website + "users/game/bind/submit";
        var headers = new Dictionary<string, string>();
        Global.CheckAddHostOpen(headers);
        var www = new WWW(url, wf.data, headers);
        yield return www;

        if (www.error != null)
        {
            PlayTextSound("网络连接失败", "Network connection failed");
        }
        else
        {
            JsBindInfoRet jsRet = JsonUtility.FromJson<JsBindInfoRet>(www.text);
            // Any success destroys the panel. A password reset gets its own message saying it
            // takes effect at next login.
            if (jsRet.issucceed)
            {
                if (type == 4) //不是绑定类
                {
                    Msg("重置成功，下次登录后生效", "Reset successful, takes effect on next login", true);
                    Destroy(gameObject);
                }
                else
                {
                    Msg("操作成功", "Operation successful", true);
                    Destroy(gameObject);
                }
            }
            else
            {
                // A failure keeps the panel open and shows the server's error, so the user can
                // correct the input and submit again.
                Msg("Handle failed " + jsRet.error, null, true);
            }
        }
        isReq = false;
    }
    /// <summary>
    /// 关闭子界面
    /// </summary>
    /// <param name="isJump"></param>
    void CloseSubLayer(bool isJump = true)
    {
        // Hides every step panel. Any inputs held in newVaryString1, newVaryString2 and code stay
        // in place until the panels are refilled.
        SubLayer.gameObject.SetActive(false);
        ChosePlane.gameObject.SetActive(false);
        VerificationCodePlane.gameObject.SetActive(false);
        ChangePlane.gameObject.SetActive(false);
        // OnSubLayerCallback passes false so that it can close the panels while speaking without
        // jumping into the menu it is already in.
        if (isJump)
        {
            JumpToLayer(MenuID_Sub, 0, ScreenArea.Screen_PartI, true);
        }
    }

    /// <summary>
    /// 弱化语音的组件内菜单
    /// </summary>
    int MenuID_Sub = 0; //子界面
    /// <summary>
    /// These ids stay 0 until AddComponentTts assigns them. JumpToLayer calls made before that
    /// point receive 0.
    /// </summary>
    int MenuID_Chose = 0; //选择验证方式
    int MenuID_SendValidateCode = 0; //发送验证码
    int MenuID_SendValidateCode_w = 0; //发送验证码-微信
    int MenuID_Change = 0; //修改类型
    int MenuID_Change_m = 0; //修改类型-银行密码
    int MenuID_Change_w = 0; //修改类型-微信

    /// <summary>
    /// 添加组件弱化语音
    /// </summary>
    public override void AddComponentTts()
    {
        /*****************************************《子界面》*****************************************/
        MenuID_Sub = CreateMainMenuElement("安全中心", "Security Center", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(OnSubLayerCallback), ScreenArea.Screen_PartI, null, transform.Find("SubLayer/Bg/Title").GetComponent<Text>());
        // The three bind rows use callback text, so their spoken words are built at run time from
        // jsBRet instead of being fixed.
        CreateMenuElement(MenuID_Sub, "", "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(OnPhoneCallback), ScreenArea.Screen_PartI, null, Phone);
        CreateMenuElement(MenuID_Sub, "", "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(OnMailCallback), ScreenArea.Screen_PartI, null, Mail);
        CreateMenuElement(MenuID_Sub, "", "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(OnWeiXinCallback), ScreenArea.Screen_PartI, null, WeiXin);
        /*****************************************《选择验证方式-界面》*****************************************/
        {
            // Each step panel gets its own main menu with empty spoken text. JumpToLayer selects
            // it when that panel is shown.
            MenuID_Chose = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
            CreateMenuElement(MenuID_Chose, "绑定手机验证", "Phone Verification", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ChosePlane.transform.Find("Phone").GetComponent<Button>());
            CreateMenuElement(MenuID_Chose, "绑定邮箱验证", "Email Verification", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ChosePlane.transform.Find("Mail").GetComponent<Button>());
            CreateMenuElement(MenuID_Chose, "绑定微信验证", "WeChat Verification", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ChosePlane.transform.Find("WeiXin").GetComponent<Button>());
        }
        /*****************************************《发送验证码-界面》*****************************************/
        {
            MenuID_SendValidateCode = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
            // The code-entry menu lists its controls in panel order: code, Send, Next and Cancel.
            CreateMenuElement(MenuID_SendValidateCode, "验证码", "Code", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, VerificationCodePlane.transform.Find("InputField").GetComponent<InputField>());
            CreateMenuElement(MenuID_SendValidateCode, "发送验证码", "Send Code", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, VerificationCodePlane.transform.Find("Send").GetComponent<Button>());
            CreateMenuElement(MenuID_SendValidateCode, "下一步", "Next", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, VerificationCodePlane.transform.Find("SureBtn").GetComponent<Button>());
            CreateMenuElement(MenuID_SendValidateCode, "取消", "Cancel", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, VerificationCodePlane.transform.Find("CancelBtn").GetComponent<Button>());

            // The WeChat variant leaves out the code field and the Send button, matching what
            // OnVaryCodePlane hides for WeChat.
            MenuID_SendValidateCode_w = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
            CreateMenuElement(MenuID_SendValidateCode_w, "下一步", "Next", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, VerificationCodePlane.transform.Find("SureBtn").GetComponent<Button>());
            CreateMenuElement(MenuID_SendValidateCode_w, "取消", "Cancel", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, VerificationCodePlane.transform.Find("CancelBtn").GetComponent<Button>());
        }
        /*****************************************《修改》*****************************************/
        {
            // The phone and email change menu reads its two value fields through callbacks, so
            // their spoken labels follow changeType.
            MenuID_Change = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
            CreateMenuElement(MenuID_Change, "", "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(OnNewValueCallback), ScreenArea.Screen_PartI, null, ChangePlane.transform.Find("NewPassword").GetComponent<InputField>());
            CreateMenuElement(MenuID_Change, "", "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(OnAgainNewValueCallback), ScreenArea.Screen_PartI, null, ChangePlane.transform.Find("AgainNewPassword").GetComponent<InputField>());
            CreateMenuElement(MenuID_Change, "发送验证码", "Send Code", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ChangePlane.transform.Find("Send").GetComponent<Button>());
            CreateMenuElement(MenuID_Change, "验证码", "Code", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ChangePlane.transform.Find("InputField").GetComponent<InputField>());
            CreateMenuElement(MenuID_Change, "确定", "Confirm", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ChangePlane.transform.Find("SureBtn").GetComponent<Button>());
            CreateMenuElement(MenuID_Change, "取消", "Cancel", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ChangePlane.transform.Find("CancelBtn").GetComponent<Button>());

            // The WeChat unbind menu has only Confirm and Cancel, matching the controls
            // OnChangePlane leaves visible for type 3.
            MenuID_Change_w = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
            CreateMenuElement(MenuID_Change_w, "确定", "Confirm", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ChangePlane.transform.Find("SureBtn").GetComponent<Button>());
            CreateMenuElement(MenuID_Change_w, "取消", "Cancel", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ChangePlane.transform.Find("CancelBtn").GetComponent<Button>());

            // The password-reset menu uses fixed spoken labels, since its fields serve only the
            // bank password.
            MenuID_Change_m = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
            CreateMenuElement(MenuID_Change_m, "新银行密码", "New Bank Password", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ChangePlane.transform.Find("NewPassword").GetComponent<InputField>());
            CreateMenuElement(MenuID_Change_m, "重复新银行密码", "Repeat New Bank Password", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ChangePlane.transform.Find("AgainNewPassword").GetComponent<InputField>());
            CreateMenuElement(MenuID_Change_m, "确定", "Confirm", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ChangePlane.transform.Find("SureBtn").GetComponent<Button>());
            CreateMenuElement(MenuID_Change_m, "取消", "Cancel", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ChangePlane.transform.Find("CancelBtn").GetComponent<Button>());
        }

        CreateMenuElement(MenuID_Sub, "修改银行密码", "Change Bank Password", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/ChangePassWordBtn").GetComponent<Button>());
        CreateMenuElement(MenuID_Sub, "重置银行密码", "Reset Bank Password", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/ResetPasswordBtn").GetComponent<Button>());
        CreateMenuElement(MenuID_Sub, "记住银行密码", "Remember Bank Password", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/remPwd").GetComponent<Toggle>());

        // The real-name entry is added only when its button is active at this point. Init
        // activates that button only for Simplified Chinese.
        if (transform.Find("Bg/RealnameBtn").gameObject.activeInHierarchy)
        {
            CreateMenuElement(MenuID_Sub, "实名认证", "Real-name Authentication", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/RealnameBtn").GetComponent<Button>());
        }

        // Ends on the top-level menu, so spoken navigation begins at the security center list.
        JumpToLayer(MenuID_Sub, 0, ScreenArea.Screen_PartI, true);
    }

    void OnSubLayerCallback(ref GesturesCb cb) //MenuID_Sub  子界面
    {
        // When the menu title is spoken, the step panels are closed so the screen matches the
        // top-level menu.
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Security Center" : "安全中心";
            CloseSubLayer(false);
        }

        // A down action on the title destroys the panel, the same as the close button.
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            Destroy(gameObject);
        }
    }

    void OnPhoneCallback(ref GesturesCb cb) //绑定手机
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            // Says nothing until bind info has loaded. The spoken text follows the same three
            // cases as the phone button label.
            if (jsBRet == null) return;
            if (string.IsNullOrEmpty(jsBRet.phone))
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? 
                    "Linked Phone: None. Click to bind." : "绑定手机号,无,点击绑定";
            else
            {
                if (string.IsNullOrEmpty(jsBRet.mail))
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ?
                        ("Linked Phone: " + jsBRet.phone + ", Click to change.") : ("绑定手机号:" + jsBRet.phone + ",点击更换");
                else
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ?
                        ("Linked Phone: " + jsBRet.phone + ", Click to unbind or change.") : ("绑定手机号:" + jsBRet.phone + ",点击解除或更换");
            }
        }
        // OnChosePlane already jumps to the choice menu when bind info exists. This second jump
        // also runs when it returned early.
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            OnChosePlane(1, jsBRet);
            JumpToLayer(MenuID_Chose, 0, ScreenArea.Screen_PartI, true);
        }
    }

    void OnMailCallback(ref GesturesCb cb) //绑定邮箱
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if (jsBRet == null) return;
            if (string.IsNullOrEmpty(jsBRet.mail))
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? 
                    "Linked Email: None. Click to bind." : "绑定邮箱,无,点击绑定";
            else
            {
                if (string.IsNullOrEmpty(jsBRet.phone))
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ?
                        ("Linked Email: " + jsBRet.mail + ", Click to change.") : ("绑定邮箱:" + jsBRet.mail + ",点击更换");
                else
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ?
                        ("Linked Email: " + jsBRet.mail + ", Click to unbind or change.") : ("绑定邮箱:" + jsBRet.mail + ",点击解除或更换");
            }
        }
        // Same flow as the phone row, using changeType 2 for email.
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            OnChosePlane(2, jsBRet);
            JumpToLayer(MenuID_Chose, 0, ScreenArea.Screen_PartI, true);
        }
    }
    void OnWeiXinCallback(ref GesturesCb cb)//绑定微信
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if (jsBRet == null) return;
            // Unbinding is announced only when WeChat is linked, matching the click handling
            // below.
            cb.SoundString = jsBRet.wechat ?
                (PlatformAdaptManage.GetInstance.UseEnglish ? "Linked WeChat: Linked. Click to unbind." : "绑定微信:已绑定,点击解除绑定") :
                (PlatformAdaptManage.GetInstance.UseEnglish ? "Linked WeChat: None." : "绑定微信,无");
        }
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            // Activating the row does nothing unless bind info exists and WeChat is linked.
            if (jsBRet == null || jsBRet.wechat == false) return;
            OnChosePlane(3, jsBRet);
            JumpToLayer(MenuID_Chose, 0, ScreenArea.Screen_PartI, true);
        }
    }

    /// <summary>
    /// Speaks a label for the first ChangePlane field based on changeType. Type 3 sets no text
    /// because this field is hidden for it.
    /// </summary>
    void OnNewValueCallback(ref GesturesCb cb)//需要修改-新密码/手机/邮箱
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if (changeType == 1)
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? 
                    "New phone number (leave empty to unbind)" : "新手机号码（解除绑定无需输入）";
            else if (changeType == 2)
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ?
                    "New email (leave empty to unbind)" : "新邮箱（解除绑定无需输入）";
            else if (changeType == 4)
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ?
                    "New bank password" : "新银行密码";
        }
    }

    /// <summary>
    /// Same as OnNewValueCallback, for the repeat field.
    /// </summary>
    void OnAgainNewValueCallback(ref GesturesCb cb)//重复新密码/手机/邮箱
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if (changeType == 1)
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ?
                    "Repeat new phone number (leave empty to unbind)" : "重复新手机号（解除绑定无需输入）";
            else if (changeType == 2)
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ?
                    "Repeat new email (leave empty to unbind)" : "重复新邮箱（解除绑定无需输入）";
            else if (changeType == 4)
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ?
                    "Repeat new bank password" : "重复新银行密码";
        }
    }

    /// <summary>
    /// Every server reply in this class is read into this shape with JsonUtility, which fills
    /// fields whose names match the JSON keys. An empty phone or mail string means nothing is
    /// linked.
    /// </summary>
    [Serializable]
    internal class JsBindInfoRet
    {
        public bool issucceed;
        public string error;
        public string phone;
        public string mail;
        public bool wechat;
    }

    [Serializable]
    public class JstValidRet
    {
        public bool issucceed;
        public string error;
    }
}
