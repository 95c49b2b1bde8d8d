/*
 * Form that sets a login password and can also bind a phone number. Init wires the close, confirm
 * and get-code buttons and fills the tip. OnGbkBtn requests an SMS code for the typed phone, and
 * OnSureBtn validates the fields before handing the phone, encrypted password and code to
 * UserLoginEnc.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPasswordLayer : GameBase
{
    [SerializeField]
    private Text tip;
    [SerializeField]
    private InputField input1;
    [SerializeField]
    private InputField input2;
    [SerializeField]
    private InputField input3;
    [SerializeField]
    private InputField input4;  
    [SerializeField]
    private Button sureBtn;
    [SerializeField]
    private Button gbkBtn;

    public override void Init()
    {

        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            Destroy(gameObject);
        });
        sureBtn.onClick.AddListener(OnSureBtn);
        gbkBtn.onClick.AddListener(OnGbkBtn);

       

        // Both language strings are passed to PlayTextSound, which receives the choice between
        // them separately from the tip.
        string str = "设置登录密码并绑定手机号后您可以在任何设备使用手机号或用户名+密码的验证方式登录游戏，您可在蓝海科技官网www.callarix.com设置修改用户名";
        string str_English = "After setting the login password and binding the mobile phone number, you can log in to the game using the mobile phone number or username + password on any device. You can set and modify the username on the CyriVio Network official website www.callarix.com";
        tip.text = PlatformAdaptManage.GetInstance.UseEnglish ? str_English : str;
        PlatformAdaptManage.GetInstance.PlayTextSound(str, str_English);
        base.Init();
    }

    private void OnGbkBtn()
    {
        // An empty phone stops the request with a message, so no code is asked for without a
        // number.
        if (string.IsNullOrEmpty(input3.text))
        {
            GameBase.Msg(text: "手机号不能为空", entext: "Phone number cannot be empty", true);
            return;
        }
        UserLoginEnc.GetSmsVerificationCode(input3.text);
    }

    /// <summary>
    /// 修改
    /// </summary>
    private void OnSureBtn()
    {
        // The mismatch check runs first, so two empty fields match and then fail on the empty
        // check.
        if (input1.text != input2.text)
        {
            GameBase.Msg(text: "两次输入密码不一致", entext: "Passwords do not match", true);
            return;
        }
        if (input1.text == "")
        {
            GameBase.Msg(text: "密码不能为空", entext: "Password cannot be empty", true);
            return;
        }
        // A phone number needs a code, but an empty phone with an empty code passes, setting only
        // the password.
        if ("" != input3.text && input4.text == "")//有手机号没验证码
        {
            GameBase.Msg(text: "验证码不能为空", entext: "Verification code cannot be empty", true);
            return;
        }
        // The password is encrypted through GlobalMethod.EncryptData here; the phone and code are
        // passed as typed.
        UserLoginEnc.InitPwdAndPhone(input3.text, GlobalMethod.EncryptData(input1.text), input4.text);
    }
    public override void AddComponentTts()
    {
        // Reads tip.text, so it depends on Init having set the language-chosen tip; the English
        // argument is empty for that reason.
        CreateMainMenuElement(tip.text, "", GesturesActionType.AT_SOUNDTEXT, UIObject: tip);
        // Elements are registered in the order a player steps through them, from password to the
        // code to confirm.
        CreateMainMenuElement("密码", "Password", GesturesActionType.AT_SOUNDTEXT, UIObject: input1);
        CreateMainMenuElement("重复密码", "Repeat Password", GesturesActionType.AT_SOUNDTEXT, UIObject: input2);
        CreateMainMenuElement("输入手机号", "Enter Phone Number", GesturesActionType.AT_SOUNDTEXT, UIObject: input3);
        CreateMainMenuElement("获取验证码", "Get Verification Code", GesturesActionType.AT_SOUNDTEXT, UIObject: gbkBtn);
        CreateMainMenuElement("输入验证码", "Enter Verification Code", GesturesActionType.AT_SOUNDTEXT, UIObject: input4);
        CreateMainMenuElement("确定", "Confirm", GesturesActionType.AT_SOUNDTEXT, UIObject: sureBtn);
        SetCurrentSound(0, 0);
    }
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back");
        Destroy(gameObject);
    }

}
