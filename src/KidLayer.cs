/*
 * Shows one child (HomeKid) and builds its speech menu, turning menu activations into KidEnc,
 * PetEnc and SkillEnc requests and turning the decoders' replies into updated fields, spoken
 * messages and sounds. kidInfo is the state every entry and handler reads. The text() callbacks
 * re-read it each time they are spoken, so labels follow replies without rebuilding the menu. The
 * equipment part shares curEquipList and equipIndex: the equipment list callback sets the index,
 * and CurEquip reads it in both the actions and the reply handlers. The equipment list must
 * therefore have arrived and an item been focused before any equipment action runs. backLifeInfo
 * carries the last potential reply, so a reset can be reported as before and after.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The child screen (scene "Kid"), opened by KidDec with the child's data. Every request goes
/// through KidEnc (raising, feeding, following, school, aptitude, potential, skills, demon spirit,
/// release), and the equipment's through PetEnc with the child's uuid; KidDec, PetDec and SkillDec
/// report the results back here.
/// </summary>
public class KidLayer : GameBase
{
    /// <summary>
    /// The child shown. KidDec.ReadKidInfo writes replies into this object while the screen is
    /// open, so it is never null.
    /// </summary>
    public HomeKid kidInfo = new HomeKid();

    /// <summary>
    /// Found in Init and null until then; UpdateKidInfo and UpdateZhiZhiInfo test for null, so a
    /// child set before Init is only stored and gets shown when Init runs.
    /// </summary>
    private Text nameText;
    private Text levelText;
    private Text powerText;
    private Text zizhiText;

    /// <summary>
    /// Copy of the last equipment reply, refilled in place by GetEquipListInfo so the list object
    /// given to the equipment menu in AddComponentTts stays the same object; equipIndex indexes it.
    /// </summary>
    private List<EquipmentInfo> curEquipList = new List<EquipmentInfo>();
    /// <summary>
    /// Set by the equipment list callback on every update, spoken or activated, so the action
    /// submenu and the reply handlers work on the item last focused.
    /// </summary>
    private int equipIndex;
    /// <summary>
    /// Menu ids returned in AddComponentTts: GetEquipListInfo jumps to equipMenuId, and activating
    /// a list item jumps to equipActionId.
    /// </summary>
    private int equipMenuId;
    private int equipActionId;
    /// <summary>
    /// Last potential reply (opened, reset or saved); OnResetSucess reads it as the before state of
    /// the next reset.
    /// </summary>
    private ActionResult backLifeInfo;

    /// <summary>
    /// Looks up the four labels under Bg, wires the close button and shows whatever kidInfo holds,
    /// which is the empty HomeKid if SetKidInfo has not run yet.
    /// </summary>
    public override void Init()
    {
        nameText = transform.Find("Bg/Name").GetComponent<Text>();
        levelText = transform.Find("Bg/Level").GetComponent<Text>();
        powerText = transform.Find("Bg/Power").GetComponent<Text>();
        zizhiText = transform.Find("Bg/Zizhi").GetComponent<Text>();
        // Close destroys the whole screen object, as the Close menu entry, a release and Divoice
        // do.
        transform.Find("Bg/closeBtn").GetComponent<Button>().onClick.AddListener(() => Destroy(gameObject));
        UpdateKidInfo();
    }

    /// <summary>
    /// Shows a child; a null child (a reply without one) keeps the one shown.
    /// </summary>
    public void SetKidInfo(HomeKid kid)
    {
        if (kid == null)
        {
            return;
        }
        kidInfo = kid;
        UpdateKidInfo();
    }

    private void UpdateKidInfo()
    {
        // Only nameText is tested; Init finds all four labels together, so one null means Init has
        // not run and the data waits in kidInfo.
        if (nameText == null)
        {
            return;
        }
        nameText.text = kidInfo.name;
        levelText.text = kidInfo.level.ToString();
        powerText.text = kidInfo.power.ToString();
        UpdateZhiZhiInfo();
    }

    /// <summary>
    /// Shows the aptitudes after a feed or reset.
    /// </summary>
    public void UpdateZhiZhiInfo()
    {
        if (zizhiText != null)
        {
            // The label always gets the Chinese text; the English form is used only by the spoken
            // aptitude entry.
            zizhiText.text = ZizhiText(false);
        }
    }

    private string ZizhiText(bool english)
    {
        // Pairs each Gift field with its GiftMax field, in the order spirit, HP, speed, in both
        // languages.
        return english
            ? string.Format("Spirit aptitude {0}, fed {1} times; HP aptitude {2}, fed {3} times; Speed aptitude {4}, fed {5} times", kidInfo.lingliGift, kidInfo.lingliGiftMax, kidInfo.xueqiGift, kidInfo.xueqiGiftMax, kidInfo.speedGift, kidInfo.speedGiftMax)
            : string.Format("灵力资质{0}，已喂养{1}次；血气资质{2}，已喂养{3}次；速度资质{4}，已喂养{5}次", kidInfo.lingliGift, kidInfo.lingliGiftMax, kidInfo.xueqiGift, kidInfo.xueqiGiftMax, kidInfo.speedGift, kidInfo.speedGiftMax);
    }

    private string SchoolName()
    {
        // kidInfo.exp is read as the school id: 0 gives the no-school text, and any other value is
        // cast to byte and looked up, so exp 3 names school 3.
        if (kidInfo.exp == 0)
        {
            return UseEnglish ? "no school yet" : "未选择门派";
        }
        return EstablishData.GetInstance.GetSchoolNameBySchoolId((byte)kidInfo.exp);
    }

    #region KidDec results

    public void ChangeNameSuccess(string newName)
    {
        // The reply carries only the name, so it is written into kidInfo here before the labels
        // refresh.
        kidInfo.name = newName;
        UpdateKidInfo();
        Msg("改名成功", "Renamed successfully");
    }

    public void ChangeGenderSuccess(int gender)
    {
        // Gender 0 is spoken as female and any other value as male; kidInfo is not changed here.
        Msg(gender == 0 ? "性别已改为女" : "性别已改为男", gender == 0 ? "Gender changed to female" : "Gender changed to male");
    }

    /// <summary>
    /// A raising operation (study, exercise, play) changed the child.
    /// </summary>
    public void OnOperate()
    {
        UpdateKidInfo();
    }

    /// <summary>
    /// Only refreshes the labels; the spoken school name is read from kidInfo.exp each time the
    /// first entry is spoken.
    /// </summary>
    public void OnChangeGroupSucess()
    {
        UpdateKidInfo();
    }

    /// <summary>
    /// The child now follows the role or stopped following it.
    /// </summary>
    public void OnKidFollow()
    {
        // Reads isBattle as already set on kidInfo: true makes this child the home's following
        // child and replaces any other.
        GlobalHome home = Global.GetInstance.Fairyland;
        if (kidInfo.isBattle)
        {
            home.fightingKid = kidInfo;
            Msg("子女已随行", "Your child now follows you");
        }
        else
        {
            // Clears the following child only when it is this one, compared by uuid, so another
            // child's follow is left alone.
            if (home.fightingKid != null && home.fightingKid.uuid == kidInfo.uuid)
            {
                home.fightingKid = null;
            }
            Msg("子女已取消随行", "Your child no longer follows you");
        }
    }

    public void onKidRelese()
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        // Same uuid test as OnKidFollow, so a released child no longer stays recorded as
        // following; the screen then closes.
        if (home.fightingKid != null && home.fightingKid.uuid == kidInfo.uuid)
        {
            home.fightingKid = null;
        }
        Msg("放生成功", "Released successfully");
        Destroy(gameObject);
    }

    /// <summary>
    /// The child went to the other parent; the screen closes.
    /// </summary>
    public void Divoice()
    {
        Msg("子女已由对方抚养", "Your child is now raised by the other parent");
        Destroy(gameObject);
    }

    /// <summary>
    /// The potential panel: current stats and aptitudes, and the rejuvenation items held.
    /// </summary>
    public void OpenBackLifePanel(ActionResult actionResult)
    {
        // Kept so the first reset can report the state before it. Held items are ItemNum plus
        // ItemLimitNum, so 3 and 2 give 5; both must be boxed ints for the unboxing casts.
        backLifeInfo = actionResult;
        int items = (int)actionResult["ItemNum"] + (int)actionResult["ItemLimitNum"];
        CreateMakeSelect((MakeSelectLayer ms) =>
        {
            ms.SetContent(string.Format("{0}。拥有道具{1}个，重置潜能消耗1个", BackLifeText(actionResult, false), items),
                string.Format("{0}. {1} items held, a reset uses 1", BackLifeText(actionResult, true), items));
            // Both requests answer through OnResetSucess and OnSaveSucess; Cancel has no action.
            ms.AddOption("重置潜能", () => KidEnc.ResetPotential(kidInfo.uuid), 0, "Reset potential");
            ms.AddOption("保存潜能", () => KidEnc.SavePotential(kidInfo.uuid), 0, "Save potential");
            ms.AddOption("取消", null, 0, "Cancel");
        });
    }

    /// <summary>
    /// A reset rolled new aptitudes; they take effect only when saved.
    /// </summary>
    public void OnResetSucess(ActionResult actionResult)
    {
        // The before text is built once in the current language from the stored reply, or left
        // empty when none is stored. The new reply then replaces it, so a second reset compares
        // against the first.
        string before = backLifeInfo != null ? BackLifeText(backLifeInfo, UseEnglish) : string.Empty;
        backLifeInfo = actionResult;
        PlayTextSound(string.Format("重置前：{0}。重置后：{1}", before, BackLifeText(actionResult, false)),
            string.Format("Before: {0}. After: {1}", before, BackLifeText(actionResult, true)));
    }

    public void OnSaveSucess(ActionResult actionResult)
    {
        // The ushort fields are unboxed as int first and then narrowed, since a boxed int cannot
        // unbox straight to ushort; a value over 65535 wraps, so 70000 becomes 4464.
        kidInfo.power = (int)actionResult["Power"];
        kidInfo.lingli = (ushort)(int)actionResult["Lingli"];
        kidInfo.xueqi = (int)actionResult["Xueqi"];
        kidInfo.zhenqi = (int)actionResult["Zhenqi"];
        kidInfo.speed = (ushort)(int)actionResult["Speed"];
        kidInfo.lingliGift = (ushort)(int)actionResult["LingliGift"];
        kidInfo.xueqiGift = (ushort)(int)actionResult["XueqiGift"];
        kidInfo.speedGift = (ushort)(int)actionResult["SpeedGift"];
        // The saved result becomes the baseline for the next reset's before text.
        backLifeInfo = actionResult;
        UpdateKidInfo();
    }

    private static string BackLifeText(ActionResult r, bool english)
    {
        // Each aptitude is shown as Gift/GiftMax; the reply values are formatted as the objects
        // stored in the ActionResult.
        return string.Format(english ? "Spirit aptitude {0}/{1}, HP aptitude {2}/{3}, Speed aptitude {4}/{5}" : "灵力资质{0}/{1}，血气资质{2}/{3}，速度资质{4}/{5}",
            r["LingliGift"], r["LingliGiftMax"], r["XueqiGift"], r["XueqiGiftMax"], r["SpeedGift"], r["SpeedGiftMax"]);
    }

    public void AddMolinLvSuccess(ushort level)
    {
        // The level-up sound plays only when the level actually changed; the message is spoken
        // either way, so the same level back gives a message without sound.
        if (kidInfo.molin != level)
        {
            kidInfo.molin = level;
            AudioManager.PlayAudio("Sound/Game/jiajingyan_xue");
        }
        Msg(string.Format("魔灵等级{0}", level), string.Format("Demon spirit level {0}", level));
    }

    public void ResetMolinLvSuccess(ushort level, int num)
    {
        // Only stores the level; no message or sound follows.
        kidInfo.molin = level;
    }

    #endregion

    #region PetDec and SkillDec results

    /// <summary>
    /// The child's equipment arrived (PetEnc.PetEquip); focus moves to the list, which the speech
    /// menu holds, so it is refilled in place.
    /// </summary>
    public void GetEquipListInfo(List<EquipmentInfo> equipList)
    {
        // Clear and AddRange keep curEquipList the same object, while kidInfo.equipList takes the
        // reply's list itself.
        curEquipList.Clear();
        curEquipList.AddRange(equipList);
        kidInfo.equipList = equipList;
        // The index stays when still in range; index 4 with a new list of 3 items, or an empty
        // list, gives 0.
        if (equipIndex >= curEquipList.Count)
        {
            equipIndex = 0;
        }
        // Moves focus to the equipment list at the kept item.
        JumpToLayer(equipMenuId, equipIndex, ScreenArea.Screen_PartI);
    }

    private EquipmentInfo CurEquip
    {
        // Null when the list is empty or the index lies past its end; every reply handler returns
        // on null.
        get { return equipIndex < curEquipList.Count ? curEquipList[equipIndex] : null; }
    }

    public void OnForgeSuccess(short equipID)
    {
        EquipmentInfo equip = CurEquip;
        if (equip == null)
        {
            return;
        }
        // The stats are not in the reply; they are looked up in EquipData for the new id.
        equip.id = equipID;
        equip.mana = EquipData.GetInstance.GetMana(equipID);
        equip.hp = EquipData.GetInstance.GetHP(equipID);
        equip.mp = EquipData.GetInstance.GetMP(equipID);
        equip.attack = EquipData.GetInstance.GetAttack(equipID);
        equip.defence = EquipData.GetInstance.GetDefense(equipID);
        equip.speed = EquipData.GetInstance.GetSpeed(equipID);
        Msg(string.Format("锻造成功！装备已经升级成{0},装备等级{1}", EquipData.GetInstance.GetEquipName(equipID), EquipData.GetInstance.GetEquipLv(equipID)), string.Format("Forge success! Equipment upgraded to {0}, Lv {1}", EquipData.GetInstance.GetEquipName(equipID), EquipData.GetInstance.GetEquipLv(equipID)));
        AudioManager.PlayAudio("Sound/Game/duanzao");
    }

    /// <summary>
    /// The same level back means the refine failed.
    /// </summary>
    public void OnRefineSuccess(short equipID, int refineLv)
    {
        EquipmentInfo equip = CurEquip;
        if (equip == null)
        {
            return;
        }
        // Must be compared before refineLv is overwritten: level 3 back for level 3 is a failure,
        // and 4 is a success.
        bool failed = equip.refineLv == refineLv;
        equip.id = equipID;
        equip.refineLv = (byte)refineLv;
        AudioManager.PlayAudio(failed ? "Sound/Game/jinglianshibai" : "Sound/Game/jinglian");
        Msg(string.Format(failed ? "精炼失败，{0}当前精炼等级{1}级" : "精炼成功！{0}当前精炼等级{1}级", EquipData.GetInstance.GetEquipName(equipID), refineLv),
            string.Format(failed ? "Refine failed. {0} Refine Lv is {1}" : "Refine success! {0} Refine Lv is {1}", EquipData.GetInstance.GetEquipName(equipID), refineLv));
    }

    /// <summary>
    /// Action 0 rolled skills to replace with, 1 replaced them, 2 rolled and applied them.
    /// </summary>
    public void OnChangeSuccess(byte action, int skill1, int skill2, int wishSkill1, int wishSkill2, byte singleSkillTimes, byte notWishSkillTimes)
    {
        EquipmentInfo equip = CurEquip;
        if (equip == null)
        {
            return;
        }
        // The wish skills and both counters are stored for every action value.
        equip.petWishSkill[0] = wishSkill1;
        equip.petWishSkill[1] = wishSkill2;
        equip.singleSkillTimes = singleSkillTimes;
        equip.notWishSkillTimes = notWishSkillTimes;
        // Action 0 leaves the rolled pair pending in petTempSkill. Any other value writes petSkill
        // and zeroes petTempSkill, which OnChangeSkill reads as nothing pending.
        if (action == 0)
        {
            equip.petTempSkill = new int[] { skill1, skill2 };
        }
        else
        {
            equip.petSkill = new int[] { skill1, skill2 };
            equip.petTempSkill = new int[2];
        }
        // Action 1 gets a plain message without sound; 0 and any other value name both new skills
        // and play the sound.
        if (action == 1)
        {
            Msg("技能替换成功", "Skill replaced successfully");
            return;
        }
        Msg(string.Format("转换成功，获得技能{0}，{1}", SkillData.GetInstance.GetName(skill1), SkillData.GetInstance.GetName(skill2)),
            string.Format("Change success. Gained skill {0}, {1}", SkillData.GetInstance.GetName(skill1), SkillData.GetInstance.GetName(skill2)));
        AudioManager.PlayAudio("Sound/Game/CastCover");
    }

    public void OnWishSuccess(int wishSkill1, int wishSkill2)
    {
        EquipmentInfo equip = CurEquip;
        if (equip == null)
        {
            return;
        }
        equip.petWishSkill[0] = wishSkill1;
        equip.petWishSkill[1] = wishSkill2;
        string skill1 = SkillData.GetInstance.GetName(wishSkill1);
        string skill2 = SkillData.GetInstance.GetName(wishSkill2);
        Msg("许愿成功，当前许愿技能为：" + skill1 + "，" + skill2, "Wishing successfully, current wishing skills are: " + skill1 + ", " + skill2);
    }

    /// <summary>
    /// A stone was set into the current equipment: one level more for a stone already set.
    /// </summary>
    public void OnInlaySuccess(ActionResult actionResult)
    {
        EquipmentInfo equip = CurEquip;
        if (equip == null)
        {
            return;
        }
        // The cast unboxes, so EquipInlayLv must be stored as a boxed byte.
        equip.setLevel = (byte)actionResult["EquipInlayLv"];
        // The stone is named by the PropUUID of the first child record; the same string is parsed
        // as the item id, so int.Parse throws if it is not a whole number.
        string uuid = (string)((ActionResult[])actionResult["Children_1"])[0]["PropUUID"];
        SengokuInfo info = equip.FindEquipSengokuByUUID(uuid);
        // A stone already set goes up one level, so 2 becomes 3; a new one is added at level 1.
        if (info != null)
        {
            info.setLevelAndValue((byte)(info.level + 1));
        }
        else
        {
            info = new SengokuInfo();
            info.uuid = uuid;
            info.id = int.Parse(uuid);
            info.setLevelAndValue(1);
            equip.AddSengoku(info);
        }
        Msg("镶嵌成功", "Inlay successful");
    }

    /// <summary>
    /// A stone was converted; the equipment is asked for again to show the stones it now holds.
    /// </summary>
    public void OnStoneTransferSuccess(ActionResult actionResult)
    {
        Msg("转换成功", "Conversion successful");
        // The reply reaches GetEquipListInfo, which refills the list in place and refocuses the
        // current item.
        PetEnc.PetEquip(kidInfo.uuid);
    }

    public void OnSpeedDownSuccess(bool speedDown)
    {
        // The speech entry reads this flag when next spoken, and its action sends the opposite
        // value.
        kidInfo.speedDown = speedDown;
        Msg(speedDown ? "子女的速度指挥修炼效果已设置为降低速度" : "子女的速度指挥修炼效果已设置为提升速度",
            speedDown ? "Speed command training effect set to decreasing speed" : "Speed command training effect set to increasing speed");
    }

    #endregion

    #region Speech menu

    /// <summary>
    /// A menu entry (top level for parentId 0) whose text comes from text() and whose activation
    /// runs action.
    /// </summary>
    private int AddEntry(int parentId, System.Func<string> text, System.Action action)
    {
        // On a sound-text update text() is called anew, so the words follow kidInfo; a function
        // update runs action only when one was given, which the info entries lack.
        ScreenElement.GesturesCallBack callBack = (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = text();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function && action != null)
            {
                action();
            }
        };
        // Parent 0 puts the entry in the main menu; any other id puts it under that submenu.
        if (parentId == 0)
        {
            return CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, callBack);
        }
        return CreateMenuElement(parentId, "", "", GesturesActionType.AT_CALLBACKTEXT, callBack);
    }

    private int AddMenu(string text, string enText)
    {
        // A submenu header with fixed text; the id it returns is the parent for AddEntry.
        return CreateMainMenuElement(text, enText, GesturesActionType.AT_SOUNDTEXT);
    }

    private string T(string cn, string en)
    {
        return UseEnglish ? en : cn;
    }

    public override void AddComponentTts()
    {
        // The entries are added in menu order, and this first one renames the child when
        // activated.
        AddEntry(0, () => T(string.Format("{0}，{1}级，{2}，战力{3}，点击改名", kidInfo.name, kidInfo.level, SchoolName(), kidInfo.power),
            string.Format("{0}, level {1}, {2}, power {3}, click to rename", kidInfo.name, kidInfo.level, SchoolName(), kidInfo.power)), OnRename);
        AddEntry(0, () => T(string.Format("灵力{0}，血气{1}，真气{2}，速度{3}，攻击{4}，防御{5}，魔灵等级{6}，寿命{7}", kidInfo.lingli, kidInfo.xueqi, kidInfo.zhenqi, kidInfo.speed, kidInfo.atk, kidInfo.def, kidInfo.molin, kidInfo.life),
            string.Format("Spirit {0}, HP {1}, MP {2}, Speed {3}, Attack {4}, Defense {5}, demon spirit level {6}, life {7}", kidInfo.lingli, kidInfo.xueqi, kidInfo.zhenqi, kidInfo.speed, kidInfo.atk, kidInfo.def, kidInfo.molin, kidInfo.life)), null);
        AddEntry(0, () => ZizhiText(UseEnglish), null);

        int raiseId = AddMenu("培养", "Raise");
        AddEntry(raiseId, () => T("学习", "Study"), () => KidEnc.OnKidLearn(kidInfo.uuid));
        AddEntry(raiseId, () => T("锻炼", "Exercise"), () => KidEnc.OnKidPractise(kidInfo.uuid));
        AddEntry(raiseId, () => T("玩耍", "Play"), () => KidEnc.OnKidPlay(kidInfo.uuid));

        int feedId = AddMenu("喂养", "Feed");
        AddEntry(feedId, () => T("萝卜糕，提升灵力资质", "Radish cake, raises spirit aptitude"), () => KidEnc.OnKidFeed(kidInfo.uuid, 0));
        AddEntry(feedId, () => T("仙牛奶，提升血气资质", "Immortal milk, raises HP aptitude"), () => KidEnc.OnKidFeed(kidInfo.uuid, 1));
        AddEntry(feedId, () => T("糖葫芦，提升速度资质", "Candied haws, raises speed aptitude"), () => KidEnc.OnKidFeed(kidInfo.uuid, 2));

        // Both the label and the request read isBattle when used, so after a follow reply the same
        // entry offers Stop following.
        AddEntry(0, () => kidInfo.isBattle ? T("取消随行", "Stop following") : T("随行", "Follow"),
            () => KidEnc.SendOperation(kidInfo.isBattle ? KidOperateType.UnFollow : KidOperateType.Follow, kidInfo.uuid));
        AddEntry(0, () => T("改变性别", "Change gender"), () => KidEnc.ChangeGender(kidInfo.uuid));
        AddEntry(0, () => T(kidInfo.exp == 0 ? "选择门派" : "转换门派", kidInfo.exp == 0 ? "Choose school" : "Change school"), OnSchool);
        AddEntry(0, () => T("转换资质", "Convert aptitude"), OnChangeZizhi);
        AddEntry(0, () => T("潜能", "Potential"), () => KidEnc.OnOpenBackLifePanel(kidInfo.uuid));

        // Spoken items read kidInfo.skillList at the focused index; activating an item does
        // nothing.
        int skillId = CreateMainDynamicElement("技能", "Skills", (DGCallbackParams param) =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string name = SkillData.GetInstance.GetName(kidInfo.skillList[param.Index].id);
                PlayTextSound(name, name);
            }
        }, kidInfo.skillList);
        int learnId = AddMenu("学习技能", "Learn skills");
        AddEntry(learnId, () => T("天技", "Talent skill"), () => KidEnc.SendOperation(KidOperateType.Skill, kidInfo.uuid));
        AddEntry(learnId, () => T("神功一", "Divine art 1"), () => KidEnc.SendOperation(KidOperateType.ShengGong1, kidInfo.uuid));
        AddEntry(learnId, () => T("神功二", "Divine art 2"), () => KidEnc.SendOperation(KidOperateType.ShengGong2, kidInfo.uuid));

        int molinId = AddMenu("魔灵", "Demon spirit");
        AddEntry(molinId, () => T("提升魔灵等级", "Raise demon spirit level"), () => KidEnc.AddMolinLv(kidInfo.uuid));
        AddEntry(molinId, () => T("重置魔灵等级", "Reset demon spirit level"), () => KidEnc.ResetMolinLv(kidInfo.uuid));

        AddEntry(0, () => kidInfo.speedDown ? T("速度指挥修炼效果：降低速度", "Speed command training: decrease") : T("速度指挥修炼效果：提升速度", "Speed command training: increase"),
            () => SkillEnc.SetSpeedDown(kidInfo.uuid, !kidInfo.speedDown));
        AddEntry(0, () => T("装备", "Equipment"), () => PetEnc.PetEquip(kidInfo.uuid));
        // equipIndex is taken from every callback before its type is checked, and activating an
        // item opens the action submenu for that item.
        equipMenuId = CreateMainDynamicElement("装备栏", "Equipment list", (DGCallbackParams param) =>
        {
            equipIndex = param.Index;
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                EquipmentInfo equip = curEquipList[param.Index];
                PlayTextSound(string.Format("{0}，精炼等级{1}", EquipData.GetInstance.GetEquipName(equip.id), equip.refineLv),
                    string.Format("{0}, refine level {1}", EquipData.GetInstance.GetEquipName(equip.id), equip.refineLv));
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                JumpToLayer(equipActionId, 0, ScreenArea.Screen_PartI);
            }
        }, curEquipList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, null, GesturesElementControl.GEC_LR_SKIP);
        // The actions on the item chosen in the equipment list, reached from it alone.
        equipActionId = CreateMainMenuElement("装备操作", "Equipment actions", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        AddEntry(equipActionId, () => T("锻造", "Forge"), OnForge);
        AddEntry(equipActionId, () => T("精炼", "Refine"), OnRefine);
        AddEntry(equipActionId, () => T("转换技能", "Reroll Skill"), OnChangeSkill);
        AddEntry(equipActionId, () => T("转换技能许愿", "Reroll Skill Wish"), OnWish);
        AddEntry(equipActionId, () => T("镶嵌", "Inlay"), OnInlay);
        AddEntry(equipActionId, () => T("转换魂石", "Convert Stone"), OnStoneTransfer);
        AddEntry(0, () => T("放生", "Release"), OnRelease);
        AddEntry(0, () => T("关闭", "Close"), () => Destroy(gameObject));
        // Focus starts on the first main entry.
        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
    }

    private void OnRename()
    {
        CreateInputSure((InputSureLayer obj) =>
        {
            obj.Tip = T("请输入子女的新名字", "Enter the child's new name");
            obj.inputTtsName = T("名字", "Name");
            // Sends the typed text as it stands; the reply comes back to ChangeNameSuccess.
            obj.OnSure = () => KidEnc.ChangeName(kidInfo.uuid, obj.Input.text);
        });
    }

    /// <summary>
    /// Schools 1 to 5; a child without a school chooses one (it then comes of age), others change.
    /// </summary>
    private void OnSchool()
    {
        bool choose = kidInfo.exp == 0;
        CreateMakeSelect((MakeSelectLayer ms) =>
        {
            ms.SetContent(choose ? "请为子女选择门派" : "请选择要转换的门派", choose ? "Choose a school for your child" : "Choose the school to change to");
            // The for variable is shared by all iterations, so it is copied into type so that each
            // option's closure sends its own school id.
            for (byte school = 1; school <= 5; school++)
            {
                byte type = school;
                string name = EstablishData.GetInstance.GetSchoolNameBySchoolId(type);
                ms.AddOption(name, () =>
                {
                    if (choose)
                    {
                        KidEnc.ChoseMenpai(kidInfo.uuid, type);
                    }
                    else
                    {
                        KidEnc.ChangeMenpai(kidInfo.uuid, type);
                    }
                }, 0, name);
            }
            ms.AddOption("取消", null, 0, "Cancel");
        });
    }

    /// <summary>
    /// Aptitude to convert: 1 spirit, 2 HP, 3 speed.
    /// </summary>
    private void OnChangeZizhi()
    {
        CreateMakeSelect((MakeSelectLayer ms) =>
        {
            ms.SetContent("请选择要转换的资质", "Choose the aptitude to convert");
            ms.AddOption("灵力资质", () => KidEnc.ChangeZizhi(kidInfo.uuid, 1), 0, "Spirit aptitude");
            ms.AddOption("血气资质", () => KidEnc.ChangeZizhi(kidInfo.uuid, 2), 0, "HP aptitude");
            ms.AddOption("速度资质", () => KidEnc.ChangeZizhi(kidInfo.uuid, 3), 0, "Speed aptitude");
            ms.AddOption("取消", null, 0, "Cancel");
        });
    }

    /// <summary>
    /// Confirms (and asks the bank password once per login, as PetLayer's equipment actions do),
    /// then sends.
    /// </summary>
    private static void Sure(string text, string enText, System.Action send)
    {
        // The password handed back is dropped here; OnRelease passes true instead and forwards the
        // password with its request.
        Global.GetInstance.Fairyland.UseItemPasswordSure(text, (string password) => send(), false, enText);
    }

    // The equipment actions below work CurEquip through the pet-equipment requests with the
    // child's uuid, as PetLayer does for a pet's; PetDec hands their replies to the handlers above.

    private void OnForge()
    {
        // CurEquip must be non-null; these actions are reached from the list item that set
        // equipIndex. The level shown after forging is the current level plus 10, so Lv 30 becomes
        // 40.
        EquipmentInfo equip = CurEquip;
        Sure(string.Format("本次锻造需要消耗装备之灵{0}个，仙币{1}个，锻造后装备{2}将变为{3}级，是否确认锻造？", EquipData.GetInstance.GetForgingPropCost(equip.id), EquipData.GetInstance.GetForgingCoinCost(equip.id), EquipData.GetInstance.GetEquipName(equip.id), EquipData.GetInstance.GetEquipLv(equip.id) + 10),
            string.Format("Forging consumes {0} Spirit, {1} Coins. Equipment {2} will become Lv {3}. Confirm?", EquipData.GetInstance.GetForgingPropCost(equip.id), EquipData.GetInstance.GetForgingCoinCost(equip.id), EquipData.GetInstance.GetEquipName(equip.id), EquipData.GetInstance.GetEquipLv(equip.id) + 10),
            () => PetEnc.PetEquipForge(equip.type, kidInfo.uuid));
    }

    private void OnRefine()
    {
        EquipmentInfo equip = CurEquip;
        // Souls are max((refineLv+1)·cost·2/3, 1) in integer division, coins (refineLv+1)·5000,
        // and the bonus (refineLv+1)·2.5%; refineLv 2 with cost 4 gives 8 souls, 15000 coins and
        // 7.5%. Placeholder 3, the rate, comes before 2.
        Sure(string.Format("本次精炼需要消耗装备之魂{0}个，仙币{1}个，成功率{3}%，精炼成功后，加成效果增加{2:F1}%，是否确认精炼？", System.Math.Max((equip.refineLv + 1) * EquipData.GetInstance.GetRefinePropCost(equip.id) * 2 / 3, 1), (equip.refineLv + 1) * 5000, (equip.refineLv + 1) * 2.5F, EquipmentLayer.GetRefineSucessRate(equip.refineLv) * 100d),
            string.Format("Refining consumes {0} Soul, {1} Coins. Success Rate {3}%. Bonus increases {2:F1}%. Confirm?", System.Math.Max((equip.refineLv + 1) * EquipData.GetInstance.GetRefinePropCost(equip.id) * 2 / 3, 1), (equip.refineLv + 1) * 5000, (equip.refineLv + 1) * 2.5F, EquipmentLayer.GetRefineSucessRate(equip.refineLv) * 100d),
            () => PetEnc.PetEquipRefine(equip.type, kidInfo.uuid));
    }

    /// <summary>
    /// Rerolls the skills (action 0); with rolled skills pending, offers to replace the skills
    /// with them (action 1) too.
    /// </summary>
    private void OnChangeSkill()
    {
        EquipmentInfo equip = CurEquip;
        // With no skills yet, or no rolled pair pending (petTempSkill[0] is 0), it goes straight
        // to a reroll; otherwise it offers replace or reroll.
        if (equip.petSkill[0] == 0 || equip.petTempSkill[0] == 0)
        {
            Sure(string.Format("本次转换需要消耗装备之魄{0}个，转换后装备技能会随机重置，最多2个技能，是否确定进行转换？", EquipData.GetInstance.GetChangePropCost(equip.id)),
                string.Format("Reroll consumes {0} Spirit. Skills will be reset (Max 2). Confirm?", EquipData.GetInstance.GetChangePropCost(equip.id)),
                () => PetEnc.PetEquipChange(equip.type, kidInfo.uuid, 0));
            return;
        }
        // The second pending skill is named only when its id is above 0.
        string skills = SkillData.GetInstance.GetName(equip.petTempSkill[0]) + (equip.petTempSkill[1] > 0 ? T("、", ", ") + SkillData.GetInstance.GetName(equip.petTempSkill[1]) : "");
        CreateMakeSelect((MakeSelectLayer ms) =>
        {
            ms.SetContent("当前新获得技能" + skills + "，是否要替换原技能", "Got new skill " + skills + ", replace old skills?");
            ms.AddOption("替换技能", () => Sure("你确定要使用新技能替换原技能吗？", "Confirm replace with new skill?", () => PetEnc.PetEquipChange(equip.type, kidInfo.uuid, 1)), 0, "Replace");
            ms.AddOption("重新转换", () => Sure("你确定要重新转换吗？", "Confirm reroll?", () => PetEnc.PetEquipChange(equip.type, kidInfo.uuid, 0)), 0, "Reroll");
            ms.AddOption("取消", null, 0, "Cancel");
        });
    }

    private void OnWish()
    {
        EquipmentInfo equip = CurEquip;
        // The chosen list's first two ids go to the wish request, with its reply reaching
        // OnWishSuccess.
        GameEnvironment.GetInstance.LoadScene("PetSkillList", false, false, (GameObject go) =>
        {
            go.GetComponent<PetSkillListLayer>().SetWishSkill(equip.type, equip.petWishSkill[0], equip.petWishSkill[1], equip.notWishSkillTimes,
                (List<int> list) => PetEnc.PetEquipWish(equip.type, kidInfo.uuid, list[0], list[1]));
        });
    }

    /// <summary>
    /// The stones of the equipment's set; one kind of stone to an item.
    /// </summary>
    private void OnInlay()
    {
        EquipmentInfo equip = CurEquip;
        CreateDialog((DialogLayer dl) =>
        {
            dl.SetContent("镶嵌", "请选择要镶嵌的魂石类型", true, null, "Inlay", "Select Soul Stone type");
            // Each stone of the equipment's set becomes one option; foreach gives each closure its
            // own itemID.
            foreach (int itemID in EquipData.GetInstance.GetSetSengokuID(equip.id))
            {
                string itemName = HomeItemData.GetInstance.GetItemName(itemID);
                dl.AddOption(itemName, () =>
                {
                    // With stones already set, only the same kind is accepted, which levels it up;
                    // an empty equipment accepts any kind.
                    if (equip.sengoku.Count > 0 && !equip.sengoku.Exists(x => x.id == itemID))
                    {
                        Msg("一件装备只能镶嵌同一种魂石", "Can only inlay same type of Soul Stone");
                        return;
                    }
                    Sure("你确定要镶嵌" + itemName + "吗？", "Inlay " + itemName + "?", () => PetEnc.PetEquipInlay(equip.type, kidInfo.uuid, itemID));
                });
            }
        });
    }

    /// <summary>
    /// An inlaid stone converts to another stone of the set, one level less.
    /// </summary>
    private void OnStoneTransfer()
    {
        EquipmentInfo equip = CurEquip;
        List<int> setList = EquipData.GetInstance.GetSetSengokuID(equip.id);
        // A set of fewer than two stones has no other stone to convert to.
        if (setList.Count < 2)
        {
            Msg("没有可以转换的魂石", "No Soul Stones to convert");
            return;
        }
        CreateDialog((DialogLayer dl) =>
        {
            dl.SetContent("转换魂石", "请选择要转换的魂石", true, null, "Convert Soul Stone", "Select Soul Stone to convert");
            foreach (SengokuInfo stone in equip.sengoku)
            {
                // Each inlaid stone is offered against every other stone of the set, so one stone
                // in a set of 3 gives 2 options.
                foreach (int target in setList.FindAll(x => x != stone.id))
                {
                    string text = string.Format("{0}级{1}转换为{2}", stone.level, HomeItemData.GetInstance.GetItemName(stone.id), HomeItemData.GetInstance.GetItemName(target));
                    string enText = string.Format("Lv {0} {1} to {2}", stone.level, HomeItemData.GetInstance.GetItemName(stone.id), HomeItemData.GetInstance.GetItemName(target));
                    dl.AddOption(text, () => Sure("转换魂石后镶嵌等级减1，你确定要将" + text + "吗？", "Conversion reduces level by 1. Convert " + enText + "?",
                        () => PetEnc.PetEquipStoneTransfer(stone.id, target, equip.type, kidInfo.uuid)), enText);
                }
            }
        });
    }

    /// <summary>
    /// Releasing a child asks for the bank password, which goes with the request.
    /// </summary>
    private void OnRelease()
    {
        // Unlike Sure, this passes true and forwards the password to KidEnc.OnRest; the reply
        // reaches onKidRelese, which closes the screen.
        Global.GetInstance.Fairyland.UseItemPasswordSure("你确定要放生这个子女吗？", (string password) =>
        {
            KidEnc.OnRest(kidInfo.uuid, password);
        }, true, "Are you sure you want to release this child?");
    }

    #endregion
}
