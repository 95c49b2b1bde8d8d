/*
 * Drives the gang management panel. Init wires the controls and asks for the gang info and the
 * member id list; public callbacks such as UpdateGangInfo, UpdateMemberIdList, UpdateMemberList,
 * UpdateApplyList and the various ...Success methods then fill and patch the panel's state with
 * the results. Members are requested in batches of twenty ids and collected in memberList. Only
 * after the last batch does the panel find the player's own record, show or remove job-dependent
 * controls, and sort and bind the list to a scroll view. Choosing a member stores it in
 * curSelectMember, and the action handlers read it from there. AddComponentTts builds a spoken
 * gesture menu over the same controls, and the menu ids it stores let UpdateMemberList remove
 * entries the player's job may not use.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GangJyLayer : GameBase
{
    #region EditorArea
    [SerializeField]
    private Button closeBtn;    //关闭按钮
    [SerializeField]
    private Button forbidBtn;       //禁言按钮
    [SerializeField]
    private Button cancelForbidBtn;//取消禁言按钮
    [SerializeField]
    private Button clearAllApplyBtn;//一键清空按钮
    [SerializeField]
    private Button noticeBtn;   //发布公告按钮
    [SerializeField]
    private Button mailBtn;     //群发邮件按钮
    [SerializeField]
    private Button giftCodeBtn;//查看礼包按钮
    [SerializeField]
    private Button newsBtn;   //帮派事件
    [SerializeField]
    private Button goSceneBtn;  //去帮派
    [SerializeField]
    private Toggle memberToggle;//帮派成员页签
    [SerializeField]
    private Toggle applyToggle;//入帮申请页签 
    [SerializeField]
    private Text gangNameText;    //帮派名称    
    [SerializeField]
    private Text managerNameText;   //帮派会长
    [SerializeField]
    private Text gangLevelText;   //帮派等级
    [SerializeField]
    private Text memberNumText; //帮派成员数量
    [SerializeField]
    private Text gangCoinText;//帮派资金
    [SerializeField]
    private Text gangCostText;//帮派维护费用
    [SerializeField]
    private Text gangNoticeText;  //帮派公告

    [SerializeField]
    private Button xinxiBtn;    //查看信息
    [SerializeField]
    private Button fenpeiBtn;   //分配资源
    [SerializeField]
    private Button quickFenpeiBtn;    //一键分配
    [SerializeField]
    private Button renmianBtn;
    [SerializeField]
    private Button cizhiBtn;
    [SerializeField]
    private Button lingdiBtn;
    [SerializeField]
    private Button kaichuBtn;   //请离帮派
    [SerializeField]
    private Button shanrangBtn; //禅让帮主
    [SerializeField]
    private Button tuoliBtn;//脱离帮派
    [SerializeField]
    private UIWarpContent memberListUIWarpContent;
    [SerializeField]
    private UIWarpContent applyListUIWarpContent;
    #endregion

    /// <summary>
    /// Holds the gang header data. UpdateGangInfo replaces it with a new object; UpdateNameInfo,
    /// SendMailSuccess, UpdateMemberList, DismissSuccess and ReplaceMasterSuccess edit its fields
    /// directly.
    /// </summary>
    private GangInfo gangInfo = new GangInfo();
    /// <summary>
    /// The sort buttons under the member list title bar, in hierarchy order. Button i sorts with
    /// rank index i + 1, so the first button maps to case 1 of RankMemberList and case 0 is used
    /// only by code.
    /// </summary>
    private Button[] ranBtns;
    /// <summary>
    /// The player's own member record. It stays null until UpdateMemberList has collected every
    /// batch and found the entry whose id matches the role id.
    /// </summary>
    private GangMember myInfo;  //我的个人信息
    /// <summary>
    /// Every member id from the server. UpdateMemberList walks it in slices of twenty, using
    /// sendTimes as the position of the next unrequested id.
    /// </summary>
    private List<int> memberIdList;
    /// <summary>
    /// Accumulates batch results, then holds the members in display order. RankMemberList rewrites
    /// it in place, so a row's dataIndex, the dynamic gesture element's Index and the DelItem
    /// positions all refer to the same order.
    /// </summary>
    private List<GangMember> memberList;    //帮派成员信息列表
    private List<GangApply> applyList;  //入帮申请列表
    /// <summary>
    /// Counts the ids from memberIdList already sent in member requests. It is the start index of
    /// the next batch and equals memberIdList.Count once every batch has been asked for.
    /// </summary>
    private int sendTimes;  //群发次数

    //禁言时间
    private float forbidTime = 0;

    /// <summary>
    /// Ids of gesture menu entries created in AddComponentTts. UpdateMemberList passes them to
    /// DelElement to drop entries the player's job may not use.
    /// </summary>
    private int forbidMenuId;
    private int cancelForbidMenuId;
    private int noticeMenuId;
    private int mailMenuId;
    private int codeMenuId;
    private int applyListMenuId;
    private int applyMenuId;

    /// <summary>
    /// Chooses the direction of the next sort. It is true for the first click on a new column and
    /// flips after every sort, so repeated clicks on one column alternate.
    /// </summary>
    private bool isFirst = true;
    /// <summary>
    /// The rank index last applied by RankMemberList. A different index resets isFirst so the new
    /// column starts with its first direction.
    /// </summary>
    private byte curMemberListRank = 0;

    /// <summary>
    /// Id of the hidden container element that holds the application list and the clear button.
    /// UpdateApplyList jumps focus to it after each refresh.
    /// </summary>
    private int applypartid;    //入帮申请部位
    /// <summary>
    /// The member whose action list is open. Every handler behind that list reads it, including the
    /// confirmation callbacks and OnGetResourceNum.
    /// </summary>
    private GangMember curSelectMember;
    /// <summary>
    /// Set by OnFenpei or OnQuickFenpei before the resource request. OnGetResourceNum uses it to
    /// choose single or automatic distribution.
    /// </summary>
    private bool isQuickFenpei;
    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Gang", false);
    }

    /// <summary>
    /// Registration happens before the two requests at the end, and both lists are created before
    /// them, so the callbacks that answer those requests find the collections ready to fill.
    /// </summary>
    public override void Init()
    {
        closeBtn.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });

        forbidBtn.onClick.AddListener(OnForbid);
        cancelForbidBtn.onClick.AddListener(OnCancelForbid);
        clearAllApplyBtn.onClick.AddListener(OnClearAllApply);
        noticeBtn.onClick.AddListener(OnNotice);
        mailBtn.onClick.AddListener(OnMail);
        // The gift code list is requested only from inside the password confirmation callback;
        // closing the prompt without confirming sends nothing.
        giftCodeBtn.onClick.AddListener(()=> {
            Global.GetInstance.Fairyland.UseItemPasswordSure(null, (inputPassword) =>
            {
                GangEnc.GetGiftCodeList(1);
            });
        });
        newsBtn.onClick.AddListener(OnGetNews);
        goSceneBtn.onClick.AddListener(OnGoScene);
        // The tip button toggles the tip panel beside the maintenance cost. ShowGangInfo shows
        // this button and writes the tip text only when gangInfo.disbandNum is above zero.
        gangCostText.transform.parent.parent.Find("TipBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Transform trans = gangCostText.transform.parent.parent.Find("TipBg");
            trans.gameObject.SetActive(!trans.gameObject.activeInHierarchy);
        });
        ranBtns = transform.Find("Bg/MemberLayer/MemberList/TitleBg").GetComponentsInChildren<Button>();
        for (int i = 0; i < ranBtns.Length; i++)
        {
            // C# shares a for-loop variable across iterations, so each lambda captures its own
            // copy. Capturing i directly would make every button use the final count. Example:
            // three buttons sort with ranks 1, 2 and 3.
            byte index = (byte)(i + 1);
            ranBtns[i].onClick.AddListener(() =>
            {
                RankMemberList(index);
            });
        }

        xinxiBtn.onClick.AddListener(OnXinxi);
        fenpeiBtn.onClick.AddListener(OnFenpei);
        quickFenpeiBtn.onClick.AddListener(OnQuickFenpei);
        renmianBtn.onClick.AddListener(OnRenmian);
        cizhiBtn.onClick.AddListener(OnCizhi);
        lingdiBtn.onClick.AddListener(OnLingdi);
        kaichuBtn.onClick.AddListener(OnKaichu);
        shanrangBtn.onClick.AddListener(OnShanrang);
        tuoliBtn.onClick.AddListener(OnTuoli);
        applyToggle.GetComponent<EXUI>().onClick.AddListener(OnApplyToggleClick);
        NormalTts handLayer = transform.Find("Bg/HandleList").GetComponent<NormalTts>();
        // Closing the action list hides every action button and deletes all gesture elements of
        // Screen_PartI on that layer. OnSelectMember can then rebuild both from scratch for the
        // next member without leftovers.
        handLayer.CloseCb = () =>
        {
            xinxiBtn.gameObject.SetActive(false);
            fenpeiBtn.gameObject.SetActive(false);
            quickFenpeiBtn.gameObject.SetActive(false);
            renmianBtn.gameObject.SetActive(false);
            kaichuBtn.gameObject.SetActive(false);
            cizhiBtn.gameObject.SetActive(false);
            lingdiBtn.gameObject.SetActive(false);
            shanrangBtn.gameObject.SetActive(false);
            tuoliBtn.gameObject.SetActive(false);
            handLayer.DelAllElement(ScreenArea.Screen_PartI);
        };
        // The scroll views call these initialisers with a row object and a data index. The index
        // reads memberList and applyList directly, so those lists must match the counts passed to
        // Init.
        memberListUIWarpContent.onInitializeItem = OnInitMemberItem;
        memberList = new List<GangMember>();

        applyListUIWarpContent.onInitializeItem = OnInitApplyItem;
        applyList = new List<GangApply>();

        // The label is chosen once, when the panel opens: "return" when no gang scene layer exists
        // and "leave" when one does. OnGoScene decides its action from the map id instead.
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            goSceneBtn.transform.Find("Text").GetComponent<Text>().text = Global.GetInstance.Fairyland.bangpaiLayer == null ? "Return Gang" : "Leave Gang";
        else
            goSceneBtn.transform.Find("Text").GetComponent<Text>().text = Global.GetInstance.Fairyland.bangpaiLayer == null ? "回到帮派" : "离开帮派";

        transform.Find("Bg/HandleList/CloseBtn").GetComponent<Button>().onClick.AddListener(OnCloseHandleList);

        transform.Find("Bg/MemberLayer/GangInfoBg/ChangeName").GetComponent<Button>().onClick.AddListener(OnChangeName);

        // Both requests are asynchronous in effect: UpdateGangInfo and UpdateMemberIdList receive
        // the results and start the rest of the loading chain.
        GangEnc.GetGangInfo();
        GangEnc.GetMemberIDList();
    }

    //禁言
    private void OnForbid()
    {
        // Example: a ban confirmed at Time.time 10.0 makes any ban or lift click before 13.0 show
        // message 150 and return.
        if (Time.time - forbidTime < 3)
        {
            Msg(150);
            return;
        }

        Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? "After the ban, only gang flower or above members can speak on the gang channel. Are you sure you want to continue?" : "禁言后只有帮花或以上成员可在帮派频道发言，确定要继续吗？", (password) =>
        {
            // The timestamp is set only after the password is confirmed, so a dismissed prompt
            // does not start the three second lock.
            GangEnc.ForbidFactionChat(true, 0);
            forbidTime = Time.time;
        });
    }

    //取消禁言
    private void OnCancelForbid()
    {
        if (Time.time - forbidTime < 3)
        {
            Msg(150);
            return;
        }

        Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? "After the ban is lifted, all members can speak on the gang channel. Are you sure you want to continue?" : "取消禁言后所有成员都可以在帮派频道发言，确定要继续吗？", (password) =>
        {
            GangEnc.ForbidFactionChat(false, 0);
            forbidTime = Time.time;
        });
    }

    /// <summary>
    /// 一键清空入帮申请列表
    /// </summary>
    private void OnClearAllApply()
    {
        // The list is cleared through the server request; the local list stays unchanged until
        // ClearAllApplySuccess runs.
        Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? "Clear application list?" : "是否清空申请列表？", (pass) => {
            GangEnc.GetClearAllApply();
        });
    }

    /// <summary>
    /// 一键清空入帮申请列表成功回调
    /// </summary>
    public void ClearAllApplySuccess()
    {
        // Reuses the normal refresh path with an empty list, which clears the scroll view and
        // moves spoken focus back to the application container.
        UpdateApplyList(new List<GangApply>());
    }

    private void OnChangeName()
    {
        // Job 1 is the master, the job that Renmian's options never offer and that
        // ReplaceMasterSuccess gives the new master. Every other job only gets the message.
        if (myInfo.job != 1)
        {
            Msg("只有帮主才可以修改帮派名称", "Only the Gang Master can change the gang name");
            return;
        }

        // The input dialog limits the name to five characters. The trimmed text then goes through
        // a second password confirmation before GangRename is sent.
        CreateInputSure((InputSureLayer obj) =>
        {
            obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "Changing name costs 6 Rename Cards. Enter new name (max 5 chars):" : "本次改名需要花费6个改名卡，请输入新的名称，新名称最多5个汉字：";
            obj.Input.contentType = InputField.ContentType.Standard;
            obj.Input.characterLimit = 5;
            obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Gang Name" : "帮派名称";
            obj.OnSure = () =>
            {
                // Whitespace is trimmed before the name is shown in the confirmation and sent. An
                // all-space entry therefore becomes an empty name.
                string newName = obj.Input.text.Trim();

                string msg = PlatformAdaptManage.GetInstance.UseEnglish ? $"Changing name costs 6 Rename Cards, confirm to change to <color=yellow>{newName}</color>?" : $"本次改名需要花费6个改名卡，确定改名为<color=yellow>{newName}</color>吗？";
                Global.GetInstance.Fairyland.UseItemPasswordSure(msg, (inputPassword) =>
                {
                    GangEnc.GangRename(newName);
                });
            };
        },false,true);
    }
	/// <summary>
	/// 改名成功回调
	/// </summary>
    public void UpdateNameInfo(string gangName)
    {
        // The new name is written to both the cached info and the label, so the spoken gang name
        // element reads it without another server request.
        gangInfo.name = gangName;
        gangNameText.text = gangName;
        Msg("修改帮派名称成功", "Gang name changed successfully");
    }

    #region 帮派公告
    private void OnNotice()
    {
        // The password confirmation comes before the input dialog, so a player who cancels it
        // never sees the editor.
        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (about) =>
        {
            CreateInputSure((InputSureLayer obj) =>
            {
                obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "Enter notice content (limit 150 chars)" : "请输入公告内容(限制150字)";
                obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Notice Content" : "公告内容";
                obj.input.characterLimit = 150;
                obj.OnSure = () =>
                {
                    // The trimmed text is sent as it is, without the CheckStringWithServerString
                    // test that OnMail applies.
                    GangEnc.GetGangNotice(obj.Input.text.Trim());
                };
            },true,false);
        });   
    }

    /// <summary>
    /// 发布帮派公告成功回调
    /// </summary>
    public void ChangeNoticeSuccess()
    {
        // The published text is not applied locally. The gang info is fetched again, and
        // UpdateGangInfo, ShowGangInfo and UpdateNotice show and size the notice from the server
        // copy.
        GangEnc.GetGangInfo();
        Msg("公告发布成功", "Notice published successfully");
    }

    /// <summary>
    /// 刷新公告内容并按行数调整高度
    /// </summary>
    private void UpdateNotice()
    {
        gangNoticeText.text = gangInfo.notice;
        // Estimates the text height as ten characters per 27-unit row, with a partial row rounded
        // up. Example: a 25-character line gives 2 × 27 + 27 = 81, and an empty line adds nothing.
        float height = 0;
        string[] lines = gangInfo.notice.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            // Integer division drops the remainder here; the following check adds the extra row
            // for it.
            height += lines[i].Length / 10 * 27;
            if (lines[i].Length % 10 > 0)
            {
                height += 27;
            }
        }

        // 167 is the minimum height, so short notices keep the full panel size. Example: 81
        // becomes 167, while a 70-character line gives 189 and stays.
        if (height < 167)
        {
            height = 167;
        }

        RectTransform rect = gangNoticeText.GetComponent<RectTransform>();
        // Only the height changes; the current rect width is written back unchanged.
        rect.sizeDelta = new Vector2(rect.rect.width, height);
    }
    #endregion

    #region 群发邮件
    /// <summary>
    /// 群发邮件
    /// </summary>
    private void OnMail()
    {
        // sendMailNum is the remaining weekly count. It is refreshed by SendMailSuccess and
        // checked before any prompt opens.
        if (gangInfo.sendMailNum < 1)
        {
            Msg("本周群发邮件次数已用完", "Weekly mass mail limit reached");
            return;
        }

        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (about) =>
        {
            CreateInputSure((InputSureLayer obj) =>
            {
                obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? $"Mail content limit 150 chars, can send {gangInfo.sendMailNum} more times this week" : $"邮件内容限制150字,本周还可发送{gangInfo.sendMailNum}次";
                obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Mail Content" : "邮件内容";
                obj.input.characterLimit = 150;
                obj.OnSure = () =>
                {
                    string mailContent = obj.Input.text.Trim();
                    // Content that fails the check keeps the dialog flow from sending; the player
                    // gets a message and must start the edit again.
                    if (!GlobalMethod.CheckStringWithServerString(mailContent))
                    {
                        Msg("邮件内容格式非法，请重新编辑", "Mail content contains non-compliant words, please edit again");
                        return;
                    }
                    GangEnc.GetSendMail(mailContent);
                };
            }, true,false);
        });

    }

    /// <summary>
    /// 群发帮派邮件成功回调
    /// </summary>
    public void SendMailSuccess(ushort SendMailAvailableCount)
    {
        // The server reports the remaining count, so the next OnMail check and prompt show the
        // updated number.
        gangInfo.sendMailNum = SendMailAvailableCount;
        Msg("发送成功，所有帮派成员将会收到该邮件。", "Sent successfully. All gang members will receive this mail.");
    }
    #endregion

    #region 帮派事件

    private void OnGetNews()
    {
        GangEnc.GetNews(1);
    }

    #endregion

    #region 前往帮派
    private void OnGoScene()
    {
        // At map 101 the button leaves for world map 6. Any other map may enter the faction land
        // only if its id is 10 or less or exactly 255. Example: map 5 enters at (75, 75), and map
        // 20 is refused.
        if (Global.GetInstance.Fairyland.CurMapId != 101)
        {
            if(Global.GetInstance.Fairyland.CurMapId >10 && Global.GetInstance.Fairyland.CurMapId != 255){
            	Msg("当前场景不能进入帮派地图", "Cannot enter Gang Map from here");
            	return;
            }
            // The panel is destroyed before the map request is sent, so it does not stay open over
            // the new scene.
            Destroy(gameObject);
            MapEnc.EnterFactionLand(75, 75);
            MyWorldLayer.GetInstance.DeleteFenXianTts();
        }
        else
        {
            Destroy(gameObject);
            MapEnc.EnterWorldMap(6, 300, 300);
        }
    }
    #endregion

    /// <summary>
	/// 更新帮派信息
	/// </summary>
	/// <param name="gangInfo"></param>
    public void UpdateGangInfo(GangInfo gangInfo)
    {
        // Replaces the whole cached object, so masterName, set only in UpdateMemberList and
        // ReplaceMasterSuccess, is kept only if the new object carries it.
        this.gangInfo = gangInfo;
        ShowGangInfo();
    }

    #region 帮派信息
    private void ShowGangInfo()
    {
        gangNameText.text = gangInfo.name;
        gangLevelText.text = gangInfo.level.ToString();
        gangCoinText.text = gangInfo.money.ToString();
        // The cost is derived locally from the level and stored in maintenanceCost for the spoken
        // cost element. Example: level 3 gives 3 × 5250 + 3500 = 19250.
        gangInfo.maintenanceCost = gangInfo.level * 5250 + 3500;
        gangCostText.text = gangInfo.maintenanceCost.ToString();

        UpdateNotice();
        // The tip button and its text are only ever switched on here. A later update with
        // disbandNum of 0 leaves the earlier state in place.
        if (gangInfo.disbandNum > 0)
        {
            gangCostText.transform.parent.parent.Find("TipBtn").gameObject.SetActive(true);
            if (PlatformAdaptManage.GetInstance.UseEnglish)
                gangCostText.transform.parent.parent.Find("TipBg/Text").GetComponent<Text>().text = $"Maintenance cost not enough, deducted {gangInfo.disbandNum} times.";
            else
                gangCostText.transform.parent.parent.Find("TipBg/Text").GetComponent<Text>().text = $"维护费用不足扣除{gangInfo.disbandNum}次。";
        }
    }
    #endregion

    #region 帮派成员
    /// <summary>
    /// Starts a fresh load: it resets the batch counter and the collected members, then requests
    /// the first batch.
    /// </summary>
    public void UpdateMemberIdList(List<int> memberIdList)
    {
        this.memberIdList = memberIdList;
        List<int> users = new List<int>();
        sendTimes = 0;
        memberList.Clear();

        // Collects ids until twenty are taken (index 19) or the list ends, sends one request and
        // stops. An empty id list sends nothing, so UpdateMemberList is never triggered from here.
        for (int i = 0; i < memberIdList.Count; i++)
        {
            users.Add(memberIdList[i]);
            sendTimes++;
            if (i == 19 || i ==memberIdList.Count-1)
            {
                GangEnc.GetMemberList(users);
                break;
            }
        }
    }

    /// <summary>
    /// 更新帮派成员列表
    /// </summary>
    /// <param name="gangInfo"></param>
    public void UpdateMemberList(List<GangMember> memberList)
    {
        // Each reply is appended, so memberList grows batch by batch until every id has been
        // requested and answered.
        this.memberList.AddRange(memberList);

        List<int> users = new List<int>();
        // Sends the next slice, starting at sendTimes and ending at the next multiple of twenty or
        // the last id, and then returns. Example: 45 ids are requested as 0–19, 20–39 and 40–44,
        // and the fourth call finds nothing left and falls through to the final pass.
        for (int i = sendTimes; i < memberIdList.Count; i++)
        {
            users.Add(memberIdList[i]);
            sendTimes++;
            if ((i + 1) % 20 == 0 ||i==memberIdList.Count-1)
            {
                GangEnc.GetMemberList(users);
                return;
            }
        }

        

        // Runs once per load, after the last batch. It finds the player's record and the master in
        // a single scan over all members.
        foreach (var item in this.memberList)
        {
            if (item.id == Global.GetInstance.Fairyland.RoleId)
            {
                myInfo = item;
                // Publishes the player's contribution and job to the shared Fairyland state for
                // use outside this panel.
                Global.GetInstance.Fairyland.BangGong = item.nowContribution;
                Global.GetInstance.Fairyland.MyJob = item.job;
                // Jobs 1 to 3 and job 6 may ban and lift gang chat. For the others the gesture
                // entries are deleted; the buttons' own visibility is left as it is.
                if (item.job <= 3 || item.job==6)
                {
                    forbidBtn.gameObject.SetActive(true);
                    cancelForbidBtn.gameObject.SetActive(true);
                }
                else
                {
                    DelElement(forbidMenuId);
                    DelElement(cancelForbidMenuId);
                }

                // Jobs 1 and 2 see notice, mail and both tabs. The gift code button is for job 1
                // only, so for job 2 its gesture entry is removed.
                if (item.job == 1 || item.job == 2)
                {
                    noticeBtn.gameObject.SetActive(true);
                    mailBtn.gameObject.SetActive(true);
                    memberToggle.gameObject.SetActive(true);
                    applyToggle.gameObject.SetActive(true);
                    if (item.job == 1)
                        giftCodeBtn.gameObject.SetActive(true);
                    else
                    {
                        giftCodeBtn.gameObject.SetActive(false);
                        DelElement(codeMenuId);
                    }
                }
                else if (item.job == 3 || item.job==4)
                {
                    noticeBtn.gameObject.SetActive(false);
                    mailBtn.gameObject.SetActive(false);
                    giftCodeBtn.gameObject.SetActive(false);
                    memberToggle.gameObject.SetActive(true);
                    applyToggle.gameObject.SetActive(true);
                    DelElement(codeMenuId);
                    DelElement(noticeMenuId);
                    DelElement(mailMenuId);
                }
                else
                {
                    noticeBtn.gameObject.SetActive(false);
                    mailBtn.gameObject.SetActive(false);
                    giftCodeBtn.gameObject.SetActive(false);
                    memberToggle.gameObject.SetActive(false);
                    applyToggle.gameObject.SetActive(false);
                    DelElement(codeMenuId);
                    DelElement(noticeMenuId);
                    DelElement(mailMenuId);
                    DelElement(applyListMenuId);
                    DelElement(applyMenuId);
                }
            }

            // The master's name comes from the member whose job is 1. If no member has job 1, the
            // label keeps its previous text.
            if (item.job == 1)
            {
                gangInfo.masterName = item.name;
                managerNameText.text = item.name;
            }

           
        }


        // Shows total, online, hosted and capacity separated by slashes. Example: 18 members with
        // 5 online, 2 hosted and capacity 30 gives "18/5/2/30".
        gangInfo.nowMemberNum = this.memberList.Count;
        int onlineCount;
        int tuoguanCount;
        GetMemberCount(out onlineCount, out tuoguanCount);
        memberNumText.text = $"{gangInfo.nowMemberNum}/{onlineCount}/{tuoguanCount}/{GuildBuildingData.GetInstance.GetCapacity(gangInfo.level)}";
        // Applies the default order and binds the scroll view. It also sets curMemberListRank to
        // 0, so the first header click resets the column direction.
        RankMemberList(0);
    }

 
    private void OnInitMemberItem(GameObject go, int dataIndex)
    {
        // dataIndex indexes memberList in its current sorted order, which RankMemberList keeps in
        // step with the scroll view.
        GangMember member = memberList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = member.name;
        go.transform.Find("Job").GetComponent<Text>().text = JobToString(member.job);
        go.transform.Find("Level").GetComponent<Text>().text = member.level.ToString();
        go.transform.Find("Cup").GetComponent<Text>().text = member.arenaCup.ToString();
        go.transform.Find("Contribution_Residue").GetComponent<Text>().text = member.nowContribution.ToString()+"/"+ member.maxContribution.ToString();
        go.transform.Find("Contribution_Week").GetComponent<Text>().text = member.weekContribution.ToString();
        // isOnline of 0 means online, 1 to 59 means hosted for that many minutes, and larger
        // values are passed to FriendJyLayer.GetTimeDes as time since last seen. Example: 15 shows
        // "Auto 15m".
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            go.transform.Find("State").GetComponent<Text>().text = member.isOnline == 0 ? "Online" : (member.isOnline < 60 ? "Auto " + member.isOnline + "m" : (FriendJyLayer.GetTimeDes(member.isOnline) + " ago"));
        else
            go.transform.Find("State").GetComponent<Text>().text = member.isOnline == 0 ? "在线" : (member.isOnline < 60 ? "托管" + member.isOnline + "分钟" : (FriendJyLayer.GetTimeDes(member.isOnline) + "前"));
        go.transform.Find("EnterTime").GetComponent<Text>().text = member.EnterTime.ToString("yyyy/MM/dd");

        // Row objects can be initialised again with other data, so old listeners are cleared to
        // keep one click from selecting several members.
        go.GetComponent<Button>().onClick.RemoveAllListeners();
        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnSelectMember(member);
        });
    }
    /// <summary>
    /// Job names come from the language table at 1370 plus the job code, so codes 1 to 6 map to
    /// consecutive entries.
    /// </summary>
    private string JobToString(byte job)
    {
        return LanguageData.GetInstance.GetDes(1370 + job);
    }
    /// <summary>
    /// Re-sorts memberList by the given key, rebuilds the scroll view and announces the chosen
    /// order through text-to-speech, except for case 0, which is silent.
    /// </summary>
    private void RankMemberList(byte index)
    {
        if (index != curMemberListRank)
        {
            isFirst = true;
        }

        List<GangMember> list = null;
        switch (index)
        {
            case 0:
                // The default order puts the player first (true sorts before false in descending
                // order), then online, hosted and offline, then job order and level from high to
                // low. Example: isOnline 0 gives bucket 0, 30 or 60 give bucket 1, and 61 gives
                // bucket 2.
                list = memberList.OrderByDescending(a => a.id == Global.GetInstance.Fairyland.RoleId).ThenBy(a =>
                {
                    uint time = a.isOnline;
                    if (time > 60)
                    {
                        time = 2;
                    }
                    else if (time > 0)
                    {
                        time = 1;
                    }
                    return time;
                }).ThenBy(a => a.jobOrder).ThenByDescending(a => a.level).ToList();
                break;

            case 1:
                // On the first click of a column isFirst is true, and the ending toggle makes the
                // next click on the same column use the other branch.
                if (isFirst)
                {
                    list = memberList.OrderBy(a => a.name).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按成员名称升序排列", "Sorted by member name ascending");
                }
                else
                {
                    list = memberList.OrderByDescending(a => a.name).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按成员名称降序排列", "Sorted by member name descending");
                }
                break;

            case 2:
                if (isFirst)
                {
                    list = memberList.OrderBy(a => a.jobOrder).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按职位降序排列", "Sorted by position descending");
                }
                else
                {
                    list = memberList.OrderByDescending(a => a.jobOrder).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按职位升序排列", "Sorted by position ascending");
                }
                break;

            case 3:
                if (isFirst)
                {
                    list = memberList.OrderByDescending(a => a.level).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按等级降序排列", "Sorted by level descending");
                }
                else
                {
                    list = memberList.OrderBy(a => a.level).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按等级升序排列", "Sorted by level ascending");
                }
                break;
            case 4:
                if (isFirst)
                {
                    list = memberList.OrderByDescending(a => a.arenaCup).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按冰火战歌总贡献降序排列", "Sorted by Ice & Fire contribution descending");
                }
                else
                {
                    list = memberList.OrderBy(a => a.arenaCup).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按冰火战歌总贡献升序排列", "Sorted by Ice & Fire contribution ascending");
                }
                break;
            case 5:
                if (isFirst)
                {
                    list = memberList.OrderByDescending(a => a.maxContribution).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按总帮贡降序排列", "Sorted by total contribution descending");
                }
                else
                {
                    list = memberList.OrderBy(a => a.maxContribution).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按总帮贡升序排列", "Sorted by total contribution ascending");
                }
                break;
            case 6:
                if (isFirst)
                {
                    list = memberList.OrderByDescending(a => a.weekContribution).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按周帮贡降序排列", "Sorted by weekly contribution descending");
                }
                else
                {
                    list = memberList.OrderBy(a => a.weekContribution).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按周帮贡升序排列", "Sorted by weekly contribution ascending");
                }
                break;

            case 7:
                if (isFirst)
                {
                    // The first branch orders by raw isOnline, so online members (0) come first,
                    // then hosted minutes, then offline time, with job and descending level
                    // breaking ties.
                    list = memberList.OrderBy(a => a.isOnline).ThenBy(a => a.job).ThenByDescending(a => a.level).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按在线优先排列", "Sorted by online status");
                }
                else
                {
                    list = memberList.OrderByDescending(a => a.isOnline).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按离线优先排列", "Sorted by offline status");
                }
                break;

            case 8:
                if (isFirst)
                {
                    list = memberList.OrderBy(a => a.EnterTime).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按入帮时间升序排列", "Sorted by join time ascending");
                }
                else
                {
                    list = memberList.OrderByDescending(a => a.EnterTime).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按入帮时间降序排列", "Sorted by join time descending");
                }
                break;

            case 9:
                if (isFirst)
                {
                    list = memberList.OrderByDescending(a => a.nowContribution).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按当前帮贡降序排列", "Sorted by current contribution descending");
                }
                else
                {
                    list = memberList.OrderBy(a => a.nowContribution).ToList();
                    PlatformAdaptManage.GetInstance.PlayTextSound("已按当前帮贡升序排列", "Sorted by current contribution ascending");
                }
                break;
        }

        // Writes the sorted copy back into the same list object, which the dynamic gesture element
        // and the row initialiser both read.
        memberList.Clear();
        memberList.AddRange(list);
        memberListUIWarpContent.ClearAll();
        // A full rebuild at position 0 is needed because every row's data may have moved.
        memberListUIWarpContent.Init(memberList.Count, 0);
        curMemberListRank = index;
        // Flipped after the sort, so a second call with the same index takes the other branch.
        // Example: name ascending, then name descending.
        isFirst = !isFirst;
    }
    #endregion

    #region 入帮申请
    /// <summary>
	/// 更新帮派入帮申请状态
	/// </summary>
	/// <param name="gangInfo"></param>
    public void UpdateApplyList(List<GangApply> gangApply)
    {
        // The list is replaced, not merged, so an empty input clears it. Focus then jumps to the
        // application container so the spoken menu reads the new list.
        applyList.Clear();
        applyList.AddRange(gangApply);
        applyListUIWarpContent.ClearAll();
        applyListUIWarpContent.Init(applyList.Count, 0);
        JumpToLayer(applypartid, -1, ScreenArea.Screen_PartI, true);
    }

    /// <summary>
    /// 显示入帮申请列表
    /// </summary>
    /// <param name="gangApply"></param>
    private void OnInitApplyItem(GameObject go, int dataIndex)
    {
        GangApply apply = applyList[dataIndex];

        go.transform.Find("ID").GetComponent<Text>().text = apply.id.ToString();
        go.transform.Find("Name").GetComponent<Text>().text = apply.name;
        go.transform.Find("Level").GetComponent<Text>().text = apply.level.ToString();
        go.transform.Find("School").GetComponent<Text>().text = EstablishData.GetInstance.GetSchoolNameBySchoolId(apply.sectType);
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            go.transform.Find("Gender").GetComponent<Text>().text = apply.isMan == true ? "Male" : "Female";
        else
            go.transform.Find("Gender").GetComponent<Text>().text = apply.isMan == true ? "男" : "女";
        go.transform.Find("Cup").GetComponent<Text>().text = apply.arenaCup.ToString();
        go.transform.Find("Time").GetComponent<Text>().text = apply.applyTime.ToString("MM/dd HH:mm");

        Button acceptBtn = go.transform.Find("Accept").GetComponent<Button>();
        Button refuseBtn = go.transform.Find("Refuse").GetComponent<Button>();
        // Job 5 can see applications but cannot accept or refuse them. Its buttons are only made
        // non-interactable, and the listeners are left as they are.
        if (myInfo.job == 5)
        {
            acceptBtn.interactable = false;
            refuseBtn.interactable = false;
        }
        else
        {
            acceptBtn.interactable = true;
            refuseBtn.interactable = true;
            // Listeners are replaced on every initialisation because the row object may have been
            // shown for another applicant before.
            acceptBtn.onClick.RemoveAllListeners();
            refuseBtn.onClick.RemoveAllListeners();
            acceptBtn.onClick.AddListener(delegate ()
            {
                Global.GetInstance.Fairyland.UseItemPasswordSure(null, (about) =>
                {
                    // Accept sends 1 and refuse sends 0 for the same applicant id, each only after
                    // the password confirmation. AcceptSuccess receives the same flag back.
                    GangEnc.GetIsAccept(apply.id, 1);
                });
            });

            refuseBtn.onClick.AddListener(delegate ()
            {
                Global.GetInstance.Fairyland.UseItemPasswordSure(null, (about) =>
                {
                    GangEnc.GetIsAccept(apply.id, 0);
                });
            });
        }

        go.GetComponent<Button>().onClick.RemoveAllListeners();
        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Tapping the row itself requests the applicant's role info, separate from the accept
            // and refuse buttons.
            ChatEnc.ReqRoleInfo(apply.id);
        });
    }

    /// <summary>
    /// Handles only the first application with the given id. Accepting requests that player's
    /// member record; either outcome removes the entry from applyList and the same position in the
    /// scroll view, keeping the two aligned.
    /// </summary>
    public void AcceptSuccess(int userId, byte agree)
    {
        for (int i = 0; i < applyList.Count; i++)
        {
            if (applyList[i].id == userId)
            {
                if (agree == 1)
                {
                    // The new member is not added locally here; GetMember asks the server for the
                    // record.
                    GangEnc.GetMember(applyList[i].id);

                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                        Msg($"Recruitment successful, {applyList[i].name} is now a member.");
                    else
                        Msg($"招收成功，{applyList[i].name}成为本帮新成员。");
                }
                else
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                        Msg($"Rejected {applyList[i].name}'s application");
                    else
                        Msg($"已拒绝{applyList[i].name}的入帮申请");
                }
                applyList.RemoveAt(i);
                applyListUIWarpContent.DelItem(i);
                return;
            }
        }
    }

    private GangMember FindMemberByID(int id)
    {
        // List.Find returns null when no member has the id, and callers use the result without
        // checking for that.
        return memberList.Find(item => item.id == id);
    }
    #endregion

    #region 成员处理
    /// <summary>
    /// Builds the action list for the chosen member from both jobs, stores the member and shows the
    /// list. CloseCb on the handle layer clears the buttons and gesture elements again when it
    /// closes.
    /// </summary>
    private void OnSelectMember(GangMember member)
    {
        NormalTts handLayer = transform.Find("Bg/HandleList").GetComponent<NormalTts>();
        // The master may view others, distribute resources, quick distribute and assign territory
        // captains, including for themself. For others the master also gets appointment, plus
        // transfer when the target is job 2 or kick for any other job.
        if (myInfo.job == 1)
        {
            if(member.id != myInfo.id)
            {
                xinxiBtn.gameObject.SetActive(true);
                handLayer.CreateMainMenuElement("查看信息", "View Info", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, xinxiBtn);
            }

            fenpeiBtn.gameObject.SetActive(true);
            handLayer.CreateMainMenuElement("分配资源", "Distribute Res", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, fenpeiBtn);
            quickFenpeiBtn.gameObject.SetActive(true);
            handLayer.CreateMainMenuElement("一键分配", "Quick Distribute", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, quickFenpeiBtn);
            lingdiBtn.gameObject.SetActive(true);
            handLayer.CreateMainMenuElement("领地争夺战派遣", "Territory War Dispatch", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, lingdiBtn);

            if (member.id != myInfo.id)
            {
                renmianBtn.gameObject.SetActive(true);
                handLayer.CreateMainMenuElement("职务任免", "Appoint/Fire", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, renmianBtn);
                if (member.job == 2)
                {
                    shanrangBtn.gameObject.SetActive(true);
                    handLayer.CreateMainMenuElement("禅让帮主", "Transfer Master", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, shanrangBtn);
                }
                else
                {
                    kaichuBtn.gameObject.SetActive(true);
                    handLayer.CreateMainMenuElement("请离帮派", "Kick Out", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, kaichuBtn);
                }
            }

        }
        else if (myInfo.job == 2)
        {
            // Job 2 may view others or resign themself, and may kick only members whose job code
            // is above 2.
            if (member.id != myInfo.id)
            {
                xinxiBtn.gameObject.SetActive(true);
                handLayer.CreateMainMenuElement("查看信息", "View Info", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, xinxiBtn);
            }
            else
            {
                cizhiBtn.gameObject.SetActive(true);
                handLayer.CreateMainMenuElement("辞去职务", "Resign", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, cizhiBtn);
            }

            // Job codes are compared numerically, so a higher code counts as lower rank here.
            // Example: a job 2 player can kick job 3, 4, 5 or 6, but not job 1 or 2.
            if (member.job > 2)
            {
                kaichuBtn.gameObject.SetActive(true);
                handLayer.CreateMainMenuElement("请离帮派", "Kick Out", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, kaichuBtn);
            }

        }
        else if (myInfo.job == 3)
        {
            if (member.id != myInfo.id)
            {
                xinxiBtn.gameObject.SetActive(true);
                handLayer.CreateMainMenuElement("查看信息", "View Info", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, xinxiBtn);
            }
            else
            {
                cizhiBtn.gameObject.SetActive(true);
                handLayer.CreateMainMenuElement("辞去职务", "Resign", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, cizhiBtn);
            }

            // Job 3 may kick only codes above 3, which are 4, 5 and 6.
            if (member.job > 3)
            {
                kaichuBtn.gameObject.SetActive(true);
                handLayer.CreateMainMenuElement("请离帮派", "Kick Out", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, kaichuBtn);
            }

        }
        else if (myInfo.job == 4 || myInfo.job == 6)
        {
            if (member.id != myInfo.id)
            {
                xinxiBtn.gameObject.SetActive(true);
                handLayer.CreateMainMenuElement("查看信息", "View Info", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, xinxiBtn);
            }
            else
            {
                cizhiBtn.gameObject.SetActive(true);
                handLayer.CreateMainMenuElement("辞去职务", "Resign", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, cizhiBtn);
            }
        }
        else
        {
            if (member.id != myInfo.id)
            {
                xinxiBtn.gameObject.SetActive(true);
                handLayer.CreateMainMenuElement("查看信息", "View Info", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, xinxiBtn);
            }
            else
            {
                tuoliBtn.gameObject.SetActive(true);
                handLayer.CreateMainMenuElement("脱离帮派", "Leave Gang", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, tuoliBtn);
            }
        }
        // Stored before the list opens so every action button works on this member until another
        // row is selected.
        curSelectMember = member;
        // Focus moves to the first element of the rebuilt layer before the list becomes visible.
        handLayer.JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
        transform.Find("Bg/HandleList").gameObject.SetActive(true);
    }

    private void OnCloseHandleList()
    {
        transform.Find("Bg/HandleList").gameObject.SetActive(false);
    }

    private void OnXinxi()
    {
        ChatEnc.ReqRoleInfo(curSelectMember.id);
        OnCloseHandleList();
    }

    /// <summary>
    /// Both distribution buttons request the remaining pack count first; OnGetResourceNum continues
    /// with the choice stored in isQuickFenpei.
    /// </summary>
    private void OnFenpei()
    {
        GangEnc.GetResource();
        isQuickFenpei = false;
    }

    private void OnQuickFenpei()
    {
        GangEnc.GetResource();
        isQuickFenpei = true;
    }

    /// <summary>
    /// 分配/一键分配资源包
    /// </summary>
    public void OnGetResourceNum(ushort num)
    {
        if (num == 0)
        {
            Msg("资源包没有剩余了", "No resource packs left");
            return;
        }

        if (isQuickFenpei)
        {
            CreateMakeSure(PlatformAdaptManage.GetInstance.UseEnglish ? $"Currently <color=yellow>{num}</color> resource packs left. Quick Distribute will allocate packs by member contribution (High to Low). Confirm?" : $"当前剩余<color=yellow>{num}</color>个资源包，一键分配会按照成员贡献由高到低自动分配资源包，确定要一键分配吗？", delegate ()
            {
                GangEnc.GetOnceShare();
                OnCloseHandleList();
            });
        }
        else
        {
            CreateMakeSure(PlatformAdaptManage.GetInstance.UseEnglish ? $"Currently <color=yellow>{num}</color> resource packs left. Confirm to give 1 pack to <color=yellow>{curSelectMember.name}</color>?" : $"当前剩余<color=yellow>{num}</color>个资源包，你确定要分配1个资源包给<color=yellow>{curSelectMember.name}</color>吗?", delegate ()
            {
                GangEnc.GetShare((uint)curSelectMember.id);
                OnCloseHandleList();
            });
        }
    }

    /// <summary>
    /// roleId lists the members who received packs. Each matched id is removed from the passed list
    /// as it is found, and a matched member is marked isShare.
    /// </summary>
    public void OnceShareSuccess(List<uint> roleId, ushort number)
    {
      
        if (roleId.Count == 0)
        {
            Msg("一键分配失败", "Quick Distribute failed");
            return;
        }
        string content = string.Empty;
        for (int i = 0; i < memberList.Count; i++)
        {
            GangMember tempMember = memberList[i];
            // List.Find returns 0 for uint when nothing matches, so only a positive result counts
            // as a receiver.
            uint id = roleId.Find(item => item == tempMember.id);
            if (id > 0)
            {
                tempMember.isShare = true;
                roleId.Remove(id);
                // Names are joined with a trailing comma before the fixed suffix. Example: two
                // receivers A and B give "A,B,received resource packs".
                content = content + tempMember.name + ",";
            }
        }

        Msg(content + "获得了资源包", content + "received resource packs");
        
    }

    /// <summary>
    /// 任免职务
    /// </summary>
    private void OnRenmian()
    {
        // Counts current holders of jobs 2, 3, 4 and 6 so each option can show holders and
        // remaining slots.
        int fubangNum = 0;
        int zhanglaoNum = 0;
        int banghuaNum = 0;
        int jingyingNum = 0;
        foreach (var item in memberList)
        {
            if (item.job == 2)
                fubangNum++;
            else if (item.job == 3)
                zhanglaoNum++;
            else if (item.job == 4)
                jingyingNum++;
            else if (item.job == 6)
                banghuaNum++;
        }

        CreateDialog((obj) =>
        {
            obj.SetContent(PlatformAdaptManage.GetInstance.UseEnglish ? "Gang Advisor" : "帮派师爷", PlatformAdaptManage.GetInstance.UseEnglish ? $"Appoint <color=yellow>{curSelectMember.name}</color> as?" : $"你要任免<color=yellow>{curSelectMember.name}</color>为何种职务？");

            // The vice master and flower caps are fixed at one, and elder and elite caps come from
            // the level tables. Example: one vice master shows "Vice(1/0)". The options do not
            // stop a choice when no slots remain.
            obj.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? $"Vice({fubangNum}/{1 - fubangNum})" : $"副帮主({fubangNum}/{1 - fubangNum})",() =>
            {
                Renmian(2);
            });

            obj.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? $"Elder({zhanglaoNum}/{GuildBuildingData.GetInstance.GetZLPostNumber(gangInfo.level) - zhanglaoNum})" : $"长老({zhanglaoNum}/{GuildBuildingData.GetInstance.GetZLPostNumber(gangInfo.level) - zhanglaoNum})", () =>
            {
                Renmian(3);
            });

            obj.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? $"Elite({jingyingNum}/{GuildBuildingData.GetInstance.GetJYPostNumber(gangInfo.level) - jingyingNum})" : $"精英({jingyingNum}/{GuildBuildingData.GetInstance.GetJYPostNumber(gangInfo.level) - jingyingNum})", () =>
            {
                Renmian(4);
            });

            obj.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? $"Flower({banghuaNum}/{1 - banghuaNum})" : $"帮花({banghuaNum}/{1 - banghuaNum})", () =>
            {
                Renmian(6);
            });

            obj.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? $"Member" : $"帮众", () =>
            {
                Renmian(5);
            });

            OnCloseHandleList();
        });
    }

    /// <summary>
    /// Asks for the password and sends the appointment for curSelectMember. AppointSuccess changes
    /// the local job only after the server answers.
    /// </summary>
    private void Renmian(byte job)
    {
        string str = PlatformAdaptManage.GetInstance.UseEnglish ? $"Confirm to appoint <color=yellow>{curSelectMember.name}</color> as <color=yellow>{JobToString(job)}</color>?" : $"是否确定任免<color=yellow>{curSelectMember.name}</color>为<color=yellow>{JobToString(job)}</color>？";
        Global.GetInstance.Fairyland.UseItemPasswordSure(str, (inputPassword) =>
        {
            GangEnc.GetAppoint(curSelectMember.id, job);
        });
    }

    public void AppointSuccess(int id, byte job)
    {
        // Changes the job of the cached member in place, then rebuilds the rows so the new title
        // shows. The list is not sorted again.
        GangMember member = FindMemberByID(id);
        member.job = job;

        if (job != 5)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
                Msg($"Appointed successfully, <color=yellow>{member.name}</color> is now {JobToString(job)}");
            else
                Msg($"任免成功，<color=yellow>{member.name}</color>职务变更为{JobToString(job)}");
        }
        else
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
                Msg($"Dismissed successfully, <color=yellow>{member.name}</color> is now a Member.");
            else
                Msg($"解除成功，<color=yellow>{member.name}</color>职务变更为帮众。");
        }
        memberListUIWarpContent.ClearAll();
        memberListUIWarpContent.Init(memberList.Count, 0);
    }

    private void OnCizhi()
    {
        string str = PlatformAdaptManage.GetInstance.UseEnglish ? "Confirm to resign and become a regular Member?" : "确认辞去职务变为帮众吗？";

        Global.GetInstance.Fairyland.UseItemPasswordSure(str, (inputPassword) =>
        {
            // Resigning sends the entered password instead of a member id, since it always acts on
            // the player.
            GangEnc.GetResignJob(inputPassword);
            OnCloseHandleList();
        });
    }

    /// <summary>
    /// Updates the player's own record, which is also an entry in memberList, so the rebuilt rows
    /// and later OnSelectMember checks use the new job.
    /// </summary>
    public void ResignJobSuccess(byte oldJob, byte newJob)
    {
        myInfo.job = newJob;
        memberListUIWarpContent.ClearAll();
        memberListUIWarpContent.Init(memberList.Count, 0);

        Msg("你已成为普通帮众", "You have become a regular Member");
    }

    private void OnLingdi()
    {
        // Each option sends the selected member id with a fixed territory code; the dialog is
        // built first and the action list closes at the end of setup.
        CreateDialog((obj) =>
        {
            obj.SetContent(PlatformAdaptManage.GetInstance.UseEnglish ? "Gang Advisor" : "帮派师爷", PlatformAdaptManage.GetInstance.UseEnglish ? $"Appoint <color=yellow>{curSelectMember.name}</color> as captain for which territory?" : $"你要安排<color=yellow>{curSelectMember.name}</color>为争夺哪个领地的队长？");

            obj.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Snowfield" : "落雪冰原", () =>
             {
                 GangEnc.SetLingdi(curSelectMember.id, 21);
             });

            obj.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Jinghong Ridge" : "惊鸿岭", () =>
             {
                 GangEnc.SetLingdi(curSelectMember.id, 22);
             });

            obj.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Flame Valley" : "烈焰谷", () =>
            {
                GangEnc.SetLingdi(curSelectMember.id, 23);
            });

            obj.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Moon Island" : "望月岛", () =>
            {
                GangEnc.SetLingdi(curSelectMember.id, 24);
            });

            OnCloseHandleList();
        });
    }

    private void OnKaichu()
    {
        // The name is taken from curSelectMember when the prompt is built. The member id is read
        // again when the password is confirmed.
        string str = PlatformAdaptManage.GetInstance.UseEnglish ? $"Confirm to kick member <color=yellow>{curSelectMember.name}</color> out of the gang?" : $"是否确定请离帮派成员<color=yellow>{curSelectMember.name}</color>？";
        Global.GetInstance.Fairyland.UseItemPasswordSure(str, (inputPassword) =>
        {
            GangEnc.GetDismiss(curSelectMember.id);
            OnCloseHandleList();
        });
    }

    /// <summary>
    /// Removes the first member with the id from memberList and the matching row position in the
    /// scroll view, which keeps them aligned because rows use memberList order.
    /// </summary>
    public void DismissSuccess(int id)
    {
        for (int i = 0; i < memberList.Count; i++)
        {
            if (memberList[i].id == id)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    Msg($"<color=yellow>{memberList[i].name}</color> has been kicked out of the gang");
                else
                    Msg($"<color=yellow>{memberList[i].name}</color>已被请离帮派");
                memberList.RemoveAt(i);
                memberListUIWarpContent.DelItem(i);
                break;
            }
        }

        gangInfo.nowMemberNum = memberList.Count;
        // Here the label shows only count and capacity, without the online and hosted numbers that
        // UpdateMemberList writes.
        memberNumText.text = $"{gangInfo.nowMemberNum}/{GuildBuildingData.GetInstance.GetCapacity(gangInfo.level)}";
    }

    private void OnShanrang()
    {
        string str = PlatformAdaptManage.GetInstance.UseEnglish ? $"Can only transfer Master once a week. Confirm to transfer Master position to Vice Master <color=yellow>{curSelectMember.name}</color>?" : $"每周只能禅让1次帮主，确认禅让帮主职务给副帮主<color=yellow>{curSelectMember.name}</color>吗？";
        Global.GetInstance.Fairyland.UseItemPasswordSure(str, (inputPassword) =>
        {
            // The request carries only the password and no member id; ReplaceMasterSuccess
            // receives both ids from the server.
            GangEnc.GetReplaceMaster(inputPassword);
            OnCloseHandleList();
        });
    }

    /// <summary>
    /// The old master becomes job 5 and the new one job 1, and the displayed master name changes.
    /// Rows are not rebuilt here.
    /// </summary>
    public void ReplaceMasterSuccess(int newId, int oldId)
    {
        GangMember newMember = FindMemberByID(newId);
        GangMember oldMember = FindMemberByID(oldId);
        oldMember.job = 5;
        newMember.job = 1;
        gangInfo.masterName = newMember.name;
        managerNameText.text = newMember.name;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            Msg($"Transfer successful, {newMember.name} is the new Master");
        else
            Msg($"禅让成功，{newMember.name}成为新帮主");
    }
    #endregion

    #region 脱离帮派
    private void OnTuoli()
    {
        string str = PlatformAdaptManage.GetInstance.UseEnglish ? "Confirm to leave the Gang?" : "确认脱离帮派吗？";
        // The password prompt opens first, and the action list closes right away without waiting
        // for the confirmation.
        Global.GetInstance.Fairyland.UseItemPasswordSure(str, (inputPassword) =>
        {
            GangEnc.GetQuitGang(inputPassword);
        });
        OnCloseHandleList();
    }
    #endregion

    #region 入帮申请
    private void OnApplyToggleClick()
    {
        // Forces the tab on before requesting the list, so the spoken menu entry shows the page
        // even without a real toggle click. UpdateApplyList fills it when the result arrives.
        applyToggle.isOn = true;
        GangEnc.GetApplyList();
    }
    #endregion

    #region 帮派成员在线信息统计
    // 统计在线托管人数
    private void GetMemberCount(out int onlineCount, out int tuoguanCount)
    {
        // Uses the same isOnline split as the rows: 0 counts as online, 1 to 59 as hosted, and
        // anything higher as offline in neither count.
        onlineCount = 0;
        tuoguanCount = 0;
        for (int i = 0; i < memberList.Count; i++)
        {
            if (memberList[i].isOnline == 0)
            {
                onlineCount++;
            }
            else if (memberList[i].isOnline < 60)
            {
                tuoguanCount++;
            }
        }
    }
    #endregion

    #region 屏玩
    /// <summary>
    /// Builds the spoken gesture menu in display order. The ids it stores are used by
    /// UpdateMemberList to remove entries and by UpdateApplyList to move focus.
    /// </summary>
    public override void AddComponentTts()
    {
        // Locals captured by the closures below. A lambda sees a later assignment, so the list
        // callback jumps to the real handle menu id even though it is assigned further down.
        int applyHandleMenuId = 0;
        int curSelectApplyIndex = 0;
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Reads the button label at speaking time, so the spoken text matches whatever
                // label Init chose.
                cb.SoundString = goSceneBtn.transform.Find("Text").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                OnGoScene();
            }
        }, ScreenArea.Screen_PartI, null, goSceneBtn, GesturesElementControl.GEC_NONE, "传送回帮派可参加各种帮派活动,回到凌云大陆可体验更多玩法", "Teleport back to Gang for events, or back to Lingyun Mainland for more gameplay");
        // An unlabelled container skipped by left and right gestures; the application list and the
        // clear button are added under it.
        applypartid = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        // This local int has the same name as the gangInfo field, so the callbacks below must use
        // this.gangInfo to reach the data.
        int gangInfo = CreateMainMenuElement("帮派信息", "Gang Info", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Switching to the member tab whenever this entry is spoken keeps the visible page
                // in step with spoken focus.
                memberToggle.isOn = true;
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/MemberLayer/GangInfoBg"), GesturesElementControl.GEC_NONE, "观看帮派的详细信息", "View detailed gang information");
        // The spoken gang name adds a rename hint only when myInfo is loaded and the player is job
        // 1. Activation opens the rename flow only for job 1.
        CreateMenuElement(gangInfo, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    if (myInfo != null && myInfo.job == 1)
                    {
                        cb.SoundString = "Gang Name " + this.gangInfo.name + ", click to change";
                    }
                    else
                    {
                        cb.SoundString = "Gang Name " + this.gangInfo.name;
                    }
                }
                else
                {
                    if (myInfo != null && myInfo.job == 1)
                    {
                        cb.SoundString = "帮派名称" + this.gangInfo.name + "，点击修改";
                    }
                    else
                    {
                        cb.SoundString = "帮派名称" + this.gangInfo.name;
                    }
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                if (myInfo.job == 1)
                {
                    OnChangeName();
                }
            }
        }, ScreenArea.Screen_PartI, null, gangNameText.transform.parent.parent, GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(gangInfo, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    cb.SoundString = "Current Master " + this.gangInfo.masterName;
                else
                    cb.SoundString = "现任帮主" + this.gangInfo.masterName;
            }
        }, ScreenArea.Screen_PartI, null, managerNameText.transform.parent.parent, GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(gangInfo, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    cb.SoundString = "Gang Level " + this.gangInfo.level;
                else
                    cb.SoundString = "帮派等级" + this.gangInfo.level;
            }
        }, ScreenArea.Screen_PartI, null, gangLevelText.transform.parent.parent, GesturesElementControl.GEC_NONE, null);
        // Counts are worked out again each time the entry is spoken, so they include changes made
        // after the last full load.
        CreateMenuElement(gangInfo, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                int onlineCount;
                int tuoguanCount;
                GetMemberCount(out onlineCount, out tuoguanCount);
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    cb.SoundString = $"Members {memberList.Count}, Online {onlineCount}, Hosted {tuoguanCount}, Max {GuildBuildingData.GetInstance.GetCapacity(this.gangInfo.level)}";
                else
                    cb.SoundString = $"成员数量{memberList.Count}，在线{onlineCount}，托管{tuoguanCount}，上限{GuildBuildingData.GetInstance.GetCapacity(this.gangInfo.level)}";
            }
        }, ScreenArea.Screen_PartI, null, memberNumText.transform.parent.parent, GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(gangInfo, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    cb.SoundString = "Gang Funds " + this.gangInfo.money;
                else
                    cb.SoundString = "帮派资金" + this.gangInfo.money;
            }
        }, ScreenArea.Screen_PartI, null, gangCoinText.transform.parent.parent, GesturesElementControl.GEC_NONE, null);
        // str stays null when nothing was deducted, and string concatenation treats null as empty,
        // so only the cost is spoken then.
        CreateMenuElement(gangInfo, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string str = null;
                if (this.gangInfo.disbandNum > 0)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                        str = $", maintenance cost insufficient, deducted {this.gangInfo.disbandNum} times";
                    else
                        str = $"，维护费用不足扣除{this.gangInfo.disbandNum}次";
                }
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    cb.SoundString = "Maintenance Cost " + this.gangInfo.maintenanceCost + str;
                else
                    cb.SoundString = "维护费用" + this.gangInfo.maintenanceCost + str;
            }
        }, ScreenArea.Screen_PartI, null, gangCostText.transform.parent.parent, GesturesElementControl.GEC_NONE, null);
        // Each dynamic item reads memberList at param.Index. Speaking plays a full summary at
        // once, and activating opens the same action list as a row click.
        CreateMainDynamicElement("帮派成员", "Gang Members", delegate (DGCallbackParams param) {
            GangMember member = memberList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string res;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    res = $"{member.name}, {JobToString(member.job)}, Level {member.level}, Ice & Fire Contribution {member.arenaCup}, Current Contrib {member.nowContribution}, Weekly Contrib {member.weekContribution}, Total Contrib {member.maxContribution}, {(member.isOnline == 0 ? "Online" : (member.isOnline < 60 ? ("Hosted " + member.isOnline + "m") : ("Offline " + FriendJyLayer.GetTimeDes(member.isOnline))))}, Joined {member.EnterTime.ToString("yyyy-MM-dd")}, Click for actions";
                    PlatformAdaptManage.GetInstance.PlayTextSound(res, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                }
                else
                {
                    res = $"{member.name}，{JobToString(member.job)}，等级{member.level}，冰火战歌总贡献{member.arenaCup}，当前帮贡{member.nowContribution}，周帮贡{member.weekContribution}，总帮贡{member.maxContribution}，{(member.isOnline == 0 ? "在线" : (member.isOnline < 60 ? ("托管" + member.isOnline + "分钟") : ("离线" + FriendJyLayer.GetTimeDes(member.isOnline))))}，入帮时间{member.EnterTime.ToString("yyyy年MM月dd日")}，点击操作";
                    PlatformAdaptManage.GetInstance.PlayTextSound(res, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                }
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                OnSelectMember(member);
            }
        }, memberList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                memberToggle.isOn = true;
            }
        }, null, memberListUIWarpContent, GesturesElementControl.GEC_NONE, "观看帮派成员的详细信息", "View detailed gang member info");
        // The sort container groups one entry per header button. Most entries work by triggering
        // the button linked to them.
        int paixu = CreateMainMenuElement("帮派成员列表排序方式选择", "Sort Member List", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                memberToggle.isOn = true;
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/MemberLayer/MemberList/TitleBg"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(paixu, "成员名称排序", "Sort by Name", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ranBtns[0], GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(paixu, "职位排序", "Sort by Position", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ranBtns[1], GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(paixu, "等级排序", "Sort by Level", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ranBtns[2], GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(paixu, "冰火战歌总贡献排序", "Sort by Arena Cup", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ranBtns[3], GesturesElementControl.GEC_NONE, null);
        // This entry calls RankMemberList(9) itself, which sorts by current contribution. No
        // header button maps to 9, since buttons give 1 to 8.
        CreateMenuElement(paixu, "当前帮贡排序", "Sort by Current Contribution", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                RankMemberList(9);
            }
        }, ScreenArea.Screen_PartI, null, ranBtns[4], GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(paixu, "周帮贡排序", "Sort by Weekly Contribution", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ranBtns[5], GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(paixu, "总帮贡排序", "Sort by Total Contribution", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ranBtns[4], GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(paixu, "在线状态排序", "Sort by Online Status", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ranBtns[6], GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(paixu, "入帮时间排序", "Sort by Join Time", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, ranBtns[7], GesturesElementControl.GEC_NONE, null);

        CreateMainMenuElement("帮派事件", "Gang Events", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, newsBtn, GesturesElementControl.GEC_NONE, "查看帮派最近发生的事件", "View recent gang events");
        // Speaking the label also switches to the member tab. Activating it reads the whole notice
        // through text-to-speech.
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                memberToggle.isOn = true;

                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    cb.SoundString = "Gang Notice";
                else
                    cb.SoundString = "帮派公告";
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(this.gangInfo.notice, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
        }, ScreenArea.Screen_PartI, null, gangNoticeText.transform.parent.parent, GesturesElementControl.GEC_NONE, null);
        // These ids are kept in fields so UpdateMemberList can delete entries the player's job may
        // not use once the player's record is known.
        forbidMenuId = CreateMainMenuElement("帮派禁言", "Gang chat ban", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, forbidBtn, GesturesElementControl.GEC_NONE, null, null);
        cancelForbidMenuId = CreateMainMenuElement("取消帮派禁言", "Lift gang chat ban", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, cancelForbidBtn, GesturesElementControl.GEC_NONE, null, null);
        noticeMenuId = CreateMainMenuElement("发布公告", "Edit Notice", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, noticeBtn, GesturesElementControl.GEC_NONE, "发布最新的帮派信息和活动提供给帮派成员看", "Publish latest gang info and events");
        mailMenuId = CreateMainMenuElement("群发邮件", "Group Mail", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, mailBtn, GesturesElementControl.GEC_NONE, "发送邮件于全体成员", "Send mail to all members");
        codeMenuId = CreateMainMenuElement("查看礼包码", "Gift Codes", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, giftCodeBtn, GesturesElementControl.GEC_NONE, "查看上月帮派获得的礼包码", "View last month's gang gift codes");
        applyMenuId = CreateMainMenuElement("入帮申请按钮", "Applications", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                OnApplyToggleClick();
            }
        }, ScreenArea.Screen_PartI, null, applyToggle.transform, GesturesElementControl.GEC_NONE, "处理申请加入帮派的玩家", "Manage players applying to join");
        // Items read applyList at param.Index. Activating one stores that index and jumps to the
        // handle menu, whose options act on the stored applicant.
        applyListMenuId = CreateDynamicElement(applypartid, "入帮申请", "Application List", delegate (DGCallbackParams param) {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                GangApply apply = applyList[param.Index];

                string res;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    res = $"{apply.name}, Level {apply.level}, School {EstablishData.GetInstance.GetSchoolNameBySchoolId(apply.sectType)}, Gender {(apply.isMan == true ? "M" : "F")}, Arena Cup {apply.arenaCup}, Applied {apply.applyTime.ToString("MM-dd HH:mm")}, Click to operate";
                    PlatformAdaptManage.GetInstance.PlayTextSound(res, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                }
                else
                {
                    res = $"{apply.name}，等级{apply.level}，门派{EstablishData.GetInstance.GetSchoolNameBySchoolId(apply.sectType)}，性别{(apply.isMan == true ? "男" : "女")}，竞技场杯数{apply.arenaCup}，申请时间{apply.applyTime.ToString("MM月dd日HH时mm分")}，点击操作";
                    PlatformAdaptManage.GetInstance.PlayTextSound(res, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                }
            } 
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                curSelectApplyIndex = param.Index;
                JumpToLayer(applyHandleMenuId, -1, ScreenArea.Screen_PartI, true);
            }
        }, applyList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, applyListUIWarpContent, GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(applypartid, "一键清空", "Clear All", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, clearAllApplyBtn, GesturesElementControl.GEC_NONE, "清空帮派申请名单列表", "Clear gang application list");
        // A second hidden container holding accept, refuse and view info for the applicant chosen
        // in the list.
        applyHandleMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        CreateMenuElement(applyHandleMenuId, "接受", "Accept", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                Global.GetInstance.Fairyland.UseItemPasswordSure(null, (about) =>
                {
                    // The id is read from applyList at the stored index when the password is
                    // confirmed. Focus then returns to the list at that index, before
                    // AcceptSuccess removes the entry.
                    GangEnc.GetIsAccept(applyList[curSelectApplyIndex].id, 1);
                    JumpToLayer(applyListMenuId, curSelectApplyIndex, ScreenArea.Screen_PartI, true);
                });
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                // The down gesture leaves the handle menu without acting and puts focus back on
                // the chosen applicant in the list.
                JumpToLayer(applyListMenuId, curSelectApplyIndex, ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(applyHandleMenuId, "拒绝", "Refuse", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                Global.GetInstance.Fairyland.UseItemPasswordSure(null, (about) =>
                {
                    GangEnc.GetIsAccept(applyList[curSelectApplyIndex].id, 0);
                    JumpToLayer(applyListMenuId, curSelectApplyIndex, ScreenArea.Screen_PartI, true);
                });
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(applyListMenuId, curSelectApplyIndex, ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_NONE, null, null);
        CreateMenuElement(applyHandleMenuId, "查看信息", "View Info", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Requests the applicant's role info and keeps focus in the handle menu, unlike
                // accept and refuse.
                ChatEnc.ReqRoleInfo(applyList[curSelectApplyIndex].id);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(applyListMenuId, curSelectApplyIndex, ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_NONE, null, null);
        // Focus starts on the first element of the first layer once the whole menu is built.
        JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
    }
    #endregion
}
