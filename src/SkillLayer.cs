/*
 * Runs a skill screen with five panels: inner force, sect moves, talents, training and auxiliary
 * crafting. The rows of each panel live in UIWarpContent lists, and onInit callbacks fill them
 * from Global.GetInstance.Fairyland records and the static data tables. Init must run first: it
 * calls UpateSkillPanel, which recreates the row lists, binds each list's callback, draws the
 * default details and wires the buttons through ButtonAddListener. skillType holds the open panel
 * and skillIndex the chosen row within it, and the button handlers read both before calling
 * SkillEnc or TalentEnc. The public *Success and internal *Ok methods then redraw rows by that
 * same skillIndex, while AddComponentTts builds a screen-reader gesture menu over the same lists
 * and buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using System.Text;

/// <summary>
/// 技能界面
/// </summary>
public class SkillLayer : GameBase
{
    //心法列表
    List<Toggle> innerToggleList;
    //门派招式列表
    List<Toggle> sectToggleList;
    //修炼技能列表
    List<Toggle> practiceToggleList;
    //辅助技能列表
    List<Toggle> auxiliaryToggleList;
    //天赋列表
    List<Toggle> talentList;
    //drug列表
    List<int> drugList;
    //药品按钮
    List<Button> drugButtonList;

    //烹饪列表
    List<int> cookList;
    //烹饪按钮
    List<Button> cookButtonList;

    //当前选择的技能类型
    private byte skillType;
    //当前选择的技能
    private byte skillIndex;
    //当前选择的辅助技能道具
    private byte PropIndex;

    /// <summary>
    /// Last row chosen in the inner, sect, training and auxiliary panels. Each row-click handler
    /// stores its index here. On the next panel switch, OnSkillTypeToggleClick turns that toggle
    /// off before turning row 0 on, so two toggles in one group are never left on together.
    /// </summary>
    private int type1 = 0;
    private int type2 = 0;
    private int type3 = 0;
    private int type4 = 0;

    /// <summary>
    /// Gesture-menu ids for the training panel's list layer and detail layer, kept as fields rather
    /// than locals of AddComponentTts. ShowPracticeSkill needs them to insert the speed element
    /// under the detail layer and to jump back to the list layer.
    /// </summary>
    private int part3MenuId = 0;
    private int part3DetailMenuId = 0;
    /// <summary>
    /// Id of the speed gesture element while it exists. 0 means no element is inserted;
    /// ShowPracticeSkill uses that to add the element only once while row 2 is shown and to delete
    /// it when another row is chosen.
    /// </summary>
    int speedDownMenuId = 0;

    //门派天赋列表
    List<byte> _talentIdList;
    //特殊天赋
    byte talent1;
    /// <summary>
    /// The special talent slots. talent1 and talent2 hold the talent in each slot, and the *New
    /// fields hold a rolled talent that waits for replacement. 0 means empty in all four.
    /// SetMyTalentList, LearnTalentOk, ResetTalentOk and ReplaceTalentOk write them; the
    /// Talent1/Talent2 click handlers and RefreshSpecialTalent read them.
    /// </summary>
    byte talent1New;
    byte talent2;
    byte talent2New;
    //已领悟的天赋
    List<byte> _arrMyLearntTalentId = new List<byte>();
    //已激活的天赋
    List<byte> _byteActiveTalentId = new List<byte>();

    /// <summary>
    /// 切换音效
    /// </summary>
    public override void PlayFinishSound()
    {
        // Plays the panel-switch sound clip found at this resource path.
        AudioManager.PlayAudio("Sound/UI/jineng", false);
    }

    //初始化界面
    public override void Init()
    {
        // All panels are built before talentList exists. That works only because UpateSkillPanel
        // opens panel 0, whose branch never touches talentList; opening panel 2 any earlier would
        // use a null list.
        UpateSkillPanel();

        talentList = new List<Toggle>();

        // The talent rows are the school's talent ids from the TalentData table. onInitTalentItem
        // reads _talentIdList by row index, so this list fixes both the number of rows and their
        // order.
        byte school = EstablishData.GetInstance.GetSchool(Global.GetInstance.Fairyland.MyRole);
        _talentIdList = DbDataBase<TalentData>.GetInstance.GetSchoolIdList(school);

        // The callback is bound here, but rows are only created when RefreshTalentList runs, which
        // happens on opening panel 2 or in SetMyTalentList.
        getTalentItemList().onInitializeItem = onInitTalentItem;
        transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/carryBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Both buttons read curTalentId when clicked, not when bound, so they act on whichever
            // school talent or special slot was selected last.
            OnSwitchTalent(curTalentId);
        });
        transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/studyBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            OnLearnTalent(curTalentId);
        });

        // The school's own talent is looked up by adding 200 to the school value; for example,
        // school 3 reads talent 203. Only its name and description are shown, in a text line apart
        // from the selectable rows.
        int schoolTalentId = school + 200;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/SchoolTalent").GetComponent<Text>().text = "Faction Talent: " + DbDataBase<TalentData>.GetInstance.GetName(schoolTalentId) + ", " + DbDataBase<TalentData>.GetInstance.GetDesc(schoolTalentId);
        else
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/SchoolTalent").GetComponent<Text>().text = "门派天资：" + DbDataBase<TalentData>.GetInstance.GetName(schoolTalentId) + "，" + DbDataBase<TalentData>.GetInstance.GetDesc(schoolTalentId);

        // InitNewTalent wires the special-slot buttons, and TalentEnc.GetList is called last. The
        // learned and active sets stay empty until SetMyTalentList fills them, so any talent rows
        // drawn before then show every talent as not learned.
        InitNewTalent();
        TalentEnc.GetList();
    }
    //加载按钮点击操作
    private void ButtonAddListener()
    {
        //返回按钮
        transform.Find("Bg/closeBtn").GetComponent<Button>().onClick.AddListener(delegate()
        {
            // Closing destroys the whole layer object, and the button listeners and gesture
            // callbacks added in this class go with it.
            Destroy(gameObject);
        });

        // The five panel buttons pass 0 to 4. OnSkillTypeToggleClick also uses that number as a
        // child position under SkillFunctionPanelList, so the numbers must follow that child
        // order.
        transform.Find("Bg/genericSkillBtn").GetComponent<EXUI>().onClick.AddListener(delegate()
        {
            OnSkillTypeToggleClick(0);
        });

        transform.Find("Bg/sectSkillBtn").GetComponent<EXUI>().onClick.AddListener(delegate()
        {
            OnSkillTypeToggleClick(1);
        });

        transform.Find("Bg/skillTalentBtn").GetComponent<EXUI>().onClick.AddListener(delegate ()
        {
            OnSkillTypeToggleClick(2);
        });

        transform.Find("Bg/practiceSkillBtn").GetComponent<EXUI>().onClick.AddListener(delegate()
        {
            OnSkillTypeToggleClick(3);
        });

        transform.Find("Bg/auxiliarySkillBtn").GetComponent<EXUI>().onClick.AddListener(delegate()
        {
            OnSkillTypeToggleClick(4);
        });

        //升级按钮
        transform.Find("Bg/SkillFunctionPanelList/commonPanel/upgradeNeedPanel/upgradeBtn").GetComponent<Button>().onClick.AddListener(OnInnerUpButtonClick);
        //一键升级按钮
        transform.Find("Bg/SkillFunctionPanelList/commonPanel/upgradeNeedPanel/oneUpgradeBtn").GetComponent<Button>().onClick.AddListener(OnOneInnerUpButtonClick);
        //转换功能按钮
        transform.Find("Bg/SkillFunctionPanelList/commonPanel/upgradeNeedPanel/transferBtn").GetComponent<Button>().onClick.AddListener(OnInnerTransferButtonClick);

        //升级按钮
        transform.Find("Bg/SkillFunctionPanelList/sectSkillPanel/upgradeNeedPanel/upgradeBtn").GetComponent<Button>().onClick.AddListener(OnSectUpButtonClick);

        //升级按钮
        transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/upgradeBtn").GetComponent<Button>().onClick.AddListener(OnPracticeUpButtonClick);
        //五次学习按钮
        transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/onceUpgradeBtn").GetComponent<Button>().onClick.AddListener(OnPracticeFiveUpButtonClick);
        //二十次技能学习按钮
        transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/twentyUpgradeBtn").GetComponent<Button>().onClick.AddListener(OnPracticeTwentyUpButtonClick);
        //突破功能按钮
        transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/breakBtn").GetComponent<Button>().onClick.AddListener(OnBreakPracticeButtonClick);
        //设置优先学习toggle
        transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/selectToggle").GetComponent<EXUI>().onClick.AddListener(OnSelectToggleClick);
        //速度修改功能toggle
        transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/speedDownToggle").GetComponent<EXUI>().onClick.AddListener(OnSpeedDownToggleClick);

        //辅助技能升级按钮
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/drugPanel/skillDecPanel/upgradeBtn").GetComponent<Button>().onClick.AddListener(OnAuxiliaryUpButtonClick);
        // The drug, cook and rune panels share one upgrade handler, which picks the auxiliary
        // skill from skillIndex. This works because OnAuxiliaryToggleClick sets skillIndex to the
        // row whose panel it shows.
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/cookPanel/skillDecPanel/upgradeBtn").GetComponent<Button>().onClick.AddListener(OnAuxiliaryUpButtonClick);
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/skillDecPanel/upgradeBtn").GetComponent<Button>().onClick.AddListener(OnAuxiliaryUpButtonClick);

        //画符按钮
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/material").GetComponent<EXUI>().onPointerEnter.AddListener(delegate ()
        {
            // The rune material and product icons open their tooltip on pointer enter, not on
            // click. 0 selects the material and 1 the product, as OnIconButtonClick reads them.
            OnIconButtonClick(0);
        });
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/rune").GetComponent<EXUI>().onPointerEnter.AddListener(delegate ()
        {
            OnIconButtonClick(1);
        });


        //炼药炼制按钮
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/drugPanel/drugShowPanel/makeBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // Alchemy opens the Product scene with default arguments. The cooking button below
            // opens the same scene and then sets isLiandan to false on its ProductLayer in the
            // load callback; that flag is the only difference between the two.
            GameEnvironment.GetInstance.LoadScene("Product");
        });

        //烹饪制作按钮
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/cookPanel/cookShowPanel/makeBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // The flag is set inside the callback, so it applies to the ProductLayer instance that
            // LoadScene hands back once loading is done.
            GameEnvironment.GetInstance.LoadScene("Product", false, false, (uiLayer) =>
            {
                uiLayer.GetComponent<ProductLayer>().isLiandan = false;
            });
        });

        //制作符文按钮
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/makeRuneBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // Each rune button passes its batch size, 1, 5 or 20, unchanged to
            // OnMakeRueButtonClick, which narrows it to byte.
            OnMakeRueButtonClick(1);
        });
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/make5RuneBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OnMakeRueButtonClick(5);
        });
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/make20RuneBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OnMakeRueButtonClick(20);
        });
    }

    /// <summary>
    /// Finds the sect list component on every call instead of caching it; UpateSkillPanel,
    /// SectUpSuccess's redraw path and the gesture menu all go through this lookup.
    /// </summary>
    UIWarpContent getSkillItemList()
    {
        return transform.Find("Bg/SkillFunctionPanelList/sectSkillPanel/skillItemList/Viewport").GetComponent<UIWarpContent>();
    }

    /// <summary>
    /// Same lookup pattern for the talent list, used by Init, RefreshTalentList and
    /// onInitTalentItem for its ToggleGroup.
    /// </summary>
    UIWarpContent getTalentItemList()
    {
        return transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/talentItemList/Viewport").GetComponent<UIWarpContent>();
    }

    /// <summary>
    /// 更新技能界面
    /// </summary>
    public void UpateSkillPanel()
    {
        //初始化对象
        innerToggleList = new List<Toggle>();
        // The row lists are replaced rather than cleared before the Init calls below. Each
        // UIWarpContent callback appends its row, and later code indexes these lists by row
        // number, so leftover entries would shift every index.
        sectToggleList = new List<Toggle>();
        practiceToggleList = new List<Toggle>();
        auxiliaryToggleList = new List<Toggle>();
        drugList = new List<int>();
        drugButtonList = new List<Button>();
        cookList = new List<int>();
        cookButtonList = new List<Button>();

        // One GlobalHome reference supplies the row counts for the four skill lists built below.
        GlobalHome info = Global.GetInstance.Fairyland;

        // Product ids for the drug and cook preview grids are read once here, using AuxiliaryData
        // keys 101 and 1061. Each grid's size below is taken from these counts, and the tooltip
        // code indexes the same lists.
        foreach(int drug in AuxiliaryData.GetInstance.GetMakePropID(101))
        {
            drugList.Add(drug);
        }

        foreach (int cook in AuxiliaryData.GetInstance.GetMakePropID(1061))
        {
            // Like drugList, cookList is read at setup and not reloaded, so its grid is rebuilt
            // from the same ids in AuxiliaryUpSuccess.
            cookList.Add(cook);
        }


        //心法界面
        transform.Find("Bg/SkillFunctionPanelList/commonPanel/skillItemList/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitInnerItem;
        // The callback is assigned before Init so that every row Init creates is filled by
        // onInitInnerItem. The same order holds for each list below.
        transform.Find("Bg/SkillFunctionPanelList/commonPanel/skillItemList/Viewport").GetComponent<UIWarpContent>().Init(info.GetInnerCount());
        // skillIndex still holds its default 0 here, so the inner details start on row 0.
        ShowInner();

        //门派招式界面
        getSkillItemList().onInitializeItem = onInitSectItem;
        // The sect list is sized by the role's sect count, and onInitSectItem reads the record at
        // each row index.
        getSkillItemList().Init(info.GetSectCount());
        ShowSectSkill();

        //修炼技能
        transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillItemList/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitPracticeItem;
        // The training list uses the sorted index that onInitPracticeItem and ShowPracticeSkill
        // both pass to FindPracticeSortByIdx.
        transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillItemList/Viewport").GetComponent<UIWarpContent>().Init(info.GetPracticeCount());
        ShowPracticeSkill();

        //辅助技能
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/skillItemList/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitAuxiliarytem;
        // The auxiliary list uses the role's auxiliary count. Its rows 0, 1 and 2 drive the drug,
        // cook and rune panels.
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/skillItemList/Viewport").GetComponent<UIWarpContent>().Init(info.GetAuxiliaryCount());
        //drug列表
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/drugPanel/drugShowPanel/DrugScroll View/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitDrugItem;
        // The drug grid gets one row per id in drugList. onInitDrugItem stores each row's button
        // at the same index in drugButtonList.
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/drugPanel/drugShowPanel/DrugScroll View/Viewport").GetComponent<UIWarpContent>().Init(drugList.Count);

        //cook列表
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/cookPanel/cookShowPanel/CookScroll View/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitCookItem;
        // The cook grid works the same way, with cookList and cookButtonList.
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/cookPanel/cookShowPanel/CookScroll View/Viewport").GetComponent<UIWarpContent>().Init(cookList.Count);


        // Opening panel 0 resets skillIndex to 0 and hides the other panels. The auxiliary texts
        // are then drawn by pointing skillIndex at each auxiliary row in turn (0 drug, 1 cook, 2
        // rune), because ShowDrug, ShowCook and ShowMakeRune all look up
        // FindAuxiliaryByIndex(skillIndex). skillIndex goes back to 0 afterwards.
        OnSkillTypeToggleClick(0);
        ShowDrug();
        skillIndex = 1;
        ShowCook();
        skillIndex = 2;
        ShowMakeRune();
        // Resetting to 0 keeps skillIndex consistent with panel 0, which is still the one shown.
        skillIndex = 0;
        //加载按钮点击
        ButtonAddListener();
    }

    //界面类型选择
    private void OnSkillTypeToggleClick(int type)
    {
        // The panel container is re-enabled first, because the loop at the end only toggles its
        // children.
        transform.Find("Bg/SkillFunctionPanelList").gameObject.SetActive(true);
        this.skillType = (byte)type;
        // Switching panels always resets skillIndex to 0, so row handlers and upgrade buttons act
        // on the first row until another row is clicked.
        this.skillIndex = 0;
        if(skillType == 0)
        {
            // An empty list is skipped. Otherwise the toggle remembered in type1 is turned off and
            // row 0 turned on, which keeps the ToggleGroup's shown choice in line with skillIndex
            // 0. type1 itself is left unchanged.
            if (innerToggleList.Count > 0)
            {
                innerToggleList[type1].isOn = false;
                innerToggleList[0].isOn = true;
                ShowInner();
            }
        }
        else if (skillType == 1)
        {
            // Sect panel, same pattern with type2 and sectToggleList.
            if (sectToggleList.Count > 0)
            {
                sectToggleList[type2].isOn = false;
                sectToggleList[0].isOn = true;
                ShowSectSkill();
            }
        }
        else if (skillType == 2)
        {
            // The talent panel rebuilds its whole list each time it is opened instead of selecting
            // row 0. onInitTalentItem then reselects the last talent or row 0.
            RefreshTalentList();
        }
        else if(skillType == 3)
        {
            // Training panel, same pattern with type3 and practiceToggleList.
            if (practiceToggleList.Count > 0)
            {
                practiceToggleList[type3].isOn = false;
                practiceToggleList[0].isOn = true;
                ShowPracticeSkill();
            }
        }
        else if (skillType == 4)
        {
            // For the auxiliary panel only the drug panel is shown, found by name, to match row 0.
            // Its text was drawn in UpateSkillPanel and is not redrawn here.
            if (auxiliaryToggleList.Count > 0)
            {
                auxiliaryToggleList[type4].isOn = false;
                auxiliaryToggleList[0].isOn = true;
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/drugPanel").gameObject.SetActive(true);
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/cookPanel").gameObject.SetActive(false);
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel").gameObject.SetActive(false);
            }
        }

        // Shows only the child whose position equals type and hides every other. With type 2, for
        // example, only the third child stays active.
        for (int i = 0; i < transform.Find("Bg/SkillFunctionPanelList").childCount; i++)
        {
            transform.Find("Bg/SkillFunctionPanelList").GetChild(i).gameObject.SetActive(i == type);
        }
    }

    //心法条目列表初始化
    private void onInitInnerItem(GameObject go, int dataIndex)
    {
        // Row setup for the inner list. The toggle is recorded, joined to the list's ToggleGroup,
        // and filled from the inner record found by using the row number as its type. The cap
        // shown is the role level, so an inner level of 30 with role level 45 reads 30/45.
        Toggle temp = go.GetComponent<Toggle>();
        innerToggleList.Add(temp);
        temp.group = transform.Find("Bg/SkillFunctionPanelList/commonPanel/skillItemList/Viewport").GetComponent<UIWarpContent>().GetComponent<ToggleGroup>();
        Image icon = go.transform.Find("icon").GetComponent<Image>();
        Text name = go.transform.Find("name").GetComponent<Text>();
        Text level = go.transform.Find("level").GetComponent<Text>();

        // The row number is cast to byte and looked up as an inner type, the same key ShowInner
        // and the upgrade handlers use with skillIndex.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindInnerByType((byte)dataIndex);
        name.text = InnerData.GetInstance.GetName(skillInfo.id); ;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            level.text = string.Format("Level: {0}/{1}", InnerData.GetInstance.GetLevel(skillInfo.id), Global.GetInstance.Fairyland.RoleLv);
        else
            level.text = string.Format("等级：{0}/{1}", InnerData.GetInstance.GetLevel(skillInfo.id), Global.GetInstance.Fairyland.RoleLv);

        // The icon is set in the asynchronous load callback, so it can appear after the rest of
        // the row.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", InnerData.GetInstance.GetIcon(skillInfo.id) + "", (obj) =>
        {
            icon.sprite = obj as Sprite;
        });

        // Listeners are cleared first, so a row object that is initialised again fires only one
        // click handler.
        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        go.GetComponent<EXUI>().onClick.AddListener(delegate ()
        {
            OnInnerToggleClick(temp);
        });
    }

    //按钮点击
    void OnInnerToggleClick(Toggle go)
    {
        // The row's UIWarpContentItem.Index, not its position in innerToggleList, becomes
        // skillIndex. It is also kept in type1 so the next panel switch can turn this toggle off.
        int index = go.GetComponent<UIWarpContentItem>().Index;

        this.skillIndex = (byte)index;
        type1 = skillIndex;
        ShowInner();
    }

    /// <summary>
    /// Fills the description and upgrade texts for the inner entry at skillIndex. Callers change
    /// skillIndex first and then call this to redraw.
    /// </summary>
    void ShowInner()
    {
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindInnerByType(skillIndex);

        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            // The description comes straight from the table. The upgrade block below is built line
            // by line and may carry color tags, which the gesture menu strips when speaking it.
            transform.Find("Bg/SkillFunctionPanelList/commonPanel/skillDecPanel/Text").GetComponent<Text>().text = InnerData.GetInstance.GetDes(skillInfo.id);

            StringBuilder str = new StringBuilder();


            str.AppendFormat("Current Level <color=red>{0}</color>\n", InnerData.GetInstance.GetLevel(skillInfo.id));

            // At max level only the level and a max notice are shown. Otherwise the required role
            // level is the inner level plus one (level 29 needs role level 30), followed by the
            // coin cost and the coins held.
            if (InnerData.GetInstance.GetIsMaxLv(skillInfo.id))
            {
                str.AppendLine("Current level is max");
            }
            else
            {
                str.AppendFormat("Upgrade requires role level <color=red>{0}</color>\n", InnerData.GetInstance.GetLevel(skillInfo.id) + 1);
                str.AppendFormat("Upgrade requires Immortal Coins: {0}\nCurrent Immortal Coins: {1}",
                    InnerData.GetInstance.GetMoneyNum(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
            }
            transform.Find("Bg/SkillFunctionPanelList/commonPanel/upgradeNeedPanel/Text").GetComponent<Text>().text = str.ToString();
        }
        else
        {
            // The Chinese branch builds the same two texts as the English one, with the same
            // values.
            transform.Find("Bg/SkillFunctionPanelList/commonPanel/skillDecPanel/Text").GetComponent<Text>().text = InnerData.GetInstance.GetDes(skillInfo.id);

            StringBuilder str = new StringBuilder();
            str.AppendFormat("当前等级<color=red>{0}级</color>\n", InnerData.GetInstance.GetLevel(skillInfo.id));

            if (InnerData.GetInstance.GetIsMaxLv(skillInfo.id))
            {
                str.AppendLine("当前等级为最高级");
            }
            else
            {
                str.AppendFormat("升级所需人物等级<color=red>{0}</color>\n", InnerData.GetInstance.GetLevel(skillInfo.id) + 1);
                str.AppendFormat("升级需要仙币：{0}\n当前拥有仙币：{1}",
                    InnerData.GetInstance.GetMoneyNum(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
            }
            transform.Find("Bg/SkillFunctionPanelList/commonPanel/upgradeNeedPanel/Text").GetComponent<Text>().text = str.ToString();
        }
    }

    //心法升级
    void OnInnerUpButtonClick()
    {
        // Both upgrade buttons make the same call. The second argument is false for a single
        // upgrade and true for the one-click upgrade; InnerUpSuccess is the hook that redraws
        // afterwards.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindInnerByType(skillIndex);
        SkillEnc.GetInnerUp(skillInfo.id, false);
    }

    //一键心法升级
    void OnOneInnerUpButtonClick()
    {
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindInnerByType(skillIndex);
        SkillEnc.GetInnerUp(skillInfo.id, true);
    }

    //心法升级成功
    public void InnerUpSuccess()
    {
        // Redraws only the level text of the selected row, taken from innerToggleList at
        // skillIndex, then the detail panel, then shows a message in both languages. skillIndex
        // must still point at the upgraded row when this runs.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindInnerByType(skillIndex);

        Text level = innerToggleList[skillIndex].transform.Find("level").GetComponent<Text>();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            level.text = string.Format("Level: {0}/{1}", (object)InnerData.GetInstance.GetLevel(skillInfo.id), (object)Global.GetInstance.Fairyland.RoleLv);
        else
            level.text = string.Format("等级：{0}/{1}", InnerData.GetInstance.GetLevel(skillInfo.id), Global.GetInstance.Fairyland.RoleLv);

        ShowInner();

        // GameBase.Msg receives the Chinese and English texts together, which appears to be how it
        // handles both languages throughout this class.
        GameBase.Msg(string.Format("{0}升到了{1}级", InnerData.GetInstance.GetName(skillInfo.id), InnerData.GetInstance.GetLevel(skillInfo.id)), string.Format("{0} upgraded to level {1}", InnerData.GetInstance.GetName(skillInfo.id), InnerData.GetInstance.GetLevel(skillInfo.id)));
    }

    //心法转换
    void OnInnerTransferButtonClick()
    {
        // Only the inner entry with type 5 can be converted; any other selection shows a message
        // and returns.
        if (skillIndex != 5)
        {
            GameBase.Msg("此心法不可转换", "This Inner Force cannot be converted");
            return;
        }

        int id = Global.GetInstance.Fairyland.FindInnerByType(skillIndex).id;
        int transferId;
        // The paired id is found by a fixed offset of 1000 on either side of 7000: id 6012 maps to
        // 7012, and 7012 maps back to 6012.
        if (id < 7000)
        {
            transferId = id + 1000;
        }
        else
        {
            transferId = id - 1000;
        }

        string text;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            text = string.Format("Converting Inner Force costs 100,000 Immortal Coins. Are you sure you want to convert {0} to {1}? Skill effect after conversion: {2}", InnerData.GetInstance.GetName(id), InnerData.GetInstance.GetName(transferId), InnerData.GetInstance.GetDes(transferId));
        else
            text = string.Format("转换心法需要100000仙币，你确定要将{0}转换为{1}吗？转换后技能效果：{2}", InnerData.GetInstance.GetName(id), InnerData.GetInstance.GetName(transferId), InnerData.GetInstance.GetDes(transferId));

        // SkillEnc.InnerTransfer takes no id. It runs only from the confirm callback of
        // UseItemPasswordSure, after the dialog has shown both names, the coin cost and the new
        // description.
        Global.GetInstance.Fairyland.UseItemPasswordSure(text, (t) =>
        {
            SkillEnc.InnerTransfer();
        });
    }

    //心法转换成功
    public void OnInnerTransferSuccess()
    {
        GameBase.Msg("转换成功", "Conversion successful");
        // Reads type 5 again and renames row 5 directly, whatever skillIndex is, because
        // conversion exists only for that type. ShowInner then redraws the selected row.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindInnerByType(5);


        Text name = innerToggleList[5].transform.Find("name").GetComponent<Text>();
        name.text = InnerData.GetInstance.GetName(skillInfo.id);
        ShowInner();
    }

    //门派招式条目列表初始化
    private void onInitSectItem(GameObject go, int dataIndex)
    {
        // Row setup for sect moves. The cap shown is RoleLv / 10 + 2, limited to 15, except for a
        // move that is at max level and level 1, whose cap is 1. For example, role level 47 gives
        // 6, and role level 150 gives 17, which becomes 15.
        Toggle temp = go.GetComponent<Toggle>();
        sectToggleList.Add(temp);
        temp.group = getSkillItemList().GetComponent<ToggleGroup>();
        Image icon = go.transform.Find("icon").GetComponent<Image>();
        Text name = go.transform.Find("name").GetComponent<Text>();
        Text level = go.transform.Find("level").GetComponent<Text>();

        // Sect records are found by plain index, so dataIndex and skillIndex refer to the same
        // entry.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindSectByIndex(dataIndex);
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", SkillData.GetInstance.GetIcon(skillInfo.id) + "", (obj) =>
        {
            icon.sprite = obj as Sprite;
        });

        name.text = SkillData.GetInstance.GetName(skillInfo.id);

        byte skillLevel = SkillData.GetInstance.GetLevel(skillInfo.id);

        int tempLv;
        if (SkillData.GetInstance.GetIsMaxLv(skillInfo.id) && skillLevel == 1)
        {
            tempLv = 1;
        }
        else
        {
            tempLv = Global.GetInstance.Fairyland.RoleLv / 10 + 2;
            if (tempLv > 15)
            {
                tempLv = 15;
            }
        }

        if (PlatformAdaptManage.GetInstance.UseEnglish)
            level.text = string.Format("Level: {0}/{1}", skillLevel, tempLv);
        else
            level.text = string.Format("等级：{0}/{1}", skillLevel, tempLv);

        // The locked label replaces the level text just written, so it is what shows whenever the
        // move's unlock level is above the role level.
        if(SkillData.GetInstance.GetPlayerUnlockLv(skillInfo.id) > Global.GetInstance.Fairyland.RoleLv)
        {
            level.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Locked" : "未解锁";
        }

        //添加事件
        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        go.GetComponent<EXUI>().onClick.AddListener(delegate ()
        {
            OnSectToggleClick(temp);
        });

    }

    //按钮点击
    void OnSectToggleClick(Toggle go)
    {
        // Same as the inner handler: the item Index becomes skillIndex and is kept in type2.
        int index = go.GetComponent<UIWarpContentItem>().Index;

        this.skillIndex = (byte)index;
        type2 = skillIndex;
        ShowSectSkill();
    }

    //门派招式界面刷新
    void ShowSectSkill()
    {
        // Builds two texts for the sect move at skillIndex: a stats block and an upgrade block.
        // Speed and efficiency are stored in tenths of a percent and divided by 10, so 125 prints
        // 12.5%. Alignment such as {0,-5} left-aligns a value in a fixed width so the columns line
        // up.
        SkillData data = SkillData.GetInstance;
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindSectByIndex(skillIndex);

        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            StringBuilder str = new StringBuilder();
            str.AppendFormat("【Skill Effect】{0}\n", data.GetDec(skillInfo.id));
            str.AppendFormat("【Unlock Lv】{0,-5}【Type】{1}\n", data.GetPlayerUnlockLv(skillInfo.id), data.GetTypeName(data.GetType(skillInfo.id)));
            str.AppendFormat("【Power】{0,-10}【Speed】{1}%【Efficiency】{2}%\n",
                data.GetAtkBase(skillInfo.id), data.GetVelocity(skillInfo.id) / 10.0f, data.GetEfficiency(skillInfo.id) / 10.0f);
            // Mana cost depends on the role level as well as the move id, so the same move can
            // show different costs at different role levels.
            str.AppendFormat("【Cost Mp】{0,-10}【Cost Ep】{1}【Cooldown】{2}\n",
                data.GetCostMp(skillInfo.id, Global.GetInstance.Fairyland.RoleLv), data.GetCostEp(skillInfo.id), data.GetCoolNum(skillInfo.id));
            str.AppendFormat("【Resistance】Gold{0}, Wood{1}, Water{2}, Fire{3}, Earth{4}\n",
                data.GetGoldDef(skillInfo.id), data.GetWoodDef(skillInfo.id), data.GetWaterDef(skillInfo.id), data.GetFireDef(skillInfo.id), data.GetSoilDef(skillInfo.id));
            transform.Find("Bg/SkillFunctionPanelList/sectSkillPanel/skillDecPanel/Text").GetComponent<Text>().text = str.ToString();

            // The builder is replaced rather than cleared, leaving the stats text already written
            // untouched.
            str = new StringBuilder();


            str.AppendFormat("Current Level <color=red>{0}</color>\n", data.GetLevel(skillInfo.id));

            if (data.GetIsMaxLv(skillInfo.id))
            {
                str.AppendLine("Current level is max");
            }
            else
            {
                // Below max level the block lists, in order: required role level, upgrade effect,
                // cost items, then coin cost and coins held.
                str.AppendFormat("Upgrade requires role level:<color=red>{0}</color>\n", data.GetPlayerUseLv(skillInfo.id));

                string upDes = data.GetUpDec(skillInfo.id);
                if (!string.IsNullOrEmpty(upDes))
                {
                    str.AppendFormat("Upgrade Effect: {0}\n", upDes);
                }
                else
                {
                    // Without an upgrade description, id + 1 is read as the next level. A positive
                    // power gain is shown; failing that, a positive speed gain in percent
                    // (velocity 140 against 125 prints +1.5%). If neither grows, no effect line
                    // appears.
                    short upAtk = (short)(data.GetAtkBase(skillInfo.id + 1) - data.GetAtkBase(skillInfo.id));
                    short upVel = (short)(data.GetVelocity(skillInfo.id + 1) - data.GetVelocity(skillInfo.id));
                    if (upAtk > 0)
                    {
                        str.AppendFormat("Upgrade Effect: Power +{0}\n", upAtk);
                    }
                    else if (upVel > 0)
                    {
                        str.AppendFormat("Upgrade Effect: Speed +{0}%\n", upVel * 0.1f);
                    }
                }

                // Cost item ids and counts are paired by position. Only ids above 0 add a line, so
                // a slot holding 0 adds nothing.
                List<int> propID = data.GetCostPropID(skillInfo.id);
                List<int> propNum = data.GetCostPropNum(skillInfo.id);

                StringBuilder tempStr = new StringBuilder();
                for (int i = 0; i < propID.Count; i++)
                {
                    if (propID[i] > 0)
                    {
                        tempStr.AppendFormat("Upgrade requires item: {0}*{1}\n", HomeItemData.GetInstance.GetItemName(propID[i]), propNum[i]);
                    }
                    else
                    {
                        tempStr.Append("");
                    }
                }
                // Any item lines go in front of the coin cost in the same block.
                str.AppendFormat("{0}Upgrade requires Immortal Coins: {1}\nCurrent Immortal Coins: {2}", tempStr, data.GetCostMoney(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
            }
            transform.Find("Bg/SkillFunctionPanelList/sectSkillPanel/upgradeNeedPanel/Text").GetComponent<Text>().text = str.ToString();
        }
        else
        {
            // The Chinese branch matches the English branch value for value; only the labels
            // differ.
            StringBuilder str = new StringBuilder();
            str.AppendFormat("【技能效果】{0}\n", data.GetDec(skillInfo.id));
            str.AppendFormat("【解锁等级】{0,-5}【五行系别】{1}\n", data.GetPlayerUnlockLv(skillInfo.id), data.GetTypeName(data.GetType(skillInfo.id)));
            str.AppendFormat("【威力】{0,-10}【速率】{1}%【效率】{2}%\n",
                data.GetAtkBase(skillInfo.id), data.GetVelocity(skillInfo.id) / 10.0f, data.GetEfficiency(skillInfo.id) / 10.0f);
            str.AppendFormat("【消耗真气】{0,-10}【消耗斗气】{1}【技能间隔】{2}\n",
                data.GetCostMp(skillInfo.id, Global.GetInstance.Fairyland.RoleLv), data.GetCostEp(skillInfo.id), data.GetCoolNum(skillInfo.id));
            str.AppendFormat("【五行抗性】金抗{0}，木抗{1}，水抗{2}，火抗{3}，土抗{4}\n",
                data.GetGoldDef(skillInfo.id), data.GetWoodDef(skillInfo.id), data.GetWaterDef(skillInfo.id), data.GetFireDef(skillInfo.id), data.GetSoilDef(skillInfo.id));
            transform.Find("Bg/SkillFunctionPanelList/sectSkillPanel/skillDecPanel/Text").GetComponent<Text>().text = str.ToString();

            str = new StringBuilder();


            if (data.GetIsMaxLv(skillInfo.id) && data.GetLevel(skillInfo.id) == 1)
            {
                str.AppendFormat("当前等级<color=red>{0}</color>\n", data.GetLevel(skillInfo.id));
            }
            else
            {
                str.AppendFormat("当前等级<color=red>{0}</color>\n", data.GetLevel(skillInfo.id));
            }

            if (data.GetIsMaxLv(skillInfo.id))
            {
                str.AppendLine("当前等级为最高级");
            }
            else
            {
                str.AppendFormat("升级所需人物等级:<color=red>{0}</color>\n", data.GetPlayerUseLv(skillInfo.id));

                string upDes = data.GetUpDec(skillInfo.id);
                if (!string.IsNullOrEmpty(upDes))
                {
                    str.AppendFormat("升级效果：{0}\n", upDes);
                }
                else
                {
                    // Same next-level comparison as the English branch: power first, then speed in
                    // tenths of a percent.
                    short upAtk = (short)(data.GetAtkBase(skillInfo.id + 1) - data.GetAtkBase(skillInfo.id));
                    short upVel = (short)(data.GetVelocity(skillInfo.id + 1) - data.GetVelocity(skillInfo.id));
                    if (upAtk > 0)
                    {
                        str.AppendFormat("升级效果：威力提升{0}\n", upAtk);
                    }
                    else if (upVel > 0)
                    {
                        str.AppendFormat("升级效果：速率提升{0}%\n", upVel * 0.1f);
                    }
                }

                List<int> propID = data.GetCostPropID(skillInfo.id);
                List<int> propNum = data.GetCostPropNum(skillInfo.id);

                StringBuilder tempStr = new StringBuilder();
                for (int i = 0; i < propID.Count; i++)
                {
                    if (propID[i] > 0)
                    {
                        tempStr.AppendFormat("升级需要道具：{0}*{1}\n", HomeItemData.GetInstance.GetItemName(propID[i]), propNum[i]);
                    }
                    else
                    {
                        tempStr.Append("");
                    }
                }
                str.AppendFormat("{0}升级需要仙币：{1}\n当前拥有仙币：{2}", tempStr, data.GetCostMoney(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
            }
            transform.Find("Bg/SkillFunctionPanelList/sectSkillPanel/upgradeNeedPanel/Text").GetComponent<Text>().text = str.ToString();
        }
    }

    //门派招式升级
    void OnSectUpButtonClick()
    {
        // Upgrading is refused with a message at max level. Otherwise SkillEnc.GetSectUp is called
        // with the move id, and SectUpSuccess redraws afterwards.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindSectByIndex(skillIndex);
        if (SkillData.GetInstance.GetIsMaxLv(skillInfo.id))
        {
            GameBase.Msg("当前等级为最高级", "Current level is max");
            return;
        }
        if (SkillData.GetInstance.GetIsMaxLv(skillInfo.id))
        {
            GameBase.Msg("角色", "Role");
            return;
        }
        SkillEnc.GetSectUp(skillInfo.id);
    }

    /// <summary>
    /// Recomputes the same cap as onInitSectItem (RoleLv / 10 + 2, at most 15, or 1 for a level-1
    /// max move) and writes it into the row at skillIndex in sectToggleList. It then redraws the
    /// details and reports the new level.
    /// </summary>
    public void SectUpSuccess()
    {
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindSectByIndex(skillIndex);


        byte level = SkillData.GetInstance.GetLevel(skillInfo.id);
        int tempLv;
        if (SkillData.GetInstance.GetIsMaxLv(skillInfo.id) && level == 1)
        {
            tempLv = 1;
        }
        else
        {
            tempLv = Global.GetInstance.Fairyland.RoleLv / 10 + 2;
            if (tempLv > 15)
            {
                tempLv = 15;
            }
        }


        // The row is found by skillIndex, so this must run while the upgraded move is still
        // selected.
        Text levelText = sectToggleList[skillIndex].transform.Find("level").GetComponent<Text>();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            levelText.text = string.Format("Level: {0}/{1}", level, tempLv);
        else
            levelText.text = string.Format("等级：{0}/{1}", level, tempLv);
        ShowSectSkill();

        GameBase.Msg(string.Format("{0}升到了{1}级", SkillData.GetInstance.GetName(skillInfo.id), level), string.Format("{0} upgraded to level {1}", SkillData.GetInstance.GetName(skillInfo.id), level));
    }

    /// <summary>
    /// Learned and active checks use List.Contains, so a duplicate id in either list does not
    /// change the answer.
    /// </summary>
    bool IsTalentLearnt(byte id)
    {
        return _arrMyLearntTalentId.Contains(id);
    }

    bool IsTalentActive(byte id)
    {
        return _byteActiveTalentId.Contains(id);
    }

    /// <summary>
    /// Row setup for one school talent, read from _talentIdList[dataIndex], in one of three states.
    /// An active talent shows the state badge. A learned but inactive talent shows a switch cost
    /// only when another talent of the same required level is active. A talent not yet learned is
    /// greyed and shows either the level it needs or its learn cost.
    /// </summary>
    private void onInitTalentItem(GameObject go, int dataIndex)
    {
        Toggle temp = go.GetComponent<Toggle>();
        talentList.Add(temp);
        temp.group = getTalentItemList().GetComponent<ToggleGroup>();
        Image icon = go.transform.Find("icon").GetComponent<Image>();
        Text name = go.transform.Find("name").GetComponent<Text>();
        Text level = go.transform.Find("level").GetComponent<Text>();
        Text state = go.transform.Find("state/Text").GetComponent<Text>();

        byte tId = _talentIdList[dataIndex];
        // The required level decides both the learn gate and the same-level rule, under which only
        // one talent per level can be active.
        byte lvNeed = DbDataBase<TalentData>.GetInstance.GetLevel(tId);
        if (IsTalentActive(tId))
        {
            go.transform.Find("state").gameObject.SetActive(true);
            go.transform.Find("state/Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Activated" : "已激活";
            icon.color = Color.white;
        }
        else
        {
            go.transform.Find("state").gameObject.SetActive(false);
            if (IsTalentLearnt(tId))
            {
                icon.color = Color.white;
                level.color = Color.white;

                bool sameLevelActived = false;
                // Scans all school talents for a different one with the same required level that
                // is active. OnSwitchTalent and the gesture menu repeat the same check.
                foreach (byte id in _talentIdList)
                {
                    if (id != tId && DbDataBase<TalentData>.GetInstance.GetLevel(id) == lvNeed && IsTalentActive(id))
                    {
                        sameLevelActived = true;
                        break;
                    }
                }

                // Example: a learned level-40 talent while another level-40 talent is active shows
                // its switch cost in talent pills, plus strategy books when that second count is
                // above 0. With no such rival, the text is empty because activating costs nothing
                // extra.
                if (sameLevelActived)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        level.text = "Activation requires Talent Pill " + DbDataBase<TalentData>.GetInstance.GetPropSwitchNum(tId).ToString();
                        int tempPropNum = DbDataBase<TalentData>.GetInstance.GetPropSwitchNum2(tId);
                        if (tempPropNum > 0)
                        {
                            level.text += ", requires Strategy Book " + tempPropNum.ToString();
                        }
                    }
                    else
                    {
                        level.text = "激活需要天赋丹" + DbDataBase<TalentData>.GetInstance.GetPropSwitchNum(tId).ToString();
                        int tempPropNum = DbDataBase<TalentData>.GetInstance.GetPropSwitchNum2(tId);
                        if (tempPropNum > 0)
                        {
                            level.text += "，需要行军策" + tempPropNum.ToString();
                        }
                    }
                }
                else
                {
                    level.text = string.Empty;
                }
            }
            else
            {
                icon.color = Color.gray;

                //只激活的可以激活
                if (Global.GetInstance.Fairyland.RoleLv < lvNeed)
                {
                    level.color = Color.red;

                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        level.text = lvNeed.ToString() + " Level required to comprehend";
                    }
                    else
                    {
                        level.text = lvNeed.ToString() + "级可领悟";
                    }
                }
                else
                {
                    level.color = Color.white;
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        level.text = "Comprehension requires Talent Pill " + DbDataBase<TalentData>.GetInstance.GetPropLearnNum(tId).ToString();
                        int tempPropNum = DbDataBase<TalentData>.GetInstance.GetPropLearnNum2(tId);
                        if (tempPropNum > 0)
                        {
                            level.text += ", requires Strategy Book " + tempPropNum.ToString();
                        }
                    }
                    else
                    {
                        level.text = "领悟需要天赋丹" + DbDataBase<TalentData>.GetInstance.GetPropLearnNum(tId).ToString();
                        int tempPropNum = DbDataBase<TalentData>.GetInstance.GetPropLearnNum2(tId);
                        if (tempPropNum > 0)
                        {
                            level.text += "，需要行军策" + tempPropNum.ToString();
                        }
                    }
                }
            }
        }

        // The icon loads asynchronously like the other lists, and the name is set right after
        // without waiting for it.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", DbDataBase<TalentData>.GetInstance.GetIcon(tId) + "", (obj) =>
        {
            icon.sprite = obj as Sprite;
        });

        name.text = DbDataBase<TalentData>.GetInstance.GetName(tId);

        // Unlike the other lists, existing click listeners are not cleared before this one is
        // added.
        go.GetComponent<EXUI>().onClick.AddListener(delegate ()
        {
            OnTalentToggleClick(temp);
        });

        // Reselects the talent chosen before the rebuild, or row 0 when none was chosen yet
        // (curTalentId 0), so the detail text and buttons are filled after each refresh. When a
        // special slot is current (101 or 102), a row matches only if a school talent has that id.
        if (curTalentId == tId || (curTalentId == 0 && dataIndex == 0))
        {
            temp.isOn = true;
            OnTalentToggleClick(temp);
        }
    }

    /// <summary>
    /// Id the talent detail panel refers to: 0 before any choice, a school talent id after a row
    /// click, or 101/102 after a special-slot click. The study, carry, reset and replace buttons,
    /// and LearnTalentOk, ResetTalentOk and ReplaceTalentOk, all branch on it.
    /// </summary>
    byte curTalentId = 0;
    //按钮点击
    void OnTalentToggleClick(Toggle go)
    {
        // Sets curTalentId from the row's item Index and shows at most one action button. Study
        // appears if the talent is not learned and the role level meets its requirement; carry
        // (activate) appears if it is learned but inactive; neither appears if it is active.
        int index = go.GetComponent<UIWarpContentItem>().Index;
        curTalentId = _talentIdList[index];

        transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Text").GetComponent<Text>().text = DbDataBase<TalentData>.GetInstance.GetDesc(curTalentId);
        if (!IsTalentLearnt(curTalentId))
        {
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/studyBtn").gameObject.SetActive(Global.GetInstance.Fairyland.RoleLv >= DbDataBase<TalentData>.GetInstance.GetLevel(curTalentId));
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/carryBtn").gameObject.SetActive(false);
        }
        else if (!IsTalentActive(curTalentId))
        {
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/studyBtn").gameObject.SetActive(false);
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/carryBtn").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/studyBtn").gameObject.SetActive(false);
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/carryBtn").gameObject.SetActive(false);
        }

        // The special-slot controls are always hidden when a school row is chosen; only the
        // Talent1/Talent2 handlers show them.
        transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/resetBtn").gameObject.SetActive(false);
        transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/replaceBtn").gameObject.SetActive(false);
        transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TextNew").gameObject.SetActive(false);
        transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TalentNew").gameObject.SetActive(false);
    }

    void OnSwitchTalent(byte talentId)
    {
        // Activating while another talent of the same required level is active costs items, so the
        // UseItemPasswordSure dialog lists talent pills and, when above 0, strategy books.
        // Otherwise a plain CreateMakeSure confirmation is enough. Both paths call
        // TalentEnc.Switch with the same id, and SwitchTalentOk updates the active set.
        byte lvNeed = DbDataBase<TalentData>.GetInstance.GetLevel(talentId);
        bool IsSameLevelActived = false;
        foreach (byte id in _talentIdList)
        {
            if (id != talentId && DbDataBase<TalentData>.GetInstance.GetLevel(id) == lvNeed && IsTalentActive(id))
            {
                IsSameLevelActived = true;
                break;
            }
        }

        if (IsSameLevelActived)
        {
            string text;
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                text = "You have activated another talent of the same level. Switching will deactivate the other one. Switching requires " + DbDataBase<TalentData>.GetInstance.GetPropSwitchNum(talentId).ToString() + " Talent Pills, ";
                int propNum2 = DbDataBase<TalentData>.GetInstance.GetPropSwitchNum2(talentId);
                if (propNum2 > 0)
                {
                    text += propNum2.ToString() + " Strategy Books, ";
                }
                text += "Are you sure you want to continue?";
            }
            else
            {
                text = "你已经激活了同等级其他天赋，切换激活此天赋后会卸下同等级其他天赋，切换需要" + DbDataBase<TalentData>.GetInstance.GetPropSwitchNum(talentId).ToString() + "个天赋丹，";

                int propNum2 = DbDataBase<TalentData>.GetInstance.GetPropSwitchNum2(talentId);
                if (propNum2 > 0)
                {
                    text += propNum2.ToString() + "个行军策，";
                }

                text += "你确定要继续吗？";
            }

            Global.GetInstance.Fairyland.UseItemPasswordSure(text, (pass) =>
            {
                TalentEnc.Switch(talentId);
            });
        }
        else
        {
            CreateMakeSure(PlatformAdaptManage.GetInstance.UseEnglish ? "Are you sure you want to activate this talent?" : "你确定要激活此天赋吗？", () =>
            {
                TalentEnc.Switch(talentId);
            });
        }
    }

    void OnLearnTalent(byte talentId)
    {
        // Builds the learn cost from the table's learn counts, adding strategy books only when
        // that count is above 0, and asks for confirmation before TalentEnc.Learn. For a special
        // slot, talentId is 101 or 102 and the costs are looked up under that id.
        string text;

        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            text = "Comprehending this talent requires " + DbDataBase<TalentData>.GetInstance.GetPropLearnNum(talentId).ToString() + " Talent Pills, ";
            int propNum2 = DbDataBase<TalentData>.GetInstance.GetPropLearnNum2(talentId);
            if (propNum2 > 0)
            {
                text += propNum2.ToString() + " Strategy Books, ";
            }
        }
        else
        {
            text = "领悟此天赋需要" + DbDataBase<TalentData>.GetInstance.GetPropLearnNum(talentId).ToString() + "个天赋丹，";
            int propNum2 = DbDataBase<TalentData>.GetInstance.GetPropLearnNum2(talentId);
            if (propNum2 > 0)
            {
                text += propNum2.ToString() + "个行军策，";
            }
        }


        CreateMakeSure(text + (PlatformAdaptManage.GetInstance.UseEnglish ? "Are you sure you want to continue?" : "你确定要继续吗？"), () =>
        {
            TalentEnc.Learn(talentId);
        });
    }

    void OnResetTalent(byte talentId)
    {
        // Reset reads its cost from the switch counts of the given id (101 or 102 when called from
        // the slot buttons). It calls TalentEnc.Reset only from the confirm callback. The rolled
        // result comes through ResetTalentOk and waits as pending until it is replaced.
        string text;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            text = "Resetting talent will randomly select from the special talent pool, takes effect after replacement. Resetting requires " + DbDataBase<TalentData>.GetInstance.GetPropSwitchNum(talentId).ToString() + " Talent Pills, ";
            int propNum2 = DbDataBase<TalentData>.GetInstance.GetPropSwitchNum2(talentId);
            if (propNum2 > 0)
            {
                text += propNum2.ToString() + " Strategy Books, ";
            }
            text += "Are you sure you want to continue?";
        }
        else
        {
            text = "重置天赋会从特殊天赋池中随机抽取天赋，替换后才会生效，重置需要" + DbDataBase<TalentData>.GetInstance.GetPropSwitchNum(talentId).ToString() + "个天赋丹，";

            int propNum2 = DbDataBase<TalentData>.GetInstance.GetPropSwitchNum2(talentId);
            if (propNum2 > 0)
            {
                text += propNum2.ToString() + "个行军策，";
            }

            text += "你确定要继续吗？";
        }
        Global.GetInstance.Fairyland.UseItemPasswordSure(text, (pass) =>
        {
            TalentEnc.Reset(talentId);
        });
    }

    void OnReplaceTalent(byte talentId)
    {
        // Replacement sends only the slot id. ReplaceTalentOk then moves the pending talent into
        // the slot.
        Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? "Are you sure you want to replace the original talent with the reset one?" : "你确定要使用重置后的天赋替换原天赋吗", (pass) =>
        {
            TalentEnc.Replace(talentId);
        });
    }

    void RefreshTalentList()
    {
        // talentList is cleared before ClearAll and Init so that onInitTalentItem appends rows
        // from index 0 again. The gesture menu holds this same list object, so it sees the rebuilt
        // rows.
        talentList.Clear();
        getTalentItemList().ClearAll();
        getTalentItemList().Init(_talentIdList.Count);

        // The special slots are redrawn on every refresh. An empty slot (0) keeps whatever name
        // and icon it showed before.
        RefreshSpecialTalent();
    }

    void RefreshSpecialTalent()
    {
        if (talent1 > 0)
        {
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent1/name").GetComponent<Text>().text = DbDataBase<TalentData>.GetInstance.GetName(talent1);
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", DbDataBase<TalentData>.GetInstance.GetIcon(talent1) + "", (obj) =>
            {
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent1/icon").GetComponent<Image>().sprite = obj as Sprite;
            });
        }

        if (talent2 > 0)
        {
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent2/name").GetComponent<Text>().text = DbDataBase<TalentData>.GetInstance.GetName(talent2);
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", DbDataBase<TalentData>.GetInstance.GetIcon(talent2) + "", (obj) =>
            {
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent2/icon").GetComponent<Image>().sprite = obj as Sprite;
            });
        }
    }

    void InitNewTalent()
    {
        // Binds the special-talent controls once. Talent1 and Talent2 set curTalentId to 101 or
        // 102 and hide carry. They then show reset when the slot is filled, or study when it is
        // empty and the role level reaches 45 (slot 1) or 65 (slot 2).
        transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/viewBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            GameEnvironment.GetInstance.LoadScene("TalentList");
        });

        transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/resetBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OnResetTalent(curTalentId);
        });
        transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/replaceBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OnReplaceTalent(curTalentId);
        });

        // The result handlers call this click again through onClick.Invoke to redraw the slot
        // after a change.
        transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent1").GetComponent<EXUI>().onClick.AddListener(delegate ()
        {
            curTalentId = 101;
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/carryBtn").gameObject.SetActive(false);
            if (talent1 > 0)
            {
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/studyBtn").gameObject.SetActive(false);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/resetBtn").gameObject.SetActive(true);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Text").GetComponent<Text>().text = DbDataBase<TalentData>.GetInstance.GetDesc(talent1);
            }
            else
            {
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/resetBtn").gameObject.SetActive(false);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Text").GetComponent<Text>().text = string.Empty;
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/studyBtn").gameObject.SetActive(Global.GetInstance.Fairyland.RoleLv >= 45);
            }

            // A pending rolled talent (talent1New above 0) shows the replace button, its
            // description, name and icon. Without one, those three controls are hidden.
            if (talent1New > 0)
            {
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/replaceBtn").gameObject.SetActive(true);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TextNew").gameObject.SetActive(true);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TalentNew").gameObject.SetActive(true);

                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TalentNew/name").GetComponent<Text>().text = DbDataBase<TalentData>.GetInstance.GetName(talent1New);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TextNew").GetComponent<Text>().text = DbDataBase<TalentData>.GetInstance.GetDesc(talent1New);
                GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", DbDataBase<TalentData>.GetInstance.GetIcon(talent1New) + "", (obj) =>
                {
                    transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TalentNew/icon").GetComponent<Image>().sprite = obj as Sprite;
                });
            }
            else
            {
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/replaceBtn").gameObject.SetActive(false);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TextNew").gameObject.SetActive(false);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TalentNew").gameObject.SetActive(false);
            }
        });

        // Slot 2 mirrors slot 1, using 102, talent2, talent2New and the role-level threshold 65.
        transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent2").GetComponent<EXUI>().onClick.AddListener(delegate ()
        {
            curTalentId = 102;
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/carryBtn").gameObject.SetActive(false);
            if (talent2 > 0)
            {
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/studyBtn").gameObject.SetActive(false);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/resetBtn").gameObject.SetActive(true);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Text").GetComponent<Text>().text = DbDataBase<TalentData>.GetInstance.GetDesc(talent2);
            }
            else
            {
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/resetBtn").gameObject.SetActive(false);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Text").GetComponent<Text>().text = string.Empty;
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/studyBtn").gameObject.SetActive(Global.GetInstance.Fairyland.RoleLv >= 65);
            }

            if (talent2New > 0)
            {
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/replaceBtn").gameObject.SetActive(true);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TextNew").gameObject.SetActive(true);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TalentNew").gameObject.SetActive(true);

                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TalentNew/name").GetComponent<Text>().text = DbDataBase<TalentData>.GetInstance.GetName(talent2New);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TextNew").GetComponent<Text>().text = DbDataBase<TalentData>.GetInstance.GetDesc(talent2New);
                GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", DbDataBase<TalentData>.GetInstance.GetIcon(talent2New) + "", (obj) =>
                {
                    transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TalentNew/icon").GetComponent<Image>().sprite = obj as Sprite;
                });
            }
            else
            {
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/replaceBtn").gameObject.SetActive(false);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TextNew").gameObject.SetActive(false);
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TalentNew").gameObject.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Replaces the learned and active sets and the four slot values, then rebuilds the talent
    /// rows. AddRange copies the array elements, so later changes to the passed arrays do not reach
    /// this view.
    /// </summary>
    internal void SetMyTalentList(byte[] arrByteTalentId, byte[] byteActiveId, byte talent1, byte talent1New, byte talent2, byte talent2New)
    {
        this._arrMyLearntTalentId.Clear();
        this._byteActiveTalentId.Clear();

        this._arrMyLearntTalentId.AddRange(arrByteTalentId);
        this._byteActiveTalentId.AddRange(byteActiveId);

        this.talent1 = talent1;
        this.talent1New = talent1New;
        this.talent2 = talent2;
        this.talent2New = talent2New;

        RefreshTalentList();
    }

    /// <summary>
    /// Any curTalentId above 100 counts as a special slot: 101 stores the new id in talent1 and 102
    /// in talent2, each followed by a redraw through the slot's click handler. Otherwise the id is
    /// added to the learned set once and the rows are rebuilt; an id already present changes
    /// nothing and triggers no rebuild.
    /// </summary>
    internal void LearnTalentOk(byte byteTalentId)
    {
        if (curTalentId > 100)
        {
            if (curTalentId == 101)
            {
                talent1 = byteTalentId;
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent1").GetComponent<EXUI>().onClick.Invoke();
            }
            else if (curTalentId == 102)
            {
                talent2 = byteTalentId;
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent2").GetComponent<EXUI>().onClick.Invoke();
            }
            RefreshSpecialTalent();
            // The learned message is shown only for the special-slot branch; a school talent shows
            // its new state in the rebuilt row instead.
            GameBase.Msg("你领悟了" + DbDataBase<TalentData>.GetInstance.GetName(byteTalentId), "You comprehended " + DbDataBase<TalentData>.GetInstance.GetName(byteTalentId));
        }
        else
        {
            if (!_arrMyLearntTalentId.Contains(byteTalentId))
            {
                _arrMyLearntTalentId.Add(byteTalentId);
                RefreshTalentList();
            }
        }
    }

    /// <summary>
    /// Removes removeTalentId from the active set if present and adds the new id if absent, so the
    /// set never gains a duplicate. Example: active {5, 9}, switching to 7 and removing 5 gives {9,
    /// 7}.
    /// </summary>
    internal void SwitchTalentOk(byte byteTalentId, byte removeTalentId)
    {
        if (_byteActiveTalentId.Contains(removeTalentId))
            _byteActiveTalentId.Remove(removeTalentId);
        if (!_byteActiveTalentId.Contains(byteTalentId))
            _byteActiveTalentId.Add(byteTalentId);

        // A full rebuild is needed because the same-level rule changes the text of every talent at
        // that level, not just the two involved.
        RefreshTalentList();
    }

    /// <summary>
    /// Stores the rolled id as pending in the slot named by curTalentId and redraws it; the talent
    /// already in the slot stays until ReplaceTalentOk. If curTalentId is neither 101 nor 102,
    /// nothing is stored, but the message still shows.
    /// </summary>
    internal void ResetTalentOk(byte byteTalentId)
    {
        if (curTalentId == 101)
        {
            talent1New = byteTalentId;
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent1").GetComponent<EXUI>().onClick.Invoke();
        }
        else if (curTalentId == 102)
        {
            talent2New = byteTalentId;
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent2").GetComponent<EXUI>().onClick.Invoke();
        }


        GameBase.Msg("你领悟了" + DbDataBase<TalentData>.GetInstance.GetName(byteTalentId) + "，替换后生效", "You comprehended " + DbDataBase<TalentData>.GetInstance.GetName(byteTalentId) + ", takes effect after replacement");
    }

    /// <summary>
    /// Moves the pending id into the slot and sets the pending value to 0, which hides the replace
    /// controls in the redraw that follows.
    /// </summary>
    internal void ReplaceTalentOk()
    {
        if (curTalentId == 101)
        {
            talent1 = talent1New;
            talent1New = 0;
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent1").GetComponent<EXUI>().onClick.Invoke();
        }
        else if (curTalentId == 102)
        {
            talent2 = talent2New;
            talent2New = 0;
            transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent2").GetComponent<EXUI>().onClick.Invoke();
        }
        // RefreshSpecialTalent updates the slot's name and icon, which the click redraw above does
        // not touch.
        RefreshSpecialTalent();
        GameBase.Msg("替换成功", "Replacement successful");
    }


    /// <summary>
    /// Row setup for training skills, found by sorted index. The cap shown is RoleLv / 5 + 1, at
    /// most 30: role level 47 gives 10 and role level 200 gives 30. The training badge shows only
    /// on the entry in main-training state.
    /// </summary>
    private void onInitPracticeItem(GameObject go, int dataIndex)
    {
        Toggle temp = go.GetComponent<Toggle>();
        practiceToggleList.Add(temp);
        temp.group = transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillItemList/Viewport").GetComponent<UIWarpContent>().GetComponent<ToggleGroup>();
        Image icon = go.transform.Find("icon").GetComponent<Image>();
        Text name = go.transform.Find("name").GetComponent<Text>();
        Text level = go.transform.Find("level").GetComponent<Text>();
        GameObject state = go.transform.Find("state").gameObject;
        Text stateText = state.transform.Find("Text").GetComponent<Text>();

        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindPracticeSortByIdx((byte)dataIndex);

        name.text = ResearchData.GetInstance.GetName(skillInfo.id);
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            level.text = string.Format("Level: {0}/{1}", ResearchData.GetInstance.GetLevel(skillInfo.id), Math.Min(Global.GetInstance.Fairyland.RoleLv / 5 + 1, 30));
        else
            level.text = string.Format("等级：{0}/{1}", ResearchData.GetInstance.GetLevel(skillInfo.id), Math.Min(Global.GetInstance.Fairyland.RoleLv / 5 + 1, 30));

        stateText.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Training" : "修炼中";
        if (skillInfo.isOnState)
        {
            state.SetActive(true);
        }
        else
        {
            state.SetActive(false);
        }

        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", ResearchData.GetInstance.GetIcon(skillInfo.id) + "", (obj) =>
        {
            icon.sprite = obj as Sprite;
        });

        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        go.GetComponent<EXUI>().onClick.AddListener(delegate ()
        {
            OnPracticeToggleClick(temp);
        });
    }

    //按钮点击
    void OnPracticeToggleClick(Toggle go)
    {
        // The item Index becomes skillIndex and type3 before the detail redraw.
        int index = go.GetComponent<UIWarpContentItem>().Index;

        skillIndex = (byte)index;
        type3 = skillIndex;
        ShowPracticeSkill();
    }

    void ShowPracticeSkill()
    {
        // Fills the training detail texts for the entry at skillIndex and adds or removes the
        // speed gesture element, depending on whether row 2 is shown.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindPracticeSortByIdx(skillIndex);
        //加入时间校验
        if (skillInfo.endTime.Year > 2020)
        {
            // When endTime holds a set time and UTC plus eight hours is past it, the record's id
            // is stepped back by one and endTime is reset to DateTime.MinValue before anything
            // else is read, so the texts below use the lower id.
            if (DateTime.UtcNow.AddHours(8) > skillInfo.endTime)
            {
                skillInfo.id--;
                skillInfo.endTime = DateTime.MinValue;
            }
        }
        transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/Text").GetComponent<Text>().text = ResearchData.GetInstance.GetDes(skillInfo.id);

        StringBuilder str = new StringBuilder();

        // Here GetIsMaxLv returns a state byte. 2 prints the broken-through level with its end
        // time. 1 prints the exp needed to break through. Any other value prints the exp needed to
        // level up. States 1 and other also list the coin cost and the learn count left today.
        byte lv = ResearchData.GetInstance.GetIsMaxLv(skillInfo.id);

        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            if (lv == 2)
            {
                str.AppendFormat("Broken through to level {0}\nBreakthrough effect until {1}\nCurrent Training Exp: {2}",
                    ResearchData.GetInstance.GetLevel(skillInfo.id), skillInfo.endTime.ToString("MM-dd HH:mm"), skillInfo.practiceExp);
            }
            else if (lv == 1)
            {
                str.AppendFormat("Current Level <color=red>{0}</color>\n", ResearchData.GetInstance.GetLevel(skillInfo.id));
                str.AppendFormat("Current Training Exp: {0}\nBreakthrough requires exp: {1}\n",
                    skillInfo.practiceExp, ResearchData.GetInstance.GetUpExp(skillInfo.id));
                str.AppendFormat("Learning requires Immortal Coins: {0}\nCurrent Immortal Coins: {1}\n",
                    ResearchData.GetInstance.GetUpMoney(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
                str.AppendFormat("Learning times left today: {0}\n", Global.GetInstance.Fairyland.TraingTimes);
            }
            else
            {
                str.AppendFormat("Current Level <color=red>{0}</color>\n", ResearchData.GetInstance.GetLevel(skillInfo.id));
                str.AppendFormat("Current Training Exp: {0}\nUpgrade requires exp: {1}\n",
                    skillInfo.practiceExp, ResearchData.GetInstance.GetUpExp(skillInfo.id));
                str.AppendFormat("Learning requires Immortal Coins: {0}\nCurrent Immortal Coins: {1}\n",
                    ResearchData.GetInstance.GetUpMoney(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
                str.AppendFormat("Learning times left today: {0}\n", Global.GetInstance.Fairyland.TraingTimes);
            }
            transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/Text").GetComponent<Text>().text = str.ToString();

            // The priority text names the shown skill, because the toggle below sets that skill as
            // the one that receives training exp first.
            transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/selectText").GetComponent<Text>().text = string.Format("Set priority learning. Training exp gained will be used to level up <color=red>{0}</color> first.", ResearchData.GetInstance.GetName(skillInfo.id));
        }
        else
        {
            if (lv == 2)
            {
                str.AppendFormat("已突破至{0}级\n突破有效期至{1}\n当前修炼经验：{2}",
                    ResearchData.GetInstance.GetLevel(skillInfo.id), skillInfo.endTime.ToString("MM月dd日HH时mm分"), skillInfo.practiceExp);
            }
            else if (lv == 1)
            {
                str.AppendFormat("当前等级<color=red>{0}级</color>\n", ResearchData.GetInstance.GetLevel(skillInfo.id));
                str.AppendFormat("当前修炼经验：{0}\n突破需要修炼经验：{1}\n",
                    skillInfo.practiceExp, ResearchData.GetInstance.GetUpExp(skillInfo.id));
                str.AppendFormat("学习需要仙币：{0}\n当前拥有仙币：{1}\n",
                    ResearchData.GetInstance.GetUpMoney(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
                str.AppendFormat("今日剩余学习次数：{0}\n", Global.GetInstance.Fairyland.TraingTimes);
            }
            else
            {
                str.AppendFormat("当前等级<color=red>{0}级</color>\n", ResearchData.GetInstance.GetLevel(skillInfo.id));
                str.AppendFormat("当前修炼经验：{0}\n升级需要修炼经验：{1}\n",
                    skillInfo.practiceExp, ResearchData.GetInstance.GetUpExp(skillInfo.id));
                str.AppendFormat("学习需要仙币：{0}\n当前拥有仙币：{1}\n",
                    ResearchData.GetInstance.GetUpMoney(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
                str.AppendFormat("今日剩余学习次数：{0}\n", Global.GetInstance.Fairyland.TraingTimes);
            }
            transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/Text").GetComponent<Text>().text = str.ToString();

            transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/selectText").GetComponent<Text>().text = string.Format("设定优先学习，设定后获得的修炼经验将优先用于提升<color=red>{0}</color>的等级", ResearchData.GetInstance.GetName(skillInfo.id));
        }
        // The priority toggle follows isOnState of the shown entry.
        if (skillInfo.isOnState)
        {
            transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/selectToggle").GetComponent<Toggle>().isOn = true;
        }
        else
        {
            transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/selectToggle").GetComponent<Toggle>().isOn = false;
        }

        // The check mark follows the role-wide SpeedDown flag, but the toggle itself is visible
        // only for row 2.
        transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/speedDownToggle/gou").gameObject.SetActive(Global.GetInstance.Fairyland.SpeedDown);

        transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/speedDownToggle").gameObject.SetActive(skillIndex == 2);
        // The gesture element is inserted under the training detail layer once, when row 2 is
        // shown and none exists; choosing another row deletes it and resets the id to 0. It reads
        // SpeedDown each time it speaks, so its spoken state stays current. This depends on
        // AddComponentTts having already set part3DetailMenuId.
        if (skillIndex == 2)
        {
            if (speedDownMenuId == 0)
            {
                speedDownMenuId = InsertElement(3, part3DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, GesturesComponentType.ComponentType_Common,
                    delegate(ref GesturesCb cb)
                    {
                        if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                        {
                            cb.SoundString = UseEnglish?"Decreasing speed toggle, " + (Global.GetInstance.Fairyland.SpeedDown ? "Selected":"Not selected") :"降低速度选择框，" + (Global.GetInstance.Fairyland.SpeedDown ? "已选择" : "未选择");
                        }else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                        {
                            OnSpeedDownToggleClick();
                        }else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                        {
                            // The down action returns to the training list layer at its current
                            // item, like the other detail elements.
                            JumpToLayer(part3MenuId, GetCurrentSound(part3MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
                        }
                    }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/speedDownToggle"), GesturesElementControl.GEC_NONE);
            }
        }
        else
        {
            if (speedDownMenuId != 0)
            {
                DelElement(speedDownMenuId, ScreenArea.Screen_PartI);
                speedDownMenuId = 0;
            }
        }
    }

    //技能升级
    void OnPracticeUpButtonClick()
    {
        // Single, five and twenty learns share the same guards: refused at state 2, and refused
        // unless the entry is in main-training state. The call takes no skill id and runs from the
        // UseItemPasswordSure callback, with no dialog text.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindPracticeSortByIdx(skillIndex);
        //技能已经满级
        if (ResearchData.GetInstance.GetIsMaxLv(skillInfo.id) == 2)
        {
            GameBase.Msg("技能已经为最高级", "Skill is already at max level");
            return;
        }

        if(!skillInfo.isOnState)
        {
            GameBase.Msg("只有主修炼技能才能学习", "Only main training skill can be learned");
            return;
        }

        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (text) =>
        {
            SkillEnc.GetPracticeUp();
        });
    }

    public void PracticeUpSuccess()
    {
        // Rewrites the row at skillIndex in practiceToggleList with the same capped maximum as
        // onInitPracticeItem, then redraws the details.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindPracticeSortByIdx(skillIndex);
        Text level = practiceToggleList[skillIndex].transform.Find("level").GetComponent<Text>();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            level.text = string.Format("Level: {0}/{1}", (object)ResearchData.GetInstance.GetLevel(skillInfo.id), (object)Math.Min(Global.GetInstance.Fairyland.RoleLv / 5 + 1, 30));
        else
            level.text = string.Format("等级：{0}/{1}", ResearchData.GetInstance.GetLevel(skillInfo.id), Math.Min(Global.GetInstance.Fairyland.RoleLv / 5 + 1, 30));

        ShowPracticeSkill();
    }

    //5次技能升级
    void OnPracticeFiveUpButtonClick()
    {
        // Same guards and confirmation as the single learn; only the SkillEnc call differs.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindPracticeSortByIdx(skillIndex);
        //技能已经满级
        if (ResearchData.GetInstance.GetIsMaxLv(skillInfo.id) == 2)
        {
            GameBase.Msg("技能已经为最高级", "Skill is already at max level");
            return;
        }

        if (!skillInfo.isOnState)
        {
            GameBase.Msg("只有主修炼技能才能学习", "Only main training skill can be learned");
            return;
        }

        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (text) =>
        {
            SkillEnc.GetFivePracticeUp();
        });
    }

    //20次技能升级
    void OnPracticeTwentyUpButtonClick()
    {
        // Same guards and confirmation as the single learn, for the twenty-time call.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindPracticeSortByIdx(skillIndex);
        //技能已经满级
        if (ResearchData.GetInstance.GetIsMaxLv(skillInfo.id) == 2)
        {
            GameBase.Msg("技能已经为最高级", "Skill is already at max level");
            return;
        }

        if (!skillInfo.isOnState)
        {
            GameBase.Msg("只有主修炼技能才能学习", "Only main training skill can be learned");
            return;
        }

        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (text) =>
        {
            SkillEnc.GetTwentyPracticeUp();
        });
    }

    //修炼技能突破
    void OnBreakPracticeButtonClick()
    {
        // A breakthrough needs state 1 and enough training exp. State 2 and any other state are
        // refused with their own messages, as is exp below GetUpExp.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindPracticeSortByIdx(skillIndex);

        byte state = ResearchData.GetInstance.GetIsMaxLv(skillInfo.id);
        //技能已经满级
        if (state == 2)
        {
            GameBase.Msg("此修炼已经突破", "This training is already broken through");
            return;
        }

        if (state != 1)
        {
            GameBase.Msg("30级修炼才能突破", "Level 30 required to break through");
            return;
        }

        if (skillInfo.practiceExp < ResearchData.GetInstance.GetUpExp(skillInfo.id))
        {
            GameBase.Msg("修炼经验不足", "Insufficient training exp");
            return;
        }

        // The dialog names the exp cost, the skill and the next level (current level + 1). The
        // call passes the skill's type, not its id.
        string text;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            text = string.Format("Breakthrough effect lasts 15 days. Are you sure to spend {0} exp to break {1} to level {2}?", ResearchData.GetInstance.GetUpExp(skillInfo.id), ResearchData.GetInstance.GetName(skillInfo.id), (ResearchData.GetInstance.GetLevel(skillInfo.id) + 1));
        else
            text = string.Format("突破修炼效果持续15日，你确定要花费{0}修炼经验将{1}突破至{2}级吗？", ResearchData.GetInstance.GetUpExp(skillInfo.id), ResearchData.GetInstance.GetName(skillInfo.id), (ResearchData.GetInstance.GetLevel(skillInfo.id) + 1));
        Global.GetInstance.Fairyland.UseItemPasswordSure(text, (t) =>
        {
            SkillEnc.BreakPractice(ResearchData.GetInstance.GetType(skillInfo.id));
        });
    }

    //优先学习勾
    private void OnSelectToggleClick()
    {
        // When the shown entry is already in main-training state, nothing is sent and the toggle
        // is forced back off. Otherwise SkillEnc.GetSetMainPractice is called with the entry's id.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindPracticeSortByIdx(skillIndex);

        if (skillInfo.isOnState)
        {
            GameBase.Msg("必须有技能在主修练中", "Must have a skill in main training");
            transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/selectToggle").GetComponent<Toggle>().isOn = false;
            return;
        }

        SkillEnc.GetSetMainPractice(skillInfo.id);
    }

    public void SetMainPracticeSuccess()
    {
        // Flips isOnState of the entry at skillIndex and updates its badge, then clears the state
        // and badge of every other entry. Afterwards at most one entry is in main training.
        // Example: entry 1 on, then entry 3 chosen: entry 3 turns on and entry 1 turns off.
        GlobalHome info = Global.GetInstance.Fairyland;

        HomeSkill skillInfo = info.FindPracticeSortByIdx(skillIndex);
        skillInfo.isOnState = !skillInfo.isOnState;
        if (skillInfo.isOnState)
        {
            practiceToggleList[skillIndex].transform.Find("state").gameObject.SetActive(true);

            GameBase.Msg(string.Format("选中了{0}", ResearchData.GetInstance.GetName(skillInfo.id)), string.Format("Selected {0}", ResearchData.GetInstance.GetName(skillInfo.id)));
        }
        else
        {
            practiceToggleList[skillIndex].transform.Find("state").gameObject.SetActive(false);
        }

        for (int i = 0; i < info.GetPracticeCount(); i++)
        {
            if (i != skillIndex)
            {
                HomeSkill temp = info.FindPracticeSortByIdx((byte)i);
                if (temp.isOnState)
                {
                    temp.isOnState = false;
                    practiceToggleList[i].transform.Find("state").gameObject.SetActive(false);
                }
            }
        }
    }

    //修炼降低速度
    private void OnSpeedDownToggleClick()
    {
        // After confirmation, requests the opposite of the current SpeedDown flag.
        // OnSpeedDownSuccess later reads the flag to set the check mark and message.
        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (text) =>
        {
            SkillEnc.SetSpeedDown(string.Empty, !Global.GetInstance.Fairyland.SpeedDown);
        });

    }

    public void OnSpeedDownSuccess()
    {
        // The check mark and message come from the flag stored in Fairyland, not from the value
        // requested.
        if (Global.GetInstance.Fairyland.SpeedDown)
        {
            transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/speedDownToggle/gou").gameObject.SetActive(true);
            GameBase.Msg("速度修炼效果已设置为降低速度", "Speed training effect has been set to decreasing speed");
        }
        else
        {
            transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/speedDownToggle/gou").gameObject.SetActive(false);
            GameBase.Msg("速度修炼效果已设置为提升速度", "Speed training effect has been set to increasing speed");
        }
    }


    //技能条目列表初始化
    private void onInitAuxiliarytem(GameObject go, int dataIndex)
    {
        // Row setup for auxiliary skills. The name comes from fixed table ids per row (row 0 uses
        // 1, row 2 uses 2001, any other row 1001) rather than from the record. The cap shown is
        // 100 for rows 0 and 2 and 60 for the rest, and the level comes from the record's id.
        Toggle temp = go.GetComponent<Toggle>();
        auxiliaryToggleList.Add(temp);
        temp.group = transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/skillItemList/Viewport").GetComponent<UIWarpContent>().GetComponent<ToggleGroup>();
        Image icon = go.transform.Find("icon").GetComponent<Image>();
        Text name = go.transform.Find("name").GetComponent<Text>();
        Text level = go.transform.Find("level").GetComponent<Text>();

        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindAuxiliaryByIndex((byte)dataIndex);
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", AuxiliaryData.GetInstance.GetIcon(skillInfo.id) + "", (obj) =>
        {
            icon.sprite = obj as Sprite;
        });

        byte maxLevel = 60;
        if (dataIndex == 2)
        {
            name.text = AuxiliaryData.GetInstance.GetName(2001);
            maxLevel = 100;
        }
        else if (dataIndex == 0)
        {
            name.text = AuxiliaryData.GetInstance.GetName(1);
            maxLevel = 100;
        }
        else
        {
            name.text = AuxiliaryData.GetInstance.GetName(1001);
        }
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            level.text = string.Format("Level: {0}/{1}", AuxiliaryData.GetInstance.GetLevel(skillInfo.id), maxLevel);
        else
            level.text = string.Format("等级：{0}/{1}", AuxiliaryData.GetInstance.GetLevel(skillInfo.id), maxLevel);

        //添加事件
        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        go.GetComponent<EXUI>().onClick.AddListener(delegate ()
        {
            OnAuxiliaryToggleClick(temp);
        });
    }
    //按钮点击
    void OnAuxiliaryToggleClick(Toggle go)
    {
        // Shows the auxiliaryPanel child at position skillIndex + 1 and hides the others from
        // position 1 on; position 0 is never touched. Example: row 1 shows child 2. The stored
        // type4 lets the next panel switch clear this toggle.
        int index = go.GetComponent<UIWarpContentItem>().Index;

        this.skillIndex = (byte)index;
        type4 = skillIndex;
        for (int i = 1; i < transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel").childCount; i++)
        {
            if (i - 1 == skillIndex)
            {
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel").GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel").GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    //辅助技能升级
    void OnAuxiliaryUpButtonClick()
    {
        // Refuses at max level, and when the role level is below the table's required level.
        // Otherwise it calls SkillEnc.GetAuxiliaryUp with the id; AuxiliaryUpSuccess handles the
        // redraw.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindAuxiliaryByIndex(skillIndex);
        //技能已经满级
        if (AuxiliaryData.GetInstance.GetIsMaxLv(skillInfo.id))
        {
            GameBase.Msg("技能已经为最高级", "Skill is already at max level");
            return;
        }

        //判断人物级别
        if (Global.GetInstance.Fairyland.RoleLv < AuxiliaryData.GetInstance.GetUpPlayerLv(skillInfo.id))
        {
            GameBase.Msg("技能升级所需角色等级不足，请先提升角色等级", "Role level insufficient for skill upgrade, please upgrade role level first");
            return;
        }

        SkillEnc.GetAuxiliaryUp(skillInfo.id);
    }

    public void AuxiliaryUpSuccess()
    {
        // Uses the same cap rule as row setup: 100 for rows 0 and 2, otherwise 60.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindAuxiliaryByIndex(skillIndex);

        Text levelText = auxiliaryToggleList[skillIndex].transform.Find("level").GetComponent<Text>();
        byte level = 60;
        if (skillIndex == 0 || skillIndex == 2)
        {
            level = 100;
        }
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            levelText.text = string.Format("Level: {0}/{1}", AuxiliaryData.GetInstance.GetLevel(skillInfo.id), level);
        else
            levelText.text = string.Format("等级：{0}/{1}", AuxiliaryData.GetInstance.GetLevel(skillInfo.id), level);

        // For drug and cook, the preview grid is cleared and rebuilt because its unlock labels
        // depend on the skill level, and the panel text is redrawn. Rune only redraws its panel.
        // Only these three rows show a message.
        if (skillIndex == 0)
        {
            UIWarpContent drugContent = transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/drugPanel/drugShowPanel/DrugScroll View/Viewport").GetComponent<UIWarpContent>();
            drugContent.ClearAll();
            drugContent.Init(drugList.Count);
            ShowDrug();
            GameBase.Msg(string.Format("{0}升到了{1}级", AuxiliaryData.GetInstance.GetName(skillInfo.id), AuxiliaryData.GetInstance.GetLevel(skillInfo.id)), string.Format("{0} upgraded to level {1}", AuxiliaryData.GetInstance.GetName(skillInfo.id), AuxiliaryData.GetInstance.GetLevel(skillInfo.id)));
        }
        else if (skillIndex == 1)
        {
            UIWarpContent drugContent = transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/cookPanel/cookShowPanel/CookScroll View/Viewport").GetComponent<UIWarpContent>();
            drugContent.ClearAll();
            drugContent.Init(cookList.Count);
            ShowCook();

            GameBase.Msg(string.Format("{0}升到了{1}级", AuxiliaryData.GetInstance.GetName(skillInfo.id), AuxiliaryData.GetInstance.GetLevel(skillInfo.id)), string.Format("{0} upgraded to level {1}", AuxiliaryData.GetInstance.GetName(skillInfo.id), AuxiliaryData.GetInstance.GetLevel(skillInfo.id)));
        }
        else if (skillIndex == 2)
        {
            ShowMakeRune();

            GameBase.Msg(string.Format("{0}升到了{1}级", "画符", AuxiliaryData.GetInstance.GetLevel(skillInfo.id)), string.Format("{0} upgraded to level {1}", "Draw Rune", AuxiliaryData.GetInstance.GetLevel(skillInfo.id)));
        }
    }

    private void OnPropButtonEnter(Button go)
    {
        // Tooltip for a preview item. The row's item Index becomes PropIndex and, by skillIndex,
        // selects the drug (0) or cook (1) list; any other row returns. An unlock line is added
        // when the auxiliary level is below the item's required level: alchemy 12 against 15 gives
        // "Alchemy 15 unlocks".
        int index = go.GetComponent<UIWarpContentItem>().Index;

        this.PropIndex = (byte)index;

        if (skillIndex == 0)
        {
            string unlockText = "";
            int lv = HomeItemData.GetInstance.GetPlantingStatusModel(drugList[PropIndex]);
            if (AuxiliaryData.GetInstance.GetLevel(Global.GetInstance.Fairyland.FindAuxiliaryByIndex(0).id) < lv)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    unlockText = "Alchemy " + lv.ToString() + " unlocks";
                }
                else
                {
                    unlockText = "炼丹" + lv.ToString() + "级解锁";
                }
            }
            // The button and id both come from the same PropIndex, which is why drugButtonList
            // must stay aligned with drugList.
            showPropDec(drugButtonList[PropIndex].GetComponent<EXUI>(), drugList[PropIndex], unlockText);
        }
        else if (skillIndex == 1)
        {
            string unlockText = "";
            int lv = HomeItemData.GetInstance.GetPlantingStatusModel(cookList[PropIndex]);
            if (AuxiliaryData.GetInstance.GetLevel(Global.GetInstance.Fairyland.FindAuxiliaryByIndex(1).id) < lv)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    unlockText = "Cooking " + lv.ToString() + " unlocks";
                }
                else
                {
                    unlockText = "烹饪" + lv.ToString() + "级解锁";
                }
            }
            showPropDec(cookButtonList[PropIndex].GetComponent<EXUI>(), cookList[PropIndex], unlockText);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// The tooltip lists the item name, an optional red unlock line, a quality line (quality 1 is
    /// high, any other value normal) and the description. The text is passed with target to
    /// GameBase.Detail.
    /// </summary>
    void showPropDec(EXUI target, int itemID, string unlockText = "")
    {

        StringBuilder str = new StringBuilder();
        str.AppendFormat("{0}\n", HomeItemData.GetInstance.GetItemName(itemID));
        if (unlockText != "")
        {
            str.AppendFormat("<color=red>{0}</color>\n", unlockText);
        }
        if (HomeItemData.GetInstance.GetQuality(itemID) == 1)
        {
            str.AppendLine(PlatformAdaptManage.GetInstance.UseEnglish ? "<color=orange>High Quality</color>\n" : "<color=orange>高级品质</color>\n");
        }
        else
        {
            str.AppendLine(PlatformAdaptManage.GetInstance.UseEnglish ? "<color=orange>Normal Quality</color>\n" : "<color=orange>普通品质</color>\n");
        }
        str.AppendFormat("{0}\n", HomeItemData.GetInstance.GetItemDec(itemID));

        GameBase.Detail(target, str.ToString());
    }

    private void onInitDrugItem(GameObject go, int dataIndex)
    {
        // Keeps drugButtonList aligned with data indices: a new index is appended and a known one
        // replaced in place, so a rebuild after ClearAll overwrites the old buttons. Example: with
        // 5 buttons stored, index 3 replaces entry 3 and index 5 is appended.
        Button temp = go.GetComponent<Button>();

        if (dataIndex >= drugButtonList.Count)
        {
            drugButtonList.Add(temp);
        }
        else
        {
            drugButtonList.RemoveAt(dataIndex);
            drugButtonList.Insert(dataIndex, temp);
        }

        Image icon = go.transform.Find("icon").GetComponent<Image>();

        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(drugList[dataIndex]) + "", (obj) =>
        {
            icon.sprite = obj as Sprite;
        });

        // The unlock label is written only when the item is locked; an unlocked row keeps the text
        // it already had.
        int lv = HomeItemData.GetInstance.GetPlantingStatusModel(drugList[dataIndex]);
        if (AuxiliaryData.GetInstance.GetLevel(Global.GetInstance.Fairyland.FindAuxiliaryByIndex(0).id) < lv)
            go.transform.Find("text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? lv.ToString() + " unlocks" : lv.ToString() + "级解锁";

        // Pointer enter and pointer down both open the tooltip, so hovering and pressing both show
        // it.
        go.GetComponent<EXUI>().onPointerEnter.AddListener(delegate ()
        {
            OnPropButtonEnter(temp);
        });
        go.GetComponent<EXUI>().onPointerDown.AddListener(delegate ()
        {
            OnPropButtonEnter(temp);
        });
    }

    void ShowDrug()
    {
        // Reads FindAuxiliaryByIndex(skillIndex), so skillIndex must be 0 when this is called.
        // UpateSkillPanel and AuxiliaryUpSuccess call it only then.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindAuxiliaryByIndex(skillIndex);
        StringBuilder str = new StringBuilder();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            str.AppendLine("You can mix herbs to refine pills.\nPills can be used in battle to recover HP, MP, EP, cure abnormal status or revive fallen targets.\nHigher alchemy level allows refining more pills.");
            if (AuxiliaryData.GetInstance.GetIsMaxLv(skillInfo.id))
            {
                str.AppendLine("Current level is max");
            }
            else
            {
                str.AppendFormat("Current Level <color=red>{0}</color>\n", AuxiliaryData.GetInstance.GetLevel(skillInfo.id));
                str.AppendFormat("Upgrade requires role level <color=red>{0}</color>\n", AuxiliaryData.GetInstance.GetUpPlayerLv(skillInfo.id));
                str.AppendFormat("Upgrade requires Immortal Coins: {0}  Current Immortal Coins: {1}", AuxiliaryData.GetInstance.GetUpMoney(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
            }
        }
        else
        {
            str.AppendLine("可以将药草搭配炼制获得丹药。\n丹药可以在战斗中使用，可以恢复血气、真气、斗气或解除异常状态和复活倒下的目标。\n炼丹等级越高，可以炼制的丹药就越多。");
            if (AuxiliaryData.GetInstance.GetIsMaxLv(skillInfo.id))
            {
                str.AppendLine("当前等级为最高级");
            }
            else
            {
                str.AppendFormat("当前等级<color=red>{0}级</color>\n", AuxiliaryData.GetInstance.GetLevel(skillInfo.id));
                str.AppendFormat("升级所需人物等级<color=red>{0}</color>\n", AuxiliaryData.GetInstance.GetUpPlayerLv(skillInfo.id));
                str.AppendFormat("升级需要仙币：{0}  当前拥有仙币：{1}", AuxiliaryData.GetInstance.GetUpMoney(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
            }
        }
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/drugPanel/skillDecPanel/Text").GetComponent<Text>().text = str.ToString();
    }


    private void onInitCookItem(GameObject go, int dataIndex)
    {
        // Same alignment rule as onInitDrugItem, applied to cookButtonList.
        Button temp = go.GetComponent<Button>();

        if (dataIndex >= cookButtonList.Count)
        {
            cookButtonList.Add(temp);
        }
        else
        {
            cookButtonList.RemoveAt(dataIndex);
            cookButtonList.Insert(dataIndex, temp);
        }

        Image icon = go.transform.Find("icon").GetComponent<Image>();

        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(cookList[dataIndex]) + "", (obj) =>
        {
            icon.sprite = obj as Sprite;
        });

        // Locked cook items are labelled by comparing the cook skill (auxiliary row 1) level with
        // each item's required level.
        int lv = HomeItemData.GetInstance.GetPlantingStatusModel(cookList[dataIndex]);
        if (AuxiliaryData.GetInstance.GetLevel(Global.GetInstance.Fairyland.FindAuxiliaryByIndex(1).id) < lv)
            go.transform.Find("text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? lv.ToString() + " unlocks" : lv.ToString() + "级解锁";

        go.GetComponent<EXUI>().onPointerEnter.AddListener(delegate ()
        {
            OnPropButtonEnter(temp);
        });
        go.GetComponent<EXUI>().onPointerDown.AddListener(delegate ()
        {
            OnPropButtonEnter(temp);
        });
    }

    void ShowCook()
    {
        // Same layout as ShowDrug for the cook row; skillIndex must be 1 when this is called.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindAuxiliaryByIndex(skillIndex);
        StringBuilder str = new StringBuilder();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            str.AppendLine("You can mix fruits to cook food.\nFood can be used outside battle to replenish auto-recovery counts for HP and MP after battle.\nHigher cooking level produces better food.");

            if (AuxiliaryData.GetInstance.GetIsMaxLv(skillInfo.id))
            {
                str.AppendLine("Current level is max");
            }
            else
            {
                str.AppendFormat("Current Level <color=red>{0}</color>\n", AuxiliaryData.GetInstance.GetLevel(skillInfo.id));
                str.AppendFormat("Upgrade requires role level <color=red>{0}</color>\n", AuxiliaryData.GetInstance.GetUpPlayerLv(skillInfo.id));
                str.AppendFormat("Upgrade requires Immortal Coins: {0}  Current Immortal Coins: {1}", AuxiliaryData.GetInstance.GetUpMoney(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
            }
        }
        else
        {
            str.AppendLine("可以将果实搭配烹饪获得食品。\n食品可以在非战斗中使用，可以补充战斗后自动恢复血气、真气的次数。\n烹饪等级越高，制作出来的食品效果更好。");

            if (AuxiliaryData.GetInstance.GetIsMaxLv(skillInfo.id))
            {
                str.AppendLine("当前等级为最高级");
            }
            else
            {
                str.AppendFormat("当前等级<color=red>{0}级</color>\n", AuxiliaryData.GetInstance.GetLevel(skillInfo.id));
                str.AppendFormat("升级所需人物等级<color=red>{0}</color>\n", AuxiliaryData.GetInstance.GetUpPlayerLv(skillInfo.id));
                str.AppendFormat("升级需要仙币：{0}  当前拥有仙币：{1}", AuxiliaryData.GetInstance.GetUpMoney(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
            }
        }
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/cookPanel/skillDecPanel/Text").GetComponent<Text>().text = str.ToString();
    }

    void ShowMakeRune()
    {
        // Needs skillIndex 2. The success rate is level * 0.5 + 40 percent: level 20 gives 50% and
        // level 0 gives 40%.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindAuxiliaryByIndex(skillIndex);
        
        StringBuilder str = new StringBuilder();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            byte tLv = AuxiliaryData.GetInstance.GetLevel(skillInfo.id);
            str.AppendLine("Runes are created by condensing spiritual energy into charms using specific incantations and writing methods.\nDifferent sects have different rune drawing methods, producing different effects.\nHigher rune level increases success rate.");


            if (AuxiliaryData.GetInstance.GetIsMaxLv(skillInfo.id))
            {
                str.AppendLine("Current level is max, Success Rate: " + (tLv * 0.5f + 40.0f).ToString() + "%");
            }
            else
            {
                str.AppendFormat("Current Level <color=red>{0}</color>，Success Rate: {1}%\n", tLv, tLv * 0.5f + 40.0f);
                str.AppendFormat("Upgrade requires role level <color=red>{0}</color>\n", AuxiliaryData.GetInstance.GetUpPlayerLv(skillInfo.id));
                str.AppendFormat("Upgrade requires Immortal Coins: {0}  Current Immortal Coins: {1}", AuxiliaryData.GetInstance.GetUpMoney(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
            }
        }
        else
        {
            byte tLv = AuxiliaryData.GetInstance.GetLevel(skillInfo.id);
            str.AppendLine("符文是通过一定的咒语和书写手段，将天地灵气凝聚在符文上，使符文具有特定的能力。\n各大门派都有不同的画符方法，其制作的符文效果也各不相同。\n画符等级越高，其成功率就越高。");


            if (AuxiliaryData.GetInstance.GetIsMaxLv(skillInfo.id))
            {
                str.AppendLine("当前等级为最高级，成功率" + (tLv * 0.5f + 40.0f).ToString() + "%");
            }
            else
            {
                str.AppendFormat("当前等级<color=red>{0}级</color>，成功率{1}%\n", tLv, tLv * 0.5f + 40.0f);
                str.AppendFormat("升级所需人物等级<color=red>{0}</color>\n", AuxiliaryData.GetInstance.GetUpPlayerLv(skillInfo.id));
                str.AppendFormat("升级需要仙币：{0}  当前拥有仙币：{1}", AuxiliaryData.GetInstance.GetUpMoney(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
            }
        }
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/skillDecPanel/Text").GetComponent<Text>().text = str.ToString();


        //制作符文需要及按钮
        int propID = 0;
        // The material text is the cost item's name, then needed/held, where held is the bag count
        // of that item.
        propID = AuxiliaryData.GetInstance.GetCostPropID(skillInfo.id);

        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/materialText").GetComponent<Text>().text =
            string.Format("{0}\n{1}/{2}", HomeItemData.GetInstance.GetItemName(propID), AuxiliaryData.GetInstance.GetCostPropNum(skillInfo.id), Global.GetInstance.Fairyland.GetBagItemNum(propID));
        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/needText").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Cost Immortal Coins: " + AuxiliaryData.GetInstance.GetCostMoney(skillInfo.id) : "需要消耗仙币：" + AuxiliaryData.GetInstance.GetCostMoney(skillInfo.id);


        // The three button labels use the name of the first product id listed for this skill.
        string itemName = HomeItemData.GetInstance.GetItemName(AuxiliaryData.GetInstance.GetMakePropID(skillInfo.id)[0]);

        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/makeRuneBtn/Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Make {0}", itemName) : string.Format("制作{0}", itemName);

        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/make5RuneBtn/Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Make 5 {0}", itemName) : string.Format("制作5个{0}", itemName);

        transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/make20RuneBtn/Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Make 20 {0}", itemName) : string.Format("制作20个{0}", itemName);

        Image runeImage = transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/rune/Image").GetComponent<Image>();
        // The product icon is loaded from Icon/JyItem using the success product id, which
        // OnIconButtonClick also uses for its tooltip.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", AuxiliaryData.GetInstance.GetSuccessPropID(skillInfo.id) + "", (obj) =>
        {
            runeImage.sprite = obj as Sprite;
        });


    }

    /// <summary>
    /// num is the batch size, 1, 5 or 20 from the buttons, and the call runs only in the confirm
    /// callback. MakeRuneResult redraws afterwards so counts and costs are current.
    /// </summary>
    void OnMakeRueButtonClick(byte num = 1)
    {
        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (text) =>
        {
            SkillEnc.GetMakeRune(num);
        });
    }

    public void MakeRuneResult()
    {
        ShowMakeRune();
    }

    private void OnIconButtonClick(int index)
    {
        // Reads the rune skill record at skillIndex. Index 0 shows the material tooltip; any other
        // index shows the product tooltip.
        HomeSkill skillInfo = Global.GetInstance.Fairyland.FindAuxiliaryByIndex(skillIndex);
        int tempPropID = AuxiliaryData.GetInstance.GetCostPropID(skillInfo.id);
        int tempSuccessID = AuxiliaryData.GetInstance.GetSuccessPropID(skillInfo.id);
        if (index == 0)
        {
            showPropDec(transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/material").GetComponent<EXUI>(), tempPropID, "");
        }
        else
        {
            showPropDec(transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/rune").GetComponent<EXUI>(), tempSuccessID, "");
        }
    }

    //添加读屏手势组件
    public override void AddComponentTts()
    {
        //心法界面
        int part1DetailMenuId = 0;
        //门派招式界面
        int part2DetailMenuId = 0;
        //辅助技能界面
        int[] part4DetailMenuId = new int[3];
        //天赋详情
        int part5DetailMenuId = 0;

        // Builds the screen-reader gesture tree: five top entries (inner, sect, talent, training,
        // auxiliary), each with a detail layer of texts and buttons. The detail ids are assigned
        // after the top entries are created. Lambdas capture variables, not values, so the
        // JumpToLayer calls in those callbacks see the ids assigned later.
        int part1MenuId = 0;
        int part2MenuId = 0;
        int part4MenuId = 0;
        int part5MenuId = 0;

        // Speaking a top entry switches to its panel. Choosing a row turns on its toggle, runs the
        // row handler and jumps to the detail layer. The spoken row text matches the visual row:
        // name, level and the role-level cap.
        part1MenuId = CreateMainDynamicElement("心法技能", "Inner Force Skills", (param) =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                HomeSkill skillInfo = Global.GetInstance.Fairyland.FindInnerByType((byte)param.Index);
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，等级{1}，最高{2}", InnerData.GetInstance.GetName(skillInfo.id), InnerData.GetInstance.GetLevel(skillInfo.id), Global.GetInstance.Fairyland.RoleLv), string.Format("{0}, Level {1}, Max {2}", InnerData.GetInstance.GetName(skillInfo.id), InnerData.GetInstance.GetLevel(skillInfo.id), Global.GetInstance.Fairyland.RoleLv));
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                innerToggleList[param.Index].isOn = true;
                OnInnerToggleClick(innerToggleList[param.Index]);
                JumpToLayer(part1DetailMenuId);

            }
        }, innerToggleList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // The panel toggle is set on as well as the panel handler being called, so the
                // shown panel and the highlighted toggle agree.
                transform.Find("Bg/genericSkillBtn").GetComponent<Toggle>().isOn = true;
                OnSkillTypeToggleClick(0);
            }
        }, null, transform.Find("Bg/SkillFunctionPanelList/commonPanel/skillItemList/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_NONE, "含有不同属性的心法以及详细信息", "Inner force skills with different attributes and details");
        part2MenuId = CreateMainDynamicElement("门派招式", "Faction Skills", (param) =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Recomputes the sect cap the same way as onInitSectItem, but does not speak the
                // locked state.
                HomeSkill skillInfo = Global.GetInstance.Fairyland.FindSectByIndex(param.Index);
                byte skillLevel = SkillData.GetInstance.GetLevel(skillInfo.id);
                int tempLv;
                if (SkillData.GetInstance.GetIsMaxLv(skillInfo.id) && skillLevel == 1)
                {
                    tempLv = 1;
                }
                else
                {
                    tempLv = Global.GetInstance.Fairyland.RoleLv / 10 + 2;
                    if (tempLv > 15)
                    {
                        tempLv = 15;
                    }
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，等级{1}，最高{2}", SkillData.GetInstance.GetName(skillInfo.id), skillLevel, tempLv), string.Format("{0}, Level {1}, Max {2}", SkillData.GetInstance.GetName(skillInfo.id), skillLevel, tempLv));
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                sectToggleList[param.Index].isOn = true;
                OnSectToggleClick(sectToggleList[param.Index]);
                JumpToLayer(part2DetailMenuId);
            }
        }, sectToggleList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                transform.Find("Bg/sectSkillBtn").GetComponent<Toggle>().isOn = true;
                OnSkillTypeToggleClick(1);
            }
        }, null, getSkillItemList(), GesturesElementControl.GEC_NONE, "角色门派的招式列表以及详细信息", "Faction skill list and details");

        // The talent entry is a plain menu with no rows of its own; its elements are added under
        // part5MenuId further down.
        part5MenuId = CreateMainMenuElement("天赋技能", "Talent Skills", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                transform.Find("Bg/skillTalentBtn").GetComponent<Toggle>().isOn = true;
                OnSkillTypeToggleClick(2);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel"), GesturesElementControl.GEC_NONE, "查看天赋技能", "View Talent Skills");

        part3MenuId = CreateMainDynamicElement("修炼技能", "Training Skills", (param) =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                HomeSkill skillInfo = Global.GetInstance.Fairyland.FindPracticeSortByIdx((byte)param.Index);
                // Training rows add a marker for the main entry and speak the same capped maximum
                // as the row, min(RoleLv / 5 + 1, 30).
                string des = skillInfo.isOnState ? "，修炼中" : "";
                string desEn = skillInfo.isOnState ? ", Training" : "";
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}，等级{2}，当前最高{3}", ResearchData.GetInstance.GetName(skillInfo.id), des, ResearchData.GetInstance.GetLevel(skillInfo.id), Math.Min(Global.GetInstance.Fairyland.RoleLv / 5 + 1, 30)), string.Format("{0}{1}, Level {2}, Current Max {3}", ResearchData.GetInstance.GetName(skillInfo.id), desEn, ResearchData.GetInstance.GetLevel(skillInfo.id), Math.Min(Global.GetInstance.Fairyland.RoleLv / 5 + 1, 30)));
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                practiceToggleList[param.Index].isOn = true;
                OnPracticeToggleClick(practiceToggleList[param.Index]);
                JumpToLayer(part3DetailMenuId);
            }
        }, practiceToggleList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                transform.Find("Bg/practiceSkillBtn").GetComponent<Toggle>().isOn = true;
                OnSkillTypeToggleClick(3);
            }
        }, null, transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillItemList/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_NONE, "角色与宠物的四种修炼列表以及详细信息", "Four training lists for role and pet with details");
        part4MenuId = CreateMainDynamicElement("辅助技能", "Auxiliary Skills", (param) =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                HomeSkill skillInfo = Global.GetInstance.Fairyland.FindAuxiliaryByIndex((byte)param.Index);
                // The spoken cap follows the same rule as the row: 100 for rows 0 and 2, otherwise
                // 60.
                byte temp = 60;
                if (param.Index == 0 || param.Index == 2)
                {
                    temp = 100;
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，等级{1}，最高{2}", AuxiliaryData.GetInstance.GetName(skillInfo.id), AuxiliaryData.GetInstance.GetLevel(skillInfo.id), temp), string.Format("{0}, Level {1}, Max {2}", AuxiliaryData.GetInstance.GetName(skillInfo.id), AuxiliaryData.GetInstance.GetLevel(skillInfo.id), temp));
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                auxiliaryToggleList[param.Index].isOn = true;
                OnAuxiliaryToggleClick(auxiliaryToggleList[param.Index]);
                // Each auxiliary row has its own detail layer, indexed by row: 0 drug, 1 cook, 2
                // rune.
                JumpToLayer(part4DetailMenuId[param.Index]);
            }
        }, auxiliaryToggleList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                transform.Find("Bg/auxiliarySkillBtn").GetComponent<Toggle>().isOn = true;
                OnSkillTypeToggleClick(4);
            }
        }, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/skillItemList/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_NONE, "烹饪炼药等级技能列表以及详细信息", "Cooking and Alchemy skill lists and details");

        // Detail layers are created empty with GEC_LR_SKIP and filled below. These are the ids the
        // row callbacks above jump to.
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        part2DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        part3DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        part4DetailMenuId[0] = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        part4DetailMenuId[1] = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        part4DetailMenuId[2] = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        part5DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);


        //part1DetailMenuId
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            // Detail texts are read from the on-screen Text when spoken, so they follow the latest
            // Show call. The down action returns to the list layer at its current item.
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("Bg/SkillFunctionPanelList/commonPanel/skillDecPanel/Text").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/commonPanel/skillDecPanel/Text"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // GetRichTextString is applied to the upgrade block, which carries color tags,
                // before it is spoken.
                cb.SoundString = GlobalMethod.GetRichTextString(transform.Find("Bg/SkillFunctionPanelList/commonPanel/upgradeNeedPanel/Text").GetComponent<Text>().text);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/commonPanel/upgradeNeedPanel/Text"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(part1DetailMenuId, "升级心法", "Upgrade Inner Force", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Detail buttons invoke the same Button.onClick the visual buttons use, so the
                // guards and dialogs are identical.
                transform.Find("Bg/SkillFunctionPanelList/commonPanel/upgradeNeedPanel/upgradeBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/commonPanel/upgradeNeedPanel/upgradeBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "升级已选中的心法", "Upgrade selected inner force");
        CreateMenuElement(part1DetailMenuId, "一键升级心法", "One-Click Upgrade Inner Force", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/commonPanel/upgradeNeedPanel/oneUpgradeBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/commonPanel/upgradeNeedPanel/oneUpgradeBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "一键升级已选中的心法", "One-Click Upgrade selected inner force");
        CreateMenuElement(part1DetailMenuId, "转换心法", "Convert Inner Force", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/commonPanel/upgradeNeedPanel/transferBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/commonPanel/upgradeNeedPanel/transferBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "转换御风诀或破风诀心法", "Convert inner force between wind and break style");

        //part2DetailMenuId
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // The sect stats block goes through ReplaceSymbol, while the upgrade block below
                // uses GetRichTextString.
                cb.SoundString = GlobalMethod.ReplaceSymbol(transform.Find("Bg/SkillFunctionPanelList/sectSkillPanel/skillDecPanel/Text").GetComponent<Text>().text);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/sectSkillPanel/skillDecPanel/Text"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = GlobalMethod.GetRichTextString(transform.Find("Bg/SkillFunctionPanelList/sectSkillPanel/upgradeNeedPanel/Text").GetComponent<Text>().text);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/sectSkillPanel/upgradeNeedPanel/Text"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(part2DetailMenuId, "升级招式", "Upgrade Skill", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/sectSkillPanel/upgradeNeedPanel/upgradeBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/sectSkillPanel/upgradeNeedPanel/upgradeBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "升级已选中的门派招式", "Upgrade selected faction skill");


        //part3DetailMenuId
        CreateMenuElement(part3DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // The training description is spoken together with the priority text; only the
                // priority text carries color tags.
                cb.SoundString = transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/Text").GetComponent<Text>().text + "。" + GlobalMethod.GetRichTextString(transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/selectText").GetComponent<Text>().text);

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part3MenuId, GetCurrentSound(part3MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/Text"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(part3DetailMenuId, "优先学习", "Priority Learning", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // The toggle is flipped before OnSelectToggleClick, which may force it back off
                // when the entry is already the main one.
                transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/selectToggle").GetComponent<Toggle>().isOn = !transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/selectToggle").GetComponent<Toggle>().isOn;
                OnSelectToggleClick();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part3MenuId, GetCurrentSound(part3MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/practicePanel/skillDecPanel/selectToggle").GetComponent<Toggle>(), GesturesElementControl.GEC_NONE, "选择优先提升经验的修炼技能", "Select skill to prioritize exp gain");
        CreateMenuElement(part3DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = GlobalMethod.GetRichTextString(transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/Text").GetComponent<Text>().text);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part3MenuId, GetCurrentSound(part3MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/Text"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(part3DetailMenuId, "学习1次", "Learn 1 time", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/upgradeBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part3MenuId, GetCurrentSound(part3MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/upgradeBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "已选中的修炼技能提升1次经验", "Increase exp for selected skill once");
        CreateMenuElement(part3DetailMenuId, "学习5次", "Learn 5 times", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/onceUpgradeBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part3MenuId, GetCurrentSound(part3MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/onceUpgradeBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "已选中的修炼技能提升5次经验", "Increase exp for selected skill 5 times");
        CreateMenuElement(part3DetailMenuId, "学习20次", "Learn 20 times", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/twentyUpgradeBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part3MenuId, GetCurrentSound(part3MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/twentyUpgradeBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "已选中的修炼技能提升20次经验", "Increase exp for selected skill 20 times");
        CreateMenuElement(part3DetailMenuId, "修炼突破", "Training Breakthrough", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/breakBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part3MenuId, GetCurrentSound(part3MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/practicePanel/upgradeNeedPanel/breakBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "一段时间内突破修炼等级", "Breakthrough training level for a period of time");


        //part4DetailMenuId[0]
        CreateMenuElement(part4DetailMenuId[0], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = GlobalMethod.GetRichTextString(transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/drugPanel/skillDecPanel/Text").GetComponent<Text>().text);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part4MenuId, GetCurrentSound(part4MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/drugPanel/skillDecPanel/Text"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(part4DetailMenuId[0], "升级", "Upgrade", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/drugPanel/skillDecPanel/upgradeBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part4MenuId, GetCurrentSound(part4MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/drugPanel/skillDecPanel/upgradeBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "炼药技能等级增加，可以炼出更多的药品", "Increase alchemy level to refine more pills");
        // This element gets its row count from drugList. When spoken, it opens the tooltip for
        // drugButtonList at the same index, and the down action fires pointer exit to close it.
        // Both lists must have the same length and order.
        CreateDynamicElement(part4DetailMenuId[0], "可炼制的药品预览", "Preview of Refinable Pills", (param) =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                OnPropButtonEnter(drugButtonList[param.Index]);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_DownAction)
            {
                drugButtonList[param.Index].GetComponent<EXUI>().onPointerExit.Invoke();
            }
        }, drugList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/drugPanel/drugShowPanel/DrugScroll View/Viewport").GetComponent<UIWarpContent>());
        CreateMenuElement(part4DetailMenuId[0], "开始炼丹", "Start Alchemy", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/drugPanel/drugShowPanel/makeBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part4MenuId, GetCurrentSound(part4MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/drugPanel/drugShowPanel/makeBtn").GetComponent<Button>());

        //part4DetailMenuId[1]
        CreateMenuElement(part4DetailMenuId[1], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = GlobalMethod.GetRichTextString(transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/cookPanel/skillDecPanel/Text").GetComponent<Text>().text);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part4MenuId, GetCurrentSound(part4MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/cookPanel/skillDecPanel/Text"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(part4DetailMenuId[1], "升级", "Upgrade", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/cookPanel/skillDecPanel/upgradeBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part4MenuId, GetCurrentSound(part4MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/cookPanel/skillDecPanel/upgradeBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "烹饪技能等级增加，可以烹饪更多的物品", "Increase cooking level to cook more items");
        // Same grid pattern for cooking, pairing cookList with cookButtonList.
        CreateDynamicElement(part4DetailMenuId[1], "可烹饪的食品预览", "Preview of Cookable Food", (param) =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                OnPropButtonEnter(cookButtonList[param.Index]);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_DownAction)
            {
                cookButtonList[param.Index].GetComponent<EXUI>().onPointerExit.Invoke();
            }
        }, cookList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/cookPanel/cookShowPanel/CookScroll View/Viewport").GetComponent<UIWarpContent>());
        CreateMenuElement(part4DetailMenuId[1], "开始烹饪", "Start Cooking", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/cookPanel/cookShowPanel/makeBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part4MenuId, GetCurrentSound(part4MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/cookPanel/cookShowPanel/makeBtn").GetComponent<Button>());

        //part4DetailMenuId[2]
        CreateMenuElement(part4DetailMenuId[2], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = GlobalMethod.GetRichTextString(transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/skillDecPanel/Text").GetComponent<Text>().text);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part4MenuId, GetCurrentSound(part4MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/skillDecPanel/Text"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(part4DetailMenuId[2], "升级", "Upgrade", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Speaking the rune upgrade button first fires pointer exit on the material icon,
                // closing any tooltip the neighbouring element opened.
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/material").GetComponent<EXUI>().onPointerExit.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/skillDecPanel/upgradeBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part4MenuId, GetCurrentSound(part4MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/skillDecPanel/upgradeBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "画符技能等级增加，制造出符文的成功率就越高", "Increase rune drawing level for higher success rate");
        CreateMenuElement(part4DetailMenuId[2], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                OnIconButtonClick(0);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part4MenuId, GetCurrentSound(part4MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
                // Leaving the material element closes its tooltip after returning to the list
                // layer.
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/material").GetComponent<EXUI>().onPointerExit.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/material"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(part4DetailMenuId[2], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                OnIconButtonClick(1);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part4MenuId, GetCurrentSound(part4MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/rune").GetComponent<EXUI>().onPointerExit.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/rune"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(part4DetailMenuId[2], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/rune").GetComponent<EXUI>().onPointerExit.Invoke();

                // The spoken material line reads the rune record (row 2) directly and counts bag
                // item 10200.
                HomeSkill skillInfo = Global.GetInstance.Fairyland.FindAuxiliaryByIndex(2);
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = string.Format("Making Rune requires item {0}, remaining {1}, requires Immortal Coins {2}, remaining Immortal Coins {3}", AuxiliaryData.GetInstance.GetCostPropNum(skillInfo.id), Global.GetInstance.Fairyland.GetBagItemNum(10200), AuxiliaryData.GetInstance.GetCostMoney(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
                }
                else
                {
                    cb.SoundString = string.Format("制作符文需要材料{0}，剩余{1}，需要仙币{2}，剩余仙币{3}", AuxiliaryData.GetInstance.GetCostPropNum(skillInfo.id), Global.GetInstance.Fairyland.GetBagItemNum(10200), AuxiliaryData.GetInstance.GetCostMoney(skillInfo.id), Global.GetInstance.Fairyland.HomeCoin);
                }

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part4MenuId, GetCurrentSound(part4MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/materialText"), GesturesElementControl.GEC_NONE);
        // The element's label is the button text read once, at this point, which is what
        // ShowMakeRune wrote during Init. Later label changes are not picked up.
        CreateMenuElement(part4DetailMenuId[2], transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/makeRuneBtn/Text").GetComponent<Text>().text, "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/makeRuneBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part4MenuId, GetCurrentSound(part4MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/makeRuneBtn").GetComponent<Button>());
        CreateMenuElement(part4DetailMenuId[2], transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/make5RuneBtn/Text").GetComponent<Text>().text, "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/make5RuneBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part4MenuId, GetCurrentSound(part4MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/make5RuneBtn").GetComponent<Button>());
        CreateMenuElement(part4DetailMenuId[2], transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/make20RuneBtn/Text").GetComponent<Text>().text, "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/make20RuneBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part4MenuId, GetCurrentSound(part4MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/auxiliaryPanel/runePanel/makeRunePanel/make20RuneBtn").GetComponent<Button>());

        //part5MenuId
        CreateMenuElement(part5MenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/SchoolTalent").GetComponent<Text>().text;
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/SchoolTalent"), GesturesElementControl.GEC_NONE);
        // Talent rows speak the name, required level and description, then the available action:
        // the required role level if too low, the learn cost, the switch cost when another talent
        // of that level is active, or just activate. Active talents add nothing. Choosing a row
        // learns or switches, as the buttons do.
        CreateDynamicElement(part5MenuId, "门派天赋", "Faction Talent", (param) =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                byte tId = _talentIdList[param.Index];
                StringBuilder sb = new StringBuilder();
                byte lvNeed = DbDataBase<TalentData>.GetInstance.GetLevel(tId);
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    sb.AppendFormat("{0}, Level {1} Talent, {2}", DbDataBase<TalentData>.GetInstance.GetName(tId), lvNeed, DbDataBase<TalentData>.GetInstance.GetDesc(tId));
                }
                else
                {
                    sb.AppendFormat("{0}，{1}级天赋，{2}", DbDataBase<TalentData>.GetInstance.GetName(tId), lvNeed, DbDataBase<TalentData>.GetInstance.GetDesc(tId));
                }
                if (!IsTalentLearnt(tId))
                {
                    if (Global.GetInstance.Fairyland.RoleLv < lvNeed)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                            sb.Append(", Comprehension requires role level " + lvNeed.ToString());
                        else
                            sb.Append("，领悟需要角色等级" + lvNeed.ToString());
                    }
                    else
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            sb.Append(", Comprehension requires Talent Pill " + DbDataBase<TalentData>.GetInstance.GetPropLearnNum(tId).ToString());
                            int tempPropNum = DbDataBase<TalentData>.GetInstance.GetPropLearnNum2(tId);
                            if (tempPropNum > 0)
                            {
                                sb.Append(", Strategy Book " + tempPropNum.ToString());
                            }
                            sb.Append(", Click to comprehend");
                        }
                        else
                        {
                            sb.Append("，领悟需要天赋丹" + DbDataBase<TalentData>.GetInstance.GetPropLearnNum(tId).ToString() + "个");
                            int tempPropNum = DbDataBase<TalentData>.GetInstance.GetPropLearnNum2(tId);
                            if (tempPropNum > 0)
                            {
                                sb.Append("，行军策" + tempPropNum.ToString() + "个");
                            }
                            sb.Append("，点击领悟");
                        }
                    }

                }
                else if (!IsTalentActive(tId))
                {
                    bool sameLevelActived = false;
                    foreach (byte id in _talentIdList)
                    {
                        if (id != tId && DbDataBase<TalentData>.GetInstance.GetLevel(id) == lvNeed && IsTalentActive(id))
                        {
                            sameLevelActived = true;
                            break;
                        }
                    }

                    if (sameLevelActived)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            sb.Append(", Switching activation requires Talent Pill " + DbDataBase<TalentData>.GetInstance.GetPropSwitchNum(tId).ToString());
                            int tempPropNum = DbDataBase<TalentData>.GetInstance.GetPropSwitchNum2(tId);
                            if (tempPropNum > 0)
                            {
                                sb.Append(", Strategy Book " + tempPropNum.ToString());
                            }
                            sb.Append(", Click to activate");
                        }
                        else
                        {
                            sb.Append("，切换激活需要天赋丹" + DbDataBase<TalentData>.GetInstance.GetPropSwitchNum(tId).ToString() + "个");
                            int tempPropNum = DbDataBase<TalentData>.GetInstance.GetPropSwitchNum2(tId);
                            if (tempPropNum > 0)
                            {
                                sb.Append("，行军策" + tempPropNum.ToString() + "个");
                            }
                            sb.Append("，点击激活");
                        }
                    }
                    else
                    {
                        sb.Append(PlatformAdaptManage.GetInstance.UseEnglish ? ", Click to activate" : "，点击激活");
                    }
                }

                // Talent speech goes directly to PlayTextSound with one combined string instead of
                // through cb.SoundString.
                PlatformAdaptManage.GetInstance.PlayTextSound(sb.ToString(), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                byte tId = _talentIdList[param.Index];
                byte lvNeed = DbDataBase<TalentData>.GetInstance.GetLevel(tId);

                if (!IsTalentLearnt(tId))
                {
                    if (Global.GetInstance.Fairyland.RoleLv < lvNeed)
                    {
                        PlatformAdaptManage.GetInstance.PlayTextSound(PlatformAdaptManage.GetInstance.UseEnglish ? ("Comprehension requires role level " + lvNeed.ToString()) : ("领悟需要角色等级" + lvNeed.ToString()), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                    }
                    else
                    {
                        OnLearnTalent(tId);
                    }
                }
                else if (!IsTalentActive(tId))
                {
                    OnSwitchTalent(tId);
                }
            }
        }, talentList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/talentItemList/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_NONE, "查看门派招式天赋详细信息，同等级天赋只能选择激活其一，激活后天赋才会生效", "View faction skill talent details, only one talent of same level can be activated");
        // Slot 1 speaks the held talent, or whether level 45 is reached. Choosing it runs the
        // Talent1 click, which sets curTalentId to 101. It then jumps to the reset/replace layer
        // if the slot is filled, or starts learning if the level allows.
        CreateMenuElement(part5MenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (talent1 > 0)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                        cb.SoundString = string.Format("Special Talent 1 {0}, {1}", DbDataBase<TalentData>.GetInstance.GetName(talent1), DbDataBase<TalentData>.GetInstance.GetDesc(talent1));
                    else
                        cb.SoundString = string.Format("特殊天赋1{0}，{1}", DbDataBase<TalentData>.GetInstance.GetName(talent1), DbDataBase<TalentData>.GetInstance.GetDesc(talent1));
                }
                else
                {
                    if (Global.GetInstance.Fairyland.RoleLv < 45)
                        cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Special Talent 1 not comprehended, unlock at level 45" : "特殊天赋1未领悟，45级可领悟";
                    else
                        cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Special Talent 1 not comprehended, click to comprehend" : "特殊天赋1未领悟，点击领悟";
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent1").GetComponent<EXUI>().onClick.Invoke();
                if (talent1 > 0)
                {
                    JumpToLayer(part5DetailMenuId);
                }
                else
                {
                    if (Global.GetInstance.Fairyland.RoleLv >= 45)
                    {
                        OnLearnTalent(curTalentId);
                    }
                }
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent1"), GesturesElementControl.GEC_NONE);
        // Slot 2 mirrors slot 1, using talent2 and role level 65.
        CreateMenuElement(part5MenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (talent2 > 0)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                        cb.SoundString = string.Format("Special Talent 2 {0}, {1}", DbDataBase<TalentData>.GetInstance.GetName(talent2), DbDataBase<TalentData>.GetInstance.GetDesc(talent2));
                    else
                        cb.SoundString = string.Format("特殊天赋2{0}，{1}", DbDataBase<TalentData>.GetInstance.GetName(talent2), DbDataBase<TalentData>.GetInstance.GetDesc(talent2));
                }
                else
                {
                    if (Global.GetInstance.Fairyland.RoleLv < 65)
                        cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Special Talent 2 not comprehended, unlock at level 65" : "特殊天赋2未领悟，65级可领悟";
                    else
                        cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Special Talent 2 not comprehended, click to comprehend" : "特殊天赋2未领悟，点击领悟";
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent2").GetComponent<EXUI>().onClick.Invoke();
                if (talent2 > 0)
                {
                    JumpToLayer(part5DetailMenuId);
                }
                else
                {
                    if (Global.GetInstance.Fairyland.RoleLv >= 65)
                    {
                        OnLearnTalent(curTalentId);
                    }
                }
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/Talent2"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(part5MenuId, "查看特殊天赋池", "View Special Talent Pool", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/viewBtn").GetComponent<Button>());


        //part5DetailMenuId
        CreateMenuElement(part5DetailMenuId, "重置", "Reset", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/resetBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part5MenuId, GetCurrentSound(part5MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/resetBtn").GetComponent<Button>());
        // Speaks the pending talent only while TalentNew is active in the hierarchy, which the
        // slot click handlers control.
        CreateMenuElement(part5DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TalentNew").gameObject.activeInHierarchy)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                        cb.SoundString = string.Format("Talent after reset {0}, {1}", transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TalentNew/name").GetComponent<Text>().text, transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TextNew").GetComponent<Text>().text);
                    else
                        cb.SoundString = string.Format("重置后天赋{0}，{1}", transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TalentNew/name").GetComponent<Text>().text, transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TextNew").GetComponent<Text>().text);
                }
                else
                {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Talent not reset yet" : "还未重置天赋";
                }

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part5MenuId, GetCurrentSound(part5MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/TalentNew"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(part5DetailMenuId, "替换", "Replace", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Replace is invoked only while its button is visible, that is, while a pending
                // talent exists for the selected slot.
                if (transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/replaceBtn").gameObject.activeInHierarchy)
                {
                    transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/replaceBtn").GetComponent<Button>().onClick.Invoke();
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part5MenuId, GetCurrentSound(part5MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SkillFunctionPanelList/SkillTalentPanel/replaceBtn").GetComponent<Button>());


        // Runs last, so every layer and element exists before the first jump.
        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
    }
}
