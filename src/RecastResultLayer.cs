/*
 * Shows an equipment recast result next to the current stats and lets the player save the new
 * stats, discard them, or leave without deciding. SetEquioInfo wires the three buttons and fills
 * the text rows under Bg/ContentBg2 (new) and Bg/ContentBg1 (current) from the two EquipmentInfo
 * values. Each shown row and each button is also registered as a gesture-menu element so it can be
 * read aloud. ShowPlus formats one stat line with a refine bonus and returns null when there is
 * nothing to show, so that row is skipped. Save and discard go through
 * Fairyland.UseItemPasswordSure with a prompt; its callback sends the choice, routed by partnerId,
 * and destroys the layer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RecastResultLayer : GameBase
{
    /// <summary>
    /// partnerId 0 sends the choice through EquipEnc; any other value goes through PattnerEnc with
    /// partnerId. The last argument is 1 to keep the recast stats and 0 to discard them.
    /// </summary>
    public void SetEquioInfo(EquipmentInfo oEquip, EquipmentInfo nEquip, byte partnerId)
    {
        Button saveBtn = transform.Find("Bg/Save").GetComponent<Button>();
        Button returnBtn = transform.Find("Bg/Cancel").GetComponent<Button>();
        Button waitBtn = transform.Find("Bg/Wait").GetComponent<Button>();

        saveBtn.onClick.AddListener(() => {
            // The callback runs only when UseItemPasswordSure invokes it; the layer stays open
            // until then.
            Global.GetInstance.Fairyland.UseItemPasswordSure("你确定要保存属性吗？", (string t) =>
            {
                if (partnerId == 0)
                {
                    EquipEnc.GetRecastSave(oEquip.type, 1);
                }
                else
                {
                    PattnerEnc.GetRecastSave(partnerId, oEquip.type, 1);
                }
                Destroy(gameObject);
            }, false, "Are you sure you want to save the stats?");
        });
        returnBtn.onClick.AddListener(() => {
            Global.GetInstance.Fairyland.UseItemPasswordSure("你确定要放弃保存属性吗？", (string t) =>
            {
                if (partnerId == 0)
                {
                    EquipEnc.GetRecastSave(oEquip.type, 0);
                }
                else
                {
                    PattnerEnc.GetRecastSave(partnerId, oEquip.type, 0);
                }
                Destroy(gameObject);
            }, false, "Are you sure you want to give up saving the stats?");
        });

        // Closes the layer without sending any choice, so the recast result is neither saved nor
        // discarded here.
        waitBtn.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });



        CreateMainMenuElement("重铸后属性", "Stats after Recast", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI,null, transform.Find("Bg/Title2").GetComponent<Text>()); 

        // Both lists use oEquip.refineLv, so the new stats are shown with the refine bonus of the
        // current item's level.
        string hp = ShowPlus("血气", nEquip.hp, oEquip.refineLv, "HP");
        string mp = ShowPlus("真气", nEquip.mp, oEquip.refineLv, "MP");
        string mana = ShowPlus("灵力", nEquip.mana, oEquip.refineLv, "Mana");
        string atk = ShowPlus("攻击", nEquip.attack, oEquip.refineLv, "Atk");
        string def = ShowPlus("防御", nEquip.defence, oEquip.refineLv, "Def");
        string spd = ShowPlus("速度", nEquip.speed, oEquip.refineLv, "Spd");
        string qp = ShowPlus("气魄", nEquip.qipo, oEquip.refineLv, "Spirit");
        // curPos is the next unused child of ContentBg2. Rows fill in stat order with no gaps: if
        // hp is null and mp is present, mp lands in child 0. GetChild requires that index to
        // exist, so the container needs enough children for every shown row.
        int curPos = 0;
        if (hp != null)
        {
            Text text = transform.Find("Bg/ContentBg2").GetChild(curPos).GetComponent<Text>();
            text.text = hp;
            text.gameObject.SetActive(true);

            CreateMainMenuElement(hp, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
            curPos++;
        }
        if (mp != null)
        {
            Text text = transform.Find("Bg/ContentBg2").GetChild(curPos).GetComponent<Text>();
            text.text = mp;
            text.gameObject.SetActive(true);

            CreateMainMenuElement(mp, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
            curPos++;
        }
        if (mana != null)
        {
            Text text = transform.Find("Bg/ContentBg2").GetChild(curPos).GetComponent<Text>();
            text.text = mana;
            text.gameObject.SetActive(true);

            CreateMainMenuElement(mana, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
            curPos++;
        }
        if (atk != null)
        {
            Text text = transform.Find("Bg/ContentBg2").GetChild(curPos).GetComponent<Text>();
            text.text = atk;
            text.gameObject.SetActive(true);

            CreateMainMenuElement(atk, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
            curPos++;
        }
        if (def != null)
        {
            Text text = transform.Find("Bg/ContentBg2").GetChild(curPos).GetComponent<Text>();
            text.text = def;
            text.gameObject.SetActive(true);

            CreateMainMenuElement(def, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
            curPos++;
        }
        if (spd != null)
        {
            Text text = transform.Find("Bg/ContentBg2").GetChild(curPos).GetComponent<Text>();
            text.text = spd;
            text.gameObject.SetActive(true);

            CreateMainMenuElement(spd, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
            curPos++;
        }
        if (qp != null)
        {
            Text text = transform.Find("Bg/ContentBg2").GetChild(curPos).GetComponent<Text>();
            text.text = qp;
            text.gameObject.SetActive(true);

            CreateMainMenuElement(qp, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
            curPos++;
        }

        // The talent row appears only when the first petSkill entry is positive. It takes the slot
        // after the last stat; curPos is not advanced because no later row uses it.
        if (nEquip.petSkill[0] > 0)
        {
            Text text = transform.Find("Bg/ContentBg2").GetChild(curPos).GetComponent<Text>();
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                // The English text joins name and description with ": "; the Chinese text uses a
                // full-width colon.
                text.text = DbDataBase<TalentData>.GetInstance.GetName(nEquip.petSkill[0]) + ": " + DbDataBase<TalentData>.GetInstance.GetDesc(nEquip.petSkill[0]);
            }
            else
            {
                text.text = DbDataBase<TalentData>.GetInstance.GetName(nEquip.petSkill[0]) + "：" + DbDataBase<TalentData>.GetInstance.GetDesc(nEquip.petSkill[0]);
            }
            text.gameObject.SetActive(true);

            // Passing text.text makes the spoken line match the displayed one.
            CreateMainMenuElement(text.text, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
        }

        // The current-stat elements are registered after the new ones, following the same steps.
        CreateMainMenuElement("当前属性", "Current Stats", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/Title1").GetComponent<Text>());

        string ohp = ShowPlus("血气", oEquip.hp, oEquip.refineLv, "HP");
        string omp = ShowPlus("真气", oEquip.mp, oEquip.refineLv, "MP");
        string omana = ShowPlus("灵力", oEquip.mana, oEquip.refineLv, "Mana");
        string oatk = ShowPlus("攻击", oEquip.attack, oEquip.refineLv, "Attack");
        string odef = ShowPlus("防御", oEquip.defence, oEquip.refineLv, "Defense");
        string ospd = ShowPlus("速度", oEquip.speed, oEquip.refineLv, "Speed");
        string oqp = ShowPlus("气魄", oEquip.qipo, oEquip.refineLv, "Boldness");

        // Same slot counter as curPos, but for ContentBg1.
        int curPos1 = 0;
        if (ohp != null)
        {
            Text text = transform.Find("Bg/ContentBg1").GetChild(curPos1).GetComponent<Text>();
            text.text = ohp;
            text.gameObject.SetActive(true);

            CreateMainMenuElement(ohp, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
            curPos1++;
        }
        if (omp != null)
        {
            Text text = transform.Find("Bg/ContentBg1").GetChild(curPos1).GetComponent<Text>();
            text.text = omp;
            text.gameObject.SetActive(true);

            CreateMainMenuElement(omp, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
            curPos1++;
        }
        if (omana != null)
        {
            Text text = transform.Find("Bg/ContentBg1").GetChild(curPos1).GetComponent<Text>();
            text.text = omana;
            text.gameObject.SetActive(true);

            CreateMainMenuElement(omana, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
            curPos1++;
        }
        if (oatk != null)
        {
            Text text = transform.Find("Bg/ContentBg1").GetChild(curPos1).GetComponent<Text>();
            text.text = oatk;
            text.gameObject.SetActive(true);

            CreateMainMenuElement(oatk, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
            curPos1++;
        }
        if (odef != null)
        {
            Text text = transform.Find("Bg/ContentBg1").GetChild(curPos1).GetComponent<Text>();
            text.text = odef;
            text.gameObject.SetActive(true);

            CreateMainMenuElement(odef, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
            curPos1++;
        }
        if (ospd != null)
        {
            Text text = transform.Find("Bg/ContentBg1").GetChild(curPos1).GetComponent<Text>();
            text.text = ospd;
            text.gameObject.SetActive(true);

            CreateMainMenuElement(ospd, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
            curPos1++;
        }
        if (oqp != null)
        {
            Text text = transform.Find("Bg/ContentBg1").GetChild(curPos1).GetComponent<Text>();
            text.text = oqp;
            text.gameObject.SetActive(true);

            CreateMainMenuElement(oqp, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
            curPos1++;
        }

        if (oEquip.petSkill[0] > 0)
        {
            Text text = transform.Find("Bg/ContentBg1").GetChild(curPos1).GetComponent<Text>();
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                text.text = DbDataBase<TalentData>.GetInstance.GetName(oEquip.petSkill[0]) + ": " + DbDataBase<TalentData>.GetInstance.GetDesc(oEquip.petSkill[0]);
            }
            else
            {
                text.text = DbDataBase<TalentData>.GetInstance.GetName(oEquip.petSkill[0]) + "：" + DbDataBase<TalentData>.GetInstance.GetDesc(oEquip.petSkill[0]);
            }
            text.gameObject.SetActive(true);

            CreateMainMenuElement(text.text, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, text);
        }

        // The three buttons are registered last, after both stat lists.
        CreateMainMenuElement("保存", "Save", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, saveBtn);
        CreateMainMenuElement("放弃保存", "Give Up", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, returnBtn);
        CreateMainMenuElement("暂不决定", "Decide Later", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, waitBtn);
    }

    /// <summary>
    /// Returns null when neither the stat nor its bonus is positive, and callers skip null rows.
    /// The bonus is value × refineLv × (1 + refineLv) × 0.0125, truncated toward zero. Example:
    /// value 100 at refineLv 2 gives 7.5, so 7, and the English line is "HP+100, Refine+7". At
    /// refineLv 0 the bonus is 0 and the line is "HP+100" followed by two spaces. Value 0 returns
    /// null.
    /// </summary>
    private string ShowPlus(string text, int value, byte refineLv, string entext = "")
    {
        string outstr = null;

        int t = (int)(value * refineLv * (1 + refineLv) * 0.0125f);
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            // Falls back to the Chinese label when no English one is given.
            string t1 = (!string.IsNullOrEmpty(entext)) ? entext : text;
            if (t > 0)
            {
                outstr = string.Format("{0}+{1}, Refine+{2}", t1, value, t);
            }
            else if (value > 0)
            {
                outstr = string.Format("{0}+{1}  ", t1, value);
            }
        }
        else
        {
            if (t > 0)
            {
                outstr = string.Format("{0}+{1}，精炼+{2}", text, value, t);
            }
            else if (value > 0)
            {
                outstr = string.Format("{0}+{1}  ", text, value);
            }
        }

        return outstr;
    }

    /// <summary>
    /// The back gesture is ignored on this layer.
    /// </summary>
    public override void FingerDown(int nFingerClick, int nID)
    {

    }

}
