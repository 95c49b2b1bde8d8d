/*
 * Shows one faction's skills and talents in two scrolling lists, with English or Chinese labels
 * and spoken descriptions. SetGroup fills two id lists from fixed numeric ranges for the group and
 * sets the header texts. Init passes the list sizes to two UIWarpContent scrollers, whose row
 * callbacks look up an id by index and fill that row from SkillData or TalentData. AddComponentTts
 * registers speech elements over the same lists and scrollers, so a spoken item at a given index
 * matches the row at that index. Icons load asynchronously and are assigned when the loader calls
 * back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillListLayer : GameBase
{
    /// <summary>
    /// Skill ids in display order; the row callback's dataIndex and the speech callback's
    /// param.Index both index into this list.
    /// </summary>
    List<int> skillIdList = new List<int>();
    /// <summary>
    /// Talent ids stored as bytes; SetGroup casts each loop value down to byte before adding it.
    /// </summary>
    List<byte> talentList = new List<byte>();
    byte group = 1;
    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
        UIWarpContent content1 = transform.Find("Bg/Viewport").GetComponent<UIWarpContent>();
        content1.onInitializeItem = onInitSkillItem;
        // The counts are read when Init runs, and ids that SetGroup adds afterwards are not part
        // of this call, so the lists must be filled first for rows to appear.
        content1.Init(skillIdList.Count, 0);

        UIWarpContent content2 = transform.Find("Bg/talentItemList/Viewport").GetComponent<UIWarpContent>();
        content2.onInitializeItem = onInitTalentItem;
        content2.Init(talentList.Count, 0);
    }
    public void SetGroup(byte group)
    {
        this.group = group;
        // The faction talent id is the group plus 200, so group 1 reads talent 201 for the
        // header's name and description.
        int talentId = group + 200;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            transform.Find("Bg/Text").GetComponent<Text>().text = EstablishData.GetInstance.GetSchoolNameBySchoolId(group) + " Faction Skills";
            transform.Find("Bg/Talent").GetComponent<Text>().text = "Faction Talent: " + TalentData.GetInstance.GetName(talentId) + ", " + TalentData.GetInstance.GetDesc(talentId);
        }
        else
        {
            transform.Find("Bg/Text").GetComponent<Text>().text = EstablishData.GetInstance.GetSchoolNameBySchoolId(group) + "门派招式";
            transform.Find("Bg/Talent").GetComponent<Text>().text = "门派天资：" + TalentData.GetInstance.GetName(talentId) + "，" + TalentData.GetInstance.GetDesc(talentId);
        }
        // Each group owns a block of 2000 ids, stepped by 100: group 1 adds 10001, 10101 … 11401,
        // which is 15 skills, and group 2 adds 12001 … 13401.
        for (int i = 10001 + (group-1) * 2000; i <= 11401 + (group - 1) * 2000; i = i + 100)
        {
            skillIdList.Add(i);
        }
        // The candidates are group*10+1 to group*10+9, and one of them is skipped by bumping i
        // before adding, which leaves eight talents. For group 1, at 17 the bump adds 18 and the
        // loop then moves on to 19, giving 11–16, 18 and 19.
        for(int i = 1 + group* 10;i <= 9 + group * 10; i++)
        {
            // Group 2 skips 23 instead of the id ending in 7, so its list is 21, 22 and 24–29,
            // with 27 kept.
            if(group == 2)
            {
                if(i == 23)
                {
                    i++;
                }
            }
            else
            if(i % 10 == 7)
            {
                i++;
            }
            talentList.Add((byte)i);
        }
    }
    public void onInitSkillItem(GameObject go, int dataIndex)
    {
        int skillId = skillIdList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = SkillData.GetInstance.GetName(skillId);
        go.transform.Find("Des").GetComponent<Text>().text = SkillData.GetInstance.GetDec(skillId);
        // The skill's icon number, turned into a string, is used as the asset name inside the
        // Icon/JySkill folder, and the sprite is assigned only inside the load callback.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", SkillData.GetInstance.GetIcon(skillId).ToString(),
            (UnityEngine.Object obj) =>
            {
                go.transform.Find("Icon").GetComponent<Image>().sprite = (Sprite)obj;
            });

        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            // The MP figure is a per-level factor, which the spoken text in AddComponentTts
            // describes as the cost multiplied by character level.
            go.transform.Find("CostMp").GetComponent<Text>().text = "MP: Lv*" + SkillData.GetInstance.GetCostMp(skillId).ToString();
            go.transform.Find("CostEp").GetComponent<Text>().text = "EP: " + SkillData.GetInstance.GetCostEp(skillId).ToString();
            go.transform.Find("Cool").GetComponent<Text>().text = "Interval: " + SkillData.GetInstance.GetCoolNum(skillId).ToString();
            
        }
        else
        {
            go.transform.Find("CostMp").GetComponent<Text>().text = "真气：Lv*" + SkillData.GetInstance.GetCostMp(skillId).ToString();
            go.transform.Find("CostEp").GetComponent<Text>().text = "斗气：" + SkillData.GetInstance.GetCostEp(skillId).ToString();
            go.transform.Find("Cool").GetComponent<Text>().text = "使用间隔：" + SkillData.GetInstance.GetCoolNum(skillId).ToString();
        }
        // The type key from GetType drives both the label text and its colour.
        go.transform.Find("TypeBg/Type").GetComponent<Text>().text = SkillData.GetInstance.GetTypeName(SkillData.GetInstance.GetType(skillId));
        go.transform.Find("TypeBg/Type").GetComponent<Text>().color = SkillData.GetInstance.GetTypeColor(SkillData.GetInstance.GetType(skillId));
    }
    void onInitTalentItem(GameObject go, int dataIndex)
    {
        // The row cannot be toggled, so taps reach the talent description only through the EXUI
        // click handler below.
        go.GetComponent<Toggle>().interactable = false;
        byte talntNum = talentList[dataIndex];
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", TalentData.GetInstance.GetIcon(talntNum).ToString(),
          (UnityEngine.Object obj) =>
          {
              go.transform.Find("icon").GetComponent<Image>().sprite = (Sprite)obj;
          });
        go.transform.Find("name").GetComponent<Text>().text = TalentData.GetInstance.GetName(talntNum);
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            go.transform.Find("level").GetComponent<Text>().text = TalentData.GetInstance.GetLevel(talntNum).ToString() + " Level";
        }
        else
        {
            go.transform.Find("level").GetComponent<Text>().text = TalentData.GetInstance.GetLevel(talntNum).ToString() + "级";
        }

        EXUI ex = go.GetComponent<EXUI>();
        // The listener is added every time a row is initialised. Earlier listeners are removed
        // first, so a reused row object keeps only the one for its current talent.
        ex.onClick.RemoveAllListeners();
        ex.onClick.AddListener(() =>
        {
            // talntNum is captured on each call, so the handler shows the description of the
            // talent this row holds now.
            Detail(ex, TalentData.GetInstance.GetDesc(talntNum), "none");
        });

    }
    public override void AddComponentTts()
    {
        // The header text is read when this runs, so it contains the faction talent only if
        // SetGroup has already set it.
        CreateMainMenuElement(transform.Find("Bg/Talent").GetComponent<Text>().text, "",
                GesturesActionType.AT_SOUNDTEXT, null,
                ScreenArea.Screen_PartI, null, transform.Find("Bg/Talent"));

        // Each dynamic element pairs a Chinese and an English title. Its callback builds both
        // spoken strings for the entry at param.Index and passes them together to PlayTextSound,
        // using the same list and scroller as the visible rows.
        CreateMainDynamicElement("门派招式", "Faction Skills",
           (param) =>
           {
               if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
               {
                   int skillId = skillIdList[param.Index];
                   PlatformAdaptManage.GetInstance.PlayTextSound(
                       string.Format("{0}，{1}系，使用间隔{2}回合，消耗真气{3}*角色等级，消耗斗气{4}，{5}",
                       SkillData.GetInstance.GetName(skillId), SkillData.GetInstance.GetTypeName(SkillData.GetInstance.GetType(skillId)),
                       SkillData.GetInstance.GetCoolNum(skillId), SkillData.GetInstance.GetCostMp(skillId), SkillData.GetInstance.GetCostEp(skillId),
                       SkillData.GetInstance.GetDec(skillId)),
                       string.Format("{0}, {1} Type, Cooldown {2} rounds, Cost MP {3}*Lv, Cost EP {4}, {5}",
                       SkillData.GetInstance.GetName(skillId), SkillData.GetInstance.GetTypeName(SkillData.GetInstance.GetType(skillId)),
                       SkillData.GetInstance.GetCoolNum(skillId), SkillData.GetInstance.GetCostMp(skillId), SkillData.GetInstance.GetCostEp(skillId),
                       SkillData.GetInstance.GetDec(skillId))
                       );
               }
           },
                skillIdList,
                 ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, transform.Find("Bg/Viewport").GetComponent<UIWarpContent>());

        // Talent speech uses the same index lookup into talentList and reads out the name, the
        // level and the description.
        CreateMainDynamicElement("门派天赋", "Faction Talent",
                (param) =>
                {
                    if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                    {
                        int talentId = talentList[param.Index];
                        PlatformAdaptManage.GetInstance.PlayTextSound(
                                string.Format("{0}，天赋等级{1}，{2}", TalentData.GetInstance.GetName(talentId), TalentData.GetInstance.GetLevel(talentId),
                                TalentData.GetInstance.GetDesc(talentId)),
                                string.Format("{0}, Talent Level {1}, {2}", TalentData.GetInstance.GetName(talentId), TalentData.GetInstance.GetLevel(talentId),
                                TalentData.GetInstance.GetDesc(talentId))
                                );
                    }
                },
                talentList,
                 ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, transform.Find("Bg/talentItemList/Viewport").GetComponent<UIWarpContent>());
        JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
    }
}
