/*
 * Runs a dialog for changing the bank password. Init wires the close, cancel and confirm buttons,
 * and hides the current-password field for WeChat logins. Confirm checks that the required fields
 * are filled and that the two new entries match. It then passes both encrypted values to
 * UserLoginEnc.SetBankPassword and destroys the dialog. AddComponentTts registers the fields,
 * buttons and tip text through CreateMainMenuElement, leaving out the current-password field under
 * the same WeChat condition.
 */
using UnityEngine;
using UnityEngine.UI;

// 保险柜
public class BankPasswordLayer : GameBase
{
	[SerializeField]
	Button CloseButton;

	[SerializeField]
	InputField oldPassword;
	[SerializeField]
	InputField newPassword;
	[SerializeField]
	InputField againPassword;
	[SerializeField]
	Button sureButton;
	[SerializeField]
	Button canceButton;


    public override void Init()
	{
		CloseButton.onClick.AddListener(() =>
		{
			OnCloseButtonClick();
		});
		canceButton.onClick.AddListener(() =>
		{
			OnCloseButtonClick();
		});

		sureButton.onClick.AddListener(() =>
		{
			OnSureButtonClick();

        });
        // With a WeChat login the field is inactive, so the empty check in OnSureButtonClick no
        // longer requires it.
        if (Global.GetInstance.WeChatLogin)
        {
			oldPassword.gameObject.SetActive(false);
		}
	}
	//关闭按钮
	public void OnCloseButtonClick()
	{
		// Destroying the object closes the dialog both on cancel and after a submit.
		Object.Destroy(gameObject);
	}
	//确认按钮
	public void OnSureButtonClick()
	{

		// activeInHierarchy ties the old-password requirement to whether Init hid the field.
		if (((oldPassword.gameObject.activeInHierarchy && oldPassword.text == "") || newPassword.text == "" || againPassword.text == ""))
		{
			Msg("密码为空，请输入密码", "Password is empty, please enter password.", true);
			return;
		}
		if (newPassword.text != againPassword.text)
		{
			Msg("密码输入不匹配,请重新输入", "Passwords do not match, please re-enter.", true);
			return;
		}

		// New password comes first and old second; a hidden old field still passes its text,
		// encrypted.
		UserLoginEnc.SetBankPassword(GlobalMethod.EncryptData(newPassword.text), GlobalMethod.EncryptData(oldPassword.text));
		// The dialog closes right after the call, without waiting for any result here.
		OnCloseButtonClick();
	}

	public override void AddComponentTts()
	{
		if (!Global.GetInstance.WeChatLogin)
		{
			CreateMainMenuElement("当前密码", "Current Password", GesturesActionType.AT_CALLBACKTEXT, null, ScreenArea.Screen_PartI, null, oldPassword, GesturesElementControl.GEC_NONE);

		}

		CreateMainMenuElement("新密码", "New Password", GesturesActionType.AT_CALLBACKTEXT, null, ScreenArea.Screen_PartI, null, newPassword, GesturesElementControl.GEC_NONE);
		CreateMainMenuElement("重复新密码", "Repeat New Password", GesturesActionType.AT_CALLBACKTEXT, null, ScreenArea.Screen_PartI, null, againPassword, GesturesElementControl.GEC_NONE);
		CreateMainMenuElement("确定修改密码", "Confirm Change Password", GesturesActionType.AT_CALLBACKTEXT, null, ScreenArea.Screen_PartI, null, sureButton, GesturesElementControl.GEC_NONE);
		CreateMainMenuElement("取消修改密码", "Cancel Change Password", GesturesActionType.AT_CALLBACKTEXT, null, ScreenArea.Screen_PartI, null, canceButton, GesturesElementControl.GEC_NONE);



		// The tip is read from the Bg/Tips child at runtime, so the registered text matches the
		// label, with an empty second label.
		Text tipsTxt = transform.Find("Bg/Tips").GetComponent<Text>();
		CreateMainMenuElement(tipsTxt.text, "", GesturesActionType.AT_SOUNDTEXT , null, ScreenArea.Screen_PartI, null, tipsTxt, GesturesElementControl.GEC_NONE);


	}
}
