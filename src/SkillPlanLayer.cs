/*
 * Lets the player edit automatic skill plans, each an ordered list of skill ids held by
 * Global.GetInstance.Fairyland. Init wires the buttons, builds the list of skills unlocked at the
 * role's current level and asks SkillEnc for the plans. The public On... methods and UpdatePlans
 * run after SkillEnc replies: UpdatePlans copies the plans into PlanList and hooks up the skill
 * list, so slot editing relies on it having run. Picking a plan and then a slot opens the skill
 * list, and choosing a skill writes it into PlanList and sets isChanged. Save, activate and unlock
 * go through SkillEnc, and a gesture and voice menu mirrors the same controls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillPlanLayer : GameBase
{
    [SerializeField]
    private Button SaveButton;
    [SerializeField]
    private Button[] PlanBtns;
    [SerializeField]
    private Button[] SkillBtns;

    [SerializeField]
    private UIWarpContent myRoleSkillListWarpContent;

    /// <summary>
    /// Skill selection panel found at Bg/SkillList; OnSkillBtnClick shows it and choosing a skill
    /// hides it again.
    /// </summary>
    private Transform ZhaoshiPlane;//技能选择界面 

    /// <summary>
    /// Set by SetSkill and ClearPlan and cleared only by OnSaveSkillPlan; while it is true,
    /// activating or unlocking only asks to save first.
    /// </summary>
    private bool isChanged;

    /// <summary>
    /// Filled once in Init; its order gives the data index used by the warp list items and by the
    /// voice skill list.
    /// </summary>
    private List<HomeSkill> myRoleZhaoShiList;

    /// <summary>
    /// Zero-based index into PlanList, while SkillEnc and RoleAutoListIndex use index + 1, with 0
    /// meaning no plan is active.
    /// </summary>
    private int nowPlanIndex = 0;
    /// <summary>
    /// Slot in the current plan that the next chosen skill is written into.
    /// </summary>
    private int nowskillIndex = 0;
    /// <summary>
    /// 技能方案列表
    /// </summary>
    private List<List<int>> PlanList;

    // Use this for initialization
    override public void Init()
    {
        ZhaoshiPlane = this.transform.Find("Bg/SkillList");

        this.transform.Find("Bg/UnlockBtn").GetComponent<Button>().onClick.AddListener(UnlockPlan);
        this.transform.Find("Bg/ActiveBtn").GetComponent<Button>().onClick.AddListener(AvtivePlan);
        SaveButton.onClick.AddListener(SavePlans);
        // Closing destroys the whole layer at once, with no prompt for unsaved edits.
        this.transform.Find("Bg/closeBtn").GetComponent<Button>().onClick.AddListener(()=> { Destroy(this.gameObject); });
        this.transform.Find("Bg/ClearBtn").GetComponent<Button>().onClick.AddListener(ClearPlan);

        for (int i = 0; i < PlanBtns.Length; i++)
        {
            // Copy the loop variable so each closure keeps its own plan index instead of the final
            // value of i.
            int index = i;
            PlanBtns[i].onClick.AddListener(delegate {
                // Every plan switch replaces PlanList with a fresh copy of Fairyland's lists, so
                // edits kept only in the old copy are discarded.
                PlanList = GetRoleAutoSkillIdList();                
                OpenPlanAt(index);
            });
        }
        GlobalHome fairy = Global.GetInstance.Fairyland;
        myRoleZhaoShiList = new List<HomeSkill>();
        // Keep only the skills whose unlock level is at or below RoleLv; skills that unlock later
        // in the session stay missing until Init runs again.
        for(int i = 0; i < fairy.GetSectCount(); i++)
        {
            HomeSkill skill = fairy.FindSectByIndex(i);
            int unlockLv = SkillData.GetInstance.GetPlayerUnlockLv(skill.id);
            if (unlockLv <= fairy.RoleLv)
            {
                myRoleZhaoShiList.Add(skill);
            }
        }
        // Only sends the request; PlanList stays unset until UpdatePlans runs.
        GetSKillPlans();
    }

    void OpenPlanAt(int index)
    {
        nowPlanIndex = index;       
        //刷新当前方案界面                                

        List<int> skillList = PlanList[nowPlanIndex];
        // A null plan is treated as empty, so every slot is drawn blank.
        if (skillList == null)
            skillList = new List<int>();
        // Slots past the end of the plan are cleared with id 0; for example, plan [12, 7] with
        // five buttons shows two skills and three empty slots.
        for (int i = 0; i < SkillBtns.Length; i++)
        {
            if (skillList.Count <= i)
            {
                ShowSkill(i,0);
            }
            else
            {
                ShowSkill(i, skillList[i]);
            }
        }

        for (int i = 0; i < SkillBtns.Length; i++)
        {
            Button btn = SkillBtns[i];
            int iindex = i;
            // Each slot button records which slot it is, then opens the skill list for that slot.
            btn.onClick.AddListener(delegate {
                nowskillIndex = iindex;
                OnSkillBtnClick();
            });
        }
        // Shows "Deactivate" only when the opened plan is the active one, because
        // RoleAutoListIndex is one-based.
        if (Global.GetInstance.Fairyland.RoleAutoListIndex != index + 1)
        {
            transform.Find("Bg/ActiveBtn/Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Activate" : "激活";
        }
        else
        {
            transform.Find("Bg/ActiveBtn/Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Deactivate" : "取消激活";
        }
    }

    private List<List<int>> GetRoleAutoSkillIdList()
    {
        // Each inner list is copied, so editing PlanList leaves Fairyland's lists unchanged.
        List<List<int>> originalList = Global.GetInstance.Fairyland.RoleAutoSkillIdList;
        List<List<int>> planList = new List<List<int>>();
        for (int i = 0; i < originalList.Count; i++)
        {
            List<int> sublist = new List<int>(originalList[i]);
            planList.Add(sublist);
        }
        return planList;
    }

    /// <summary>
    /// 在SkillBtns某一个作用下，技能列表开启
    /// </summary>
    void OnSkillBtnClick()
    {
        ZhaoshiPlane.gameObject.SetActive(true);
        InitSelectSkillsPlane();
    }

    private void InitSelectSkillsPlane()
    {
        // Rebuilds the scroll list with one item per unlocked skill and scrolls it back to the
        // first item.
        myRoleSkillListWarpContent.ClearAll();
        myRoleSkillListWarpContent.Init(myRoleZhaoShiList.Count, 0);
        myRoleSkillListWarpContent.setScrollItem(0, GesturesDirection.GD_RIGHT);                
    }

    void SetSkill(int dataIndex,int id)
    {
        List<int> list = PlanList[nowPlanIndex];
        if (list == null)
            list = new List<int>();
        // Slots must stay contiguous: writing at index Count appends and then fills the slot, a
        // smaller index overwrites, and a larger one is refused; with [5, 9], slot 2 appends but
        // slot 4 shows the message.
        if (list.Count == dataIndex)
            list.Add(0);
        else if (list.Count < dataIndex)
        {
            GameBase.Msg("方案中间不能留空","Plans cannot have empty slots in the middle");
            return;
        }
        list[dataIndex] = id; //赋值

        ShowSkill(dataIndex, id);
        isChanged = true;
    }

    void ShowSkill(int index,int skillId)
    {
        Button btn = SkillBtns[index];
        // Id 0 marks an empty slot: the icon is made transparent and the name cleared.
        if (skillId == 0)
        {
            btn.transform.Find("icon").GetComponent<Image>().color = new Color(255, 255, 255, 0);
            btn.transform.Find("name").GetComponent<Text>().text = "";
            return;
        }
        int iconIndex = SkillData.GetInstance.GetIcon(skillId);
        // The sprite arrives later through the load callback, while the icon colour and name are
        // set right away.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", iconIndex.ToString(), (UnityEngine.Object obj) =>
        {
            btn.transform.Find("icon").GetComponent<Image>().sprite = obj as Sprite;
        });
        btn.transform.Find("icon").GetComponent<Image>().color = new Color(255, 255, 255, 255);
        btn.transform.Find("name").GetComponent<Text>().text = SkillData.GetInstance.GetName(skillId);
    }
    
    /// <summary>
    /// 在技能列表中初始化item事件
    /// </summary>
    /// <param name="go"></param>
    /// <param name="dataIndex"></param>
    void OnInitSkillListItem(GameObject go, int dataIndex)
    {
        // Items past the end of the skill list are only made interactable and otherwise keep
        // whatever they showed before.
        go.GetComponent<Button>().interactable = true;
        if (dataIndex >= myRoleZhaoShiList.Count)
            return;
        HomeSkill skill = myRoleZhaoShiList[dataIndex];

        // The current level is fetched because the MP cost depends on it.
        byte currentLevel = SkillData.GetInstance.GetLevel(skill.id);
        go.transform.Find("Name").GetComponent<Text>().text = SkillData.GetInstance.GetName(skill.id);
        go.transform.Find("Des").GetComponent<Text>().text = SkillData.GetInstance.GetDec(skill.id);

        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", SkillData.GetInstance.GetIcon(skill.id).ToString(), (UnityEngine.Object obj) =>
        {
            go.transform.Find("Icon").GetComponent<Image>().sprite = obj as Sprite;
        });
        go.transform.Find("CostMp").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "MP:" : "真气：") + SkillData.GetInstance.GetCostMp(skill.id, currentLevel);
        go.transform.Find("CostMp").GetComponent<Text>().color = new Color(0.35f,0.35f,0.74f);
        go.transform.Find("CostEp").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "EP:" : "斗气：") + SkillData.GetInstance.GetCostEp(skill.id);
        go.transform.Find("CostEp").GetComponent<Text>().color = new Color(1.0f, 0.5f, 0.0f);
        go.transform.Find("Cool").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Interval:" : "使用间隔：") + SkillData.GetInstance.GetCoolNum(skill.id);
        byte type= SkillData.GetInstance.GetSkillType(skill.id);
        go.transform.Find("TypeBg/Type").GetComponent<Text>().text = SkillData.GetInstance.GetTypeName(type);
        go.transform.Find("TypeBg/Type").GetComponent<Text>().color = SkillData.GetInstance.GetTypeColor(type);
        //装备点击事件
        go.GetComponent<Button>().onClick.RemoveAllListeners();
        
        // Warp items are reused, so old listeners are removed first and this one binds only the
        // skill now shown; a click fills slot nowskillIndex and closes the panel.
        go.GetComponent<Button>().onClick.AddListener(delegate() {
            SetSkill(nowskillIndex, skill.id);
            ZhaoshiPlane.gameObject.SetActive(false);
        });
    }

    //从服务器获取技能方案
    void GetSKillPlans()
    {
        SkillEnc.GetSkillPlan();
    }

    /// <summary>
    ///获取服务器返回信息后 更新列表
    /// </summary>
    public void UpdatePlans(bool openPlan0 = false)
    {
        // The item callback is attached here rather than in Init, so the skill list cannot fill
        // its items before the first UpdatePlans.
        myRoleSkillListWarpContent.onInitializeItem = new UIWarpContent.OnInitializeItem(OnInitSkillListItem);
        PlanList = GetRoleAutoSkillIdList();
        List <List<int>>temp = Global.GetInstance.Fairyland.RoleAutoSkillIdList;
        // The first three plan buttons are always visible; each unlocked plan past the third turns
        // on its own button, so a count of 4 shows "Plans/4".
        for (int i = 3; i < temp.Count; i++)
        {
            this.transform.Find("Bg/SkillFunctionPanelList/Plans/" + (i + 1)).gameObject.SetActive(true);
        }
        // Plans are capped at five, so the unlock button is hidden once that many exist.
        if (temp.Count >= 5)
        {
            this.transform.Find("Bg/UnlockBtn").gameObject.SetActive(false);
        }
        if (openPlan0)
        {
            OpenPlanAt(0);
        }
    }   

    //激活选中方案
    void AvtivePlan()
    {
        // With unsaved edits, the player is only offered a save and must press activate again
        // afterwards.
        if(isChanged)
        {
            GameBase.CreateMakeSure("当前有未保存的方案,是否保存", () =>
            {
                SavePlans();
            }, null,"There are unsaved plans, save them?");
            return;
        }
        // Sends the one-based plan number; RoleAutoListIndex changes only in OnActiveSkillPlan.
        SkillEnc.AvtivePlan((byte)(nowPlanIndex + 1));
    }
    //服务器返回信息后
    public void OnActiveSkillPlan()
    {
        // Works as a toggle: if plan 2 is active and nowPlanIndex is 1, index is 2, so the active
        // plan becomes 0 (none); otherwise plan 2 becomes active.
        int index = nowPlanIndex + 1;
        if (Global.GetInstance.Fairyland.RoleAutoListIndex == index)
        {
            Global.GetInstance.Fairyland.RoleAutoListIndex = 0;
            transform.Find("Bg/ActiveBtn/Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Activate" : "激活";
        }
        else
        {
            Global.GetInstance.Fairyland.RoleAutoListIndex = (byte)(index);
            transform.Find("Bg/ActiveBtn/Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Deactivate" : "取消激活";
        }
    }

    /// <summary>
    /// 解锁方案
    /// </summary>
    void UnlockPlan()
    {
        List<List<int>> allPlan = Global.GetInstance.Fairyland.RoleAutoSkillIdList;
        // No unlock past five plans, the same cap that UpdatePlans uses.
        if (allPlan.Count >= 5)
            return;
        if (isChanged)
        {
            GameBase.CreateMakeSure("当前有未保存的方案,是否保存", () =>
            {
                SavePlans();
            }, null,"There are unsaved plans, save them?");
            return;
        }
        // The number in the prompt is the next plan, Count + 1; the callback ignores the entered
        // text and just sends the unlock request.
        Global.GetInstance.Fairyland.UseItemPasswordSure($"解锁方案{allPlan.Count + 1}需要100仙石，是否解锁？", (string text) =>
        {
            SkillEnc.UnlockPlan();
        }, false, "Unlocking Plan " + (allPlan.Count + 1) + " requires 100 Immortal Stones, do you want to unlock?");
    }
    public void OnUnlockSkillPlan()
    {
        List<List<int>> allPlan = Global.GetInstance.Fairyland.RoleAutoSkillIdList;
        if (allPlan.Count >= 5)
        {
            return;
        }
        // Appends an empty plan directly to Fairyland's list, then UpdatePlans copies it into
        // PlanList and shows its button.
        allPlan.Add(new List<int>());
        UpdatePlans(false);
    }

    void SavePlans()
    {
        // Sends every plan in PlanList, not only the one being edited.
        SkillEnc.SaveSkillPlan(PlanList);
    }

    public void OnSaveSkillPlan()
    {
        // The unsaved flag is cleared only when the save reply arrives, not when the request is
        // sent.
        isChanged = false;
    }
    /// <summary>
    /// 清空方案
    /// </summary>
    void ClearPlan()
    {
        // Empties the plan inside the local copy, then redraws it with every slot blank.
        List<int> skillList = PlanList[nowPlanIndex];
        if (skillList != null)
            skillList.Clear();
        isChanged = true;
        OpenPlanAt(nowPlanIndex);
        
    }

    #region 语音模块

    /// <summary>
    /// Builds three gesture layers: the plan list, the skill menu (slots, activate, save, clear)
    /// and a dynamic list of unlocked skills. The closures read skillMenuID_ and skillListMenuID
    /// when they run, after both have been assigned below.
    /// </summary>
    public override void AddComponentTts()
    {
        int skillMenuID_ = -1;
        int skillListMenuID = -1;
        string str = "";

        //方案
        int partMenuID1 = CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string tempStr = string.Format("方案列表,当前显示方案为:方案{0}", nowPlanIndex + 1);
                string tempStr1 = string.Format("Plan List, current plan is: Plan {0}", nowPlanIndex + 1);
                PlayTextSound(tempStr, tempStr1);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/Plans"));

        for (int i = 0; i < PlanBtns.Length; i++)
        {
            int index = i;
            CreateMenuElement(partMenuID1, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    // Active or inactive status is worked out first; the locked check below can
                    // override it.
                    string tempStr = Global.GetInstance.Fairyland.RoleAutoListIndex == (index + 1) ? "已激活" : "未激活";
                    string tempStr1 = Global.GetInstance.Fairyland.RoleAutoListIndex == (index + 1) ? "Activated" : "Not Activated";

                    // Plans at or past Count are locked, and only the one at exactly Count can be
                    // unlocked; with three plans, plan 4 says "click to unlock" and plan 5 only
                    // "Locked".
                    if (Global.GetInstance.Fairyland.RoleAutoSkillIdList.Count <= index)
                    {
                        tempStr = "未解锁";
                        tempStr1 = "Locked";

                        if (Global.GetInstance.Fairyland.RoleAutoSkillIdList.Count == index)
                        {
                            tempStr += "，点击解锁";
                            tempStr1 += ", click to unlock";
                        }
                    }

                    PlayTextSound(string.Format("方案{0},{1}", index + 1, tempStr),
                        string.Format("Plan {0},{1}", index + 1, tempStr1));
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    // Selecting a locked plan unlocks it only if it is the next in order; any
                    // other locked plan is ignored.
                    if (Global.GetInstance.Fairyland.RoleAutoSkillIdList.Count <= index)
                    {
                        if (Global.GetInstance.Fairyland.RoleAutoSkillIdList.Count == index)
                        {
                            UnlockPlan();
                        }

                        return;
                    }

                    // Same as clicking the plan button, then focus moves to the first slot of the
                    // skill menu.
                    PlanList = GetRoleAutoSkillIdList();

                    OpenPlanAt(index);

                    JumpToLayer(skillMenuID_, 0, ScreenArea.Screen_PartI);
                }
            }, ScreenArea.Screen_PartI, null, PlanBtns[i]);
        }

        //技能
        skillMenuID_ = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI,
                        null, null, GesturesElementControl.GEC_LR_SKIP);

        for (int i = 0; i < SkillBtns.Length; i++)
        {
            int index = i;
            CreateMenuElement(skillMenuID_, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                // PlanList is null until UpdatePlans has run, and that case is read out as empty
                // slots.
                List<int> skillList2 = PlanList == null ? null : PlanList[nowPlanIndex];

                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    string tempStr = "";
                    string tempStr1 = "";

                    tempStr = string.Format("当前顺序{0},技能", (index + 1));
                    tempStr1 = string.Format("Current order {0}, skill", (index + 1));

                    // A missing list, a slot past the end and id 0 are all announced as empty.
                    if (skillList2 == null || skillList2.Count <= index ||
                        skillList2[index] == 0)
                    {
                        tempStr += "空";
                        tempStr1 += "Empty";
                    }
                    else
                    {
                        string tempStr2 = SkillData.GetInstance.GetName(skillList2[index]);
                        tempStr += tempStr2;
                        tempStr1 += tempStr2;
                    }

                    PlayTextSound(tempStr, tempStr1);
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    nowskillIndex = index;

                    OnSkillBtnClick();

                    // After the panel opens, focus jumps to the skill list layer.
                    JumpToLayer(skillListMenuID, 0, ScreenArea.Screen_PartI);
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    // Moving down returns to the plan list, focused on the plan now open.
                    JumpToLayer(partMenuID1, nowPlanIndex, ScreenArea.Screen_PartI);
                }
            }, ScreenArea.Screen_PartI, null, SkillBtns[i]);
        }

        CreateMenuElement(skillMenuID_, "",
                       "", GesturesActionType.AT_CALLBACKTEXT,
                       (ref GesturesCb cb) =>
                       {
                           if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                           {
                               // The spoken label follows the same active check that OpenPlanAt
                               // uses for the button text.
                               string tempStr = Global.GetInstance.Fairyland.RoleAutoListIndex == (nowPlanIndex + 1) ? "取消激活" : "激活";
                               string tempStr1 = Global.GetInstance.Fairyland.RoleAutoListIndex == (nowPlanIndex + 1) ? "Deactivate" : "Activate";
                               PlayTextSound(tempStr, tempStr1);
                           }
                           else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                           {
                               AvtivePlan();
                           }
                       }, ScreenArea.Screen_PartI, null,
                       transform.Find("Bg/ActiveBtn").GetComponent<Button>());

        // The Save and Clear entries pass no callback; they only carry fixed labels and are tied
        // to the on-screen buttons.
        CreateMenuElement(skillMenuID_, "保存",
                        "Save", GesturesActionType.AT_CALLBACKTEXT, null, ScreenArea.Screen_PartI,
                        null,
                        transform.Find("Bg/saveBtn").GetComponent<Button>());

        CreateMenuElement(skillMenuID_, "清空",
                        "Clear", GesturesActionType.AT_CALLBACKTEXT, null, ScreenArea.Screen_PartI, 
                        null,
                        transform.Find("Bg/ClearBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE,
                        "清空当前方案", "Clear current plan");

        // param.Index indexes myRoleZhaoShiList, the same list handed to the dynamic element.
        skillListMenuID = CreateMainDynamicElement("技能列表", "Skill List", (param) =>
        {
            HomeSkill skill = myRoleZhaoShiList[param.Index];

            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // str is shared by all calls of this callback and holds the name and description
                // just spoken.
                str = string.Format("{0},{1}", SkillData.GetInstance.GetName(skill.id), SkillData.GetInstance.GetDec(skill.id)); ;

                PlayTextSound(str, str);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // Selecting a skill works like clicking a list item, then focus returns to the
                // slot that was filled.
                SetSkill(nowskillIndex, skill.id);
                
                ZhaoshiPlane.gameObject.SetActive(false);

                JumpToLayer(skillMenuID_, nowskillIndex, ScreenArea.Screen_PartI);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_DownAction)
            {
                // Moving down presses the panel's close button and returns focus to the current
                // slot without changing the plan.
                transform.Find("Bg/SkillList/Bg/CloseBtn").GetComponent<Button>().onClick.Invoke();

                JumpToLayer(skillMenuID_, nowskillIndex, ScreenArea.Screen_PartI);
            }

        }, this.myRoleZhaoShiList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT,
        null, null, null, GesturesElementControl.GEC_LR_SKIP);
        // Focus starts on the plan list layer with the -1 element index.
        JumpToLayer(partMenuID1, -1, ScreenArea.Screen_PartI);

    }

    #endregion
}
