/*
 * Fills in and drives a character sheet panel: the role's name, ID, level, experience, HP and MP,
 * combat stats, realm data, gang and title, plus a rotatable 3D preview of the role model. Init
 * looks up the widgets and sends the role, title and fly-up info requests. GetText,
 * CallBackRefreshInfo, IntFlyInfo, UpdateTitle and RenameSuccess then write into those widgets
 * from a stat array and from the shared Global.GetInstance.Fairyland record. AddComponentTts
 * builds a tree of gesture menu elements whose callbacks produce a sound string for each panel
 * region. Some of those elements also trigger the same buttons a tap would.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel layer derived from GameBase. Every widget field is assigned in InitComponent, so none of
/// the fill-in methods should run before Init.
/// </summary>
public class RoleLayer : GameBase
{
    private HuiYuan[] HuiYuanList;
    private Drag drag; 

    /// <summary>
    /// 玩家名
    /// </summary>
    private Text nameText;
    /// <summary>
    /// Shows the role ID. GetText writes "ID: n" with an ASCII colon in English and a full-width
    /// colon otherwise.
    /// </summary>
    private Text idText;
    /// <summary>
    /// 玩家等级
    /// </summary>
    private Text levelText;
    /// <summary>
    /// 玩家活力
    /// </summary>
    private Text vitalityText;    
    /// <summary>
    /// 玩家罪恶值
    /// </summary>
    private Text evilValueText;
    /// <summary>
    /// 玩家帮派
    /// </summary>
    private Text gangText;

    /// <summary>
    /// Its value is CurExp divided by the upgrade requirement for the current level. Its child
    /// "Text" holds the same pair as "cur / max".
    /// </summary>
    private Slider expSlider;

    private Slider hpSlider;

    private Slider mpSlider;

    private Text spiritualPowerText;

    private Text speedText;

    private Text attackText;

    private Text defenseText;

    /// <summary>
    /// Five element strength labels. GetText fills them in order jin, mu, shui, huo, tu from
    /// info[4] through info[8].
    /// </summary>
    private Text jinQiangText;
    private Text muQiangText;
    private Text shuiQiangText;
    private Text huoQiangText;
    private Text tuQiangText;

    /// <summary>
    /// Matching resistance labels, filled from info[9] through info[13] in the same element order
    /// as the strength labels.
    /// </summary>
    private Text jinKangText;
    private Text muKangText;
    private Text shuiKangText;
    private Text huoKangText;
    private Text tuKangText;

    /// <summary>
    /// qiPoText shows info[14] as a plain integer. The six labels after it show info[15] through
    /// info[20] scaled by 0.1 with a percent sign.
    /// </summary>
    private Text qiPoText;
    private Text hitText;
    private Text dodgeText;
    private Text critText;
    private Text toughnessText;
    private Text fengqiangText;
    private Text fengkangText;

    private Button changeNameBtn;
    private Button huiyuanBtn;

    /// <summary>
    /// Set by GetText. ServerTimeDayInfo uses it as day 1 when it works out the current server
    /// level cap and the date the next cap opens.
    /// </summary>
    DateTime serverOpenDateTime;

    /// <summary>
    /// Title ids shown by the title panel. They are rebuilt by UpdateTitle(idList, timeList), and
    /// an empty list makes the title button show a message instead of opening the panel.
    /// </summary>
    List<short> titleIdList = new List<short>();
    /// <summary>
    /// Kept index-aligned with titleIdList: each locally added id gets a 0 here, and the server
    /// lists are appended together.
    /// </summary>
    List<long> titleTimeList = new List<long>();

    /// <summary>
    /// Plays the attribute sound clip when the panel finishes opening.
    /// </summary>
    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Attribute");
    }

    /// <summary>
    /// Caches the widgets before sending the requests. The methods that write to the panel
    /// dereference those fields and would fail if they ran before InitComponent.
    /// </summary>
    public override void Init()
    {
        InitComponent();

        // Requests the role info, title info and fly-up info in turn. The panel's text fields stay
        // as authored until the corresponding fill-in methods are called.
        CreateRoleEnc.RequestRoleInfo();
        TitleEnc.GetTitleInfo();
        SoulEnc.GetFlyUpInfo();
    }

    /// <summary>
    /// Resolves every widget by a fixed child path under this transform and wires the button
    /// listeners. A renamed or moved child in the prefab makes transform.Find return null, and the
    /// GetComponent call that follows then fails.
    /// </summary>
    private void InitComponent()
    {
        nameText = transform.Find("Bg/Left/NameBg/Name").GetComponent<Text>();
        idText  = transform.Find("Bg/Left/Id").GetComponent<Text>();
        levelText = transform.Find("Bg/Left/Level").GetComponent<Text>();
        vitalityText = transform.Find("Bg/Left/VitalityBg/Text").GetComponent<Text>();
        evilValueText = transform.Find("Bg/Left/EvilValue").GetComponent<Text>();
        gangText = transform.Find("Bg/Left/GangBg/Text").GetComponent<Text>();

        expSlider = transform.Find("Bg/Right/Exp/ExpSlider").GetComponent<Slider>();

        hpSlider = transform.Find("Bg/Right/First/Hp/HpSlider").GetComponent<Slider>();

        mpSlider = transform.Find("Bg/Right/First/Mp/MpSlider").GetComponent<Slider>();

        spiritualPowerText = transform.Find("Bg/Right/First/Lingli/Text").GetComponent<Text>();

        speedText = transform.Find("Bg/Right/First/Speed/Text").GetComponent<Text>();

        attackText = transform.Find("Bg/Right/First/Atk/Text").GetComponent<Text>();

        defenseText = transform.Find("Bg/Right/First/Def/Text").GetComponent<Text>();

        jinQiangText = transform.Find("Bg/Right/Detail/Jinqiang").GetComponent<Text>();
        muQiangText = transform.Find("Bg/Right/Detail/Muqiang").GetComponent<Text>();
        shuiQiangText = transform.Find("Bg/Right/Detail/Shuiqiang").GetComponent<Text>();
        huoQiangText = transform.Find("Bg/Right/Detail/Huoqiang").GetComponent<Text>();
        tuQiangText = transform.Find("Bg/Right/Detail/Tuqiang").GetComponent<Text>();

        jinKangText = transform.Find("Bg/Right/Detail/Jinkang").GetComponent<Text>();
        muKangText = transform.Find("Bg/Right/Detail/Mukang").GetComponent<Text>();
        shuiKangText = transform.Find("Bg/Right/Detail/Shuikang").GetComponent<Text>();
        huoKangText = transform.Find("Bg/Right/Detail/Huokang").GetComponent<Text>();
        tuKangText = transform.Find("Bg/Right/Detail/Tukang").GetComponent<Text>();

        qiPoText = transform.Find("Bg/Right/Detail/QiPo").GetComponent<Text>();
        hitText = transform.Find("Bg/Right/Detail/mingzhong").GetComponent<Text>();
        dodgeText = transform.Find("Bg/Right/Detail/shanbi").GetComponent<Text>();
        critText = transform.Find("Bg/Right/Detail/baoji").GetComponent<Text>();
        toughnessText = transform.Find("Bg/Right/Detail/renxing").GetComponent<Text>();
        fengqiangText = transform.Find("Bg/Right/Detail/fengqiang").GetComponent<Text>();
        fengkangText = transform.Find("Bg/Right/Detail/fengkang").GetComponent<Text>();

        // Closing destroys the whole panel GameObject rather than hiding it, so reopening goes
        // through Init again.
        Button closeBtn = transform.Find("Bg/CloseBtn").GetComponent<Button>();
        closeBtn.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });

        changeNameBtn = transform.Find("Bg/Left/NameBg/ChangeName").GetComponent<Button>();
        changeNameBtn.onClick.AddListener(()=> 
        {
            OnRenameBtnClick();
        });
        huiyuanBtn = transform.Find("Bg/Left/NameBg/huiyuan").GetComponent<Button>();
        huiyuanBtn.onClick.AddListener(() =>
        {
            OnHuiyuanBtnClick();
        });

        // The title area is an EXUI rather than a Button. AddComponentTts later triggers this same
        // onClick to open the title panel.
        EXUI titleBtn = transform.Find("Bg/Left/TitleBg").GetComponent<EXUI>();
        titleBtn.onClick.AddListener(() => 
        {
            OnTitleBtnClick();
        });

        // Rebuilds the level tooltip on every pointer enter, so the day count and cap reflect the
        // moment of hovering rather than the moment the panel opened.
        levelText.GetComponent<Button>().onPointerEnter.AddListener(() =>
        {
            string serverdayinfo = ServerTimeDayInfo();
            Detail(levelText.GetComponent<EXUI>(), serverdayinfo, "");
        });

        // Copies a localized "battle attributes" link tag to the clipboard through the platform
        // adapter; the label switches on UseEnglish.
        Button shareBtn = transform.Find("Bg/Right/Detail/ShareBtn").GetComponent<Button>();
        shareBtn.onClick.AddListener(() =>
        {
            PlatformAdaptManage.GetInstance.CopyLinkDataToClipboard(PlatformAdaptManage.GetInstance.UseEnglish ? "[Link][Battle Attributes]" : "[链接][战斗属性]", 3, true);
        });
    }

    /// <summary>
    /// Populates the panel from the faction name and an ordered stat array. It loads the role model
    /// into the preview and the school icon, refreshes the level, EXP, HP and MP bars, then walks
    /// info with a running index. info must hold at least 23 entries: indices 0 to 20 are the
    /// stats, 21 is vitality and 22 is combat power.
    /// </summary>
    public void GetText(string factionName,int[] info, DateTime serverOpenDateTime)
    {
        // Kept for ServerTimeDayInfo, which the level hover and the level menu element call later.
        this.serverOpenDateTime = serverOpenDateTime;
        GlobalHome FairylandIns = Global.GetInstance.Fairyland;

        //载入角色预制件
        GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", FairylandIns.MyRole.ToString(), obj =>
        {
            // Runs in the asset-load callback. It puts the loaded role prefab into the UICamera
            // preview and hooks the Drag component to spin it.
            GameObject role = obj as GameObject;
            UICamera roleimg = transform.Find("Bg/Left/RoleBg/RoleImage").GetComponent<UICamera>();
            roleimg.SetRole(role, -50);
            roleimg.SetCamera();
            Drag drag = roleimg.GetComponent<Drag>();
            // Rotates the previewed model around its Y axis by the negated horizontal drag delta.
            // A drag of +10 on x turns it by -10 degrees. The null check skips drags that happen
            // while no role is set.
            drag.onDrag = (delta) =>
            {
                if (roleimg.Role != null)
                {
                    roleimg.Role.transform.Rotate(new Vector3(0, -delta.x, 0));
                }
            };
        });
                
        nameText.text = Global.GetInstance.Fairyland.RoleName;
        idText.text = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("ID: {0}", Global.GetInstance.Fairyland.RoleId) : string.Format("ID：{0}", Global.GetInstance.Fairyland.RoleId);
        // The school icon sprite is chosen by the school id that EstablishData derives from the
        // role model id, and it is loaded from Icon/JySchool.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySchool", EstablishData.GetInstance.GetSchool(FairylandIns.MyRole).ToString(), delegate (UnityEngine.Object obj)
        {
            Image image = transform.Find("Bg/Left/NameBg/School").GetComponent<Image>();
            image.sprite = obj as Sprite;
        });

        // An empty or null faction name leaves gangText untouched. The gang menu element then
        // reports "not in a gang" if that text is empty.
        if (!string.IsNullOrEmpty(factionName))
        {
            gangText.text = factionName;
        }

        // Level and bar values come from the global role record, not from info.
        CallBackRefreshInfo();

        // Worked layout: 0 spiritual power, 1 speed, 2 attack, 3 defense, 4 to 8 element
        // strengths, 9 to 13 resistances, 14 qiPo, 15 to 20 percentage stats.
        int index = 0;
        spiritualPowerText.text = info[index++].ToString();
        speedText.text = info[index++].ToString();
        attackText.text = info[index++].ToString();
        defenseText.text = info[index++].ToString();

        jinQiangText.text = info[index++].ToString();
        muQiangText.text = info[index++].ToString();
        shuiQiangText.text = info[index++].ToString();
        huoQiangText.text = info[index++].ToString();
        tuQiangText.text = info[index++].ToString();

        jinKangText.text = info[index++].ToString();
        muKangText.text = info[index++].ToString();
        shuiKangText.text = info[index++].ToString();
        huoKangText.text = info[index++].ToString();
        tuKangText.text = info[index++].ToString();

        qiPoText.text = info[index++].ToString();
        // Raw values are stored in tenths of a percent. For example, 125 becomes 125 * 0.1f = 12.5
        // and is shown as "12.5%".
        hitText.text = (info[index++] * 0.1f).ToString() + "%";
        dodgeText.text = (info[index++] * 0.1f).ToString() + "%";
        critText.text = (info[index++] * 0.1f).ToString() + "%";
        toughnessText.text = (info[index++] * 0.1f).ToString() + "%";
        fengqiangText.text = (info[index++] * 0.1f).ToString() + "%";
        fengkangText.text = (info[index++] * 0.1f).ToString() + "%";

        // Vitality is only written when the game is in fly mode and UpLv is above 0; otherwise the
        // label keeps its previous text.
        if (GameEnvironment.GetInstance.IsFly && Global.GetInstance.Fairyland.UpLv > 0)
        {
            vitalityText.text = info[index].ToString();
        }
        // Advances past the vitality slot even when it was not shown, so combat power is always
        // read from info[22].
        index++;

        // Combat power comes from the array, while move speed on the next line comes from
        // RoleController.
        transform.Find("Bg/Right/First/Power/Text").GetComponent<Text>().text = info[index++].ToString();
        transform.Find("Bg/Right/First/MoveSpeed/Text").GetComponent<Text>().text = RoleController.GetInstance.moveSpeed.ToString();

        // Refreshes only the displayed current title name; the title id lists are left alone.
        UpdateTitle();
    }

    /// <summary>
    /// Redraws level, EXP, HP and MP from the global record. It can be called again on its own
    /// whenever those values change, without touching the stat array fields.
    /// </summary>
    public void CallBackRefreshInfo()
    {
        GlobalHome FairylandIns = Global.GetInstance.Fairyland;
        levelText.text = FairylandIns.RoleLv.ToString() + (PlatformAdaptManage.GetInstance.UseEnglish ? " Lv" : "级");
        // The bar maximum is the upgrade requirement for the current level from GamelvData.
        int maxExp = GamelvData.GetInstance.GetUpgradeExp(FairylandIns.RoleLv);
        // Casting to float keeps the fraction: CurExp 300 over maxExp 1200 gives 0.25, where
        // integer division would give 0.
        expSlider.value = (float)FairylandIns.CurExp / maxExp;
        expSlider.transform.Find("Text").GetComponent<Text>().text = string.Format("{0} / {1}", FairylandIns.CurExp, maxExp);
        // HP and MP use the same float ratio; for example, 450 / 600 puts the bar at 0.75.
        hpSlider.value = (float)FairylandIns.CurHp / FairylandIns.MaxHp;
        hpSlider.transform.Find("Text").GetComponent<Text>().text = string.Format("{0} / {1}", FairylandIns.CurHp, FairylandIns.MaxHp);
        mpSlider.value = (float)FairylandIns.CurMp / FairylandIns.MaxMp;
        mpSlider.transform.Find("Text").GetComponent<Text>().text = string.Format("{0} / {1}", FairylandIns.CurMp, FairylandIns.MaxMp);
    }

    /// <summary>
    /// Reveals and fills the realm, evil value, merits bar and vitality widgets only when UpLv is
    /// above 0. With UpLv at 0 nothing is changed, so those widgets keep whatever active state the
    /// prefab gave them.
    /// </summary>
    public void IntFlyInfo()
    {
        GlobalHome FairylandIns = Global.GetInstance.Fairyland;
        if (FairylandIns.UpLv > 0)
        {
            // The realm name is looked up from MeritsUpData by UpLv and prefixed with a localized
            // label.
            transform.Find("Bg/Left/UpLv").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Realm: " : "境界：") + MeritsUpData.GetInstance.GetName(FairylandIns.UpLv);
            evilValueText.text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Evil: " : "罪恶:") + FairylandIns.EvilValue.ToString();
            transform.Find("Bg/Right/Merits").gameObject.SetActive(true);
            Slider meritslider = transform.Find("Bg/Right/Merits/MeritsSlider").GetComponent<Slider>();
            // The merit target for the current realm comes from MeritsUpData. The bar ratio uses a
            // float cast, so 250 of 1000 shows as 0.25.
            int merits = MeritsUpData.GetInstance.GetMerits(FairylandIns.UpLv);
            meritslider.value = (float)FairylandIns.Merits / merits;
            meritslider.transform.Find("Text").GetComponent<Text>().text = string.Format("{0} / {1}", FairylandIns.Merits, merits);

            transform.Find("Bg/Left/VitalityLogo").gameObject.SetActive(true);
            transform.Find("Bg/Left/VitalityBg").gameObject.SetActive(true);
            transform.Find("Bg/Left/UpLv").gameObject.SetActive(true);
            evilValueText.gameObject.SetActive(true);
        }
    }

    #region 姓名

    /// <summary>
    /// Opens a text-input dialog for the new name. Confirming it shows a second confirmation that
    /// names the cost, and only that second callback sends the rename request.
    /// </summary>
    private void OnRenameBtnClick()
    {
        CreateInputSure(obj =>
        {
            obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "Renaming costs 4 Rename Cards. Enter new name (max 7 Chinese characters):" : "本次改名需要花费4个改名卡，请输入新的名称，新名称最多7个汉字：";
            obj.Input.contentType = InputField.ContentType.Standard;
            // The input is capped at 7 characters and uses the standard content type.
            obj.Input.characterLimit = 7;
            obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Role Name" : "角色名";
            obj.OnSure = () =>
            {
                // Trims surrounding whitespace before the name is shown in the confirmation and
                // sent.
                string newName = obj.Input.text.Trim();

                string tip = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Renaming costs 4 Rename Cards. Confirm rename to <color=yellow>{0}</color>?", newName) : string.Format("本次改名需要花费4个改名卡，确定改名为<color=yellow>{0}</color>吗？", newName);
                // The request is sent only from inside the UseItemPasswordSure callback.
                // Cancelling there leaves the name unchanged and sends nothing.
                Global.GetInstance.Fairyland.UseItemPasswordSure(tip, (inputPassword) =>
                {
                    CreateRoleEnc.RoleRename(newName);
                });
            };
        }, false, true);
    }

    /// <summary>
    /// Re-reads RoleName from the global record rather than from the dialog, so the label matches
    /// whatever name the record now holds, then shows a localized success message.
    /// </summary>
    public void RenameSuccess()
    {
        nameText.text = Global.GetInstance.Fairyland.RoleName;
        Msg("改名成功", "Rename successful");
    }
    #endregion

    #region 会员
    /// <summary>
    /// Opens the HuiYuanExchange scene with no load callback.
    /// </summary>
    private void OnHuiyuanBtnClick()
    {
        GameEnvironment.GetInstance.LoadScene("HuiYuanExchange", false, false, null, false);
    }
    #endregion
    #region 称号
    /// <summary>
    /// Shows a message and stops when no titles are known. Otherwise it opens the Title scene and
    /// hands the two parallel lists to its TitleLayer once the scene is loaded.
    /// </summary>
    private void OnTitleBtnClick()
    {
        if (titleIdList.Count == 0)
        {
            Msg("没有获得称号", "No titles obtained");
            return;
        }

        GameEnvironment.GetInstance.LoadScene("Title", false, false, uiLayer=>
        {
            uiLayer.GetComponent<TitleLayer>().UpdatePanel(titleIdList, titleTimeList);
        }, false);
    }

    /// <summary>
    /// Rebuilds the title lists in a fixed order: fixed local ids for spouse, teacher or pupil and
    /// jieyi, then the ids and times passed in. It then refreshes the shown title name. Each local
    /// entry gets a time of 0.
    /// </summary>
    public void UpdateTitle(List<short> idList, List<long> timteList)
    {
        titleIdList.Clear();
        titleTimeList.Clear();

        // A spouse role id above 0 adds id 255 with time 0.
        if (Global.GetInstance.Fairyland._uSpouseRoleId > 0)
        {
            titleIdList.Add(255);
            titleTimeList.Add(0);
        }

        // The teacher-pupil string is read by its first character. 'T' adds a single id 254, 'P'
        // adds one id per ';'-separated item, and any other first character or an empty string
        // adds nothing.
        string tpstr = Global.GetInstance.Fairyland.GetTeacherPupilTitle();
        if (tpstr.Length > 0)
        {
            if (tpstr[0] == 'T')
            {
                titleIdList.Add(254);
                titleTimeList.Add(0);
            }
            else if (tpstr[0] == 'P')
            {
                // Drops the leading 'P' and splits on ';'. With "Pa;b" the items are "a" and "b",
                // giving ids 2540 and 2541. A bare "P" still yields one empty item and so one id,
                // 2540.
                string[] array = tpstr.Remove(0, 1).Split(';');
                for (int i = 0; i < array.Length; i++)
                {
                    titleIdList.Add((short)(254 * 10 + i));
                    titleTimeList.Add(0);
                }
            }
        }

        if (Global.GetInstance.Fairyland.GetJieyiTitle().Length > 0)
        {
            titleIdList.Add(253);
            titleTimeList.Add(0);
        }

        // The server lists are appended after the local entries. Both lists stay index-aligned
        // only if idList and timteList have the same length.
        titleIdList.AddRange(idList);
        titleTimeList.AddRange(timteList);

        UpdateTitle();
    }

    /// <summary>
    /// Shows the name of the global record's current TitleId in the title area, using GetTitleName.
    /// </summary>
    public void UpdateTitle()
    {
        // 当前称号
        short id = Global.GetInstance.Fairyland.TitleId;

        transform.Find("Bg/Left/TitleBg/Text").GetComponent<Text>().text = Global.GetInstance.Fairyland.GetTitleName(id);
    }

    #endregion

    /// <summary>
    /// Builds the level tooltip text. It counts the server day from serverOpenDateTime, asks
    /// GamelvData for the level cap that day allows, and appends either a max-level note or the
    /// date the next cap opens.
    /// </summary>
    private string ServerTimeDayInfo()
    {
        DateTime currTime = DateTime.UtcNow;
        // Shifts UTC by eight hours before subtracting the stored server open time.
        TimeSpan ts = (currTime.AddHours(8)- serverOpenDateTime);
        // Day numbering starts at 1: 0.4 days after opening gives floor(0.4) + 1 = 1, and 1.5 days
        // gives 2.
        int day = (int)Math.Floor(ts.TotalDays) + 1;

        StringBuilder sb = new StringBuilder();
        // Maps the day to its limit day, takes that day's max player level, and adds 1. The result
        // is then clamped so it never exceeds GetMaxLv.
        int playerLv = GamelvData.GetInstance.GetMaxPlayerLv(GamelvData.GetInstance.GetNowLimitDay(day)) + 1;
        int maxLv = GamelvData.GetInstance.GetMaxLv();
        if (playerLv > maxLv)
        {
            playerLv = maxLv;
        }

        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            sb.AppendFormat("Level {0}, current server level limit is {1}", Global.GetInstance.Fairyland.RoleLv, playerLv);
            // Reaching the clamped maximum switches to the max-level sentence; any lower cap
            // prints the next opening date instead.
            if (playerLv== maxLv)
            {
                sb.Append(", currently at max level limit");
            }
            else
            {
                // The date shown is the server open date plus the next limit day, minus one day.
                // With a next limit day of 10, it is day 9 after opening.
                sb.AppendFormat(", next level limit opens on {0}", serverOpenDateTime.AddDays(GamelvData.GetInstance.GetNextLimitDay(day)).AddDays(-1).ToString("yyyy/M/d"));
            }
        }
        else
        {
            sb.AppendFormat("等级{0},当前服务器开放等级是{1}级", Global.GetInstance.Fairyland.RoleLv, playerLv);
            if (playerLv == maxLv)
            {
                sb.Append(",当前开放等级为满级");
            }
            else
            {
                sb.AppendFormat("，下次等级开放是在{0}", serverOpenDateTime.AddDays(GamelvData.GetInstance.GetNextLimitDay(day)).AddDays(-1).ToString("yyyy年M月d日"));
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Registers gesture menu elements for this panel. Each CreateMainMenuElement returns a parent
    /// id that later CreateMenuElement calls hang children under. Each callback fills
    /// cb.SoundString when asked for sound text and, where a button is involved, invokes it when
    /// asked for the function. Values are read when a callback runs, not when it is registered.
    /// </summary>
    public override void AddComponentTts()
    {
        GlobalHome Ins = Global.GetInstance.Fairyland;

        // The left-side summary gives name, school, gender, level and, when UpLv is above 0, realm
        // and evil value. Its id becomes the parent for the left-side children below.
        int parentId = CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string meritsStr = string.Empty;
                if (Ins.UpLv > 0)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        meritsStr = string.Format(", Realm: {0}, Evil: {1}", MeritsUpData.GetInstance.GetName(Ins.UpLv), Ins.EvilValue);
                    }
                    else
                    {
                        meritsStr = string.Format("，境界：{0}，罪恶：{1}", MeritsUpData.GetInstance.GetName(Ins.UpLv), Ins.EvilValue);
                    }

                }

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("{0}, {1}, {2}, Lv {3}{4}, ID {5}", nameText.text, EstablishData.GetInstance.GetSchoolNameByModelId(Ins.MyRole), EstablishData.GetInstance.GetGender(Ins.MyRole) == 0 ? "Female" : "Male", Ins.RoleLv, meritsStr, Ins.RoleId) : string.Format("{0}，{1}，{2}，{3}级{4}，ID{5}", nameText.text, EstablishData.GetInstance.GetSchoolNameByModelId(Ins.MyRole), EstablishData.GetInstance.GetGender(Ins.MyRole) == 0 ? "女" : "男", Ins.RoleLv, meritsStr, Ins.RoleId);

            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Left"));

        // The parent for the HP, MP and first-row stat children; its summary reads those values as
        // they currently stand.
        int parentId2 = CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {

            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("HP {0}, Max {1}, MP {2}, Max {3}, Spiritual {4}, Speed {5}, Atk {6}, Def {7}", Ins.CurHp, Ins.MaxHp, Ins.CurMp, Ins.MaxMp, spiritualPowerText.text, speedText.text, attackText.text, defenseText.text) : string.Format("血气{0}，上限{1}，真气{2}，上限{3}，灵力{4}，速度{5}，攻击{6}，防御{7}", Ins.CurHp, Ins.MaxHp, Ins.CurMp, Ins.MaxMp, spiritualPowerText.text, speedText.text, attackText.text, defenseText.text);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/First"));

        // The parent for the element and percentage detail children. Its summary pairs each
        // strength with its resistance and reads the label texts, so percent values keep their "%"
        // suffix.
        int parentId3 = CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {

            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Metal Enh {0}, Metal Res {1}, Wood Enh {2}, Wood Res {3}, Water Enh {4}, Water Res {5}, Fire Enh {6}, Fire Res {7}, Earth Enh {8}, Earth Res {9}, Hit {10}, Dodge {11}, Crit {12}, Toughness {13}, Seal Enh {14}, Seal Res {15}, Boldness {16}", jinQiangText.text, jinKangText.text, muQiangText.text, muKangText.text, shuiQiangText.text, shuiKangText.text, huoQiangText.text, huoKangText.text, tuQiangText.text, tuKangText.text, hitText.text, dodgeText.text, critText.text, toughnessText.text, fengqiangText.text, fengkangText.text, qiPoText.text) : string.Format("金强{0}，金抗{1}，木强{2}，木抗{3}，水强{4}，水抗{5}，火强{6}，火抗{7}，土强{8}，土抗{9},命中{10},闪避{11},暴击{12},韧性{13},封印强化{14},封印抵抗{15},气魄{16}", jinQiangText.text, jinKangText.text, muQiangText.text, muKangText.text, shuiQiangText.text, shuiKangText.text, huoQiangText.text, huoKangText.text, tuQiangText.text, tuKangText.text, hitText.text, dodgeText.text, critText.text, toughnessText.text, fengqiangText.text, fengkangText.text, qiPoText.text);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/Detail"));

        // The EXP region callback reports either the EXP still needed to level up or how far EXP
        // exceeds the requirement.
        int parentId4 = CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {

            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                int exp = Ins.CurExp;

                // A requirement of 1000 with 1200 EXP gives -200 here. The branch below then
                // reports 1200 - 1000 = 200 over the requirement.
                int upgradeExp = GamelvData.GetInstance.GetUpgradeExp(Ins.RoleLv) - exp;

                if (upgradeExp < 0)
                {
                    int exceedexp = exp - GamelvData.GetInstance.GetUpgradeExp(Ins.RoleLv);
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Current level reached server limit, exp exceeds requirement by {0}", exceedexp) : string.Format("当前等级已达服务器上限，当前经验已超过升级经验{0}", exceedexp);
                }
                else
                {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Exp {0}, need {1} more to upgrade", exp, upgradeExp) : string.Format("经验{0}，升级还需经验{1}", exp, upgradeExp);
                }
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/Exp"));
               
        // The merits and vitality regions are only registered when UpLv is above 0 at the time
        // this method runs. Later changes to UpLv do not add or remove them.
        if (Global.GetInstance.Fairyland.UpLv > 0)
        {
            CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {

                    int merits = Ins.Merits;
                    int meritsUpgrade = MeritsUpData.GetInstance.GetMerits(Ins.UpLv) - merits;
                    // A negative remainder means merits already exceed the realm target. It is
                    // negated for speech, so 1100 against a target of 1000 reads as 100.
                    if (meritsUpgrade < 0)
                    {
                        cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Current realm reached server limit, merits exceed requirement by {0}", -meritsUpgrade) : string.Format("当前境界已达服务器上限，当前功德已超过提升境界功德{0}", -meritsUpgrade);
                    }
                    else
                    {
                        cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Merits {0}, need {1} more to upgrade realm", merits, meritsUpgrade) : string.Format("功德{0}，提升境界还需功德{1}", merits, meritsUpgrade);
                    }
                }
            }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/Merits"));

            CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Vitality {0}, reach 60 activity to claim 100 vitality in Schedule Guide", vitalityText.text) : string.Format("活力{0}，活跃度达到60后可在日程指引界面领取100活力", vitalityText.text);
                }
            }, ScreenArea.Screen_PartI, null, vitalityText.transform.parent);
        }

        // Plain sound-text element bound directly to the share button, with a fixed label and no
        // callback.
        CreateMainMenuElement("分享战斗属性", "Share Attributes", GesturesActionType.AT_SOUNDTEXT, null
            , ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/Detail/ShareBtn").GetComponent<Button>());

        // The name child answers sound text with the current RoleName. On the function request it
        // invokes changeNameBtn, so activating it opens the same rename dialog as a tap.
        CreateMenuElement(parentId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Role Name {0}, click to change", Ins.RoleName) : string.Format("角色名{0}，点击修改", Ins.RoleName);

                return;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                changeNameBtn.onClick.Invoke();
                return;
            }

        }, ScreenArea.Screen_PartI, null, nameText.transform.parent);

        CreateMenuElement(parentId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("School {0}, Gender {1}", EstablishData.GetInstance.GetSchoolNameByModelId(Ins.MyRole), EstablishData.GetInstance.GetGender(Ins.MyRole) == 0 ? "Female" : "Male") : string.Format("门派{0}，性别{1}", EstablishData.GetInstance.GetSchoolNameByModelId(Ins.MyRole), EstablishData.GetInstance.GetGender(Ins.MyRole) == 0 ? "女" : "男");

            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Left/NameBg/School"));

        // The level child speaks the same text as the hover tooltip by calling ServerTimeDayInfo
        // on each request.
        CreateMenuElement(parentId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = ServerTimeDayInfo();

                return;
            }

        }, ScreenArea.Screen_PartI, null, levelText);

        // Realm and evil children are registered only when UpLv is above 0 at registration. Their
        // callbacks check IsFly and UpLv again each time and leave SoundString unset if either
        // check fails.
        if (Global.GetInstance.Fairyland.UpLv > 0)
        {
            CreateMenuElement(parentId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (GameEnvironment.GetInstance.IsFly && Ins.UpLv > 0)
                {

                    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                    {
                        cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Realm: " + MeritsUpData.GetInstance.GetName(Ins.UpLv) : "境界：" + MeritsUpData.GetInstance.GetName(Ins.UpLv);
                        return;
                    }
                    
                }
            }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Left/UpLv"));
            CreateMenuElement(parentId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (GameEnvironment.GetInstance.IsFly && Ins.UpLv > 0)
                {

                    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                    {
                        cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Evil: " + Ins.EvilValue.ToString() : "罪恶：" + Ins.EvilValue.ToString();
                        return;
                    }
                }
            }, ScreenArea.Screen_PartI, null, evilValueText);
        }

        CreateMenuElement(parentId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {



                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("ID {0}", Ins.RoleId) : string.Format("ID{0}", Ins.RoleId);

                return;
            }
        }, ScreenArea.Screen_PartI, null, idText);

        // The member child only handles the function request, forwarding it to huiyuanBtn. Its
        // spoken label is the fixed text passed in.
        CreateMenuElement(parentId, "会员", "Member", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                huiyuanBtn.onClick.Invoke();
                return;
            }
        }, ScreenArea.Screen_PartI, null, huiyuanBtn);

        // A TitleId above 0 is spoken by name; 0 or below is spoken as "no title set".
        CreateMenuElement(parentId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (Ins.TitleId > 0)
                {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Title {0}, click to set title", Global.GetInstance.Fairyland.GetTitleName(Ins.TitleId)) : string.Format("称号{0}，点击可进行称号设置", Global.GetInstance.Fairyland.GetTitleName(Ins.TitleId));
                }
                else
                {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "No title set, click to set title" : "你未设置称号，点击可进行称号设置";
                }              

                return;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Re-finds the title area and fires its EXUI onClick, running the same
                // OnTitleBtnClick path, including the empty-list message.
                transform.Find("Bg/Left/TitleBg").GetComponent<EXUI>().onClick.Invoke();              

                return;
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Left/TitleBg"));

        CreateMenuElement(parentId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Reads the label text rather than the global record, so it speaks whatever
                // GetText last left in gangText.
                if (!string.IsNullOrEmpty(gangText.text))
                {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Gang {0}", gangText.text) : string.Format("帮派{0}", gangText.text);
                }                
                else
                {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Not in a gang" : "你未加入帮派";
                }               

                return;
            }
        }, ScreenArea.Screen_PartI, null, gangText.transform.parent);

        CreateMenuElement(parentId2, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                // Combat power is read back from its label, so it matches what GetText wrote from
                // info[22].
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Combat Power {0}, a comprehensive score", transform.Find("Bg/Right/First/Power/Text").GetComponent<Text>().text) : string.Format("战斗力{0}，战斗力是综合属性评分", transform.Find("Bg/Right/First/Power/Text").GetComponent<Text>().text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/First/Power"));

        CreateMenuElement(parentId2, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Move Speed {0}, speed in scenes", transform.Find("Bg/Right/First/MoveSpeed/Text").GetComponent<Text>().text) : string.Format("移动速度{0}，在场景中的移动速度", transform.Find("Bg/Right/First/MoveSpeed/Text").GetComponent<Text>().text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/First/MoveSpeed"));

        CreateMenuElement(parentId2, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                // HP and MP children speak the live global values rather than the slider text.
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("HP {0}, Max {1}, die when HP is 0", Ins.CurHp, Ins.MaxHp) : string.Format("血气{0}，上限{1}，血气为0时阵亡", Ins.CurHp, Ins.MaxHp);

                return;
            }
        }, ScreenArea.Screen_PartI, null, hpSlider.transform.parent);

        CreateMenuElement(parentId2, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("MP {0}, Max {1}, skills consume MP", Ins.CurMp, Ins.MaxMp) : string.Format("真气{0}，上限{1}，使用技能消耗真气", Ins.CurMp, Ins.MaxMp);

                return;
            }
        }, ScreenArea.Screen_PartI, null, mpSlider.transform.parent);

        CreateMenuElement(parentId2, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Spiritual Power {0}, affects skill dmg and healing", spiritualPowerText.text) : string.Format("灵力{0}，影响技能基础伤害和治疗效果", spiritualPowerText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, spiritualPowerText.transform.parent);

        CreateMenuElement(parentId2, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Speed {0}, affects turn order, varies by +/- 10% in battle", speedText.text) : string.Format("速度{0}，影响战斗中出手速度，进入战斗时，在此战斗中的速度会在90%到110%之间波动", speedText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, speedText.transform.parent);

        CreateMenuElement(parentId2, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Attack {0}, +1% dmg per 10 points", attackText.text) : string.Format("攻击{0}，每10点攻击增加百分之一伤害", attackText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, attackText.transform.parent);

        CreateMenuElement(parentId2, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Defense {0}, +1% dmg reduction per 10 points", defenseText.text) : string.Format("防御{0}，每10点防御增加百分之一伤害减免", defenseText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, defenseText.transform.parent);

        #region 强度相关
        // Each detail child is bound to the first child transform of its label, not the label
        // itself, so every detail label in the prefab needs at least one child.
        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Metal Enh {0}, +2% Metal skill dmg per 10 points", jinQiangText.text) : string.Format("金强{0}，每10点金强增加金系技能百分之二的伤害", jinQiangText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, jinQiangText.transform.GetChild(0));

        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Metal Res {0}, +2% Metal dmg reduction per 10 points", jinKangText.text) : string.Format("金抗{0}，每10点金抗增加对金系技能百分之二的伤害减免", jinKangText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, jinKangText.transform.GetChild(0));

        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Wood Enh {0}, +2% Wood skill dmg per 10 points", muQiangText.text) : string.Format("木强{0}，每10点木强增加木系技能百分之二的伤害", muQiangText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, muQiangText.transform.GetChild(0));

        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Wood Res {0}, +2% Wood dmg reduction per 10 points", muKangText.text) : string.Format("木抗{0}，每10点木抗增加对木系技能百分之二的伤害减免", muKangText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, muKangText.transform.GetChild(0));

        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Water Enh {0}, +2% Water skill dmg per 10 points", shuiQiangText.text) : string.Format("水强{0}，每10点水强增加水系技能百分之二的伤害", shuiQiangText.text);


                return;
            }
        }, ScreenArea.Screen_PartI, null, shuiQiangText.transform.GetChild(0));

        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Water Res {0}, +2% Water dmg reduction per 10 points", shuiKangText.text) : string.Format("水抗{0}，每10点水抗增加对水系技能百分之二的伤害减免", shuiKangText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, shuiKangText.transform.GetChild(0));

        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Fire Enh {0}, +2% Fire skill dmg per 10 points", huoQiangText.text) : string.Format("火强{0}，每10点火强增加火系技能百分之二的伤害", huoQiangText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, huoQiangText.transform.GetChild(0));

        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Fire Res {0}, +2% Fire dmg reduction per 10 points", huoKangText.text) : string.Format("火抗{0}，每10点火抗增加对火系技能百分之二的伤害减免", huoKangText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, huoKangText.transform.GetChild(0));

        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Earth Enh {0}, +2% Earth skill dmg per 10 points", tuQiangText.text) : string.Format("土强{0}，每10点土强增加土系技能百分之二的伤害", tuQiangText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, tuQiangText.transform.GetChild(0));

        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Earth Res {0}, +2% Earth dmg reduction per 10 points", tuKangText.text) : string.Format("土抗{0}，每10点土抗增加对土系技能百分之二的伤害减免", tuKangText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, tuKangText.transform.GetChild(0));
        #endregion

        #region 属性相关
        // The percentage stat children speak the formatted label text, so a stored value of 125 is
        // spoken as "12.5%".
        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Hit {0}, increases hit rate", hitText.text) : string.Format("命中{0}，提升命中概率", hitText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, hitText.transform.GetChild(0));
        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Dodge {0}, increases dodge rate", dodgeText.text) : string.Format("闪避{0}，提升闪避概率", dodgeText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, dodgeText.transform.GetChild(0));
        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Crit {0}, increases crit rate", critText.text) : string.Format("暴击{0}，提升暴击概率", critText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, critText.transform.GetChild(0));
        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Toughness {0}, reduces crit chance taken", toughnessText.text) : string.Format("韧性{0}，降低被暴击的概率", toughnessText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, toughnessText.transform.GetChild(0));
        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Seal Enh {0}, increases seal success rate", fengqiangText.text) : string.Format("封印强化{0}，增加封印成功率", fengqiangText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, fengqiangText.transform.GetChild(0));
        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Seal Res {0}, reduces seal chance taken", fengkangText.text) : string.Format("封印抵抗{0}，降低被封印成功率", fengkangText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, fengkangText.transform.GetChild(0));

        CreateMenuElement(parentId3, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {

                // qiPo is spoken from its plain integer label (info[14]), without the 0.1 scaling
                // used by the percentage stats.
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Boldness {0}, +1% PVP dmg and -1% PVP dmg taken per 10 points", qiPoText.text) : string.Format("气魄{0}，每10点气魄增加百分之一对玩家的伤害，降低百分之一受到玩家的伤害", qiPoText.text);

                return;
            }
        }, ScreenArea.Screen_PartI, null, qiPoText.transform.GetChild(0));
        #endregion
    }
}
