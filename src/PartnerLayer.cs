/*
 * Shows a list of partners and a detail panel for the selected one, and sends recruit, deploy,
 * rest and rename requests whose replies come back through the public On... handlers.
 * SetPartnerList fills partnerList from a server result, sorted by state and then id.
 * UpdatePartnerInfo rebuilds the scrolling list, whose item callback OnInitPartnerItem refills
 * partnerItemList, then turns on the toggle at nowIndex and redraws the panel through
 * ShowPartnerInfo. partnerList, partnerItemList and nowIndex are shared by every path and must
 * stay in step, because each handler indexes the lists with nowIndex. Detailed stats are fetched
 * per partner with ReqGetOnePartner, and AddComponentTts builds a spoken gesture menu over the
 * same data.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Logic;
using System.Linq;

///<summary>
/// 伙伴界面
///</summary>
public class PartnerLayer : GameBase
{
    /// <summary>
    /// Id of the spoken partner-list menu. It is assigned at the end of AddComponentTts and read by
    /// every detail element's down action to return to the list.
    /// </summary>
    int partnerListMenuId;
    Button closeButton;
    /// <summary>
    /// Scrolling list that creates the partner items. Init sets its onInitializeItem to
    /// OnInitPartnerItem.
    /// </summary>
    UIWarpContent petUIUIWarpContent;
    //当前选中的伙伴
    byte nowIndex;
    Text namelevel;
    Text lingli;
    Text attack;
    Text speed;
    Text deffence;
    Text power;
    Text xueqi;
    Text zhenqi;
    Text linglizizhi;
    Text xueqizizhi;
    Text speedzizhi;
    Slider hpslider;
    Slider mpslider;
    Button btnEquip;
    /// <summary>
    /// Serves both as the scene name to load and as the key for looking up an already loaded
    /// equipment layer, so the two always match.
    /// </summary>
    const string strPattnerEquipmentLayer = "PattnerEquipment";
    /// <summary>
    /// Partners sorted by state and then id. nowIndex, a byte, is a position in this list, not a
    /// partner id.
    /// </summary>
    List<Partner> partnerList = new List<Partner>();
    /// <summary>
    /// Toggles in the order OnInitPartnerItem created them. The list is cleared and refilled in
    /// place and never reassigned, so the object handed to the spoken list menu stays the current
    /// one.
    /// </summary>
    List<Toggle> partnerItemList = new List<Toggle>();

    /// <summary>
    /// Plays the partner UI clip at Sound/UI/Partner through AudioManager.
    /// </summary>
    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Partner");
    }
    public override void Init()
    {
        // Every lookup uses a fixed child path under Bg. If a node is renamed in the prefab, Find
        // returns null and the GetComponent call on it throws.
        closeButton = transform.Find("Bg/closeBtn").GetComponent<Button>();
        btnEquip = transform.Find("Bg/MainPanel/equipBtn").GetComponent<Button>();
        namelevel = transform.Find("Bg/MainPanel/propertyPanel/Name/Text").GetComponent<Text>();
        lingli = transform.Find("Bg/MainPanel/propertyPanel/lingli/Text").GetComponent<Text>();
        attack = transform.Find("Bg/MainPanel/propertyPanel/attack/Text").GetComponent<Text>();
        deffence = transform.Find("Bg/MainPanel/propertyPanel/deffence/Text").GetComponent<Text>();
        power = transform.Find("Bg/MainPanel/propertyPanel/power/Text").GetComponent<Text>();
        speed = transform.Find("Bg/MainPanel/propertyPanel/speed/Text").GetComponent<Text>();
        xueqi = transform.Find("Bg/MainPanel/propertyPanel/xueqiTitle/xueqi/Text").GetComponent<Text>();
        hpslider = transform.Find("Bg/MainPanel/propertyPanel/xueqiTitle/xueqi").GetComponent<Slider>();
        zhenqi = transform.Find("Bg/MainPanel/propertyPanel/zhenqiTitle/zhenqi/Text").GetComponent<Text>();
        mpslider = transform.Find("Bg/MainPanel/propertyPanel/zhenqiTitle/zhenqi").GetComponent<Slider>();
        linglizizhi = transform.Find("Bg/MainPanel/zizhiPanel/linglizizhi/Text").GetComponent<Text>();
        speedzizhi = transform.Find("Bg/MainPanel/zizhiPanel/speedzizhi/Text").GetComponent<Text>();
        xueqizizhi = transform.Find("Bg/MainPanel/zizhiPanel/xueqizizhi/Text").GetComponent<Text>();
        petUIUIWarpContent = transform.Find("Bg/ItemList/Viewport").GetComponent<UIWarpContent>();
        petUIUIWarpContent.onInitializeItem = OnInitPartnerItem;
        // What the battle button does depends on the selected partner's state at click time:
        // recruit when not recruited, deploy when PS_WEI_FIGHT, and rest for any other state. No
        // local state changes here; the UI updates only when the matching On... reply arrives.
        transform.Find("Bg/MainPanel/battleBtn").GetComponent<Button>().onClick.AddListener(() => {
            Partner partner = partnerList[nowIndex];
            //未招募,则点击是招募
            if (partner.state == (byte)PartnerState.PS_WEI_RE_CRUIT)
            {
                // buyType 1 prices the recruit in Xianshi and any other value prices it in
                // Lingshi. The prompt shows the price from PartnerData next to the amount held,
                // for example a price of 100 against 80 held.
                byte buyType = PartnerData.GetInstance.GetBuyType(partner.id);
                string message = "";
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    string name = buyType == 1 ? "Immortal Stone" : "Spirit Stone";
                    message = string.Format("Recruiting {0} requires {1} {2}, you have {3}. Are you sure you want to recruit?", partner.GetName(), PartnerData.GetInstance.GetBuyPrice(partner.id),
                        name, buyType == 1 ? Global.GetInstance.Fairyland.Xianshi : Global.GetInstance.Fairyland.Lingshi);
                }
                else
                {
                    message = string.Format("招募{0}需要{1}{2}，你拥有{3}，你确定要招募吗？", partner.GetName(), PartnerData.GetInstance.GetBuyPrice(partner.id),
                        buyType == 1 ? "仙石" : "灵石", buyType == 1 ? Global.GetInstance.Fairyland.Xianshi : Global.GetInstance.Fairyland.Lingshi);

                }
                // The password passed to the confirm callback is not forwarded; the unlock request
                // carries only the partner id.
                Global.GetInstance.Fairyland.UseItemPasswordSure(message, (inputPassword) =>
                {
                    PattnerEnc.ReqBuyUnlock(partner.id);
                });

            }
            else if (partner.state == (byte)PartnerState.PS_WEI_FIGHT)//未出战则点击是出战
            {
                PattnerEnc.ReqFight(partner.id, true);
            }
            else//否则是休息
            {
                // Reached for every state other than the two checked above.
                PattnerEnc.ReqRest(partner.id);
            }
        });
        // Closing the panel means destroying the layer's GameObject. The spoken list menu's down
        // action does the same.
        closeButton.onClick.AddListener(delegate ()
        {
            Destroy(gameObject);
        });
        btnEquip.onClick.AddListener(OnEquipClick);
        transform.Find("Bg/MainPanel/propertyPanel/changeNameBtn").GetComponent<Button>().onClick.AddListener(ChangeName);
        // With no partners nothing is drawn, because UpdatePartnerInfo and ShowPartnerInfo both
        // index the lists with nowIndex. Details are requested only for a recruited partner. An
        // unrecruited one is shown without them, as OnPartnerToggleClick also does.
        if (partnerList.Count > 0)
        {
            UpdatePartnerInfo();
            Partner partner = partnerList[nowIndex];
            if (partner.state != (byte)PartnerState.PS_WEI_RE_CRUIT)
            {
                PattnerEnc.ReqGetOnePartner(partner.id);
            }
        }
    }
    /// <summary>
    /// 设置伙伴列表
    /// </summary>
    /// <param name="actionResult"></param>
    public void SetPartnerList(ActionResult actionResult)
    {
        // Rebuilds partnerList from the PattnerList array, then sorts all entries by state
        // ascending and by id within a state. For example, (state 2, id 5), (state 1, id 7) and
        // (state 2, id 3) end up ordered id 7, id 3, id 5. nowIndex is left unchanged, and nothing
        // is redrawn here; UpdatePartnerInfo does that.
        partnerList.Clear();
        //构建各自的列表
        List<Partner> unlockList = new List<Partner>();
        ActionResult[] list = (ActionResult[])actionResult["PattnerList"];
        foreach (var item in list)
        {
            Partner partner = new Partner();
            // ID must arrive boxed as int and State boxed as byte. An unboxing cast to any other
            // type throws InvalidCastException.
            partner.id = (byte)(int)item["ID"];
            partner.state = (byte)item["State"];
            // Names are read only for recruited partners; an unrecruited one keeps the default
            // value. The UI always displays partner.GetName() rather than this field directly.
            if (partner.state != (byte)PartnerState.PS_WEI_RE_CRUIT)
            partner.name =(string) item["Name"];
            unlockList.Add(partner);
        }
        //先按照状态,再按照id排序
        partnerList.AddRange(unlockList.OrderBy<Partner, byte>((Partner x) => { return x.state; }).ThenBy<Partner, byte>((Partner x) => { return x.id; }).ToList());
    }
    /// <summary>
    /// 收到单个伙伴详细信息
    /// </summary>
    /// <param name="actionResult"></param>
    public void OnGetOnePartner(ActionResult actionResult)
    {
        // Fills in one partner's detailed stats and equipment from the reply. A reply whose ID is
        // not in partnerList is ignored.
        byte id = (byte)(int)actionResult["ID"];
        Partner partner = partnerList.Find(x => x.id == id);
        if (partner != null)
        {
            partner.lingli = (int)actionResult["lingli"];
            partner.xueqi = (int)actionResult["xueqi"];
            partner.zhenqi  = (int)actionResult["zhenqi"];
            partner.speed = (int)actionResult["speed"];
            partner.attack = (int)actionResult["attack"];
            partner.deffence = (int)actionResult["deffence"];
            partner.power = (int)actionResult["power"];
            // Clearing first means a repeated reply replaces the equipment instead of appending
            // duplicates.
            partner.listEquip.Clear();
            // EquipDec.GetEquipList hands each decoded item to the first callback, which appends
            // it. It also receives partner.FindEquipByType as a second callback for lookups by
            // type.
            EquipDec.GetEquipList(actionResult, (info) => {
                partner.listEquip.Add(info);
            },(t)=> {
                return partner.FindEquipByType(t);
            },true);
            // Redrawing the whole list also reselects the toggle at nowIndex and refreshes the
            // panel. This is how a detail request sent from OnPartnerToggleClick finally appears
            // on screen.
            UpdatePartnerInfo();
        }
    }
    /// <summary>
    /// 招募成功
    /// </summary>
    /// <param name="actionResult"></param>
    public void OnPartnerUnlock(ActionResult actionResult)
    {
        // Decodes the reply the same way as OnGetOnePartner and also moves the partner to
        // PS_WEI_FIGHT. The panel's button then shows deploy, and the equip button becomes usable.
        byte id = (byte)(int)actionResult["ID"];
        Partner partner = partnerList.Find(x => x.id == id);
        if (partner != null)
        {
            partner.state = (byte)PartnerState.PS_WEI_FIGHT;
            partner.lingli = (int)actionResult["lingli"];
            partner.xueqi = (int)actionResult["xueqi"];
            partner.zhenqi = (int)actionResult["zhenqi"];
            partner.speed = (int)actionResult["speed"];
            partner.attack = (int)actionResult["attack"];
            partner.deffence = (int)actionResult["deffence"];
            partner.power = (int)actionResult["power"];
            partner.listEquip.Clear();
            EquipDec.GetEquipList(actionResult, (info) => {
                partner.listEquip.Add(info);
            }, (t) => {
                return partner.FindEquipByType(t);
            },true);

            UpdatePartnerInfo();
            Msg("招募成功", "Recruit Success", true);
        }
    }
    /// <summary>
    /// 出战
    /// </summary>
    /// <param name="actionResult"></param>
    public void OnPartnerFight(ActionResult actionResult)
    {
        // ID is unboxed straight to byte here, unlike the int-then-byte cast in the other
        // handlers, so these replies must carry ID boxed as byte. The new state comes from the
        // reply rather than being set locally.
        Partner partner = partnerList.Find(x => x.id == (byte)actionResult["ID"]);
        if (partner != null)
        {
            partner.state = (byte)actionResult["State"];
            UpdatePartnerInfo();
            Msg("出战成功", "Deploy Success", true);
        }
        
    }
    /// <summary>
    /// 休息
    /// </summary>
    /// <param name="actionResult"></param>
    public void OnPartnerRest(ActionResult actionResult)
    {
        // Works like OnPartnerFight: the same ID unboxing rule applies, and the state is taken
        // from the reply.
        Partner partner = partnerList.Find(x => x.id == (byte)actionResult["ID"]);
        if (partner != null)
        {
            partner.state = (byte)actionResult["State"];
            UpdatePartnerInfo();
            Msg("休息成功", "Rest Success", true);
        }
    }
    /// <summary>
    /// 改名
    /// </summary>
    void ChangeName()
    {
        // Renaming acts on the partner selected when the dialog opens. Unrecruited partners get no
        // dialog at all.
        Partner partner = partnerList[nowIndex];
        if (partner.state != (byte)PartnerState.PS_WEI_RE_CRUIT)
        {
            // CreateInputSure passes the dialog to this callback for setup: prompt text, spoken
            // field name, standard content type and a six-character limit on the input field.
            CreateInputSure((InputSureLayer obj) => {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    obj.Tip = "Renaming requires 1 Rename Card. Please enter the new partner name, max 6 characters:";
                    obj.inputTtsName = "Partner Name";
                }
                else
                {
                    obj.Tip = "本次改名需要花费1个改名卡，请输入新的伙伴名，最多6个字：";
                    obj.inputTtsName = "伙伴名";
                }
                obj.Input.contentType = InputField.ContentType.Standard;
                obj.Input.characterLimit = 6;
                obj.OnSure = () => {
                    // Leading and trailing spaces are trimmed before the text is shown in the
                    // confirm prompt and sent.
                    string inputStr = obj.Input.text.Trim();
                    string tips = "";
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        tips = string.Format("Renaming requires 1 Rename Card. Are you sure you want to change the name to <color=yellow>{0}</color>?", inputStr);
                    }
                    else
                    {
                        tips = string.Format("本次改名需要花费1个改名卡，确定改名为<color=yellow>{0}</color>吗？", inputStr);
                    }
                    // The rename request goes out only after this second confirmation. The panel
                    // shows the new name only once OnChangeName is called with the reply.
                    Global.GetInstance.Fairyland.UseItemPasswordSure(tips, (inputPassword) =>
                    {
                        PattnerEnc.ReqChangeName(partner.id, inputStr);
                    });
                };
            });
        }
    }
    /// <summary>
    /// 修改名字成功
    /// </summary>
    public void OnChangeName(byte id,string name)
    {
        // Updates the stored name of the partner with this id and redraws. An unknown id is
        // ignored.
        Partner partner = partnerList.Find(x => x.id == id);
        if (partner != null)
        {
            partner.name = name;
            UpdatePartnerInfo();
            Msg("改名成功", "Rename Success", true);
        }
    }
    /// <summary>
    /// 刷新伙伴信息
    /// </summary>
    public void UpdatePartnerInfo()
    {
        // The toggle list is emptied before the rebuild because OnInitPartnerItem appends one
        // toggle for every item it creates.
        partnerItemList.Clear();
        petUIUIWarpContent.ClearAll();
        // Init creates the items through the onInitializeItem callback, which refills
        // partnerItemList. The next line needs the entry at nowIndex to exist once this returns,
        // so partnerList must not be empty.
        petUIUIWarpContent.Init(partnerList.Count);
        // Turning this toggle on marks the selected item; ShowPartnerInfo then draws the panel for
        // the same partner.
        partnerItemList[nowIndex].isOn = true;
        ShowPartnerInfo();
    }
    /// <summary>
    /// 初始化伙伴item
    /// </summary>
    /// <param name="go"></param>
    /// <param name="dataIndex"></param>
    void OnInitPartnerItem(GameObject go, int dataIndex)
    {
        // Called once per created item with its data index. It sets up the item's toggle, markers,
        // icon, name and level from partnerList[dataIndex].
        Toggle toggle = go.GetComponent<Toggle>();
        partnerItemList.Add(toggle);
        Partner partner = partnerList[dataIndex];
        // Putting every item in the scroll list's ToggleGroup lets only one of them be on at a
        // time.
        toggle.group = petUIUIWarpContent.GetComponent<ToggleGroup>();
        Image icon = go.transform.Find("Item/Image").GetComponent<Image>();
        Text name = go.transform.Find("Item/Name").GetComponent<Text>();
        Text level = go.transform.Find("Item/Level").GetComponent<Text>();
        go.transform.Find("Item/locked").gameObject.SetActive(partner.state == (byte)PartnerState.PS_WEI_RE_CRUIT);
        // The fight marker shows for any state numerically below PS_WEI_FIGHT, so its meaning
        // depends on the numeric order of the PartnerState values.
        go.transform.Find("Item/fight").gameObject.SetActive(partner.state < (byte)PartnerState.PS_WEI_FIGHT);
        // The icon is loaded asynchronously and assigned only when the load callback runs, keyed
        // by the icon id from PartnerData.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyRole",PartnerData.GetInstance.GetIcon(partnerList[dataIndex].id).ToString(), (obj) => {
            icon.sprite = (Sprite)obj;
        });
        name.text = partnerList[dataIndex].GetName();
        // Every item shows RoleLv from Global as its level, not a value stored on the partner.
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
           level.text = string.Format("Lv: {0}", Global.GetInstance.Fairyland.RoleLv);
        }
        else
        {
            level.text = string.Format("等级：{0}", Global.GetInstance.Fairyland.RoleLv);
        }
        // Clicks arrive through the EXUI component rather than the Toggle's own event. They are
        // routed to the same selection path the spoken menu uses.
        go.GetComponent<EXUI>().onClick.AddListener(() =>
        {
            OnPartnerToggleClick(toggle);
        });
    }
    /// <summary>
    /// 伙伴Toggle
    /// </summary>
    /// <param name="go"></param>
    void OnPartnerToggleClick(Toggle go)
    {
        // nowIndex comes from the item's UIWarpContentItem.Index and is stored as a byte.
        nowIndex = (byte)go.GetComponent<UIWarpContentItem>().Index;
        // A xueqi value above zero is taken as the sign that details have arrived. A recruited
        // partner whose xueqi is still 0 triggers a new request on every click. Unrecruited
        // partners are shown at once with whatever stats they hold.
        Partner partner = partnerList[nowIndex];
        //如果没招募或者详细属性已经收到，则直接显示信息
        if (partner.state == (byte)PartnerState.PS_WEI_RE_CRUIT || partner.xueqi > 0)
        {
            ShowPartnerInfo();
        }
        else//否则请求
        {
            // Nothing is redrawn here; OnGetOnePartner redraws when the reply comes back.
            PattnerEnc.ReqGetOnePartner(partner.id);
        }
    }
    /// <summary>
    /// 伙伴信息
    /// </summary>
    public void ShowPartnerInfo()
    {
        // Redraws the panel for partnerList[nowIndex]: name and level, school icon, stats,
        // qualification values, 3D model, four skill slots, and the button label and state.
        Partner partner = partnerList[nowIndex];
        GameObject mainPanel = transform.Find("Bg/MainPanel").gameObject;
        // RoleLv from Global is shown as the level for every partner, the same value the list
        // items show.
        ushort lv = Global.GetInstance.Fairyland.RoleLv;

        //设置伙伴名
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
             namelevel.text = string.Format("{0}   Lv {1}", partner.GetName(), lv);
        }
        else
        {
            namelevel.text = string.Format("{0}   {1}级", partner.GetName(), lv);
        }
        //设置门派
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySchool", PartnerData.GetInstance.GetSchool(partner.id).ToString(), (obj) => {
            // Runs when the school sprite finishes loading; the sprite is keyed by the school id
            // from PartnerData.
            transform.Find("Bg/MainPanel/propertyPanel/menpaiIcon").GetComponent<Image>().sprite = (Sprite)obj;
        });
        lingli.text = partner.lingli.ToString();
        xueqi.text = partner.xueqi.ToString();
        zhenqi.text = partner.zhenqi.ToString();
        speed.text = partner.speed.ToString();
        attack.text = partner.attack.ToString();
        deffence.text = partner.deffence.ToString();
        power.text = partner.power.ToString();
        // The three qualification values come from PartnerData by partner id. The stats above come
        // from server replies instead.
        linglizizhi.text = PartnerData.GetInstance.GetHurtGift(partner.id).ToString();
        xueqizizhi.text = PartnerData.GetInstance.GetHPGift(partner.id).ToString();
        speedzizhi.text = PartnerData.GetInstance.GetSpeedGift(partner.id).ToString();

        UICamera icon = transform.Find("Bg/MainPanel/Icon").GetComponent<UICamera>();
        // The model loads asynchronously and is handed to the UICamera, with -50 as the second
        // argument, once it arrives.
        GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", PartnerData.GetInstance.GetModel(partnerList[nowIndex].id).ToString(), (obj) =>
        {
            icon.SetRole(obj as GameObject, -50);
        });
        // Assigning onDrag replaces the previous handler, so redraws do not stack rotations. A
        // drag of delta.x turns the model by -delta.x degrees around Y. A drag before the model
        // has loaded does nothing.
        icon.GetComponent<Drag>().onDrag = (Vector2 delta) =>
        {
            if (icon.Role != null)
            {
                icon.Role.transform.Rotate(new Vector3(0, -delta.x, 0));
            }
        };

        List<int> skillList = PartnerData.GetInstance.GetSkillList(partner.id);
        // Skill level is RoleLv divided by 10 and capped at 9; it is later added to each base
        // skill id. For example, RoleLv 57 gives 5, so base id 3000 becomes 3005. RoleLv 120 gives
        // 12, which is capped to 9.
        byte skillLv = (byte)(Global.GetInstance.Fairyland.RoleLv/10);
        if (skillLv>9)
        {
            skillLv = 9;
        }
        //设置技能
        for (int i = 0; i < 4; i++)
        {
            int index = i;
            // The four slots are fixed in the prefab as skill0 to skill3, so list entries past the
            // fourth are not shown.
            EXUI skillImage = transform.Find("Bg/MainPanel/skillPanel/skill" + i + "/bg").GetComponent<EXUI>();
            if (i< skillList.Count)
            {
                GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", SkillData.GetInstance.GetIcon(skillList[i]).ToString(), (obj) =>
                {
                    skillImage.GetComponent<Image>().sprite = (Sprite)obj;
                    skillImage.GetComponent<Image>().enabled = true;
                });
            }
            else
            {
                // A slot with no skill has its image disabled; the old sprite is left in place.
                skillImage.GetComponent<Image>().enabled = false;
            }
            // Removing the old listeners first keeps exactly one tooltip handler per slot across
            // redraws.
            skillImage.onPointerEnter.RemoveAllListeners();
            if (i < skillList.Count)
            {
                skillImage.onPointerEnter.AddListener(() =>
                {
                    // The handler captures its own slot index, the skill list and the skill level
                    // from this redraw, and builds the id as base plus level.
                    int skillId = skillList[index] + skillLv;
                    string dec = "";
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        // Velocity and efficiency are divided by 10 and shown with a percent sign,
                        // so 255 is shown as 25.5%.
                        dec = "<color=yellow>" + SkillData.GetInstance.GetName(skillId) + "</color>\n" + SkillData.GetInstance.GetTypeName(SkillData.GetInstance.GetType(skillId)) + " Type\n" + SkillData.GetInstance.GetDec(skillId) + "\nRate:" + (SkillData.GetInstance.GetVelocity(skillId) / 10.0f).ToString() + "%" + "\nEfficiency:" + (SkillData.GetInstance.GetEfficiency(skillId) / 10.0f).ToString() + "%";
                    }
                    else
                    {
                        dec = "<color=yellow>" + SkillData.GetInstance.GetName(skillId) + "</color>\n" + SkillData.GetInstance.GetTypeName(SkillData.GetInstance.GetType(skillId)) + "系\n" + SkillData.GetInstance.GetDec(skillId) + "\n速率:" + (SkillData.GetInstance.GetVelocity(skillId) / 10.0f).ToString() + "%" + "\n效率:" + (SkillData.GetInstance.GetEfficiency(skillId) / 10.0f).ToString() + "%";
                    }
                    Detail(skillImage, dec);
                });
            }
        }
        // The label and equip availability follow the state. Not recruited shows the recruit label
        // and disables equip. PS_WEI_FIGHT shows the deploy label, and any other state shows the
        // rest label.
        Text btnText = transform.Find("Bg/MainPanel/battleBtn/Text").GetComponent<Text>();
        //如果未招募
        if (partner.state == (byte)PartnerState.PS_WEI_RE_CRUIT)
        {
            btnText.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Recruit" : "招募";
            btnEquip.interactable = false;
        }
        else
        {
            btnEquip.interactable = true;
            //如果未出战
            if (partner.state==(byte)PartnerState.PS_WEI_FIGHT)
            {
                btnText.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Deploy" : "出战";
            }
            else//否则
            {
                btnText.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Rest" : "休息";
            }
        }
    }
    /// <summary>
    /// 获取装备界面
    /// </summary>
    /// <returns></returns>
    internal static PattnerEquipmentLayer GetSceneLayerControllerPattnerEquipment()
    {
        // Returns the equipment layer held by the scene layer controller under
        // strPattnerEquipmentLayer. OnEquipClick treats null as not loaded.
        return GameEnvironment.GetInstance.GetSceneLayerController<PattnerEquipmentLayer>(strPattnerEquipmentLayer);
    }
    /// <summary>
    /// Hands the selected Partner object to the equipment layer. If that layer is not open, its
    /// scene is loaded first and the partner is set in the load callback, once the scene's root
    /// object exists.
    /// </summary>
    void OnEquipClick()
    {
        Debug.Log("OnEquipClick");
        PattnerEquipmentLayer layer = GetSceneLayerControllerPattnerEquipment();
        if (layer==null)
        {
            // partnerList[nowIndex] is read when the load finishes, not when the click happens.
            GameEnvironment.GetInstance.LoadScene(strPattnerEquipmentLayer, false, false, (go) =>
            {
                go.GetComponent<PattnerEquipmentLayer>().SetPattnerEquip(partnerList[nowIndex]);
            });
        }
        else
        {
            layer.SetPattnerEquip(partnerList[nowIndex]);
        }
    }
    /// <summary>
    /// Builds the spoken gesture menus. The detail menu gets elements for the battle button, equip,
    /// a tip, the name, seven stats, three qualification values and four skills. A dynamic list
    /// menu of partners follows. Every detail element's down action returns to the list menu at its
    /// current spoken position.
    /// </summary>
    public override void AddComponentTts()
    {
        // The detail menu is created first so the list menu's select action can capture its id.
        // partnerListMenuId is a field read only when callbacks run, so the detail elements can
        // use it before it is assigned at the end.
        int partnerDetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null, null);
        CreateMenuElement(partnerDetailMenuId, "",
             "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
             {
                 if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                 {
                     // Speaks the battle button's current label. Activation invokes the button's
                     // onClick, so the spoken path runs the same recruit, deploy and rest logic as
                     // a tap.
                     cb.SoundString = transform.Find("Bg/MainPanel/battleBtn/Text").GetComponent<Text>().text;
                 }
                 else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                 {
                     transform.Find("Bg/MainPanel/battleBtn").GetComponent<Button>().onClick.Invoke();
                 }
                 else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                 {
                     JumpToLayer(partnerListMenuId, GetCurrentSound(partnerListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                 }
             }, ScreenArea.Screen_PartI, null, transform.Find("Bg/MainPanel/battleBtn").GetComponent<Button>(), default(GesturesElementControl), null, null);
        CreateMenuElement(partnerDetailMenuId, "装备",
               "Equip", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
               {
                   if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                   {
                       // Equip opens only while the button is interactable, which ShowPartnerInfo
                       // allows just for recruited partners.
                       if (btnEquip.interactable)
                           OnEquipClick();
                   }
                   else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                   {
                       JumpToLayer(partnerListMenuId, GetCurrentSound(partnerListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                   }
               }, ScreenArea.Screen_PartI, null, btnEquip, default(GesturesElementControl), null, null);

        // A fixed tip with no bound control; only the down action is handled.
        CreateMenuElement(partnerDetailMenuId, "提示：在打绝大部分非玩家对战的战斗时，如队伍人数不满，将会使用队长的出战伙伴来补全队伍人数",
               "Tip: In most PVE battles, if the team is not full, the captain's deployed partner will be used to fill the spot.", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
               {
                   if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                   {
                       JumpToLayer(partnerListMenuId, GetCurrentSound(partnerListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                   }
               }, ScreenArea.Screen_PartI, null, null, default(GesturesElementControl), null, null);
        // Speaks the selected partner's name, school and gender, adding a rename hint only for
        // recruited partners. Activation calls ChangeName, which itself does nothing for
        // unrecruited ones.
        CreateMenuElement(partnerDetailMenuId, "",
        "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            Partner partner = partnerList[nowIndex];
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    // string.Format renders a null argument as an empty string, so the hint simply
                    // vanishes for unrecruited partners.
                    cb.SoundString = string.Format("{0}, {1}, {2}{3}", partner.GetName(), EstablishData.GetInstance.GetSchoolNameBySchoolId(PartnerData.GetInstance.GetSchool(partner.id)), ModelData.GetInstance.GetGender(PartnerData.GetInstance.GetModel(partner.id)) == (byte)Gender.GD_Female ? "Female" : "Male", partner.state != (byte)PartnerState.PS_WEI_RE_CRUIT ? ", click to rename" : null);
                }
                else
                {
                    cb.SoundString = string.Format("{0}，{1}，{2}{3}", partner.GetName(), EstablishData.GetInstance.GetSchoolNameBySchoolId(PartnerData.GetInstance.GetSchool(partner.id)), ModelData.GetInstance.GetGender(PartnerData.GetInstance.GetModel(partner.id)) == (byte)Gender.GD_Female ? "女" : "男", partner.state != (byte)PartnerState.PS_WEI_RE_CRUIT ? "，点击改名" : null);
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                ChangeName();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(partnerListMenuId, GetCurrentSound(partnerListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, namelevel, default(GesturesElementControl), null, null);
        // Each stat element speaks a label plus the current text of the matching panel field, so
        // it reads whatever ShowPartnerInfo last wrote there.
        CreateMenuElement(partnerDetailMenuId, "",
       "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
       {
           if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
           {
               if (PlatformAdaptManage.GetInstance.UseEnglish)
               {
                   cb.SoundString = "Power " + this.power.text;
               }
               else
               {
                   cb.SoundString = "战斗力" + this.power.text;

               }
           }
           else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
           {
               JumpToLayer(partnerListMenuId, GetCurrentSound(partnerListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
           }
       }, ScreenArea.Screen_PartI, null, this.power.transform.parent.GetComponent<EXUI>(), default(GesturesElementControl), null, null);
        // xueqi and zhenqi bind to the grandparent of their text, because the text sits inside a
        // slider node. The other stats bind to the text's direct parent.
        CreateMenuElement(partnerDetailMenuId, "",
      "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
      {
          if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
          {
              if (PlatformAdaptManage.GetInstance.UseEnglish)
              {
                 cb.SoundString = "HP " + this.xueqi.text;
              }
              else
              {
                  cb.SoundString = "血气" + this.xueqi.text;

              }
          }
          else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
          {
              JumpToLayer(partnerListMenuId, GetCurrentSound(partnerListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
          }
      }, ScreenArea.Screen_PartI, null, this.xueqi.transform.parent.parent.GetComponent<EXUI>(), default(GesturesElementControl), null, null);
        CreateMenuElement(partnerDetailMenuId, "",
"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
{
    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
           cb.SoundString = "MP " + this.zhenqi.text;
        }
        else
        {
            cb.SoundString = "真气" + this.zhenqi.text;

        }
    }
    else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
    {
        JumpToLayer(partnerListMenuId, GetCurrentSound(partnerListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
    }
}, ScreenArea.Screen_PartI, null, this.zhenqi.transform.parent.parent.GetComponent<EXUI>(), default(GesturesElementControl), null, null);
        CreateMenuElement(partnerDetailMenuId, "",
"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
{
    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            cb.SoundString = "Spirit " + this.lingli.text;
        }
        else
        {
            cb.SoundString = "灵力" + this.lingli.text;

        }
    }
    else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
    {
        JumpToLayer(partnerListMenuId, GetCurrentSound(partnerListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
    }
}, ScreenArea.Screen_PartI, null, this.lingli.transform.parent.GetComponent<EXUI>(), default(GesturesElementControl), null, null);
        CreateMenuElement(partnerDetailMenuId, "",
"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
{
    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
           cb.SoundString = "Speed " + this.speed.text;
        }
        else
        {
            cb.SoundString = "速度" + this.speed.text;

        }
    }
    else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
    {
        JumpToLayer(partnerListMenuId, GetCurrentSound(partnerListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
    }
}, ScreenArea.Screen_PartI, null, this.speed.transform.parent.GetComponent<EXUI>(), default(GesturesElementControl), null, null);
        CreateMenuElement(partnerDetailMenuId, "",
"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
{
    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            cb.SoundString = "Atk " + this.attack.text;
        }
        else
        {
            cb.SoundString = "攻击" + this.attack.text;

        }
    }
    else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
    {
        JumpToLayer(partnerListMenuId, GetCurrentSound(partnerListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
    }
}, ScreenArea.Screen_PartI, null, this.attack.transform.parent.GetComponent<EXUI>(), default(GesturesElementControl), null, null);
        CreateMenuElement(partnerDetailMenuId, "",
"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
{
    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
           cb.SoundString = "Def " + this.deffence.text;
        }
        else
        {
            cb.SoundString = "防御" + this.deffence.text;

        }
    }
    else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
    {
        JumpToLayer(partnerListMenuId, GetCurrentSound(partnerListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
    }
}, ScreenArea.Screen_PartI, null, this.deffence.transform.parent.GetComponent<EXUI>(), default(GesturesElementControl), null, null);
        CreateMenuElement(partnerDetailMenuId, "",
"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
{
    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            cb.SoundString = "Spirit Qual " + this.linglizizhi.text;
        }
        else
        {
            cb.SoundString = "灵力资质" + this.linglizizhi.text;

        }
    }
    else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
    {
        JumpToLayer(partnerListMenuId, GetCurrentSound(partnerListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
    }
}, ScreenArea.Screen_PartI, null, this.linglizizhi.transform.parent.GetComponent<EXUI>(), default(GesturesElementControl), null, null);
        CreateMenuElement(partnerDetailMenuId, "",
"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
{
    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            cb.SoundString = "HP Qual " + this.xueqizizhi.text;
        }
        else
        {
            cb.SoundString = "血气资质" + this.xueqizizhi.text;

        }
    }
    else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
    {
        JumpToLayer(partnerListMenuId, GetCurrentSound(partnerListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
    }
}, ScreenArea.Screen_PartI, null, this.xueqizizhi.transform.parent.GetComponent<EXUI>(), default(GesturesElementControl), null, null);
        CreateMenuElement(partnerDetailMenuId, "",
"", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
{
    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            cb.SoundString = "Speed Qual " + this.speedzizhi.text;
        }
        else
        {
            cb.SoundString = "速度资质" + this.speedzizhi.text;
        }
    }
    else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
    {
        JumpToLayer(partnerListMenuId, GetCurrentSound(partnerListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
    }
}, ScreenArea.Screen_PartI, null, this.speedzizhi.transform.parent.GetComponent<EXUI>(), default(GesturesElementControl), null, null);
        // One element per skill slot; the loop index is copied so each callback keeps its own
        // slot.
        for (int j = 0; j < 4; j++)
        {
            int index = j;
            CreateMenuElement(partnerDetailMenuId, "",
        "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // The skill level and list are recomputed at speech time from RoleLv and the
                // current nowIndex, with the same cap of 9 as ShowPartnerInfo, so speech matches
                // the tooltip.
                int skillLv = Global.GetInstance.Fairyland.RoleLv / 10;
                if (skillLv > 9)
                {
                    skillLv = 9;
                }
                List<int> skillList = PartnerData.GetInstance.GetSkillList(partnerList[nowIndex].id);
                if (index < skillList.Count)
                {
                    int skillId = skillList[index] + skillLv;
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        cb.SoundString = "Skill " + (index + 1) + SkillData.GetInstance.GetName(skillId) + " (" + SkillData.GetInstance.GetTypeName(SkillData.GetInstance.GetType(skillId)) + " Type): " + SkillData.GetInstance.GetDec(skillId) + ", Rate:" + (SkillData.GetInstance.GetVelocity(skillId) / 10.0f).ToString() + "%" + ", Efficiency:" + (SkillData.GetInstance.GetEfficiency(skillId) / 10.0f).ToString() + "%";
                    }
                    else
                    {
                        cb.SoundString = "技能" + (index + 1) + SkillData.GetInstance.GetName(skillId) + "（" + SkillData.GetInstance.GetTypeName(SkillData.GetInstance.GetType(skillId)) + "系）：" + SkillData.GetInstance.GetDec(skillId) + "，速率:" + (SkillData.GetInstance.GetVelocity(skillId) / 10.0f).ToString() + "%" + "，效率:" + (SkillData.GetInstance.GetEfficiency(skillId) / 10.0f).ToString() + "%";

                    }
                }
                else
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        // A slot past the end of the skill list is announced as empty, numbered
                        // from 1.
                        cb.SoundString = "Skill " + (index + 1) + " Empty";
                    }
                    else
                    {
                        cb.SoundString = "技能" + (index + 1) + "空";

                    }
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(partnerListMenuId, GetCurrentSound(partnerListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find(string.Format("Bg/MainPanel/skillPanel/skill{0}", index)), default(GesturesElementControl), null, null);
        }
        // The dynamic list is driven by partnerItemList. param.Index serves as a partnerList
        // position for speech and as a partnerItemList position for selection, so both lists must
        // keep the same order.
        partnerListMenuId = CreateMainDynamicElement(null, "", (DGCallbackParams param) =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                Partner partner = partnerList[param.Index];
                string voice = "";
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                voice = string.Format("{0}, {1}, {2}, {3}", partner.GetName(), partner.state == (byte)PartnerState.PS_WEI_RE_CRUIT ? "Unrecruited" : (partner.state == (byte)PartnerState.PS_WEI_FIGHT ? "Undeployed" : "Deployed"), EstablishData.GetInstance.GetSchoolNameBySchoolId(PartnerData.GetInstance.GetSchool(partner.id)), (ModelData.GetInstance.GetGender(PartnerData.GetInstance.GetModel(partner.id)) == (byte)Gender.GD_Female ? "Female" : "Male"));
                }
                else
                {
                voice = string.Format("{0}，{1}，{2}，{3}", partner.GetName(), partner.state == (byte)PartnerState.PS_WEI_RE_CRUIT ? "未招募" : (partner.state == (byte)PartnerState.PS_WEI_FIGHT ? "未出战" : "已出战"), EstablishData.GetInstance.GetSchoolNameBySchoolId(PartnerData.GetInstance.GetSchool(partner.id)), (ModelData.GetInstance.GetGender(PartnerData.GetInstance.GetModel(partner.id)) == (byte)Gender.GD_Female ? "女" : "男"));

                }
                // The spoken text is played directly through PlayTextSound rather than returned
                // through the callback.
                PlatformAdaptManage.GetInstance.PlayTextSound(voice, voice);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // Selection reuses the tap path, so missing details are requested; focus then
                // moves to the first element of the detail menu.
                OnPartnerToggleClick(partnerItemList[param.Index]);
                JumpToLayer(partnerDetailMenuId, 0, ScreenArea.Screen_PartI, true);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_DownAction)
            {
                // The down action on the list closes the whole layer, the same as the close
                // button.
                Destroy(gameObject);
            }
        }, partnerItemList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, petUIUIWarpContent, default(GesturesElementControl), null, null);
        // Spoken focus starts on the list at the currently selected partner.
        JumpToLayer(partnerListMenuId, nowIndex, ScreenArea.Screen_PartI, true);
    }
}
