/*
 * Drives the role-selection screen. Init wires the buttons, the nine role toggles and a draggable
 * 3D preview, then SetRoleInfo fills the toggles from listRole and rebuilds roleIdList and
 * modelIdList in the same order, so one index points at the same role in all three lists. Turning
 * a toggle on assigns CurSelectRole, which recomputes the delete, cancel, start and transfer
 * buttons and loads the preview model. Deletion takes two steps: a bank-password request, then the
 * internal result handlers, which act only when the role id they receive still matches the
 * selected role, before they change the lists and redraw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectRoleLayer : GameBase
{
	private Text AccountId;

	private Button WeiXinBtn;

	private Button SetPasswordBtn;

	private Button delRoleBtn;

	private Text delRoleBtnText;

	private Button btnCancelDelRole;

	private Button backBtn;

	private Button createRoleBtn;

	private Button startGameBtn;

	private Button btnRoleChangeAccount;

	private Button btnResolveJam;

	/// <summary>
	/// Nine slots, matching MAX_ROLE_COUNT; Init fills them from the children named 0 to 8 under
	/// the list's Content.
	/// </summary>
	private Toggle[] role = new Toggle[9];

	private const short MAX_ROLE_COUNT = 9;

	/// <summary>
	/// Shared index into listRole, roleIdList and modelIdList. It can be at or past the role count,
	/// for example on an empty slot or after a removal, so several handlers compare it with the
	/// count before indexing.
	/// </summary>
	private byte curSelectRole;

	/// <summary>
	/// Role ids in listRole order, rebuilt on each SetRoleInfo call; the result handlers compare
	/// their uRoleId against the entry at curSelectRole.
	/// </summary>
	private List<int> roleIdList;

	/// <summary>
	/// Preview model ids parallel to roleIdList, mapped through EstablishData.GetModel.
	/// </summary>
	private List<byte> modelIdList;

	/// <summary>
	/// True from the moment Init opens the Realname scene until that scene's load callback runs;
	/// OnStartGame does nothing while it is set.
	/// </summary>
	private bool needRealName;

	/// <summary>
	/// Hash of the password from the last delete request, kept so OnSetRolePreDeleteOk can confirm
	/// or cancel with it later.
	/// </summary>
	private static string s_strDelRoleBankPwdMd5 = "";

	public List<RoleInfo> listRole { get; set; }

	public string dtNow { get; set; }

	/// <summary>
	/// Setter only: storing the index also refreshes the controls. dtCanDelRole picks one of three
	/// states. MinValue means no pending deletion and allows start. A time already passed (UTC+8
	/// now is later) allows immediate deletion. A future time shows a countdown. Both pending
	/// states disable start and show cancel. Example: dtCanDelRole 10:00 with now 11:00 gives
	/// "Delete immediately".
	/// </summary>
	private byte CurSelectRole
	{
		set
		{
			try
			{
				curSelectRole = value;
				// An index with no role hides cancel and transfer and leaves the start and delete
				// controls as they were.
				if (listRole.Count <= curSelectRole)
				{
					btnCancelDelRole.interactable = false;
					btnCancelDelRole.gameObject.SetActive(false);
					btnRoleChangeAccount.interactable = false;
					btnRoleChangeAccount.gameObject.SetActive(false);
					return;
				}
				RoleInfo roleInfo = listRole[curSelectRole];
				if (DateTime.MinValue == roleInfo.dtCanDelRole)
				{
					delRoleBtnText.text = (!UseEnglish) ? "删除角色" : "Delete role";
					btnCancelDelRole.interactable = false;
					btnCancelDelRole.gameObject.SetActive(false);
					startGameBtn.interactable = true;
				}
				else if (DateTime.UtcNow.AddHours(8.0) > roleInfo.dtCanDelRole)
				{
					delRoleBtnText.text = (!UseEnglish) ? "立即删除" : "Delete immediately";
					btnCancelDelRole.interactable = true;
					btnCancelDelRole.gameObject.SetActive(true);
					startGameBtn.interactable = false;
				}
				else
				{
					delRoleBtnText.text = (!UseEnglish) ? "删除倒计时" : "Deletion countdown";
					btnCancelDelRole.interactable = true;
					btnCancelDelRole.gameObject.SetActive(true);
					startGameBtn.interactable = false;
				}
				// Transfer is offered only for roles at level 50 or above.
				if (roleInfo.level >= 50)
				{
					btnRoleChangeAccount.interactable = true;
					btnRoleChangeAccount.gameObject.SetActive(true);
				}
				else
				{
					btnRoleChangeAccount.interactable = false;
					btnRoleChangeAccount.gameObject.SetActive(false);
				}
				// Guards the model lookup while no role has been listed yet.
				if (modelIdList.Count > 0)
				{
					SetModel(modelIdList[curSelectRole]);
				}
			}
			catch (Exception ex)
			{
				// Failures are logged rather than rethrown, so a bad index or missing component
				// does not escape the toggle event.
				Exception exception = ex;
				Debug.LogException(exception);
			}
		}
	}

	/// <summary>
	/// Resolves every UI reference the other methods use, so it must run before any of them.
	/// </summary>
	public override void Init()
	{
		Global.GetInstance.Fairyland.Clear();
		AudioManager.PlayBgMusic("login", true);
		delRoleBtn = transform.Find("SelectRoleLayer/DelRoleBtn").GetComponent<Button>();
		delRoleBtnText = transform.Find("SelectRoleLayer/DelRoleBtn/Text").GetComponent<Text>();
		btnCancelDelRole = transform.Find("SelectRoleLayer/CancelDelRoleBtn").GetComponent<Button>();
		btnRoleChangeAccount = transform.Find("SelectRoleLayer/RoleChangeAccountBtn").GetComponent<Button>();
		btnResolveJam = transform.Find("SelectRoleLayer/ResolveJamBtn").GetComponent<Button>();
		WeiXinBtn = transform.Find("SelectRoleLayer/WeiXinBtn").GetComponent<Button>();
		SetPasswordBtn = transform.Find("SelectRoleLayer/SetPasswordBtn").GetComponent<Button>();
		backBtn = transform.Find("SelectRoleLayer/BackBtn").GetComponent<Button>();
		createRoleBtn = transform.Find("SelectRoleLayer/CreateRoleBtn").GetComponent<Button>();
		startGameBtn = transform.Find("SelectRoleLayer/StartGameBtn").GetComponent<Button>();
		for (int i = 0; i < 9; i++)
		{
			role[i] = transform.Find("SelectRoleLayer/RoleList/Viewport/Content/" + i).GetComponent<Toggle>();
		}
		AccountId = transform.Find("SelectRoleLayer/AccountId").GetComponent<Text>();
		AccountId.text = (!UseEnglish) ? ("账号名:" + Global.GetInstance.Account + ",账号ID:" + Global.GetInstance.UserID) : ("Account name: " + Global.GetInstance.Account + ", AccountID: " + Global.GetInstance.UserID);
		UICamera icon = transform.Find("RoleImage").GetComponent<UICamera>();
		// Horizontal drag rotates the preview model about its Y axis by the negated delta.x, so
		// dragging right turns it the other way.
		icon.GetComponent<Drag>().onDrag = (Vector2 delta) =>
		{
			if (icon.Role != null)
			{
				icon.Role.transform.Rotate(new Vector3(0f, 0f - delta.x, 0f));
			}
		};
		delRoleBtn.onClick.AddListener(OnDelRole);
		btnCancelDelRole.onClick.AddListener(OnCancelDelRole);
		btnRoleChangeAccount.onClick.AddListener(OnRoleChangeAccount);
		btnResolveJam.onClick.AddListener(OnResolveJam);
		backBtn.onClick.AddListener(OnBack);
		createRoleBtn.onClick.AddListener(OnCreateRole);
		startGameBtn.onClick.AddListener(OnStartGame);
		WeiXinBtn.gameObject.SetActive(false);
		SetPasswordBtn.gameObject.SetActive(false);
		for (byte i = 0; i < 9; i = (byte)(i + 1))
		{
			// A separate copy per iteration, so each listener keeps its own slot number instead of
			// sharing the loop variable.
			byte idx = i;
			role[i].onValueChanged.AddListener(delegate(bool arg0)
			{
				if (arg0)
				{
					CurSelectRole = idx;
				}
			});
		}
		// The create layer is initialised before SetRoleInfo, because SetRoleInfo shows it
		// straight away when there are no roles.
		transform.Find("CreateRoleLayer").GetComponent<CreateRoleLayer>().Initi();
		SetRoleInfo();
		WeiXinBtn.gameObject.SetActive(false);
		// Only for a Simplified Chinese system language; any realname type other than 2 opens the
		// Realname scene and blocks OnStartGame until it loads.
		if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
		{
			byte b = RealnameLayer.CheckRealnameType(Global.GetInstance.IdNo, dtNow);
			Global.GetInstance.RealnameType = b;
			if (b != 2)
			{
				needRealName = true;
				GameEnvironment.GetInstance.LoadScene("Realname", false, false, delegate(GameObject go)
				{
					needRealName = false;
				}, false);
			}
		}
	}

	/// <summary>
	/// Loads the prefab named by the model id from "Roles" asynchronously and hands it to the
	/// preview camera with the argument -50.
	/// </summary>
	private void SetModel(byte modelID)
	{
		GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", modelID.ToString(), delegate(UnityEngine.Object obj)
		{
			transform.Find("RoleImage").GetComponent<UICamera>().SetRole(obj as GameObject, -50);
		});
	}

	private void OnBack()
	{
		GameEnvironment gameEnv = GameEnvironment.GetInstance;
		if (gameEnv != null)
		{
			Transform cameraTransform = gameEnv.transform.Find("MainCamera");
			if (cameraTransform != null)
			{
				Camera component = cameraTransform.GetComponent<Camera>();
				// With graphics disabled in GamePrefs, the main camera is re-enabled and the
				// canvas set to display 0 before the global state is cleared and Login is loaded.
				if (!GamePrefs.GraphicsEnable)
				{
					component.enabled = true;
					gameEnv.GetComponent<Canvas>().targetDisplay = 0;
				}
			}
		}
		Global.GetInstance.Clear();
		GameEnvironment.GetInstance.LoadScene("Login", false, true, null, false);
	}

	private void OnCreateRole()
	{
		// A count above 2 means three roles already exist; the limit is three even though nine
		// slots are laid out.
		if (roleIdList.Count > 2)
		{
			GameBase.Msg("最多只能创建3个角色，请先删除其他角色", "A maximum of 3 roles can be created. Please delete any additional roles first.");
			return;
		}
		transform.Find("SelectRoleLayer").gameObject.SetActive(false);
		transform.Find("CreateRoleLayer").gameObject.SetActive(true);
	}

	/// <summary>
	/// Logs in with the selected role's id; while realname checking is pending the press is ignored
	/// silently.
	/// </summary>
	private void OnStartGame()
	{
		if (!needRealName)
		{
			if (roleIdList.Count == 0)
			{
				GameBase.Msg("请先创建一个角色", "Please create a role first.");
			}
			else
			{
				UserLoginEnc.LoginFairylandRole(roleIdList[curSelectRole]);
			}
		}
	}

	private void OnWeiXin()
	{
		// Opens SetPassword only for WeChat logins that still need a logon password.
		if (Global.GetInstance.WeChatLogin && Global.GetInstance.NeedSetLogonPwd)
		{
			GameEnvironment.GetInstance.LoadScene("SetPassword", false, false, null, false);
		}
	}

	private void OnSetPassword()
	{
		if (Global.GetInstance.WeChatLogin)
		{
			GameEnvironment.GetInstance.LoadScene("SetPassword1", false, false, null, false);
		}
	}

	/// <summary>
	/// Fires the slot's handler without changing isOn, so the CurSelectRole setter runs again even
	/// when the toggle is already on; disabled slots are skipped.
	/// </summary>
	public void ShowCurRole()
	{
		Toggle component = transform.Find($"SelectRoleLayer/RoleList/Viewport/Content/{curSelectRole}").GetComponent<Toggle>();
		if (component.interactable)
		{
			component.onValueChanged.Invoke(true);
		}
	}

	/// <summary>
	/// Fills slots 0 to Count-1 and blanks the rest, while finding the role with the latest
	/// lastLoginTime. b stays 99 when none is later than MinValue. With bSelectLastLoginRole false,
	/// curSelectRole is left as it was.
	/// </summary>
	public void SetRoleInfo(bool bSelectLastLoginRole = true)
	{
		DateTime minValue = DateTime.MinValue;
		roleIdList = new List<int>();
		modelIdList = new List<byte>();
		byte b = 99;
		ToggleGroup component = transform.Find("SelectRoleLayer/RoleList").GetComponent<ToggleGroup>();
		// Switch-off is allowed while empty slots get isOn = false, then restored so one toggle
		// stays on.
		component.allowSwitchOff = true;
		ScrollRect component2 = transform.Find("SelectRoleLayer/RoleList").GetComponent<ScrollRect>();
		// Scrolling is only enabled once more than three roles exist.
		component2.vertical = listRole.Count > 3;
		for (byte b2 = 0; b2 < 9; b2 = (byte)(b2 + 1))
		{
			Transform role = transform.Find($"SelectRoleLayer/RoleList/Viewport/Content/{b2}");
			if (b2 < listRole.Count)
			{
				RoleInfo roleInfo = listRole[b2];
				role.Find("Name").GetComponent<Text>().text = roleInfo.name;
				role.Find("Level").GetComponent<Text>().text = (!UseEnglish) ? (roleInfo.level + "级") : ("Level " + roleInfo.level);
				role.Find("School").GetComponent<Text>().text = EstablishData.GetInstance.GetSchoolNameByModelId((byte)roleInfo.modelId);
				// The icon arrives asynchronously; the callback uses the role transform declared
				// inside this iteration.
				GameEnvironment.GetInstance.LoadAsset<Texture>("Icon/JyRole", roleInfo.modelId.ToString(), delegate(UnityEngine.Object obj)
				{
					UICircle component5 = role.Find("Icon").GetComponent<UICircle>();
					component5.texture = (Texture)obj;
					component5.enabled = true;
				});
				roleIdList.Add(roleInfo.roleId);
				role.gameObject.SetActive(true);
				modelIdList.Add((byte)EstablishData.GetInstance.GetModel((byte)roleInfo.modelId));
				role.GetComponent<Toggle>().interactable = true;
				// A strict comparison, so on equal times the earlier slot wins.
				if (roleInfo.lastLoginTime.CompareTo(minValue) > 0)
				{
					b = b2;
					minValue = roleInfo.lastLoginTime;
				}
				continue;
			}
			role.GetComponent<Toggle>().isOn = false;
			role.GetComponent<Toggle>().interactable = false;
			role.Find("Name").GetComponent<Text>().text = "";
			role.Find("Level").GetComponent<Text>().text = "";
			role.Find("School").GetComponent<Text>().text = "";
			role.Find("Icon").GetComponent<UICircle>().enabled = false;
		}
		component.allowSwitchOff = false;
		if (bSelectLastLoginRole)
		{
			if (b != 99)
			{
				Toggle component3 = transform.Find($"SelectRoleLayer/RoleList/Viewport/Content/{b}").GetComponent<Toggle>();
				// Setting isOn to its current value would not raise onValueChanged, so an
				// already-on toggle is invoked by hand to refresh the buttons and model.
				if (component3.isOn)
				{
					component3.onValueChanged.Invoke(true);
				}
				else
				{
					component3.isOn = true;
				}
			}
			JumpToLayer(0, -1, ScreenArea.Screen_PartI);
		}
		// With no roles at all, the create layer opens at once.
		if (listRole.Count == 0)
		{
			OnCreateRole();
		}
	}

	public override void FingerDown(int nFingerClick, int nID)
	{
		AudioManager.PlayAudio("Sound/System/back");
		// The main-menu check is taken before the return event fires, so OnBack runs only if the
		// press began on the main menu.
		bool num = IsMainMenu(ScreenArea.Screen_PartI);
		screenList[0].TriggerReturnEvent();
		if (num)
		{
			OnBack();
		}
	}

	/// <summary>
	/// Registers the spoken gesture menu in this order; the role list element takes roleIdList as
	/// its items.
	/// </summary>
	public override void AddComponentTts()
	{
		CreateMainMenuElement("进入游戏", "Enter the game", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, startGameBtn);
		CreateMainDynamicElement("角色列表", "Roles list", delegate(DGCallbackParams param)
		{
			Toggle val = role[param.Index];
			if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
			{
				// Empty slots are spoken as "Empty"; filled slots read the name, school and level
				// already shown, plus the delete-after time when a deletion is pending.
				if (!val.interactable)
				{
					PlatformAdaptManage.GetInstance.PlayTextSound("空", "Empty");
					return;
				}
				string text = ((!UseEnglish) ? $"{val.transform.Find("Name").GetComponent<Text>().text}，{val.transform.Find("School").GetComponent<Text>().text}，{val.transform.Find("Level").GetComponent<Text>().text}" : $"{val.transform.Find("Name").GetComponent<Text>().text}, {val.transform.Find("School").GetComponent<Text>().text}, {val.transform.Find("Level").GetComponent<Text>().text}");
				RoleInfo roleInfo = listRole[param.Index];
				if (DateTime.MinValue < roleInfo.dtCanDelRole)
				{
					text += ((!UseEnglish) ? ",可以在" + roleInfo.dtCanDelRole + " 后删除" : (", It can be deleted after " + roleInfo.dtCanDelRole));
				}
				PlatformAdaptManage.GetInstance.PlayTextSound(text, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
			}
			else if (param.Type == ActionCallBackUpdate.Update_cb_function && val.interactable)
			{
				val.isOn = true;
				JumpToLayer(0, 0, ScreenArea.Screen_PartI);
			}
		}, roleIdList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				// Slot 0 is filled first, so a disabled slot 0 means the list is empty.
				if (!role[0].interactable)
				{
					cb.SoundString = ((!UseEnglish) ? "角色列表空" : "Roles list is empty");
				}
				else
				{
					Transform obj = transform.Find($"SelectRoleLayer/RoleList/Viewport/Content/{curSelectRole}");
					cb.SoundString = ((!UseEnglish) ? $"角色列表，已选择{obj.Find("Name").GetComponent<Text>().text}，{obj.Find("School").GetComponent<Text>().text}，{obj.Find("Level").GetComponent<Text>().text}" : $"Roles list, selected {obj.Find("Name").GetComponent<Text>().text}, {obj.Find("School").GetComponent<Text>().text}, {obj.Find("Level").GetComponent<Text>().text}");
				}
			}
		}), null, transform.Find("SelectRoleLayer/RoleList"));
		CreateMainMenuElement("创建角色", "Create a role", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, createRoleBtn);
		CreateMainMenuElement(AccountId.text, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, AccountId);
		CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				// Speaks the delete button's current text, so the spoken label follows the three
				// states set by CurSelectRole.
				cb.SoundString = delRoleBtnText.text;
			}
			else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function && delRoleBtn.interactable)
			{
				OnDelRole();
			}
		}), ScreenArea.Screen_PartI, null, delRoleBtn);
		CreateMainMenuElement("取消删除", "Cancel deletion", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btnCancelDelRole);
		CreateMainMenuElement("转移角色", "Role transition", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btnRoleChangeAccount);
		CreateMainMenuElement("解决卡机", "Resolve jam", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, btnResolveJam);
	}

	private void OnDelRole()
	{
		if (roleIdList.Count <= curSelectRole)
		{
			GameBase.Msg("请先选择要删除的角色", "Please select the role to be deleted first");
			return;
		}
		RoleInfo roleInfo = listRole[curSelectRole];
		DateTime dateTime = DateTime.UtcNow.AddHours(8.0);
		// Inside the waiting period this only reports the time left, for example "1 days, 2 hours,
		// 3 minutes, and 4 seconds". Otherwise, with no pending deletion or the period over, it
		// asks for the bank password.
		if (DateTime.MinValue < roleInfo.dtCanDelRole && dateTime < roleInfo.dtCanDelRole)
		{
			TimeSpan timeSpan = roleInfo.dtCanDelRole - dateTime;
			GameBase.Msg(timeSpan.Days + "天" + timeSpan.Hours + "小时" + timeSpan.Minutes + "分钟" + timeSpan.Seconds + "秒后可以删除", $"It can be deleted after {timeSpan.Days} days, {timeSpan.Hours} hours, {timeSpan.Minutes} minutes, and {timeSpan.Seconds} seconds");
		}
		else
		{
			GameBase.CreateInputSure(delegate(InputSureLayer obj)
			{
				obj.Tip = ((!UseEnglish) ? "请输入银行密码" : "Please enter your bank password");
				obj.inputTtsName = ((!UseEnglish) ? "银行密码" : "Bank password");
				obj.Input.contentType = InputField.ContentType.Password;
				obj.OnSure = delegate
				{
					// The trimmed input is hashed with GlobalMethod.EncryptData and stored for the
					// later confirm or cancel. curSelectRole is read when Sure is pressed, not
					// when the dialog opened.
					s_strDelRoleBankPwdMd5 = GlobalMethod.EncryptData(obj.Input.text.Trim());
					UserLoginEnc.SetRolePreDelete((uint)roleIdList[curSelectRole], s_strDelRoleBankPwdMd5);
				};
			});
		}
	}

	internal void OnSetRolePreDeleteOk(int nConfirmDelSecs, uint uRoleId)
	{
		// Ignored unless the reported id is still the selected role.
		if (roleIdList.Count <= curSelectRole || roleIdList[curSelectRole] != uRoleId)
		{
			return;
		}
		RoleInfo roleInfo = listRole[curSelectRole];
		string name = roleInfo.name;
		// With positive seconds, the allowed time becomes now in UTC+8 plus nConfirmDelSecs; 86400
		// gives the same time tomorrow. Reassigning CurSelectRole then switches the buttons to the
		// countdown state.
		if (0 < nConfirmDelSecs)
		{
			DateTime value = DateTime.UtcNow;
			value = value.AddHours(8.0);
			DateTime dateTime = value.AddSeconds(nConfirmDelSecs);
			Debug.Assert(DateTime.MinValue == roleInfo.dtCanDelRole);
			roleInfo.dtCanDelRole = dateTime;
			GameBase.Msg(name + " 可以在 " + dateTime.ToString("北京时间yyyy年MM月dd日HH点mm分") + " 之后删除", "The role named " + name + " can be deleted after " + dateTime.ToString("yyyy/MM/dd HH:mm") + " (Beijing Time).");
			CurSelectRole = curSelectRole;
		}
		else
		{
			// At zero or below, a confirm dialog appears: yes confirms the deletion, no cancels
			// it, and both use the stored hash.
			GameBase.CreateMakeSure(name + " 现在可以立刻删除，是否要删除？", delegate
			{
				UserLoginEnc.ConfiremRolePreDelete(uRoleId, s_strDelRoleBankPwdMd5);
			}, delegate
			{
				UserLoginEnc.CancelRolePreDelete(uRoleId, s_strDelRoleBankPwdMd5);
			}, name + " can be deleted immediately. Do you want to delete it?");
		}
	}

	internal void OnDelRoleOk(uint uRoleId)
	{
		if (roleIdList.Count > curSelectRole && roleIdList[curSelectRole] == uRoleId)
		{
			// The name is read before removal. SetRoleInfo rebuilds modelIdList and reselects the
			// last-login role.
			GameBase.Msg(listRole[curSelectRole].name + " 已删除", listRole[curSelectRole].name + " has been deleted.");
			roleIdList.RemoveAt(curSelectRole);
			listRole.RemoveAt(curSelectRole);
			SetRoleInfo();
		}
	}

	private void OnCancelDelRole()
	{
		if (roleIdList.Count <= curSelectRole)
		{
			GameBase.Msg("请先选择要取消删除的角色", "Please first select the role you want to cancel the deletion of.");
			return;
		}
		// Same password prompt as OnDelRole, but this hash is not stored.
		GameBase.CreateInputSure(delegate(InputSureLayer obj)
		{
			obj.Tip = ((!UseEnglish) ? "请输入银行密码" : "Please enter your bank password");
			obj.inputTtsName = ((!UseEnglish) ? "银行密码" : "Bank password");
			obj.Input.contentType = InputField.ContentType.Password;
			obj.OnSure = delegate
			{
				UserLoginEnc.CancelRolePreDelete((uint)roleIdList[curSelectRole], GlobalMethod.EncryptData(obj.Input.text.Trim()));
			};
		});
	}

	private void OnRoleChangeAccount()
	{
		// The selected RoleInfo is handed to TransferRoleLayer once that scene has loaded.
		RoleInfo role = listRole[curSelectRole];
		GameEnvironment.GetInstance.LoadScene("TransferRole", false, false, delegate(GameObject go)
		{
			go.GetComponent<TransferRoleLayer>().role = role;
		}, false);
	}

	internal void OnCancelPreDelRoleOk(uint uRoleId)
	{
		if (roleIdList.Count <= curSelectRole || roleIdList[curSelectRole] != uRoleId)
		{
			return;
		}
		Debug.Assert(listRole.Count == roleIdList.Count);
		if (listRole.Count == roleIdList.Count)
		{
			RoleInfo roleInfo = listRole[curSelectRole];
			GameBase.Msg(roleInfo.name + " 已取消删除", "The deletion of " + roleInfo.name + " has been canceled.");
			// Clears the pending time, redraws without moving the selection, then reassigns the
			// index to restore the start and delete buttons.
			roleInfo.dtCanDelRole = DateTime.MinValue;
			SetRoleInfo(false);
			CurSelectRole = curSelectRole;
		}
	}

	internal void OnTransferRoleOk(uint uRoleId)
	{
		if (roleIdList.Count > curSelectRole && roleIdList[curSelectRole] == uRoleId)
		{
			Debug.Assert(listRole.Count == roleIdList.Count);
			if (listRole.Count == roleIdList.Count)
			{
				GameBase.Msg(listRole[curSelectRole].name + " 已转移", listRole[curSelectRole].name + " has been transferred");
				// Removes the transferred role from both lists, as OnDelRoleOk does, then
				// rebuilds.
				roleIdList.RemoveAt(curSelectRole);
				listRole.RemoveAt(curSelectRole);
				SetRoleInfo();
			}
		}
	}

	private void OnResolveJam()
	{
		// The role is taken when the button is pressed; the confirm dialog's yes sends
		// RoleResolveJam with that role's id.
		RoleInfo role = listRole[curSelectRole];
		GameBase.CreateMakeSure("角色进入地图进度卡在百分之0等情况可通过此功能解决。如果跨服卡住，返回登录界面后重新登录即可。", delegate
		{
			UserLoginEnc.RoleResolveJam((uint)role.roleId);
		}, null, "This feature can be used to resolve issues such as the role getting stuck at 0% progress on the map. If you encounter a cross-server issue, simply return to the login screen and log in again.");
	}
}
