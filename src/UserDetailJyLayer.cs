/*
 * Fills a panel with another player's name, title, level, realm, school, faction and intimacy. It
 * also registers spoken Chinese and English descriptions for each item through the gesture-menu
 * helpers inherited from GameBase. It then shows only the action buttons that apply, based on
 * friendship, the current map, both players' positions, the target's battle state and the flags
 * passed in. The roleId and roleName stored by InitInfo are the target of every button handler, so
 * InitInfo must run before any button is pressed. Most handlers check their conditions again when
 * clicked, send a request through an *Enc class, and destroy the panel. The static invite timer is
 * shared by every panel instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using System;

/// <summary>
/// Relies on GameBase for CreateMainMenuElement, CreateMenuElement, Msg, CreateMakeSure,
/// CreateMakeSelect, CreateSelectTool, CreateInputSure and screenList, none of which are defined
/// here.
/// </summary>
public class UserDetailJyLayer : GameBase
{
    /// <summary>
    /// These references are assigned in the prefab. Apart from the buttons the short InitInfo
    /// overload hides, InitInfo only calls SetActive(true) on a button when its condition holds, so
    /// any other button keeps the visibility set in the prefab.
    /// </summary>
    [SerializeField]
    private Button closeBtn;
    [SerializeField]
    private Image schoolImage;
    [SerializeField]
    private Text roleNameText;
    [SerializeField]
    private Image roleImage;
    [SerializeField]
    private Text idText;
    [SerializeField]
    private Text levelText;
    [SerializeField]
    private Text upLvText;
    [SerializeField]
    private Text factionText;
    [SerializeField]
    private Text honeyText;
    [SerializeField]
    private Button atkBtn;
    [SerializeField]
    private Button atkLearnBtn;
    [SerializeField]
    private Button lookBattleBtn;
    [SerializeField]
    private Button followBtn;
    [SerializeField]
    private Button chatBtn;
    [SerializeField]
    private Button inviteBtn;
    [SerializeField]
    private Button giveBtn;
    [SerializeField]
    private Button goHomeBtn;
    [SerializeField]
    private Button forbidBtn;
    [SerializeField]
    private Button cancelForbidBtn;
    [SerializeField]
    private Button markBtn;
    [SerializeField]
    private Button addFriendBtn;
    [SerializeField]
    private Button maskBtn;
    [SerializeField]
    private Button delFriendBtn;
    [SerializeField]
    private Button forbitManageBtn;
    [SerializeField]
    private Button usePropBtn;
    [SerializeField]
    private Button attentionBtn;
    [SerializeField]
    private Button closeAttentionBtn;
    [SerializeField]
    private Button cardDualBtn;
    [SerializeField]
    private Button hudongBtn;
    [SerializeField]
    private Button reportBtn;

    /// <summary>
    /// Set by either InitInfo overload and read by every click handler as the target id for
    /// requests, dialogs and lookups in playerList.
    /// </summary>
    private int roleId;
    private string roleName;
    /// <summary>
    /// Static, so it outlives this panel and is shared by all panels. It maps a role id to the
    /// Time.time of the last invite sent to that role, and OnInviteTeamBtn uses it for a 15-second
    /// cooldown.
    /// </summary>
    private static Dictionary<int, float> inviteTimer = new Dictionary<int, float>();

    /// <summary>
    /// Holds the modelId passed to the full InitInfo overload; OnPrivateChatBtn forwards it when
    /// opening a private chat.
    /// </summary>
    private ushort faceId;
    /// <summary>
    /// Localized gender and school text, computed once in the full InitInfo and read later by the
    /// spoken-description callback.
    /// </summary>
    private string genderStr;
    private string schoolStr;

    private short roleTitleId; //称谓id
    private string spouseName; // 配偶名字
    private byte marryTitleStyle; // 配偶称谓类型
    /// <summary>
    /// The target's team size from InitInfo. When it is 0, the invite cooldown applies; when it is
    /// above 0, the invite button joins instead and has no cooldown.
    /// </summary>
    private int team;

    /// <summary>
    /// Only set to true by the friend-list scan in the full InitInfo; it decides between the friend
    /// button set (gift, remark, delete, follow toggle) and the stranger set (add, block).
    /// </summary>
    private bool isFriend;
    private bool isAttention;

    /// <summary>
    /// Minimal setup that knows only the id and name. It registers close, a spoken name-and-ID
    /// element and report, and hides the follow, chat, invite, visit-home and interact buttons. The
    /// full overload never hides chat, visit home or interact, so their visibility there comes from
    /// the prefab.
    /// </summary>
    public void InitInfo(int roleId, string name)
    {
        GlobalHome home = Global.GetInstance.Fairyland;

        closeBtn.onClick.AddListener(OnCloseUserDetailInfoDlg);

        //设置名字
        roleName = name;
        roleNameText.text = name;

        //设置id
        this.roleId = roleId;
        idText.text = roleId.ToString();

        // The callback runs each time the speech text is requested, so it reads roleName and
        // idText.text at that moment. In English it produces, for example, "Name, ID 123"; the
        // Chinese form uses a full-width comma and no space.
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = string.Format("{0}, ID {1}", roleName, idText.text);
                }
                else
                {
                    cb.SoundString = string.Format("{0}，ID{1}", roleName, idText.text);
                }
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Detail"), GesturesElementControl.GEC_NONE, null, null);

        followBtn.gameObject.SetActive(false);
        chatBtn.gameObject.SetActive(false);
        inviteBtn.gameObject.SetActive(false);

        goHomeBtn.gameObject.SetActive(false);


        hudongBtn.gameObject.SetActive(false);

        //举报
        reportBtn.onClick.AddListener(OnReportBtn);
        CreateMainMenuElement("举报", "Report", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, reportBtn, GesturesElementControl.GEC_NONE, null, null);
    }

    /// <summary>
    /// Full setup. It first works out friendship, then fills the labels, registers the spoken
    /// description and its child items, and finally enables buttons. When isrank is true it returns
    /// early after chat, visit home and add friend, so none of the later buttons, including report
    /// and interact, are registered in that case.
    /// </summary>
    public void InitInfo(int roleId, string name, byte level, byte upLv, byte modelId, string faction, byte team, bool isrank,byte forbid, short titleId, string strSpouseName, byte byteMarryTitleStyle, int honey, string strTeacherPupilTitle, string strJieyiTitle)
    {
        GlobalHome home = Global.GetInstance.Fairyland;

        // Linear scan of the local friend list by userId. On the first match it copies isAttention
        // and marks the target as a friend; if there is no match, both flags keep their default
        // false.
        for (ushort i = 0; i < home.FriendCount(); i++)
        {
            if (roleId == home.FindFriendByIndex(i).userId)
            {
                this.isAttention = home.FindFriendByIndex(i).isAttention;
                this.isFriend = true;

                break;
            }
        }

        closeBtn.onClick.AddListener(OnCloseUserDetailInfoDlg);

        // The sprite loads asynchronously with modelId as the asset name, so roleImage may show
        // the prefab sprite until the callback fires.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyRoleBig", modelId.ToString(), (UnityEngine.Object obj) =>
        {
            roleImage.sprite = obj as Sprite;
        });

        faceId = modelId;
        this.roleTitleId = titleId;
        this.spouseName = strSpouseName;
        this.marryTitleStyle = byteMarryTitleStyle;


        //设置名字
        roleName = name;
        // The gender comes from the model id. It is needed before the title is built, because
        // GetMarryTitle picks the wording by gender.
        byte gender = EstablishData.GetInstance.GetGender(modelId);

        roleNameText.text = name;
        string strRichTextJoinStr = PlatformAdaptManage.GetInstance.UseEnglish ? ", " : "·";

        // Only one title is appended. The marriage, teacher/pupil and sworn-sibling ids use the
        // matching passed-in string and add nothing when it is empty; any other positive id is
        // looked up in TitleData; 0 or a negative id adds nothing.
        if (titleId == TitleLayer.const_CurrentTitleId_Marry_Title)
        {
            if (!string.IsNullOrEmpty(strSpouseName))
            {
                roleNameText.text += strRichTextJoinStr + strSpouseName + GetMarryTitle(gender, byteMarryTitleStyle);
            }
        }
        else if (titleId == TitleLayer.const_CurrentTitleId_Teacher_Title)
        {
            if (!string.IsNullOrEmpty(strTeacherPupilTitle))
            {
                roleNameText.text += strRichTextJoinStr + strTeacherPupilTitle;
            }
        }
        else if (titleId == TitleLayer.const_CurrentTitleId_Jieyi_Title)
        {
            if (!string.IsNullOrEmpty(strJieyiTitle))
            {
                roleNameText.text += strRichTextJoinStr + strJieyiTitle;
            }
        }
        else if (titleId > 0)
        {
            roleNameText.text += strRichTextJoinStr + TitleData.GetInstance.GetTitleName(titleId);
        }

        //设置等级、境界icon、亲密度
        levelText.text = level.ToString();
        // When a realm is shown, its label row is turned on and the ID and level labels with their
        // captions are moved to fixed local positions. The coordinates belong to this prefab's
        // layout and need changing together if the layout changes.
        if (upLv > 0)
        {
            upLvText.text = MeritsUpData.GetInstance.GetName(upLv);
            upLvText.gameObject.SetActive(true);
            transform.Find("Bg/UpLvText").gameObject.SetActive(true);
            transform.Find("Bg/IDText").transform.localPosition = new Vector3(19.4f, 192f, 0);

            idText.transform.localPosition = new Vector3(138.1f, 192f, 0);
            transform.Find("Bg/LvText").transform.localPosition = new Vector3(31.3f, 162f, 0);
            levelText.transform.localPosition = new Vector3(138.1f, 162f, 0);
        }

        //设置id
        this.roleId = roleId;
        idText.text = roleId.ToString();

        factionText.text = faction;

        // The school icon is loaded asynchronously, using the school id derived from modelId as
        // the asset name.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySchool", EstablishData.GetInstance.GetSchool(modelId).ToString(), (UnityEngine.Object obj) =>
        {
            schoolImage.sprite = obj as Sprite;
        });

        // Gender 0 is treated as female and any other value as male, the same split GetMarryTitle
        // uses.
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            genderStr = gender == 0 ? "Female" : "Male";
        }
        else
        {
            genderStr = gender == 0 ? "女" : "男";
        }
        schoolStr = EstablishData.GetInstance.GetSchoolNameByModelId(modelId);

        // -1 means no intimacy value, which leaves the intimacy caption and value in their prefab
        // state. Any other value, including 0 or a negative, turns both on and shows the number.
        if (honey != -1)
        {
            transform.Find("Bg/HoneyText").gameObject.SetActive(true);
            honeyText.gameObject.SetActive(true);
            honeyText.text = honey.ToString();
        }

        // The returned index is the parent for the child elements registered below. The title
        // logic is repeated here rather than read back from roleNameText, because the speech uses
        // ", Title " / "，称号" instead of the visual separator.
        int mainGroupRoleInfoIndex = CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string strTitle;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    strTitle = "";
                    if (titleId == TitleLayer.const_CurrentTitleId_Marry_Title)
                    {
                        if (!string.IsNullOrEmpty(strSpouseName))
                        {
                            strTitle =", Title " + strSpouseName + UserDetailJyLayer.GetMarryTitle(gender, byteMarryTitleStyle);
                        }
                    }
                    else if (titleId == TitleLayer.const_CurrentTitleId_Teacher_Title)
                    {
                        if (!string.IsNullOrEmpty(strTeacherPupilTitle))
                        {
                            strTitle = ", Title " + strTeacherPupilTitle;
                        }
                    }
                    else if (titleId == TitleLayer.const_CurrentTitleId_Jieyi_Title)
                    {
                        if (!string.IsNullOrEmpty(strJieyiTitle))
                        {
                            strTitle = ", Title " + strJieyiTitle;
                        }
                    }
                    else if (titleId > 0)
                    {
                        strTitle = ", Title " + TitleData.GetInstance.GetTitleName(titleId);
                    }
                    // Level, ID and faction are read from the labels when the callback runs, while
                    // upLv, honey and the title inputs are values captured from the parameters.
                    string strLevel = string.Format(", Level {0}", levelText.text);
                    // Realm and intimacy become null when absent. string.Format writes null
                    // arguments as empty text, so those segments simply disappear.
                    string strUpLv = upLv > 0 ? string.Format(", Realm {0}", upLvText.text) : null;
                    string strHoney = honey != -1 ? string.Format(", Intimacy {0}", honey.ToString()) : null;
                    string strGender = string.Format(", Gender {0}", genderStr);
                    string strSchool = string.Format(", School {0}", schoolStr);
                    string strId = string.Format(", ID {0}", idText.text);
                    string strFaction = string.Format(", Faction {0}", factionText.text);
                    // Example: name "A", title id 0, level 30, upLv 0, honey -1, male, school S,
                    // ID 123, faction F gives "A, Level 30, Gender Male, School S, ID 123, Faction
                    // F".
                    cb.SoundString = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}", roleName, strTitle, strLevel, strUpLv, strHoney, strGender, strSchool, strId, strFaction);
                    return;
                }
                else
                {
                    strTitle = "";
                    
                    if (titleId == TitleLayer.const_CurrentTitleId_Marry_Title)
                    {
                        if (!string.IsNullOrEmpty(strSpouseName))
                        {
                            strTitle = "，称号" + strSpouseName + GetMarryTitle(gender, byteMarryTitleStyle);
                        }
                    }
                    else if (titleId == TitleLayer.const_CurrentTitleId_Teacher_Title)
                    {
                        if (!string.IsNullOrEmpty(strTeacherPupilTitle))
                        {
                            strTitle = "，称号" + strTeacherPupilTitle;
                        }
                    }
                    else if (titleId == TitleLayer.const_CurrentTitleId_Jieyi_Title)
                    {
                        if (!string.IsNullOrEmpty(strJieyiTitle))
                        {
                            strTitle = "，称号" + strJieyiTitle;
                        }
                    }
                    else if (titleId > 0)
                    {
                        strTitle = "，称号" + TitleData.GetInstance.GetTitleName(titleId);
                    }
                    string strLevel = string.Format("，等级{0}", levelText.text);
                    string strUpLv = upLv > 0 ? string.Format("，境界{0}", upLvText.text) : null;
                    string strHoney = honey != -1 ? string.Format("，亲密度{0}", honey.ToString()) : null;
                    string strGender = string.Format("，性别{0}", genderStr);
                    string strSchool = string.Format("，门派{0}", schoolStr);
                    string strId = string.Format("，ID{0}", idText.text);
                    string strFaction = string.Format("，帮派{0}", factionText.text);
                    cb.SoundString = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}", roleName, strTitle, strLevel, strUpLv, strHoney, strGender, strSchool, strId, strFaction);
                }
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Detail"), GesturesElementControl.GEC_NONE, null, null);
        // In Chinese mode, replacing "·" makes the title readable aloud, for example "Name·X"
        // becomes "Name,称号X". In English mode the separator is already ", ", so the English text
        // is read unchanged.
        CreateMenuElement(mainGroupRoleInfoIndex, roleNameText.text.Replace("·",",称号"), roleNameText.text.Replace("·",", Title "), GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, roleNameText, GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(mainGroupRoleInfoIndex, schoolStr, schoolStr, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, schoolImage.transform, GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(mainGroupRoleInfoIndex, genderStr, genderStr, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, roleImage.transform, GesturesElementControl.GEC_NONE, null, null);
        // The ID and level items use prefixed text so each child element is understandable when
        // spoken alone.
        CreateMenuElement(mainGroupRoleInfoIndex, "ID" + idText.text, "ID " + idText.text, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, idText, GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(mainGroupRoleInfoIndex, "等级" + levelText.text, "Level " + levelText.text, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, levelText, GesturesElementControl.GEC_NONE, null, null);
        if (upLv > 0)
            CreateMenuElement(mainGroupRoleInfoIndex, "境界" + upLvText.text, "Realm " + upLvText.text, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, upLvText, GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(mainGroupRoleInfoIndex, "帮派" + factionText.text, "Faction " + factionText.text, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, factionText, GesturesElementControl.GEC_NONE, null, null);


        // A missing key leaves roleTran null. A null or inactive transform means the target is not
        // nearby, so the spectate and duel buttons are skipped.
        Transform roleTran = null;
        Global.GetInstance.Fairyland.playerList.TryGetValue(roleId, out roleTran);

        // The rank path offers only chat, visit home and add friend, and shows add friend even if
        // the target is already a friend.
        if (isrank)
        {
            followBtn.gameObject.SetActive(false);
            inviteBtn.gameObject.SetActive(false);

            chatBtn.onClick.AddListener(OnPrivateChatBtn);
            CreateMainMenuElement("开始聊天", "Chat", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, chatBtn, GesturesElementControl.GEC_NONE, null, null);

            goHomeBtn.onClick.AddListener(OnGoHomeBtn);
            CreateMainMenuElement("拜访家园", "Visit Home", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, goHomeBtn, GesturesElementControl.GEC_NONE, null, null);

            addFriendBtn.onClick.AddListener(OnAddFriendBtn);
            addFriendBtn.gameObject.SetActive(true);
            CreateMainMenuElement("添加好友", "Add Friend", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, addFriendBtn, GesturesElementControl.GEC_NONE, null, null);
            return;
        }

        if (roleTran != null && roleTran.gameObject.activeSelf)
        {
            // The target counts as in battle when a child named "battle" under its name tag is
            // active. Spectating is then offered unless the current map id is in 201–205
            // (isInGhostdom). Duels are only considered when the target is not in battle.
            if (roleTran.GetComponent<OtherPlayer>().roleName.transform.Find("battle").gameObject.activeSelf && !isInGhostdom())
            {
                lookBattleBtn.onClick.AddListener(OnLookBattleBtn);
                lookBattleBtn.gameObject.SetActive(true);
                CreateMainMenuElement("观战", "Spectate", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, lookBattleBtn, GesturesElementControl.GEC_NONE, null, null);
            }
            else if (Global.GetInstance.Fairyland.CurMapId == 6)
            {
                // Duel needs both players inside a circle around a fixed point. Distance is full
                // 3D, so height counts. For example, the local player at (380,0,253) is
                // sqrt(16+9)=5 units from (376,0,250), which is within 20.
                Vector3 roleTranPos = RoleController.GetInstance.transform.position;
                Vector3 pos = roleTran.position;

                Vector3 targetPos = new Vector3(376, 0, 250);

                if (Vector3.Distance(roleTranPos, targetPos) <= 20 && Vector3.Distance(pos, targetPos) <= 20)
                {
                    atkLearnBtn.onClick.AddListener(OnAtkLearnBtn);
                    atkLearnBtn.gameObject.SetActive(true);
                    CreateMainMenuElement("切磋", "Duel", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, atkLearnBtn, GesturesElementControl.GEC_NONE, null, null);
                }
            }
            else if (Global.GetInstance.Fairyland.CurMapId == 4)
            {
                Vector3 roleTranPos = RoleController.GetInstance.transform.position;
                Vector3 pos = roleTran.position;

                Vector3 targetPos = new Vector3(152, 0, 156);

                // The same test with a different centre and a radius of 30. OnAtkLearnBtn repeats
                // both tests at click time, because either player may have moved.
                if (Vector3.Distance(roleTranPos, targetPos) <= 30 && Vector3.Distance(pos, targetPos) <= 30)
                {
                    atkLearnBtn.onClick.AddListener(OnAtkLearnBtn);
                    atkLearnBtn.gameObject.SetActive(true);
                    CreateMainMenuElement("切磋", "Duel", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, atkLearnBtn, GesturesElementControl.GEC_NONE, null, null);
                }
            }
        }

        // On map ids 11 and 18, attack is offered whether or not the target is nearby; OnAtkBtn
        // checks presence, battle state and map when clicked.
        if (Global.GetInstance.Fairyland.CurMapId == 11 || Global.GetInstance.Fairyland.CurMapId == 18)
        {
            atkBtn.onClick.AddListener(OnAtkBtn);
            atkBtn.gameObject.SetActive(true);
            CreateMainMenuElement("攻击", "Attack", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, atkBtn, GesturesElementControl.GEC_NONE, null, null);
        }

        //获取夺旗层
        DuoQi curDuoqi = Global.GetInstance.Fairyland.duoqiLayer;

        if (curDuoqi != null)
        {
            // Inside the flag-capture layer, attack is offered only against players whose faction
            // name differs from the local player's.
            if (faction != Global.GetInstance.Fairyland.factionName)
            {
                //获取角色
                roleTran = null;

                // This lookup happens when the panel opens, and the lambda captures that result. A
                // target absent at open time always gets the too-far message, and one present at
                // open is passed to OnDuoQiBtn without being looked up again.
                Global.GetInstance.Fairyland.playerList.TryGetValue(roleId, out roleTran);

                atkBtn.onClick.AddListener(() =>
                {
                    if (roleTran == null)
                    {
                        Msg("你们距离太远了", "You are too far away", true);
                        return;
                    }
                    OnDuoQiBtn(curDuoqi, roleTran.tag);
                });
                atkBtn.gameObject.SetActive(true);
                CreateMainMenuElement("攻击", "Attack", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, atkBtn, GesturesElementControl.GEC_NONE, null, null);
            }
        }

        //判断是否在幽冥
        if (isInGhostdom() && ChatEnc.reqRoleType == 1)
        {
            // The map-201–205 attack and the item button appear only when ChatEnc.reqRoleType is 1
            // as well.
            atkBtn.onClick.AddListener(OnAt1kBtn);
            atkBtn.gameObject.SetActive(true);
            CreateMainMenuElement("攻击", "Attack", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, atkBtn, GesturesElementControl.GEC_NONE, null, null);

            usePropBtn.onClick.AddListener(OnUsePropBtn);
            usePropBtn.gameObject.SetActive(true);
            CreateMainMenuElement("使用道具", "Use Item", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, usePropBtn, GesturesElementControl.GEC_NONE, null, null);
        }

        // Follow and chat get listeners and spoken entries on every non-rank path. Only the
        // early-return path hides the follow button.
        followBtn.onClick.AddListener(OnFollowBtn);
        CreateMainMenuElement("跟随", "Follow", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, followBtn, GesturesElementControl.GEC_NONE, null, null);
        chatBtn.onClick.AddListener(OnPrivateChatBtn);
        CreateMainMenuElement("开始聊天", "Chat", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, chatBtn, GesturesElementControl.GEC_NONE, null, null);

        //邀请组队按钮处理
        inviteBtn.onClick.AddListener(OnInviteTeamBtn);
        // The team size is stored for the invite cooldown check. A positive size shows the team
        // badge, relabels the invite button, and speaks the size, for example "3-person team,
        // apply to join".
        this.team = team;
        if (team > 0)
        {
            transform.Find("Bg/NameBg/Team/Num").GetComponent<Text>().text = team.ToString();
            transform.Find("Bg/NameBg/Team").gameObject.SetActive(true);
            inviteBtn.transform.Find("Text").GetComponent<Text>().text = "申请入队";
            CreateMainMenuElement(team.ToString() + "人队伍，申请入队", team.ToString() + "-person team, apply to join", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, inviteBtn, GesturesElementControl.GEC_NONE, null, null);
        }
        else
        {
            CreateMainMenuElement("邀请组队", "Invite Team", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, inviteBtn, GesturesElementControl.GEC_NONE, null, null);
        }


        goHomeBtn.onClick.AddListener(OnGoHomeBtn);
        CreateMainMenuElement("拜访家园", "Visit Home", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, goHomeBtn, GesturesElementControl.GEC_NONE, null, null);

        // 1 shows the ban button, 2 shows the lift button, and any other value shows neither.
        if (forbid == 1)
        {
            forbidBtn.onClick.AddListener(OnForbidBtn);
            forbidBtn.gameObject.SetActive(true);
            CreateMainMenuElement("帮派禁言", "Gang chat ban", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, forbidBtn, GesturesElementControl.GEC_NONE, null, null);

        }
        else if (forbid == 2)
        {
            cancelForbidBtn.onClick.AddListener(OnCancelForbidBtn);
            cancelForbidBtn.gameObject.SetActive(true);
            CreateMainMenuElement("取消帮派禁言", "Lift gang chat ban", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, cancelForbidBtn, GesturesElementControl.GEC_NONE, null, null);

        }

        // Friends get gift, remark, delete and one of follow/unfollow depending on the scanned
        // isAttention. Non-friends get add friend and block instead.
        if (isFriend)
        {
            //赠送
            giveBtn.onClick.AddListener(OnGiveBtn);
            giveBtn.gameObject.SetActive(true);
            CreateMainMenuElement("赠送", "Gift", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, giveBtn, GesturesElementControl.GEC_NONE, null, null);

            //备注
            markBtn.onClick.AddListener(OnMarkBtn);
            markBtn.gameObject.SetActive(true);
            CreateMainMenuElement("修改备注", "Edit Remark", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, markBtn, GesturesElementControl.GEC_NONE, null, null);

            //删除好友
            delFriendBtn.onClick.AddListener(OnDelFriendBtn);
            delFriendBtn.gameObject.SetActive(true);
            CreateMainMenuElement("删除好友", "Del Friend", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, delFriendBtn, GesturesElementControl.GEC_NONE, null, null);

            //取消关注  还是关注
            if (isAttention)
            {
                closeAttentionBtn.onClick.AddListener(OnCloseAttentionBtn);
                closeAttentionBtn.gameObject.SetActive(true);
                CreateMainMenuElement("取消关注", "Unfollow", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, closeAttentionBtn, GesturesElementControl.GEC_NONE, null, null);
            }
            else
            {
                attentionBtn.onClick.AddListener(OnAttentionBtn);
                attentionBtn.gameObject.SetActive(true);
                CreateMainMenuElement("特别关注", "Favorite", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, attentionBtn, GesturesElementControl.GEC_NONE, null, null);
            }
        }
        else
        {
            //加好友
            addFriendBtn.onClick.AddListener(OnAddFriendBtn);
            addFriendBtn.gameObject.SetActive(true);
            CreateMainMenuElement("添加好友", "Add Friend", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, addFriendBtn, GesturesElementControl.GEC_NONE, null, null);

            //屏蔽
            maskBtn.onClick.AddListener(OnMastPlayerBtn);
            maskBtn.gameObject.SetActive(true);
            CreateMainMenuElement("屏蔽", "Block", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, maskBtn, GesturesElementControl.GEC_NONE, null, null);
        }

        //互动
        hudongBtn.onClick.AddListener(OnHudong);
        CreateMainMenuElement("互动", "Interact", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, hudongBtn, GesturesElementControl.GEC_NONE, null, null);

        //举报
        reportBtn.onClick.AddListener(OnReportBtn);
        CreateMainMenuElement("举报", "Report", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, reportBtn, GesturesElementControl.GEC_NONE, null, null);
    }

    //关闭
    private void OnCloseUserDetailInfoDlg()
    {
        // Destroying the panel's GameObject is the only way it closes; almost every action handler
        // ends by calling this.
        GameObject.Destroy(this.gameObject);
    }

    //私聊点击
    private void OnPrivateChatBtn()
    {
        // Assumes the chat layer exists at that path under GameEnvironment. It switches to the
        // private channel and then opens a conversation with this role's id, name and face id.
        ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.transform.Find("NormalLayer/ChatJy").GetComponent<ChatJyLayer>();
        chatJyLayer.ShowChatLayer(ChatJyLayer.ChatChannelEnum.privatechat);
        chatJyLayer.AddPrivateChat(roleId, roleName, faceId);

        OnCloseUserDetailInfoDlg();
    }

    //邀请组队
    private void OnInviteTeamBtn()
    {
        // The cooldown applies only to invites (team 0). For example, an invite at Time.time 100
        // blocks clicks until 115, so a click at 110 shows the message and a click at 116 goes
        // through.
        if (team == 0 && inviteTimer.ContainsKey(roleId) && inviteTimer[roleId] + 15f > Time.time)
        {
            Msg("刚刚邀请过，请稍后再试", "Invited recently, please try again later", true);
            return;
        }
        TeamEnc.GetTeamInvite(roleId);
        // The time is recorded even for join requests, so a later invite to the same role after
        // the team size drops to 0 can still hit the cooldown.
        inviteTimer[roleId] = Time.time;
        OnCloseUserDetailInfoDlg();
    }

    //赠送
    private void OnGiveBtn()
    {
        // Only items with a positive count that HomeItemData marks as giftable are listed.
        List<HomeBagInfoItem> list = new List<HomeBagInfoItem>();
        foreach (HomeBagInfoItem item in Global.GetInstance.Fairyland.CloneBagItem())
        {
            if (item.ItemNum <= 0)
                continue;
            if (!HomeItemData.GetInstance.GetIsGive(item.ItemID))
                continue;

            // Each listed item has ItemLimitNum reset to 0 before it is shown in the selector.
            item.ItemLimitNum = 0;
            list.Add(item);
        }

        CreateSelectTool(list, (HomeBagInfoItem obj) =>
        {
            CreateInputSure((InputSureLayer iObj) =>
            {
                // The quantity dialog caps input at the item's count, accepts integers only, and
                // limits the field to 6 characters, so a parsed value can never exceed 999999.
                iObj.maxNum = obj.ItemNum;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    iObj.Tip = string.Format("Enter quantity to gift <color=yellow>{0}</color>", roleName);
                    iObj.inputTtsName = "Gift Quantity";
                }
                else
                {
                    iObj.Tip = string.Format("输入你要赠送给<color=yellow>{0}</color>的数量", roleName);
                    iObj.inputTtsName = "赠送数量";
                }
                iObj.Input.contentType = InputField.ContentType.IntegerNumber;
                iObj.Input.characterLimit = 6;
                iObj.OnSure = () =>
                {
                    int number;
                    // If parsing fails, number stays 0, so empty or invalid input falls into the
                    // greater-than-0 message.
                    int.TryParse(iObj.Input.text.Trim(), out number);
                    if (number <= 0)
                    {
                        Msg("请输入大于0的整数", "Please enter an integer greater than 0", true);
                        return;
                    }
                    // Example: with 5 in stock, entering 7 shows the available-count message, and
                    // entering 3 moves on to the confirmation.
                    if (number > obj.ItemNum)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            Msg(string.Format("Please enter correct value, only <color=yellow>{0}</color> <color=yellow>{1}</color> available", obj.ItemNum, HomeItemData.GetInstance.GetItemName(obj.ItemID)), null, true);
                        }
                        else
                        {
                            Msg(string.Format("请输入正确的数值，目前只有<color=yellow>{0}</color>个<color=yellow>{1}</color>可赠送", obj.ItemNum, HomeItemData.GetInstance.GetItemName(obj.ItemID)), null, true);
                        }                       
                        return;
                    }
                    string tip;
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        tip = string.Format("Are you sure to gift <color=yellow>{0}</color> <color=yellow>{1}</color> to friend <color=yellow>{2}</color>?", number, HomeItemData.GetInstance.GetItemName(obj.ItemID), roleName);
                    }
                    else
                    {
                        tip = string.Format("确定要把<color=yellow>{0}</color>个<color=yellow>{1}</color>赠送好友<color=yellow>{2}</color>吗？", number, HomeItemData.GetInstance.GetItemName(obj.ItemID), roleName);
                    }

                    // The gift request is sent only after the password confirmation callback runs.
                    // The entered password is not passed to the request.
                    Global.GetInstance.Fairyland.UseItemPasswordSure(tip, (string inputPassword) =>
                    {
                        FriendJyEnc.GiveFriendItem(roleId, obj.ItemUUID, number);
                    });
                };
            });
        });
    }

    //修改备注
    private void OnMarkBtn()
    {
        // Unlike gifting, the password confirmation comes first and the remark dialog opens only
        // after it succeeds.
        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (string p) =>
        {
            CreateInputSure((InputSureLayer obj) =>
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    obj.Tip = "Enter friend remark, max 7 chars:";
                    obj.inputTtsName = "Remark Name";
                }
                else
                {
                    obj.Tip = "请输入好友备注名称，最多7个字：";
                    obj.inputTtsName = "备注名称";
                }
                obj.Input.contentType = InputField.ContentType.Standard;
                obj.Input.characterLimit = 7;
                // Empty input is allowed, so an empty remark can be sent through MarkFriend.
                obj.allowEmpty = true;
                obj.OnSure = () =>
                {
                    FriendJyEnc.MarkFriend(roleId, obj.Input.text);
                };
            }, false, true);
        });

        
    }

    //屏蔽
    private void OnMastPlayerBtn()
    {
        // The block is sent and the panel closed only after the player confirms. Cancelling leaves
        // the panel open.
        CreateMakeSure("你确定要屏蔽"+roleName+"吗？", () =>
        {
            FriendJyEnc.AddToBlack(roleId);

            OnCloseUserDetailInfoDlg();
        }, null, "Are you sure to block "+roleName+"?");
    }

    //添加好友
    private void OnAddFriendBtn()
    {
        // Sends the friend request and closes at once, with no confirmation.
        FriendJyEnc.AddFriendById(roleId);

        OnCloseUserDetailInfoDlg();
    }

    private void OnCardDualBtn()
    {

    }

    //去他家
    private void OnGoHomeBtn()
    {
        //判断是否跟随组队
        if (Global.GetInstance.Fairyland.IsFollowTeam)
        {
            Msg("请先暂离或离开队伍","Please leave the team temporarily or permanently first",true);
            return;
        }

        // Map id 255 skips every check below and requests the visit directly.
        if (Global.GetInstance.Fairyland.CurMapId != 255)
        {
            // On any other map, ids above 10 except 101 show message 437 and stop.
            if (Global.GetInstance.Fairyland.CurMapId > 10 &&
                Global.GetInstance.Fairyland.CurMapId != 101)
            {
                Msg(437, true);
                return;
            }

            BangPai bangpaiLayer = Global.GetInstance.Fairyland.bangpaiLayer;
            // If the player is inside the guild area, an exit request is sent first. Automove is
            // stopped and the NPC trace cleared, so nothing keeps steering the character during
            // the visit.
            if (bangpaiLayer != null && bangpaiLayer.IsInFuDi)
            {
                GangEnc.GetExitFuDiExp();
            }
            RoleController.GetInstance.StopAutomove();
            Global.GetInstance.Fairyland.TraceNpcData = null;

            // Both branches send the same request; only the preparation steps differ.
            FriendJyEnc.GoFriendHome(roleId, 50, 50f);
            OnCloseUserDetailInfoDlg();
            return;
        }
        FriendJyEnc.GoFriendHome(roleId, 50, 50f);
        OnCloseUserDetailInfoDlg();
    }

    //禁言
    private void OnForbidBtn()
    {
        //发起禁言
        GangEnc.ForbidFactionChat(true, roleId);
        OnCloseUserDetailInfoDlg();
    }

    //解除禁言
    private void OnCancelForbidBtn()
    {
        //解除禁言
        GangEnc.ForbidFactionChat(false, roleId);
        OnCloseUserDetailInfoDlg();
    }

    //攻击
    private void OnAtkBtn()
    {
        //判断是否跟随组队
        if (Global.GetInstance.Fairyland.IsFollowTeam)
        {
            Msg("请先暂离或离开队伍", "Please leave the team temporarily or permanently first", true);
            return;
        }

        //检查角色在附近还在不
        Transform roleTran = null;

        // Checks run when clicked, in this order: team following, presence, battle state, then
        // map. The first failure shows its message and leaves the panel open.
        Global.GetInstance.Fairyland.playerList.TryGetValue(roleId, out roleTran);

        if (roleTran == null || !roleTran.gameObject.activeSelf)
        {
            Msg("你们距离太远了", "You are too far away", true);
            return;
        }

        if (roleTran.GetComponent<OtherPlayer>().roleName.transform.Find("battle").gameObject.activeSelf)
        {
            Msg("对方正在战斗中", "Target is in battle", true);
            return;
        }

        // Same map ids 11 and 18 that enabled the button in InitInfo, checked again here.
        if (Global.GetInstance.Fairyland.CurMapId != 11 && Global.GetInstance.Fairyland.CurMapId != 18)
        {
            Msg("此处不能攻击", "Cannot attack here", true);
            return;
        }
        FriendJyEnc.GetAtk(roleId);
        OnCloseUserDetailInfoDlg();

    }

    //夺旗的攻击
    private void OnDuoQiBtn(DuoQi duoqi, string tag)
    {
        // Hands the capture-the-flag collision to the DuoQi layer with the target transform's tag.
        // The panel stays open here.
        duoqi.OnCollision(roleId, tag);
    }

    //幽冥的攻击
    private void OnAt1kBtn()
    {
        // Sends the map-201–205 battle request with no checks of its own, relying on the
        // conditions tested in InitInfo.
        GhostdomEnc.GetGhostExploreBattlePk(roleId);
        OnCloseUserDetailInfoDlg();
    }

    private bool isInGhostdom()
    {
        bool result = false;
        byte mapId = Global.GetInstance.Fairyland.CurMapId;
        // Inclusive range on the byte map id, so the ids 201 through 205 return true.
        if (mapId >= 201 && mapId <= 205)
        {
            result = true;
        }
        return result;
    }

    private void OnUsePropBtn()
    {
        // Only bag items with ids 13336 to 13341 inclusive are offered. Choosing one uses a single
        // unit on this role.
        CreateSelectTool(Global.GetInstance.Fairyland.BagItemsByCondition((HomeBagInfoItem item) =>
        {
            if (item.ItemID >= 13336 && item.ItemID <= 13341)
                return true;
            else
                return false;
        }), (HomeBagInfoItem obj) =>
        {
            BagEnc.GetBatchUse(obj.ItemUUID, 1, roleId);
        });

        // The panel is destroyed right after the selector is created, without waiting for a
        // choice. The selection callback uses roleId from this instance.
        OnCloseUserDetailInfoDlg();
    }

    //切磋
    private void OnAtkLearnBtn()
    {
        //判断是否跟随组队
        if (Global.GetInstance.Fairyland.IsFollowTeam)
        {
            Msg("请先暂离或离开队伍", "Please leave the team temporarily or permanently first", true);
            return;
        }

        //检查角色在附近还在不
        Transform roleTran = null;

        Global.GetInstance.Fairyland.playerList.TryGetValue(roleId, out roleTran);

        if (roleTran == null || !roleTran.gameObject.activeSelf)
        {
            Msg("你们距离太远了", "You are too far away", true);
            return;
        }

        if (roleTran.GetComponent<OtherPlayer>().roleName.transform.Find("battle").gameObject.activeSelf)
        {
            Msg("对方正在战斗中", "Target is in battle", true);
            return;
        }

        Vector3 roleTranPos = RoleController.GetInstance.transform.position;
        Vector3 pos = roleTran.position;

        bool isSelf = false;
        bool isOther = false;
        // On any map other than 6 or 4, both flags stay false, so the player always gets the
        // not-in-arena message.
        if (Global.GetInstance.Fairyland.CurMapId == 6)
        {
            Vector3 targetPos = new Vector3(376, 0, 250);
            isSelf = Vector3.Distance(roleTranPos, targetPos) <= 20;
            isOther = Vector3.Distance(pos, targetPos) <= 20;
        }
        else if (Global.GetInstance.Fairyland.CurMapId == 4)
        {
            Vector3 targetPos = new Vector3(152, 0, 156);
            isSelf = Vector3.Distance(roleTranPos, targetPos) <= 30;
            isOther = Vector3.Distance(pos, targetPos) <= 30;
        }

        // The local player's position is checked first, so when both players are outside only the
        // self message is shown.
        if (!isSelf)
        {
            Msg("你不在擂台", "You are not in the arena", true);
            return;
        }

        if (!isOther)
        {
            Msg("对方不在擂台", "Target is not in the arena", true);
            return;
        }

        // Map 4 asks whether to bring partners and sends 1 or 0; every other passing map sends 0
        // directly. The panel closes only after an option is chosen.
        if (Global.GetInstance.Fairyland.CurMapId == 4)
        {
            CreateMakeSelect((MakeSelectLayer ms) =>
            {
                ms.SetContent("是否携带伙伴切磋？", "Bring partners to duel?");
                ms.AddOption("携带", () =>
                {
                    FriendJyEnc.GetBattle(roleId, 1);
                    OnCloseUserDetailInfoDlg();
                }, 0, "Bring");
                ms.AddOption("不携带", () =>
                {
                    FriendJyEnc.GetBattle(roleId, 0);
                    OnCloseUserDetailInfoDlg();
                }, 0, "Don't Bring");
            });
        }
        else
        {
            FriendJyEnc.GetBattle(roleId, 0);
            OnCloseUserDetailInfoDlg();
        }
    }

    //观战
    private void OnLookBattleBtn()
    {
        //判断是否跟随组队
        if (Global.GetInstance.Fairyland.IsFollowTeam)
        {
            Msg("请先暂离或离开队伍", "Please leave the team temporarily or permanently first", true);
            return;
        }

        //检查角色在附近还在不
        Transform roleTran = null;

        Global.GetInstance.Fairyland.playerList.TryGetValue(roleId, out roleTran);

        if (roleTran == null || !roleTran.gameObject.activeSelf)
        {
            Msg("你们距离太远了", "You are too far away", true);
            return;
        }

        // The reverse of the attack and duel checks: spectating needs the target to be in battle.
        if (!roleTran.GetComponent<OtherPlayer>().roleName.transform.Find("battle").gameObject.activeSelf)
        {
            Msg("对方不在战斗中", "Target is not in battle", true);
            return;
        }

        // The watched role id is stored before the spectate request is sent.
        Global.GetInstance.Fairyland.WatchBattleRoleId = roleId;
        BattleEnc.BattleLook(roleId);
        OnCloseUserDetailInfoDlg();
    }

    //跟随TA
    private void OnFollowBtn()
    {
        //判断是否跟随组队
        if (Global.GetInstance.Fairyland.IsFollowTeam)
        {
            Msg("请先暂离或离开队伍", "Please leave the team temporarily or permanently first", true);
            return;
        }

        // Follow is refused while following a team; otherwise the local RoleController starts
        // following this role id.
        RoleController.GetInstance.FollowPlayer(roleId);
        OnCloseUserDetailInfoDlg();
    }

    //删除好友
    private void OnDelFriendBtn()
    {
        // Delete, follow and unfollow all use the password confirmation as their yes/no prompt and
        // close only when it succeeds.
        string strTip = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Delete friend {0}?", roleName) : string.Format("是否删除好友{0}", roleName);
        Global.GetInstance.Fairyland.UseItemPasswordSure(strTip, (string p) =>
        {
            FriendJyEnc.DelFriend(roleId);
            OnCloseUserDetailInfoDlg();
        });        
    }

    //关注
    private void OnAttentionBtn()
    {
        string strTip = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Follow friend {0}?", roleName) : string.Format("是否关注好友{0}", roleName);
        Global.GetInstance.Fairyland.UseItemPasswordSure(strTip, (string p) =>
        {
            // The second argument selects follow (1) or unfollow (0), matching
            // OnCloseAttentionBtn.
            FriendJyEnc.AttentionFriend(roleId, 1);
            OnCloseUserDetailInfoDlg();
        });
    }

    //取消关注
    private void OnCloseAttentionBtn()
    {
        string strTip = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Unfollow friend {0}?", roleName) : string.Format("是否取消关注好友{0}", roleName);
        Global.GetInstance.Fairyland.UseItemPasswordSure(strTip, (string p) =>
        {
            FriendJyEnc.AttentionFriend(roleId, 0);
            OnCloseUserDetailInfoDlg();
        });
    }

    //互动
    private void OnHudong()
    {
        // Opens a separate scene layer and passes only the name. This panel stays open.
        GameEnvironment.GetInstance.LoadScene("Hudong", false, false, (GameObject uiLayer) =>
        {
            uiLayer.GetComponent<HudongLayer>().SetTarget(roleName);
        });
    }

    //举报
    private void OnReportBtn()
    {
        GameEnvironment.GetInstance.LoadScene("Report", false, false, (GameObject uiLayer) =>
        {
            // The signed roleId is cast to uint for the report layer, so a negative id would wrap
            // to a large unsigned value.
            uiLayer.GetComponent<ReportLayer>().SetInfo((uint)roleId, roleName);
        });
    }
    /// <summary>
    /// 手指按下
    /// </summary>
    /// <param name="nFingerClick">手指数量</param>
    public override void FingerDown(int nFingerClick, int nID)
    {
        // Any finger-down routed to this layer acts as back: it triggers the first screen's return
        // event, plays the back sound and closes the panel.
        Debug.Log("---ScreenI Finger Down---");

        screenList[0].TriggerReturnEvent();
        AudioManager.PlayAudio("Sound/System/back");
        OnCloseUserDetailInfoDlg();
    }

    internal static string GetMarryTitle(byte byteGender, byte byteMarryTitleStyle)
    {
        // Nine wording options per gender, so valid styles are 0–8. The English arrays replace
        // these when English is active, with the same order and length.
        string[] womanMarryTitles = new string[] { "的妻子", "的老婆", "的女人", "的娘子", "的太太", "的梦姑", "的猪婆", "的老婆子", "的红太狼" };
        string[] manMarryTitles = new string[] { "的丈夫", "的老公", "的男人", "的夫君", "的先生", "的梦郎", "的菜牙", "的老头子", "的灰太狼" };

        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            womanMarryTitles = new string[] { "'s Wife", "'s Wifey", "'s Woman", "'s Lady", "'s Madam", "'s DreamGirl", "'s Piggy", "'s OldWife", "'s RedWolf" };
            manMarryTitles = new string[] { "'s Husband", "'s Hubby", "'s Man", "'s Lord", "'s Sir", "'s DreamBoy", "'s Veggie", "'s OldMan", "'s GreyWolf" };
        }

        // Gender 0 selects the female list and any other value the male list, matching the gender
        // text in InitInfo.
        string[] sysMarryTitles = (byteGender == 0 ? womanMarryTitles : manMarryTitles);
        string strMarryTitle = PlatformAdaptManage.GetInstance.UseEnglish ? "'s Spouse" : "的配偶";
        // Example: gender 1 and style 1 give "的老公" ("'s Hubby" in English). Style 9 or higher
        // keeps the generic spouse text and triggers the assert and error log.
        if (byteMarryTitleStyle < sysMarryTitles.Length)
        {
             strMarryTitle = sysMarryTitles[byteMarryTitleStyle];
        }
        else
        {
            Debug.Assert(false);
            Debug.LogError("byteMarryTitleStyle=" + byteMarryTitleStyle);
        }

        return strMarryTitle;
    }
}
