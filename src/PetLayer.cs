/*
 * Runs a Unity pet-management screen. It lists the player's pets as toggles in a UIWarpContent,
 * shows the selected pet's stats, aptitude, skills and three equipment slots, and opens an
 * equipment sub-panel for forging, refining, inlaying stones and rerolling skills. Init caches UI
 * references, then UpatePetList copies the pets from GlobalHome into petList, builds list items
 * through onInitPetItem and fills the panels through ShowPetInfo. Many actions confirm through
 * UseItemPasswordSure and send a PetEnc request; the public *Success callbacks then patch the
 * cached pet at nowIndex, or the equipment at nowIndex_equip in curEquipList, and redraw.
 * AddComponentTts builds a matching gesture and speech menu tree that reads the same fields and
 * clicks the same buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Uses members inherited from GameBase, such as Msg, JumpToLayer, CreateMenuElement,
/// CreateMainMenuElement, Detail and UseEnglish. It overrides PlayFinishSound, Init and
/// AddComponentTts. Network replies come back through the public methods named like OnXxxSuccess or
/// XxxSuccess, which assume the selection indices have not moved since the request was sent.
/// </summary>
public class PetLayer : GameBase
{
    /// <summary>
    /// OnRefineClick refuses to refine once refineLv reaches this value. At level 12,
    /// RefineEffectFun gives (1 + 12) * 2.5 * 12 / 2 = 195, so the base attributes of a fully
    /// refined item are raised by 195%.
    /// </summary>
    private const byte REFINE_LEVEL_MAX = 12;

    /// <summary>
    /// Although serialized, this id is overwritten in AddComponentTts with the id of the dynamic
    /// pet-list menu. RestPetSuccess and the many DownAction handlers jump back to it to return the
    /// speech cursor to the pet list.
    /// </summary>
    [SerializeField]
    private int petListMenuId;

    /// <summary>
    /// Cleared the first time onInitPetItem meets a pet with isBattle set. Only that first match
    /// moves nowIndex, so the initial selection is the first battling pet initialized, and later
    /// list rebuilds keep whatever pet the user picked.
    /// </summary>
    private bool isfrist = true;
    /// <summary>
    /// Filled in the order onInitPetItem runs and cleared by UpatePetList. It is indexed with data
    /// indices (nowIndex, param.Index), so it relies on items being initialized in data order.
    /// </summary>
    private List<Toggle> petItemList = new List<Toggle>();          //保存用于toggle组中的宠物图标
    private List<Toggle> petEquipItemList = new List<Toggle>();          //保存用于toggle组中的宠物装备图标
    /// <summary>
    /// Set by GetEquipListInfo to the list the equipment request returned. Every equipment action
    /// reads curEquipList[nowIndex_equip], and OnForgeSuccess assigns this same list back to the
    /// current pet's equipList.
    /// </summary>
    private List<EquipmentInfo> curEquipList = new List<EquipmentInfo>();  //保存当前宠物的装备
    /// <summary>
    /// Rebuilt by ShowSkillIcon from the nonzero petSkill ids of all the pet's equipment, in
    /// equipment order. ShowEquipSkillDec reads it by slot index, so it describes whichever pet
    /// ShowSkillIcon last drew.
    /// </summary>
    private List<PetSkill> equipSkillList = new List<PetSkill>();            //保存当前宠物的装备技能

    private Drag drag;

    private bool hasPet;            //判断是否有宠物

    //连续指针菜单ID
    private int part6DetailMenuId;
    /// <summary>
    /// Speech menu layers for the aptitude sub-menu (part10) and the aptitude-increase popup
    /// (part4). AddComponentTts assigns them, and IncreaseGiftSuccess and the aptitude entries jump
    /// into them.
    /// </summary>
    private int part10MenuId;
    /// <summary>
    /// IncreaseGiftSuccess jumps into this layer at position increaseGiftType * 2 so the cursor
    /// lands back on the button the user just used.
    /// </summary>
    private int part4DetailMenuId;

    private Button closeButton;         //关闭按钮
    /// <summary>
    /// Both warp contents are serialized, but InitComponment reassigns them from fixed child paths,
    /// so the hierarchy paths decide which components are used.
    /// </summary>
    [SerializeField]
    private UIWarpContent petUIUIWarpContent;
    [SerializeField]
    private UIWarpContent equipUIWarpContent;

    //当前宠物装备数据
    private EquipmentInfo xiangquanEquipmentInfo;
    /// <summary>
    /// Together with the collar field above, these hold the current pet's equipment by type code
    /// (21, 22, 23). ShowPetInfo assigns them, and the three equipment entries in AddComponentTts
    /// read their ids to speak the item names.
    /// </summary>
    private EquipmentInfo hufuEquipmentInfo;
    private EquipmentInfo fangjuEquipmentInfo;

    /// <summary>
    /// Replaced only when UpatePetList runs with bReplace true. Success callbacks edit elements in
    /// place and then call UpatePetList(false), so those local edits are redrawn without reading
    /// GlobalHome again.
    /// </summary>
    private HomePet[] petList;                       //宠物数组，由GlobalHome的PetToArray生成，包含宠物基本属性

    /// <summary>
    /// A byte, so data indices are cast down when stored. RestPetSuccess resets it to 0 before
    /// rebuilding so it stays within the new array.
    /// </summary>
    private byte nowIndex;            //当前选择的宠物下标

    /// <summary>
    /// Also indexes curEquipList and petEquipItemList, and OnTransferSuccess uses it on another
    /// pet's equipList. It therefore assumes every pet's equipment list uses the same slot order.
    /// </summary>
    private byte nowIndex_equip;      //当前选择的宠物装备(项圈：0，护符：1，防具：2)

    private Button[] equipIconBtn;     //绑定装备选框
    private Button[] giftSkillBtn;     //绑定宠物技能选框
    private Button[] equipSkillBtn;    //绑定宠物装备技能选框

    /// <summary>
    /// Stored before the increase request is sent, because IncreaseGiftSuccess receives only the
    /// new value and must use this field to know which aptitude changed.
    /// </summary>
    private int increaseGiftType;      //增加宠物资质的类型   1:灵力  2:血气  3:速度

    /// <summary>
    /// Holds the uuid of the bag item last picked in OnFeedClick or OnAddExpClick. OnFeedClick
    /// parses it with int.Parse, so it must be numeric text there.
    /// </summary>
    private string selectItemUUID;     //选择宠物喂养的道具ID

    /// <summary>
    /// Set by the forge, refine, transfer, inlay, stone-convert and skill-change callbacks.
    /// CloseEquipPanel then requests a fresh pet list for the current pet instead of recomputing
    /// stats locally.
    /// </summary>
    private bool needUpdatePet;    //在宠物装备页面未关闭之前不进行刷新

    /// <summary>
    /// Both are set in the OnStoneTransferClick dialogs before the request is sent.
    /// OnStoneTransferSuccess reads them, because the reply carries neither the source stone nor
    /// the target id.
    /// </summary>
    private int targetid;          //魂石转换的目标魂石ID
    private int sengokuIndex;      //魂石转换的源魂石下标

    //属性信息
    private Text namelevel;
    private Text lingli;
    private Text attack;
    private Text speed;
    private Text deffence;
    private Text life;
    private Text alchemy;
    private Text xueqi;
    private Text zhenqi;
    private Text exp;
    private Text linglizizhi;
    private Text xueqizizhi;
    private Text speedzizhi;
    private Text molindengji;
    private Slider hpslider;
    private Slider mpslider;
    private Slider expslider;
    /// <summary>
    /// Set by the "don't show again" option in OnAddMolinExpClick. Being an instance field, it
    /// starts false for each new layer; while true, each molin upgrade is sent with no password or
    /// cost dialog.
    /// </summary>
    private bool notShowAddMolinTip;

    public override void PlayFinishSound()
    {
        // Plays the pet UI sound when the layer finishes opening.
        AudioManager.PlayAudio("Sound/UI/Pet");
    }
    public override void Init()
    {  
        // Must run first, because the close handler, UpatePetList and every display method use the
        // component references it caches.
        InitComponment();

        //关闭按钮销毁界面
        closeButton.onClick.AddListener(() => { 
            Destroy(gameObject); 
        });     

        //根据宠物数量显示宠物列表
        if (Global.GetInstance.Fairyland.PetCount() > 0) {
            // With pets, shows the detail panel, builds the list and checks the current pet's
            // toggle so the ToggleGroup highlights it.
            transform.Find("Bg/PetMainPanel").gameObject.SetActive(true);
            UpatePetList();
            petItemList[nowIndex].isOn = true;
        }
        else {
            // With no pets, hides the detail panel and writes the count label here, because
            // UpatePetList, which normally writes it, is not called on this path.
            transform.Find("Bg/PetMainPanel").gameObject.SetActive(false);
            transform.Find("Bg/petItemList/bagNum").GetComponent<Text>().text = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Pet: 0/{0}" : "宠物：0/{0}", Global.GetInstance.Fairyland.OwnPetMaxNum);
        }
    }

    private void InitComponment()
    {  //初始化图标
        // Each lookup uses a fixed hierarchy path. If a child is renamed, transform.Find returns
        // null and the chained GetComponent throws, so the prefab and these paths must change
        // together.
        closeButton = transform.Find("Bg/closeBtn").GetComponent<Button>();
        namelevel = transform.Find("Bg/PetMainPanel/propertyPanel/Name/Text").GetComponent<Text>();
        lingli = transform.Find("Bg/PetMainPanel/propertyPanel/lingli/Text").GetComponent<Text>();
        attack = transform.Find("Bg/PetMainPanel/propertyPanel/attack/Text").GetComponent<Text>();
        deffence = transform.Find("Bg/PetMainPanel/propertyPanel/deffence/Text").GetComponent<Text>();
        speed = transform.Find("Bg/PetMainPanel/propertyPanel/speed/Text").GetComponent<Text>();
        life = transform.Find("Bg/PetMainPanel/propertyPanel/life/Text").GetComponent<Text>();
        alchemy = transform.Find("Bg/PetMainPanel/propertyPanel/alchemy/Text").GetComponent<Text>();
        xueqi = transform.Find("Bg/PetMainPanel/propertyPanel/xueqiTitle/xueqi/Text").GetComponent<Text>();
        hpslider = transform.Find("Bg/PetMainPanel/propertyPanel/xueqiTitle/xueqi").GetComponent<Slider>();
        zhenqi = transform.Find("Bg/PetMainPanel/propertyPanel/zhenqiTitle/zhenqi/Text").GetComponent<Text>();
        mpslider = transform.Find("Bg/PetMainPanel/propertyPanel/zhenqiTitle/zhenqi").GetComponent<Slider>();
        exp = transform.Find("Bg/PetMainPanel/propertyPanel/expTitle/exp/Text").GetComponent<Text>();
        expslider = transform.Find("Bg/PetMainPanel/propertyPanel/expTitle/exp").GetComponent<Slider>();
        molindengji = transform.Find("Bg/PetMainPanel/propertyPanel/Molin/Text").GetComponent<Text>();

        linglizizhi = transform.Find("Bg/PetMainPanel/zizhiPanel/linglizizhi/Text").GetComponent<Text>();
        speedzizhi = transform.Find("Bg/PetMainPanel/zizhiPanel/speedzizhi/Text").GetComponent<Text>();
        xueqizizhi = transform.Find("Bg/PetMainPanel/zizhiPanel/xueqizizhi/Text").GetComponent<Text>();

        petUIUIWarpContent = transform.Find("Bg/petItemList/Viewport").GetComponent<UIWarpContent>();
        equipUIWarpContent = transform.Find("EquipInfoPanel/Bg/equipItemList/Viewport").GetComponent<UIWarpContent>();

        //绑定勾选减速
        transform.Find("Bg/PetMainPanel/speedDownToggle").GetComponent<EXUI>().onClick.AddListener(OnSpeedDownToggleClick);
    }

    /// <summary>
    /// 更新宠物图标列表
    /// </summary>
    public void UpatePetList(bool bReplace = true)
    {
        // Toggles and warp items are cleared before Init, so onInitPetItem adds a fresh toggle for
        // each data index instead of appending to stale ones.
        petItemList.Clear();
        petUIUIWarpContent.ClearAll();
        // The item callback must be assigned before Init, because Init is what asks for items to
        // be created.
        petUIUIWarpContent.onInitializeItem = onInitPetItem;

        GlobalHome globalHome = Global.GetInstance.Fairyland;
        if (bReplace) {
            petList = globalHome.PetToArray();              //生成宠物数组赋值给petList
        }

        // The item count is the array length; the second argument is 0.
        petUIUIWarpContent.Init(petList.Length, 0);//初始化得到的图标列表数量为数组长度
        // A pet count of zero skips the model and info refresh below, leaving the panels as they
        // were.
        hasPet = petList.Length != 0;
        // The label reads "current/max", for example "Pets: 3/5" with three pets and OwnPetMaxNum
        // 5.
        transform.Find("Bg/petItemList/bagNum").GetComponent<Text>().text = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Pets: {0}/{1}" : "宠物：{0}/{1}", petList.Length, globalHome.OwnPetMaxNum);

        if (petList.Length != 0) {       //如果有宠物时，显示3D模型，并显示宠物的信息
            // The model asset is named by PetData's model id for the pet's data id. When the load
            // callback runs, it mirrors the model at -50 and scales each axis from PetData.
            UICamera petIcon = transform.Find("Bg/PetMainPanel/petIcon").GetComponent<UICamera>();
            //加载模型
            GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", PetData.GetInstance.GetModel(petList[nowIndex].id).ToString(), (UnityEngine.Object obj) => {
                GameObject go = obj as GameObject;
                //设置模型镜像并修改角度
                petIcon.SetRole(go, -50);
                petIcon.Role.transform.localScale = new Vector3(PetData.GetInstance.GetScaleX(petList[nowIndex].id),
                    PetData.GetInstance.GetScaleY(petList[nowIndex].id), PetData.GetInstance.GetScaleZ(petList[nowIndex].id));
            });
            //用鼠标拖动图标可改变模型方向
            petIcon.GetComponent<Drag>().onDrag = (delta) => {
                // Drag rotates the model around Y by the negative horizontal delta. The null check
                // covers drags that happen before the asset callback has set Role.
                if (petIcon.Role != null) {
                    petIcon.Role.transform.Rotate(new Vector3(0, -delta.x, 0));
                }
            };

            // ShowPetInfo fills every panel, and checking the toggle afterwards keeps the list
            // highlight on nowIndex after a rebuild.
            ShowPetInfo();
            petItemList[nowIndex].isOn = true;
        }
    }

    /// <summary>
    /// 勾选减速
    /// </summary>
    private void OnSpeedDownToggleClick()
    {
        // Sends the inverse of the cached speedDown flag. The cached flag and checkmark change
        // only when OnSpeedDownSuccess runs, so a failed request leaves the UI unchanged.
        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (string t) => {
            HomePet pet = petList[nowIndex];
            SkillEnc.SetSpeedDown(pet.uuid, !pet.speedDown);
        });
    }

    /// <summary>
    /// 勾选减速成功回调
    /// </summary>
    /// <param name="speedDown"></param>
    public void OnSpeedDownSuccess(bool speedDown)
    {
        // Applies the server's value to the cached pet and syncs the checkmark, with a message
        // naming the new effect.
        petList[nowIndex].speedDown = speedDown;
        if (speedDown) { 
            transform.Find("Bg/PetMainPanel/speedDownToggle/gou").gameObject.SetActive(true);
            GameBase.Msg("此宠物的速度指挥修炼效果已设置为降低速度", "Speed command training effect for this pet has been set to decreasing speed");
        }
        else
        {
            transform.Find("Bg/PetMainPanel/speedDownToggle/gou").gameObject.SetActive(false);
            GameBase.Msg("此宠物的速度指挥修炼效果已设置为提升速度", "Speed command training effect for this pet has been set to increasing speed");
        }
    }

    /// <summary>
    /// 修改当前宠物的内丹信息
    /// </summary>
    /// <param name="type">0：领悟新技能待替换 1：替换技能 其他：领悟技能直接生效</param>
    /// <param name="skillid"></param>
    public void UpdateInchemy(byte type, int skillid)
    {
        // Type 1 commits a pending skill: it becomes the active InnerAlchemySkillId and the
        // pending slot is cleared to 0. No alchemy is deducted on this path.
        if (type == 1) {
            GameBase.Msg("替换成功", "Replace successful");
            petList[nowIndex].InnerAlchemySkillId = skillid;
            petList[nowIndex].InnerAlchemySkillIdNew = 0;
        }
        else {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                // prefix stays null unless a condition adds text; in C#, concatenating onto null
                // treats it as empty. Only a non-null prefix is wrapped into a trailing clause, so
                // a skill that takes effect at once and is already active gets no suffix.
                string prefix = null;
                if (type == 0)
                {
                    prefix += "Replace";
                }
                if (!petList[nowIndex].isActiveAlchemy)
                {
                    prefix += "Activate";
                }
                if (prefix != null)
                {
                    prefix = ", " + prefix + " to take effect";
                }
                GameBase.Msg("领悟了技能" + SkillData.GetInstance.GetName(skillid) + prefix, "Realized skill " + SkillData.GetInstance.GetName(skillid) + prefix);
            }
            else
            {
                string prefix = null;
                if (type == 0)
                {
                    prefix += "替换";
                }
                if (!petList[nowIndex].isActiveAlchemy)
                {
                    prefix += "激活";
                }
                if (prefix != null)
                {
                    prefix = "，" + prefix + "后才会生效";
                }
                GameBase.Msg("领悟了技能" + SkillData.GetInstance.GetName(skillid) + prefix);
            }
            // Deducts the 300 alchemy that the realize dialogs in OnComPreBtnClick quote, so a pet
            // with 450 is left with 150 without another fetch.
            petList[nowIndex].InnerAlchemy -= 300;
            // Type 0 parks the new skill as pending, to be replaced later; any other non-1 type
            // makes it active at once.
            if (type == 0) {
                petList[nowIndex].InnerAlchemySkillIdNew = skillid;
            }else{
                petList[nowIndex].InnerAlchemySkillId = skillid;
            }
        }

        alchemy.text = petList[nowIndex].InnerAlchemy.ToString();
        // The icon is redrawn only when the active skill changed; a pending skill (type 0) is not
        // shown in the skill6 slot.
        if (type != 0) {
            ShowAlchemyIcon(transform.Find("Bg/PetMainPanel/skillPanel").gameObject);
        }
    }

    /// <summary>
    /// 激活内丹技能的结果
    /// </summary>
    /// <param name="active"></param>
    public void OnActiveInchemy(bool active)
    {
        // The message describes the rule that an active alchemy skill costs 2 alchemy per battle.
        GameBase.Msg(active ? "已激活内丹技能，内丹技能生效，出战时每场战斗结束将会扣除2点内丹" : "已取消激活内丹技能，内丹技能失效，战斗结束将不会扣除内丹",
            active ? "Alchemy skill activated. Takes effect in battle. 2 Alchemy points deducted after each battle." : "Alchemy skill deactivated. Will not take effect. No Alchemy points deducted.");
        // Caches the new flag so the next OnActiveBtnClick sends the opposite value.
        petList[nowIndex].isActiveAlchemy = active;
        transform.Find("Bg/PetMainPanel/activeBtn/Text").GetComponent<Text>().text = active ? (PlatformAdaptManage.GetInstance.UseEnglish ? "Deactivate" : "取消激活") : (PlatformAdaptManage.GetInstance.UseEnglish ? "Activate Alchemy" : "激活内丹");
    }

    /// <summary>
    /// 宠物图标初始化
    /// </summary>
    private void onInitPetItem(GameObject go, int dataIndex)
    {        
        //宠物图标列表、同一类型的图标选框放在同一组中
        Toggle temp = go.GetComponent<Toggle>();
        // Added in the order the warp content initializes items; each toggle joins the list's
        // ToggleGroup so only one pet is checked at a time.
        petItemList.Add(temp);
        temp.group = petUIUIWarpContent.GetComponent<ToggleGroup>();

        //根据数据index生成宠物的各种属性信息文字图标等
        Image icon = go.transform.Find("Item/Image").GetComponent<Image>();
        // Name, level and state children are found by fixed paths inside the item prefab.
        Text name = go.transform.Find("Item/Name").GetComponent<Text>();
        Text level = go.transform.Find("Item/Level").GetComponent<Text>();
        GameObject state = go.transform.Find("Item/state").gameObject;
        // The badge shows battle before practice, so a pet flagged both way reads as fighting; a
        // pet with neither flag has the badge hidden.
        if (petList[dataIndex].isBattle) {
            // Only the first battling pet moves the selection, and later initializations leave
            // nowIndex alone.
            if (isfrist) {
                isfrist = false;
                nowIndex = (byte)dataIndex;
            }
            state.transform.Find("Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Fight" : "出战";
            state.SetActive(true);
        }else if (petList[dataIndex].isPratice) {
            state.transform.Find("Text").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Pract" : "练功";
            state.SetActive(true);
        } else {
            state.SetActive(false);
        }

        //根据宠物id获取显示的图标，并加入图标列表中
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyPet", PetData.GetInstance.GetIcon(petList[dataIndex].id).ToString(), (UnityEngine.Object obj) => { //根据id宠物的id刷新宠物icon进行更换
            icon.sprite = obj as Sprite;
        });

        name.text = petList[dataIndex].name;

        // Name color by data id: above 9000 is yellow, 1001 to 9000 is red. For example, id 9002
        // is yellow, id 1500 is red, and id 5 keeps the prefab color.
        if (petList[dataIndex].id > 9000) {
            name.color = Color.yellow;
        }else if(petList[dataIndex].id > 1000) {
            name.color = Color.red;
        }

        // Level text, for example "Lv: 12".
        level.text = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Lv: {0}" : "等级：{0}", petList[dataIndex].level);


        //设置宠物点击事件
        go.GetComponent<EXUI>().onClick.AddListener(()=> {
            // The click arrives through EXUI rather than Toggle.onValueChanged. temp is captured
            // so the handler can read the item's warp index at click time.
            OnPetToggleClick(temp);
        });
    }

    /// <summary>
    /// 点击对应宠物图标，获得该宠物的属性
    /// </summary>
    /// <param name="go"></param>
    private void OnPetToggleClick(Toggle go)
    {
        // The selection comes from the index stored on the item's UIWarpContentItem, not from the
        // toggle's position in petItemList.
        int dataindex = go.GetComponent<UIWarpContentItem>().Index;

        nowIndex = (byte)dataindex;

        //根据id加载角色
        UICamera petIcon = transform.Find("Bg/PetMainPanel/petIcon").GetComponent<UICamera>();
        // Loads and scales the model exactly as UpatePetList does, then rebinds drag so the new
        // model rotates.
        GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", PetData.GetInstance.GetModel(petList[nowIndex].id).ToString(), (UnityEngine.Object obj) => {
            GameObject go1 = obj as GameObject;
            petIcon.SetRole(go1, -50);
            petIcon.Role.transform.localScale = new Vector3(PetData.GetInstance.GetScaleX(petList[nowIndex].id),
                PetData.GetInstance.GetScaleY(petList[nowIndex].id), PetData.GetInstance.GetScaleZ(petList[nowIndex].id));
        });
        petIcon.GetComponent<Drag>().onDrag = (delta) => {
            if (petIcon.Role != null) {
                petIcon.Role.transform.Rotate(new Vector3(0, -delta.x, 0));
            }
        };
        // Refreshes all panels for the new nowIndex; the toggle state itself is set by the caller
        // or the ToggleGroup.
        ShowPetInfo();
    }

    /// <summary>
    /// 关闭宠物详细信息的界面
    /// </summary>
    public void ClearPetInfo()
    {
        // Moves the speech cursor back to the root layer, hides the detail panel, and rebuilds the
        // list from GlobalHome.
        JumpToLayer(0, 9, ScreenArea.Screen_PartI, true);
        transform.Find("Bg/PetMainPanel").gameObject.SetActive(false);
        UpatePetList();
    }

    /// <summary>
    /// 生成宠物的所有属性信息
    /// </summary>
    public void ShowPetInfo()
    {
        //通过获得的装备数据，得到对应的数据表中的属性
        foreach (EquipmentInfo _info in petList[nowIndex].equipList) {
            // Type codes 21, 22 and 23 fill the collar, amulet and armor fields that the speech
            // menu reads; other types are ignored.
            switch (_info.type) {
                case 21:xiangquanEquipmentInfo = _info;break;           //项圈
                case 22:hufuEquipmentInfo = _info;break;                //护符
                case 23:fangjuEquipmentInfo = _info;break;              //防具
            }
        }

        GameObject petmainpanel = transform.Find("Bg/PetMainPanel").gameObject;
        // Property texts and sliders come first. The equipment icons, aptitude and skills below
        // each read petList[nowIndex] on their own.
        SpellPropertyInfo();

        //生成装备图标，装备详细的信息在点击图标后在装备拓展页面生成
        GameObject equipPanel = petmainpanel.transform.Find("equipPanel").gameObject;
        // The equipment icons are drawn here, but the detail panel is filled only after
        // OnEquipClick's request returns.
        ShowEquipIcon(equipPanel);

        //生成资质信息
        SpellZizhiInfo();

        //生成技能信息
        GameObject skillPanel = petmainpanel.transform.Find("skillPanel").gameObject;
        // Order matters: RefreshSkillIcon hides all slots and rebinds hover, ShowSkillIcon then
        // enables the occupied ones, and ShowAlchemyIcon handles skill6. Running the refresh last
        // would hide the icons just shown.
        RefreshSkillIcon(skillPanel);
        ShowSkillIcon(skillPanel);
        ShowAlchemyIcon(skillPanel);

        Text btnText = transform.Find("Bg/PetMainPanel/battleBtn/Text").GetComponent<Text>();
        // Button label follows state: a battling pet offers Rest, a practicing pet offers Stop,
        // otherwise Fight. OnBattleClick then sends stop-practice or battle-toggle to match.
        if (petList[nowIndex].isBattle) {
            btnText.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Rest" : "休战";
        }
        else {
            if (petList[nowIndex].isPratice) {
                btnText.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Stop" : "停止练功";
            }
            else {
                btnText.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Fight" : "出战";
            }
        }
    }

    /// <summary>
    /// 生成属性的全部信息
    /// </summary>
    public void SpellPropertyInfo()
    {
        // Reads the current pet once; the rest of this method only writes UI.
        HomePet pet = petList[nowIndex];
        namelevel.text = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "{0}   Lv {1}" : "{0}   {1}级",pet.name,pet.level);
        // Same color bands as the list items, with white as the explicit default so a previous
        // pet's color is not kept.
        if (pet.id > 9000) {
            namelevel.color = Color.yellow;
        } else if (pet.id > 1000) {
            namelevel.color = Color.red;
        } else {
            namelevel.color = Color.white;
        }

        lingli.text = pet.lingli.ToString();
        speed.text = pet.speed.ToString();
        deffence.text = pet.def.ToString();
        attack.text = pet.atk.ToString();
        xueqi.text = string.Format("{0}/{1}", pet.xueqi, pet.xueqi);
        zhenqi.text = string.Format("{0}/{1}", pet.zhenqi, pet.zhenqi);
        // Immortal pets show a word instead of a number. OnFeedClick and the life speech entry
        // compare life.text against both language forms, so this text doubles as the immortal
        // flag.
        life.text = PetData.GetInstance.GetIsForever(pet.id) ? (PlatformAdaptManage.GetInstance.UseEnglish ? "Immortal": "永生") : pet.life.ToString();
        // OnActiveInchemy and UpdateInchemy update these texts directly, without a full
        // ShowPetInfo.
        alchemy.text = pet.InnerAlchemy.ToString();
        transform.Find("Bg/PetMainPanel/activeBtn/Text").GetComponent<Text>().text = pet.isActiveAlchemy ? (PlatformAdaptManage.GetInstance.UseEnglish ? "Deactivate" : "取消激活") : (PlatformAdaptManage.GetInstance.UseEnglish ? "Activate" : "激活内丹");
        // Progress is exp over the level's required exp, for example 300 / 1200 = 0.25. The float
        // casts avoid integer division, which would give 0.
        expslider.value = (float)pet.exp / (float)PetLevelData.GetInstance.GetUpExp(pet.level);

        molindengji.text = pet.molin.ToString();
        transform.Find("Bg/PetMainPanel/propertyPanel/star").GetComponent<Text>().text = pet.star.ToString() + (PlatformAdaptManage.GetInstance.UseEnglish ? " Star" : "星");
        // Shown as "exp/required", for example "300/1200".
        exp.text = string.Format("{0}/{1}", pet.exp, PetLevelData.GetInstance.GetUpExp(pet.level));

        //计算战斗力
        transform.Find("Bg/PetMainPanel/propertyPanel/Power/Text").GetComponent<Text>().text = pet.power.ToString();
        // Syncs the speed-down checkmark with the cached flag, in case OnSpeedDownSuccess ran for
        // a different pet.
        transform.Find("Bg/PetMainPanel/speedDownToggle/gou").gameObject.SetActive(pet.speedDown);
    }

    /// <summary>
    /// 生成资质的全部信息
    /// </summary>
    public void SpellZizhiInfo()
    {
        // Each aptitude is shown as "current/max", for example "2400/3000".
        HomePet pet = petList[nowIndex];
        linglizizhi.text = string.Format("{0}/{1}", pet.lingliGift, pet.lingliGiftMax);
        xueqizizhi.text = string.Format("{0}/{1}", pet.xueqiGift, pet.xueqiGiftMax);
        speedzizhi.text = string.Format("{0}/{1}", pet.speedGift, pet.speedGiftMax);
    }

    /// <summary>
    /// 生成装备图标
    /// </summary>
    /// <param name="go"></param>
    public void ShowEquipIcon(GameObject go)
    {
        HomePet pet = petList[nowIndex];

        //给项圈、护符、防具的选框添加装备选择事件
        equipIconBtn = new Button[3];
        // The three slot buttons are looked up fresh each call, so changes to the prefab's
        // equip1..equip3 children take effect here.
        equipIconBtn[0] = go.transform.Find("equip1/bg").GetComponent<Button>();
        equipIconBtn[1] = go.transform.Find("equip2/bg").GetComponent<Button>();
        equipIconBtn[2] = go.transform.Find("equip3/bg").GetComponent<Button>();
        // index is a per-iteration copy so each lambda gets its own slot number.
        // RemoveAllListeners runs first because this method runs on every ShowPetInfo and would
        // otherwise stack handlers.
        for (byte i = 0; i < 3; i++) {
            byte index = i;
            equipIconBtn[i].onClick.RemoveAllListeners();

            equipIconBtn[i].onClick.AddListener(() => {
                OnEquipClick(index);//宠物装备点击后数据显示方法
            });
        }

        //生成项圈、护符、防具的图标
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyEquip", EquipData.GetInstance.GetIcon(pet.equipList[0].id).ToString(), (UnityEngine.Object obj) => {
            // Icons are chosen by position in equipList (0, 1, 2), unlike the type-code fields in
            // ShowPetInfo, so the pet's list must hold at least three entries in slot order.
            go.transform.Find("equip1/bg").GetComponent<Image>().sprite = obj as Sprite;
        });
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyEquip", EquipData.GetInstance.GetIcon(pet.equipList[1].id).ToString(), (UnityEngine.Object obj) => {
            go.transform.Find("equip2/bg").GetComponent<Image>().sprite = obj as Sprite;
        });
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyEquip", EquipData.GetInstance.GetIcon(pet.equipList[2].id).ToString(), (UnityEngine.Object obj) => {
            go.transform.Find("equip3/bg").GetComponent<Image>().sprite = obj as Sprite;
        });
    }

    //展示宠物内丹技能的详情
    public void ShowAlhcemySkillDec()
    {
        // A skill id of 0 means no alchemy skill. The shared detail popup is hidden and an "empty"
        // message is spoken instead.
        HomePet pet = petList[nowIndex];
        if (pet.InnerAlchemySkillId == 0){
            GameEnvironment.GetInstance.transform.Find("Message/Detail").gameObject.SetActive(false);
            PlatformAdaptManage.GetInstance.PlayTextSound("内丹技能为空", "Alchemy skill is empty");
            return;
        }
        string path = ("Bg/PetMainPanel/skillPanel/skill6/bg").ToString();
        // The popup is anchored to the skill6 icon and shows the skill's name and description.
        Detail(transform.Find(path).GetComponent<EXUI>(), PlatformAdaptManage.GetInstance.UseEnglish ? String.Format("Alchemy Skill\n{0}\n{1}", SkillData.GetInstance.GetName(pet.InnerAlchemySkillId), SkillData.GetInstance.GetDec(pet.InnerAlchemySkillId)) : String.Format("内丹技能\n{0}\n{1}", SkillData.GetInstance.GetName(pet.InnerAlchemySkillId), SkillData.GetInstance.GetDec(pet.InnerAlchemySkillId)));
    }
    //展示宠物自带技能的详情(1，2，3，4，5) 
    public void ShowSkillDec(int idx)
    {
        // Indices past the end of the pet's skill list count as empty. For example, a pet with
        // three talents gives "empty" for idx 3 and 4.
        HomePet pet = petList[nowIndex];
        if (pet.skillList.Count <= idx) {
            GameEnvironment.GetInstance.transform.Find("Message/Detail").gameObject.SetActive(false);
            PlatformAdaptManage.GetInstance.PlayTextSound("技能为空", "Skill is empty");
            return;
        }
        // Slot names are one-based, so idx 0 anchors to skill1/bg.
        string path = "Bg/PetMainPanel/skillPanel/skill" + (idx + 1).ToString() + ("/bg").ToString();
        // Only a positive cost adds a suffix, for example cost 3 gives ", Cost MP: Lv*3".
        // Otherwise costMpString stays null, which string.Format writes as empty.
        float costMp = SkillData.GetInstance.GetCostMp(pet.skillList[idx].id);
        string costMpString = null;
        if (costMp > 0)
        {
            costMpString = PlatformAdaptManage.GetInstance.UseEnglish ? ", Cost MP: Lv*" + costMp.ToString() : "，消耗真气：等级*" + costMp.ToString();
        }
        Detail(transform.Find(path).GetComponent<EXUI>(), string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Talent Skill {0}\n{1}\n{2}{3}": "天赋技能{0}\n{1}\n{2}{3}", idx + 1, SkillData.GetInstance.GetName(pet.skillList[idx].id), SkillData.GetInstance.GetDec(pet.skillList[idx].id), costMpString));
    }
    //展示宠物装备技能的详情(1，2，3，4，5，6)
    public void ShowEquipSkillDec(int idx)
    {
        // Reads equipSkillList, so it needs a prior ShowSkillIcon for the same pet. Indices beyond
        // the flattened list count as empty.
        if (equipSkillList.Count <= idx) {
            GameEnvironment.GetInstance.transform.Find("Message/Detail").gameObject.SetActive(false);
            PlatformAdaptManage.GetInstance.PlayTextSound("技能为空", "Skill is empty");
            return;
        }
        string path = "Bg/PetMainPanel/skillPanel/equipSkill" + (idx + 1).ToString() + "/bg";
        // The anchor is equipSkill{idx+1}, matching the slot ShowSkillIcon filled for that list
        // position.
        Detail(transform.Find(path).GetComponent<EXUI>(), string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Pet Equip Skill {0}\n{1}\n{2}": "宠物装备技能{0}\n{1}\n{2}", (idx + 1), SkillData.GetInstance.GetName(equipSkillList[idx].id), SkillData.GetInstance.GetDec(equipSkillList[idx].id)));
    }

    /// <summary>
    /// 刷新技能详情准备生成这最几个技能信息
    /// 先将所有icon清空和做好技能信息绑定事件
    /// </summary>
    /// <param name="go"></param>
    public void RefreshSkillIcon(GameObject go)
    {
        //清除所有技能icon

        //清除5个宠物自带技能icon
        for (short i = 0; i < 5; i++) {
            // Each talent slot gets the sprite named "0" and is deactivated. j is a per-iteration
            // copy so the asynchronous callback updates its own slot.
            string str = "skill";
            short j = i;
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", "0", (UnityEngine.Object obj) => {        //获取icon
                            go.transform.Find(str + (j + 1).ToString() + "/bg").GetComponent<Image>().sprite = obj as Sprite;       //修改icon
            });
            go.transform.Find(str + (i + 1).ToString() + "/bg").gameObject.SetActive(false);                        //ICON禁用
        }

        //清除6个宠物装备技能icon
        for (short i = 0; i < 6; i++) {
            // The six equipment skill slots are reset the same way.
            string str = "equipSkill";
            short j = i;
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", "0", (UnityEngine.Object obj) => {        //获取icon
                go.transform.Find(str + (j + 1).ToString() + "/bg").GetComponent<Image>().sprite = obj as Sprite;       //修改icon
            });
            go.transform.Find(str + (i + 1).ToString() + "/bg").gameObject.SetActive(false);                        //ICON禁用         
        }

        //技能点击选框增加技能描述绑定事件

        //5个宠物自带技能
        for (int i = 0; i < 5; i++) {
            // Hover on a talent slot opens its description. The listener is replaced, not added,
            // because this runs on every ShowPetInfo.
            int index = i;
            EXUI exui = transform.Find("Bg/PetMainPanel/skillPanel/skill" + (i + 1).ToString() + "/bg").GetComponent<EXUI>();
            exui.onPointerEnter.RemoveAllListeners();
            exui.onPointerEnter.AddListener(() =>
            {
                ShowSkillDec(index);
            });
        }

        //6个宠物装备技能
        for (int i = 0; i < 6; i++) {
            // Equipment skill slots get the same replace-then-bind treatment, routed to
            // ShowEquipSkillDec.
            int index = i;
            EXUI exui = transform.Find("Bg/PetMainPanel/skillPanel/equipSkill" + (i + 1).ToString() + ("/bg").ToString()).GetComponent<EXUI>();
            exui.onPointerEnter.RemoveAllListeners();
            exui.onPointerEnter.AddListener(() =>
            {
                ShowEquipSkillDec(index);
            });
        }
    }

    /// <summary>
    /// 内丹技能的信息图标
    /// </summary>
    /// <param name="go"></param>
    public void ShowAlchemyIcon(GameObject go)
    {
        // Handles only the skill6 slot, so UpdateInchemy can redraw it without touching the
        // others.
        HomePet pet = petList[nowIndex];

        // No skill: reset the sprite and hide the slot.
        if (pet.InnerAlchemySkillId == 0) {
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", "0", (UnityEngine.Object obj) => {
                go.transform.Find("skill6/bg").GetComponent<Image>().sprite = obj as Sprite;
            });
            go.transform.Find("skill6/bg").gameObject.SetActive(false);
        }else {
            // With a skill: show the slot, load its icon, and rebind hover to the alchemy
            // description, since RefreshSkillIcon binds only slots 1-5.
            go.transform.Find("skill6/bg").gameObject.SetActive(true);
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", SkillData.GetInstance.GetIcon(pet.InnerAlchemySkillId).ToString(), (UnityEngine.Object obj) => {
                go.transform.Find("skill6/bg").GetComponent<Image>().sprite = obj as Sprite;
            });
            EXUI exui = transform.Find(("Bg/PetMainPanel/skillPanel/skill6/bg").ToString()).GetComponent<EXUI>();
            exui.onPointerEnter.RemoveAllListeners();
            exui.onPointerEnter.AddListener(() =>
            {
                ShowAlhcemySkillDec();
            });
        }
    }

    /// <summary>
    /// 生成宠物的技能图标
    /// </summary>
    /// <param name="go"></param>
    public void ShowSkillIcon(GameObject go)
    {
        // Reads the current pet; this method only enables slots and never hides any, which relies
        // on RefreshSkillIcon having run first.
        HomePet pet = petList[nowIndex]; //获取宠物数据

        /*************************生成5个宠物技能图标******************************/
        giftSkillBtn = new Button[5];
        // giftSkillBtn is filled for slots 1-5, and equipSkillBtn below for slots 1-6.
        giftSkillBtn[0] = go.transform.Find("skill1/bg").GetComponent<Button>();
        giftSkillBtn[1] = go.transform.Find("skill2/bg").GetComponent<Button>();
        giftSkillBtn[2] = go.transform.Find("skill3/bg").GetComponent<Button>();
        giftSkillBtn[3] = go.transform.Find("skill4/bg").GetComponent<Button>();
        giftSkillBtn[4] = go.transform.Find("skill5/bg").GetComponent<Button>();

        for (short i = 0; i < pet.skillList.Count; i++) {
            string str = "skill";
            // A slot is numbered by list position plus one, so a zero id leaves its slot hidden
            // and later skills keep their own position.
            if (pet.skillList[i].id != 0) {  //有技能信息，加载相应技能
                short j = i;
                go.transform.Find(str + (i + 1).ToString() + "/bg").gameObject.SetActive(true);
                GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", SkillData.GetInstance.GetIcon(pet.skillList[i].id).ToString(), (UnityEngine.Object obj) => {
                    go.transform.Find(str + (j + 1).ToString() + "/bg").GetComponent<Image>().sprite = obj as Sprite;
                });
            }
        }

        /***************生成内丹技能图标*************/
        if(pet.InnerAlchemySkillId != 0){
            // Draws the alchemy icon as ShowAlchemyIcon does, but without the hover binding.
            go.transform.Find("skill6/bg").gameObject.SetActive(true);
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", SkillData.GetInstance.GetIcon(pet.InnerAlchemySkillId).ToString(), (UnityEngine.Object obj) => {
                go.transform.Find("skill6/bg").GetComponent<Image>().sprite = obj as Sprite;
            });
        }

        /*******************6个宠物装备技能图标显示**********************/
        equipSkillBtn = new Button[6];
        equipSkillBtn[0] = go.transform.Find("equipSkill1/bg").GetComponent<Button>();
        equipSkillBtn[1] = go.transform.Find("equipSkill2/bg").GetComponent<Button>();
        equipSkillBtn[2] = go.transform.Find("equipSkill3/bg").GetComponent<Button>();
        equipSkillBtn[3] = go.transform.Find("equipSkill4/bg").GetComponent<Button>();
        equipSkillBtn[4] = go.transform.Find("equipSkill5/bg").GetComponent<Button>();
        equipSkillBtn[5] = go.transform.Find("equipSkill6/bg").GetComponent<Button>();

        // Flattens every nonzero petSkill id across the pet's equipment, in list order. For
        // example, collar {101,0}, amulet {0,0} and armor {205,206} give [101,205,206], drawn in
        // equipSkill1-3.
        equipSkillList.Clear();

        foreach (EquipmentInfo equip in pet.equipList) {
            foreach (int skillId in equip.petSkill) {
                if (skillId != 0) {
                    PetSkill skill = new PetSkill();
                    skill.id = skillId;
                    equipSkillList.Add(skill);
                }
            }
        }

        for (short i = 0; i < equipSkillList.Count; i++) {
            string str = "equipSkill";
            if (equipSkillList[i].id != 0) {
                short j = i;
                go.transform.Find(str + (i + 1).ToString() + "/bg").gameObject.SetActive(true);
                GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", SkillData.GetInstance.GetIcon(equipSkillList[i].id).ToString(), (UnityEngine.Object obj) => {
                    go.transform.Find(str + (j + 1).ToString() + "/bg").GetComponent<Image>().sprite = obj as Sprite;
                });
            }
        }
    }

    //修改姓名
    public void OnChangeNameClick()
    {
        // petList is null before any list is built; this guard, repeated in many handlers, keeps
        // the handler from running then.
        if (petList == null)
        {
            return;
        }
        // Opens a text input limited to 6 characters. The rename request is sent only after the
        // user confirms in the input and then in the password prompt.
        GameBase.CreateInputSure(delegate (InputSureLayer obj)
        {
            obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "Rename costs 1 rename card, enter new name (Max 6 chars):" : "本次改名需要花费1个改名卡，请输入新的宠物名称，最多6个字：";
            obj.Input.contentType = InputField.ContentType.Standard;
            obj.Input.characterLimit = 6;
            obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Pet Name" : "宠物名称";
            obj.OnSure = delegate ()
            {
                // The trimmed name is shown in the confirmation and captured for the request. The
                // cached name changes only in ChangeNameSuccess.
                string newName = obj.Input.text.Trim();
                string str = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Rename costs 1 rename card. Confirm rename to <color=yellow>{0}</color>?" : "本次改名需要花费1个改名卡，确定改名为<color=yellow>{0}</color>吗？", newName);
                Global.GetInstance.Fairyland.UseItemPasswordSure(str, delegate (string inputPassword)
                {
                    PetEnc.ChangePetName(this.petList[this.nowIndex].uuid, newName);
                }, false, null);
            };
        }, false, true);
    }

    /// <summary>
    /// 改名成功
    /// </summary>
    /// <param name="name"></param>
    public void ChangeNameSuccess(string name)
    {
        // Updates the cache, then rebuilds the list with the existing array so the new name
        // appears on the item and in the panel.
        petList[nowIndex].name = name;
        UpatePetList(false);
    }

    /// <summary>
    /// 宠物喂食
    /// </summary>
    public void OnFeedClick()
    {
        if (petList == null)
        {
            return;        //!= null表明宠物已经生成，情况一是喂养后生成宠物信息，情况二是点击toggle宠物图标后生成
        }
        // Opens the bag with one filter value in the array. The chosen item's uuid is stored
        // before any checks run.
        Global.GetInstance.Fairyland.InvokeBag(delegate (HomeBagInfoItem obj)
        {
            selectItemUUID = obj.ItemUUID;
            // An immortal pet cannot be fed, judged by the text SpellPropertyInfo wrote into life.
            if (this.life.text == "永生" || this.life.text == "Immortal")
            {
                GameBase.Msg("你的宠物寿命永生无需喂养", "Your pet is immortal, no feeding needed");
                return;
            }
            Global.GetInstance.Fairyland.UseItemPasswordSure(null, delegate (string a)
            {
                // The third argument is 0 here and 1 in OnAddInnerClick, the same values
                // FeedSuccess branches on. The item uuid must parse as an int or int.Parse throws.
                PetEnc.FeedPet(this.petList[this.nowIndex].uuid, int.Parse(this.selectItemUUID), 0, 1);
            }, false, null);
        }, new int[]
        {
            15
        });
    }

    /// <summary>
    /// 增加内丹方法
    /// </summary>
    public void OnAddInnerClick()
    {
        if (petList == null)
        {
            return;
        }
        // The bag count is read up front: with none, only a message is shown; otherwise it sets
        // the input's maximum.
        int ownNum = Global.GetInstance.Fairyland.GetBagItemNum(12004);
        if (ownNum > 0)
        {
            GameBase.CreateInputSure(delegate (InputSureLayer obj)
            {
                obj.Tip = String.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "You have {0} Alchemy Fruits, enter amount to use:" : "你拥有{0}个内丹果实，请输入你要使用的内丹果实数量", ownNum);
                // Integer-only input prefilled with 1, capped at the count owned when the dialog
                // opened.
                obj.Input.contentType = InputField.ContentType.IntegerNumber;
                obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Use Amount" : "使用内丹果实数量";
                obj.Input.text = "1";
                obj.maxNum = ownNum;
                obj.OnSure = delegate ()
                {
                    int num;
                    // Non-numeric input and values below 1 are rejected before the bag count is
                    // checked.
                    if (!int.TryParse(obj.Input.text, out num) || num < 1)
                    {
                        GameBase.Msg("请输入正确的数量", "Please enter valid number");
                        return;
                    }
                    if (num > ownNum)
                    {
                        GameBase.Msg("你没有那么多内丹果实", "Not enough Alchemy Fruits");
                        return;
                    }
                    // The confirmation quotes 50 alchemy per item, for example 3 gives 150.
                    Global.GetInstance.Fairyland.UseItemPasswordSure(String.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Confirm use {0} fruits to add {1} alchemy?" : "你确定要使用{0}个内丹果实增加{1}内丹吗", num, num * 50), 
                        delegate (string inputPassword)
                    {
                        // The item's uuid is looked up again at confirm time, not captured when
                        // the dialog opened.
                        PetEnc.FeedPet(this.petList[this.nowIndex].uuid, int.Parse(Global.GetInstance.Fairyland.FindHomeBagItem(12004).ItemUUID), 1, num);
                    }, false, null);
                };
            }, false, false);
        }
        else
        {
            GameBase.Msg("内丹果实不足，无法增加内丹", "Not enough Alchemy Fruits");
        }
    }

    /// <summary>
    /// 喂养成功
    /// </summary>
    /// <param name="type"></param>
    /// <param name="life"></param>
    public void FeedSuccess(byte type, int life)
    {
        // The sound and message play for both feed types.
        AudioManager.PlayAudio("Sound/Game/changshouguo");
        GameBase.Msg("喂养成功", "Feeding successful");
        if (type == 0) {
            // Type 0 stores the returned life, cast to ushort, then reopens the bag so the user
            // can keep feeding.
            petList[nowIndex].life = (ushort)life;              //更新宠物寿命
            OnFeedClick();
        }
        else if (type == 1) {
            // Type 1 stores the returned value as the pet's total alchemy, not as an amount to
            // add.
            petList[nowIndex].InnerAlchemy = life;
        }
        // Redraws the whole panel so life or alchemy changes appear.
        ShowPetInfo();
    }

    /// <summary>
    /// 携带宠物上限扩展
    /// </summary>
    public void OnExtendClick()
    {
        // The request is sent from the password callback. The label refresh happens in
        // ExtendPetSuccess.
        Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? "Spend 50 Immortal Stones to extend 1 slot (Max 10)?" : "是否花费50仙石扩展1格携带上限,最多10格", (string text) => {
            PetEnc.ExtendPet();
        });
    }

    /// <summary>
    /// 携带宠物上限成功
    /// </summary>
    public void ExtendPetSuccess()
    {
        // Reads OwnPetMaxNum from GlobalHome instead of adding one locally; with no list built,
        // the count shown is 0.
        transform.Find("Bg/petItemList/bagNum").GetComponent<Text>().text = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Pets: {0}/{1}" : "宠物：{0}/{1}", 
            petList == null ? 0 : petList.Length, Global.GetInstance.Fairyland.OwnPetMaxNum);
    }

    /// <summary>
    /// 还童点击
    /// </summary>
    public void OnTurnBackLifeClick()
    {
        if (petList == null)
        {
            return;        //!= null表明宠物已经生成，情况一是喂养后生成宠物信息，情况二是点击toggle宠物图标后生成
        }
        string content = null;
        // Data ids below 7 get the mutation counter and a choice of 1 or 10 rebirths. For example,
        // huantong 940 gives "After 60 rebirths, next rebirth guarantees mutation".
        if (petList[nowIndex].id < 7)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                if (petList[nowIndex].huantong == 1000)
                {
                    content = "This rebirth guarantees mutation, ";
                }
                else
                {
                    content = "After " + (1000 - petList[nowIndex].huantong).ToString() + " rebirths, next rebirth guarantees mutation, ";
                }
                content += "Each rebirth consumes 1 Rebirth Pill. 10x Rebirth will stop if mutated. Confirm?";
            }
            else
            {
                if (petList[nowIndex].huantong == 1000)
                {
                    content = "本次还童必定变异，";
                }
                else
                {
                    content = "还童" + (1000 - petList[nowIndex].huantong).ToString() + "次后，下次还童必定变异，";
                }
                content += "每次还童需要消耗还童丹一个，选择还童10次则连续还童10次，期间变异后则会停止，你确定要还童吗？";
            }
            // The options send mode 0 for one rebirth and mode 1 for ten, each behind its own
            // password prompt; Cancel has no action.
            GameBase.CreateMakeSelect(delegate (MakeSelectLayer ms)
            {
                ms.SetContent(content, null);
                ms.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Rebirth x1" : "还童1次", delegate ()
                {
                    Global.GetInstance.Fairyland.UseItemPasswordSure(null, delegate (string inputPassword)
                    {
                        PetEnc.TurnYoungPet(this.petList[this.nowIndex].uuid, 0);
                    }, false, null);
                }, 0, null);
                ms.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Rebirth x10" : "还童10次", delegate ()
                {
                    Global.GetInstance.Fairyland.UseItemPasswordSure(null, delegate (string inputPassword)
                    {
                        PetEnc.TurnYoungPet(this.petList[this.nowIndex].uuid, 1);
                    }, false, null);
                }, 0, null);
                ms.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Cancel" : "取消", null, 0, null);
            });
            return;
        }
        // Other pets skip the choice; content is still null here, so the text simply becomes the
        // whole message.
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            content += "Rebirth consumes 1 Rebirth Pill. Confirm?";
        }
        else
        {
            content += "还童需要消耗还童丹一个，你确定要还童吗？";
        }
        Global.GetInstance.Fairyland.UseItemPasswordSure(content, delegate (string inputPassword)
        {
            PetEnc.TurnYoungPet(this.petList[this.nowIndex].uuid, 0);
        }, false, null);

    }
    /// <summary>
    /// 还童成功
    /// </summary>
    /// <param name="actionResult"></param>
    public void TurnBackLifeSuccess(ActionResult actionResult,byte times)
    {
        // The reply names the pet by UUID, which is looked up in GlobalHome rather than by
        // nowIndex.
        string newUuid = Convert.ToString(actionResult["UUID"]);
        HomePet pet = Global.GetInstance.Fairyland.FindPet(newUuid);

        if (pet != null){
            // Experience is reset to 0 and every stat and aptitude is taken from the reply.
            pet.exp = 0;
            // Each value is unboxed as int and then narrowed to ushort; a reply field boxed as
            // another type would make the unboxing throw.
            pet.power = (ushort)(int)actionResult["Power"];
            pet.lingli = (ushort)(int)actionResult["Lingli"];
            pet.xueqi = (ushort)(int)actionResult["Xueqi"];
            pet.zhenqi = (ushort)(int)actionResult["Zhenqi"];
            pet.speed = (ushort)(int)actionResult["Speed"];
            pet.lingliGift = (ushort)(int)actionResult["LingliGift"];
            pet.xueqiGift = (ushort)(int)actionResult["XueqiGift"];
            pet.speedGift = (ushort)(int)actionResult["SpeedGift"];
            pet.lingliGiftMax = (ushort)(int)actionResult["LingliGiftMax"];
            pet.xueqiGiftMax = (ushort)(int)actionResult["XueqiGiftMax"];
            pet.speedGiftMax = (ushort)(int)actionResult["SpeedGiftMax"];
            // The data id may change, and that is how a mutation shows.
            pet.id = (int)actionResult["PetId"];
            // The counter grows by times only while the new id is still below 7, so a rebirth that
            // mutated the pet does not add to it.
            if (pet.id < 7){pet.huantong += times;}
            UpatePetList(false);
        }
        // Ids from 1001 to 8999 are the mutated range, matching the red name color and the
        // "Mutated" speech label.
        if (pet.id > 1000 && pet.id < 9000)
        {
            GameBase.Msg("您的宠物已变异", "Your pet has mutated");
            AudioManager.PlayAudio("Sound/Game/bianyi");
        }
        AudioManager.PlayAudio("Sound/Game/huantong");

        // Removes the star bonus (300 per star) to get the rolled part of each aptitude maximum,
        // the same offset the aptitude range entries add back.
        int gainLingli = pet.lingliGiftMax - pet.star * 300;
        int gainXueqi = pet.xueqiGiftMax - pet.star * 300;
        int gainSpeed = pet.speedGiftMax - pet.star * 300;
        var petCell = GameEnvironment.GetInstance.GetTable<PetDataCell>().FindRecord((uint)pet.id);
        byte num = 0;
        // A stat counts when its roll falls in the top 40% of the table range. For example,
        // mana_Min 1000, mana_Max 2000, star 1 and lingliGiftMax 1950 give gain 1650, and 650 ≥
        // 600 counts.
        if (gainLingli-petCell.mana_Min >= (petCell.mana_Max - petCell.mana_Min)*0.6){num += 1;}
        if (gainXueqi-petCell.Hp_Min >= (petCell.Hp_Max - petCell.Hp_Min) * 0.6){num++;}
        if (gainSpeed-petCell.speed_Min >= (petCell.speed_Max - petCell.speed_Min) * 0.6){num++;}
        // One bonus chime is played for each qualifying stat, so 0-3 chimes.
        if (num > 0)
        {
            StartCoroutine(PlayBonusSound(num));
        }
    }

    private IEnumerator PlayBonusSound(byte num)
    {
        // Plays the chime and then waits half a second, so three qualifying stats chime at 0, 0.5
        // and 1.0 seconds.
        for (byte i = 0;i<num;i++){
            AudioManager.PlayAudio("Sound/Game/fubenjiangli");
            yield return new WaitForSeconds(0.5f);
        }
    }
    /// <summary>
    /// 提升宠物资质
    /// </summary>
    public void OnIncreaseGiftClick()
    {
        if (petList == null)
        {
            return;        //!= null表明宠物已经生成，情况一是喂养后生成宠物信息，情况二是点击toggle宠物图标后生成
        }
        // Writes the three current aptitude values into the popup's numbered comments before
        // showing it. IncreaseGiftSuccess calls this again to refresh them.
        GameObject petmainpanel = transform.Find("IncreaseZizhiPanel").gameObject;

        petmainpanel.transform.Find("comment1").GetComponent<Text>().
            text = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "1.Current Spirit Aptitude: {0}" : "1.当前灵力资质：{0}", petList[nowIndex].lingliGift);
        petmainpanel.transform.Find("comment2").GetComponent<Text>().
            text = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "2.Current HP Aptitude: {0}" : "2.当前血气资质：{0}", petList[nowIndex].xueqiGift);
        petmainpanel.transform.Find("comment3").GetComponent<Text>().
            text = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "3.Current Speed Aptitude: {0}" : "3.当前速度资质：{0}", petList[nowIndex].speedGift);
        petmainpanel.SetActive(true);
    }

    /// <summary>
    /// 发送提升宠物资质的方法
    /// </summary>
    /// <param name="type"></param>
    public void OnSendIncreaseGiftClick(int type)
    {
        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (string inputPassword) => {
            // The type is stored inside the password callback, just before sending, so a cancelled
            // prompt leaves the previous type in place.
            increaseGiftType = type;
            PetEnc.IncreaseGift(this.petList[nowIndex].uuid, type);
            // The popup is closed right after sending, before the reply.
            OnCloseIncreaseGiftPaenl();
        });
    }

    /// <summary>
    /// 关闭提升宠物资质的弹窗
    /// </summary>
    public void OnCloseIncreaseGiftPaenl()
    {
        transform.Find("IncreaseZizhiPanel").gameObject.SetActive(false);
    }

    /// <summary>
    /// 宠物资质提升成功
    /// </summary>
    /// <param name="potentialNum"></param>
    public void IncreaseGiftSuccess(ushort potentialNum)
    {
        // Writes the returned value into the aptitude chosen by increaseGiftType; any other type
        // changes no field.
        switch (increaseGiftType)
        {
            case 1:
                this.petList[nowIndex].lingliGift = potentialNum;
                Msg("当前灵力资质提升为:" + potentialNum.ToString(), "Current Spirit Aptitude increased to: " + potentialNum.ToString());
                AudioManager.PlayAudio("Sound/Game/duanzao");
                break;
            case 2:
                this.petList[nowIndex].xueqiGift = potentialNum;
                Msg("当前血气资质提升为:" + potentialNum.ToString(), "Current HP Aptitude increased to: " + potentialNum.ToString());
                AudioManager.PlayAudio("Sound/Game/duanzao");
                break;
            case 3:
                this.petList[nowIndex].speedGift = potentialNum;
                Msg("当前速度资质提升为:" + potentialNum.ToString(), "Current Speed Aptitude increased to: " + potentialNum.ToString());
                AudioManager.PlayAudio("Sound/Game/duanzao");
                break;
        }
        this.ShowPetInfo();
        // Reopens the popup with refreshed values after ShowPetInfo has redrawn the main panel.
        OnIncreaseGiftClick();
        // The part4 entries are added in the order text, comment1, spirit button, comment2, HP
        // button, comment3, speed button, so type * 2 gives 2, 4 or 6: the button for the same
        // stat.
        JumpToLayer(part4DetailMenuId, increaseGiftType*2, ScreenArea.Screen_PartI, false);
    }

    /// <summary>
    /// 放生宠物
    /// </summary>
    public void OnRestPetClick()
    {
        if (petList == null)
        {
            return;
        }
        HomePet pet = petList[nowIndex];
        // Pets below level 2 cannot be released, and neither can pets with molin above 0.
        if (pet.level < 2)
        {
            Msg("宠物等级大于等于2才可以放生", "Pet level must be >= 2 to release");
            return;
        }
        if (pet.molin > 0)
        {
            Msg("宠物有魔灵等级未重置，重置后才可以放生", "Pet has Demon Spirit level, reset first");
            return;
        }
        // The data id is mapped to a release record whose ingot count decides whether the stone
        // option appears.
        short RestPetID = ReleaseMountsPetData.GetInstance.GetRestPetID((short)pet.id);
        // The experience option (type 1) is always offered; the stone option (type 0) is added
        // only when the record gives a positive count.
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                obj.SetContent("", "Select release mode:\n1. Get Exp Pill: Amount depends on pet level.\n2. Get Spirit Stones: Fixed amount, used in shop.", true, null, null, null);
                obj.AddOption("Get Exp Pill", delegate ()
                {
                    this.InputPassword(1);
                }, null);
                int ingotNumber = ReleaseMountsPetData.GetInstance.GetIngotNumber(RestPetID);
                if (ingotNumber > 0)
                {
                    obj.AddOption("Get " + ingotNumber.ToString() + " Spirit Stones", delegate ()
                    {
                        this.InputPassword(0);
                    }, null);
                }
            }
            else
            {
                obj.SetContent("", "请选择放生方式：\n1.选择获得宠物经验丹方式，则放生后可获得1个宠物经验丹，其经验数量与放生宠物等级有关，等级越高，经验越多；\n2.选择获得灵石放生方式，则放生后可获得一部分灵石，灵石可以在灵石商店都买道具，灵石数量是固定的，和宠物等级无关。", true, null, null, null);
                obj.AddOption("获得宠物经验丹", delegate ()
                {
                    this.InputPassword(1);
                }, null);
                int ingotNumber = ReleaseMountsPetData.GetInstance.GetIngotNumber(RestPetID);
                if (ingotNumber > 0)
                {
                    obj.AddOption("获得" + ingotNumber.ToString() + "灵石", delegate ()
                    {
                        this.InputPassword(0);
                    }, null);
                }
            }
        }, false);
    }
    /// <summary>
    /// 指点宠物按钮
    /// </summary>
    public void OnComPreBtnClick(){
        if (petList == null)
        {
            return;
        }
        HomePet pet = petList[nowIndex];
        // A pending skill forces a choice: replace sends mode 1, and continuing sends mode 0 for
        // another 300-alchemy draw.
        if (pet.InnerAlchemySkillIdNew != 0) {
            GameBase.CreateMakeSelect((MakeSelectLayer ms) =>
            {
                ms.SetContent(PlatformAdaptManage.GetInstance.UseEnglish ? "Pet has unreplaced skill " + SkillData.GetInstance.GetName(pet.InnerAlchemySkillIdNew) + ", replace or continue?" : "此宠物有未替换的内丹技能" + SkillData.GetInstance.GetName(pet.InnerAlchemySkillIdNew) + "，请选择替换或继续领悟");
                ms.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Replace" : "替换", delegate ()
                {
                    string str = String.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Confirm replace {1} with {0}?" : "你确定要用{0}替换{1}吗？", SkillData.GetInstance.GetName(pet.InnerAlchemySkillIdNew), SkillData.GetInstance.GetName(pet.InnerAlchemySkillId));
                    Global.GetInstance.Fairyland.UseItemPasswordSure(str, delegate (string text)
                    {
                        PetEnc.PetCompreSkill(pet.uuid, 1);
                    }, false, null);
                });
                ms.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Continue" : "继续领悟", delegate ()
                {
                    string str = String.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Confirm spend 300 Alchemy to comprehend skill for <color=yellow>{0}</color>?" : "确认给<color=yellow>{0}</color>花费300内丹领悟一个内丹技能吗？", pet.name);
                    Global.GetInstance.Fairyland.UseItemPasswordSure(str, delegate (string text)
                    {
                        PetEnc.PetCompreSkill(pet.uuid, 0);
                    }, false, null);
                });
            });
            return;
        }

        // With nothing pending, the draw is confirmed and sent with mode 0.
        string content = String.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Confirm spend 300 Alchemy to comprehend skill for <color=yellow>{0}</color>?" : "确认给<color=yellow>{0}</color>花费300内丹领悟一个内丹技能吗？", pet.name);
        Global.GetInstance.Fairyland.UseItemPasswordSure(content, (string text) => {
            PetEnc.PetCompreSkill(pet.uuid, 0);
        });
    }
    /// <summary>
    /// 切换内丹技能激活状态
    /// </summary>
    public void OnActiveBtnClick(){
        if (petList == null)
        {
            return;
        }
        HomePet pet = petList[nowIndex];
        // Needs a realized skill and no battle in progress; otherwise the request asks for the
        // opposite of the cached flag.
        if (pet.InnerAlchemySkillId == 0) {
            Msg("此宠物还未领悟内丹技能", "Pet hasn't realized Alchemy skill yet");
            return;
        }
        if (GameEnvironment.GetInstance.isInBattle) {
            Msg("战斗中不能切换", "Cannot switch during battle");
            return;
        }
        PetEnc.PetActiveSkill(pet.uuid, !pet.isActiveAlchemy);
    }

    public void OnPetWikiBtnClick(){
        // Loads the pet handbook scene.
        GameEnvironment.GetInstance.LoadScene("PetWiki");
    }

    //输入密码
    private void InputPassword(byte type)
    {
        // The pet is captured now, so the request targets it even if the selection changes during
        // the two prompts.
        HomePet pet = petList[nowIndex];
        string content = String.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Confirm release pet <color=yellow>{0}</color>?" : "确认放生宠物<color=yellow>{0}</color>吗？", pet.name);
        Global.GetInstance.Fairyland.UseItemPasswordSure(content,
            delegate (string inputPassword)
            {
                content = String.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Really confirm release pet <color=yellow>{0}</color>?" : "您真的确认放生宠物<color=yellow>{0}</color>吗？", pet.name);
                // A second, plain confirmation follows the password. The password is sent with the
                // request; type 0 releases for stones and type 1 for experience.
                GameBase.CreateMakeSure(content, delegate ()
                {
                    if (type == 0)
                    {
                        PetEnc.GetLingShiReleasePet(pet.uuid, inputPassword);
                    }
                    else if (type == 1)
                    {
                        PetEnc.GetExpReleasePet(pet.uuid, inputPassword);
                    }
                });
            }
        );
    }

    public void RestPetSuccess()
    {
        // Removes the pet from GlobalHome and resets nowIndex before UpatePetList re-reads the
        // array, so the index is valid for the shorter list.
        Global.GetInstance.Fairyland.RemovePet(petList[nowIndex].uuid);
        nowIndex = 0;
        UpatePetList();

        // With pets left, the panel is redrawn and the cursor returns to the list; otherwise
        // ClearPetInfo hides the panel and the cursor goes to the root.
        if (petList.Length != 0)
        {
            ShowPetInfo();
            JumpToLayer(petListMenuId, -1, ScreenArea.Screen_PartI, false);
        }
        else
        {
            ClearPetInfo();
            JumpToLayer(0, -1, ScreenArea.Screen_PartI, false);
        }
    }

    //出战
    public void OnBattleClick()
    {
        if (petList == null)
        {
            return;
        }
        // A practicing pet gets a stop-practice request through GangEnc instead of a battle
        // toggle.
        if (petList[nowIndex].isPratice)
        {
            GangEnc.GetStopPractice(petList[nowIndex].uuid);
        }
        else
        {
            // A pet with no life cannot be sent to battle.
            if (petList[nowIndex].life <= 0)
            {
                GameBase.Msg("宠物寿命为零，不可出战", "Pet life is 0, cannot fight");
                return;
            }
            PetEnc.SelectBattle(petList[nowIndex].uuid);
        }
    }

    /// <summary>
    /// 出战成功
    /// </summary>
    /// <param name="state"></param>
    public void ChangeBattleSuccess(bool state)
    {
        // The badge is taken from the toggle at nowIndex, relying on petItemList following data
        // order.
        GameObject go = petItemList[nowIndex].transform.Find("Item/state").gameObject;

        if (state) {
            // Entering battle resets the battle pet in GlobalHome first, then shows the badge and
            // spawns the follower model for this pet's id.
            Global.GetInstance.Fairyland.ResetBattlePet();
            go.SetActive(true);
            RoleController.GetInstance.CreateFollowPet(petList[nowIndex].id);
        }
        else {
            go.SetActive(false);
            RoleController.GetInstance.DestroyFollowPet();
        }

        // Caches the state and rebuilds the list so every badge and the battle button text are
        // redrawn.
        petList[nowIndex].isBattle = state;
        UpatePetList(false);
        if (state)
        {
            // Entering battle plays the model's attack voice.
            AudioManager.PlayAudio("Voice/Atk/" + ModelData.GetInstance.GetAtkSound("Attack1", PetData.GetInstance.GetModel(petList[nowIndex].id)), true);
        }
    }

    /// <summary>
    /// 宠物升级
    /// </summary>
    public void OnAddExpClick()
    {
        if (petList == null)
        {
            return;        //!= null表明宠物已经生成，情况一是喂养后生成宠物信息，情况二是点击toggle宠物图标后生成
        }
        // Opens the bag with one filter value and sends the experience item straight away, without
        // a password prompt.
        Global.GetInstance.Fairyland.InvokeBag(delegate (HomeBagInfoItem obj)
        {
            selectItemUUID = obj.ItemUUID;
            PetEnc.AddExp(petList[nowIndex].uuid, selectItemUUID);
        }, new int[]
        {
            14
        });
    }

    /// <summary>
    /// 升级成功
    /// </summary>
    /// <param name="level"></param>
    /// <param name="exp"></param>
    public void AddExpSuccess(ushort level, int exp)
    {
        AudioManager.PlayAudio("Sound/Game/jiajingyan_xue");
        // A level change is announced; the same level means experience was added without
        // levelling, so the list is redrawn and the bag reopens for another item.
        if (petList[nowIndex].level != level) {
            petList[nowIndex].level = level;
            petList[nowIndex].exp = exp;                   //宠物升级
            GameBase.Msg(string.Format("你的宠物{0}升到{1}级了", petList[nowIndex].name, level), string.Format("Your pet {0} leveled up to {1}", petList[nowIndex].name, level));
        }
        else {
            petList[nowIndex].level = level;
            petList[nowIndex].exp = exp;                   //喂养经验丹   
            UpatePetList(false);        
            OnAddExpClick();                                //喂养方法开启选择道具拓展页面
        }
    }

    /// <summary>
    /// 增加魔灵等级
    /// </summary>
    public void OnAddMolinExpClick()
    {
        if(petList == null)
        {
            return;
        }

        // With the tip suppressed, the upgrade is sent at once, with no password or cost dialog.
        if (notShowAddMolinTip) {//提升魔灵等级不展示弹窗的选项
            PetEnc.AddMolinLv(petList[nowIndex].uuid);
        } else {

            // Potions per level rise by one every ten levels: molin 0-9 needs 2, 10-19 needs 3,
            // and 25 needs 4.
            int demand = (petList[nowIndex].molin / 10) + 2;
            string content;
            if (PlatformAdaptManage.GetInstance.UseEnglish) {
                content = string.Format("Each Demon Spirit Lv adds 5 Atk/Def. Requires {0} Potions. You have {1}. Max Lv equals Pet Lv. Confirm?", demand, Global.GetInstance.Fairyland.GetBagItemNum(20104));
            } else {
                content = string.Format("每提升1级魔灵等级可增加宠物5点攻击和防御属性，需要{0}瓶魔灵药水，当前拥有{1}，魔灵等级最多提升至宠物等级，是否确定要提升魔灵等级？", demand, Global.GetInstance.Fairyland.GetBagItemNum(20104));
            }
            // The password prompt comes first, then a three-option dialog; the middle option also
            // sets notShowAddMolinTip.
            Global.GetInstance.Fairyland.UseItemPasswordSure(null, delegate (string inputPassword) {
                GameBase.CreateMakeSelect(delegate (MakeSelectLayer ms) {
                    ms.SetContent(content);
                    ms.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Confirm" : "确定", delegate () {
                        PetEnc.AddMolinLv(petList[nowIndex].uuid);
                    });
                    ms.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Confirm (Don't show again)" : "确定（不再提示）", delegate () {
                        notShowAddMolinTip = true;
                        PetEnc.AddMolinLv(petList[nowIndex].uuid);
                    });
                    ms.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Cancel" : "取消");
                });
            }, false, null);
        }
    }

    /// <summary>
    /// 增加魔灵等级成功的方法
    /// </summary>
    /// <param name="level"></param>
    public void AddMolinLvSuccess(ushort level)
    {
        // A changed level is stored with a sound; an unchanged one only triggers a list rebuild.
        if (petList[nowIndex].molin != level) {
            petList[nowIndex].molin = level;
            AudioManager.PlayAudio("Sound/Game/jiajingyan_xue");

        }
        else {
            UpatePetList(false);
        }
    }

    /// <summary>
    /// 重置魔灵等级
    /// </summary>
    public void OnResetMolinClick()
    {
        if (petList == null) {
            return;
        }
        HomePet pet = petList[nowIndex];
        // Nothing to refund at level 0.
        if (pet.molin == 0) {
            return;
        }
        // Refund mirrors the upgrade cost: each full tier of ten levels costs (2 + tier) per
        // level, the partial tier costs (num1 + 2) per level, and 70% is returned with integer
        // division. For molin 25: 5*4 = 20, plus 20 and 30 for tiers 0 and 1, gives 70, and
        // 70*7/10 = 49.
        int num1 = pet.molin / 10;
        int num2 = (pet.molin % 10) * (num1 + 2);
        for (int i = 0; i < num1; i++) {
            num2 += (2 + i) * 10;
        }
        num2 = (num2 * 7) / 10;
        string text;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            text = string.Format("Reset returns 70% potions. You will get {0} potions. Confirm reset?", num2);
        }
        else
        {
            text = string.Format("重置魔灵等级可返还70%消耗的魔灵药水，当前魔灵等级可返还{0}瓶魔灵药水，是否确定要重置魔灵等级？", num2);
        }
        // The password prompt comes first, then a second "really reset" confirmation before the
        // request is sent.
        Global.GetInstance.Fairyland.UseItemPasswordSure(text, delegate (string inputPassword) {
            GameBase.CreateMakeSure("你真的确定要重置魔灵等级吗？", delegate () {
                PetEnc.ResetMolinLv(petList[nowIndex].uuid);
            }, null, "Are you sure you really want to reset it?");
        });
    }

    /// <summary>
    /// 重置魔灵等级成功
    /// </summary>
    /// <param name="level"></param>
    /// <param name="num"></param>
    public void ResetMolinLvSuccess(ushort level, int num)
    {
        // Stores the level returned by the server.
        petList[nowIndex].molin = level;
    }

    /// <summary>
    /// 提升宠物星级
    /// </summary>
    public void OnAddStarClick()
    {
        if (petList == null) {
            return;
        }
        HomePet pet = petList[nowIndex];

        // Star 10 is the cap.
        if (pet.star >= 10) {
            GameBase.Msg("已达最高星级", "Max star level reached");
            return;
        }

        // Required pet level is star*10+30 and the item count is star*20+10, so a 2-star pet needs
        // level 50 and 50 of each item.
        int conditionLv = pet.star * 10 + 30;
        int demand = pet.star * 20 + 10;
        string itemName = null;
        string itemNameEnglish = null;
        string content;
        // The item named in the dialog depends on the data id: 9001-9003, 9004 and up, or any
        // other id.
        if (pet.id >= 9001 && pet.id <= 9003) {
            itemName = "珍兽之灵";
            itemNameEnglish = "Rare Spirit";
        } else if (pet.id >= 9004) {
            itemName = "仙兽之灵";
            itemNameEnglish = "Fairy Spirit";
        } else {
            itemName = "宠物之灵";
            itemNameEnglish = "Pet Spirit";
        }
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            content = string.Format("Upgrade Star needs {0} {1} and {2} Earth Pills. Requires Pet Lv {3}. Each Star adds 300 aptitude and 3% hit/dodge. Confirm?", demand, itemNameEnglish, demand, conditionLv);
        }
        else
        {
            content = string.Format("提升星级需要{0}个{1}和{2}个地灵丹，需要宠物达到{3}级，每星级增加宠物300点全资质和3%命中与闪避，确定要继续吗", demand, itemName, demand, conditionLv);
        }
        Global.GetInstance.Fairyland.UseItemPasswordSure(content,
            delegate (string inputPassword) {
                // This action is sent through FairylandNet with action code 2619 and a UUID
                // parameter, and its reply is handled inline instead of by a separate callback.
                ActionParam actionParam = new ActionParam();
                actionParam["UUID"] = petList[nowIndex].uuid;
                Global.GetInstance.FairylandNet.Send(2619, delegate (ActionResult actionResult) {
                    // The star is unboxed as byte. Only a change is stored and played; the panel
                    // text is not redrawn here.
                    byte newStar = (byte)actionResult["Star"];
                    if (petList[nowIndex].star != newStar) {
                        petList[nowIndex].star = newStar;
                        AudioManager.PlayAudio("Sound/Game/jiajingyan_xue");
                    }
                }, actionParam, true);
            }
        );
    }
    /// <summary>
    /// 宠物装备点击
    /// </summary>
    /// <param name="i"></param>
    public void OnEquipClick(byte i)
    {
        // The slot is recorded before the null check so the sub-panel opens on it once
        // GetEquipListInfo arrives.
        nowIndex_equip = i;
        if (petList == null) {
            return;
        }
        transform.Find("EquipInfoPanel").gameObject.SetActive(true);
        // The panel opens first; its contents are filled when the equipment list comes back.
        PetEnc.PetEquip(petList[nowIndex].uuid);//获得宠物装备
    }

    /// <summary>
    /// 获得宠物的装备
    /// </summary>
    /// <param name="equipList"></param>
    public void GetEquipListInfo(List<EquipmentInfo> equipList)
    {
        // Keeps the returned list object itself, so later edits to curEquipList are edits to that
        // object.
        curEquipList = equipList;//装备信息赋值

        //如果装备大于1个是就会生成装备的列表信息
        if (curEquipList.Count > 0)
        {
            // With an empty list, nothing is drawn, but the speech cursor still moves into the
            // detail menu.
            UpateEquipList();//更新装备列表
        }
        //设置远程打开一级界面
        JumpToLayer(part6DetailMenuId, 0, ScreenArea.Screen_PartI, true);
    }

    public void UpateEquipList()
    {
        // Clears old toggles so onInitEquipItem builds a fresh list aligned with curEquipList.
        petEquipItemList.Clear();//清除技能选择列表
        equipUIWarpContent.onInitializeItem = onInitEquipItem;


        // Items are created for the current count; ShowEquipInfo then reads
        // curEquipList[nowIndex_equip], so the list must not be empty at this point.
        equipUIWarpContent.Init(curEquipList.Count, 0);
        ShowEquipInfo();//显示装备信息
        if (curEquipList.Count > 0)
        {
            // Re-checks the toggle of the selected slot so the highlight survives the rebuild.
            petEquipItemList[nowIndex_equip].isOn = true;//初始化当前装备，初始值选择第一个装备
        }
    }

    public void ShowEquipInfo()
    {
        //获得宠物装备面板
        GameObject passengerOfficialPanel = transform.Find("EquipInfoPanel").gameObject;
        GameObject petmainpanel = passengerOfficialPanel.transform.Find("Bg/PetMainPanel/propertyPanel").gameObject;
        //获得宠物装备
        EquipmentInfo _info = curEquipList[nowIndex_equip];
        // The header line gives name, level and owner, followed by the six attributes; ShowPlus
        // drops zero attributes.
        string text;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            text = string.Format("{0}, Lv {1}, Pet: {2} (Lv {3})\n{4}{5}{6}{7}{8}{9}",
                EquipData.GetInstance.GetEquipName(_info.id), EquipData.GetInstance.GetEquipLv(_info.id), petList[nowIndex].name, petList[nowIndex].level,
                 ShowPlus("Mana", _info.mana), ShowPlus("HP", _info.hp), ShowPlus("MP", _info.mp), ShowPlus("Atk", _info.attack), ShowPlus("Def", _info.defence), ShowPlus("Spd", _info.speed));
        }
        else
        {
            text = string.Format("{0},{1}级，所属宠物：{2}({3}级)\n{4}{5}{6}{7}{8}{9}",
                            EquipData.GetInstance.GetEquipName(_info.id), EquipData.GetInstance.GetEquipLv(_info.id), petList[nowIndex].name, petList[nowIndex].level,
                             ShowPlus("灵力", _info.mana), ShowPlus("血气", _info.hp), ShowPlus("真气", _info.mp), ShowPlus("攻击", _info.attack), ShowPlus("防御", _info.defence), ShowPlus("速度", _info.speed));
        }
        petmainpanel.transform.Find("Text").GetComponent<Text>().text = text;
        
        GameObject qhpanel = passengerOfficialPanel.transform.Find("Bg/PetMainPanel/qhPanel").gameObject;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            // Shows the refine level and the total bonus, for example level 4 gives (5*2.5*4)/2 =
            // 25.0%.
            text = string.Format("Refine: Lv {0}, Base Attr +{1:F1}%", _info.refineLv, RefineEffectFun());
        }
        else
        {
            text = string.Format("强化属性：{0}级强化，基础属性加{1:F1}%", _info.refineLv, RefineEffectFun());
        }
        qhpanel.transform.Find("Text").GetComponent<Text>().text = text;

        //获得装备镶嵌信息
        text = PlatformAdaptManage.GetInstance.UseEnglish ? "Inlay: " : "镶嵌：";
        // Each inlaid stone adds a line with level, item name, value type and value.
        for (int i = 0; i < _info.sengoku.Count; i++) {
            text += "\n";
            SengokuInfo _info2 = _info.sengoku[i];
            // The value type name is produced by EquipmentLayer from the stone's set value type.
            string name = EquipmentLayer.SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(_info2.id));
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                text += string.Format("Lv {0} {1}, {2}+{3}", _info2.level, HomeItemData.GetInstance.GetItemName(_info2.id), name, _info2.value);
            }
            else
            {
                text += string.Format("{0}级{1}，{2}+{3}", _info2.level, HomeItemData.GetInstance.GetItemName(_info2.id), name, _info2.value);
            }
        }
        // Detects "no stones" by length: the Chinese header is 3 characters and the English
        // "Inlay: " is 7, while any stone line makes the text longer, so a short text gets "None"
        // appended.
        if(text.Length < 4 || (PlatformAdaptManage.GetInstance.UseEnglish && text.Length < 8)) {
            text += PlatformAdaptManage.GetInstance.UseEnglish ? "None" : "无";
        }
        passengerOfficialPanel.transform.Find("Bg/PetMainPanel/inlayPanel/Text").GetComponent<Text>().text = text;

        GameObject skillpanel = passengerOfficialPanel.transform.Find("Bg/PetMainPanel/skillPanel").gameObject;
        // One skill row per petSkill entry; a zero id hides its row, otherwise name, description
        // and icon are filled.
        for (int i = 0; i < _info.petSkill.Length; i++) {
            GameObject item = skillpanel.transform.Find(string.Format("SkillItem{0}", i + 1)).gameObject;
            if (_info.petSkill[i] != 0) {
                item.SetActive(true);
                Image icon = item.transform.Find("Icon").GetComponent<Image>();
                Text txt_Name = item.transform.Find("Name").GetComponent<Text>();
                Text txt_Des = item.transform.Find("Des").GetComponent<Text>();
                txt_Name.text = SkillData.GetInstance.GetName(_info.petSkill[i]);
                txt_Des.text = SkillData.GetInstance.GetDec(_info.petSkill[i]);
                GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", SkillData.GetInstance.GetIcon(_info.petSkill[i]).ToString(), (UnityEngine.Object obj) => {
                    icon.sprite = obj as Sprite;
                });
            }
            else
            {
                item.SetActive(false);
            }
        }
    }

    //加成数据显示
    private string ShowPlus(string t1, int t2 = 0)
    {
        // Returns an empty string for a zero attribute, so missing stats vanish from the joined
        // text.
        string str = string.Empty;
        // The refine bonus is the base value times the bonus percent, truncated to int. For
        // example 120 at 25% gives 30, shown as " Atk+120 <color=green>Refine+30</color> ".
        int effectValue = (int)(t2 * RefineEffectFun() / 100);
        if(effectValue > 0) {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                str = string.Format(" {0}+{1} <color=green>Refine+{2}</color> ", t1, t2, effectValue);
            }
            else
            {
                str = string.Format(" {0}+{1} <color=green>精炼+{2}</color> ", t1, t2, effectValue);
            }
        }
        else if(t2 != 0) {
            // Without a positive bonus, the base value is shown alone, for example " Atk+120".
            str = string.Format(" {0}+{1}", t1, t2);
        }
        return str;
    }

    /// <summary>
    /// 装备图标初始化显示全部信息
    /// </summary>
    /// <param name="go"></param>
    /// <param name="dataIndex"></param>
    private void onInitEquipItem(GameObject go, int dataIndex)
    {
        //代入toggle组
        Toggle temp = go.GetComponent<Toggle>();
        // Added in initialization order and grouped, so UpateEquipList can check the toggle by
        // nowIndex_equip.
        petEquipItemList.Add(temp);
        temp.group = equipUIWarpContent.GetComponent<ToggleGroup>();

        if (go != null) {
            EquipmentInfo _info = curEquipList[dataIndex];
            Image icon = go.transform.Find("Icon").GetComponent<Image>();
            Text name = go.transform.Find("Name").GetComponent<Text>();
            Text level = go.transform.Find("Level").GetComponent<Text>();
            Text type = go.transform.Find("Type").GetComponent<Text>();
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyEquip", EquipData.GetInstance.GetIcon(_info.id).ToString(), (UnityEngine.Object obj) => {
                icon.sprite = obj as Sprite;
            });
            name.text = EquipData.GetInstance.GetEquipName(_info.id);
            level.text = EquipData.GetInstance.GetEquipLv(_info.id).ToString() + (PlatformAdaptManage.GetInstance.UseEnglish ? " Lv" : "级");
            // The type label uses the same 21/22/23 codes as ShowPetInfo.
            type.text = EquipmentTypeToString(_info.type);//显示装备类型
        }

        //选择事件
        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        // Old listeners are cleared first. temp is captured so the handler reads the item's warp
        // index when clicked.
        go.GetComponent<EXUI>().onClick.AddListener(()=>
        {
            OnEquipToggleClick(temp);
        });
    }

    //装备类型转换成对应字符串
    private string EquipmentTypeToString(byte tempType)
    {
        // Codes 21, 22 and 23 map to collar, amulet and armor; any other code gives an empty
        // label.
        string type = "";
        switch (tempType)
        {
            case 21:
                type = PlatformAdaptManage.GetInstance.UseEnglish ? "Collar" : "项圈";
                break;
            case 22:
                type = PlatformAdaptManage.GetInstance.UseEnglish ? "Amulet" : "护符";
                break;
            case 23:
                type = PlatformAdaptManage.GetInstance.UseEnglish ? "Armor" : "防具";
                break;
            default:
                type = "";
                break;
        }
        return type;
    }


    /// <summary>
    /// 转换宠物装备信息
    /// </summary>
    /// <param name="go"></param>
    private void OnEquipToggleClick(Toggle go)
    {
        if (petList == null) {
            return;
        }

        // The slot is taken from the item's warp index, then the detail text is redrawn; the
        // toggle itself is handled by the ToggleGroup.
        int dataIndex = go.GetComponent<UIWarpContentItem>().Index;
        nowIndex_equip = (byte)dataIndex;
        ShowEquipInfo();

    }

    /// <summary>
    /// 关闭装备拓展页面
    /// </summary>
    public void CloseEquipPanel()
    {
        transform.Find("EquipInfoPanel").gameObject.SetActive(false);
        // After a change made inside the panel, closing it asks for the pet's data again instead
        // of recomputing stats locally.
        if (needUpdatePet) {
            //刷新宠物数据
            PetEnc.GetPetList(petList[nowIndex].uuid);
        }
    }

    /// <summary>
    /// 锻造宠物装备
    /// </summary>
    public void OnRecastClick()
    {
        if (petList == null) {
            return;
        }
        EquipmentInfo equip = curEquipList[nowIndex_equip];

        string text;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            // The dialog quotes both costs and the level after forging, the current level plus 10.
            text = string.Format("Forging consumes {0} Spirit, {1} Coins. Equipment {2} will become Lv {3}. Confirm?", EquipData.GetInstance.GetForgingPropCost(equip.id), EquipData.GetInstance.GetForgingCoinCost(equip.id), EquipData.GetInstance.GetEquipName(equip.id), EquipData.GetInstance.GetEquipLv(equip.id) + 10);
        }
        else
        {
            text = string.Format("本次锻造需要消耗装备之灵{0}个，仙币{1}个，锻造后装备{2}将变为{3}级，是否确认锻造？", EquipData.GetInstance.GetForgingPropCost(equip.id), EquipData.GetInstance.GetForgingCoinCost(equip.id), EquipData.GetInstance.GetEquipName(equip.id), EquipData.GetInstance.GetEquipLv(equip.id) + 10);
        }
        Global.GetInstance.Fairyland.UseItemPasswordSure(text, delegate (string inputPassword) {
            // The request names the slot by equipment type and the pet by uuid, not by list index.
            PetEnc.PetEquipForge(equip.type, petList[nowIndex].uuid);
        });
    }
    /// <summary>
    /// 锻造回调
    /// </summary>
    /// <param name="equipID"></param>
    public void OnForgeSuccess(short equipID)
    {
        EquipmentInfo equip = curEquipList[nowIndex_equip];

        // Updates the entry in place with the new id and its base stats from EquipData; refine
        // level, stones and skills are left as they were.
        equip.id = equipID;
        equip.mana = EquipData.GetInstance.GetMana(equipID);
        equip.hp = EquipData.GetInstance.GetHP(equipID);
        equip.mp = EquipData.GetInstance.GetMP(equipID);
        equip.attack = EquipData.GetInstance.GetAttack(equipID);
        equip.defence = EquipData.GetInstance.GetDefense(equipID);
        equip.speed = EquipData.GetInstance.GetSpeed(equipID);
        // Assigns the same list object to the pet so the main panel's equipment icons read the
        // forged item.
        petList[nowIndex].equipList = curEquipList;

        UpateEquipList();
        needUpdatePet = true;
        GameBase.Msg(string.Format("锻造成功！装备已经升级成{0},装备等级{1}", EquipData.GetInstance.GetEquipName(equipID), EquipData.GetInstance.GetEquipLv(equipID)), string.Format("Forge success! Equipment upgraded to {0}, Lv {1}", EquipData.GetInstance.GetEquipName(equipID), EquipData.GetInstance.GetEquipLv(equipID)));
        AudioManager.PlayAudio("Sound/Game/duanzao");
    }
    /// <summary>
    /// 精炼
    /// </summary>
    public void OnRefineClick()
    {
        if (petList == null) {
            return;
        }
        EquipmentInfo equip = curEquipList[nowIndex_equip];
        // Refining stops at REFINE_LEVEL_MAX.
        if (equip.refineLv >= REFINE_LEVEL_MAX) {
            GameBase.Msg("精炼已满级", "Refine Max Level");

            return;
        }

        string text;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            // Item cost is max((lv+1)*base*2/3, 1) with integer math, coins are (lv+1)*5000, and
            // the quoted bonus is the increase for one level. For lv 3 and base 6: 16 items, 20000
            // coins, +10.0%, matching the total moving from 15% to 25%.
            text = string.Format("Refining consumes {0} Soul, {1} Coins. Success Rate {3}%. Bonus increases {2:F1}%. Confirm?", Math.Max((equip.refineLv + 1) * EquipData.GetInstance.GetRefinePropCost(equip.id) * 2 / 3, 1), (equip.refineLv + 1) * 5000, (equip.refineLv + 1) * 2.5F, EquipmentLayer.GetRefineSucessRate(equip.refineLv) * 100d);
        }
        else
        {
            text = string.Format("本次精炼需要消耗装备之魂{0}个，仙币{1}个，成功率{3}%，精炼成功后，加成效果增加{2:F1}%，是否确认精炼？", Math.Max((equip.refineLv + 1) * EquipData.GetInstance.GetRefinePropCost(equip.id) * 2 / 3, 1), (equip.refineLv + 1) * 5000, (equip.refineLv + 1) * 2.5F, EquipmentLayer.GetRefineSucessRate(equip.refineLv) * 100d);
        }
        Global.GetInstance.Fairyland.UseItemPasswordSure(text, delegate (string inputPassword) {
            PetEnc.PetEquipRefine(equip.type, petList[nowIndex].uuid);
        }, false, null);
    }

    /// <summary>
    /// 精炼转移
    /// </summary>
    public void OnTransferClick()
    {
        if (petList == null)
        {
            return;
        }
        EquipmentInfo equip = curEquipList[nowIndex_equip];
        // Only equipment refined to level 5 or higher may transfer.
        if (equip.refineLv < 5)
        {
            GameBase.Msg("精炼5级后才能转移", "Refine Lv 5 required to transfer");
            return;
        }
        GameBase.CreateDialog((DialogLayer dl) => {
            dl.SetContent(PlatformAdaptManage.GetInstance.UseEnglish ? "Transfer Refine" : "精炼转移", PlatformAdaptManage.GetInstance.UseEnglish ? "Select target pet" : "请选择要转移到的目标宠物");
            // Lists every other pet as a target, skipping the current one by uuid.
            foreach (HomePet pet in petList)
            {
                if (pet.uuid == petList[nowIndex].uuid)
                {
                    continue;
                }
                string petname = PlatformAdaptManage.GetInstance.UseEnglish ? pet.name + " (Lv" + pet.level.ToString() + ")" : pet.name + "(" + pet.level.ToString() + "级)";
                dl.AddOption(petname, () =>
                {
                    // The foreach variable is captured per iteration, so each option transfers to
                    // its own pet.
                    OnTransfer(petList[nowIndex], pet, equip);
                });
            }
        });
    }

    private void OnTransfer(HomePet from, HomePet to, EquipmentInfo equip)
    {
        // The slot type comes from EquipData for the equipment id rather than from equip.type.
        byte equipType = EquipData.GetInstance.GetEquipType(equip.id);
        string content;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            // The dialog states the outcome: the source drops to 0 and the target gets one level
            // less, so 7 becomes 6.
            content = string.Format("Transfer {0}'s {1} (Refine Lv {2}) to {3}'s {1}. Origin Refine becomes 0, Target Refine becomes {4}. Cost 1 Soul. Confirm?", from.name, EquipmentTypeToString(equipType), equip.refineLv, to.name, equip.refineLv - 1);
        }
        else
        {
            content = string.Format("将{0}的{1}(强化{2}级)转移至{3}的{1}，转移后{0}的{1}强化等级将变为0，{3}的{1}强化等级将变为{4}，本次转移需要1个装备之魂，你确定要转移吗？", from.name, EquipmentTypeToString(equipType), equip.refineLv, to.name, equip.refineLv - 1);
        }
        Global.GetInstance.Fairyland.UseItemPasswordSure(content, delegate (string inputPassword) {
            PetEnc.PetEquipTransfer(equipType, from.uuid, to.uuid);
        }, false, null);
    }

    public void OnRefineSuccess(short equipID, int refineLv)
    {
        EquipmentInfo equip = curEquipList[nowIndex_equip];
        string str, strEnglish;
        // Success is judged by comparing the cached level with the reply; equal levels mean the
        // attempt failed.
        if (equip.refineLv == refineLv)
        {
            str = string.Format("精炼失败，精炼等级不变，{0}当前精炼等级{1}级。", EquipData.GetInstance.GetEquipName(equipID), refineLv);
            strEnglish = string.Format("Refine failed. Level unchanged. {0} Refine Lv is {1}.", EquipData.GetInstance.GetEquipName(equipID), refineLv);
            AudioManager.PlayAudio("Sound/Game/jinglianshibai");
        }
        else
        {
            // The success text shows the bonus gained by reaching refineLv, refineLv * 2.5;
            // reaching 4 gives 10.0%.
            str =  string.Format("精炼成功!精炼等级+1，加成效果增加加{0:F1}%，{1}({2}级)当前精炼等级{3}", refineLv * 2.5F, EquipData.GetInstance.GetEquipName(equipID), EquipData.GetInstance.GetEquipLv(equipID), refineLv);
            strEnglish = string.Format("Refine success! Lv +1, Bonus +{0:F1}%. {1} (Lv {2}) Refine Lv {3}", refineLv * 2.5F, EquipData.GetInstance.GetEquipName(equipID), EquipData.GetInstance.GetEquipLv(equipID), refineLv);
            AudioManager.PlayAudio("Sound/Game/jinglian");
        }

        // The id and level are applied after the message is built, because the failure check above
        // needs the old level.
        equip.id = equipID;
        equip.refineLv = (byte)refineLv;

        UpateEquipList();
        needUpdatePet = true;
        GameBase.Msg(str, strEnglish);
    }

    public void OnTransferSuccess(string to)
    {
        EquipmentInfo equip = curEquipList[nowIndex_equip];
        // Finds the target pet in petList by uuid and sets its equipment in the same slot index to
        // the source level minus one.
        foreach (HomePet pet in petList)
        {
            if (pet.uuid == to)
            {
                pet.equipList[nowIndex_equip].refineLv = (byte)(equip.refineLv - 1);
                break;
            }
        }
        // The source is zeroed only after its level was read for the target.
        equip.refineLv = 0;
        UpateEquipList();
        needUpdatePet = true;
        GameBase.Msg("精炼转移成功", "Refine transfer successful");
    }

    private float RefineEffectFun()
    {
        // The total bonus grows as a triangle: 2.5% times lv(lv+1)/2. Level 1 gives 2.5, level 2
        // gives 7.5, level 4 gives 25.
        EquipmentInfo equip = curEquipList[nowIndex_equip];
        return (1 + equip.refineLv) * 2.5f * equip.refineLv / 2;
    }

    /// <summary>
    /// 镶嵌方法
    /// </summary>
    public void OnInlayClick()
    {
        if (petList == null) {
            return;
        }
        // The password is asked before the stone dialog opens, so it is not asked again after a
        // stone is picked.
        Global.GetInstance.Fairyland.UseItemPasswordSure(null, delegate (string pwd) {
            GameBase.CreateDialog((DialogLayer dl) => {
                EquipmentInfo equip = curEquipList[nowIndex_equip];
                dl.SetContent(PlatformAdaptManage.GetInstance.UseEnglish ? "Inlay" : "镶嵌", PlatformAdaptManage.GetInstance.UseEnglish ? "Select Soul Stone type" : "请选择要镶嵌的魂石类型");
                // One option is added for each stone type allowed on this equipment.
                foreach (int itemID in EquipData.GetInstance.GetSetSengokuID(equip.id)) {
                    string itemName = HomeItemData.GetInstance.GetItemName(itemID);
                    dl.AddOption(itemName, () => {
                        // Stones of only one type may be on an item: if it already has stones and
                        // none of this id, the choice is refused.
                        if (equip.sengoku.Count > 0 && !equip.sengoku.Exists(x => x.id == itemID)) {
                            GameBase.Msg("一件装备只能镶嵌同一种魂石", "Can only inlay same type of Soul Stone");
                            return;
                        }

                        // The next stone level is one above the existing stone of this id, or 1
                        // for a new stone.
                        int setLevel = 1;
                        SengokuInfo sengoku = equip.sengoku.Find(x => x.id == itemID);
                        if (sengoku != null) {
                            setLevel = sengoku.level + 1;
                        }
                        //计算镶嵌加成文字
                        int effectValue = HomeItemData.GetInstance.GetEffectValue(itemID);
                        // The effect is multiplied by level; ids from 10014 up are shown as tenths
                        // of a percent, so 15 at level 2 reads "3%".
                        effectValue = setLevel * effectValue;
                        string equipText = effectValue.ToString();
                        if (itemID >= 10014) {
                            equipText = (effectValue * 0.1).ToString() + "%";
                        }

                        // The coin cost depends on the equipment's total inlay level, not on the
                        // stone chosen.
                        int demand = EquipSetData.GetInstance.GetSetMoney(equip.setLevel);
                        int homecoin = Global.GetInstance.Fairyland.HomeCoin;

                        string content;
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {                            
                            content = string.Format("Inlay <color=red>{0}</color> adds {6}{1};\nCost <color=red>{2}</color> {0} and <color=red>{3}</color> Immortal Coins. You have {4} {0} and {5} Immortal Coins. Confirm?", itemName, EquipmentLayer.SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(itemID)), EquipSetData.GetInstance.GetSetNumber(equip.setLevel), demand.ToString(), Global.GetInstance.Fairyland.GetBagItemNum(itemID), homecoin.ToString(), equipText);
                        }
                        else
                        {
                            // The Chinese text shows amounts over 10000 in units of 万, for example
                            // 25000 as "2.5万".
                            content = string.Format("镶嵌<color=red>{0}</color>后增加{6}{1}；\n本次镶嵌需要<color=red>{2}</color>个{0}和<color=red>{3}</color>仙币，你拥有{4}{0}和{5}仙币，是否确定镶嵌？", itemName, EquipmentLayer.SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(itemID)), EquipSetData.GetInstance.GetSetNumber(equip.setLevel), demand > 10000 ? (demand / 10000F).ToString() + "万" : demand.ToString(), Global.GetInstance.Fairyland.GetBagItemNum(itemID), homecoin > 10000 ? (homecoin / 10000F).ToString() + "万" : homecoin.ToString(), equipText);
                        }
                        GameBase.CreateMakeSure(content, () => {
                            PetEnc.PetEquipInlay(equip.type, petList[nowIndex].uuid, itemID);
                        });
                    });
                }
                
            }, false);
        }, false, null);
    }

    /// <summary>
    /// 镶嵌成功
    /// </summary>
    /// <param name="actionResult"></param>
    public void OnInlaySuccess(ActionResult actionResult)
    {
        EquipmentInfo equip = curEquipList[nowIndex_equip];
        // Takes the new total inlay level from the reply, and the stone's uuid from the first
        // child record.
        equip.setLevel = (byte)actionResult["EquipInlayLv"];
        string uuid = (string)((ActionResult[])actionResult["Children_1"])[0]["PropUUID"];
        SengokuInfo info = equip.FindEquipSengokuByUUID(uuid);
        // An existing stone with that uuid goes up one level; otherwise a new level-1 stone is
        // added whose id is the uuid parsed as int, so the uuid must be numeric.
        if (info != null) {
            info.setLevelAndValue((byte)(info.level + 1));
        }
        else {
            SengokuInfo sengokuInfo = new SengokuInfo();
            sengokuInfo.uuid = uuid;
            sengokuInfo.id = int.Parse(uuid);
            sengokuInfo.setLevelAndValue(1);
            equip.AddSengoku(sengokuInfo);
        }

        UpateEquipList();
        needUpdatePet = true;
        GameBase.Msg("镶嵌成功", "Inlay successful");
    }

    /// <summary>
    /// 转换方法
    /// </summary>
    public void OnStoneTransferClick()
    {
        if (petList == null) {
            return;
        }
        EquipmentInfo equip = curEquipList[nowIndex_equip];

        // Conversion needs at least two allowed stone types; otherwise there is nothing to convert
        // to.
        List<int> setList = EquipData.GetInstance.GetSetSengokuID(equip.id);
        if (setList.Count < 2) {
            GameBase.Msg("没有可以转换的魂石", "No Soul Stones to convert");
            return;
        }

        GameBase.CreateDialog((DialogLayer dl) => {
            dl.SetContent(PlatformAdaptManage.GetInstance.UseEnglish ? "Convert Soul Stone" : "转换魂石", PlatformAdaptManage.GetInstance.UseEnglish ? "Select Soul Stone to convert" : "请选择要转换的魂石");

            for (byte i = 0; i < equip.sengoku.Count; i++) {
                // idx is a per-iteration copy of the stone's position, and becomes sengokuIndex
                // when chosen.
                byte idx = i;
                SengokuInfo sengokuInfo = equip.sengoku[i];
                string itemName = HomeItemData.GetInstance.GetItemName(sengokuInfo.id);
                dl.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Lv " + sengokuInfo.level.ToString() + " " + itemName : sengokuInfo.level.ToString() + "级" + itemName, () => {
                    // The targets are the allowed types other than the chosen stone's type.
                    List<int> targetList = setList.FindAll(x => x != sengokuInfo.id);
                    if (targetList == null || targetList.Count == 0) {
                        GameBase.Msg("没有可以转换的魂石", "No Soul Stones to convert");
                        return;
                    }
                    sengokuIndex = idx;
                    // A single target is confirmed directly; several targets open a second dialog
                    // first, and targetid is set on the path taken.
                    if (targetList.Count == 1) {
                        targetid = targetList[0];
                        string content;
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            content = string.Format("Conversion reduces level by 1. Confirm convert <color=red>{0}</color> <color=red>Lv {1} {2}</color> to <color=red>{3}</color>?", EquipData.GetInstance.GetEquipName(equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));
                        }
                        else
                        {
                            content = string.Format("转换魂石后镶嵌等级减1，你确定要将<color=red>{0}</color>上的<color=red>{1}</color>级<color=red>{2}</color>转换为<color=red>{3}</color>吗？", EquipData.GetInstance.GetEquipName(equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));
                        }
                        Global.GetInstance.Fairyland.UseItemPasswordSure(content, (string inputPassword) => {
                            PetEnc.PetEquipStoneTransfer(sengokuInfo.id, targetid, equip.type, petList[nowIndex].uuid);
                        });
                    }
                    else {
                        GameBase.CreateDialog((DialogLayer layer) => {
                            layer.SetContent(PlatformAdaptManage.GetInstance.UseEnglish ? "Select Target" : "选择目标魂石", PlatformAdaptManage.GetInstance.UseEnglish ? "Select target type" : "请选择要转换的目标魂石类型");
                            for(int k = 0; k < targetList.Count; k++) {
                                int target = targetList[k];
                                layer.AddOption(HomeItemData.GetInstance.GetItemName(target), () => {

                                    targetid = target;
                                    string content;
                                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                                    {
                                        content = string.Format("Conversion reduces level by 1. Confirm convert <color=red>{0}</color> <color=red>Lv {1} {2}</color> to <color=red>{3}</color>?", EquipData.GetInstance.GetEquipName(equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));
                                    }
                                    else
                                    {
                                        content = string.Format("转换魂石后镶嵌等级减1，你确定要将<color=red>{0}</color>上的<color=red>{1}</color>级<color=red>{2}</color>转换为<color=red>{3}</color>吗？", EquipData.GetInstance.GetEquipName(equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));
                                    }
                                    Global.GetInstance.Fairyland.UseItemPasswordSure(content, (string inputPassword) => {
                                        PetEnc.PetEquipStoneTransfer(sengokuInfo.id, targetid, equip.type, petList[nowIndex].uuid);
                                    });
                                });
                            }
                        });
                    }
                });
            }            
        });
    }

    public void OnStoneTransferSuccess(ActionResult actionResult)
    {
        EquipmentInfo equip = curEquipList[nowIndex_equip];
        // The source stone is found by the index saved when the dialog ran, so the stone list must
        // be unchanged since then; it is then removed by uuid.
        SengokuInfo oldSet = equip.sengoku[sengokuIndex];
        equip.RemoveSengoku(oldSet.uuid);

        SengokuInfo newSet = equip.sengoku.Find(x => x.id == targetid);
        if (newSet != null) {
            // Merging into an existing target stone gives old + existing - 1 levels, at least 1.
            // For example 3 and 2 give 4.
            int level = oldSet.level + newSet.level - 1;
            if (level < 1) { level = 1; }
            newSet.setLevelAndValue((byte)level);

            // The total inlay level is recomputed as the sum of the remaining stone levels.
            byte setMax = 0;
            foreach (SengokuInfo sengoku in equip.sengoku) {
                setMax += sengoku.level;
            }
            equip.setLevel = setMax;
        }
        else {
            newSet = new SengokuInfo();
            newSet.id = targetid;
            newSet.uuid = targetid.ToString();
            newSet.equipType = equip.type;

            // A new target stone starts at the old level minus one, raised to 1, so a level-1
            // stone stays at level 1.
            int level = oldSet.level - 1;
            if (level < 1) { level = 1; }
            newSet.setLevelAndValue((byte)level);
            equip.sengoku.Add(newSet);
            byte setMax = 0;
            foreach (SengokuInfo sengoku in equip.sengoku) {
                setMax += sengoku.level;
            }
            equip.setLevel = setMax;
        }
        UpateEquipList();
        needUpdatePet = true;

        GameBase.Msg("魂石转换成功", "Soul Stone conversion successful");
    }

    /// <summary>
    /// 技能方法(打开技能界面)
    /// </summary>
    public void OnPreChangeSkillClick()
    {
        if (petList == null) {
            return;
        }
        EquipmentInfo equip = curEquipList[nowIndex_equip];
        // The slot type comes from EquipData so the skill list scene can show the pool for this
        // slot.
        byte equipType = EquipData.GetInstance.GetEquipType(equip.id);
        GameEnvironment.GetInstance.LoadScene("PetSkillList", false, false, (GameObject go) => {
            // The scene gets the current wishes and the miss counter. Its callback sends the first
            // two chosen ids as the new wishes.
            go.GetComponent<PetSkillListLayer>().SetWishSkill(equipType, equip.petWishSkill[0], equip.petWishSkill[1], equip.notWishSkillTimes, (List<int> list) => {
                PetEnc.PetEquipWish(equipType, petList[nowIndex].uuid, list[0], list[1]);
            });
        });
    }

    public void OnChangeSkillClick()
    {
        if(petList == null)
        {
            return;
        }
        EquipmentInfo equip = curEquipList[nowIndex_equip];

        // Remaining single-skill results before two skills are guaranteed. For example,
        // singleSkillTimes 9 leaves 3; at 12 or more, this reroll is guaranteed.
        int needSingleTimes = 12 - equip.singleSkillTimes;
        // When the wish counter reaches 36, a warning listing the current wishes is put in front
        // of the confirm text.
        int notWishNum = 36 - equip.notWishSkillTimes;
        string wishSkillTips = null;
        if (notWishNum <= 0) {
            if (UseEnglish)
            {
                wishSkillTips = "Wish value has been reached the maximum. Please carefully check the skill you are currently wishing for: ";
                if (equip.petWishSkill[0] != 0 && equip.petWishSkill[1] != 0) {
                    wishSkillTips += SkillData.GetInstance.GetName(equip.petWishSkill[0]) + ", " + SkillData.GetInstance.GetName(equip.petWishSkill[1]) + ". ";
                }
                else {
                    wishSkillTips += "No wishing skills. ";
                }
            }
            else
            {
                wishSkillTips = "许愿值已满，请仔细核对当前许愿的技能：";
                if (equip.petWishSkill[0] != 0 && equip.petWishSkill[1] != 0) {
                    wishSkillTips += SkillData.GetInstance.GetName(equip.petWishSkill[0]) + "，" + SkillData.GetInstance.GetName(equip.petWishSkill[1]) + "。";
                }
                else {
                    wishSkillTips += "未许愿。";
                }
            }
        }
        // Replacing is offered only when both a current skill and a pending rolled skill exist;
        // otherwise the reroll (mode 0) is confirmed directly.
        if (equip.petSkill[0] == 0 || equip.petTempSkill[0] == 0) {
            string content;
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                content = string.Format("{2}Reroll consumes {0} Spirit. Skills will be reset (Max 2). {1}. Confirm?", EquipData.GetInstance.GetChangePropCost(equip.id), needSingleTimes <= 0 ? "This reroll will definitely result in the appearance of two skills" : "After reappearing" + needSingleTimes.ToString() + " times with one skill, the next reroll will definitely result in the appearance of two skills.", wishSkillTips);
            }
            else
            {
                content = string.Format("{2}本次转换需要消耗装备之魄{0}个，转换后装备技能会随机重置，最多2个技能，{1}，是否确定进行转换？", EquipData.GetInstance.GetChangePropCost(equip.id), needSingleTimes <= 0 ? "本次转换必定出现2个技能" : "再出现" + needSingleTimes.ToString() + "次单技能后，下次转换必定出现2个技能",wishSkillTips);
            }
            Global.GetInstance.Fairyland.UseItemPasswordSure(content, delegate (string inputPassword) {
                PetEnc.PetEquipChange(equip.type, petList[nowIndex].uuid, 0);
            }, false, null);
        }
        else {
            GameBase.CreateMakeSelect((MakeSelectLayer ms) => {
                string skill1 = SkillData.GetInstance.GetName(equip.petTempSkill[0]);
                if (equip.petTempSkill[1] > 0)
                {
                    skill1 += (PlatformAdaptManage.GetInstance.UseEnglish ? ", " : "、") + SkillData.GetInstance.GetName(equip.petTempSkill[1]);
                }
                string skill2 = SkillData.GetInstance.GetName(equip.petSkill[0]);
                if (equip.petSkill[1] > 0) {
                    skill2 += (PlatformAdaptManage.GetInstance.UseEnglish ? ", " : "、") + SkillData.GetInstance.GetName(equip.petSkill[1]);
                }

                ms.SetContent(PlatformAdaptManage.GetInstance.UseEnglish ? "Got new skill " + skill1 + ", replace old " + skill2 + "?" : "当前新获得技能" + skill1 + "，是否要替换原技能" + skill2);
                // Replace sends mode 1 and reroll sends mode 0, each behind its own password
                // prompt.
                ms.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Replace" : "替换技能", delegate () {
                    Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? "Confirm replace with new skill?" : "你确定要使用新技能替换原技能吗？", delegate (string inputPassword) {
                        PetEnc.PetEquipChange(equip.type, petList[nowIndex].uuid, 1);
                    }, false, null);
                });
                ms.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Reroll" : "重新转换", delegate () {
                    string content;
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        content = string.Format("{2}Reroll consumes {0} Spirit. Skills will be reset (Max 2). {1}. Confirm?", EquipData.GetInstance.GetChangePropCost(equip.id), needSingleTimes <= 0 ? "This reroll will definitely result in the appearance of two skills" : "After reappearing" + needSingleTimes.ToString() + " times with one skill, the next reroll will definitely result in the appearance of two skills.", wishSkillTips);
                    }
                    else
                    {
                        content = string.Format("{2}本次转换需要消耗装备之魄{0}个，转换后装备技能会随机重置，最多2个技能，{1}，是否确定进行转换？", EquipData.GetInstance.GetChangePropCost(equip.id), needSingleTimes <= 0 ? "本次转换必定出现2个技能" : "再出现" + needSingleTimes.ToString() + "次单技能后，下次转换必定出现2个技能", wishSkillTips);
                    }
                    Global.GetInstance.Fairyland.UseItemPasswordSure(content, delegate (string inputPassword) {
                        PetEnc.PetEquipChange(equip.type, petList[nowIndex].uuid, 0);
                    }, false, null);
                });
            });
        }
    }
    /// <summary>
    /// 转换技能反馈
    /// </summary>
    public void OnChangeSuccess(byte action, int skill1, int skill2, int wishSkill1, int wishSkill2, byte singleSkillTimes, byte notWishSkillTimes)
    {
        // The wish ids and both counters are taken from the reply whatever the action.
        curEquipList[nowIndex_equip].petWishSkill[0] = wishSkill1;
        curEquipList[nowIndex_equip].petWishSkill[1] = wishSkill2;
        curEquipList[nowIndex_equip].singleSkillTimes = singleSkillTimes;
        curEquipList[nowIndex_equip].notWishSkillTimes = notWishSkillTimes;
        // Action 0 stores the rolled skills as pending; they take effect only after a replace. A
        // second chime plays when two skills were rolled.
        if (action == 0) {
            curEquipList[nowIndex_equip].petTempSkill = new int[] { skill1, skill2 };

            string skill = "";
            string skillEnglish = "";
            if (skill1 != 0) {
                skill = string.Format("获得技能{0}", SkillData.GetInstance.GetName(skill1));
                skillEnglish = string.Format("Gained skill {0}", SkillData.GetInstance.GetName(skill1));
            }
            if (skill2 != 0) {
                skill += string.Format("，{0}", SkillData.GetInstance.GetName(skill2));
                skillEnglish += string.Format(", {0}", SkillData.GetInstance.GetName(skill2));
            }
            GameBase.Msg(string.Format("转换成功，{0}，替换技能后生效", skill), string.Format("Change success. {0}. Effective after replace.", skillEnglish));
            AudioManager.PlayAudio("Sound/Game/CastCover");
            if (skill1 != 0 && skill2 != 0) {
                AudioManager.PlayAudio("Sound/Game/fubenjiangli");
            }
        }
        else if (action == 1) {

            // Action 1 commits the rolled skills and clears the pending pair. The main skill panel
            // is redrawn because equipment skills feed equipSkillList.
            curEquipList[nowIndex_equip].petSkill = new int[] { skill1, skill2 };
            curEquipList[nowIndex_equip].petTempSkill = new int[2];
            UpateEquipList();

            GameObject go = transform.Find("Bg/PetMainPanel/skillPanel").gameObject;
            RefreshSkillIcon(go);
            ShowSkillIcon(go);

            needUpdatePet = true;
            GameBase.Msg("技能替换成功", "Skill replaced successfully");
        }
        else if (action == 2) {
            // Action 2 applies the skills at once, with no pending step, then redraws and
            // announces like action 0.
            curEquipList[nowIndex_equip].petSkill = new int[] { skill1, skill2 };

            UpateEquipList();

            GameObject go = transform.Find("Bg/PetMainPanel/skillPanel").gameObject;
            RefreshSkillIcon(go);
            ShowSkillIcon(go);

            needUpdatePet = true;
            string skill = "";
            string skillEnglish = "";
            if (skill1 != 0) {
                skill = string.Format("获得技能{0}", SkillData.GetInstance.GetName(skill1));
                skillEnglish = string.Format("Gained skill {0}", SkillData.GetInstance.GetName(skill1));
            }
            if (skill2 != 0) {
                skill += string.Format("，{0}", SkillData.GetInstance.GetName(skill2));
                skillEnglish += string.Format(", {0}", SkillData.GetInstance.GetName(skill2));
            }
            GameBase.Msg(string.Format("转换成功，{0}", skill), string.Format("Change success. {0}", skillEnglish));
            AudioManager.PlayAudio("Sound/Game/CastCover");
            if (skill1 != 0 && skill2 != 0) {
                AudioManager.PlayAudio("Sound/Game/fubenjiangli");
            }
        }
    }

    public void OnWishSuccess(int wishSkill1, int wishSkill2)
    {
        // Only the wishes and a message change; the counters are left as they were.
        curEquipList[nowIndex_equip].petWishSkill[0] = wishSkill1;
        curEquipList[nowIndex_equip].petWishSkill[1] = wishSkill2;
        string skill1 = SkillData.GetInstance.GetName(wishSkill1);
        string skill2 = SkillData.GetInstance.GetName(wishSkill2);
        GameBase.Msg("许愿成功，当前许愿技能为：" + skill1 + "，" + skill2, "Wishing successfully, current wishing skills are: " + skill1 + ", " + skill2);
    }

    //连续指针方法添加
    public override void AddComponentTts()
    {
        // These locals are captured by the lambdas below. Closures capture the variable, not its
        // value, so callbacks that run later see the ids assigned further down, even those used
        // before their assignment.
        int part1DetailMenuId = 0;
        part6DetailMenuId = 0;
        int part7DetailMenuId = 0;
        int part11MenuId = 0;
        part10MenuId = 0;
        int part8TextMenuId = 0;

        //宠物选择方法
        petListMenuId = CreateMainDynamicElement("宠物", "Pet", (DGCallbackParams param) => {
            // Speaks one pet: name, level, "Mutated" for ids 1001-8999, and the battle, practice
            // or rest state.
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText) {
                string result;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    result = string.Format("{0}, Level {1}, {2}{3}", petList[param.Index].name, petList[param.Index].level, petList[param.Index].id > 1000 && petList[param.Index].id < 9000 ? "Mutated, " : "", petList[param.Index].isBattle ? "Fighting" : (petList[param.Index].isPratice ? "Practicing" : "Resting"));
                }
                else
                {
                    result = string.Format("{0}、等级{1}、{2}{3}", petList[param.Index].name, petList[param.Index].level, petList[param.Index].id > 1000 && petList[param.Index].id < 9000 ? "变异、" : "", petList[param.Index].isBattle ? "出战中" : (petList[param.Index].isPratice ? "练功中" : "未出战"));
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(result, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
            }
            //如果这个元素的回调类型是 激活方法，激活宠物选择列表中的第几个宠物，并且跳转到下一个子菜单  
            else if (param.Type == ActionCallBackUpdate.Update_cb_function) {
                // Activating an item selects that pet, checks its toggle and moves the cursor into
                // the detail menu.
                OnPetToggleClick(petItemList[param.Index]);
                petItemList[param.Index].isOn = true;//设置radioView 为相应的值
                JumpToLayer(part1DetailMenuId, 0, ScreenArea.Screen_PartI, true);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_DownAction) {
                // Going down from the list stops speech after 0.1 seconds and destroys the layer.
                AnimationMethod.GetInstance.DoInTime(() => {
                    PlatformAdaptManage.GetInstance.StopTextSoundPlay();
                }, 0.1f);
                Destroy(gameObject);
            }
        }, petItemList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, petUIUIWarpContent);

        //选择宠物栏后面的文字的提示
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // The count label speaks the current cap, and activating it runs OnExtendClick.
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Pet capacity limit {0}, click to upgrade", Global.GetInstance.Fairyland.OwnPetMaxNum) : string.Format("宠物携带数量上限{0}，点击提升", Global.GetInstance.Fairyland.OwnPetMaxNum);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                OnExtendClick();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/petItemList/bagNum"));

        //增加部分2的子选择菜单
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI,null, null, GesturesElementControl.GEC_LR_SKIP);

        // Empty sub-layers for the aptitude popup, the equipment details, the equipment skills and
        // the property readout; their entries are added further down.
        part4DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        part6DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        
        part7DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        
        part8TextMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        //将子一级菜单内容改为选择事项，并且添加战斗禁用和休战方法
        CreateMenuElement(part1DetailMenuId,"", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                // Speaks the battle button's own label, so the words match the state ShowPetInfo
                // wrote.
                cb.SoundString = transform.Find("Bg/PetMainPanel/battleBtn/Text").GetComponent<Text>().text;
                
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                // Activating clicks the real button, which runs whatever handler the prefab wires
                // to it.
                transform.Find("Bg/PetMainPanel/battleBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/battleBtn").GetComponent<Button>(), default(GesturesElementControl), "宠物战斗状态和休战状态的切换，或停止练功中的宠物", "Switch between Fight/Rest state, or stop practicing pets.");


        //添加宠物属性菜单
        int petPropertyMenuId = CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // Speaks the whole property block in one line, reading life from the label so immortal
            // pets read the word.
            HomePet pet = petList[nowIndex];
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    cb.SoundString = string.Format("{0}, Lv {1}, HP {2}/{3}, MP {4}/{5}, Exp {6} Next {7}, Spirit {11}, Speed {8}, Atk {9}, Def {10}, Life {12}",
                    pet.name,
                    pet.level,
                    pet.xueqi, pet.xueqi,
                    pet.zhenqi, pet.zhenqi,
                    pet.exp, PetLevelData.GetInstance.GetUpExp(pet.level),
                    pet.speed,
                    pet.atk,
                    pet.def,
                    pet.lingli,
                    life.text);
                }
                else
                {
                    cb.SoundString = string.Format("{0}，等级{1}，血气{2}上限{3}，真气{4}上限{5}，经验{6}升级所需经验{7}，灵力{11}，速度{8}，攻击{9}，防御{10}，寿命{12}",
                    pet.name,
                    pet.level,
                    pet.xueqi, pet.xueqi,
                    pet.zhenqi, pet.zhenqi,
                    pet.exp, PetLevelData.GetInstance.GetUpExp(pet.level),
                    pet.speed,
                    pet.atk,
                    pet.def,
                    pet.lingli,
                    life.text);
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/propertyPanel"), default(GesturesElementControl));

        //宠物属性菜单里面的方法，属性有三级菜单设置，不能正常使用布局组件的设置方法改变上下文播报的内容
        #region
        CreateMenuElement(petPropertyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // The property entries below each speak one value and, where given, click the matching
            // button or call the matching handler.
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "{0}, Lv {1}" : "{0}，等级{1}", petList[nowIndex].name, petList[nowIndex].level);
            }
        }, ScreenArea.Screen_PartI, null, namelevel.transform, default(GesturesElementControl));
        CreateMenuElement(petPropertyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                OnAddStarClick(); 
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "{0} Stars, click to upgrade" : "{0}星，点击提升星级", petList[nowIndex].star);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/addStarBtn"), default(GesturesElementControl));
        CreateMenuElement(petPropertyMenuId,"改名", "Rename", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if(cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("Bg/PetMainPanel/propertyPanel/changeNameBtn").GetComponent<Button>().onClick.Invoke();
            }

        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/propertyPanel/changeNameBtn").GetComponent<Button>(),default(GesturesElementControl), "更改宠物名字", "Change pet name.");
        CreateMenuElement(petPropertyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "CP {0}" : "战斗力{0}", transform.Find("Bg/PetMainPanel/propertyPanel/Power/Text").GetComponent<Text>().text);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/propertyPanel/Power"), default(GesturesElementControl));
        CreateMenuElement(petPropertyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "HP {0}, Max HP {1}" : "血气{0}，血气上限{1}", petList[nowIndex].xueqi, petList[nowIndex].xueqi);
            }
        }, ScreenArea.Screen_PartI, null, xueqi.transform.parent.parent, default(GesturesElementControl));
        CreateMenuElement(petPropertyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "MP {0}, Max MP {1}" : "真气{0}，真气上限{1}", petList[nowIndex].zhenqi, petList[nowIndex].zhenqi);
            }
        }, ScreenArea.Screen_PartI, null, zhenqi.transform.parent.parent, default(GesturesElementControl));

        CreateMenuElement(petPropertyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if(cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("Bg/PetMainPanel/propertyPanel/addExpBtn").GetComponent<Button>().onClick.Invoke();
            }else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                // Remaining experience is the level threshold minus current experience; for
                // example 1200 - 300 speaks 900 needed.
                ushort level = petList[nowIndex].level;
                int expNow = petList[nowIndex].exp;
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                    int expForLevelUp = PetLevelData.GetInstance.GetUpExp(level) - expNow;
                    if (expForLevelUp >= 0) {
                        cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Exp {0}, Need {1} to upgrade, click to add exp" : "经验{0}，升级还需要经验{1},增加经验请按确定", expNow , expForLevelUp);
                    }
                    else {
                        cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Exp {0}, Max Lv reached, Exp overflow {1}, click to add exp" : "经验{0}，当前已经达到等级上限,当前经验已超过升级经验{1},增加经验请按确定",  -expNow, expForLevelUp);
                    }
                }
            }
        }, ScreenArea.Screen_PartI, null, exp.transform.parent.parent, default(GesturesElementControl), "喂食经验丹增加宠物经验", "Feed with Experience Pills to increase pet experience.");
        CreateMenuElement(petPropertyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                OnAddMolinExpClick();
            }
            else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                int molin = petList[nowIndex].molin;
                if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                    cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Demon Spirit Lv {0}, click to upgrade" : "魔灵等级{0},点击提升", molin);
                    }
                }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/propertyPanel/addmlBtn"), default(GesturesElementControl), "使用魔灵药水提升魔灵等级", "Use Demon Spirit Potion to increase Demon Spirit Lv.");

        CreateMenuElement(petPropertyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                OnResetMolinClick();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                    cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Reset Demon Spirit Level Button" : "重置魔灵等级按钮";
                }
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/propertyPanel/resetmlBtn"), default(GesturesElementControl), "重置魔灵等级到0", "Reset Demon Spirit Lv to 0.");

        CreateMenuElement(petPropertyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Spirit {0}" : "灵力{0}", petList[nowIndex].lingli);
            }
        }, ScreenArea.Screen_PartI, null, lingli.transform.parent, default(GesturesElementControl));
        CreateMenuElement(petPropertyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Atk {0}" : "攻击{0}", petList[nowIndex].atk);
            }
        }, ScreenArea.Screen_PartI, null, attack.transform.parent, default(GesturesElementControl));
        CreateMenuElement(petPropertyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Speed {0}" : "速度{0}", petList[nowIndex].speed);
            }
        }, ScreenArea.Screen_PartI, null, speed.transform.parent, default(GesturesElementControl));
        CreateMenuElement(petPropertyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                // Uses the inherited UseEnglish to pick the language of the toggle state speech.
                if (UseEnglish)
                {
                    cb.SoundString = "Decreasing speed toggle, " + (petList[nowIndex].speedDown ? "Selected" : "Not selected");
                    return;
                }
               cb.SoundString = "降低速度选择框，" + (petList[nowIndex].speedDown ? "已选择" : "未选择"); 
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                OnSpeedDownToggleClick();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/speedDownToggle"), default(GesturesElementControl));
        CreateMenuElement(petPropertyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Def {0}" : "防御{0}", petList[nowIndex].def);
            }
        }, ScreenArea.Screen_PartI, null, deffence.transform.parent, default(GesturesElementControl));
        CreateMenuElement(petPropertyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // Immortality is judged from the life label text, the same test OnFeedClick uses.
            bool isImortal = life.text == "永生" || life.text == "Immortal";
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("Bg/PetMainPanel/propertyPanel/feedBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if (isImortal) {
                    cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Immortal" : "永生");
                }
                else {
                    cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Life {0}, click to increase": "寿命{0}增加寿命请按确定", life.text);
                }
            }
        }, ScreenArea.Screen_PartI, null, life.transform.parent, default(GesturesElementControl), "增加宠物寿命，宠物战斗减少1点寿命，战斗中死亡减少10点寿命，神兽不用考虑寿命问题", "Increase pet life. Battle costs 1 life, death costs 10. Divine beasts are immortal.");
        CreateMenuElement(petPropertyMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("Bg/PetMainPanel/propertyPanel/addBtn").GetComponent<Button>().onClick.Invoke();
            }else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Alchemy {0}, click to increase" : "内丹{0}增加内丹请按确定", alchemy.text);
            }
        }, ScreenArea.Screen_PartI, null, alchemy.transform.parent, default(GesturesElementControl), "增加宠物内丹，可用于领悟内丹技能，宠物每场战斗减少2点内丹，内丹为0后内丹技能不再生效", "Increase Alchemy. Used to realize skills. Battle costs 2 points. Skills disabled at 0.");

        #endregion


        //宠物资质菜单方法
        part10MenuId = CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // Speaks all three aptitudes as current and maximum. Activating jumps to position 3 in
            // this sub-menu, the "select action on right" prompt.
            HomePet pet = petList[nowIndex];
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = string.Format("Pet Spirit Aptitude {0}/{1}, HP Aptitude {2}/{3}, Speed Aptitude {4}/{5}", pet.lingliGift, pet.lingliGiftMax, pet.xueqiGift, pet.xueqiGiftMax, pet.speedGift, pet.speedGiftMax);
                }
                else
                {
                    cb.SoundString = string.Format("宠物灵力资质{0}上限{1}宠物血气资质{2}上限{3}宠物速度资质{4}上限{5}", pet.lingliGift, pet.lingliGiftMax, pet.xueqiGift, pet.xueqiGiftMax, pet.speedGift, pet.speedGiftMax);
                }
            }else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                JumpToLayer(part10MenuId, 3, ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/zizhiPanel"), default(GesturesElementControl));

        CreateMenuElement(part10MenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            HomePet pet = petList[nowIndex];
            if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Pet Spirit Aptitude {0}, Max {1}" : "宠物灵力资质{0}，上限{1}", pet.lingliGift, pet.lingliGiftMax);
            }else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                // Speaks the range a maximum can roll: the table minimum and maximum, each plus
                // 300 per star. For example 1000-2000 at 2 stars gives 1600 to 2600.
                var petCell = GameEnvironment.GetInstance.GetTable<PetDataCell>().FindRecord((uint)pet.id);
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("灵力资质上限随机范围：{0}到{1}", petCell.mana_Min + pet.star * 300, petCell.mana_Max + pet.star * 300),
                    string.Format("Spirit Aptitude Max Range: {0} to {1}", petCell.mana_Min + pet.star * 300, petCell.mana_Max + pet.star * 300));
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/zizhiPanel/linglizizhi"), default(GesturesElementControl));
        CreateMenuElement(part10MenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            HomePet pet = petList[nowIndex];
            if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Pet HP Aptitude {0}, Max {1}" : "宠物血气资质{0}，上限{1}", pet.xueqiGift, pet.xueqiGiftMax);
            }else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                var petCell = GameEnvironment.GetInstance.GetTable<PetDataCell>().FindRecord((uint)pet.id);
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("血气资质上限随机范围：{0}到{1}", petCell.Hp_Min + pet.star * 300, petCell.Hp_Max + pet.star * 300),
                    string.Format("HP Aptitude Max Range: {0} to {1}", petCell.Hp_Min + pet.star * 300, petCell.Hp_Max + pet.star * 300));
            }
        }, ScreenArea.Screen_PartI, null, xueqizizhi.transform.parent, default(GesturesElementControl));
        CreateMenuElement(part10MenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            HomePet pet = petList[nowIndex];
            if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Pet Speed Aptitude {0}, Max {1}" : "宠物速度资质{0}，上限{1}" , pet.speedGift, pet.speedGiftMax);
            }else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                var petCell = GameEnvironment.GetInstance.GetTable<PetDataCell>().FindRecord((uint)pet.id);
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("速度资质上限随机范围：{0}到{1}", petCell.speed_Min + pet.star * 300, petCell.speed_Max + pet.star * 300),
                    string.Format("Speed Aptitude Max Range: {0} to {1}", petCell.speed_Min + pet.star * 300, petCell.speed_Max + pet.star * 300));
            }
        }, ScreenArea.Screen_PartI, null, speedzizhi.transform.parent, default(GesturesElementControl));
        CreateMenuElement(part10MenuId, "向右选择操作", "Select action on right", GesturesActionType.AT_SOUNDTEXT);
        CreateMenuElement(part10MenuId, "还童", "Rebirth", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/zizhiPanel/backLifeBtn").GetComponent<Button>(), default(GesturesElementControl), "重新生成宠物资质，宠物等级不变", "Regenerate Aptitude. Level remains.");
        // Clicks the increase button, which opens the popup, and moves the cursor into part4.
        CreateMenuElement(part10MenuId, "提升宠物资质", "Improve Aptitude", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("Bg/PetMainPanel/zizhiPanel/increaseBtn").GetComponent<Button>().onClick.Invoke();
                JumpToLayer(part4DetailMenuId, -1, ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/zizhiPanel/increaseBtn").GetComponent<Button>(), default(GesturesElementControl), "提升宠物资质", "Improve Pet Aptitude");
        
        //宠物装备菜单方法
        part11MenuId = CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                // Speaks the number of entries in the pet's equipment list.
                cb.SoundString = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Pet Equipment, {0} items" : "宠物装备栏，共{0}项", petList[nowIndex].equipList.Count);
            }else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/equipPanel"), default(GesturesElementControl), "宠物装备信息详情上滑进入", "Slide up for Pet Equipment details");
        int skillMenu = CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                // Entering the skill list hides any open detail popup first.
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Pet Skills, 10 items" : "宠物技能栏，共10项";
                GameEnvironment.GetInstance.transform.Find("Message/Detail").gameObject.SetActive(false);

            }else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/skillPanel"), default(GesturesElementControl), "宠物技能信息详情上滑进入", "Slide up for Pet Skill details");

        //宠物装备详情菜单
        CreateMenuElement(part6DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                // Speaks the equipment detail text with its markup and symbols removed by
                // GlobalMethod.
                cb.SoundString = GlobalMethod.GetRichTextString(GlobalMethod.ReplaceSymbol(transform.Find("EquipInfoPanel/Bg/PetMainPanel/propertyPanel/Text").GetComponent<Text>().text));
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                // Going down returns to the same slot in the equipment menu and closes the panel;
                // every entry in this layer does the same.
                JumpToLayer(part11MenuId, nowIndex_equip, ScreenArea.Screen_PartI, true);
                CloseEquipPanel();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("EquipInfoPanel/Bg/PetMainPanel/propertyPanel/Text"));
        CreateMenuElement(part6DetailMenuId, "锻造", "Forge", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("EquipInfoPanel/Bg/PetMainPanel/recastBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part11MenuId, nowIndex_equip, ScreenArea.Screen_PartI, true);
                CloseEquipPanel();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("EquipInfoPanel/Bg/PetMainPanel/recastBtn").GetComponent<Button>(), default(GesturesElementControl), "提升已选中宠物装备等级，并增加装备属性，需要消耗材料和仙币", "Upgrade equipment level and stats. Consumes materials and coins.");
        CreateMenuElement(part6DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = GlobalMethod.ReplaceSymbol(transform.Find("EquipInfoPanel/Bg/PetMainPanel/qhPanel/Text").GetComponent<Text>().text);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part11MenuId, nowIndex_equip, ScreenArea.Screen_PartI, true);
                CloseEquipPanel();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("EquipInfoPanel/Bg/PetMainPanel/qhPanel/Text"));
        CreateMenuElement(part6DetailMenuId, "精炼", "Refine", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("EquipInfoPanel/Bg/PetMainPanel/updateBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part11MenuId, nowIndex_equip, ScreenArea.Screen_PartI, true);
                CloseEquipPanel();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("EquipInfoPanel/Bg/PetMainPanel/updateBtn").GetComponent<Button>(), default(GesturesElementControl), "提升已选中宠物装备的强化等级，增加装备属性，需要消耗材料和仙币", "Refine equipment to increase stats. Consumes materials and coins.");
        CreateMenuElement(part6DetailMenuId, "精炼转移", "Refine Transfer", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("EquipInfoPanel/Bg/PetMainPanel/transferBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part11MenuId, nowIndex_equip, ScreenArea.Screen_PartI, true);
                CloseEquipPanel();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("EquipInfoPanel/Bg/PetMainPanel/transferBtn").GetComponent<Button>(), default(GesturesElementControl), "将强化等级转移至其他宠物的同部位装备，转移后强化等级-1", "Transfer refine level to another pet's same slot. Refine level -1.");
        CreateMenuElement(part6DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = GlobalMethod.ReplaceSymbol(transform.Find("EquipInfoPanel/Bg/PetMainPanel/inlayPanel/Text").GetComponent<Text>().text);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part11MenuId, nowIndex_equip, ScreenArea.Screen_PartI, true);
                CloseEquipPanel();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("EquipInfoPanel/Bg/PetMainPanel/inlayPanel/Text"));
        CreateMenuElement(part6DetailMenuId, "镶嵌", "Inlay", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("EquipInfoPanel/Bg/PetMainPanel/inlayBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part11MenuId, nowIndex_equip, ScreenArea.Screen_PartI, true);
                CloseEquipPanel();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("EquipInfoPanel/Bg/PetMainPanel/inlayBtn").GetComponent<Button>(), default(GesturesElementControl), "将魂石镶嵌到装备上，增加装备属性", "Inlay Soul Stone to equipment.");
        CreateMenuElement(part6DetailMenuId, "转换魂石", "Convert Stone", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("EquipInfoPanel/Bg/PetMainPanel/stoneTransferBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part11MenuId, nowIndex_equip, ScreenArea.Screen_PartI, true);
                CloseEquipPanel();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("EquipInfoPanel/Bg/PetMainPanel/stoneTransferBtn").GetComponent<Button>(), default(GesturesElementControl), "转换已经镶嵌的魂石", "Convert inlaid Soul Stone.");
        CreateMenuElement(part6DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            int skillCount = 0;
            // Counts the first two skill ids. Activating enters the skill readout only when at
            // least one exists.
            if (curEquipList[nowIndex_equip].petSkill[0] != 0) {
                skillCount++;
            }
            if (curEquipList[nowIndex_equip].petSkill[1] != 0) {
                skillCount++;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                string result;
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    result = string.Format("{0} has {1} skills", EquipData.GetInstance.GetEquipName(curEquipList[nowIndex_equip].id), skillCount);
                } else {
                    result = string.Format("{0}上共有{1}个装备技能", EquipData.GetInstance.GetEquipName(curEquipList[nowIndex_equip].id), skillCount);
                }
                cb.SoundString = result;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                if (skillCount > 0) {
                    JumpToLayer(part7DetailMenuId, -1, ScreenArea.Screen_PartI, true);
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part11MenuId, nowIndex_equip, ScreenArea.Screen_PartI, true);
                CloseEquipPanel();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("EquipInfoPanel/Bg/PetMainPanel/skillPanel"));
        CreateMenuElement(part6DetailMenuId, "转换技能", "Reroll Skill", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("EquipInfoPanel/Bg/PetMainPanel/changeBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part11MenuId, nowIndex_equip, ScreenArea.Screen_PartI, true);
                CloseEquipPanel();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("EquipInfoPanel/Bg/PetMainPanel/changeBtn").GetComponent<Button>(), default(GesturesElementControl), "转换装备技能，能重置宠物装备技能，需要消耗材料和仙币", "Reroll equipment skills. Resets skills. Consumes materials and coins.");
        CreateMenuElement(part6DetailMenuId, "转换技能许愿", "Reroll Skill Wish", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("EquipInfoPanel/Bg/PetMainPanel/preChangeBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part11MenuId, nowIndex_equip, ScreenArea.Screen_PartI, true);
                CloseEquipPanel();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("EquipInfoPanel/Bg/PetMainPanel/preChangeBtn").GetComponent<Button>(), default(GesturesElementControl), "查看转换此装备可能获得的技能并许愿", "Preview potential skills from reroll and wish.");

        //宠物装备技能详情菜单
        CreateMenuElement(part7DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                int[] skills = curEquipList[nowIndex_equip].petSkill;
                if (skills[0] != 0) {
                    cb.SoundString = SkillData.GetInstance.GetName(skills[0]) + SkillData.GetInstance.GetDec(skills[0]);
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part6DetailMenuId, GetCurrentSound(part6DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("EquipInfoPanel/Bg/PetMainPanel/skillPanel/SkillItem1"));
        CreateMenuElement(part7DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                int[] skills = curEquipList[nowIndex_equip].petSkill;
                // With no second skill, the cursor is sent back to the first entry instead of
                // speaking an empty slot.
                if (skills[1] != 0) {
                    cb.SoundString = SkillData.GetInstance.GetName(skills[1]) + SkillData.GetInstance.GetDec(skills[1]);
                    return;
                }
                JumpToLayer(part7DetailMenuId, 0, ScreenArea.Screen_PartI, true);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part6DetailMenuId, GetCurrentSound(part6DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("EquipInfoPanel/Bg/PetMainPanel/skillPanel/SkillItem2"));

        //宠物属性播报菜单
        for (int i = 0; i < 10; i++) {
            int index = i;
            // Ten readout entries, one per index from 0 to 9, each speaking a single property of
            // the current pet.
            CreateMenuElement(part8TextMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                    HomePet pet = petList[nowIndex];
                    string result = string.Empty;
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        if (index == 0)
                        {
                            result = "Name " + pet.name;
                        }
                        else if (index == 1)
                        {
                            result = "Level " + pet.level.ToString();
                        }
                        else if (index == 2)
                        {
                            result = string.Format("Exp {0}, Next Lv Need {1}", pet.exp, PetLevelData.GetInstance.GetUpExp(pet.level));
                        }
                        else if (index == 3)
                        {
                            result = "Spirit " + pet.lingli.ToString();
                        }
                        else if (index == 4)
                        {
                            result = "HP " + pet.xueqi.ToString();
                        }
                        else if (index == 5)
                        {
                            result = "MP " + pet.zhenqi.ToString();
                        }
                        else if (index == 6)
                        {
                            result = "Speed " + pet.speed.ToString();
                        }
                        else if (index == 7)
                        {
                            result = "Atk " + pet.atk.ToString();
                        }
                        else if (index == 8)
                        {
                            result = "Def " + pet.def.ToString();
                        }
                        else if (index == 9)
                        {
                            result = "Life " + pet.life.ToString();
                        }
                    }
                    else
                    {
                        if (index == 0)
                        {
                            result = "名称" + pet.name;
                        }
                        else if (index == 1)
                        {
                            result = "等级" + pet.level.ToString();
                        }
                        else if (index == 2)
                        {
                            result = string.Format("当前经验{0}、升级所需经验{1}", pet.exp, PetLevelData.GetInstance.GetUpExp(pet.level));
                        }
                        else if (index == 3)
                        {
                            result = "灵力" + pet.lingli.ToString();
                        }
                        else if (index == 4)
                        {
                            result = "血气" + pet.xueqi.ToString();
                        }
                        else if (index == 5)
                        {
                            result = "真气" + pet.zhenqi.ToString();
                        }
                        else if (index == 6)
                        {
                            result = "速度" + pet.speed.ToString();
                        }
                        else if (index == 7)
                        {
                            result = "攻击" + pet.atk.ToString();
                        }
                        else if (index == 8)
                        {
                            result = "防御" + pet.def.ToString();
                        }
                        else if (index == 9)
                        {
                            result = "寿命" + pet.life.ToString();
                        }
                    }
                    cb.SoundString = result;
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                    JumpToLayer(part1DetailMenuId, GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                }
            }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/propertyPanel"));
        }

        //小菜单里的播报方法
        //获取宠物装备图标，并添加相应的播报方法
        CreateMenuElement(part11MenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // The three equipment entries speak the names from the slot fields ShowPetInfo filled,
            // and click the matching slot button.
            if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = EquipData.GetInstance.GetEquipName(xiangquanEquipmentInfo.id);
            }else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("Bg/PetMainPanel/equipPanel/equip1/bg").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/equipPanel/equip1/bg").GetComponent<Button>());
        CreateMenuElement(part11MenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = EquipData.GetInstance.GetEquipName(hufuEquipmentInfo.id);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("Bg/PetMainPanel/equipPanel/equip2/bg").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/equipPanel/equip2/bg").GetComponent<Button>());
        CreateMenuElement(part11MenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = EquipData.GetInstance.GetEquipName(fangjuEquipmentInfo.id);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("Bg/PetMainPanel/equipPanel/equip3/bg").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/equipPanel/equip3/bg").GetComponent<Button>());

        //领悟技能
        CreateMenuElement(part1DetailMenuId, "领悟内丹技能", "Realize Alchemy", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // Activating runs the same realize flow as the button, including the pending-skill
            // choice.
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                OnComPreBtnClick();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/comPreBtn").GetComponent<Button>(), default(GesturesElementControl), "花费300内丹随机领悟内丹技能，必定为高级技能", "Spend 300 Alchemy to realize a skill. Guaranteed Advanced Skill.");

        //激活内丹
        CreateMenuElement(part1DetailMenuId,"", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // Speaks the activate button's current label, which OnActiveInchemy and
            // SpellPropertyInfo keep in sync.
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = transform.Find("Bg/PetMainPanel/activeBtn/Text").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                OnActiveBtnClick();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/activeBtn").GetComponent<Button>(), default(GesturesElementControl), "激活内丹技能后，每场战斗会扣除2点内丹，取消激活内丹技能后，内丹技能失效，但战斗后不会扣除内丹", "When active, battle costs 2 Alchemy. When inactive, skill disabled but no cost.");

        //放生
        CreateMenuElement(part1DetailMenuId, "放生", "Release", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // Clicks the release button, which runs the release checks and the two confirmations.
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("Bg/PetMainPanel/restPetBtn").GetComponent<Button>().onClick.Invoke();

            }else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(petListMenuId, GetCurrentSound(petListMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);

            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/restPetBtn").GetComponent<Button>(), default(GesturesElementControl), "放生宠物后，将无法找回，但是可以获得灵石或宠物经验", "Released pets cannot be recovered. You get Spirit Stones or Exp.");

        //5个宠物自带技能方法
        for (int i = 0;i<5;i++){
            int index = i;
            // These entries set no SoundString; they call ShowSkillDec, which opens the detail
            // popup or speaks that the slot is empty.
            CreateMenuElement(skillMenu, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                    ShowSkillDec(index);
                }
            }, ScreenArea.Screen_PartI, null, transform.Find(string.Format("Bg/PetMainPanel/skillPanel/skill{0}", index + 1)), default(GesturesElementControl));
        }

        //内丹技能方法
        CreateMenuElement(skillMenu, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // The alchemy entry does the same through ShowAlhcemySkillDec.
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                ShowAlhcemySkillDec();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find(("Bg/PetMainPanel/skillPanel/skill6/bg").ToString()));

        //宠物装备技能方法（宠物装备技能）
        for (int i = 0; i < 6; i++) {
            int index = i;
            CreateMenuElement(skillMenu, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                    ShowEquipSkillDec(index);
                }
            }, ScreenArea.Screen_PartI, null, transform.Find(string.Format("Bg/PetMainPanel/skillPanel/equipSkill{0}", index + 1)), default(GesturesElementControl));
        }

        //增加子页面其他页面
        CreateMenuElement(part4DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // The popup entries speak the popup's texts; going down closes it and returns to the
            // detail menu.
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = transform.Find("IncreaseZizhiPanel/Text").GetComponent<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part1DetailMenuId, GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                OnCloseIncreaseGiftPaenl();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("IncreaseZizhiPanel/Text"));
        CreateMenuElement(part4DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                // Strips the full-width colon and turns "." into "、" for speech, so
                // "1.当前灵力资质：2400" is spoken as "1、当前灵力资质2400".
                cb.SoundString = transform.Find("IncreaseZizhiPanel/comment1").GetComponent<Text>().text.Replace("：", "").Replace(".", "、");
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part1DetailMenuId, GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                OnCloseIncreaseGiftPaenl();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("IncreaseZizhiPanel/comment1"));
        CreateMenuElement(part4DetailMenuId, "提升灵力资质", "Improve Spirit Aptitude", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("IncreaseZizhiPanel/lingliBtn").GetComponent<Button>().onClick.Invoke();
                // Clicks the increase button, which sends the request and closes the popup, then
                // moves the cursor back to the detail menu.
                JumpToLayer(part1DetailMenuId, GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, false);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part1DetailMenuId, GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                OnCloseIncreaseGiftPaenl();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("IncreaseZizhiPanel/lingliBtn").GetComponent<Button>(), default(GesturesElementControl), "提升宠物当前灵力资质，增加宠物灵力属性", "Improve Spirit Aptitude.");
        CreateMenuElement(part4DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = transform.Find("IncreaseZizhiPanel/comment2").GetComponent<Text>().text.Replace("：", "").Replace(".", "、");
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part1DetailMenuId, GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                OnCloseIncreaseGiftPaenl();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("IncreaseZizhiPanel/comment2"));
        CreateMenuElement(part4DetailMenuId, "提升血气资质", "Improve HP Aptitude", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("IncreaseZizhiPanel/xueqiBtn").GetComponent<Button>().onClick.Invoke();
                JumpToLayer(part1DetailMenuId, GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, false);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part1DetailMenuId, GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                OnCloseIncreaseGiftPaenl();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("IncreaseZizhiPanel/xueqiBtn").GetComponent<Button>(), default(GesturesElementControl), "提升宠物当前血气资质，增加宠物血气属性", "Improve HP Aptitude.");
        CreateMenuElement(part4DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = transform.Find("IncreaseZizhiPanel/comment3").GetComponent<Text>().text.Replace("：", "").Replace(".", "、");
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part1DetailMenuId, GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                OnCloseIncreaseGiftPaenl();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("IncreaseZizhiPanel/comment3"));
        CreateMenuElement(part4DetailMenuId, "提升速度资质", "Improve Speed Aptitude", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("IncreaseZizhiPanel/suduBtn").GetComponent<Button>().onClick.Invoke();
                JumpToLayer(part1DetailMenuId, GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, false);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(part1DetailMenuId, GetCurrentSound(part1DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                OnCloseIncreaseGiftPaenl();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("IncreaseZizhiPanel/suduBtn").GetComponent<Button>(), default(GesturesElementControl), "提升宠物当前速度资质，增加宠物速度属性", "Improve Speed Aptitude.");

        // Adds the handbook button as a root entry.
        CreateMainMenuElement("宠物图鉴", "Pet Handbook", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/PetMainPanel/GuideBtn").GetComponent<Button>(),
           default(GesturesElementControl));
        // Starts the speech cursor on the root layer.
        JumpToLayer(0, -1, ScreenArea.Screen_PartI, true);
    }
}
