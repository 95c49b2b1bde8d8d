/*
 * Runs the equipment screen for one partner. It lists the partner's equipment, shows the selected
 * piece's base, refine and inlay attributes, and offers forging, recasting, refining, inlaying and
 * soul stone conversion. SetPattnerEquip must run before Init, because UpdateEquipLayer reads
 * m_Partner to build the list and to load the first piece into Equip, which the panels and
 * requests read. Each operation shows a cost or preview, asks for confirmation and sends a
 * PattnerEnc request. The reply handlers then change Equip in place and redraw, using
 * sengokuIndex, targetid, setList and recastMultiple as they were left when the request was sent.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PattnerEquipmentLayer : GameBase {
    /// <summary>
    /// Upper bound on refineLv, checked both when the refine panel is drawn and when the refine
    /// button is pressed. At this level RefineEffectFun yields 13 × 2.5 × 12 / 2 = 195 percent.
    /// </summary>
    private const byte REFINE_LEVEL_MAX = 12;
    /// <summary>
    /// Filled by onInitEquipItem in the order the list creates its items. equipIndex and the
    /// gesture menu's param.Index both index into it, so its order has to match the item indices.
    /// </summary>
    private List<Toggle> equipToggleList;
    /// <summary>
    /// Rebuilt by GetSetItemNum each time the inlay panel is refreshed. The inlay items index it by
    /// dataIndex, the inlay flow indexes it by sengokuIndex, and both conversion flows search it
    /// for target stones.
    /// </summary>
    private List<HomeBagInfoItem> setList;
    /// <summary>
    /// Inlay list items in creation order. It is cleared before the list is re-initialized, and the
    /// gesture inlay element indexes it by param.Index.
    /// </summary>
    private List<UIWarpContentItem> setToggleList;
    /// <summary>
    /// Conversion list items in creation order. It is cleared before the conversion list is
    /// re-initialized, and the gesture conversion element indexes it by param.Index.
    /// </summary>
    private List<UIWarpContentItem> disassembleToggleList;
    /// <summary>
    /// Currently selected piece. It is set in UpdateEquipLayer and OnEquipToggleClick, read by
    /// every panel builder and request, and changed in place by the reply handlers.
    /// </summary>
    private EquipmentInfo Equip;
    /// <summary>
    /// List position of the selected piece. Its equipment type is equipIndex + 1, so position 0 is
    /// type 1.
    /// </summary>
    private byte equipIndex;
    /// <summary>
    /// Serves two flows. During inlaying it is an index into setList, and during conversion it is
    /// an index into Equip.sengoku. SetSuccess and DisassembleSuccess read it back, so each reply
    /// must follow the flow that last wrote it.
    /// </summary>
    private int sengokuIndex = 0;
    /// <summary>
    /// Set by SetPattnerEquip. Its id goes into every request and its FindEquipByType resolves each
    /// equipment slot.
    /// </summary>
    private Partner m_Partner;

    /// <summary>
    /// Scale applied to recast table minimums and maximums before they are displayed or compared
    /// with recast results.
    /// </summary>
    internal static float PATTNER_EQUIP_VALUE_TIMES = 0.5f;
    /// <summary>
    /// Factor used by PattnerEquipInlayValueTimes. At 1 that method returns its input unchanged,
    /// widened to float.
    /// </summary>
    internal static float PATTNER_EQUIP_INLAY_VALUE_TIMES = 1f;
    /// <summary>
    /// Coin price of one prop unit. Forge, recast, refine and inlay costs add prop count × this
    /// value to their coin cost, so 2 props add 90000.
    /// </summary>
    const int XianBiFor1Prop = 45000;




    /// <summary>
    /// The product is a float and the cast to short drops the fraction toward zero. For example, 15
    /// becomes 7.5 and then 7, and -15 becomes -7.
    /// </summary>
    public static short PattnerEquipValueTimes(short s) {
        return (short)(s * PATTNER_EQUIP_VALUE_TIMES);
    }

    /// <summary>
    /// Returns a float, so unlike PattnerEquipValueTimes the fractional part is kept.
    /// </summary>
    public static float PattnerEquipInlayValueTimes(short s) {
        return s * PATTNER_EQUIP_INLAY_VALUE_TIMES;
    }

    #region 基类方法

    /// <summary>
    /// 播放界面打开后的音效
    /// </summary>
    public override void PlayFinishSound() {
        AudioManager.PlayAudio("Sound/UI/zhuangbei");
    }


    /// <summary>
    /// UpdateEquipLayer reads m_Partner straight away, so SetPattnerEquip has to be called before
    /// this.
    /// </summary>
    public override void Init() {

        UpdateEquipLayer();
    }

    #endregion



    #region public methods

    /// <summary>
    /// Only stores the reference. The list and selected piece are built later, when Init calls
    /// UpdateEquipLayer.
    /// </summary>
    internal void SetPattnerEquip(Partner pattner) {
        m_Partner = pattner;
    }




    #endregion








    #region private methods

    /// <summary>
    /// Wires every fixed control once, at the end of UpdateEquipLayer. Calling it a second time
    /// would add duplicate handlers, because none of these controls have their listeners removed
    /// first.
    /// </summary>
    void ButtonAddListener() {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() => {
            Destroy(gameObject);
        });
        // Base re-runs OnEquipToggleClick with the current item, which redraws the info view and
        // hides any open function panel.
        transform.Find("Bg/ToggleManage/Base").GetComponent<EXUI>().onClick.AddListener(() => {
            OnEquipToggleClick(equipToggleList[equipIndex]);
        });
        // The bool argument is ignored, so the panel switch runs on every value change of this
        // toggle. The four indices 0 to 3 are child positions under Bg/Function.
        transform.Find("Bg/ToggleManage/Forging").GetComponent<Toggle>().onValueChanged.AddListener((a) => {
            OnFunctionButtonClick(0);
        });
        transform.Find("Bg/ToggleManage/Recast").GetComponent<Toggle>().onValueChanged.AddListener((a) => {
            OnFunctionButtonClick(1);
        });
        transform.Find("Bg/ToggleManage/Refine").GetComponent<Toggle>().onValueChanged.AddListener((a) => {
            OnFunctionButtonClick(2);
        });
        transform.Find("Bg/ToggleManage/Set").GetComponent<Toggle>().onValueChanged.AddListener((a) => {
            OnFunctionButtonClick(3);
        });

        transform.Find("Bg/Function/forgingPanel/forgingBtn").GetComponent<Button>().onClick.AddListener(() => {
            OnForgingButtonClick();
        });
        // The three recast buttons pass multipliers 1, 5 and 10, which become recastMultiple.
        transform.Find("Bg/Function/recastPanel/recastBtn1").GetComponent<Button>().onClick.AddListener(() => {
            OnRecastButtonClick(1);
        });
        transform.Find("Bg/Function/recastPanel/recastBtn2").GetComponent<Button>().onClick.AddListener(() => {
            OnRecastButtonClick(5);
        });
        transform.Find("Bg/Function/recastPanel/recastBtn3").GetComponent<Button>().onClick.AddListener(() => {
            OnRecastButtonClick(10);
        });
        transform.Find("Bg/Function/refinePanel/refineBtn").GetComponent<Button>().onClick.AddListener(() => {
            OnRefineButtonClick();
        });




        // Starts conversion through the parameterless overload, which picks its path by how many
        // stones are inlaid. The close button only hides the conversion panel.
        transform.Find("Bg/Function/setPanel/setProperty/disassembleBtn").GetComponent<Button>().onClick.AddListener(() => {
            OnDisassembleButtonClick();
        });
        transform.Find("Bg/Function/setPanel/disassemblePanel/Bg/closeBtn").GetComponent<Button>().onClick.AddListener(() => {
            transform.Find("Bg/Function/setPanel/disassemblePanel").gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// The four lists are created before the list is initialized because UIWarpContent.Init calls
    /// onInitEquipItem, which appends to equipToggleList. Equip must be set before ShowProperty,
    /// and ButtonAddListener runs last, after the lists exist.
    /// </summary>
    void UpdateEquipLayer() {
        setList = new List<HomeBagInfoItem>();
        equipToggleList = new List<Toggle>();
        disassembleToggleList = new List<UIWarpContentItem>();
        setToggleList = new List<UIWarpContentItem>();

        // The callback is assigned before Init so that every item Init creates goes through
        // onInitEquipItem. The item count comes from m_Partner.listEquip.
        transform.Find("Bg/EquipItemList/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitEquipItem;
        transform.Find("Bg/EquipItemList/Viewport").GetComponent<UIWarpContent>().Init(m_Partner.listEquip.Count, 0);// 初始化装备列表
        transform.Find("Bg/Right").gameObject.SetActive(true);// 设置装备信息为激活，方便找其节点
        // If any item was created, the first one is switched on and Equip becomes type 1. This
        // uses the same index + 1 rule as UpdateEquipItem.
        if (equipToggleList.Count > 0) {
            equipToggleList[0].isOn = true;
            Equip = FindEquipByType(1);
            //设置第一个装备的toggle为激活状态，更新相应的装备属性
            Debug.Assert(Equip != null);
        }

        // Draws the info view for the piece just chosen.
        ShowProperty();

        // Only the callbacks are set here. The conversion list is filled in
        // OnDisassembleButtonClick and the inlay list in UpdateSetPanle.
        transform.Find("Bg/Function/setPanel/disassemblePanel/Bg/disassembleItemList/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitDisassembleItem;///转换初始化
        transform.Find("Bg/Function/setPanel/selectScroll View/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitetItem;///镶嵌初始化

        ButtonAddListener();
        // Overwrites the prefab labels and tips with English text. The UseEnglish used here is the
        // inherited member, not the PlatformAdaptManage flag used elsewhere.
        if (UseEnglish) {
            transform.Find("Bg/ToggleManage/Base/Text").GetComponent<Text>().text = "Information";
            transform.Find("Bg/ToggleManage/Forging/Text").GetComponent<Text>().text = "Forge";
            transform.Find("Bg/ToggleManage/Recast/Text").GetComponent<Text>().text = "Recast";
            transform.Find("Bg/ToggleManage/Refine/Text").GetComponent<Text>().text = "Refine";
            transform.Find("Bg/ToggleManage/Set/Text").GetComponent<Text>().text = "Inlay";
            transform.Find("Bg/Function/forgingPanel/forgingTip/Text").GetComponent<Text>().text = "After an item is forged, its equipment level rises by\u202F10. The base attributes themselves stay the same, but the allowable range for those attributes expands, allowing higher values to be attained after recasting.";
            transform.Find("Bg/Function/refinePanel/refineTip/Text").GetComponent<Text>().text = "The equipment’s maximum refinement level is 12.  \r\nEach point of refinement raises the item’s base attributes by 2.5\u202F% per level.  \r\nRefinement consumes Equipment Souls and Immortal Coins.  \r\nThere is a chance of failure when refining; if the attempt fails, the refinement level does not change.  \r\nAfter a preset number of consecutive failures, the next refinement attempt is guaranteed to succeed.";
            transform.Find("Bg/Function/setPanel/setTip/Text").GetComponent<Text>().text = "The inlaying level of an equipment is limited by its equipment level; the maximum inlaying level equals equipment level ÷\u202F10.  \r\nBy Conversion Soul Stone, you can transform an already‑inlaied soul stone into a different type of soul stone. After the conversion, the inlaying level of the equipment is reduced by 1.";
        }
    }

    /// <summary>
    /// Sends a request for this partner's data by id and does nothing else to local state.
    /// </summary>
    public override void Destroy() {
        PattnerEnc.ReqGetOnePartner(m_Partner.id);//主动请求服务器刷新伙伴数据 
    }

    #endregion







    #region 装备属性切面

    /// <summary>
    /// 装备信息
    /// </summary>
    void onInitEquipItem(GameObject go, int dataIndex) {
        // Every initialized item is appended and placed in the viewport's ToggleGroup, so at most
        // one item is on at a time.
        Toggle temp = go.GetComponent<Toggle>();
        equipToggleList.Add(temp);
        temp.group = transform.Find("Bg/EquipItemList/Viewport").GetComponent<UIWarpContent>().GetComponent<ToggleGroup>();
        // 设置每个Item的显示信息
        UpdateEquipItem(go);
        // Old listeners are cleared first so a reused item does not pile up handlers. The lambda
        // captures this item's own Toggle.
        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        go.GetComponent<EXUI>().onClick.AddListener(() => {
            OnEquipToggleClick(temp);
        });
    }

    /// <summary>
    /// 靠类型类查找装备
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public EquipmentInfo FindEquipByType(byte type) {
        // Delegates to the partner. type is the 1-based equipment slot.
        return m_Partner.FindEquipByType(type);
    }

    /// <summary>
    /// 更新装备显示
    /// </summary>
    void UpdateEquipItem(GameObject go) {
        if (go != null) {
            // Item index 0 maps to equipment type 1, and so on.
            int index = go.GetComponent<UIWarpContentItem>().Index;
            EquipmentInfo equip = FindEquipByType((byte)(index + 1));

            Image icon = go.transform.Find("Icon").GetComponent<Image>();
            Text equipName = go.transform.Find("Name").GetComponent<Text>();
            Text equipLevel = go.transform.Find("Level").GetComponent<Text>();
            Text equipType = go.transform.Find("Type").GetComponent<Text>();

            // The icon loads asynchronously and is assigned in the callback, while the text fields
            // are set at once.
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyEquip", EquipData.GetInstance.GetIcon(equip.id).ToString()
                                                                           , (obj) => {
                                                                               icon.sprite = obj as Sprite;
                                                                           });

            equipName.text = EquipData.GetInstance.GetEquipName(equip.id);
            if (PlatformAdaptManage.GetInstance.UseEnglish) {
                equipLevel.text = "Lv." + EquipData.GetInstance.GetEquipLv(equip.id).ToString();
            }
            else {
                equipLevel.text = EquipData.GetInstance.GetEquipLv(equip.id).ToString() + "级";
            }


            equipType.text = EquipmentTypeToString(equip.type);
        }
    }

    /// <summary>
    /// 切换装备按钮
    /// </summary>
    /// <param name="go"></param>
    void OnEquipToggleClick(Toggle go) {
        // The clicked item's index becomes equipIndex, and the piece is looked up as type index +
        // 1 before the info view is redrawn. Switching the Base toggle on keeps the tab strip in
        // step.
        int index = go.GetComponent<UIWarpContentItem>().Index;
        equipIndex = (byte)index;
        Equip = FindEquipByType((byte)(equipIndex + 1));
        ShowProperty();
        transform.Find("Bg/ToggleManage/Base").GetComponent<Toggle>().isOn = true;


        /// 隐藏功能界面，显示装备信息界面  
        if (!transform.Find("Bg/Right").gameObject.activeSelf) {
            transform.Find("Bg/Right").gameObject.SetActive(true);
            /// 把功能界面都隐藏
            for (int i = 0; i < this.transform.Find("Bg/Function").childCount; i++) {
                if (this.transform.Find("Bg/Function").GetChild(i).gameObject.activeSelf) {
                    this.transform.Find("Bg/Function").GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 初始化转换界面的魂石列表
    /// </summary>
    /// <param name="go"></param>
    /// <param name="dataIndex"></param>
    void onInitDisassembleItem(GameObject go, int dataIndex) {
        // dataIndex indexes Equip.sengoku directly, so this list must be initialized with
        // Equip.sengoku.Count, which OnDisassembleButtonClick does.
        UIWarpContentItem temp = go.GetComponent<UIWarpContentItem>();
        disassembleToggleList.Add(temp);
        Text contect = go.transform.Find("contect").GetComponent<Text>();
        Button disassemble = go.transform.Find("disassembleBtn").GetComponent<Button>();
        SengokuInfo info = Equip.sengoku[dataIndex];
        if (PlatformAdaptManage.GetInstance.UseEnglish) {
            contect.text = string.Format("☆Lv{0} {1}, Add {2} {3};", info.level, HomeItemData.GetInstance.GetItemName(info.id), SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(info.id)), info.value);
        }
        else {
            contect.text = string.Format("☆{0}级{1},增加{2}{3}；", info.level, HomeItemData.GetInstance.GetItemName(info.id), SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(info.id)), info.value);
        }


        disassemble.onClick.RemoveAllListeners();
        // The click passes the item, whose Index then selects the stone to convert.
        disassemble.onClick.AddListener(() => {
            OnDisassembleButtonClick(temp);
        });
    }

    /// <summary>
    /// 装备功能切面转换
    /// </summary>
    /// <param name="go"></param>
    void OnDisassembleButtonClick(UIWarpContentItem go) {
        // Hides the picker, records the stone's index in sengokuIndex and lists as candidates
        // every setList entry whose id differs from that stone. setList holds what GetSetItemNum
        // last loaded for the inlay panel.
        transform.Find("Bg/Function/setPanel/disassemblePanel").gameObject.SetActive(false);
        sengokuIndex = go.Index;
        SengokuInfo sengokuInfo = Equip.sengoku[sengokuIndex];
        List<HomeBagInfoItem> targetList = setList.FindAll(x => x.ItemID != sengokuInfo.id);//在列表中找不同地方的修仙石所以x.itemid不等于 
        // FindAll returns an empty list rather than null, so the Count test is what catches the
        // case where there is no other stone type.
        if (targetList == null || targetList.Count == 0) {
            GameBase.Msg("没有可以转换的魂石", "No Soul Stone to convert", true);
            return;
        }
        // With a single candidate the confirmation opens at once. With several, a dialog offers
        // one option per candidate. Either way targetid is stored in the field for
        // DisassembleSuccess to read after the reply.
        if (targetList.Count == 1) {
            targetid = targetList[0].ItemID;
            string message = string.Format("转换魂石后镶嵌等级减1，你确定要将<color=red>{0}</color>上的<color=red>{1}</color>级<color=red>{2}</color>转换为<color=red>{3}</color>吗？", EquipData.GetInstance.GetEquipName(Equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));
            string messageEn = string.Format("Converting Soul Stone reduces inlay level by 1. Are you sure you want to convert Lv.<color=red>{1}</color> <color=red>{2}</color> on <color=red>{0}</color> to <color=red>{3}</color>?", EquipData.GetInstance.GetEquipName(Equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));
            Global.GetInstance.Fairyland.UseItemPasswordSure(UseEnglish ? messageEn : message, (inputPassword) => {
                PattnerEnc.GetDisassemble(m_Partner.id, sengokuInfo.id, targetid, Equip.type, inputPassword);
            });
        }
        else {
            CreateDialog((layer) => {
                layer.SetContent("选择目标魂石", "请选择要转换的目标魂石类型", true, null, "Select Target Soul Stone", "Please select the target Soul Stone type");
                for (int i = 0; i < targetList.Count; i++) {
                    // Copies the entry into a per-iteration local so each option's lambda captures
                    // its own stone rather than the loop variable.
                    HomeBagInfoItem target = targetList[i];
                    layer.AddOption(HomeItemData.GetInstance.GetItemName(target.ItemID), () => {
                        targetid = target.ItemID;
                        string message = string.Format("转换魂石后镶嵌等级减1，你确定要将<color=red>{0}</color>上的<color=red>{1}</color>级<color=red>{2}</color>转换为<color=red>{3}</color>吗？", EquipData.GetInstance.GetEquipName(Equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));
                        string messageEn = string.Format("Converting Soul Stone reduces inlay level by 1. Are you sure you want to convert Lv.<color=red>{1}</color> <color=red>{2}</color> on <color=red>{0}</color> to <color=red>{3}</color>?", EquipData.GetInstance.GetEquipName(Equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));
                        Global.GetInstance.Fairyland.UseItemPasswordSure(UseEnglish ? messageEn : message, (inputPassword) => {
                            PattnerEnc.GetDisassemble(m_Partner.id, sengokuInfo.id, targetid, Equip.type, inputPassword);
                        });
                    });
                }
            });
        }
    }

    /// <summary>
    /// 初始化镶嵌界面的魂石列表
    /// </summary>
    /// <param name="go"></param>
    /// <param name="dataIndex"></param>
    void onInitetItem(GameObject go, int dataIndex) {
        // Builds one inlay choice: the preview value at the level this inlay would reach, the coin
        // cost and the icon.
        UIWarpContentItem temp = go.GetComponent<UIWarpContentItem>();
        setToggleList.Add(temp);
        Image icon = go.transform.Find("Icon").GetComponent<Image>();
        Text text = go.transform.Find("costText").GetComponent<Text>();
        HomeBagInfoItem item = setList[dataIndex];
        // Level 1 if this stone type is not yet inlaid, otherwise the current level + 1.
        int level = 1;
        SengokuInfo si = Equip.sengoku.Find(x => x.id == item.ItemID);
        if (si != null) {
            level = si.level + 1;
        }

        int value = HomeItemData.GetInstance.GetEffectValue(item.ItemID);

        // Integer arithmetic. An effect of 30 at level 3 gives 90 / 2 = 45, and an effect of 31 at
        // level 1 gives 15.
        value = level * value / 2;
        string valueStr = value.ToString();
        // Ids at or above 10014 are shown as tenths of a percent, so 45 is shown as "4.5%".
        if (item.ItemID >= 10014) {
            valueStr = (value * 0.1) + "%";
        }

        // The cost depends on the equipment's current setLevel, not on the chosen stone:
        // GetSetMoney(setLevel) + 45000 × GetSetNumber(setLevel).
        int XianBiCost = EquipSetData.GetInstance.GetSetMoney(Equip.setLevel) + XianBiFor1Prop * EquipSetData.GetInstance.GetSetNumber(Equip.setLevel);
        if (PlatformAdaptManage.GetInstance.UseEnglish) {
            text.text = string.Format("Inlay <color=red>{0}</color> adds {3}{1}; \nCost <color=red>{2}</color> Immortal Coins. Confirm?", HomeItemData.GetInstance.GetItemName(item.ItemID), SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(item.ItemID)), XianBiCost, valueStr);
        }
        else {
            text.text = string.Format("镶嵌<color=red>{0}</color>后增加{3}{1}；\n本次镶嵌需要<color=red>{2}</color>仙币，是否确定镶嵌？", HomeItemData.GetInstance.GetItemName(item.ItemID), SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(item.ItemID)), XianBiCost, valueStr);
        }


        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(item.ItemID).ToString()
                                                                           , (obj) => {
                                                                               icon.sprite = obj as Sprite;
                                                                           });

        // Wires the first Button found in the item's children. Old listeners are cleared first.
        go.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        go.GetComponentInChildren<Button>().onClick.AddListener(() => {
            OnSetButtonClick(temp);
        });
    }

    /// <summary>
    /// 对装备界面进行魂石镶嵌
    /// </summary>
    /// <param name="go"></param>
    void OnSetButtonClick(UIWarpContentItem go) {
        // Rejects the choice when the equipment already holds stones and none of them has the
        // chosen id. The choice is allowed when nothing is inlaid or when it tops up a stone
        // already there.
        if (Equip.sengoku.Count > 0 && !Equip.sengoku.Exists(x => x.id == setList[go.Index].ItemID)) {
            GameBase.Msg("一件装备只能镶嵌同一种魂石", "One piece of equipment can only inlay one type of Soul Stone", true);
            return;
        }
        int index = go.Index;
        // SetSuccess later reads setList[sengokuIndex], so this index must still be valid when the
        // reply arrives.
        sengokuIndex = index;

        string message = string.Format("是否确定要镶嵌<color=red>{0}</color>？", HomeItemData.GetInstance.GetItemName(setList[index].ItemID));
        string messageEn = string.Format("Are you sure you want to inlay <color=red>{0}</color>?", HomeItemData.GetInstance.GetItemName(setList[index].ItemID));
        Global.GetInstance.Fairyland.UseItemPasswordSure(UseEnglish ? messageEn : message,
            (string inputPassword) => {
                // Reads setList[sengokuIndex] when the confirmation fires, not a captured copy, so
                // a later write to sengokuIndex changes which stone is sent.
                PattnerEnc.GetSet(m_Partner.id, Equip.type, setList[sengokuIndex].ItemID);
            });
    }

    /// <summary>
    /// Rebuilds setList with one entry per stone id the equipment accepts, holding the bag count.
    /// ItemUUID is the id as a string, which SetSuccess uses to find the inlaid stone. The returned
    /// count sizes the inlay list.
    /// </summary>
    int GetSetItemNum() {
        GlobalHome data = Global.GetInstance.Fairyland;
        List<int> list = EquipData.GetInstance.GetSetSengokuID(Equip.id);
        setList.Clear();
        foreach (int i in list) {
            int num = data.GetBagItemNum(i);
            HomeBagInfoItem temp = new HomeBagInfoItem(i);
            temp.ItemUUID = i.ToString();
            temp.ItemNum = num;
            setList.Add(temp);
        }
        return setList.Count;
    }

    /// <summary>
    /// 显示装备基本属性详细信息
    /// </summary>
    void ShowProperty() {
        // Writes the name and level header, then hands off to BaseProperty and SetProperty.
        transform.Find("Bg/Right/Name/NameBg/Name").GetComponent<Text>().text = EquipData.GetInstance.GetEquipName(Equip.id);
        if (PlatformAdaptManage.GetInstance.UseEnglish) {
            transform.Find("Bg/Right/Name/Level").GetComponent<Text>().text = "Lv." + EquipData.GetInstance.GetEquipLv(Equip.id).ToString();
            transform.Find("Bg/Right/Name/Refine").GetComponent<Text>().text = "Refine+" + Equip.refineLv.ToString();
        }
        else {
            transform.Find("Bg/Right/Name/Level").GetComponent<Text>().text = EquipData.GetInstance.GetEquipLv(Equip.id).ToString() + "级";
            transform.Find("Bg/Right/Name/Refine").GetComponent<Text>().text = "+" + Equip.refineLv.ToString();
        }
        // The slider and its label both show RefineEffectFun, so refine level 4 shows "+25.0%".
        transform.Find("Bg/Right/Name/RefineSlider").GetComponent<Slider>().value = RefineEffectFun();
        transform.Find("Bg/Right/Name/RefineSlider/Value").GetComponent<Text>().text = string.Format("+{0:F1}%", RefineEffectFun());
        BaseProperty();
        SetProperty();
    }

    void BaseProperty() {
        // Indexed by the dictionary key 1 to 7, the same keys EnchantingValueTypeToString uses.
        // Slot 0 is never read.
        string[] file = new string[] { "", "Lingli", "Hp", "Atk", "Def", "Speed", "Mp"
        , "Qipo",  };
        // Only positive stats are added, each under a fixed key. The adds run in the order mana,
        // hp, mp, attack, defence, speed, qipo.
        Dictionary<byte, int> dic = new Dictionary<byte, int>();
        Sprite sprite = null;
        if (Equip.mana > 0) {
            dic.Add(1, Equip.mana);
        }
        if (Equip.hp > 0) {
            dic.Add(2, Equip.hp);
        }
        if (Equip.mp > 0) {
            dic.Add(6, Equip.mp);
        }
        if (Equip.attack > 0) {
            dic.Add(3, Equip.attack);
        }
        if (Equip.defence > 0) {
            dic.Add(4, Equip.defence);
        }
        if (Equip.speed > 0) {
            dic.Add(5, Equip.speed);
        }
        if (Equip.qipo > 0) {
            dic.Add(7, Equip.qipo);
        }

        Transform temp = transform.Find("Bg/Right/Property");
        int index = 1;
        // Fills at most three rows. t is copied so the asynchronous icon callback writes to the
        // row that was current when it was requested.
        foreach (var item in dic) {
            if (index <= 3) {
                int t = index;
                GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyProperty", file[item.Key]
                       , (obj) => {
                           sprite = obj as Sprite;
                           SetValue(temp.Find("Property" + (t).ToString()), sprite, EnchantingValueTypeToString(item.Key), "+" + item.Value.ToString());
                           // The refine bonus is the stat × RefineEffectFun percent, truncated. A
                           // stat of 200 at refine 4 gives (int)(200 × 25 × 0.01) = 50.
                           SetValue(temp.Find("Refine" + (t).ToString()), sprite, EnchantingValueTypeToString(item.Key), "+" + ((int)(item.Value * RefineEffectFun() * 0.01f)).ToString());
                       });
                index++;
            }
        }
        // Hides the unused rows up to 3. With one stat shown, index is 2, so rows 2 and 3 are
        // hidden.
        for (; index < 4; index++) {
            temp.Find("Property" + index.ToString()).gameObject.SetActive(false);
            temp.Find("Refine" + index.ToString()).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the "Null" placeholder when setLevel is 0. Each inlaid stone fills slot XianShi{t}
    /// once its icon loads.
    /// </summary>
    void SetProperty() {
        Sprite sprite = null;
        byte type = 0;
        string value = string.Empty;
        Transform temp = transform.Find("Bg/Right/XianShi");
        int index = 1;
        if (Equip.setLevel == 0) {
            temp.Find("Null").gameObject.SetActive(true);
        }
        else {
            temp.Find("Null").gameObject.SetActive(false);
        }
        foreach (var item in Equip.sengoku) {
            int t = index;
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(item.id).ToString()
                   , (obj) => {
                       sprite = obj as Sprite;
                       type = EquipSetData.GetInstance.GetSetValueType(item.id);
                       float values = item.value;
                       // Value types 1, 14 and 15 are stored in tenths and shown as percent, so 25
                       // becomes "+2.5%". Other types show the raw value.
                       if (type == 1 || type == 14 || type == 15) {
                           value = string.Format("+{0}%", values * 0.1f);
                       }
                       else {
                           value = "+" + values.ToString();
                       }
                       SetValue(temp.Find("XianShi" + (t).ToString()), sprite, SengokuValueTypeToString(type), value, item.level);
                   });
            index++;
        }
        // Hides the slots after the last stone, up to XianShi7.
        for (; index < 8; index++) {
            temp.Find("XianShi" + index.ToString()).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Activates the slot and fills its logo, name and value. Level is written only when level &gt;
    /// 0, so base-property rows, which pass the default 0, leave it alone.
    /// </summary>
    void SetValue(Transform item, Sprite sprite, string name, string value, int level = 0) {
        item.gameObject.SetActive(true);
        item.transform.Find("Logo").GetComponent<Image>().sprite = sprite;
        item.transform.Find("Name").GetComponent<Text>().text = name;
        item.transform.Find("Value").GetComponent<Text>().text = value;
        if (level > 0) {
            if (PlatformAdaptManage.GetInstance.UseEnglish) {
                item.transform.Find("Level").GetComponent<Text>().text = "Lv." + level.ToString();
            }
            else {
                item.transform.Find("Level").GetComponent<Text>().text = level.ToString() + "级";
            }

        }
    }

    /// <summary>
    /// Indexed by ShowPlus's t1, starting at 0 for mana. This order differs from the key numbering
    /// in BaseProperty, where mana is 1 and hp is 2.
    /// </summary>
    string[] propertyNames = { "灵力", "血气", "真气", "攻击", "防御", "速度", "气魄", };
    string[] propertyNamesEn = { "Mana", "HP", "MP", "Attack", "Defense", "Speed", "Boldness", };

    /// <summary>
    /// refineExtra is the stat × RefineEffectFun / 100, truncated. Attack 80 at refine 2 gives 80 ×
    /// 7.5 / 100 = 6. Returns an empty string when the value is 0 and there is no refine bonus.
    /// </summary>
    string ShowPlus(byte t1, int t2, short id) {
        string s = string.Empty;
        int refineExtra = (int)(t2 * RefineEffectFun() / 100);
        string propertyName = PlatformAdaptManage.GetInstance.UseEnglish ? propertyNamesEn[t1] : propertyNames[t1];
        // The "(Main)" mark appears when GeNature(id) equals t1. Otherwise it is null, which
        // string.Format prints as nothing.
        string mainMark = RecastData.GetInstance.GeNature(id) == t1 ? (PlatformAdaptManage.GetInstance.UseEnglish ? "(Main)" : "(主)") : null;
        if (refineExtra > 0) {
            if (PlatformAdaptManage.GetInstance.UseEnglish) {
                s = string.Format("{0}{3}+{1} <color=green>Refine+{2}</color>", propertyName, t2, refineExtra, mainMark);
            }
            else {
                s = string.Format("{0}{3}+{1} <color=green>精炼+{2}</color>", propertyName, t2, refineExtra, mainMark);
            }

        }
        else if (t2 != 0) {
            s = string.Format("{0}{2}+{1}  ", propertyName, t2, mainMark);
        }
        return s;
    }

    /// <summary>
    /// 功能选项按钮
    /// </summary>
    /// <param name="index"></param>
    void OnFunctionButtonClick(int index) {
        /// 根据按钮事件，设置对应界面的属性
        if (index == 0) {
            // Refreshes the chosen panel's text before showing it, so the panel shows current
            // Equip values.
            UpdateForingPanle();
        }
        else if (index == 1) {
            UpdateRecastPanle();
        }
        else if (index == 2) {
            UpdateRefinePanle();
        }
        else if (index == 3) {
            UpdateSetPanle();
        }

        // Hides the info view and every Function child, then shows the child at index. This
        // requires Bg/Function's children to be ordered forging, recast, refine, set.
        transform.Find("Bg/Right").gameObject.SetActive(false);   // 隐藏装备信息界面  

        /// 隐藏所有功能界面，显示功能按钮对应界面
        for (int i = 0; i < this.transform.Find("Bg/Function").childCount; i++) {
            if (this.transform.Find("Bg/Function").GetChild(i).gameObject.activeSelf) {
                this.transform.Find("Bg/Function").GetChild(i).gameObject.SetActive(false);
            }
        }
        transform.Find("Bg/Function").GetChild(index).gameObject.SetActive(true);

    }

    /// <summary>
    /// 显示功能面板属性
    /// </summary>
    string NowProperty() {
        // Shared by the forge, recast and refine panels. It writes name and level, the refine
        // level and total refine percent, then one ShowPlus line per positive stat, using
        // propertyNames indices (hp 1, mana 0, mp 2 and so on).
        StringBuilder s = new StringBuilder();

        if (PlatformAdaptManage.GetInstance.UseEnglish) {
            s.AppendFormat("\n{0} Lv.{1}\n", EquipData.GetInstance.GetEquipName(Equip.id), EquipData.GetInstance.GetEquipLv(Equip.id));
            s.AppendFormat("Refine+{0}\nBase Attr+{1:F1}%\n", Equip.refineLv, RefineEffectFun());
        }
        else {
            s.AppendFormat("\n{0} {1}级\n", EquipData.GetInstance.GetEquipName(Equip.id), EquipData.GetInstance.GetEquipLv(Equip.id));
            s.AppendFormat("精炼+{0}\n基础属性+{1:F1}%\n", Equip.refineLv, RefineEffectFun());
        }
        if (Equip.hp > 0)
            s.AppendFormat("{0}\n", ShowPlus(1, Equip.hp, Equip.id));
        if (Equip.mana > 0)
            s.AppendFormat("{0}\n", ShowPlus(0, Equip.mana, Equip.id));
        if (Equip.mp > 0)
            s.AppendFormat("{0}\n", ShowPlus(2, Equip.mp, Equip.id));
        if (Equip.attack > 0)
            s.AppendFormat("{0}\n", ShowPlus(3, Equip.attack, Equip.id));
        if (Equip.defence > 0)
            s.AppendFormat("{0}\n", ShowPlus(4, Equip.defence, Equip.id));
        if (Equip.speed > 0)
            s.AppendFormat("{0}\n", ShowPlus(5, Equip.speed, Equip.id));
        if (Equip.qipo > 0)
            s.AppendFormat("{0}\n", ShowPlus(6, Equip.qipo, Equip.id));

        return s.ToString();
    }

    /// <summary>
    /// 显示可重铸的属性范围
    /// </summary>
    /// <returns></returns>
    string NowMaxProperty() {
        // One range line per positive stat, from RecastData's "One" and "Max" values, each halved
        // by PattnerEquipValueTimes. A table range of 120 to 300 reads "+60 to 150". The label is
        // argument {2} in the format.
        StringBuilder s = new StringBuilder();
        s.AppendLine();
        bool eng = PlatformAdaptManage.GetInstance.UseEnglish;
        string lineFormat = eng ? "{2}+{0} to {1}\n" : "{2}+{0}到{1}\n";

        if (Equip.hp > 0) {
            short min = RecastData.GetInstance.GetHPOne(Equip.id);
            short max = RecastData.GetInstance.GetHPMax(Equip.id);
            s.AppendFormat(lineFormat, PattnerEquipValueTimes(min), PattnerEquipValueTimes(max), eng ? "HP" : "血气");
        }
        if (Equip.mana > 0) {
            short min = RecastData.GetInstance.GetManaOne(Equip.id);
            short max = RecastData.GetInstance.GetManaMax(Equip.id);
            s.AppendFormat(lineFormat, PattnerEquipValueTimes(min), PattnerEquipValueTimes(max), eng ? "Mana" : "灵力");
        }
        if (Equip.mp > 0) {
            short min = RecastData.GetInstance.GetMPOne(Equip.id);
            short max = RecastData.GetInstance.GetMPMax(Equip.id);
            s.AppendFormat(lineFormat, PattnerEquipValueTimes(min), PattnerEquipValueTimes(max), eng ? "MP" : "真气");
        }
        if (Equip.attack > 0) {
            short min = RecastData.GetInstance.GetAttackOne(Equip.id);
            short max = RecastData.GetInstance.GetAttackMax(Equip.id);
            s.AppendFormat(lineFormat, PattnerEquipValueTimes(min), PattnerEquipValueTimes(max), eng ? "Attack" : "攻击");
        }
        if (Equip.defence > 0) {
            short min = RecastData.GetInstance.GetDefenseOne(Equip.id);
            short max = RecastData.GetInstance.GetDefenseMax(Equip.id);
            s.AppendFormat(lineFormat, PattnerEquipValueTimes(min), PattnerEquipValueTimes(max), eng ? "Defense" : "防御");
        }
        if (Equip.speed > 0) {
            short min = RecastData.GetInstance.GetSpeedOne(Equip.id);
            short max = RecastData.GetInstance.GetSpeedMax(Equip.id);
            s.AppendFormat(lineFormat, PattnerEquipValueTimes(min), PattnerEquipValueTimes(max), eng ? "Speed" : "速度");
        }
        if (Equip.qipo > 0) {
            short min = RecastData.GetInstance.GetQipoOne(Equip.id);
            short max = RecastData.GetInstance.GetQipoMax(Equip.id);
            s.AppendFormat(lineFormat, PattnerEquipValueTimes(min), PattnerEquipValueTimes(max), eng ? "Boldness" : "气魄");
        }
        return s.ToString();
    }

    /// <summary>
    /// 更新锻造面板
    /// </summary>
    void UpdateForingPanle() {

        transform.Find("Bg/Function/forgingPanel/currentProperty/Text").GetComponent<Text>().text = NowProperty();
        // Coin cost + prop count × 45000. For example, 100000 + 2 × 45000 = 190000.
        int cost = EquipData.GetInstance.GetForgingCoinCost(Equip.id) + EquipData.GetInstance.GetForgingPropCost(Equip.id) * XianBiFor1Prop;
        if (PlatformAdaptManage.GetInstance.UseEnglish) {
            transform.Find("Bg/Function/forgingPanel/costTip/costText").GetComponent<Text>().text = "Cost <color=red>" + cost.ToString() + "</color> Immortal Coins for forging. Confirm upgrade?";
        }
        else {
            transform.Find("Bg/Function/forgingPanel/costTip/costText").GetComponent<Text>().text = "本次锻造需要消耗<color=red>" + cost.ToString() + "</color>仙币，是否确认升级？";
        }

    }

    /// <summary>
    /// 更新重铸面板
    /// </summary>
    void UpdateRecastPanle() {
        transform.Find("Bg/Function/recastPanel/currentProperty/Text").GetComponent<Text>().text = NowProperty();
        transform.Find("Bg/Function/recastPanel/maxPropertyTip/Text").GetComponent<Text>().text = NowMaxProperty();
        string s = string.Empty;
        // The 1x recast cost. OnRecastButtonClick multiplies the same sum by the chosen
        // multiplier.
        int cost = EquipData.GetInstance.GetRecastCoinCost(Equip.id) + XianBiFor1Prop * EquipData.GetInstance.GetRecastPropCost(Equip.id);
        if (PlatformAdaptManage.GetInstance.UseEnglish) {
            s = "Equipment recasting regenerates attributes and does not guarantee better results. Using more items increases the chance of high attributes. Cost <color=red>" + cost.ToString() + "</color> Immortal Coins for basic recast. Confirm?";
            // Equipment type 9 gets an extra prefix sentence in both languages.
            if (Equip.type == 9) {
                s = "Cloaks always generate Boldness attributes. Partner Boldness increases Attack and Defense. " + s;
            }
        }
        else {
            s = "装备重铸只是对装备重新生成属性，不保证一定比重铸之前的好，重铸时使用的道具越多，生成高属性的概率越大，本次基础重铸需要消耗<color=red>" + cost.ToString() + "</color>仙币，是否确认重铸？";
            if (Equip.type == 9) {
                s = "披风必定生成气魄属性，伙伴气魄会增加等值的攻击和防御。" + s;
            }
        }
        transform.Find("Bg/Function/recastPanel/costTip/costText").GetComponent<Text>().text = s;

    }

    /// <summary>
    /// 更新精炼面板
    /// </summary>
    void UpdateRefinePanle() {
        transform.Find("Bg/Function/refinePanel/currentProperty/Text").GetComponent<Text>().text = NowProperty();
        string s = string.Empty;
        // Below the cap, the success rate p comes from EquipmentLayer.GetRefineSucessRate. The
        // guarantee threshold is round(1 / p), so p = 0.25 gives 4, and once refineNum reaches 4
        // the text shows 100 percent.
        if (Equip.refineLv < REFINE_LEVEL_MAX) {
            string threshold;
            double posibility = EquipmentLayer.GetRefineSucessRate(Equip.refineLv);
            if (PlatformAdaptManage.GetInstance.UseEnglish) {
                if (Equip.refineNum >= (byte)Math.Round(1 / posibility)) //ex: Equip.refineNum==2, posibility==0.5; 
                {
                    threshold = "Success rate 100%";
                }
                else {
                    threshold = string.Format("Success rate {0}%, Failed {1} times in a row. Next refine guaranteed success after {2} consecutive failures.", posibility * 100, Equip.refineNum, (byte)Math.Round(1 / posibility));
                }
                // Cost is (refineLv + 1) × (prop count × 45000 + 5000). At refineLv 2 with 1 prop
                // that is 3 × 50000 = 150000.
                s = string.Format("Refine cost <color=red>{0}</color> Immortal Coins, {1}. Confirm?", (Equip.refineLv + 1) * (EquipData.GetInstance.GetRefinePropCost(Equip.id) * XianBiFor1Prop + 5000), threshold);


            }
            else {
                if (Equip.refineNum >= (byte)Math.Round(1 / posibility)) //ex: Equip.refineNum==2, posibility==0.5; 
                {
                    threshold = "本次精炼成功率100%";
                }
                else {
                    threshold = string.Format("本次精炼成功率{0}%, 已连续精炼失败{1}次，连续精炼失败{2}次后，下次精炼必定成功", posibility * 100, Equip.refineNum, (byte)Math.Round(1 / posibility));
                }
                s = string.Format("本次精炼需要消耗<color=red>{0}</color>仙币，{1}，是否确认精炼？", (Equip.refineLv + 1) * (EquipData.GetInstance.GetRefinePropCost(Equip.id) * XianBiFor1Prop + 5000), threshold);
            }

        }
        else {
            // At the cap, only the "already maximum" text is shown.
            if (PlatformAdaptManage.GetInstance.UseEnglish) {
                s = "Current refine level is " + REFINE_LEVEL_MAX.ToString() + " (Max). No need to refine further.";
            }
            else {
                s = "当前装备精炼等级为" + REFINE_LEVEL_MAX.ToString() + "级，已经是最高级，无需继续精炼。";
            }
        }
        transform.Find("Bg/Function/refinePanel/costTip/costText").GetComponent<Text>().text = s;


    }

    void UpdateSetPanle() {
        // Clears the old items first. GetSetItemNum runs as Init's argument, before Init itself,
        // so setList is rebuilt by the time onInitetItem reads it.
        transform.Find("Bg/Function/setPanel/selectScroll View/Viewport").GetComponent<UIWarpContent>().ClearAll();
        setToggleList.Clear();
        transform.Find("Bg/Function/setPanel/selectScroll View/Viewport").GetComponent<UIWarpContent>().Init(GetSetItemNum(), 0);

        // One summary line per inlaid stone, using the same tenths-as-percent rule for value types
        // 1, 14 and 15.
        if (Equip.setLevel > 0) {
            StringBuilder s = new StringBuilder();
            if (PlatformAdaptManage.GetInstance.UseEnglish) {
                s.AppendFormat("Inlay Level {0}\nInlaid Soul Stones:\n", Equip.setLevel);
                int type = 0;
                string value = string.Empty;
                foreach (var item in Equip.sengoku) {
                    type = EquipSetData.GetInstance.GetSetValueType(item.id);
                    switch (type) {
                        case 1:
                        case 14:
                        case 15:
                            value = string.Format("+{0}%", item.value * 0.1f);
                            break;
                        default:
                            value = "+" + item.value.ToString();
                            break;
                    }
                    s.AppendFormat("Lv.{0} {1}  {2}{3}\n", item.level, HomeItemData.GetInstance.GetItemName(item.id), SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(item.id)), value);
                }
            }
            else {
                s.AppendFormat("镶嵌等级{0}级\n已镶嵌魂石：\n", Equip.setLevel);
                int type = 0;
                string value = string.Empty;
                foreach (var item in Equip.sengoku) {
                    type = EquipSetData.GetInstance.GetSetValueType(item.id);
                    switch (type) {
                        case 1:
                        case 14:
                        case 15:
                            value = string.Format("+{0}%", item.value * 0.1f);
                            break;
                        default:
                            value = "+" + item.value.ToString();
                            break;
                    }
                    s.AppendFormat("{0}级{1}  {2}{3}\n", item.level, HomeItemData.GetInstance.GetItemName(item.id), SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(item.id)), value);
                }
            }

            transform.Find("Bg/Function/setPanel/setProperty/Text").GetComponent<Text>().text = s.ToString();
        }
        else {
            if (PlatformAdaptManage.GetInstance.UseEnglish) {
                transform.Find("Bg/Function/setPanel/setProperty/Text").GetComponent<Text>().text = "Inlay Level " + Equip.setLevel.ToString() + "\nInlaid Soul Stones:\nNone";

            }
            else {
                transform.Find("Bg/Function/setPanel/setProperty/Text").GetComponent<Text>().text = "镶嵌等级" + Equip.setLevel.ToString() + "级\n已镶嵌魂石：\n无";
            }

        }
    }

    /// <summary>
    /// 前端向后台发送锻造请求
    /// </summary>
    void OnForgingButtonClick() {
        // The request sends the partner id, equipment type and entered password.
        string message = string.Format("是否确定锻造装备<color=red>{0}</color>？", EquipData.GetInstance.GetEquipName(Equip.id));
        string messageEn = string.Format("Confirm to forge equipment <color=red>{0}</color>?", EquipData.GetInstance.GetEquipName(Equip.id));
        Global.GetInstance.Fairyland.UseItemPasswordSure(UseEnglish ? messageEn : message,
            (string inputPassword) => {
                PattnerEnc.GetForging(m_Partner.id, Equip.type, inputPassword);
            });
    }

    /// <summary>
    /// 后台向前端发送锻造请求，前端接收到锻造成功
    /// </summary>
    /// <param name="nPattnerID"></param>
    /// <param name="nEquipID"></param>
    /// <param name="nHomeCoin"></param>
    internal void OnForgeOk(int nPattnerID, int nEquipID, int nHomeCoin) {
        // Handles the forge reply. The piece is found by the type of the new id, its id is
        // replaced, the coin balance is set from the reply and the views are redrawn.
        EquipmentInfo equip = FindEquipByType(EquipData.GetInstance.GetEquipType((short)nEquipID));//找到相应的装备
        Debug.Assert(equip != null);
        if (equip != null) {
            equip.id = (short)nEquipID;//更新装备的ID
        }

        Global.GetInstance.Fairyland.HomeCoin = nHomeCoin;//更新仙币数量
        ForgingSuccess();
        AudioManager.PlayAudio("Sound/Game/duanzao");
    }


    public void ForgingSuccess() {
        // Describes the previous piece as id - 1 and its level as the current level - 10, so a
        // level 40 result reads as 30 upgraded to 40.
        string message = string.Format("锻造成功，装备<color=red>{0}{1}</color>级已经升级为<color=red>{2}{3}</color>级。"
                                           , EquipData.GetInstance.GetEquipName((short)(Equip.id - 1))
                                           , EquipData.GetInstance.GetEquipLv(Equip.id) - 10
                                           , EquipData.GetInstance.GetEquipName(Equip.id)
                                           , EquipData.GetInstance.GetEquipLv(Equip.id)
                                           );
        string messageEn = string.Format("Forging successful. Equipment <color=red>{0} Lv.{1}</color> upgraded to <color=red>{2} Lv.{3}</color>."
                                           , EquipData.GetInstance.GetEquipName((short)(Equip.id - 1))
                                           , EquipData.GetInstance.GetEquipLv(Equip.id) - 10
                                           , EquipData.GetInstance.GetEquipName(Equip.id)
                                           , EquipData.GetInstance.GetEquipLv(Equip.id)
                                           );
        UpdateForingPanle();
        // Refreshes only the list entry at equipIndex, the piece currently selected.
        UpdateEquipItem(equipToggleList[equipIndex].gameObject);//更新当前装备的显示
        GameBase.Msg(message, messageEn, true);
    }

    /// <summary>
    /// Last chosen multiplier. The confirmation callback reads this field when it fires, not a
    /// captured value.
    /// </summary>
    byte recastMultiple = 1;
    void OnRecastButtonClick(int index) {
        // GetSaveRecast is sent as soon as a multiplier button is pressed, before the prompt.
        // GetRecast is sent only after confirmation.
        PattnerEnc.GetSaveRecast(m_Partner.id, Equip.type);
        recastMultiple = (byte)index;

        // Cost is the multiplier × the basic recast cost, so 10 × 150000 = 1500000.
        int cost = recastMultiple * (EquipData.GetInstance.GetRecastCoinCost(Equip.id) + XianBiFor1Prop * EquipData.GetInstance.GetRecastPropCost(Equip.id));

        string message = string.Format("您本次选择了<color=red>{0}</color>倍重铸，需要消耗<color=red>{1}</color>仙币，是否确定重铸?", recastMultiple, cost.ToString());
        string messageEn = string.Format("You selected <color=red>{0}</color>x recast. Cost <color=red>{1}</color> Immortal Coins. Confirm?", recastMultiple, cost.ToString());
        Global.GetInstance.Fairyland.UseItemPasswordSure(UseEnglish ? messageEn : message,
            (string inputPassword) => {
                PattnerEnc.GetRecast(m_Partner.id, Equip.type, recastMultiple);
            });

    }


    /// <summary>
    /// 播放随机伙伴属性增长的音效
    /// 随机到的伙伴属性达到最大值的９０％时播放
    /// </summary>
    IEnumerator PlayBonusSound(byte num) {
        // Plays the bonus sound num times, 0.5 seconds apart, as a coroutine.
        for (byte i = 0; i < num; i++) {
            AudioManager.PlayAudio("Sound/Game/fubenjiangli");
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// When isNew, counts the recast stats that landed near their maximum and plays that many bonus
    /// sounds. Otherwise it shows and speaks description 744. Either way it opens RecastResult with
    /// both the current and the recast equipment.
    /// </summary>
    public void RecastSuccess(byte bytePattnerId, EquipmentInfo tempEquip, bool isNew) {
        Debug.Assert(m_Partner.id == bytePattnerId);
        UpdateRecastPanle();
        if (isNew) {
            byte num = 0;//统计接近最大值的属性个数
            GameBase.Msg("重铸成功，请选择是否保存重铸后的属性", "Recast successful. Save attributes?", true);
            short temp = 0;
            short temp2 = 0;
            if (tempEquip.hp > 0) {
                short one = tempEquip.hp;
                temp = PattnerEquipValueTimes(RecastData.GetInstance.GetHPOne(Equip.id));
                temp2 = PattnerEquipValueTimes(RecastData.GetInstance.GetHPMax(Equip.id));
                // Near-maximum test with both ends halved. A table range of 100 to 200 becomes 50
                // to 100, and a value of 96 gives 46 ≥ 45, so it counts. The range comes from
                // Equip.id, the value from tempEquip.
                if (one - temp >= (temp2 - temp) * 0.9) {
                    num++;
                }
            }
            if (tempEquip.mana > 0) {
                short one = tempEquip.mana;
                temp = PattnerEquipValueTimes(RecastData.GetInstance.GetManaOne(Equip.id));
                temp2 = PattnerEquipValueTimes(RecastData.GetInstance.GetManaMax(Equip.id));
                if (one - temp >= (temp2 - temp) * 0.9) {
                    num++;
                }
            }
            if (tempEquip.mp > 0) {
                short one = tempEquip.mp;
                temp = PattnerEquipValueTimes(RecastData.GetInstance.GetMPOne(Equip.id));
                temp2 = PattnerEquipValueTimes(RecastData.GetInstance.GetMPMax(Equip.id));
                if (one - temp >= (temp2 - temp) * 0.9) {
                    num++;
                }
            }
            if (tempEquip.attack > 0) {
                short one = tempEquip.attack;
                temp = PattnerEquipValueTimes(RecastData.GetInstance.GetAttackOne(Equip.id));
                temp2 = PattnerEquipValueTimes(RecastData.GetInstance.GetAttackMax(Equip.id));
                if (one - temp >= (temp2 - temp) * 0.9) {
                    num++;
                }
            }
            if (tempEquip.defence > 0) {
                short one = tempEquip.defence;
                temp = PattnerEquipValueTimes(RecastData.GetInstance.GetDefenseOne(Equip.id));
                temp2 = PattnerEquipValueTimes(RecastData.GetInstance.GetDefenseMax(Equip.id));
                if (one - temp >= (temp2 - temp) * 0.9) {
                    num++;
                }
            }
            if (tempEquip.speed > 0) {
                short one = tempEquip.speed;
                temp = PattnerEquipValueTimes(RecastData.GetInstance.GetSpeedOne(Equip.id));
                temp2 = PattnerEquipValueTimes(RecastData.GetInstance.GetSpeedMax(Equip.id));
                if (one - temp >= (temp2 - temp) * 0.9) {
                    num++;
                }
            }
            if (tempEquip.qipo > 0) {
                short one = tempEquip.qipo;
                temp = PattnerEquipValueTimes(RecastData.GetInstance.GetQipoOne(Equip.id));
                temp2 = PattnerEquipValueTimes(RecastData.GetInstance.GetQipoMax(Equip.id));
                if (one - temp >= (temp2 - temp) * 0.9) {
                    num++;
                }
            }
            if (num > 0) {
                StartCoroutine(PlayBonusSound(num));
            }
        }
        else {
            string temp = LanguageData.GetInstance.GetDes(744);
            GameBase.Msg(temp);
            PlatformAdaptManage.GetInstance.PlayTextSound(temp, temp);
        }
        GameEnvironment.GetInstance.LoadScene("RecastResult", false, false, (obj) => {
            obj.GetComponent<RecastResultLayer>().SetEquioInfo(Equip, tempEquip, m_Partner.id);
        });
    }

    /// <summary>
    /// Changes no fields. It redraws the recast panel and the info view from whatever Equip holds
    /// at that moment.
    /// </summary>
    public void RecastSave(byte bytePattnerId) {
        Debug.Assert(m_Partner.id == bytePattnerId);
        UpdateRecastPanle();
        ShowProperty();
    }

    /// <summary>
    /// 前端向后台发送精炼请求
    /// </summary>
    void OnRefineButtonClick() {
        // Stops at the cap before any prompt.
        if (Equip.refineLv >= REFINE_LEVEL_MAX) {
            GameBase.Msg("精炼已满级", "Refine Level Max", true);
            return;
        }
        string message = string.Format("是否确定精炼装备<color=red>{0}</color>？", EquipData.GetInstance.GetEquipName(Equip.id));
        string messageEn = string.Format("Confirm to refine equipment <color=red>{0}</color>?", EquipData.GetInstance.GetEquipName(Equip.id));
        Global.GetInstance.Fairyland.UseItemPasswordSure(UseEnglish ? messageEn : message,
                (string inputPassword) => {
                    PattnerEnc.GetRefine(m_Partner.id, Equip.type);
                });
    }

    /// <summary>
    /// Success is judged by whether the level differs from the local one. Success stores the new
    /// level and resets refineNum. Failure increments refineNum, which UpdateRefinePanle then
    /// compares with round(1 / p).
    /// </summary>
    public void RefineSuccess(byte bytePattnerId, byte refineLv) {
        Debug.Assert(m_Partner.id == bytePattnerId);
        string message = string.Empty;
        string messageEn = string.Empty;
        if (refineLv != Equip.refineLv)//精炼成功
        {
            Equip.refineLv = refineLv;
            Equip.refineNum = 0;
            // The bonus shown is refineLv × 2.5, so level 4 shows 10. This is the per-level
            // figure, not RefineEffectFun's total of 25.
            message = string.Format("精炼成功，精炼等级<color=red>+1</color>，加成效果增加<color=red>{0}%</color>，<color=red>{1}</color>当前精炼等级<color=red>{2}级</color>。"
                                         , Equip.refineLv * 2.5f
                                         , EquipData.GetInstance.GetEquipName(Equip.id)
                                         , Equip.refineLv);
            messageEn = string.Format("Refine successful. Refine Lv<color=red>+1</color>, Bonus <color=red>{0}%</color>. <color=red>{1}</color> current Refine Level <color=red>{2}</color>."
                                         , Equip.refineLv * 2.5f
                                         , EquipData.GetInstance.GetEquipName(Equip.id)
                                         , Equip.refineLv);
            AudioManager.PlayAudio("Sound/Game/jinglian");
        }
        else {
            Equip.refineNum++;
            message = string.Format("精炼失败，精炼等级不变，<color=red>{0}</color>当前精炼等级<color=red>{1}级</color>。"
                                          , EquipData.GetInstance.GetEquipName(Equip.id)
                                          , Equip.refineLv);
            messageEn = string.Format("Refine failed. Level unchanged. <color=red>{0}</color> current Refine Level <color=red>{1}</color>."
                                          , EquipData.GetInstance.GetEquipName(Equip.id)
                                          , Equip.refineLv);
            AudioManager.PlayAudio("Sound/Game/jinglianshibai");
        }
        UpdateRefinePanle();
        GameBase.Msg(message, messageEn, true);
    }

    /// <summary>
    /// Total refine percent is 2.5 × (1 + 2 + … + n) = 2.5n(n + 1) / 2. n = 4 gives 25, and n = 0
    /// gives 0.
    /// </summary>
    float RefineEffectFun() {
        return ((1 + Equip.refineLv) * 2.5f * Equip.refineLv) / 2;
    }

    /// <summary>
    /// Chooses a path by stone count. With none it shows a message. With one it runs the same
    /// target selection as the per-item overload, with sengokuIndex 0. With more it opens the
    /// picker list.
    /// </summary>
    void OnDisassembleButtonClick() {
        List<SengokuInfo> sengo;
        sengo = Equip.sengoku;
        if (sengo.Count == 0) {
            GameBase.Msg("装备没有镶嵌魂石", "No Soul Stone inlaid", true);
            return;
        }
        if (sengo.Count == 1) {
            sengokuIndex = 0;
            SengokuInfo sengokuInfo = sengo[sengokuIndex];
            List<HomeBagInfoItem> targetList = setList.FindAll(x => x.ItemID != sengokuInfo.id);
            if (targetList == null || targetList.Count == 0) {
                GameBase.Msg("没有可以转换的魂石", "No Soul Stone to convert", true);
                return;
            }
            if (targetList.Count == 1) {
                targetid = targetList[0].ItemID;
                string message = string.Format("转换魂石后镶嵌等级减1，你确定要将<color=red>{0}</color>上的<color=red>{1}</color>级<color=red>{2}</color>转换为<color=red>{3}</color>吗？", EquipData.GetInstance.GetEquipName(Equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));
                string messageEn = string.Format("Converting Soul Stone reduces inlay level by 1. Are you sure you want to convert Lv.<color=red>{1}</color> <color=red>{2}</color> on <color=red>{0}</color> to <color=red>{3}</color>?", EquipData.GetInstance.GetEquipName(Equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));
                Global.GetInstance.Fairyland.UseItemPasswordSure(UseEnglish ? messageEn : message, (inputPassword) => {
                    PattnerEnc.GetDisassemble(m_Partner.id, sengokuInfo.id, targetid, Equip.type, inputPassword);
                });
            }
            else {
                CreateDialog((layer) => {
                    layer.SetContent("选择目标魂石", "请选择要转换的目标魂石类型", true, null, "Select Target Soul Stone", "Please select the target Soul Stone type");
                    for (int i = 0; i < targetList.Count; i++) {
                        HomeBagInfoItem target = targetList[i];
                        layer.AddOption(HomeItemData.GetInstance.GetItemName(target.ItemID), () => {
                            targetid = target.ItemID;
                            string message = string.Format("转换魂石后镶嵌等级减1，你确定要将<color=red>{0}</color>上的<color=red>{1}</color>级<color=red>{2}</color>转换为<color=red>{3}</color>吗？", EquipData.GetInstance.GetEquipName(Equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));
                            string messageEn = string.Format("Converting Soul Stone reduces inlay level by 1. Are you sure you want to convert Lv.<color=red>{1}</color> <color=red>{2}</color> on <color=red>{0}</color> to <color=red>{3}</color>?", EquipData.GetInstance.GetEquipName(Equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));
                            Global.GetInstance.Fairyland.UseItemPasswordSure(UseEnglish ? messageEn : message, (inputPassword) => {
                                PattnerEnc.GetDisassemble(m_Partner.id, sengokuInfo.id, targetid, Equip.type, inputPassword);
                            });
                        });
                    }
                });
            }

        }
        else if (sengo.Count > 1) {
            // Shows the panel, clears the old items and initializes one item per inlaid stone,
            // which onInitDisassembleItem reads from Equip.sengoku.
            transform.Find("Bg/Function/setPanel/disassemblePanel").gameObject.SetActive(true);
            transform.Find("Bg/Function/setPanel/disassemblePanel/Bg/disassembleItemList/Viewport").GetComponent<UIWarpContent>().ClearAll();
            disassembleToggleList.Clear();
            transform.Find("Bg/Function/setPanel/disassemblePanel/Bg/disassembleItemList/Viewport").GetComponent<UIWarpContent>().Init(sengo.Count, 0);

        }
    }

    /// <summary>
    /// Uses sengokuIndex and targetid as they were when the request was sent. Removes the source
    /// stone by uuid, then merges its level into the target or adds the target as a new stone.
    /// </summary>
    public void DisassembleSuccess() {
        SengokuInfo selfInfo = Equip.sengoku[sengokuIndex];
        Equip.RemoveSengoku(selfInfo.uuid);
        SengokuInfo info = Equip.sengoku.Find(x => x.id == targetid);
        if (info != null) {
            // Merge into an existing target gives source + target - 1, at least 1. Source 3 and
            // target 2 give 4.
            int level = selfInfo.level + info.level - 1;
            if (level < 1) {
                level = 1;
            }
            info.setLevelAndValue((byte)level);
            byte lv = 0;
            // setLevel is recomputed as the sum of all stone levels, held in a byte.
            foreach (var item in Equip.sengoku) {
                lv += item.level;
            }
            Equip.setLevel = lv;
        }
        else {
            info = new SengokuInfo();
            info.id = targetid;
            // The uuid is the id as a string, the same form GetSetItemNum gives ItemUUID, so
            // SetSuccess can find this stone.
            info.uuid = targetid.ToString();
            info.equipType = Equip.type;
            // A new target takes the source level - 1, at least 1, so a level 1 source gives level
            // 1.
            int level = selfInfo.level - 1;
            if (level < 1) {
                level = 1;
            }
            info.setLevelAndValue((byte)level);
            Equip.sengoku.Add(info);
            byte lv = 0;
            foreach (var item in Equip.sengoku) {
                lv += item.level;
            }
            Equip.setLevel = lv;
        }
        UpdateSetPanle();
        GameBase.Msg("魂石转换成功", "Soul Stone conversion successful", true);
    }

    public void SetSuccess(byte bytePattnerId) {
        Debug.Assert(m_Partner.id == bytePattnerId);
        // Finds the stone by setList[sengokuIndex].ItemUUID. This method does not change Equip;
        // the message reports setLevel and the stone's level as they already stand.
        SengokuInfo info = Equip.FindEquipSengokuByUUID(setList[sengokuIndex].ItemUUID);
        string message = string.Format("镶嵌成功，当前镶嵌等级<color=red>{0}</color>级，<color=red>{1}</color>等级<color=red>{2}</color>级。",
                                          Equip.setLevel,
                                          HomeItemData.GetInstance.GetItemName(setList[sengokuIndex].ItemID),
                                          info.level);

        string messageEn = string.Format("Inlay successful. Current Inlay Level <color=red>{0}</color>. <color=red>{1}</color> Level <color=red>{2}</color>.",
                                          Equip.setLevel,
                                          HomeItemData.GetInstance.GetItemName(setList[sengokuIndex].ItemID),
                                          info.level);

        UpdateSetPanle();
        GameBase.Msg(message, messageEn, true);
    }

    /// <summary>
    /// Value type to label. Any type without a case returns an empty string. Types 1, 14 and 15 are
    /// the ones shown as percent elsewhere.
    /// </summary>
    string SengokuValueTypeToString(byte tempType) {
        string temp = "";

        bool eng = PlatformAdaptManage.GetInstance.UseEnglish;
        switch (tempType) {
            case 1:
                temp = eng ? "Exp" : "经验";
                break;
            case 2:
                temp = eng ? "Atk" : "攻击";
                break;
            case 3:
                temp = eng ? "Def" : "防御";
                break;
            case 4:
                temp = eng ? "Spirit" : "灵力";
                break;
            case 5:
                temp = eng ? "HP" : "血气";
                break;
            case 6:
                temp = eng ? "MP" : "真气";
                break;
            case 7:
                temp = eng ? "Speed" : "速度";
                break;
            case 8:
                temp = eng ? "Res" : "全抗";
                break;
            case 9:
                temp = eng ? "MetRes" : "金抗";
                break;
            case 10:
                temp = eng ? "WooRes" : "木抗";
                break;
            case 11:
                temp = eng ? "WatRes" : "水抗";
                break;
            case 12:
                temp = eng ? "FirRes" : "火抗";
                break;
            case 13:
                temp = eng ? "EarRes" : "土抗";
                break;
            case 14:
                temp = eng ? "Seal&Res" : "封印和抗封印";
                break;
            case 15:
                temp = eng ? "SealRes" : "抗封印";
                break;
        }
        return temp;
    }

    /// <summary>
    /// Equipment slot type to label for types 1 to 8. Type 9, which UpdateRecastPanle gives special
    /// text, has no case and returns an empty string.
    /// </summary>
    string EquipmentTypeToString(byte tempType) {
        string temp = "";

        bool eng = PlatformAdaptManage.GetInstance.UseEnglish;
        switch (tempType) {
            case 1:
                temp = eng ? "Weapon" : "武器";
                break;
            case 4:
                temp = eng ? "Hat" : "帽子";
                break;
            case 5:
                temp = eng ? "Clothes" : "衣服";
                break;
            case 3:
                temp = eng ? "Necklace" : "项链";
                break;
            case 6:
                temp = eng ? "Belt" : "腰带";
                break;
            case 8:
                temp = eng ? "Shoes" : "鞋子";
                break;
            case 2:
                temp = eng ? "Artifact" : "法宝";
                break;
            case 7:
                temp = eng ? "Ring" : "戒指";
                break;

        }
        return temp;
    }

    /// <summary>
    /// Keys match those BaseProperty and the gesture info element put in their dictionaries.
    /// </summary>
    string EnchantingValueTypeToString(byte tempType) {
        string temp = "";
        bool eng = PlatformAdaptManage.GetInstance.UseEnglish;
        switch (tempType) {
            case 2:
                temp = eng ? "HP" : "血气";
                break;
            case 1:
                temp = eng ? "Mana" : "灵力";
                break;
            case 3:
                temp = eng ? "Attack" : "攻击";
                break;
            case 4:
                temp = eng ? "Defense" : "防御";
                break;
            case 5:
                temp = eng ? "Speed" : "速度";
                break;
            case 6:
                temp = eng ? "MP" : "真气";
                break;
            case 7:
                temp = eng ? "Boldness" : "气魄";
                break;
        }
        return temp;
    }

    /// <summary>
    /// Gesture menu ids for the forge, recast, refine and set panels, in that order. They are
    /// filled in AddComponentTts, and GoToInvoke reads entry 0.
    /// </summary>
    int[] part2DetailMenuId = new int[4];
    /// <summary>
    /// Conversion target id. Set when a target is confirmed and read by DisassembleSuccess when the
    /// reply arrives.
    /// </summary>
    int targetid;
    int tempType;
    public void GoToOtherUI(int type) {
        tempType = type;
        // Defers GoToInvoke by 0.2 seconds through Invoke, which looks the method up by name, so
        // renaming GoToInvoke breaks this call.
        Invoke("GoToInvoke", 0.2f);
    }
    void GoToInvoke() {
        transform.Find("Bg/Right").gameObject.SetActive(false);   // 隐藏装备信息界面  
        // Only type 7 is handled. It opens the forging panel directly, without
        // OnFunctionButtonClick, so other Function children and the tab toggles stay as they were.
        // It moves gesture focus only when gestures are enabled.
        if (tempType == 7) {
            UpdateForingPanle();
            transform.Find("Bg/Function/forgingPanel").gameObject.SetActive(true);
            if (GesturesBaseLayer.GestureEnable) JumpToLayer(part2DetailMenuId[0], -1, ScreenArea.Screen_PartI, true);
        }
    }


    #endregion


    #region 语音控制

    /// 手势
		public override void AddComponentTts() {
        // Builds the gesture and voice menu tree. The equipment list leads to the function tabs,
        // which lead to the info details or one of four panel menus, and the set panel leads on to
        // the conversion list. Each panel item reads its label text or calls the real button when
        // acted on.
        int part0DetailMenuId = 0;
        int part1DetailMenuId = 0;
        // Speaking an entry reads the piece of type Index + 1. Acting selects it and jumps to the
        // tab menu. The lambda captures part0DetailMenuId, which is assigned just below, so it
        // reads the final id.
        int part1MenuId = CreateMainDynamicElement("装备", "Equipment", (param) => {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText) {
                EquipmentInfo temp = FindEquipByType((byte)(param.Index + 1));
                string tempStr = "";
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    tempStr = string.Format("{0} Lv.{1} {2}", EquipData.GetInstance.GetEquipName(temp.id), EquipData.GetInstance.GetEquipLv(temp.id), EquipmentTypeToString(temp.type));
                }
                else {
                    tempStr = string.Format("{0}、{1}级 {2}", EquipData.GetInstance.GetEquipName(temp.id), EquipData.GetInstance.GetEquipLv(temp.id), EquipmentTypeToString(temp.type));
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(tempStr, tempStr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function) {
                equipToggleList[param.Index].isOn = true;
                OnEquipToggleClick(equipToggleList[param.Index]);
                JumpToLayer(part0DetailMenuId, -1, ScreenArea.Screen_PartI, true);
            }
        }, equipToggleList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                // On a sound-text update of the list's own callback, blank text is spoken after
                // 0.1 seconds and the layer is destroyed.
                AnimationMethod.GetInstance.DoInTime(() => {
                    PlatformAdaptManage.GetInstance.PlayTextSound("   ", "   ");
                }, 0.1f);
                Destroy(gameObject);
            }
        }, null, transform.Find("Bg/EquipItemList/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_NONE, "角色拥有的所有装备", "All equipment owned by the character");
        // Empty-named container menus, one per panel, filled by the elements created below.
        part0DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);// 手势
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);// 手势
        part2DetailMenuId[0] = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);// 手势
        part2DetailMenuId[1] = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);// 手势
        part2DetailMenuId[2] = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);// 手势
        part2DetailMenuId[3] = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);// 手势
        int part3DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);// 手势
        Transform togglesT = transform.Find("Bg/ToggleManage");
        // Child 0 gives index -1, which clicks Base and opens the info details. Children 1 to 4
        // open part2DetailMenuId[0..3]. ToggleManage must therefore hold Base followed by the four
        // function toggles, and no more than five children.
        for (int i = 0; i < togglesT.childCount; i++) {
            Toggle toggle = togglesT.GetChild(i).GetComponent<Toggle>();
            // Copied per iteration so each callback keeps its own index.
            int index = i - 1;
            CreateMenuElement(part0DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
                // 手势
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                    cb.SoundString = toggle.GetComponentInChildren<Text>().text;
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                    // A toggle that is not interactable ignores the action.
                    if (toggle.interactable) {
                        if (index == -1) {
                            toggle.GetComponent<EXUI>().onClick.Invoke();
                            JumpToLayer(part1DetailMenuId, -1, ScreenArea.Screen_PartI, true);
                        }
                        else {
                            toggle.isOn = true;
                            JumpToLayer(part2DetailMenuId[index], -1, ScreenArea.Screen_PartI, true);
                        }
                    }
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                    JumpToLayer(part1MenuId, -1, ScreenArea.Screen_PartI, true);
                }

            }, ScreenArea.Screen_PartI, null, toggle);// 手势
        }
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    // Read from Equip when spoken, so it follows the current selection and refine
                    // level.
                    cb.SoundString = string.Format("{0} Lv.{1}, Refine Plus {2}, Base Attr Plus {3}%", EquipData.GetInstance.GetEquipName(Equip.id), EquipData.GetInstance.GetEquipLv(Equip.id), Equip.refineLv, RefineEffectFun());
                }
                else {
                    cb.SoundString = string.Format("{0}{1}级、精炼加{2}，基础属性加百分之{3}", EquipData.GetInstance.GetEquipName(Equip.id), EquipData.GetInstance.GetEquipLv(Equip.id), Equip.refineLv, RefineEffectFun());
                }

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/Name"));// 手势

        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                // Same stat keys and truncated refine bonus as BaseProperty, here joined into one
                // spoken string.
                Dictionary<byte, int> dic = new Dictionary<byte, int>();
                if (Equip.mana > 0) {
                    dic.Add(1, Equip.mana);
                }
                if (Equip.hp > 0) {
                    dic.Add(2, Equip.hp);
                }
                if (Equip.mp > 0) {
                    dic.Add(6, Equip.mp);
                }
                if (Equip.attack > 0) {
                    dic.Add(3, Equip.attack);
                }
                if (Equip.defence > 0) {
                    dic.Add(4, Equip.defence);
                }
                if (Equip.speed > 0) {
                    dic.Add(5, Equip.speed);
                }
                if (Equip.qipo > 0) {
                    dic.Add(7, Equip.qipo);
                }
                bool eng = PlatformAdaptManage.GetInstance.UseEnglish;
                StringBuilder baseStr = new StringBuilder(eng ? "Base Attr" : "基础属性");
                foreach (var item in dic) {
                    if (eng) {
                        baseStr.AppendFormat("{0} Add {1}, Refine Add {2}, ", EnchantingValueTypeToString(item.Key), item.Value, (int)(item.Value * RefineEffectFun() * 0.01f));
                    }
                    else {
                        baseStr.AppendFormat("{0}加{1}，精炼加{2}，", EnchantingValueTypeToString(item.Key), item.Value, (int)(item.Value * RefineEffectFun() * 0.01f));
                    }

                }
                cb.SoundString = baseStr.ToString();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/Property"));// 手势

        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                bool eng = PlatformAdaptManage.GetInstance.UseEnglish;
                StringBuilder baseStr = new StringBuilder(eng ? "Inlay Attr " : "镶嵌属性");
                if (Equip.setLevel == 0) {
                    baseStr.Append(eng ? "None" : "未镶嵌");
                }
                else {
                    foreach (var item in Equip.sengoku) {
                        byte type = EquipSetData.GetInstance.GetSetValueType(item.id);
                        if (eng) {
                            baseStr.AppendFormat("{0} Lv.{1} {2} ", HomeItemData.GetInstance.GetItemName(item.id), item.level, SengokuValueTypeToString(type));
                            switch (type) {
                                case 1:
                                case 14:
                                case 15:
                                    // Dividing by 10f gives the same tenths-as-percent reading as
                                    // the display.
                                    baseStr.AppendFormat("Add {0}%, ", item.value / 10f);
                                    break;
                                default:
                                    baseStr.AppendFormat("Add {0}, ", item.value);
                                    break;
                            }
                        }
                        else {
                            baseStr.AppendFormat("{0}{1}级{2}", HomeItemData.GetInstance.GetItemName(item.id), item.level, SengokuValueTypeToString(type));
                            switch (type) {
                                case 1:
                                case 14:
                                case 15:
                                    baseStr.AppendFormat("加百分之{0}、", item.value / 10f);
                                    break;
                                default:
                                    baseStr.AppendFormat("加{0}、", item.value);
                                    break;
                            }
                        }

                    }
                }
                cb.SoundString = baseStr.ToString();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/XianShi"));// 手势

        // 装备锻造
        CreateMenuElement(part2DetailMenuId[0], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    // Spoken text is taken from the panel label at speak time, run through
                    // ReplaceSymbol and GetRichTextString.
                    cb.SoundString = "Current Attr " + transform.Find("Bg/Function/forgingPanel/currentProperty/Text").GetComponent<Text>().text.ReplaceSymbol().GetRichTextString();
                }
                else {
                    cb.SoundString = "当前属性" + transform.Find("Bg/Function/forgingPanel/currentProperty/Text").GetComponent<Text>().text.ReplaceSymbol().GetRichTextString();
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/forgingPanel/currentProperty/Text"));// 手势
        CreateMenuElement(part2DetailMenuId[0], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    cb.SoundString = "Forge Description: " + transform.Find("Bg/Function/forgingPanel/forgingTip/Text").GetComponent<Text>().text;
                }
                else {
                    cb.SoundString = "装备锻造说明、" + transform.Find("Bg/Function/forgingPanel/forgingTip/Text").GetComponent<Text>().text;
                }

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/forgingPanel/forgingTip/Text"));// 手势
        CreateMenuElement(part2DetailMenuId[0], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = transform.Find("Bg/Function/forgingPanel/costTip/costText").GetComponent<Text>().text.GetRichTextString();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/forgingPanel/costTip/costText"));// 手势
        // Acting invokes the real button's onClick, so the same confirmation and request path
        // runs.
        CreateMenuElement(part2DetailMenuId[0], "锻造", "Forge", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("Bg/Function/forgingPanel/forgingBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/forgingPanel/forgingBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "锻造装备可提升装备等级，并不增加属性，需要消耗仙币", "Forging equipment increases its level but not attributes. Costs Immortal Coins.");// 手势
        // 装备重铸
        CreateMenuElement(part2DetailMenuId[1], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    cb.SoundString = "Current Attr " + transform.Find("Bg/Function/recastPanel/currentProperty/Text").GetComponent<Text>().text.ReplaceSymbol().GetRichTextString();
                }
                else {
                    cb.SoundString = "当前属性" + transform.Find("Bg/Function/recastPanel/currentProperty/Text").GetComponent<Text>().text.ReplaceSymbol().GetRichTextString();
                }

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/recastPanel/currentProperty/Text"));// 手势
        CreateMenuElement(part2DetailMenuId[1], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    cb.SoundString = "Current Attr Range " + transform.Find("Bg/Function/recastPanel/maxPropertyTip/Text").GetComponent<Text>().text.ReplaceSymbol().GetRichTextString();
                }
                else {
                    cb.SoundString = "当前属性范围" + transform.Find("Bg/Function/recastPanel/maxPropertyTip/Text").GetComponent<Text>().text.ReplaceSymbol().GetRichTextString();
                }

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/recastPanel/maxPropertyTip/Text"));// 手势
        CreateMenuElement(part2DetailMenuId[1], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = transform.Find("Bg/Function/recastPanel/costTip/costText").GetComponent<Text>().text.GetRichTextString();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/recastPanel/costTip/costText"));// 手势
        CreateMenuElement(part2DetailMenuId[1], "重铸1倍", "Recast 1x", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("Bg/Function/recastPanel/recastBtn1").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/recastPanel/recastBtn1").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "使用1倍数量仙币重铸，倍数越大属性高概率越大", "Use 1x Immortal Coins to recast. Higher multiplier increases chance of high attributes.");// 手势
        CreateMenuElement(part2DetailMenuId[1], "重铸5倍", "Recast 5x", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("Bg/Function/recastPanel/recastBtn2").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/recastPanel/recastBtn2").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "使用5倍数量仙币重铸，倍数越大属性高概率越大", "Use 5x Immortal Coins to recast. Higher multiplier increases chance of high attributes.");// 手势
        CreateMenuElement(part2DetailMenuId[1], "重铸10倍", "Recast 10x", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("Bg/Function/recastPanel/recastBtn3").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/recastPanel/recastBtn3").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "使用10倍数量仙币重铸", "Use 10x Immortal Coins to recast.");// 手势
        // 装备精炼
        CreateMenuElement(part2DetailMenuId[2], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    cb.SoundString = "Current Attr " + transform.Find("Bg/Function/refinePanel/currentProperty/Text").GetComponent<Text>().text.ReplaceSymbol().GetRichTextString();
                }
                else {
                    cb.SoundString = "当前属性" + transform.Find("Bg/Function/refinePanel/currentProperty/Text").GetComponent<Text>().text.ReplaceSymbol().GetRichTextString();
                }

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/refinePanel/currentProperty/Text"));// 手势

        CreateMenuElement(part2DetailMenuId[2], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    cb.SoundString = "Refine Description: " + transform.Find("Bg/Function/refinePanel/refineTip/Text").GetComponent<Text>().text.ReplaceSymbol();
                }
                else {
                    cb.SoundString = "装备精炼说明、" + transform.Find("Bg/Function/refinePanel/refineTip/Text").GetComponent<Text>().text.ReplaceSymbol();
                }

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/refinePanel/refineTip/Text"));// 手势
        CreateMenuElement(part2DetailMenuId[2], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = transform.Find("Bg/Function/refinePanel/costTip/costText").GetComponent<Text>().text.GetRichTextString();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/refinePanel/costTip/costText"));// 手势
        CreateMenuElement(part2DetailMenuId[2], "精炼", "Refine", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("Bg/Function/refinePanel/refineBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/refinePanel/refineBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "精炼装备可提高装备的属性需要消耗仙币", "Refining equipment increases its attributes. Costs Immortal Coins.");// 手势
        // 装备镶嵌与转换
        CreateMenuElement(part2DetailMenuId[3], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    cb.SoundString = transform.Find("Bg/Function/setPanel/setProperty/Text").GetComponent<Text>().text.GetRichTextString();
                }
                else {
                    // For Chinese, line breaks and '+' are replaced before the rich-text step.
                    cb.SoundString = transform.Find("Bg/Function/setPanel/setProperty/Text").GetComponent<Text>().text.Replace('\n', '、').Replace('+', '加').GetRichTextString();
                }

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/setPanel/setProperty/Text"));// 手势
        CreateMenuElement(part2DetailMenuId[3], "转换魂石", "Convert Soul Stone", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                // Invokes the real conversion button. Only when more than one stone is inlaid does
                // that open the picker, so focus moves to the conversion menu only then.
                transform.Find("Bg/Function/setPanel/setProperty/disassembleBtn").GetComponent<Button>().onClick.Invoke();
                if (Equip.sengoku.Count > 1) {
                    JumpToLayer(part3DetailMenuId, -1, ScreenArea.Screen_PartI, true);
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/setPanel/setProperty/disassembleBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "转换已镶嵌的魂石类型", "Convert the type of inlaid Soul Stones");// 手势
        CreateMenuElement(part2DetailMenuId[3], "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    cb.SoundString = "Inlay Description: " + transform.Find("Bg/Function/setPanel/setTip/Text").GetComponent<Text>().text;
                }
                else {
                    cb.SoundString = "装备镶嵌说明、" + transform.Find("Bg/Function/setPanel/setTip/Text").GetComponent<Text>().text.Replace('/', '除');
                }

            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/setPanel/setTip/Text"));// 手势
        // Entries are driven by setList, while speech and action use setToggleList[param.Index],
        // which onInitetItem fills in creation order.
        CreateDynamicElement(part2DetailMenuId[3], "镶嵌", "Inlay", (param) => {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText) {
                Component c = setToggleList[param.Index];
                Text text = c.transform.Find("costText").GetComponent<Text>();
                string tempStr = "";
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    tempStr = string.Format("{0}, Ready to Inlay", text.text.GetRichTextString());
                }
                else {
                    tempStr = string.Format("{0}、确定可进行镶嵌", text.text.GetRichTextString());
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(tempStr, tempStr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function) {
                setToggleList[param.Index].GetComponentInChildren<Button>().onClick.Invoke();
            }
        }, setList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId), ScreenArea.Screen_PartI, true);
            }
        }, null, transform.Find("Bg/Function/setPanel/selectScroll View/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_NONE, "镶嵌宝石提高对应的属性需要消耗仙币", "Inlaying gems improves attributes. Costs Immortal Coins.");// 手势
        CreateMenuElement(part3DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = transform.Find("Bg/Function/setPanel/disassemblePanel/Bg/Tip").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                // Down returns to part2DetailMenuId[3] and closes the conversion panel.
                JumpToLayer(part2DetailMenuId[3], GetCurrentSound(part2DetailMenuId[3]), ScreenArea.Screen_PartI, true);
                // Going down also hides the conversion panel so the screen matches the menu being
                // returned to.
                transform.Find("Bg/Function/setPanel/disassemblePanel").gameObject.SetActive(false);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/setPanel/disassemblePanel/Bg/Tip"));// 手势
        CreateDynamicElement(part3DetailMenuId, "转换", "Convert", (param) => {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText) {
                // Reads Equip.sengoku by index, matching how onInitDisassembleItem filled the same
                // list.
                SengokuInfo info = Equip.sengoku[param.Index];
                string tempStr = "";
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    tempStr = string.Format("Lv.{0} {1}, Add {2} {3}, Ready to Convert", info.level, HomeItemData.GetInstance.GetItemName(info.id), SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(info.id)), info.value);
                }
                else {
                    tempStr = string.Format("{0}级{1},增加{2}{3}、确定可进行转换", info.level, HomeItemData.GetInstance.GetItemName(info.id), SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(info.id)), info.value);
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(tempStr, tempStr);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function) {
                // Jumps back first, then clicks the item's button, whose handler hides the picker
                // and starts the target choice.
                JumpToLayer(part2DetailMenuId[3], GetCurrentSound(part2DetailMenuId[3]), ScreenArea.Screen_PartI, true);
                disassembleToggleList[param.Index].transform.Find("disassembleBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, disassembleToggleList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // 手势
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part2DetailMenuId[3], GetCurrentSound(part2DetailMenuId[3]), ScreenArea.Screen_PartI, true);
                transform.Find("Bg/Function/setPanel/disassemblePanel").gameObject.SetActive(false);
            }
        }, null, transform.Find("Bg/Function/setPanel/disassemblePanel/Bg/disassembleItemList/Viewport").GetComponent<UIWarpContent>());// 手势

        // Starts gesture focus on the equipment list at item 0.
        JumpToLayer(part1MenuId, 0, ScreenArea.Screen_PartI, true);
    }
    #endregion

}
