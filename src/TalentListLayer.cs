/*
 * Lists the special talents in a scrolling view with an icon and a name for each, and tapping a
 * row shows its description in Bg/Des/Text. The gesture menu reuses the talentList and
 * uiWarpContent that Init sets. It speaks a talent's name on focus and its description on
 * activation, and any finger-down closes the layer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TalentListLayer : GameBase
{
    public override void Init()
    {
        
        transform.Find("Bg/closeBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(gameObject);

        });
        talentList = DbDataBase<TalentData>.GetInstance.GetSpecialTalentList();
        uiWarpContent = transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>();
        uiWarpContent.onInitializeItem = OnInitializeToolItem;

        // Creates one row per talent id, and OnInitializeToolItem fills each row.
        uiWarpContent.Init(talentList.Count);
    }
    private UIWarpContent uiWarpContent;

    private List<byte> talentList;

    void OnInitializeToolItem(GameObject go, int dataIndex)
    {
        var talentId = talentList[dataIndex];
        // The icon loads asynchronously and is set on this row when it arrives.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", DbDataBase<TalentData>.GetInstance.GetIcon(talentId).ToString(), (obj) =>
        {
            go.transform.Find("Icon").GetComponent<Image>().sprite = obj as Sprite;
        });
        go.transform.Find("Name").GetComponent<Text>().text = DbDataBase<TalentData>.GetInstance.GetName(talentId);
        EXUI onClick = go.GetComponent<EXUI>();
        // Clearing first keeps a recycled row from also running the handler of the talent it
        // showed before.
        onClick.onClick.RemoveAllListeners();
        onClick.onClick.AddListener(() =>
        {
            transform.Find("Bg/Des/Text").GetComponent<Text>().text = DbDataBase<TalentData>.GetInstance.GetDesc(talentId);
        });

    }

    public override void AddComponentTts()
    {
        // Needs Init to have run first, because talentList and uiWarpContent are only set there.
        var mainMenuId = CreateMainDynamicElement("天赋","Talent", (param) =>
                    {
                        if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                        {
                            PlatformAdaptManage.GetInstance.PlayTextSound(DbDataBase<TalentData>.GetInstance.GetName(talentList[param.Index]), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
                        }
                        else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                        {
                            PlatformAdaptManage.GetInstance.PlayTextSound(DbDataBase<TalentData>.GetInstance.GetDesc(talentList[param.Index]), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
                        }
                    }, talentList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, uiWarpContent);
        JumpToLayer(mainMenuId);
    }

    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back", false);
        // Plays the back sound, then closes the list.
        Destroy(gameObject);
    }
}
