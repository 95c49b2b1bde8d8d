/*
 * Shows a meridian-breakthrough panel in which one byte, level, encodes a stage (level / 21) and a
 * point within that stage (level % 21). OnUpdateLingmaiLevel turns that value into a stage label,
 * colours for twenty point buttons, and running stat bonuses. Init wires the close button, the
 * stage button (index 20) and the twenty point buttons to OnClickXuewei, then asks WarSpiritEnc
 * for the level. OnClickXuewei lets only the current point be attempted and opens a confirm dialog
 * showing its rate, reward, required level and cost. OnUpgradeResult moves level up by one on
 * success, and AddComponentTts exposes the same panel to gesture-driven speech through
 * OnFocusXuewei.
 */
using UnityEngine;
using UnityEngine.UI;

public class LingmaiLayer : GameBase
{
    /// <summary>
    /// Encoded progress: stage = level / 21 (0 to 3, or 4 and up once finished), point = level %
    /// 21, where point 20 is the stage breakthrough behind the State button. It stays 0 until
    /// OnUpdateLingmaiLevel runs.
    /// </summary>
    private byte level;

    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/lingmai", false, null, 0, null, null, false);
    }

    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            Destroy(gameObject);
        });
        // Index 20 stands for the stage breakthrough, not a point child, and matches the point
        // value 20 in level % 21.
        transform.Find("Bg/StateBg/State").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OnClickXuewei(20);
        });
        for (byte b = 0; b < 20; b++)
        {
            // Per-iteration copy: the for variable b is shared across iterations, so capturing it
            // directly would leave every listener seeing 20 after the loop.
            byte index = b;
            // Assumes Bg/LingMai has at least twenty children, in point order.
            transform.Find("Bg/LingMai").GetChild(b).GetComponent<Button>().onClick.AddListener(delegate ()
            {
                OnClickXuewei(index);
            });
        }
        // Only requests the level; the panel is not drawn here, and level stays 0 until
        // OnUpdateLingmaiLevel is called.
        WarSpiritEnc.GetLingmaiLevel();
    }

    public void OnUpgradeResult(byte success)
    {
        // Any value other than 1 counts as a failure. On success the level moves up exactly one
        // step, which can roll point 20 over into the next stage (for example 20 becomes 21: stage
        // 1, point 0).
        if (success == 1)
        {
            GameBase.Msg("冲击成功", "Breakthrough successful", true);
            AudioManager.PlayAudio("Sound/Game/jinglian", false, null, 0, null, null, false);
            OnUpdateLingmaiLevel((byte)(this.level + 1));
        }
        else
        {
            GameBase.Msg("冲击失败", "Breakthrough failed", true);
            AudioManager.PlayAudio("Sound/Game/jinglianshibai", false, null, 0, null, null, false);
        }
    }

    public void OnUpdateLingmaiLevel(byte level)
    {
        this.level = level;
        // Example: level 23 gives stage 1 (num) and point 2 (num2); level 84 gives stage 4, which
        // falls into the last label below.
        int num = (int)level / 21;
        int num2 = (int)level % 21;
        Text component = transform.Find("Bg/StateBg/State").GetComponent<Text>();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            if (num == 0)
            {
                component.text = "Qi Refining";
            }
            else if (num == 1)
            {
                component.text = "Spirit Refining";
            }
            else if (num == 2)
            {
                component.text = "Void Refining";
            }
            else
            {
                component.text = "Dao Fusion";
            }
        }
        else if (num == 0)
        {
            component.text = "炼精化气";
        }
        else if (num == 1)
        {
            component.text = "炼气化神";
        }
        else if (num == 2)
        {
            component.text = "炼神还虚";
        }
        else
        {
            component.text = "炼虚合道";
        }
        // Above 83 (past stage 3, point 20) everything is done and shows green; num2 of 20 means
        // the stage breakthrough is next and shows yellow.
        if (level > 83)
        {
            component.color = Color.green;
        }
        else if (num2 == 20)
        {
            component.color = Color.yellow;
        }
        else
        {
            component.color = Color.blue;
        }
        for (int i = 0; i < 20; i++)
        {
            // Points below the current one are done, the current one is ready, and later ones are
            // pending. When num2 is 20, all twenty are green.
            if (i < num2 || level > 83)
            {
                transform.Find("Bg/LingMai").GetChild(i).GetComponent<Image>().color = Color.green;
            }
            else if (i == num2)
            {
                transform.Find("Bg/LingMai").GetChild(i).GetComponent<Image>().color = Color.yellow;
            }
            else
            {
                transform.Find("Bg/LingMai").GetChild(i).GetComponent<Image>().color = Color.cyan;
            }
        }
        // Sums the rewards of every point already passed: all twenty points of each finished stage
        // plus the first num2 points of the current stage, cycling Mana, HP, Attack and Defense by
        // k % 4 and growing with stage j. Boldness is 50 per finished stage. Example, level 23:
        // stage 0 gives five of each, so Mana 200, HP 1600, Attack 60, Defense 60; stage 1 points
        // 0 and 1 add Mana 50 and HP 400, giving Mana 250, HP 2000, Attack 60, Defense 60,
        // Boldness 50.
        int num3 = 0;
        int num4 = 0;
        int num5 = 0;
        int num6 = 0;
        int num7 = num * 50;
        for (int j = 0; j <= num; j++)
        {
            int num8 = num2;
            // Finished stages count all twenty points; point 20 is never summed here because its
            // reward is the Boldness in num7.
            if (j < num)
            {
                num8 = 20;
            }
            for (int k = 0; k < num8; k++)
            {
                switch (k % 4)
                {
                    case 0:
                        num3 += 40 + j * 10;
                        break;
                    case 1:
                        num4 += 320 + j * 80;
                        break;
                    case 2:
                        num5 += 12 + j * 3;
                        break;
                    case 3:
                        num6 += 12 + j * 3;
                        break;
                }
            }
        }
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            transform.Find("Bg/Mana").GetComponent<Text>().text = "Mana+" + num3.ToString();
            transform.Find("Bg/HP").GetComponent<Text>().text = "HP+" + num4.ToString();
            transform.Find("Bg/Atk").GetComponent<Text>().text = "Attack+" + num5.ToString();
            transform.Find("Bg/Def").GetComponent<Text>().text = "Defense+" + num6.ToString();
            transform.Find("Bg/Qipo").GetComponent<Text>().text = "Boldness+" + num7.ToString();
            // English point labels overwrite each child Text on every refresh; the Chinese branch
            // leaves whatever the children already show.
            string[] array = new string[]
            {
                "Huiyin",
                "Qugu",
                "Guanyuan",
                "Shimen",
                "Qihai",
                "Juque",
                "Danzhong",
                "Zigong",
                "Xuanji",
                "Tiantu",
                "Shenting",
                "Baihui",
                "Fengfu",
                "Shendao",
                "Lingtai",
                "Zhiyang",
                "Mingmen",
                "Yangguan",
                "Yaoyu",
                "Changqiang"
            };
            for (int l = 0; l < 20; l++)
            {
                transform.Find("Bg/LingMai").GetChild(l).Find("Text").GetComponent<Text>().text = array[l];
            }
        }
        else
        {
            transform.Find("Bg/Mana").GetComponent<Text>().text = "灵力+" + num3.ToString();
            transform.Find("Bg/HP").GetComponent<Text>().text = "血气+" + num4.ToString();
            transform.Find("Bg/Atk").GetComponent<Text>().text = "攻击+" + num5.ToString();
            transform.Find("Bg/Def").GetComponent<Text>().text = "防御+" + num6.ToString();
            transform.Find("Bg/Qipo").GetComponent<Text>().text = "气魄+" + num7.ToString();
        }
    }

    private void OnClickXuewei(byte index)
    {
        // Past the last stage nothing can be attempted.
        if (this.level > 83)
        {
            return;
        }
        int num = (int)this.level % 21;
        // Only the current point opens the dialog, or the State button (index 20) when the point
        // is 20; clicks on done or locked points are ignored.
        if ((int)index != num)
        {
            return;
        }
        int num2 = (int)this.level / 21;
        // rate is in tenths of a percent (shown as rate * 0.1) and is picked by stage and by point
        // / 4. Points 0 to 3, 4 to 7 and so on up to 16 to 19 share a rate, and point 20 gets the
        // last, lowest case. Example: stage 0, point 5 gives 180, shown as 18%. A stage above 3
        // cannot reach here because of the check above.
        int rate = 0;
        if (num2 == 0)
        {
            switch (num / 4)
            {
                case 0:
                    rate = 200;
                    break;
                case 1:
                    rate = 180;
                    break;
                case 2:
                    rate = 160;
                    break;
                case 3:
                    rate = 140;
                    break;
                case 4:
                    rate = 120;
                    break;
                case 5:
                    rate = 60;
                    break;
            }
        }
        else if (num2 == 1)
        {
            switch (num / 4)
            {
                case 0:
                    rate = 100;
                    break;
                case 1:
                    rate = 90;
                    break;
                case 2:
                    rate = 80;
                    break;
                case 3:
                    rate = 70;
                    break;
                case 4:
                    rate = 60;
                    break;
                case 5:
                    rate = 30;
                    break;
            }
        }
        else if (num2 == 2)
        {
            switch (num / 4)
            {
                case 0:
                    rate = 50;
                    break;
                case 1:
                    rate = 45;
                    break;
                case 2:
                    rate = 40;
                    break;
                case 3:
                    rate = 35;
                    break;
                case 4:
                    rate = 30;
                    break;
                case 5:
                    rate = 15;
                    break;
            }
        }
        else if (num2 == 3)
        {
            switch (num / 4)
            {
                case 0:
                    rate = 28;
                    break;
                case 1:
                    rate = 26;
                    break;
                case 2:
                    rate = 24;
                    break;
                case 3:
                    rate = 22;
                    break;
                case 4:
                    rate = 20;
                    break;
                case 5:
                    rate = 10;
                    break;
            }
        }
        string attrName = null;
        string enAttrName = null;
        int attrValue = 0;
        // The reward mirrors the summing in OnUpdateLingmaiLevel: point 20 gives 50 Boldness, and
        // other points follow the k % 4 cycle scaled by the current stage.
        if (num == 20)
        {
            attrName = "气魄";
            enAttrName = "Boldness";
            attrValue = 50;
        }
        else
        {
            switch (num % 4)
            {
                case 0:
                    attrName = "灵力";
                    enAttrName = "Mana";
                    attrValue = 40 + num2 * 10;
                    break;
                case 1:
                    attrName = "血气";
                    enAttrName = "HP";
                    attrValue = 320 + num2 * 80;
                    break;
                case 2:
                    attrName = "攻击";
                    enAttrName = "Attack";
                    attrValue = 12 + num2 * 3;
                    break;
                case 3:
                    attrName = "防御";
                    enAttrName = "Defense";
                    attrValue = 12 + num2 * 3;
                    break;
            }
        }
        // The required character level grows by 20 per stage and 1 per point and is capped at 150.
        // Example: stage 1, point 5 gives 105; stage 3, point 20 gives 160, which is capped to
        // 150.
        int needLevel = num2 * 20 + num + 80;
        if (needLevel > 150)
        {
            needLevel = 150;
        }
        // Each attempt costs stage + 1 of item 20113. ownNum is read once here, so the dialog
        // shows the count at the moment of the click.
        int needNum = num2 + 1;
        int ownNum = Global.GetInstance.Fairyland.GetBagItemNum(20113);
        GameBase.CreateMakeSelect(delegate (MakeSelectLayer ms)
        {
            string str;
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                str = string.Format("Success rate {0}%. Upon success, {1} +{2}. Required Level {3}. Costs {4} Xuanming Pill(s) per attempt. You have {5}. Continue?", new object[]
                {
                    (float)rate * 0.1f,
                    enAttrName,
                    attrValue,
                    needLevel,
                    needNum,
                    ownNum
                });
            }
            else
            {
                str = string.Format("冲击成功率为{0}%，冲击成功后{1}加{2}，冲击需要角色等级{3}，每次冲击需要{4}个玄冥丹，你拥有{5}个，你确定要继续吗？", new object[]
                {
                    (float)rate * 0.1f,
                    attrName,
                    attrValue,
                    needLevel,
                    needNum,
                    ownNum
                });
            }
            ms.SetContent(str, null);
            // Both options go through UseItemPasswordSure and send WarSpiritEnc.UpgradeLingmai,
            // with 1 or 10, only from its callback. The level itself changes when OnUpgradeResult
            // or OnUpdateLingmaiLevel runs.
            ms.AddOption("冲击1次", delegate
            {
                Global.GetInstance.Fairyland.UseItemPasswordSure(null, delegate (string text)
                {
                    WarSpiritEnc.UpgradeLingmai(1);
                }, false, null);
            }, 0, "Breakthrough 1x");
            ms.AddOption("冲击10次", delegate
            {
                Global.GetInstance.Fairyland.UseItemPasswordSure(null, delegate (string text)
                {
                    WarSpiritEnc.UpgradeLingmai(10);
                }, false, null);
            }, 0, "Breakthrough 10x");
        });
    }

    /// <summary>
    /// Builds the spoken label: index 20 reads the current stage text, and other indices read the
    /// point's child text, which in Chinese mode is whatever the child shows. A suffix marks done
    /// or ready; points after the current one, and the stage button before point 20, get none.
    /// </summary>
    private string OnFocusXuewei(byte index)
    {
        string text;
        if (index == 20)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                text = "Current Stage: " + this.transform.Find("Bg/StateBg/State").GetComponent<Text>().text;
            }
            else
            {
                text = "当前阶段：" + this.transform.Find("Bg/StateBg/State").GetComponent<Text>().text;
            }
        }
        else
        {
            text = this.transform.Find("Bg/LingMai").GetChild((int)index).Find("Text").GetComponent<Text>().text;
        }
        if (level > 83)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                text += ", Breached";
            }
            else
            {
                text += "，已冲击";
            }
        }
        else
        {
            // Same done/ready split as the colours: below the current point is done, and equal is
            // ready.
            int num = (int)this.level % 21;
            if ((int)index <= num)
            {
                if ((int)index < num)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        text += ", Breached";
                    }
                    else
                    {
                        text += "，已冲击";
                    }
                }
                else if ((int)index == num)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        text += ", Ready";
                    }
                    else
                    {
                        text += "，可冲击";
                    }
                }
            }
        }
        return text;
    }

    public override void AddComponentTts()
    {
        // The stats line is spoken through OnStatsGesture. It reads the texts that
        // OnUpdateLingmaiLevel last wrote.
        CreateMainMenuElement(
            "",
            "",
            GesturesActionType.AT_CALLBACKTEXT,
            OnStatsGesture,
            ScreenArea.Screen_PartI,
            null,
            transform.Find("Bg/Qipo"),
            GesturesElementControl.GEC_NONE,
            null,
            null
        );
        // Reads the heading text at registration time, so later changes to Bg/Text are not spoken.
        CreateMainMenuElement(
            transform.Find("Bg/Text").GetComponent<Text>().text,
            "Meridians",
            GesturesActionType.AT_SOUNDTEXT,
            null,
            ScreenArea.Screen_PartI,
            null,
            transform.Find("Bg/Text"),
            GesturesElementControl.GEC_NONE,
            null,
            null
        );
        CreateMainMenuElement(
            "",
            "",
            GesturesActionType.AT_CALLBACKTEXT,
            OnStageGesture,
            ScreenArea.Screen_PartI,
            null,
            transform.Find("Bg/StateBg/State"),
            GesturesElementControl.GEC_NONE,
            null,
            null
        );
        for (byte b = 0; b < 20; b += 1)
        {
            // Copied for the same closure reason as in Init.
            byte index = b;
            // Each point speaks through OnFocusXuewei and, when activated, tries OnClickXuewei, so
            // gesture users get the same rules as clicks.
            CreateMainMenuElement(
                "",
                "",
                GesturesActionType.AT_CALLBACKTEXT,
                delegate (ref GesturesCb cb)
                {
                    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                    {
                        cb.SoundString = OnFocusXuewei(index);
                        return;
                    }
                    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                    {
                        OnClickXuewei(index);
                    }
                },
                ScreenArea.Screen_PartI,
                null,
                transform.Find("Bg/LingMai").GetChild(index),
                GesturesElementControl.GEC_NONE,
                null,
                null
            );
        }
    }

    private void OnStatsGesture(ref GesturesCb cb)
    {
        // Only answers speech requests; activating the stats element does nothing.
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                cb.SoundString = "Current Stats: " +
                    this.transform.Find("Bg/Mana").GetComponent<Text>().text + ", " +
                    this.transform.Find("Bg/HP").GetComponent<Text>().text + ", " +
                    this.transform.Find("Bg/Atk").GetComponent<Text>().text + ", " +
                    this.transform.Find("Bg/Def").GetComponent<Text>().text + ", " +
                    this.transform.Find("Bg/Qipo").GetComponent<Text>().text;
            }
            else
            {
                cb.SoundString = "当前属性：" +
                    this.transform.Find("Bg/Mana").GetComponent<Text>().text + "，" +
                    this.transform.Find("Bg/HP").GetComponent<Text>().text + "，" +
                    this.transform.Find("Bg/Atk").GetComponent<Text>().text + "，" +
                    this.transform.Find("Bg/Def").GetComponent<Text>().text + "，" +
                    this.transform.Find("Bg/Qipo").GetComponent<Text>().text;
            }
        }
    }

    /// <summary>
    /// Treats the State label like a point with index 20, matching its button in Init.
    /// </summary>
    private void OnStageGesture(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString = OnFocusXuewei(20);
            return;
        }
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
        {
            OnClickXuewei(20);
        }
    }
}
