/*
 * Shows the skills one equipment type can roll, lets the player tick exactly two of them as wish
 * targets, and returns that pair through a callback once the player confirms the cost.
 * SetWishSkill stores the equipment type, the current pair and the callback. Init then reads them
 * to title the panel and order the list, so SetWishSkill has to run before Init for them to take
 * effect. wishSkillList is the shared selection: row toggles add and remove ids, the wish button
 * checks it, and the spoken-menu handlers read it and flip the same toggles.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;

public class PetSkillListLayer : GameBase
{
    /// <summary>
    /// Picks the title word and the skill list in Init: 21 and 22 each get their own title, and
    /// every other value uses the armor title. The value stays 21 when SetWishSkill is not called
    /// first.
    /// </summary>
    public byte equipType = 21;
    List<int> skillList;
    UIWarpContent skillListUIWarpContent;
    List<int> wishSkillList = new List<int>();//许愿值选中的技能
    /// <summary>
    /// The pair already wished for, 0 when there is none. Init sorts these ids to the top, and
    /// OnClickWishBtn compares the new selection against them.
    /// </summary>
    int _wishSkill1, _wishSkill2;
    Action<List<int>> _callback;

    /// <summary>
    /// The pair is preselected only when both ids are nonzero; value is shown as given in the
    /// Bg/Value text.
    /// </summary>
    public void SetWishSkill(byte equipType, int wishSkill1, int wishSkill2, byte value, Action<List<int>> callback)
    {
        this.equipType = equipType;
        _wishSkill1 = wishSkill1;
        _wishSkill2 = wishSkill2;
        if (_wishSkill1 != 0 && _wishSkill2 != 0)
        {
            wishSkillList.Add(wishSkill1);
            wishSkillList.Add(wishSkill2);
        }
        _callback = callback;
        transform.Find("Bg/Value").GetComponent<Text>().text = UseEnglish ? ("Current Wish Value: " + value) : ("当前许愿值: " + value);
    }

    public override void Init()
    {
        transform.Find("Bg/closeBtn").GetComponent<Button>().onClick.AddListener(() => { Destroy(gameObject); });
        var type = equipType == 21 ? (UseEnglish ? "Collar" : "项圈") : (equipType == 22 ? (UseEnglish ? "Amulet" : "护符") : (UseEnglish ? "Armor" : "防具"));
        transform.Find("Bg/Title").GetComponent<Text>().text = UseEnglish ? "Wishing for Skills of " + type : (type + "转换技能许愿");

        // OrderBy on a bool sorts false first, so the first wished skill leads, then the second,
        // then the rest in table order because LINQ ordering is stable. For example, [5,7,9] with
        // wishes 9 and 7 becomes [9,7,5].
        skillList = EquipData.GetInstance.GetChangeSkillList(equipType).OrderBy(x => x != _wishSkill1).ThenBy(x => x != _wishSkill2).ToList();

        skillListUIWarpContent = transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>();
        skillListUIWarpContent.onInitializeItem = OnInitSkillListItem;
        skillListUIWarpContent.Init(skillList.Count);

        transform.Find("Bg/WishBtn").GetComponent<Button>().onClick.AddListener(OnClickWishBtn);
        // Only the English text is set here; otherwise the tips text already in the layout is
        // kept.
        if (UseEnglish)
            transform.Find("Bg/Tips").GetComponent<Text>().text = "You can cost 200 Immortal stones to choose two skills you want to wish for. When two skills are appearanced after rerolling, if they are not the two skills you wished for, your wish value will increase by 1. When your wish value reaches the maximum of 36, the next rerolling will definitely result in the two skills you wished for. After the two skills you wished for appear, your wish value will be reset to zero.";
    }

    /// <summary>
    /// The checks run in order. Nothing wished before and nothing picked closes the panel. Any
    /// count other than two keeps it open with a prompt. An unchanged pair closes it without
    /// calling back. Only a new pair reaches the confirmation.
    /// </summary>
    void OnClickWishBtn()
    {
        if (_wishSkill1 == 0 && _wishSkill2 == 0 && wishSkillList.Count == 0)
        {
            Msg("未许愿", "No wish", true);
            Destroy(gameObject);
            return;
        }
        if (wishSkillList.Count != 2)
        {
            Msg("请选择两个技能进行许愿", "Please select two skills to wish for", true);
            return;
        }
        if (wishSkillList.Contains(_wishSkill1) && wishSkillList.Contains(_wishSkill2))
        {
            Msg("许愿技能未变化", "Wishing skills not change", true);
            Destroy(gameObject);
            return;
        }
        var skill1 = SkillData.GetInstance.GetName(wishSkillList[0]);
        var skill2 = SkillData.GetInstance.GetName(wishSkillList[1]);
        // The callback runs only from the confirm handler and receives wishSkillList itself, not a
        // copy, just before the panel is destroyed.
        Global.GetInstance.Fairyland.UseItemPasswordSure(string.Format("你确定要花费200仙石将{0}和{1}作为许愿技能吗？", skill1, skill2), t =>
        {
            _callback?.Invoke(wishSkillList);
            Destroy(gameObject);
        }, false, string.Format("Are you sure you want to spend 200 immortal stones to use {0} and {1} as wish skills?", skill1, skill2));
    }

    void OnInitSkillListItem(GameObject go, int dataIndex)
    {
        go.transform.Find("Name").GetComponent<Text>().text = SkillData.GetInstance.GetName(skillList[dataIndex]);
        go.transform.Find("Des").GetComponent<Text>().text = SkillData.GetInstance.GetDec(skillList[dataIndex]);
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", SkillData.GetInstance.GetIcon(skillList[dataIndex]).ToString(), (obj) => { if (go != null) { go.transform.Find("Icon").GetComponent<Image>().sprite = (obj as Sprite); } });

        var tgl = go.GetComponent<Toggle>();
        // Rows are reused for different data indexes, so the old listener, bound to another index,
        // is removed before isOn is set. Otherwise setting isOn would fire it and add or remove
        // the wrong skill.
        tgl.onValueChanged.RemoveAllListeners();
        tgl.isOn = wishSkillList.Contains(skillList[dataIndex]);
        tgl.onValueChanged.AddListener(isOn =>
        {
            if (isOn)
            {
                wishSkillList.Add(skillList[dataIndex]);
            }
            else
            {
                wishSkillList.Remove(skillList[dataIndex]);
            }
            // Setting isOn to false re-enters this listener with isOn false, which removes the
            // skill just added. Picking a third skill goes from 2 to 3 entries and then back to 2,
            // with the third row unticked.
            if (wishSkillList.Count > 2)
            {
                Msg("最多选择两个技能进行许愿", "You can only wish for two skills at most", true);
                tgl.isOn = false;
            }
        });
    }

    #region TTS讲解

    public override void AddComponentTts()
    {
        //Tips
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, OnTipsGesture, ScreenArea.Screen_PartI, null, transform.Find("Bg/Tips"));
        //Value
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, OnValueGesture, ScreenArea.Screen_PartI, null, transform.Find("Bg/Value"));
        //skillList
        CreateMainDynamicElement("", "", (param) =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // The prefix is null when the skill is not selected, and concatenating null adds
                // nothing, so only the name and description are spoken.
                PlatformAdaptManage.GetInstance.PlayTextSound((wishSkillList.Contains(skillList[param.Index]) ? (UseEnglish ? "Wished, " : "已许愿") : null) + SkillData.GetInstance.GetName(skillList[param.Index]) + ": " + SkillData.GetInstance.GetDec(skillList[param.Index]));
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // Flipping the row's Toggle goes through the listener set in OnInitSkillListItem,
                // so spoken selection keeps the same two-skill limit as tapping. The row is found
                // by the name ScrollItem plus the data index.
                var tgl = skillListUIWarpContent.transform.Find(string.Format("Content/ScrollItem{0}", param.Index)).GetComponent<Toggle>();
                tgl.isOn = !tgl.isOn;
            }
        }, skillList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, OnSkillListGesture, null, skillListUIWarpContent);
        //确定许愿
        CreateMainMenuElement("确定许愿", "Confirm to wish", GesturesActionType.AT_CALLBACKTEXT, OnWishBtnGesture, ScreenArea.Screen_PartI, null, transform.Find("Bg/WishBtn").GetComponent<Button>());
    }

    private void OnTipsGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = transform.Find("Bg/Tips").GetComponent<Text>().text;
        }
    }

    private void OnValueGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = transform.Find("Bg/Value").GetComponent<Text>().text;
        }
    }

    private void OnSkillListGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            string skill = null;
            // skill starts as null, and += on null yields just the added text. It therefore stays
            // null only when nothing is selected, which chooses the "none selected" wording.
            if (wishSkillList.Count > 0) skill += SkillData.GetInstance.GetName(wishSkillList[0]);
            if (wishSkillList.Count > 1) skill += (UseEnglish ? " and " : "、") + SkillData.GetInstance.GetName(wishSkillList[1]);
            if (skill == null)
                skill = UseEnglish ? "No wishing skills selected" : "未选择许愿技能";
            else
                skill = UseEnglish ? "Wishing skills selected: " + skill : "已选择的许愿技能：" + skill;
            // Speaks directly instead of filling cb.SoundString as the other handlers do.
            PlatformAdaptManage.GetInstance.PlayTextSound(PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Skill list, {0}, click to select wishing skills", skill) : string.Format("技能列表，{0}，点击选择许愿技能", skill));
        }
    }

    private void OnWishBtnGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            // Spoken confirmation runs the same checks and confirmation dialog as the button.
            OnClickWishBtn();
        }
    }
    #endregion
}
