/*
 * Drives the create-character screen, where the player picks a school, a gender and a name, then
 * submits them through CreateRoleEnc.CreateRole. Toggle listeners and the gesture/TTS menu
 * callbacks both write curSchool and curGender through setters, and each setter reloads the
 * preview model via SetModel. Initi must run before the layer is enabled, because OnEnable already
 * uses the cached components. The gesture menu lists schools in the order 1, 3, 2, 4, 5, so the
 * toggle-to-id mapping and JumpToSelectSchool both swap ids 2 and 3. OnBack hides this layer and
 * reactivates the sibling select-role layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateRoleLayer : GameBase
{
	/// <summary>
	/// School id from 1 to 5, written only by the toggle listeners, the school callbacks and
	/// OnEnable.
	/// </summary>
	byte curSchool = 1;
	/// <summary>
	/// Gender code: the male toggle writes 1 and the female toggle writes 0, which is why the model
	/// index formula subtracts it.
	/// </summary>
	byte curGender = 1;

	Toggle schoolOneTgl;
	Toggle schoolTwoTgl;
	Toggle schoolThreeTgl;
	Toggle schoolFourTgl;
	Toggle schoolFiveTgl;

	Toggle maleTgl;
	Toggle femaleTgl;

	Button okBtn;
	Button closeBtn;

	Text desText;
	InputField roleNameInput;

    /// <summary>
    /// Write-only setter that updates the description text and the preview model; it reads desText,
    /// so Initi must have run first.
    /// </summary>
    byte CurSchool
	{
		set
		{
			curSchool = value;
			desText.text = EstablishData.GetInstance.GetSchoolDes(value);
			// Model index = school * 2 - gender, which gives one distinct index per school and
			// gender pair from 1 to 10; for example, school 3 with male (1) gives 5 and with
			// female (0) gives 6.
			SetModel((byte)EstablishData.GetInstance.GetModel((byte)(curSchool * 2 - curGender)));
		}
	}

    /// <summary>
    /// Keeps the current school and recomputes the model index with the new gender, using the same
    /// formula as CurSchool.
    /// </summary>
    byte CurGender{
		set
		{
			curGender = value;
			SetModel((byte)EstablishData.GetInstance.GetModel((byte)(curSchool * 2 - curGender)));
		}
	}

    /// <summary>
    /// Id of the gesture sub-menu holding gender, name and create entries; school callbacks jump
    /// into it after a school is chosen.
    /// </summary>
    int selectGenderMenuId;

    /// <summary>
    /// Resets the school to 1 each time the layer is shown, but leaves curGender as it was; it does
    /// not change any toggle's isOn state.
    /// </summary>
    void OnEnable ()
	{
        AddGesturesListener(this);
        CurSchool = 1;
        PlatformAdaptManage.GetInstance.PlayTextSound("请选择一个门派", "Please choose a faction");
    }

    void OnDisable()
    {
        RemoveGesturesListener(this);
    }


    /// <summary>
    /// Caches child components by hierarchy path and wires their listeners; any renamed child makes
    /// Find return null and breaks every later call.
    /// </summary>
    public void Initi()
    {
		schoolOneTgl = transform.Find("SchoolList/1").GetComponent<Toggle>();
		schoolTwoTgl = transform.Find("SchoolList/2").GetComponent<Toggle>();
		schoolThreeTgl = transform.Find("SchoolList/3").GetComponent<Toggle>();
		schoolFourTgl = transform.Find("SchoolList/4").GetComponent<Toggle>();
		schoolFiveTgl = transform.Find("SchoolList/5").GetComponent<Toggle>();
		maleTgl = transform.Find("Male").GetComponent<Toggle>();
		femaleTgl = transform.Find("Female").GetComponent<Toggle>();
		okBtn = transform.Find("StartCreateBtn").GetComponent<Button>();
		closeBtn = transform.Find("CancelBtn").GetComponent<Button>();
		desText = transform.Find("DesBg/Des").GetComponent<Text>();
		roleNameInput = transform.Find("RoleNameInput").GetComponent<InputField>();

		// onValueChanged also fires when a toggle turns off, so the isOn check makes only the
		// newly selected toggle update the state.
		schoolOneTgl.onValueChanged.AddListener(a =>
		{
			if (schoolOneTgl.isOn)
			{
                CurSchool = 1;
            }
		});

		// The second toggle maps to school id 3 and the third to id 2, matching the order used in
		// AddComponentTts.
		schoolTwoTgl.onValueChanged.AddListener(a =>
		{
			if (schoolTwoTgl.isOn)
			{
                CurSchool = 3;
            }
		});

		schoolThreeTgl.onValueChanged.AddListener(a =>
		{
			if (schoolThreeTgl.isOn)
			{
                CurSchool = 2;
            }
		});
		schoolFourTgl.onValueChanged.AddListener(a =>
		{
			if (schoolFourTgl.isOn)
			{
                CurSchool = 4;
            }
		});
		schoolFiveTgl.onValueChanged.AddListener(a =>
		{
			if (schoolFiveTgl.isOn)
			{
                CurSchool = 5;
            }
		});
		// Gender toggles go through CurGender, so switching gender also reloads the preview model.
		maleTgl.onValueChanged.AddListener(a =>
		{
			if (maleTgl.isOn)
			{
				CurGender = 1;
            }
		});
		femaleTgl.onValueChanged.AddListener(a =>
		{
			if (femaleTgl.isOn)
			{
				CurGender = 0;
            }
		});

		okBtn.onClick.AddListener(() =>
		{
            // An empty name shows a message and stops before any character check or create
            // request.
            if (roleNameInput.text == "")
            {
				Msg("请先输入角色名", "Please enter the role name first", true);
				return;
            }

            string inputStr = roleNameInput.text;
            // Only ASCII digits (48–57), ASCII letters (65–90, 97–122) and CJK unified ideographs
            // (19968–40869) pass; for example, "Ab1" passes, while a space (32) or '_' (95)
            // rejects the whole name.
            for (int i = 0; i < inputStr.Length; i++)
            {
                int number = (int)inputStr[i];

                //数字 字母 中文
                if (number < 48 || (number > 57 && number < 65) || (number > 90 && number < 97) || (number > 122 && number < 19968) || (number > 40869))
                {
                    Msg("角色名中包含非法字符", "The role name contains illegal characters", true);
                    return;
                }
            }
            // Sends the stored field values rather than the setters' inputs, so the request uses
            // the last toggle or callback choice.
            CreateRoleEnc.CreateRole(curSchool, curGender, roleNameInput.text);
		});

		closeBtn.onClick.AddListener(() =>
		{
            OnBack();
		});
	}

	/// <summary>
	/// Loads the model from the "Roles" asset group by its numeric name and hands it to the
	/// RoleImage UICamera in the completion callback.
	/// </summary>
	void SetModel(byte modelID)
	{
		GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", modelID.ToString(),
		(UnityEngine.Object obj) =>
		{
			transform.parent.Find("RoleImage").GetComponent<UICamera>().SetRole(obj as GameObject, -50);
        });
	}

    /// <summary>
    /// Hides this layer, shows the SelectRoleLayer sibling and asks the parent's SelectRoleLayer
    /// component to redisplay the current role.
    /// </summary>
    void OnBack()
    {
        gameObject.SetActive(false);
        transform.parent.Find("SelectRoleLayer").gameObject.SetActive(true);
        transform.parent.GetComponent<SelectRoleLayer>().ShowCurRole();
    }

    /// <summary>
    /// Reads IsMainMenu before triggering the return event, so the decision to leave the layer
    /// reflects the menu state before the return takes effect.
    /// </summary>
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back");
        bool jump = IsMainMenu(ScreenArea.Screen_PartI);
        screenList[0].TriggerReturnEvent();
        if (jump)
        {
            OnBack();
        }
    }

    /// <summary>
    /// Registers one main-menu entry per school in the order 1, 3, 2, 4, 5, so each entry's index
    /// matches its toggle's position on screen.
    /// </summary>
    public override void AddComponentTts()
    {
        CreateMainMenuElement(EstablishData.GetInstance.GetSchoolNameBySchoolId(1), "", GesturesActionType.AT_CALLBACKTEXT, oneCallBack, ScreenArea.Screen_PartI, null, schoolOneTgl.transform);
        CreateMainMenuElement(EstablishData.GetInstance.GetSchoolNameBySchoolId(3), "", GesturesActionType.AT_CALLBACKTEXT, twoCallBack, ScreenArea.Screen_PartI, null, schoolTwoTgl.transform);
        CreateMainMenuElement(EstablishData.GetInstance.GetSchoolNameBySchoolId(2), "", GesturesActionType.AT_CALLBACKTEXT, threeCallBack, ScreenArea.Screen_PartI, null, schoolThreeTgl.transform);
        CreateMainMenuElement(EstablishData.GetInstance.GetSchoolNameBySchoolId(4), "", GesturesActionType.AT_CALLBACKTEXT, fourCallBack, ScreenArea.Screen_PartI, null, schoolFourTgl.transform);
        CreateMainMenuElement(EstablishData.GetInstance.GetSchoolNameBySchoolId(5), "", GesturesActionType.AT_CALLBACKTEXT, fiveCallBack, ScreenArea.Screen_PartI, null, schoolFiveTgl.transform);

        // Creates a silent container entry whose children are the gender, name and create items;
        // the callbacks jump into it by its id.
        selectGenderMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        CreateMenuElement(selectGenderMenuId, "性别男", "Male", GesturesActionType.AT_CALLBACKTEXT, maleCallBack, ScreenArea.Screen_PartI, null, maleTgl);
        CreateMenuElement(selectGenderMenuId, "性别女", "Female", GesturesActionType.AT_CALLBACKTEXT, femaleCallBack, ScreenArea.Screen_PartI, null, femaleTgl);
        CreateMenuElement(selectGenderMenuId, "角色名", "Role name", GesturesActionType.AT_CALLBACKTEXT, playerNameCallBack, ScreenArea.Screen_PartI, null, roleNameInput);
        CreateMenuElement(selectGenderMenuId, "创建角色", "Create role", GesturesActionType.AT_CALLBACKTEXT, okCallBack, ScreenArea.Screen_PartI, null, okBtn);
    }


    /// <summary>
    /// Provides the spoken name and description on a sound-text request; on a function request it
    /// selects the toggle, whose listener updates the school and model, and moves to the gender
    /// menu.
    /// </summary>
    void oneCallBack(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = EstablishData.GetInstance.GetSchoolNameBySchoolId(1) + ": " + EstablishData.GetInstance.GetSchoolDes(1);
            return;
        }
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            schoolOneTgl.isOn = true;
            PlatformAdaptManage.GetInstance.PlayTextSound("已选择玉虚山，请选择性别", "Selected " + EstablishData.GetInstance.GetSchoolNameBySchoolId(1) + ", Please select gender");
            JumpToLayer(selectGenderMenuId, -1);
        }
    }

    /// <summary>
    /// Handles school id 3, the second on-screen entry, in the same way as oneCallBack.
    /// </summary>
    void twoCallBack(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = EstablishData.GetInstance.GetSchoolNameBySchoolId(3) + ": " + EstablishData.GetInstance.GetSchoolDes(3);
            return;
        }
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            schoolTwoTgl.isOn = true;
            PlatformAdaptManage.GetInstance.PlayTextSound("已选择潮音湖，请选择性别", "Selected " + EstablishData.GetInstance.GetSchoolNameBySchoolId(3) + ", Please select gender");
            JumpToLayer(selectGenderMenuId, -1);
        }
    }

    /// <summary>
    /// Handles school id 2, the third on-screen entry.
    /// </summary>
    void threeCallBack(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = EstablishData.GetInstance.GetSchoolNameBySchoolId(2) + ": " + EstablishData.GetInstance.GetSchoolDes(2);
            return;
        }
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            schoolThreeTgl.isOn = true;
            PlatformAdaptManage.GetInstance.PlayTextSound("已选择月华林，请选择性别", "Selected " + EstablishData.GetInstance.GetSchoolNameBySchoolId(2) + ", Please select gender");
            JumpToLayer(selectGenderMenuId, -1);
        }
    }

    void fourCallBack(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = EstablishData.GetInstance.GetSchoolNameBySchoolId(4) + ": " + EstablishData.GetInstance.GetSchoolDes(4);
            return;
        }
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            schoolFourTgl.isOn = true;
            PlatformAdaptManage.GetInstance.PlayTextSound("已选择火云山，请选择性别", "Selected " + EstablishData.GetInstance.GetSchoolNameBySchoolId(4) + ", Please select gender");
            JumpToLayer(selectGenderMenuId, -1);
        }
    }

    void fiveCallBack(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = EstablishData.GetInstance.GetSchoolNameBySchoolId(5) + ": " + EstablishData.GetInstance.GetSchoolDes(5);
            return;
        }
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            schoolFiveTgl.isOn = true;
            PlatformAdaptManage.GetInstance.PlayTextSound("已选择无尘洞，请选择性别", "Selected " + EstablishData.GetInstance.GetSchoolNameBySchoolId(5) + ", Please select gender");
            JumpToLayer(selectGenderMenuId, -1);
        }
    }

    /// <summary>
    /// Activating the entry selects the toggle; a down action returns focus to the currently chosen
    /// school entry.
    /// </summary>
    void maleCallBack(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            maleTgl.isOn = true;
            PlatformAdaptManage.GetInstance.PlayTextSound("已选择", "Selected");            
            return;
        }
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            JumpToSelectSchool();
        }
    }

    void femaleCallBack(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            femaleTgl.isOn = true;
            PlatformAdaptManage.GetInstance.PlayTextSound("已选择", "Selected");
            return;
        }
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            JumpToSelectSchool();
        }
    }
    /// <summary>
    /// The name entry only handles the down action; text entry itself is left to the linked
    /// InputField.
    /// </summary>
    void playerNameCallBack(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            JumpToSelectSchool();
        }
    }

    /// <summary>
    /// Activating the entry invokes the button's own click handler, so gesture users get the same
    /// name checks and create request.
    /// </summary>
    void okCallBack(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            okBtn.onClick.Invoke();
            return;
        }
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            JumpToSelectSchool();
        }
    }

    /// <summary>
    /// Converts a school id to its main-menu index under the 1, 3, 2, 4, 5 order by swapping
    /// indices 1 and 2; for example, school 3 gives index 2, which becomes 1, the second entry.
    /// </summary>
    void JumpToSelectSchool()
    {
        int index = curSchool - 1;
        if (index == 1)
        {
            index = 2;
        }
        else if (index == 2)
        {
            index = 1;
        }
        JumpToLayer(0, index);
    }

}
