/*
 * Runs a three-column team panel: the left column lists the player's team members, the center
 * lists either players applying to join (when the player is in a team) or teams open to join, and
 * the right column lists matching targets whose weekday and time window is open now. Incoming data
 * reaches the panel through the public Update methods. These refill the list fields and
 * re-initialize each UIWarpContent, whose item callbacks read those fields to fill rows and record
 * which row is selected. Button handlers and confirm dialogs call TeamEnc, and the Success methods
 * call it again to refresh the lists. Each center refresh also rebuilds a spoken gesture menu over
 * the same fields. The two voice toggles are bound to stored settings and can also be flipped by
 * gestures and keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The test teamList.Count == 0 &amp;&amp; teamMemberList.Count &gt; 0 recurs throughout and marks
/// in-team mode. In that mode the center column shows applicants instead of teams, and most show,
/// hide and enable logic below branches on it.
/// </summary>
public class TeamLayer : GameBase
{
    /// <summary>
    /// Members of the player's own team, refilled by UpdateLeft. The code treats index 0 as the
    /// captain's row: kicking refuses it, and the apply-captain check reads its map type.
    /// </summary>
    List<TeamInfo> teamMemberList = new List<TeamInfo>();
    /// <summary>
    /// Joinable teams for the center column. UpdateTeamPanel empties it whenever the player has
    /// members, so an empty list here plus members is the in-team signal.
    /// </summary>
    List<TeamInfo> teamList = new List<TeamInfo>();
    /// <summary>
    /// Players applying to join, shown in the center column in in-team mode. AgreeAll reads it
    /// again between its accepts.
    /// </summary>
    List<TeamInfo> applyList = new List<TeamInfo>();
    /// <summary>
    /// TeamAutoData target ids whose schedule was open when Init ran. It is the data for the right
    /// column and its spoken filter menu.
    /// </summary>
    List<short> selectIdList = new List<short>();

    /// <summary>
    /// Target id last stored by UpdateRight. A value of 0 means none, and then the first
    /// right-column item is preselected.
    /// </summary>
    private short targetId;
    /// <summary>
    /// Target id currently ticked in the right column, sent by OnMatchButtonClick. It is set to 0
    /// when the user unticks the item, which blocks starting a match.
    /// </summary>
    private short tempTargetId;
    /// <summary>
    /// Captain flag from UpdateRight, copied into the identity toggle on every ShowRight.
    /// </summary>
    private bool isCaptain;
    /// <summary>
    /// Live value of the identity toggle, turned into the role code of a match request: 1 when set,
    /// 2 otherwise.
    /// </summary>
    private bool isTempCaptain;
    /// <summary>
    /// Row index last selected in the left member list, read by promote and kick.
    /// </summary>
    private byte memberIndex;
    /// <summary>
    /// Row index last selected in the center list, read by the spoken Accept, Refuse and Apply
    /// entries.
    /// </summary>
    private byte otherIndex;
    /// <summary>
    /// Matching state from UpdateRight. While true, the target items and identity toggle are locked
    /// and the match button cancels instead of starting.
    /// </summary>
    private bool isMatching;
    private Toggle teamVoiceJoin;
    private Toggle teamVoiceMic;

    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Team");
    }

    /// <summary>
    /// The order of steps matters. It copies the cached members, computes the open targets, binds
    /// the voice toggles, hooks the three item builders, wires the buttons and then calls
    /// TeamEnc.GetTeamList. The lists stay empty until the public Update methods run.
    /// </summary>
    public override void Init()
    {
        // A fresh list is filled instead of keeping a reference, so the Clear and AddRange calls
        // in UpdateLeft leave Fairyland's own collection untouched.
        teamMemberList = new List<TeamInfo>();
        teamMemberList.AddRange(Global.GetInstance.Fairyland.TeamMemberList);

        // Ids run from 1 through GetMaxId inclusive, and only those whose schedule is open now are
        // kept. A target whose window opens while the panel is up does not appear until the panel
        // is built again.
        for (short i = 1; i <= TeamAutoData.GetInstance.GetMaxId(); i++)
        {
            short id = i;
            if (CheckTimeTargetTime(id) == true)
            {
                selectIdList.Add(id);
            }  
        }

        teamVoiceJoin = transform.Find("Bg/TeamVoiceJoin").GetComponent<Toggle>();
        teamVoiceMic = transform.Find("Bg/TeamVoiceMic").GetComponent<Toggle>();
        // The toggles take the stored values before ButtonAddListener attaches their handlers.
        // This initial assignment therefore neither writes the settings back nor runs the
        // realtime-voice check.
        teamVoiceJoin.isOn = Global.GetInstance.Fairyland.IsJoinTeamVoice;
        teamVoiceMic.isOn = Global.GetInstance.Fairyland.IsOpenTeamVoiceMic;

        // Item builders must be in place before any Init call on these lists; those calls happen
        // later in UpdateLeft, UpdateCenter and UpdateRight.
        transform.Find("Bg/Left/ScrollView/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitMemberItem;
        transform.Find("Bg/Center/ScrollView/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitTeamItem;
        transform.Find("Bg/Right/ScrollView/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitSelectItem;

        transform.Find("Bg/Left/ScrollView/Viewport").GetComponent<UIWarpContent>().isStopScroll = true;
        ButtonAddListener();

        // Only the two labels that ShowLeft never rewrites are translated here. ShowLeft sets the
        // other three left-button labels itself for each role.
        if (UseEnglish == true)
        {
            transform.Find("Bg/Left/Btn4/Text").GetComponent<Text>().text = "Summon";
            transform.Find("Bg/Left/Btn5/Text").GetComponent<Text>().text = "Disband";
        }

        Global.GetInstance.Fairyland.isSendTeamChat = false;

        TeamEnc.GetTeamList();
    }

    /// <summary>
    /// Decides whether a target id is usable now, on a clock of UTC plus 8 hours. The weekly limit
    /// is a colon-separated list of day numbers matched against DayOfWeek, where Sunday is 0 and
    /// Saturday is 6. For example, "1:3:5" passes on Monday, Wednesday and Friday. Begin and end
    /// are semicolon-separated lists paired by position, and the id passes if any pair encloses the
    /// current time.
    /// </summary>
    bool CheckTimeTargetTime(short id)
    {
        string strWeekly = TeamAutoData.GetInstance.GetWeeklyLimit(id);
        string strBegin = TeamAutoData.GetInstance.GetBeginTime(id);
        string strEnd = TeamAutoData.GetInstance.GetEndTime(id);
        System.DateTime timeNow = System.DateTime.UtcNow.AddHours(8);
        
        // An empty weekly limit means every day passes. Each entry must be an integer, or
        // int.Parse throws.
        if (strWeekly != string.Empty && strWeekly != "")
        {
            string[] weeklyArray = strWeekly.Split(':');
            bool bIn = false;
            for (int i = 0; i < weeklyArray.Length; i++)
            {
                if ((int)timeNow.DayOfWeek == int.Parse(weeklyArray[i]))
                {
                    bIn = true;
                    break;
                }
            }

            if (bIn == false)
            {
                return false;
            }
        }

        // A missing begin or end means no time restriction once the weekday test has passed.
        if (strBegin == string.Empty || strBegin == "" || strEnd == string.Empty || strEnd == "")
        {
            return true;
        }

        string[] beginArray = strBegin.Split(';');
        string[] endArray = strEnd.Split(';');
        // Pairs are taken by position, so the end list is indexed with the begin list's positions.
        for (int i = 0; i < beginArray.Length; i++)
        {
            System.DateTime dtBegin = System.DateTime.MinValue; 
            System.DateTime dtEnd = System.DateTime.MinValue;
            System.DateTime.TryParse(beginArray[i], out dtBegin);
            System.DateTime.TryParse(endArray[i], out dtEnd);
            // TryParse leaves MinValue when parsing fails. A pair that fails to parse counts as
            // unrestricted, so the id passes rather than being hidden.
            if (dtBegin == System.DateTime.MinValue || dtEnd == System.DateTime.MinValue)
            {
                return true;
            }
            
            // Both ends are inclusive: the pair passes when begin <= now <= end.
            if (dtBegin.CompareTo(timeNow) <= 0 && dtEnd.CompareTo(timeNow) >= 0)
            {
                return true;
            }
        }

        // The weekday matched but no time pair enclosed the current time.
        return false;
    }

    /// <summary>
    /// Wires the buttons whose behaviour never changes, once. The three left-column buttons whose
    /// role changes are wired in ShowLeft on every refresh instead.
    /// </summary>
    void ButtonAddListener()
    {
        transform.Find("Bg/Left/Btn4").GetComponent<Button>().onClick.AddListener(OnCallButtonClick);
        transform.Find("Bg/Left/Btn5").GetComponent<Button>().onClick.AddListener(OnDisbandButtonClick);
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Closing destroys the layer's GameObject, which also stops an AgreeAll coroutine that
            // is still running.
            Destroy(gameObject);
        });
        transform.Find("Bg/Right/MatchBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            OnMatchButtonClick();
        });
        transform.Find("Bg/Center/AgreeAllBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            OnAgreeAllButtonClick();
        });
        transform.Find("Bg/Center/ClearAllBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClearButtonClick();
        });
        Toggle toggle = transform.Find("Bg/Right/Identity/Toggle").GetComponent<Toggle>();
        // The identity row is clicked through EXUI and flips the toggle itself. The click is
        // ignored while matching or in in-team mode, the same states in which ShowRight makes the
        // toggle non-interactable.
        transform.Find("Bg/Right/Identity").GetComponent<EXUI>().onClick.AddListener(() =>
        {
            if (isMatching == true || (teamList.Count == 0 && teamMemberList.Count > 0))
            {
                return;
            }
            toggle.isOn = !toggle.isOn;
        });
        // isTempCaptain follows every change, including the programmatic one ShowRight makes from
        // isCaptain.
        toggle.onValueChanged.AddListener((bool isOn) =>
        {
            isTempCaptain = isOn;
        });
        teamVoiceJoin.onValueChanged.AddListener((isOn) =>
        {
            Global.GetInstance.Fairyland.IsJoinTeamVoice = isOn;
        });
        // The mic toggle goes through OnTeamVoiceMic, which can veto the change.
        teamVoiceMic.onValueChanged.AddListener(OnTeamVoiceMic);
    }

    /// <summary>
    /// Stores the mic setting only when realtime voice is on. Otherwise it forces the toggle back
    /// off and shows a message.
    /// </summary>
    private void OnTeamVoiceMic(bool isOn)
    {
        if (Global.GetInstance.Fairyland.VoiceIsRealtime == false)
        {
            // The handler is detached before isOn is reset, or the reset would re-enter this
            // method. That would show the message twice and attach a second copy of the handler.
            // The handler is attached again right after.
            teamVoiceMic.onValueChanged.RemoveAllListeners();
            teamVoiceMic.isOn = false;
            teamVoiceMic.onValueChanged.AddListener(OnTeamVoiceMic);
            Msg("实时语音未开启", "Real-time voice is not enabled");
            return;
        }
        Global.GetInstance.Fairyland.IsOpenTeamVoiceMic = isOn;
    }

    /// <summary>
    /// Receives a fresh member and applicant snapshot; the parameters shadow the fields of the same
    /// names. With members, the player is in a team: teamList is emptied and the center shows the
    /// applicants. With no members, TeamEnc.GetAllTeamList is called instead. GetMatchSelect is
    /// called in both cases.
    /// </summary>
    public void UpdateTeamPanel(List<TeamInfo> teamMemberList, List<TeamInfo> applyList)
    {
        // UpdateLeft runs before teamList is cleared. ShowLeft and the member rows therefore see
        // teamList as it stood before this call.
        UpdateLeft(teamMemberList);

        if (teamMemberList.Count > 0)
        {
            teamList.Clear();
            // The teamList passed here is the field itself, so UpdateCenter clears and copies the
            // same empty list. That keeps teamList empty, which is what in-team mode relies on.
            UpdateCenter(teamList, applyList);
        }
        else
        {
            TeamEnc.GetAllTeamList();
        }

        TeamEnc.GetMatchSelect();
    }

    /// <summary>
    /// Replaces the member copy and rebuilds the left list with a fixed five slots.
    /// onInitMemberItem trims the count once the fifth slot is built, and ShowLeft then sets the
    /// role buttons.
    /// </summary>
    public void UpdateLeft(List<TeamInfo> teamMemberList)
    {
        // The argument must be a list other than this field. Otherwise Clear would empty the
        // source before AddRange copies from it.
        this.teamMemberList.Clear();
        this.teamMemberList.AddRange(teamMemberList);

        transform.Find("Bg/Left/ScrollView/Viewport").GetComponent<UIWarpContent>().ClearAll();
        transform.Find("Bg/Left/ScrollView/Viewport").GetComponent<UIWarpContent>().Init(5);
        ShowLeft();
    }

    /// <summary>
    /// Fills one member row. The role and school icons load through callbacks into the captured
    /// Image components, while name and level are set at once. In in-team mode, a status line shows
    /// location, offline, away or hosting.
    /// </summary>
    void onInitMemberItem(GameObject go, int dataIndex)
    {
        Toggle toggle = go.GetComponent<Toggle>();
        toggle.group = transform.Find("Bg/Left/ScrollView/Viewport").GetComponent<ToggleGroup>();

        // Slot 4 is the last of the five that UpdateLeft creates. Once it is built, the list's
        // Count is set to the real member count; with 3 members, for example, Count becomes 3.
        if (dataIndex == 4)
        {
            transform.Find("Bg/Left/ScrollView/Viewport").GetComponent<UIWarpContent>().Count = teamMemberList.Count;
        }

        // Slots past the last member return here and are left as they were.
        if (teamMemberList.Count - 1 < dataIndex)
        {
            return;
        }

        Image roleImage = go.transform.Find("ImageBg/Image").GetComponent<Image>();
        Image SectImage = go.transform.Find("School").GetComponent<Image>();
        Text nameText = go.transform.Find("Name").GetComponent<Text>();
        Text levelText = go.transform.Find("Level").GetComponent<Text>();
        Text onlineState = go.transform.Find("IsOnline").GetComponent<Text>();
        GameObject sign = go.transform.Find("Sign").gameObject;
        TeamInfo info = teamMemberList[dataIndex];
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyRole", info.modeId.ToString(), delegate (UnityEngine.Object obj)
        {
            roleImage.sprite = obj as Sprite;
        });
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySchool", EstablishData.GetInstance.GetSchool(info.modeId).ToString(), delegate (UnityEngine.Object obj)
        {
            SectImage.sprite = obj as Sprite;
        });

        nameText.text = info.name;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            levelText.text = "Lv." + info.level.ToString();
        }
        else
        {
            levelText.text = info.level.ToString() + "级";
        }

        // The location and status line is filled only in in-team mode.
        if (teamList.Count == 0 && teamMemberList.Count > 0)
        {
            string mapName = string.Empty;
            bool isEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
            // mapType picks where the name comes from: 1 is the homeland, 2 or 3 a FubenData name,
            // and 4 or 5 a MapData name with the id narrowed to a byte. Other values leave the
            // name empty.
            if (info.mapType > 0)
            {
                if (info.mapType == 1)
                {
                    mapName = isEnglish ? "Homeland" : "家园";
                }
                else if (info.mapType == 2 || info.mapType == 3)
                {
                    mapName = FubenData.GetInstance.GetFubenName((short)info.mapID);
                }
                else if (info.mapType == 4 || info.mapType == 5)
                {
                    mapName = MapData.GetInstance.GetMapName((byte)info.mapID);
                }
            }
            // Green is the default colour and the captain gets the sign; the tests below can
            // override both text and colour.
            onlineState.color = Color.green;
            if (info.isCaptain == true)
            {
                sign.SetActive(true);
            }
            // isOnline 0 replaces the location with Offline in grey. Otherwise, a non-captain who
            // is not following gets an away suffix in yellow, and isOnline 1 adds a hosting
            // suffix. For example, a following-free non-captain with isOnline 1 in the homeland
            // reads "Homeland(Away), Hosting" in yellow.
            if (info.isOnline == 0)
            {
                mapName = isEnglish ? "Offline" : "离线";
                onlineState.color = Color.grey;
            }
            else
            {
                if (info.isFollow == false && info.isCaptain == false)
                {
                    mapName += isEnglish ? "(Away)" : "(暂离)";
                    onlineState.color = Color.yellow;
                }
                if (info.isOnline == 1)
                {
                    mapName += isEnglish ? ", Hosting" : ",托管";
                }
            }
            onlineState.text = mapName;
        }
        // Selecting the row records its index for the promote and kick handlers.
        toggle.onValueChanged.AddListener((bool a) =>
        {
            memberIndex = (byte)dataIndex;
        });
    }

    /// <summary>
    /// Shows the five left-column buttons only in in-team mode. A captain gets promote, remove,
    /// leave, summon and disband. A member gets three buttons with reassigned labels and handlers:
    /// the first leaves or returns depending on IsFollowTeam, the second leaves the team, and the
    /// third applies for captain.
    /// </summary>
    void ShowLeft()
    {
        Button upCaptainButton = transform.Find("Bg/Left/Btn1").GetComponent<Button>();
        Button pleaseLeaveButton = transform.Find("Bg/Left/Btn2").GetComponent<Button>();
        Button exiteButton = transform.Find("Bg/Left/Btn3").GetComponent<Button>();
        Button callButton = transform.Find("Bg/Left/Btn4").GetComponent<Button>();
        Button disbandButton = transform.Find("Bg/Left/Btn5").GetComponent<Button>();
        bool isEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
        if (teamList.Count == 0 && teamMemberList.Count > 0)
        {
            GlobalHome home = Global.GetInstance.Fairyland;
            if (home.IsCaptain == true)
            {
                upCaptainButton.gameObject.SetActive(true);
                pleaseLeaveButton.gameObject.SetActive(true);
                exiteButton.gameObject.SetActive(true);
                callButton.gameObject.SetActive(true);
                disbandButton.gameObject.SetActive(true);
                upCaptainButton.GetComponentInChildren<Text>().text = isEnglish ? "Promote" : "升为队长";
                pleaseLeaveButton.GetComponentInChildren<Text>().text = isEnglish ? "Remove" : "请离队伍";
                exiteButton.GetComponentInChildren<Text>().text = isEnglish ? "Leave" : "退出队伍";
                // ShowLeft runs on every UpdateLeft against the same buttons. Without removing the
                // old handlers first, each refresh would stack another one on the button.
                upCaptainButton.onClick.RemoveAllListeners();
                pleaseLeaveButton.onClick.RemoveAllListeners();
                exiteButton.onClick.RemoveAllListeners();
                upCaptainButton.onClick.AddListener(OnUpCaptainButtonClick);
                pleaseLeaveButton.onClick.AddListener(OnPleaseLeaveButtonClick);
                exiteButton.onClick.AddListener(OnExiteButtonClick);
            }
            else
            {
                upCaptainButton.gameObject.SetActive(true);
                pleaseLeaveButton.gameObject.SetActive(true);
                exiteButton.gameObject.SetActive(true);
                // Summon and disband stay hidden for members; their handlers also check IsCaptain
                // on their own.
                callButton.gameObject.SetActive(false);
                disbandButton.gameObject.SetActive(false);
                pleaseLeaveButton.GetComponentInChildren<Text>().text = isEnglish ? "Leave" : "退出队伍";
                exiteButton.GetComponentInChildren<Text>().text = isEnglish ? "Apply Captain" : "申请成为队长";
                upCaptainButton.onClick.RemoveAllListeners();
                pleaseLeaveButton.onClick.RemoveAllListeners();
                exiteButton.onClick.RemoveAllListeners();
                pleaseLeaveButton.onClick.AddListener(OnExiteButtonClick);
                exiteButton.onClick.AddListener(OnApplyCaptainButtonClick);
                // When following the team, the first button calls LeaveTeam and closes the panel.
                // When not following, it calls AutoFollowTeam(false) and closes the panel.
                if (home.IsFollowTeam == true)
                {
                    upCaptainButton.GetComponentInChildren<Text>().text = isEnglish ? "Leave Temp" : "暂时离队";
                    upCaptainButton.onClick.AddListener(() => 
                    {
                        TeamEnc.LeaveTeam();
                        Destroy(gameObject);
                    });
                }
                else
                {
                    upCaptainButton.GetComponentInChildren<Text>().text = isEnglish ? "Return" : "回到队伍";
                    upCaptainButton.onClick.AddListener(() =>
                    {
                        Global.GetInstance.Fairyland.AutoFollowTeam(false);
                        Destroy(gameObject);
                    });
                }
            }
        }
        else
        {
            upCaptainButton.gameObject.SetActive(false);
            pleaseLeaveButton.gameObject.SetActive(false);
            exiteButton.gameObject.SetActive(false);
            callButton.gameObject.SetActive(false);
            disbandButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// memberIndex only changes when a row is tapped, so it can point past the list after a
    /// refresh. The bounds test guards that case.
    /// </summary>
    void OnUpCaptainButtonClick()
    {
        if (teamMemberList.Count <= memberIndex)
        {
            return;
        }

        GlobalHome home = Global.GetInstance.Fairyland;

        // This handler is wired only for a captain. Picking the captain's own row therefore gives
        // the already-captain message.
        if (teamMemberList[memberIndex].isCaptain == true)
        {
            Msg("你已经是队长", "You are already the captain");
            return;
        }

        if (teamMemberList[memberIndex].isOnline == 0)
        {
            Msg("离线队员无法升为队长", "Offline members cannot be promoted to captain");
            return;
        }
        string c = string.Format("是否将<color=red>{0}</color>升为队长？", teamMemberList[memberIndex].name);
        string d = string.Format("Promote <color=red>{0}</color> to captain?", teamMemberList[memberIndex].name);
        // The confirm lambda reads teamMemberList[memberIndex] again when the player confirms. A
        // refresh or a new row selection in between changes whose id is sent.
        CreateMakeSure(c, () =>
        {
            TeamEnc.GetUpCaptain(teamMemberList[memberIndex].id);
        }, null, d);
    }

    public void OnPleaseLeaveButtonClick()
    {
        if (teamMemberList.Count <= memberIndex)
        {
            return;
        }

        GlobalHome home = Global.GetInstance.Fairyland;

        // Row 0 is refused as the player's own, since only the captain's layout wires this
        // handler.
        if (memberIndex == 0)
        {
            Msg("无法踢出自己", "Cannot kick yourself");
            return;
        }

        string c = string.Format("是否将<color=red>{0}</color>踢出队伍?", teamMemberList[memberIndex].name);
        string t = string.Format("Kick <color=red>{0}</color> out of the team?", teamMemberList[memberIndex].name);
        // Like promote, the id is read when the player confirms, not when the dialog opens.
        CreateMakeSure(c, () =>
        {
            TeamEnc.GetPleaseLeave(teamMemberList[memberIndex].id);
        }, null, t);
    }

    /// <summary>
    /// Shared by the captain's Leave button and a member's second button; it only asks for
    /// confirmation before calling TeamEnc.GetExit.
    /// </summary>
    public void OnExiteButtonClick()
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        CreateMakeSure("是否退出队伍？", () =>
        {
            TeamEnc.GetExit();
        }, null, "Leave the team?");

    }

    /// <summary>
    /// The button is shown only to captains, but the handler is public, so the captain check is
    /// repeated.
    /// </summary>
    public void OnCallButtonClick()
    {
        if (Global.GetInstance.Fairyland.IsCaptain == false)
        {
            Msg("你不是队长", "You are not the captain");
            return;
        }

        TeamEnc.CallBackTeam();
    }

    public void OnDisbandButtonClick()
    {
        if (Global.GetInstance.Fairyland.IsCaptain == false)
        {
            Msg("你不是队长", "You are not the captain");
            return;
        }

        CreateMakeSure("你确定要解散队伍吗？", () =>
        {
            TeamEnc.DisbandTeam();
        }, null, "Are you sure you want to disband the team?");
    }

    /// <summary>
    /// Needs at least one member. A member who is not following the team may not apply while row 0,
    /// the captain, has mapType 2 or 3. Those are the types whose names come from FubenData in the
    /// member rows.
    /// </summary>
    public void OnApplyCaptainButtonClick()
    {
        if (teamMemberList.Count <= 0)
        {
            return;
        }

        if (Global.GetInstance.Fairyland.IsFollowTeam == false)
        {
            if (teamMemberList[0].mapType == 3 || teamMemberList[0].mapType == 2)
            {
                Msg("队长处于副本中，归队后才可申请", "Captain is in a instance, you can only apply after back to team");
                return;
            }
        }

        TeamEnc.ApplyUpCaptainTeam();
    }

    /// <summary>
    /// After a successful exit, the team list is requested again, as Init does.
    /// </summary>
    public void ExiteSuccess()
    {
        TeamEnc.GetTeamList();
    }

    /// <summary>
    /// Copies both lists and sizes the center list from teamList when it has entries, otherwise
    /// from applyList. The spoken menu is rebuilt on every call, because its layout depends on the
    /// in-team test.
    /// </summary>
    public void UpdateCenter(List<TeamInfo> teamList, List<TeamInfo> applyList)
    {
        this.teamList.Clear();
        this.applyList.Clear();
        this.teamList.AddRange(teamList);
        this.applyList.AddRange(applyList);
        transform.Find("Bg/Center/ScrollView/Viewport").GetComponent<UIWarpContent>().ClearAll();

        if (teamList.Count > 0)
        {
            transform.Find("Bg/Center/ScrollView/Viewport").GetComponent<UIWarpContent>().Init(teamList.Count);
        }
        else
        {
            transform.Find("Bg/Center/ScrollView/Viewport").GetComponent<UIWarpContent>().Init(applyList.Count);
        }
        ShowCenter();
        UpdateTTS();
    }

    /// <summary>
    /// Builds one center row. It reads from teamList if the index is in range, otherwise from
    /// applyList, so the same item serves both joinable teams and applicants.
    /// </summary>
    void onInitTeamItem(GameObject go, int dataIndex)
    {
        Toggle toggle = go.GetComponent<Toggle>();
        toggle.group = transform.Find("Bg/Center/ScrollView/Viewport").GetComponent<ToggleGroup>();
        Image roleImage = go.transform.Find("ImageBg/Image").GetComponent<Image>();
        Image SectImage = go.transform.Find("School").GetComponent<Image>();
        Text nameText = go.transform.Find("Name").GetComponent<Text>();
        Text levelText = go.transform.Find("Level").GetComponent<Text>();
        Text destination = go.transform.Find("Destination").GetComponent<Text>();
        Text onlineState = go.transform.Find("IsOnline").GetComponent<Text>();
        Button applyButton = go.transform.Find("ApplyBtn").GetComponent<Button>();
        Button refuseButton = go.transform.Find("RefuseBtn").GetComponent<Button>();
        // Old handlers are removed first, so building the same item object again does not stack
        // accept, apply or selection handlers.
        applyButton.onClick.RemoveAllListeners();
        refuseButton.onClick.RemoveAllListeners();
        toggle.onValueChanged.RemoveAllListeners();
        bool isEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
        TeamInfo info = null;
        if (teamList.Count > dataIndex)
        {
            info = teamList[dataIndex];
            
            if (isEnglish)
            {
                nameText.text = string.Format("{0}'s {1}-person team", info.name, info.Number);
            }
            else
            {
                nameText.text = string.Format("{0}的{1}人队伍", info.name, info.Number);
            }

            levelText.text = isEnglish ? string.Format("Lv.{0}", info.level) : string.Format("{0}级", info.level);
            // mapID 0 means no destination and reads Unknown; any other value is looked up as a
            // TeamAutoData target id.
            string destinationString = info.mapID == 0 ? (isEnglish ? "Unknown" : "未知") : TeamAutoData.GetInstance.GetName((short)info.mapID);
            destination.text = destinationString;
            applyButton.onClick.AddListener(() =>
            {
                TeamEnc.GetApply(info.teamId);
            });
            // Ticking a team row calls GetTeamMemberList for that team. The spoken Team entry
            // ticks rows too, so it triggers the same call.
            toggle.onValueChanged.AddListener((bool a) =>
            {
                TeamEnc.GetTeamMemberList(info.teamId);
            });
        }
        else if (applyList.Count > dataIndex)
        {
            info = applyList[dataIndex];
            // isOnline 2 is online, 1 is hosting and anything else is offline. The spoken
            // applicant entry uses the same mapping.
            if (info.isOnline == 2)
            {
                onlineState.text = isEnglish ? "Online" : "在线"; 
                onlineState.color = Color.green;
            }
            else if (info.isOnline == 1)
            {
                onlineState.text = isEnglish ? "Hosting" : "托管";
                onlineState.color = Color.yellow;
            }  
            else
            {
                onlineState.text = isEnglish ? "Offline" : "离线"; 
                onlineState.color = Color.grey;
            }
            nameText.text = info.name;
            levelText.text = isEnglish ? string.Format("Lv.{0}", info.level) : string.Format("{0}级", info.level);
            applyButton.GetComponentInChildren<Text>().text = isEnglish ? "Accept" : "接受";
            refuseButton.gameObject.SetActive(true);
            // Accept refuses when teamList already holds 4 or more entries; otherwise it sends the
            // applicant's id.
            applyButton.onClick.AddListener(() =>
            {
                if (teamList.Count >= 4)
                {
                    Msg("队伍人数已满", "Team is full");
                    return;
                }
                TeamEnc.GetAccept(info.id);
            });
            refuseButton.onClick.AddListener(() =>
            {
                TeamEnc.GetRefuse(info.id);
            });
        }


        // An index beyond both lists leaves the row with no icons and no selection handler.
        if (info == null)
        {
            return;
        }

        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyRole", info.modeId.ToString(), delegate (UnityEngine.Object obj)
        {
            roleImage.sprite = obj as Sprite;
        });
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySchool", EstablishData.GetInstance.GetSchool(info.modeId).ToString(), delegate (UnityEngine.Object obj)
        {
            SectImage.sprite = obj as Sprite;
        });

        // Records the center selection for the spoken Accept, Refuse and Apply entries.
        toggle.onValueChanged.AddListener((bool a) =>
        {
            otherIndex = (byte)dataIndex;
        });
    }

    /// <summary>
    /// In in-team mode the count reads 0 and the agree-all and clear buttons are shown. Otherwise
    /// the count is the number of listed teams and both buttons are hidden.
    /// </summary>
    void ShowCenter()
    {
        Text teamNumText = transform.Find("Bg/Center/TeamNumText").GetComponent<Text>();
        GameObject agreeAllButton = transform.Find("Bg/Center/AgreeAllBtn").gameObject;
        GameObject clearAllButton = transform.Find("Bg/Center/ClearAllBtn").gameObject;
        if (teamList.Count == 0 && teamMemberList.Count > 0)
        {
            teamNumText.text = "0";
            agreeAllButton.SetActive(true);
            clearAllButton.SetActive(true);
        }
        else
        {
            teamNumText.text = teamList.Count.ToString();
            agreeAllButton.SetActive(false);
            clearAllButton.SetActive(false);
        }
    }

    public void AcceptSuccess()
    {
    }

    /// <summary>
    /// Refusing an applicant is followed by a fresh team list request.
    /// </summary>
    public void RefuseSuccess()
    {
        TeamEnc.GetTeamList();
    }

    /// <summary>
    /// An empty applyList stops here with a message; otherwise AgreeAll starts only after the
    /// player confirms.
    /// </summary>
    private void OnAgreeAllButtonClick()
    {
        if (transform.Find("Bg/Center/AgreeAllBtn").GetComponent<Button>().interactable == false)
        {
            return;
        }

        if (applyList.Count <= 0)
        {
            Msg("申请列表为空", "Application list is empty");
            return;
        }

        CreateMakeSure("是否依次同意申请列表中的玩家角色直到队伍满员?", () =>
        {
            StartCoroutine(AgreeAll());
        },null, "Do you agree to the player characters in the application list in sequence until the team is full?");
    }

    /// <summary>
    /// Accepts applicants one at a time, 0.5 s apart, until 4 minus teamList.Count have been sent,
    /// no applicants remain, or every remaining applicant has already been sent an accept. Ids
    /// already sent are remembered, so replies that reorder applyList cause no repeats. The button
    /// stays disabled while this runs, and the click handler checks it to block a second run.
    /// </summary>
    IEnumerator AgreeAll()
    {
        Button agreeAllBtn = transform.Find("Bg/Center/AgreeAllBtn").GetComponent<Button>();
        agreeAllBtn.interactable = false;
        List<int> agreeList = new List<int>();
        // In in-team mode teamList is empty, so needNum is 4; with 2 teams listed it would be 2.
        int needNum = 4 - teamList.Count;
        // The loop ends when enough accepts have been sent, applyList is empty, or every
        // remaining applicant is already in agreeList.
        while (agreeList.Count < needNum && applyList.Count > 0)
        {
            bool sent = false;
            for (int i = 0; i < applyList.Count; i++)
            {
                // Picks the first applicant not sent yet. With applyList [A, B] and A already in
                // agreeList, B is sent next.
                if (agreeList.Contains(applyList[i].id) == false)
                {
                    agreeList.Add(applyList[i].id);
                    TeamEnc.GetAccept(applyList[i].id);
                    sent = true;
                    break;
                }
            }
            if (sent == false)
            {
                break;
            }
            // applyList is read afresh on each pass, so entries changed by UpdateCenter during the
            // wait are taken into account.
            yield return new WaitForSeconds(0.5f);
        }
        agreeAllBtn.interactable = true;
    }

    /// <summary>
    /// Clearing needs a non-empty applyList and a confirmation; ClearSuccess then requests the team
    /// list again.
    /// </summary>
    private void OnClearButtonClick()
    {
        if (applyList.Count <= 0)
        {
            Msg("申请列表为空", "Application list is empty");
            return;
        }

        CreateMakeSure("是否清空申请列表?", () =>
        {
            TeamEnc.GetClear();
        }, null, "Clear the application list?");
    }

    public void ClearSuccess()
    {
        TeamEnc.GetTeamList();
    }

    /// <summary>
    /// Stores the target, captain and matching state, then rebuilds the right list with one item
    /// per open target and applies ShowRight. onInitSelectItem reads these fields, so they must be
    /// set before Init.
    /// </summary>
    public void UpdateRight(short targetId, bool isCaptain, bool isMatch)
    {
        this.targetId = targetId;
        this.isCaptain = isCaptain;
        this.isMatching = isMatch;
        transform.Find("Bg/Right/ScrollView/Viewport").GetComponent<UIWarpContent>().ClearAll();
        transform.Find("Bg/Right/ScrollView/Viewport").GetComponent<UIWarpContent>().Init(selectIdList.Count);
        ShowRight();
    }

    /// <summary>
    /// The local targetId shadows the field; this.targetId is the stored target. The item whose id
    /// equals the stored target is ticked and copied to tempTargetId. With no stored target, the
    /// first item is ticked instead.
    /// </summary>
    void onInitSelectItem(GameObject go, int dataIndex)
    {
        Text nameText = go.transform.Find("Name").GetComponent<Text>();
        Toggle toggle = go.transform.Find("Toggle").GetComponent<Toggle>();
        ToggleGroup group = transform.Find("Bg/Right/ScrollView/Viewport").GetComponent<ToggleGroup>();
        short targetId = selectIdList[dataIndex];
        nameText.text = TeamAutoData.GetInstance.GetName(targetId);
        toggle.group = group;
        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        // Listeners are removed before the preselection below, so ticking here fires nothing. That
        // is why tempTargetId is set by hand.
        toggle.onValueChanged.RemoveAllListeners();
        if (this.targetId == targetId)
        {
            toggle.isOn = true;
            tempTargetId = targetId;
        }
        // The same in-team test as elsewhere, held in a local for the lock decision below.
        bool isMemberComeFromOtherTeam = (teamList.Count == 0 && teamMemberList.Count > 0);
        if (dataIndex == 0 && this.targetId == 0)
        {
            toggle.isOn = true;
            tempTargetId = targetId;
        }

        // Items are locked while matching or for a non-captain member. Locked items get no click
        // or change handler, so tempTargetId keeps what the preselection gave it.
        if (isMatching == true|| (isMemberComeFromOtherTeam && Global.GetInstance.Fairyland.IsCaptain == false))
        {
            toggle.interactable = false;
        }
        else
        {
            go.GetComponent<EXUI>().onClick.AddListener(() =>
            {
                toggle.isOn = !toggle.isOn;
            });
            toggle.onValueChanged.AddListener((bool isOn) =>
            {
                // Unticking the current item sets tempTargetId to 0, which OnMatchButtonClick
                // treats as no destination.
                if (isOn == true)
                {
                    tempTargetId = targetId;                   
                }
                else
                {
                    tempTargetId = 0;
                }
            });
        }
    }

    /// <summary>
    /// In in-team mode the identity toggle is disabled and the match button is enabled only for the
    /// captain. Outside it both are enabled. Matching then disables the toggle again and turns the
    /// button into a cancel.
    /// </summary>
    void ShowRight()
    {
        Toggle captainToggle = transform.Find("Bg/Right/Identity/Toggle").GetComponent<Toggle>();
        Button matchButton = transform.Find("Bg/Right/MatchBtn").GetComponent<Button>();
        bool isEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
        if (teamList.Count == 0 && teamMemberList.Count > 0)
        {
            captainToggle.interactable = false;
            if (Global.GetInstance.Fairyland.IsCaptain == false)
            {
                matchButton.interactable = false;
            }
            else
            {
                matchButton.interactable = true;
            }
        }
        else
        {
            captainToggle.interactable = true;
            matchButton.interactable = true;
        }
        // When the value changes, the handler from ButtonAddListener also copies it into
        // isTempCaptain.
        captainToggle.isOn = isCaptain;
        if (isMatching == true)
        {
            captainToggle.interactable = false;
            matchButton.GetComponentInChildren<Text>().text = isEnglish ? "Cancel Match" : "取消匹配";
        }
        else
        {
            matchButton.GetComponentInChildren<Text>().text = isEnglish ? "Start Match" : "开始匹配";
        }
    }

    /// <summary>
    /// Non-captain members cannot match, and an unselected target blocks starting but not
    /// cancelling. When starting from in-team mode, the member count must not exceed the target's
    /// GetMaxNumber; for example, 4 members against a limit of 3 is refused.
    /// </summary>
    void OnMatchButtonClick()
    {
        if (teamList.Count == 0 && teamMemberList.Count > 0 && !Global.GetInstance.Fairyland.IsCaptain)
        {
            return;
        }

        if (tempTargetId == 0 && !isMatching)
        {
            Msg("请选择目的地", "Please select a destination");
            return;
        }

        if (isMatching == true)
        {
            TeamEnc.GetCancelMatch();
        }
        else
        {
            if (teamList.Count == 0 && teamMemberList.Count > TeamAutoData.GetInstance.GetMaxNumber(tempTargetId))
            {
                Msg("队伍人数大于赛选目标最大人数限制", "Team size exceeds target limit");
                return;
            }

            // The target id is narrowed to a byte. The role code is 1 when the player asked to be
            // captain and 2 otherwise.
            TeamEnc.GetMatch((byte)tempTargetId, (byte)(isTempCaptain == false ? 2 : 1));
        }
    }

    /// <summary>
    /// isMatching is written only by UpdateRight, so here it still holds the state the button acted
    /// on. True means this success was a cancel. GetMatchSelect then asks for the new state.
    /// </summary>
    public void MatchSuccess()
    {
        if (isMatching == true)
        {
            Msg("已取消匹配", "Match canceled");
        }
        else
        {
            Msg("已开始匹配", "Match started");
        }
        TeamEnc.GetMatchSelect();
    }

    /// <summary>
    /// Drops every Screen_PartI element before AddTts, so repeated refreshes do not stack menus.
    /// </summary>
    void UpdateTTS()
    {
        DelAllElement(ScreenArea.Screen_PartI);
        AddTts();
    }

    /// <summary>
    /// Builds the spoken gesture menu for Screen_PartI in column order: the member list, the two
    /// voice toggles, applicants or teams with their extra entries, the filter targets, the
    /// identity toggle and the match button. After those come two detail layers that hold the
    /// per-row actions.
    /// </summary>
    void AddTts()
    {
        // The four ids start at 0 and are assigned as elements are created. The lambdas capture
        // the variables, not their values, so callbacks built before the detail layers exist still
        // jump to the ids assigned further down.
        int part1MenuId = 0;
        int part2MenuId = 0;
        int part1DetailMenuId = 0;
        int part2DetailMenuId = 0;
        part1MenuId = CreateMainDynamicElement("队伍成员", "Team Members", (DGCallbackParams param)=>
        {
            // Rows are found by the name ScrollItem followed by the data index.
            Transform go = transform.Find(string.Format("Bg/Left/ScrollView/Viewport/Content/ScrollItem{0}", param.Index));
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (teamMemberList.Count <= param.Index)
                {
                    return;
                }
                TeamInfo info = teamMemberList[param.Index];
                string extraChinese = string.Empty;
                string extraEnglish = string.Empty;
                if (teamList.Count == 0 && teamMemberList.Count > 0)
                {
                    if (info.isOnline > 0)
                    {
                        // The spoken map reuses the IsOnline text that onInitMemberItem built, so
                        // speech matches the screen, including the away and hosting suffixes.
                        string map = go.Find("IsOnline").GetComponent<Text>().text;
                        extraChinese = string.Format("当前所在地图{0}", map);
                        extraEnglish = string.Format("Current map: {0}", map);
                    }
                    else
                    {
                        extraChinese = "离线";
                        extraEnglish = "Offline";
                    }
                }
                string chinese = string.Format("{0}、{1}、{2}、{3}级{4}", info.isCaptain ? "队长" : "队员", info.name, EstablishData.GetInstance.GetSchoolNameByModelId(info.modeId), info.level, extraChinese);
                string english = string.Format("{0}, {1}, {2}, Lv.{3} {4}", info.isCaptain ? "Captain" : "Member", info.name, EstablishData.GetInstance.GetSchoolNameByModelId(info.modeId), info.level, extraEnglish);
                PlatformAdaptManage.GetInstance.PlayTextSound(chinese, english);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // Activating a member ticks its row, which sets memberIndex. In in-team mode it
                // also opens the detail layer that holds the five left buttons.
                go.GetComponent<Toggle>().isOn = true;
                if (teamList.Count == 0 && teamMemberList.Count > 0)
                {
                    JumpToLayer(part1DetailMenuId, -1);
                }
            }
            // This is a separate test, not an else branch. The down action moves to the center
            // list only when both members and teams are present.
            if (param.Type == ActionCallBackUpdate.Update_cb_DownAction)
            {
                if (teamMemberList.Count > 0 && teamList.Count > 0)
                {
                    JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId));
                }
            }
        }, teamMemberList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, transform.Find("Bg/Left/ScrollView/Viewport").GetComponent<UIWarpContent>());
        // Both voice entries hand over the toggles themselves, so the menu reflects and flips the
        // same settings as the screen.
        CreateMainMenuElement("加入队伍语音聊天", "Join Team Voice Chat", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, teamVoiceJoin, GesturesElementControl.GEC_NONE, "用于队伍成员交流", "For team communication");
        CreateMainMenuElement("打开语音聊天话筒", "Open Voice Mic", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, teamVoiceMic, GesturesElementControl.GEC_NONE, "用于队伍成员交流", "For team communication");
        if (teamList.Count == 0 && teamMemberList.Count > 0)
        {
            // In in-team mode the second list is the applicants. Activating one ticks its center
            // row, which sets otherIndex, then opens the Accept and Refuse layer.
            part2MenuId = CreateMainDynamicElement("申请", "Apply", (DGCallbackParams param) => 
            {
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    if (applyList.Count <= param.Index)
                    {
                        return;
                    }
                    TeamInfo info = applyList[param.Index];
                    string onlineChinese, onlineEnglish;
                    if (info.isOnline == 2)
                    {
                        onlineChinese = "在线";
                        onlineEnglish = "Online";
                    }
                    else if (info.isOnline == 1)
                    {
                        onlineChinese = "托管";
                        onlineEnglish = "Hosting";
                    }
                    else
                    {
                        onlineChinese = "离线";
                        onlineEnglish = "Offline";
                    }
                    string Chinese = string.Format("{0}、{1}、{2}级、{3}人,确定可进行接受或拒绝操作", info.name, EstablishData.GetInstance.GetSchoolNameByModelId(info.modeId), info.level, onlineChinese);
                    string English = string.Format("{0}, {1}, Lv.{2}, {3} people, confirm to accept or refuse", info.name, EstablishData.GetInstance.GetSchoolNameByModelId(info.modeId), info.level, onlineEnglish);
                    PlatformAdaptManage.GetInstance.PlayTextSound(Chinese, English);
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    transform.Find(string.Format("Bg/Center/ScrollView/Viewport/Content/ScrollItem{0}", param.Index)).GetComponent<Toggle>().isOn = true;
                    JumpToLayer(part2DetailMenuId, -1);
                }
            }, applyList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, transform.Find("Bg/Center/ScrollView/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_NONE, "申请加入队伍的玩家列表", "List of players applying to join");
            CreateMainMenuElement("申请列表中依次同意申请", "Agree all in Application List", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/Center/AgreeAllBtn").GetComponent<Button>());
            CreateMainMenuElement("清空申请列表", "Clear Application List", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/Center/ClearAllBtn").GetComponent<Button>());
            // A skip element that holds a nested entry announcing the current teamList count.
            CreateMenuElement(CreateMainMenuElement("","", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP), "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        cb.SoundString = "Current team count " + teamList.Count.ToString();
                    }
                    else
                    {
                        cb.SoundString = "当前队伍数量" + teamList.Count.ToString();
                    }
                }
            }, ScreenArea.Screen_PartI,null, transform.Find("Bg/Center/TeamNumText"));
        }
        else
        {
            // Outside in-team mode the second list is the joinable teams. Rows past teamList
            // return before any action is handled.
            part2MenuId = CreateMainDynamicElement("队伍", "Team", (DGCallbackParams param) => 
            {
                if (teamList.Count <= param.Index)
                {
                    return;
                }
                TeamInfo info = teamList[param.Index];
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    string Chinese = string.Format("队长、{0}、{1}、{2}级、目的地{4}、当前队伍成员数量{3}人,确定可进行操作", info.name, EstablishData.GetInstance.GetSchoolNameByModelId(info.modeId), info.level, info.Number, info.mapID == 0 ? "未知" : TeamAutoData.GetInstance.GetName((short)info.mapID));
                    string English = string.Format("Captain, {0}, {1}, Lv.{2}, Destination {4}, Current members {3}, confirm to operate", info.name, EstablishData.GetInstance.GetSchoolNameByModelId(info.modeId), info.level, info.Number, info.mapID == 0 ? "Unknown" : TeamAutoData.GetInstance.GetName((short)info.mapID));
                    PlatformAdaptManage.GetInstance.PlayTextSound(Chinese, English);
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    transform.Find(string.Format("Bg/Center/ScrollView/Viewport/Content/ScrollItem{0}", param.Index)).GetComponent<Toggle>().isOn = true;
                    JumpToLayer(part2DetailMenuId, -1);
                }
            }, teamList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, transform.Find("Bg/Center/ScrollView/Viewport").GetComponent<UIWarpContent>());
            CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        cb.SoundString = "Current team count " + teamList.Count.ToString();
                    }
                    else
                    {
                        cb.SoundString = "当前队伍数量" + teamList.Count.ToString();
                    }
                }
            }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Center/TeamNumText"));
        }
        // Each filter entry speaks the name, the minimum level and whether the item is selected or
        // disabled. Activation invokes the item's EXUI click, which flips the toggle only when
        // onInitSelectItem attached a handler.
        CreateMainDynamicElement("组队筛选", "Team Filter", (DGCallbackParams param) => 
        {
            Toggle toggle = transform.Find(string.Format("Bg/Right/ScrollView/Viewport/Content/ScrollItem{0}/Toggle", param.Index)).GetComponent<Toggle>();
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                short id = selectIdList[param.Index];
                string Chinese = string.Format("{0}、等级最低{1}级{2}{3}", TeamAutoData.GetInstance.GetName(id), TeamAutoData.GetInstance.GetMinLv(id), toggle.isOn ? "已选择" : "未选择", toggle.interactable ? "" : "不可点击");
                string English = string.Format("{0}, Min Lv.{1} {2}{3}", TeamAutoData.GetInstance.GetName(id), TeamAutoData.GetInstance.GetMinLv(id), toggle.isOn ? "Selected" : "Not Selected", toggle.interactable ? "" : "Disabled");
                PlatformAdaptManage.GetInstance.PlayTextSound(Chinese, English);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find(string.Format("Bg/Right/ScrollView/Viewport/Content/ScrollItem{0}", param.Index)).GetComponent<EXUI>().onClick.Invoke();
            }
        }, selectIdList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, transform.Find("Bg/Right/ScrollView/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_NONE, "筛选副本任务进行组队操作", "Filter instances for teaming up");
        // Speaks the identity toggle's state. Activation goes through the same EXUI click as the
        // screen, so the matching and in-team block applies here too.
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => 
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                Toggle toggle = transform.Find("Bg/Right/Identity/Toggle").GetComponent<Toggle>();
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    string English = (toggle.isOn ? "Selected" : "Not Selected") + (toggle.interactable ? "" : "Disabled");
                    cb.SoundString = string.Format("I want to be captain {0}", English);
                }
                else
                {
                    string Chinese = (toggle.isOn ? "已选择" : "未选择") + (toggle.interactable ? "" : "不可点击");
                    cb.SoundString = string.Format("我要当队长{0}", Chinese);
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Right/Identity").GetComponent<EXUI>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/Identity"), GesturesElementControl.GEC_NONE, "组队匹配时自己为队长", "Be the captain when matching");
        // While the match button is disabled, the entry calls JumpToLayer(0, cb.SoundIndex - 1)
        // instead of speaking or clicking, so a disabled button is neither announced nor pressed.
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => 
        {
            Button btn = transform.Find("Bg/Right/MatchBtn").GetComponent<Button>();
            if (btn.interactable == false)
            {
                JumpToLayer(0, cb.SoundIndex - 1);
                return;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = isMatching ? "Cancel Match" : "Start Match";
                }
                else
                {
                    cb.SoundString = isMatching ? "取消匹配" : "开始匹配";
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                btn.onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/MatchBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "根据你筛选的要求进行组队", "Team up based on your filters");
        // Two detail layers marked GEC_LR_SKIP. They are reached only through JumpToLayer from the
        // member and center entries.
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        part2DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        // Each left-button entry speaks the button's current label, so it follows the
        // role-specific text ShowLeft set. Down returns to the member list at its current
        // position.
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("Bg/Left/Btn1/Text").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Left/Btn1").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Left/Btn1").GetComponent<Button>());
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("Bg/Left/Btn2/Text").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Left/Btn2").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Left/Btn2").GetComponent<Button>());
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("Bg/Left/Btn3/Text").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Left/Btn3").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Left/Btn3").GetComponent<Button>());
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("Bg/Left/Btn4/Text").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Left/Btn4").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Left/Btn4").GetComponent<Button>());
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("Bg/Left/Btn5/Text").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Left/Btn5").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Left/Btn5").GetComponent<Button>());
        if (teamList.Count == 0 && teamMemberList.Count > 0)
        {
            // Accept and Refuse act on applyList[otherIndex], the row ticked when the applicant
            // entry was activated. Both then return to the applicant list.
            CreateMenuElement(part2DetailMenuId, "接受", "Accept", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    if (applyList.Count <= otherIndex)
                    {
                        return;
                    }
                    if (teamList.Count >= 4)
                    {
                        Msg("队伍人数已满", "Team is full");
                        return;
                    }
                    TeamEnc.GetAccept(applyList[otherIndex].id);
                    JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId));
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId));
                }
            });
            CreateMenuElement(part2DetailMenuId, "拒绝", "Refuse", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    if (applyList.Count <= otherIndex)
                    {
                        return;
                    }
                    TeamEnc.GetRefuse(applyList[otherIndex].id);
                    JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId));
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId));
                }
            });
        }
        else
        {
            // Apply sends the ticked team's id. View Members jumps to the member list, whose
            // contents were requested when the team row was ticked.
            CreateMenuElement(part2DetailMenuId, "申请", "Apply", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    if (teamList.Count <= otherIndex)
                    {
                        return;
                    }
                    TeamEnc.GetApply(teamList[otherIndex].teamId);
                    JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId));
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId));
                }
            });
            CreateMenuElement(part2DetailMenuId, "查看队伍成员", "View Members", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    JumpToLayer(part1MenuId, 0);
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId));
                }
            });
        }
        // Initial focus: in-team mode starts on the member list. Otherwise focus starts at
        // position 1 of layer 0, and on the team list when it has entries.
        if (teamList.Count == 0 && teamMemberList.Count > 0)
        {
            JumpToLayer(0, 0);
            JumpToLayer(part1MenuId, 0);
        }
        else
        {
            JumpToLayer(0, 1);
            if (teamList.Count > 0)
            {
                JumpToLayer(part2MenuId, 0);
            }
        }
    }

    /// <summary>
    /// A two-finger swipe right flips the mic and left flips voice joining. Setting isOn runs the
    /// toggle handlers, so the mic still passes OnTeamVoiceMic's check.
    /// </summary>
    public override void TwoFingersRight(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/switch");
        teamVoiceMic.isOn = !teamVoiceMic.isOn;
    }

    public override void TwoFingersLeft(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/switch");
        teamVoiceJoin.isOn = !teamVoiceJoin.isOn;
    }

    /// <summary>
    /// The II variants repeat the same mapping: right for the mic, left for joining.
    /// </summary>
    public override void TwoFingersRightII(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/switch");
        teamVoiceMic.isOn = !teamVoiceMic.isOn;
    }

    public override void TwoFingersLeftII(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/switch");
        teamVoiceJoin.isOn = !teamVoiceJoin.isOn;
    }

    /// <summary>
    /// Either Control key with F3 flips voice joining and with F4 flips the mic, matching the
    /// two-finger gestures.
    /// </summary>
    public override void UpdateLogic()
    {
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            if (Input.GetKeyDown(KeyCode.F3))
            {
                AudioManager.PlayAudio("Sound/System/switch");
                teamVoiceJoin.isOn = !teamVoiceJoin.isOn;
            }
            else if (Input.GetKeyDown(KeyCode.F4))
            {
                AudioManager.PlayAudio("Sound/System/switch");
                teamVoiceMic.isOn = !teamVoiceMic.isOn;
            }
        }
    }
}
