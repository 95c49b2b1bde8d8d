/*
 * Shows a scrollable list of skills, each with name, description and icon, plus a voice menu that
 * reads an entry aloud. Init builds the fixed skill id list, and the scroll widget fills each
 * visible item through OnInitSkillListItem. GetSkillDes supplies the text used both on screen and
 * in speech. The close button and any finger-down gesture both destroy the layer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipSkillListLayer : GameBase
{
    private List<int> skillList = null;
    private UIWarpContent skillListUIWarpContent = null;
    public override void Init()
    {
        transform.Find("Bg/closeBtn").GetComponent<Button>().onClick.AddListener(delegate () {
            Destroy(gameObject);
        });

        skillList = new List<int>();
        // Walks ids 100001 to 100046 but jumps from 100014 straight to 100016, so 100014 and
        // 100015 are never added and the list holds 44 ids.
        for (int skillId = 100001; skillId <= 100046; ++skillId)
        {
            if (skillId == 100014)
            {
                skillId = 100016;
            }
            skillList.Add(skillId);
        }
        skillListUIWarpContent = transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>();
        // The item callback is set before Init so that items created during Init are already
        // filled in.
        skillListUIWarpContent.onInitializeItem = OnInitSkillListItem;
        skillListUIWarpContent.Init(skillList.Count);
    }

    private void OnInitSkillListItem(GameObject go, int dataIndex)
    {
        go.transform.Find("Name").GetComponent<Text>().text = SkillData.GetInstance.GetName(skillList[dataIndex]);
        go.transform.Find("Des").GetComponent<Text>().text = GetSkillDes(skillList[dataIndex]);
        // The icon loads asynchronously, so the sprite is assigned only when the callback runs.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", SkillData.GetInstance.GetIcon(skillList[dataIndex]).ToString(), delegate (Object obj) {
            // Unity's overloaded null check is true once the item object has been destroyed, so a
            // load that finishes after the layer closes does not touch it.
            if (go != null)
            {
                go.transform.Find("Icon").GetComponent<Image>().sprite = (Sprite)obj;
            }
        });
    }

    string GetSkillDes(int skillId)
    {
        // The description is followed by the EP cost, for example "desc, consumes 20 EP" in
        // English or the Chinese equivalent otherwise.
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            return string.Format("{0}, consumes {1} EP", SkillData.GetInstance.GetDec(skillId), SkillData.GetInstance.GetCostEp(skillId));
        }
        else
        {
            return string.Format("{0}，消耗斗气{1}", SkillData.GetInstance.GetDec(skillId), SkillData.GetInstance.GetCostEp(skillId));
        }
    }

    override public void AddComponentTts()
    {
        // Binds the speech menu to skillList and the scroll widget; on a sound-text update it
        // speaks the name and description of the entry at param.Index.
        int id = CreateMainDynamicElement("", "", (param) =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(SkillData.GetInstance.GetName(skillList[param.Index]) + ": " + GetSkillDes(skillList[param.Index]));
            }
        }, skillList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, skillListUIWarpContent);
        JumpToLayer(id);
    }

    public override void FingerDown(int nFingerClick, int nID)
    {
        // Any finger-down closes the layer after the back sound, whatever the finger count or id.
        AudioManager.PlayAudio("Sound/System/back");
        Destroy(gameObject);
    }
}
