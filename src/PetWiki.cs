/*
 * Builds a pet handbook. The pet table is filtered to entries with an acquisition text and shown
 * as a scrolling list; choosing a row fills a detail panel with a rotatable model, stat ranges,
 * element, acquisition text and skill icons. OnTitleItemClick is the only place that sets record
 * and refills nowSkillIdList, and ShowSkillDec and every spoken detail handler read that state, so
 * they depend on a pet having been chosen. A spoken menu mirrors the screen: a pet-list layer
 * whose select action fills the panel and jumps to a detail layer, and detail items whose back
 * action returns to the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PetWiki : GameBase
{
    /// <summary>
    /// Holds pets with a non-empty accessChannels, in table order; row data indexes and spoken-list
    /// indexes both index into this list.
    /// </summary>
    List<PetDataCell> petList = new List<PetDataCell>();
    /// <summary>
    /// The pet shown in the detail panel; it is null until OnTitleItemClick first runs.
    /// </summary>
    PetDataCell record;
    /// <summary>
    /// Skill ids of the shown pet after filtering. It is cleared and refilled in place, so the list
    /// object handed to CreateDynamicElement stays the one holding the current pet's skills.
    /// </summary>
    List<int> nowSkillIdList = new List<int>();
    public override void Init()
    {
        transform.Find("Wiki/CloseBtn").GetComponent<Button>().onClick.AddListener(() => { Destroy(gameObject); });


        var skillPanel = transform.Find("Wiki/Info/skillPanel");
        for (int i = 0; i < skillPanel.childCount; i++)
        {
            // A per-iteration copy is needed because the lambda would otherwise capture the shared
            // for-loop variable and see childCount for every slot.
            int index = i;
            // Hovering a slot shows that slot's skill text; slot i maps to nowSkillIdList[i].
            skillPanel.GetChild(i).GetChild(0).GetComponent<EXUI>().onPointerEnter.AddListener(() => { ShowSkillDec(index); });
        }

        //初始化
        var petListUIWarpContent = transform.Find("Wiki/Petlist/Viewport").GetComponent<UIWarpContent>();
        petListUIWarpContent.onInitializeItem = OnInitTitleItem;
        // This foreach variable is a local that hides the record field, so the field is not set
        // here.
        foreach (PetDataCell record in GameEnvironment.GetInstance.GetTable<PetDataCell>().mItemList)
            if (!string.IsNullOrEmpty(record.accessChannels))
                petList.Add(record);
        petListUIWarpContent.Init(petList.Count);
    }
    void OnInitTitleItem(GameObject go, int dataIndex)
    {
        var item = petList[dataIndex];
        var icon = go.transform.Find("Icon").GetComponent<Image>();
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyPet", item.icon.ToString(), (obj) => { if (icon != null) { icon.sprite = (obj as Sprite); } });
        // Joining the Viewport ToggleGroup keeps at most one row toggled on.
        go.GetComponent<Toggle>().group = transform.Find("Wiki/Petlist/Viewport").GetComponent<ToggleGroup>();

        // Earlier listeners are cleared each time the row is initialised, so a reused row keeps
        // only one click handler.
        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        // dataIndex is captured, so the click selects the pet this row currently shows.
        go.GetComponent<EXUI>().onClick.AddListener(() => { OnTitleItemClick(dataIndex); });

    }
    void OnTitleItemClick(int dataIndex)
    {
        record = petList[dataIndex];

        var petIcon = transform.Find("Wiki/Info/Model/petIcon").GetComponent<UICamera>();
        // The model loads asynchronously, so the scale is applied in the callback once the role
        // exists.
        GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", PetData.GetInstance.GetModel(record.id).ToString(), (obj) =>
        {
            petIcon.SetRole(obj as GameObject, -100);
            petIcon.Role.transform.localScale = new Vector3(PetData.GetInstance.GetScaleX(record.id), PetData.GetInstance.GetScaleY(record.id), PetData.GetInstance.GetScaleZ(record.id));
        });
        // Assigned with = rather than +=, so repeat clicks replace the handler instead of
        // stacking. Role is checked because a drag can arrive before the model loads; the drag
        // rotates about Y by the negated horizontal delta.
        petIcon.GetComponent<Drag>().onDrag = delta =>
        {
            if (petIcon.Role != null)
            {
                petIcon.Role.transform.Rotate(new Vector3(0, -delta.x, 0));
            }
        };

        transform.Find("Wiki/Info/Name/Text").GetComponent<Text>().text = record.name;

        transform.Find("Wiki/Info/Label1/Mana").GetComponent<Text>().text = record.mana_Min.ToString() + " - " + record.mana_Max.ToString();
        transform.Find("Wiki/Info/Label1/Hp").GetComponent<Text>().text = record.Hp_Min.ToString() + " - " + record.Hp_Max.ToString();
        transform.Find("Wiki/Info/Label1/Speed").GetComponent<Text>().text = record.speed_Min.ToString() + " - " + record.speed_Max.ToString();
        // The total range runs from the sum of the three minimums to the sum of the three
        // maximums. For example, mana 10-20, hp 30-40 and speed 5-8 show "45 - 68".
        transform.Find("Wiki/Info/Label1/Total").GetComponent<Text>().text = (record.mana_Min + record.Hp_Min + record.speed_Min).ToString() + " - " + (record.mana_Max + record.Hp_Max + record.speed_Max).ToString();

        transform.Find("Wiki/Info/Type").GetComponent<Text>().text = GetWuxing(record.type);
        transform.Find("Wiki/Info/Label2/Text").GetComponent<Text>().text = record.accessChannels;

        // Cleared on every selection so a pet without skillIdList shows no skills instead of the
        // previous pet's.
        nowSkillIdList.Clear();
        if (record.skillIdList != null)
        {
            for (int i = 0; i < record.skillIdList.Length; i++)
            {
                // Kept ids keep their table order, which decides which slot each one fills.
                if (record.skillIdList[i] > 120005)  //去掉种族技能
                {
                    nowSkillIdList.Add(record.skillIdList[i]);
                }
            }
        }

        var skillPanel = transform.Find("Wiki/Info/skillPanel");
        // Slots beyond the filtered count are hidden; if there are more skills than slots, the
        // extra ones get no slot.
        for (int i = 0; i < skillPanel.childCount; i++)
        {
            // Declared inside the loop so each icon callback gets its own skillBg.
            GameObject skillBg = skillPanel.GetChild(i).Find("bg").gameObject;
            if (i < nowSkillIdList.Count)
            {
                skillBg.SetActive(true);
                GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", SkillData.GetInstance.GetIcon(nowSkillIdList[i]).ToString(), (obj) => { if (skillBg != null) { skillBg.GetComponent<Image>().sprite = obj as Sprite; } });
            }
            else
            {
                skillBg.SetActive(false);
            }
        }
    }

    public void ShowSkillDec(int idx)
    {
        // An index past the filtered list, such as the fourth slot of a pet with three skills,
        // hides the shared detail panel and speaks an empty-skill message instead.
        if (nowSkillIdList.Count <= idx)
        {
            GameEnvironment.GetInstance.transform.Find("Message/Detail").gameObject.SetActive(false);
            PlatformAdaptManage.GetInstance.PlayTextSound("技能为空", "Skill list is empty");
            return;
        }
        // Slot children are found by the names skill1, skill2 and so on, one more than the
        // zero-based index, so idx 0 reads skill1/bg.
        string key = "Wiki/Info/skillPanel/skill" + (idx + 1) + "/bg";
        var detail = string.Format(UseEnglish ? "Talent Skill {0}\n{1}\n{2}" : "天赋技能{0}\n{1}\n{2}",
            idx + 1, SkillData.GetInstance.GetName(nowSkillIdList[idx]), SkillData.GetInstance.GetDec(nowSkillIdList[idx]));
        Detail(transform.Find(key).GetComponent<EXUI>(), detail, "none");
    }

    /// <summary>
    /// Maps element codes 1 to 5 to Metal, Wood, Water, Fire and Earth, or their Chinese names; any
    /// other code gives None.
    /// </summary>
    private string GetWuxing(byte type)
    {
        if (UseEnglish)
        {
            switch (type)
            {
                case 1:
                    return "Metal";
                case 2:
                    return "Wood";
                case 3:
                    return "Water";
                case 4:
                    return "Fire";
                case 5:
                    return "Earth";
                default:
                    return "None";
            }
        }
        switch (type)
        {
            case 1:
                return "金";
            case 2:
                return "木";
            case 3:
                return "水";
            case 4:
                return "火";
            case 5:
                return "土";
            default:
                return "无";
        }
    }

    #region TTS讲解
    /// <summary>
    /// Ids returned when the spoken-menu layers are created; JumpToLayer uses them to move between
    /// the pet list and the detail layer.
    /// </summary>
    int petListMenuId;
    int part1DetailMenuId;
    public override void AddComponentTts()
    {
        //宠物
        petListMenuId = CreateMainDynamicElement("宠物图鉴", "Pet Handbook", (param) =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(petList[param.Index].name);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_DownAction)
            {
                AnimationMethod.GetInstance.DoInTime(() => PlatformAdaptManage.GetInstance.StopTextSoundPlay(), 0.1f);
                Destroy(gameObject);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                OnTitleItemClick(param.Index);
                JumpToLayer(part1DetailMenuId, 0, ScreenArea.Screen_PartI, true);
            }
        }, petList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, transform.Find("Wiki/Petlist/Viewport").GetComponent<UIWarpContent>());

        //宠物属性信息
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        //名称
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, OnNameGesture, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Name/Text").GetComponent<Text>());
        //二级资质
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, OnWuxingGesture, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label1/Speed").GetComponent<Text>());
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, OnManaGesture, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label1/Mana").GetComponent<Text>());
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, OnHpGesture, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label1/Hp").GetComponent<Text>());
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, OnSpeedGesture, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label1/Speed").GetComponent<Text>());
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, OnTotalGesture, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label1/Total").GetComponent<Text>());
        //技能列表
        CreateDynamicElement(part1DetailMenuId, "", "", (param) =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Speaking a skill item goes through ShowSkillDec, which also opens the on-screen
                // detail for that slot.
                ShowSkillDec(param.Index);
            }
        }, nowSkillIdList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, OnSkillListGesture, null, transform.Find("Wiki/Info/skillPanel"));
        //获取途径
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, OnAccessChannelsGesture, ScreenArea.Screen_PartI, null, transform.Find("Wiki/Info/Label2/Text").GetComponent<Text>());

        //默认开启
        JumpToLayer(petListMenuId, 0, ScreenArea.Screen_PartI, true);
    }

    #region 与选中宠物相关的功能实现
    /// <summary>
    /// Down on any detail item returns to the pet list layer at the position GetCurrentSound
    /// reports for it, and the other detail handlers below repeat this.
    /// </summary>
    private void OnNameGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = (UseEnglish ? "Pet name: " : "宠物名称：") + record.name;
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
        }
    }

    private void OnWuxingGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = (UseEnglish ? "Five-Element: " : "五行：") + GetWuxing(record.type);
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
        }
    }

    private void OnManaGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = string.Format(UseEnglish ? "Mana qualification upper limit random range: {0} to {1}" : "灵力资质上限随机范围：{0}到{1}", record.mana_Min, record.mana_Max);
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
        }
    }

    private void OnHpGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = string.Format(UseEnglish ? "HP qualification upper limit random range: {0} to {1}" : "血气资质上限随机范围：{0}到{1}", record.Hp_Min, record.Hp_Max);
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
        }
    }

    private void OnSpeedGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = string.Format(UseEnglish ? "Speed qualification upper limit random range: {0} to {1}" : "速度资质上限随机范围：{0}到{1}", record.speed_Min, record.speed_Max);
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
        }
    }

    private void OnTotalGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            // Speaks the same summed minimums and maximums as the Total label shows.
            cb.SoundString = string.Format(UseEnglish ? "Total qualification (Mana + HP + Speed) upper limit random range: {0} to {1}" : "总资质(灵力+血气+速度)上限随机范围：{0}到{1}", record.mana_Min + record.Hp_Min + record.speed_Min, record.mana_Max + record.Hp_Max + record.speed_Max);
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
        }
    }

    private void OnSkillListGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            // Counts nowSkillIdList, so ids dropped by the filter in OnTitleItemClick are not
            // counted.
            cb.SoundString = UseEnglish ? "Skill List, Total " + nowSkillIdList.Count + " Item" : "技能列表，共" + nowSkillIdList.Count + "项";
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
        }
    }

    private void OnAccessChannelsGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = string.Format(UseEnglish ? "Access way: {0}" : "获取途径：{0}", record.accessChannels);
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
        }
    }
    #endregion
    #endregion
}
