/*
 * Runs the soul screen: Init attaches button and grid-tap listeners and asks SoulEnc and
 * HuiYuanInfoEnc for data, and the public methods UpdatePanle, MountSuccess, UnMountSuccess,
 * DecomposeSuccess and OnTransSuccess are called from outside to refresh it. The shared state is
 * soulGridList (one item ID per grid slot, 0 when empty), bagList (the filtered, stack-split and
 * sorted bag behind the scrolling list), and the selection indices bagIndex and gridIndex, which
 * decide what the mount button does. The click handlers clear one index whenever they set the
 * other. Equip, unequip, decompose and element conversion each show a confirmation and then send a
 * request through SoulEnc. The local grid changes only in the success methods. AddComponentTts
 * builds a parallel speech and gesture menu that reads the same state and invokes the same
 * buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen layer for equipping, decomposing and converting souls; soulGridList starts with 10 slots
/// but is replaced by the array passed to UpdatePanle.
/// </summary>
public class SoulLayer : GameBase {
    // Soul Grids
    int[] soulGridList = new int[10];
    HuiYuan[] HuiYuanList;

    // Soul Bag
    List<HomeBagInfoItem> bagList = new List<HomeBagInfoItem>();
    /// <summary>
    /// Toggles handed to onInitSoulBagItem, in the order they arrived; the same data index can
    /// appear more than once, which is why FindBagToggle uses FindLast.
    /// </summary>
    List<Toggle> bagToggleList = new List<Toggle>();
    /// <summary>
    /// Position in bagList (after sorting) of the selected bag entry, or -1 when none is selected.
    /// </summary>
    int bagIndex = -1;
    /// <summary>
    /// Zero-based grid slot that is selected, or -1; UpdateMountText and OnMountButtonClick test it
    /// before bagIndex, so a grid selection wins.
    /// </summary>
    int gridIndex = -1;
    /// <summary>
    /// Id returned by CreateMainDynamicElement in AddComponentTts; it stays 0 until that runs, and
    /// UpdateSoulBag uses it to move speech focus back to the bag list.
    /// </summary>
    int part2MenuId;
    /// <summary>
    /// Element names in the order of the conversion dialogs: an option's position 0–4 is the byte
    /// handed to OnTransSelect and OnTransConfirm, and transNamesEn must keep the same order.
    /// </summary>
    string[] transNames = new string[] { "金强（青鸟）", "水强（虎蛟）", "木强（毕方）", "火强（九尾狐）", "土强（角龙）" };
    string[] transNamesEn = new string[] { "Metal STR(Bluebird)", "Water STR(Tiger Dragon)", "Wood STR(Bifang)", "Fire STR(Nine-tailed Fox)", "Earth STR(Horned Dragon)" };

    public override void PlayFinishSound () {
        AudioManager.PlayAudio("Sound/UI/soul");
    }

    public override void Init () {
        // Listeners are attached before the data requests; the panel contents are filled later by
        // UpdatePanle, which this method does not call.
        ButtonAddListener();
        // Fetch Data
        SoulEnc.GetFlyUpInfo();
        HuiYuanInfoEnc.GetHuiyuanInfo();
    }

    void ButtonAddListener () {
        // Close Button
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(
            () => {
                // Closing destroys the whole layer object, including its listeners.
                Destroy(gameObject);
            }
        );

        // Soul Grids
        Transform soul = transform.Find("Bg/Left/Soul");
        for (int i = 0; i < soul.childCount; i++) {
            // The for-loop variable i is one variable shared by every closure, so each grid's
            // handler needs its own copy to keep its 1-based slot number, which matches the child
            // names "1", "2" and so on.
            var index = i + 1;
            EXUI soulGrid = soul.Find(string.Format("{0}", index)).GetComponent<EXUI>();
            soulGrid.onPointerDown.AddListener(
                () => {
                    OnSoulGridButtonClick(soulGrid, index);
                }
            );
        }

        // Bottom Buttons
        // Synthesize
        transform.Find("Bg/Right/SynthesizeBtn").GetComponent<Button>().onClick.AddListener(
            () => {
                // Clears the bag selection and resets the mount label before leaving for the
                // synthesize scene.
                bagIndex = -1;
                UpdateMountText();
                // Scene transition to SoulSynthesize
                GameEnvironment.GetInstance.LoadScene("SoulSynthesize");
            }
        );

        // Unequip / Equip
         transform.Find("Bg/Right/MountBtn").GetComponent<Button>().onClick.AddListener(
            OnMountButtonClick
         );

        // Decompose
        transform.Find("Bg/Right/DecomposeBtn").GetComponent<Button>().onClick.AddListener(
            OnDecomposeButtonClick
        );

        // Transfer
        transform.Find("Bg/Right/TransBtn").GetComponent<Button>().onClick.AddListener(
            OnTransButtonClick
        );

        // Handbook
        transform.Find("Bg/Right/HandbookBtn").GetComponent<Button>().onClick.AddListener(
            OnHandbookClick
        );
    }

    // 更新命魂栏
    public void UpdatePanle (int[] SoulAttributeList) {
        // Rebuilds the whole panel from a fresh slot array: it resets the bag lists, sets the list
        // item callback, reloads the role model, and redraws energy, grids and bag in that order.
        bagList.Clear();
        bagToggleList.Clear();

        // Arrays are reference types, so soulGridList now shares the caller's array; later writes
        // in MountSuccess, UnMountSuccess and OnTransSuccess go into it, and it needs at least as
        // many entries as the unlocked grid count.
        soulGridList = SoulAttributeList;

        // Update Soul Item List
        transform.Find("Bg/Right/SoulItemList/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitSoulBagItem;

        // Update Role
        GlobalHome fairyland = Global.GetInstance.Fairyland;
        // The role prefab is named by MyRole and loads asynchronously, so the model appears only
        // when the callback runs, after the grids and bag are already drawn.
        GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", string.Format("{0}", fairyland.MyRole), (obj) => {
            GameObject prefab = obj as GameObject;
            UICamera roleImage = transform.Find("Bg/Left/RoleBg/RoleImage").GetComponent<UICamera>();
            roleImage.SetRole(prefab, -50);
            roleImage.SetCamera();
            // Dragging turns the model around the vertical axis by the negative horizontal drag
            // delta; the null check covers drags that happen before a role is set.
            roleImage.GetComponent<Drag>().onDrag = (delta) => {
                if (roleImage.Role != null)
                    roleImage.Role.transform.Rotate(new Vector3(0, -delta.x, 0));
            };
        });

        // Update Soul Energy
        UpdateSoulEnergyText();

        // Update Soul Grids
        UpdateAllGrid();
        // Update Soul bag
        UpdateSoulBag();
    }

    // 更新命魂格栏
    public void UpdateAllGrid () {
        // Only the first gridNumber slots, taken from the level UpLv, are redrawn. For example, 4
        // unlocked slots means slots 1–4 are updated and the rest keep whatever they showed.
        Transform soul = transform.Find("Bg/Left/Soul");
        int gridNumber = MeritsUpData.GetInstance.GetGridNumber(Global.GetInstance.Fairyland.UpLv);
        for (int i = 0; i < gridNumber; i++) {
            var index = i + 1;
            // Every unlocked slot hides its Text child; the Bg image is shown only when the slot
            // holds an ID and its icon has loaded.
            soul.Find(string.Format("{0}/Text", index)).gameObject.SetActive(false);
            if (soulGridList[index - 1] != 0) {
                // soulGridList[i] is the same entry as soulGridList[index - 1]; the icon loads
                // asynchronously, so each callback relies on its own captured index.
                GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(soulGridList[i]).ToString(), (obj) => {
                    soul.Find(string.Format("{0}/Bg", index)).GetComponent<Image>().sprite = obj as Sprite;
                    soul.Find(string.Format("{0}/Bg", index)).gameObject.SetActive(true);
                });
            } else {
                soul.Find(string.Format("{0}/Bg", index)).gameObject.SetActive(false);
            }
        }
    }

    //更新命魂道具栏
    public void UpdateSoulBag () {
        // Rebuilds bagList: it keeps items of one type, splits stacks, sorts, and re-inits the
        // scroll view with the new count. The items from CloneBagItem are passed to AddBagItem,
        // which lowers their counts as it splits them.
        List<HomeBagInfoItem> bag = Global.GetInstance.Fairyland.CloneBagItem();
        bagList.Clear();

        // 分类
        foreach (HomeBagInfoItem item in bag) {
            // Only items whose GetItemType is 27 enter the soul bag; everything else is skipped.
            if (HomeItemData.GetInstance.GetItemType(item.ItemID) == 27) {
                AddBagItem(item);
            }
        }
        // The view and the toggle references are cleared before Init so that no toggle from the
        // old list stays matched to a new index.
        transform.Find("Bg/Right/SoulItemList/Viewport").GetComponent<UIWarpContent>().ClearAll();
        bagToggleList.Clear();

        // OrderBy on a bool puts false first, so IDs up to 14200 come before higher ones; within
        // each group the order is ID descending, then ItemNum, then ItemLimitNum. For example,
        // 14105, 14203 and 14121 become 14121, 14105, 14203.
        List<HomeBagInfoItem> list = bagList.OrderBy(a => a.ItemID > 14200).ThenByDescending(a => a.ItemID).ThenByDescending(a => a.ItemNum).ThenByDescending(a => a.ItemLimitNum).ToList();

        // The same list object is refilled instead of being replaced, so the reference handed to
        // CreateMainDynamicElement in AddComponentTts sees the sorted contents.
        bagList.Clear();
        bagList.AddRange(list);

        transform.Find("Bg/Right/SoulItemList/Viewport").GetComponent<UIWarpContent>().Init(bagList.Count, 0);

        // A selection made before the rebuild is clamped and applied again, and speech focus
        // returns to the bag list menu.
        if (bagIndex != -1)
        {
            CtrlToggleShow();
            JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId), ScreenArea.Screen_PartI);
        }
    }

    /// <summary>
    /// Appends one bag item. Stackable items are split into entries of at most GetMaxLapped units,
    /// first from ItemNum and then from ItemLimitNum, and each entry sets only one of the two
    /// counts and keeps the source UUID. ItemNum 25 with maxlap 10 gives 10, 10 and 5.
    /// Non-stackable items are added as the same object.
    /// </summary>
    public void AddBagItem (HomeBagInfoItem item) {
        if (HomeItemData.GetInstance.GetIsLapped(item.ItemID)) {
            int maxlap = HomeItemData.GetInstance.GetMaxLapped(item.ItemID);

            while (item.ItemNum > 0) {
                HomeBagInfoItem temp = new HomeBagInfoItem(item.ItemID);
                temp.ItemUUID = item.ItemUUID;
                if (item.ItemNum < maxlap)
                    temp.ItemNum = item.ItemNum;
                else
                    temp.ItemNum = maxlap;
                // The source item is changed in place; the loop stops once the remainder is 0 or
                // below (25, 15, 5, -5).
                item.ItemNum = item.ItemNum - maxlap;
                bagList.Add(temp);
            }

            // ItemLimitNum is split the same way into separate entries, so no entry carries both
            // counts.
            while (item.ItemLimitNum > 0) {
                HomeBagInfoItem temp = new HomeBagInfoItem(item.ItemID);
                temp.ItemUUID = item.ItemUUID;
                if (item.ItemLimitNum < maxlap)
                    temp.ItemLimitNum = item.ItemLimitNum;
                else
                    temp.ItemLimitNum = maxlap;
                item.ItemLimitNum = item.ItemLimitNum - maxlap;
                bagList.Add(temp);
            }
        } else
            bagList.Add(item);
    }

    // 判断命魂选中状态
    void CtrlToggleShow () {
        // Keeps bagIndex valid after the list shrinks: with bagIndex 7 and 5 entries it becomes 4,
        // and an empty list resets it to -1. The toggle can be null when that item has not been
        // initialized yet.
        if (bagList.Count > 0) {
            if (bagList.Count - 1 < bagIndex)
                bagIndex = bagList.Count - 1;
            Toggle toggle = FindBagToggle(bagIndex);
            if (toggle != null)
                toggle.isOn = true;
        } else {
            bagIndex = -1;
        }
    }

    private Toggle FindBagToggle (int index) {
        // Returns the most recently added toggle whose item index matches, or null when none has
        // been registered for that index.
        return bagToggleList.FindLast(t => t.GetComponent<UIWarpContentItem>().Index == index);
    }

    /// <summary>
    /// Called by UIWarpContent for an item GameObject and its dataIndex into bagList; it registers
    /// the toggle, fills icon, name, count and attribute text, and binds the click handler.
    /// </summary>
    void onInitSoulBagItem (GameObject go, int dataIndex) {
        Toggle temp = go.GetComponent<Toggle>();
        // 添加到引用列表，不然拖动滑动条之后引用就没了
        bagToggleList.Add(temp);
        // Putting every item in the viewport's ToggleGroup keeps at most one bag entry switched
        // on.
        temp.group = transform.Find("Bg/Right/SoulItemList/Viewport").GetComponent<UIWarpContent>().GetComponent<ToggleGroup>();
        Image icon = go.transform.Find("Icon").GetComponent<Image>();
        Text name = go.transform.Find("Name").GetComponent<Text>();
        Text num = go.transform.Find("Number").GetComponent<Text>();
        Text value = go.transform.Find("Value").GetComponent<Text>();
        HomeBagInfoItem item = bagList[dataIndex];

        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(item.ItemID).ToString(), (obj) => {
            icon.sprite = obj as Sprite;
        });

        name.text = HomeItemData.GetInstance.GetItemName(item.ItemID);

        // 数量取两种数值中的非0项，后面会只存在一种数值
        int num_number = 0;
        // After AddBagItem an entry has only one positive count, so whichever one is positive is
        // shown.
        if (item.ItemNum > 0) {
            num_number = item.ItemNum;
        } else {
            num_number = item.ItemLimitNum;
        }

        num.text = num_number.ToString();

        // IDs above 14200 have no SoulAttributeData description, so the label is built from
        // GetPiceAttrType; other IDs use the soul description with "增加" shortened to "+".
        if (item.ItemID > 14200) {
            //拼手，没有命魂属性信息，手写一个
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                value.text = "Adds " + GetPiceAttrType(item.ItemID, true);
            }
            else
            {
                value.text = "增加" + GetPiceAttrType(item.ItemID);
            }
        }
        else
        {
            // 命魂属性信息
            string soulDec = SoulAttributeData.GetInstance.GetSoulDec(item.ItemID).Replace("增加", "+");

            value.text = soulDec;
        }

        // 给当前项绑定点击事件
        go.GetComponent<EXUI>().onClick.AddListener(() => {
            OnBagToggleClick(temp);
        });
    }

    /// <summary>
    /// Maps IDs 14201–14220 to a Chinese or, with en set, an English attribute label; any other ID
    /// returns an empty string.
    /// </summary>
    private string GetPiceAttrType (int itemID, bool en = false) {
        switch (itemID) {
            case 14201:
                return en ? "ATK" : "攻击";
            case 14202:
                return en ? "Spirit" : "灵力";
            case 14203:
                return en ? "Wood STR" : "木强";
            case 14204:
                return en ? "Max HP" : "血气上限";
            case 14205:
                return en ? "Speed" : "速度";
            case 14206:
                return en ? "Water STR" : "水强";
            case 14207:
                return en ? "Fire STR" : "火强";
            case 14208:
                return en ? "DEF" : "防御";
            case 14209:
                return en ? "Fire RES" : "火抗";
            case 14210:
                return en ? "Metal STR" : "金强";
            case 14211:
                return en ? "Earth STR" : "土强";
            case 14212:
                return en ? "Max MP" : "真气上限";
            case 14213:
                return en ? "Water RES" : "水抗";
            case 14214:
                return en ? "Crit" : "暴击";
            case 14215:
                return en ? "Metal RES" : "金抗";
            case 14216:
                return en ? "Resilience" : "韧性";
            case 14217:
                return en ? "Wood RES" : "木抗";
            case 14218:
                return en ? "Earth RES" : "土抗";
            case 14219:
                return en ? "Hit" : "命中";
            case 14220:
                return en ? "Dodge" : "闪避";
        }
        return "";
    }

    // 道具栏被点击
    void OnBagToggleClick (Toggle go) {
        // The item's Index is its position in bagList; selecting a bag entry always clears the
        // grid selection.
        int index = go.GetComponent<UIWarpContentItem>().Index;
        bagIndex = index;
        gridIndex = -1;
        // The mount label is refreshed only for IDs below 14200; for others bagIndex still
        // changes, but the label keeps its earlier text.
        if (bagList[bagIndex].ItemID < 14200) {
            UpdateMountText();
        }
    }

    /// <summary>
    /// Sets the mount button label from the selection: a grid gives Unequip, a bag entry gives
    /// Equip, and no selection gives the combined label, whose "/" the speech menu reads aloud.
    /// </summary>
    void UpdateMountText () {
        Text text = transform.Find("Bg/Right/MountBtn/Text").GetComponent<Text>();
        bool en = PlatformAdaptManage.GetInstance.UseEnglish;
        if (gridIndex != -1) {
            text.text = en ? "Unequip" : "卸下";
        } else if (bagIndex != -1) {
            text.text = en ? "Equip" : "装备";
        } else {
            text.text = en ? "Unequip/Equip" : "卸下/装备";
        }
    }

    public void UpdateSoulEnergyText () {
        // Shows the role's current SoulEnergy.
        transform.Find("Bg/Left/SoulEnergyBg/Text").GetComponent<Text>().text = Global.GetInstance.Fairyland.SoulEnergy.ToString();
    }

    #region OnClick
    /// <summary>
    /// index is 1-based. Slots above the unlocked count are locked: if UpLv unlocks 3 slots,
    /// tapping slot 5 clears both selections and shows "Locked". A filled slot shows its details
    /// and becomes the selection.
    /// </summary>
    void OnSoulGridButtonClick (EXUI grid, int index) {
        int gridNumber = MeritsUpData.GetInstance.GetGridNumber(Global.GetInstance.Fairyland.UpLv);
        if (index <= gridNumber) {
            if (soulGridList[index - 1] != 0) {
                int id = soulGridList[index - 1];
                Detail(grid, string.Format("{0}\n{1}", HomeItemData.GetInstance.GetItemName(id), SoulAttributeData.GetInstance.GetSoulDec(id)), "none");
                // 更新命魂栏状态
                gridIndex = index - 1;
                bagIndex = -1;
                UpdateMountText();
            } else {
                gridIndex = -1;
                bagIndex = -1;
                UpdateMountText();
                Msg("命魂格为空", "The soul grid is empty");
            }
        } else {
            gridIndex = -1;
            bagIndex = -1;
            UpdateMountText();
            Msg("未解锁", "Locked");
        }
    }

    /// <summary>
    /// Grid selection is checked first. Neither path touches soulGridList: each only confirms and
    /// sends a request, and MountSuccess or UnMountSuccess updates the local grid afterwards.
    /// </summary>
    void OnMountButtonClick () {
        bool en = PlatformAdaptManage.GetInstance.UseEnglish;
        if (gridIndex != -1) {
            string content;
            int id = soulGridList[gridIndex];
            if (en) {
                content = string.Format("Unequip {0} Soul? After unequipping, {1} will decrease by {2}. You can re-equip it from the Soul Item List.",
                    HomeItemData.GetInstance.GetItemName(id),
                    GetAttributeTypeStringByType(SoulAttributeData.GetInstance.GetAttributeType(id), true),
                    SoulAttributeData.GetInstance.GetAttributeValue(id)
                );
            } else {
                content = string.Format("是否卸下{0}命魂，卸下后{1}属性将会减少{2}点，可在命魂道具栏中重新选择装备。",
                    HomeItemData.GetInstance.GetItemName(id),
                    GetAttributeTypeStringByType(SoulAttributeData.GetInstance.GetAttributeType(id)),
                    SoulAttributeData.GetInstance.GetAttributeValue(id)
                );
            }

            CreateMakeSelect((obj) => {
                obj.SetContent(content);
                // The request carries the soul ID from GetSoulId, not the item ID kept in
                // soulGridList; MountSuccess converts back with GetSoulItemId.
                obj.AddOption(en ? "Unequip" : "卸下", () => { SoulEnc.GetUnMountSoul(SoulAttributeData.GetInstance.GetSoulId(id)); });
                obj.AddOption(en ? "Cancel" : "取消");
            });
        } else if (bagIndex != -1) {
            string content;
            // The equip path rejects, in this order, IDs above 14200, an ID already present in any
            // slot (locked ones included), and a UpLv below the soul's GetTaoismLv; each rejection
            // shows a message and returns before any dialog.
            int id = bagList[bagIndex].ItemID;

            // 判断带装备的是否是命魂碎片
            if (id > 14200) {
                Msg("命魂碎片无法装备", "Soul fragments cannot be equipped");
                return;
            }

            // 判断是否已经装备（相同类型只能装备一个）
            if (soulGridList.Contains(id)) {
                if (en) {
                    Msg(string.Format("You can only equip one {0} Soul at a time. Cannot re-equip.", HomeItemData.GetInstance.GetItemName(id)));
                } else {
                    Msg(string.Format("相同的异兽命魂只能装备一个，您已装备了一个{0}命魂，无法重复装备", HomeItemData.GetInstance.GetItemName(id)));
                }
                return;
            }

            // 判断飞升或者仙灵修炼是否到位
            if (Global.GetInstance.Fairyland.UpLv < SoulAttributeData.GetInstance.GetTaoismLv(id)) {
                if (en) {
                    Msg(string.Format("Insufficient strength to equip {0} Soul. Please reach {1} realm first.", HomeItemData.GetInstance.GetItemName(id), MeritsUpData.GetInstance.GetName(SoulAttributeData.GetInstance.GetTaoismLv(id))));
                } else {
                    Msg(string.Format("你当前实力不足，无法装备{0}命魂，请先提升到{1}境界", HomeItemData.GetInstance.GetItemName(id), MeritsUpData.GetInstance.GetName(SoulAttributeData.GetInstance.GetTaoismLv(id))));
                }
                return;
            }

            if (en) {
                content = string.Format("Equip {0} Soul? {1} will increase by {2}.",
                    HomeItemData.GetInstance.GetItemName(id),
                    GetAttributeTypeStringByType(SoulAttributeData.GetInstance.GetAttributeType(id), true),
                    SoulAttributeData.GetInstance.GetAttributeValue(id)
                );
            } else {
                content = string.Format("是否装备{0}命魂？装备后{1}属性将会增加{2}点。",
                    HomeItemData.GetInstance.GetItemName(id),
                    GetAttributeTypeStringByType(SoulAttributeData.GetInstance.GetAttributeType(id)),
                    SoulAttributeData.GetInstance.GetAttributeValue(id)
                );
            }
            CreateMakeSelect((obj) => {
                obj.SetContent(content);
                // Equipping sends only the soul ID; the server reply decides the grid slot passed
                // to MountSuccess.
                obj.AddOption(en ? "Equip" : "装备", () => { SoulEnc.GetMountSoul(SoulAttributeData.GetInstance.GetSoulId(id)); });
                obj.AddOption(en ? "Cancel" : "取消");
            });
        } else {
            Msg("请选择要卸载或装备的命魂", "Please select a soul to unequip or equip");
        }
    }

    public void MountSuccess (int soulId, int gridId) {
        Msg("装备成功", "Equipped successfully");
        // gridId is 1-based and soulId is converted to the item-ID form that UpdateAllGrid and the
        // duplicate check use; the bag list is not rebuilt here.
        soulId = SoulAttributeData.GetInstance.GetSoulItemId(soulId);
        soulGridList[gridId - 1] = soulId;
        UpdateAllGrid();
        UpdateMountText();
    }

    /// <summary>
    /// Empties slot gridId (1-based) and drops the grid selection, so the label falls back to the
    /// bag selection or the combined text.
    /// </summary>
    public void UnMountSuccess (int gridId) {
        Msg("卸下成功", "Unequipped successfully");
        soulGridList[gridId - 1] = 0;
        UpdateAllGrid();
        gridIndex = -1;
        UpdateMountText();
    }

    /// <summary>
    /// Needs a bag selection; it asks for a quantity and shows an estimated yield, then sends the
    /// request after the password confirmation.
    /// </summary>
    void OnDecomposeButtonClick () {
        bool en = PlatformAdaptManage.GetInstance.UseEnglish;
        if (bagIndex != -1) {
            CreateInputSure((obj) => {
                obj.Tip = en ? "Enter quantity:" : "请输入分解数量：";
                obj.Input.characterLimit = 3;
                obj.Input.contentType = InputField.ContentType.IntegerNumber;
                obj.Input.text = "1";
                // notice 手机端Input语音播报不读入placeholder
                obj.inputTtsName = en ? "Decompose Quantity" : "分解数量";
                // The upper bound is the selected entry's total count; since AddBagItem leaves one
                // count nonzero per entry, this is at most one stack.
                int maxNum = bagList[bagIndex].ItemNum + bagList[bagIndex].ItemLimitNum;
                obj.maxNum = maxNum;
                obj.OnSure = () => {
                    int number;
                    // TryParse leaves number at 0 for empty or non-numeric text, so such input
                    // reaches the greater-than-0 message instead of throwing.
                    int.TryParse(obj.Input.text.Trim(), out number);
                    if (number <= 0) {
                        Msg("请输入大于0的整数", "Please enter an integer greater than 0");
                    } else {
                        // Larger values are clamped: typing 25 for an entry of 10 decomposes 10.
                        if (number > maxNum) {
                            number = maxNum;
                        }

                        int id = bagList[bagIndex].ItemID;

                        ushort[] piceGainList = { 100, 350, 700, 1400, 2800, 20 };
                        // Integer division picks the per-unit yield: ID 14121 gives (14121 -
                        // 14101) / 20 = 1, so 350 per unit and 1050 shown for 3 units, while IDs
                        // 14101–14120 use the first value. The figure appears only in the prompt.
                        ushort gain = piceGainList[(id - 14101) / 20];

                        string content;
                        if (en) {
                            content = string.Format("Decomposing {0} {1} will yield approximately {2} Soul Crystals. Confirm?", number, HomeItemData.GetInstance.GetItemName(id), gain * number);
                        } else {
                            content = string.Format("分解{0}个{1}，预计可获得{2}命魂结晶，是否确定分解？", number, HomeItemData.GetInstance.GetItemName(id), gain * number);
                        }
                        // The request, carrying only ID and count, is sent from the confirmation
                        // callback; the entered password is not used here.
                        Global.GetInstance.Fairyland.UseItemPasswordSure(content, (inputPassword) => {
                            SoulEnc.GetDecomposeSoul(id, number);
                        });
                    }
                };
            });
        } else {
            Msg("请选择要分解的命魂", "Please select a soul to decompose");
        }
    }

    /// <summary>
    /// Refreshes only the mount label and the energy counter; bagList and the grids stay as they
    /// are.
    /// </summary>
    public void DecomposeSuccess () {
        Msg("分解成功", "Decomposition successful");
        UpdateMountText();
        UpdateSoulEnergyText();
    }

    void OnTransButtonClick () {
        bool en = PlatformAdaptManage.GetInstance.UseEnglish;
        string[] names = en ? transNamesEn : transNames;
        CreateDialog((dl) => {
            if (en) {
                dl.SetContent("Five Elements Conversion", "This function converts your Five Elements Strengthen souls and fragments to another type. Cost: 100 Immortal Stones. Select the attribute you want to convert FROM:");
            } else {
                dl.SetContent("五行转换", "五行转换功能会将你的所有增加五行强化属性的命魂和命魂碎片互相转换类型，转换需要100仙石，请选择你要转换的五行强化属性");
            }
            // Each option passes its position, which is the source element's index into
            // transNames.
            dl.AddOption(names[0], () => OnTransSelect(0));
            dl.AddOption(names[1], () => OnTransSelect(1));
            dl.AddOption(names[2], () => OnTransSelect(2));
            dl.AddOption(names[3], () => OnTransSelect(3));
            dl.AddOption(names[4], () => OnTransSelect(4));
        });
    }

    void OnTransSelect (byte sid) {
        bool en = PlatformAdaptManage.GetInstance.UseEnglish;
        string[] names = en ? transNamesEn : transNames;
        CreateDialog((dl) => {
            if (en) {
                dl.SetContent("Five Elements Conversion", "You selected " + names[sid] + ". Please select the target attribute to convert TO:");
            } else {
                dl.SetContent("五行转换", "你选择了" + names[sid] + "，请选择你要转换的目标属性");
            }
            // Every element except the source is offered, so four targets appear.
            if (sid != 0)
                dl.AddOption(names[0], () => OnTransConfirm(sid, 0));
            if (sid != 1)
                dl.AddOption(names[1], () => OnTransConfirm(sid, 1));
            if (sid != 2)
                dl.AddOption(names[2], () => OnTransConfirm(sid, 2));
            if (sid != 3)
                dl.AddOption(names[3], () => OnTransConfirm(sid, 3));
            if (sid != 4)
                dl.AddOption(names[4], () => OnTransConfirm(sid, 4));
        });
    }

    void OnTransConfirm (byte sid, byte did) {
        bool en = PlatformAdaptManage.GetInstance.UseEnglish;
        string[] names = en ? transNamesEn : transNames;
        CreateDialog((dl) => {
            string intro = "";
            // add is the forward distance from source to target modulo 5, one rotation applied to
            // all elements: sid 1 and did 0 give -1, wrapped to 4.
            int add = did - sid;
            if (add < 0)
                add += 5;
            // Describes what each other element becomes under that rotation: with add 4, 0 becomes
            // 4, 2 becomes 1, 3 becomes 2 and 4 becomes 3, joined by commas.
            for (int i = 0; i < 5; i++) {
                if (i != sid) {
                    int cid = (i + add);
                    if (cid > 4)
                        cid = cid - 5;
                    if (intro.Length > 0)
                        intro += en ? ", " : "，";
                    if (en) {
                        intro += names[i] + " converts to " + names[cid];
                    } else {
                        intro += names[i] + "转换为" + names[cid];
                    }
                }
            }
            if (en) {
                dl.SetContent("Five Elements Conversion", "You chose to convert " + names[sid] + " to " + names[did] + ". This will also cause: " + intro + ". This applies to all your souls/fragments of these types. Confirm?");
                dl.AddOption("Confirm", () => {
                    Global.GetInstance.Fairyland.UseItemPasswordSure(null, (text) => {
                        // The balance check runs inside the confirmation callback and stops before
                        // sending when Xianshi is below 100.
                        if (Global.GetInstance.Fairyland.Xianshi < 100) {
                            Msg("仙石不足", "Not enough Spirit Stones");
                            return;
                        }
                        // Only the rotation amount is sent, not the chosen pair; OnTransSuccess
                        // gets the same value to update the local grid.
                        SoulEnc.SoulTransfer((byte)add);
                    });
                });
            } else {
                dl.SetContent("五行转换", "你选择将" + names[sid] + "转换为" + names[did] + "，同时会出现以下转换：" + intro + "。此转换会应用于你的所有对应类型的命魂和命魂碎片，你确定要转换吗？");
                dl.AddOption("确定转换", () => {
                    Global.GetInstance.Fairyland.UseItemPasswordSure(null, (text) => {
                        if (Global.GetInstance.Fairyland.Xianshi < 100) {
                            Msg("仙石不足", "Not enough Spirit Stones");
                            return;
                        }
                        SoulEnc.SoulTransfer((byte)add);
                    });
                });
            }
        });
    }

    /// <summary>
    /// Applies the rotation to the equipped souls. sou holds five ID remainders modulo 20 in
    /// rotation order; a slot whose remainder is listed gets the remainder add places later, and
    /// the multiple-of-20 part of the ID is kept.
    /// </summary>
    public void OnTransSuccess (byte add) {
        List<int> sou = new List<int>();
        sou.Add(10);
        sou.Add(3);
        sou.Add(6);
        sou.Add(7);
        sou.Add(11);
        for (int i = 0; i < soulGridList.Length; i++) {
            // Empty slots hold 0, and remainder 0 is not in sou, so they are left alone, as are
            // IDs with other remainders.
            int c = sou.IndexOf(soulGridList[i] % 20);
            if (c >= 0) {
                int cc = c + add;
                if (cc > 4)
                    cc -= 5;
                // For example, ID 14123 has remainder 3 at position 1; add 4 gives 5, which wraps
                // to 0, so the new ID is 14120 + 10 = 14130.
                soulGridList[i] = soulGridList[i] / 20 * 20 + sou[cc];
            }
        }
        // Passing its own array makes UpdatePanle reassign soulGridList to itself while it
        // rebuilds the bag, grids, energy and role model.
        UpdatePanle(soulGridList);
        Msg("转换成功", "Conversion successful");
    }

    public void OnHandbookClick () {
        GameEnvironment.GetInstance.LoadScene("SoulWiki");
    }
    #endregion

    /// <summary>
    /// Turns an attribute type from SoulAttributeData (1–20) into its label for the equip and
    /// unequip prompts; other values give an empty string.
    /// </summary>
    string GetAttributeTypeStringByType (int type, bool en = false) {
        string result = string.Empty;
        switch (type) {
            case 1:
                result = en ? "Spirit" : "灵力";
                break;
            case 2:
                result = en ? "Speed" : "速度";
                break;
            case 3:
                result = en ? "HP" : "生命值";
                break;
            case 4:
                result = en ? "MP" : "真气值";
                break;
            case 5:
                result = en ? "ATK" : "攻击";
                break;
            case 6:
                result = en ? "DEF" : "防御";
                break;
            case 7:
                result = en ? "Hit" : "命中";
                break;
            case 8:
                result = en ? "Dodge" : "闪避";
                break;
            case 9:
                result = en ? "Crit" : "暴击";
                break;
            case 10:
                result = en ? "Resilience" : "韧性";
                break;
            case 11:
                result = en ? "Metal STR" : "金强";
                break;
            case 12:
                result = en ? "Wood STR" : "木强";
                break;
            case 13:
                result = en ? "Water STR" : "水强";
                break;
            case 14:
                result = en ? "Fire STR" : "火强";
                break;
            case 15:
                result = en ? "Earth STR" : "土强";
                break;
            case 16:
                result = en ? "Metal RES" : "金抗";
                break;
            case 17:
                result = en ? "Wood RES" : "木抗";
                break;
            case 18:
                result = en ? "Water RES" : "水抗";
                break;
            case 19:
                result = en ? "Fire RES" : "火抗";
                break;
            case 20:
                result = en ? "Earth RES" : "土抗";
                break;
        }
        return result;
    }

    /// <summary>
    /// Builds this screen's speech and gesture menu in Screen_PartI: a slot summary that jumps into
    /// per-slot entries, an energy readout, a dynamic entry over bagList, and action entries that
    /// reuse the on-screen buttons and the same selection state.
    /// </summary>
    public override void AddComponentTts () {
        int part1DetailMenuId;
        int part2DetailMenuId = 0;
        // Both ids start at 0 because the lambdas below capture them and C# demands definite
        // assignment there; the lambdas read them only when invoked, after the real ids are
        // assigned further down.
        part1DetailMenuId = part2DetailMenuId = 0;

        //创建从左边栏跳转到右侧栏的菜单
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // Speaks a fixed ten-slot summary; activating it moves focus straight into the
            // per-slot submenu through the captured part2DetailMenuId.
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "10 Soul Grid Slots" : "命魂格栏共10项";
            } else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                //通过子类菜单直接跳过当前大类菜单
                JumpToLayer(part2DetailMenuId, -1, ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/Left/Soul"));
        // A container with no text or UI object; the per-slot entries below attach to it by this
        // id.
        part2DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, UIObject: null, ctrl: GesturesElementControl.GEC_LR_SKIP);

        //增加命魂格栏子菜单
        Transform soul = transform.Find("Bg/Left/Soul");
        for (int i = 0; i < soul.childCount; i++) {
            // A per-iteration copy again, so each slot entry keeps its own 1-based number.
            var index = i + 1;
            EXUI soulGrid = soul.Find(string.Format("{0}", index)).GetComponent<EXUI>();
            CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                    string soundText = string.Empty;
                    bool en = PlatformAdaptManage.GetInstance.UseEnglish;
                    int gridNumber = MeritsUpData.GetInstance.GetGridNumber(Global.GetInstance.Fairyland.UpLv);
                    // The spoken text follows the same three cases as OnSoulGridButtonClick:
                    // locked beyond the unlocked count, empty, or the soul's name and description.
                    if (index <= gridNumber) {
                        if (soulGridList[index - 1] != 0) {
                            int id = soulGridList[index - 1];
                            if (en) {
                                soundText = string.Format("{0}, {1}, click to unequip", HomeItemData.GetInstance.GetItemName(id), SoulAttributeData.GetInstance.GetSoulDec(id));
                            } else {
                                soundText = string.Format("{0}、{1}、点击可卸下命魂", HomeItemData.GetInstance.GetItemName(id), SoulAttributeData.GetInstance.GetSoulDec(id));
                            }
                        } else {
                            soundText = en ? "Slot is empty" : "命魂格为空";
                        }
                    } else {
                        soundText = en ? "Locked" : "未解锁";
                    }
                    cb.SoundString = soundText;
                } else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                    //设置选中状态
                    if (soulGridList[index - 1] != 0) {
                        gridIndex = index - 1;
                        bagIndex = -1;
                        UpdateMountText();
                        OnMountButtonClick();
                    } else {
                        gridIndex = -1;
                        bagIndex = -1;
                        UpdateMountText();
                    }
                }
            }, ScreenArea.Screen_PartI, UIObject: soulGrid);
        }

        // 播报角色数值    

        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                // The Chinese text is set first and overwritten when English is on.
                cb.SoundString = string.Format("剩余命魂结晶{0}、分解命魂可获得命魂结晶", Global.GetInstance.Fairyland.SoulEnergy);
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    cb.SoundString = string.Format("Remaining Soul Crystals {0}, Decompose souls to get more", Global.GetInstance.Fairyland.SoulEnergy);
                }
            }
        }, ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/Left/SoulEnergyBg"));

        //动态加载配置表,创建背包命魂菜单表
        part2MenuId = CreateMainDynamicElement("命魂道具栏", "Soul Item List", (DGCallbackParams param) => {
            //播报命魂属性信息
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText) {
                // The count follows the same positive-count rule as the list item, and the
                // attribute text comes from GetPiceAttrType above 14200 and from SoulAttributeData
                // otherwise.
                string cbString = string.Empty;
                // param.Index indexes bagList in its sorted order.
                HomeBagInfoItem item = bagList[param.Index];
                // 数量取两种数值中的非0项，后面会只存在一种数值
                int num_number = 0;
                if (item.ItemNum > 0) {
                    num_number = item.ItemNum;
                } else {
                    num_number = item.ItemLimitNum;
                }
                bool en = PlatformAdaptManage.GetInstance.UseEnglish;
                if (item.ItemID > 14200) {
                    if (en) {
                        cbString = string.Format("{0}, Increases {1}, Remaining {2}", HomeItemData.GetInstance.GetItemName(item.ItemID), GetPiceAttrType(item.ItemID, true), num_number);
                    } else {
                        cbString = string.Format("{0}、增加{1}、剩余{2}", HomeItemData.GetInstance.GetItemName(item.ItemID), GetPiceAttrType(item.ItemID), num_number);
                    }
                } else {
                    if (en) {
                        cbString = string.Format("{0}, {1}, Remaining {2}", HomeItemData.GetInstance.GetItemName(item.ItemID), SoulAttributeData.GetInstance.GetSoulDec(item.ItemID), num_number);
                    } else {
                        cbString = string.Format("{0}、{1}、剩余{2}", HomeItemData.GetInstance.GetItemName(item.ItemID), SoulAttributeData.GetInstance.GetSoulDec(item.ItemID), num_number);
                    }
                }
                // This entry speaks through PlayTextSound directly instead of filling a callback
                // sound string.
                PlatformAdaptManage.GetInstance.PlayTextSound(cbString, cbString);

            } else if (param.Type == ActionCallBackUpdate.Update_cb_function) {
                // If the item's toggle exists it is switched on and handled like a tap; if not,
                // the same selection is set by hand, with the same below-14200 label rule. In both
                // cases focus then jumps to the equip and decompose submenu.
                Toggle toggle = FindBagToggle(param.Index);
                if (toggle != null) {
                    toggle.isOn = true;
                    OnBagToggleClick(toggle);
                } else {
                    bagIndex = param.Index;
                    gridIndex = -1;
                    if (bagList[bagIndex].ItemID < 14200) {
                        UpdateMountText();
                    }
                }
                //通过子类菜单直接跳过当前大类菜单
                JumpToLayer(part1DetailMenuId, -1, ScreenArea.Screen_PartI);
            }
        }, bagList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, UIObject: transform.Find("Bg/Right/SoulItemList/Viewport").GetComponent<UIWarpContent>());

        //合成局命魂菜单
        CreateMainMenuElement("合成", "Synthesize", GesturesActionType.AT_CALLBACKTEXT, UIObject: transform.Find("Bg/Right/SynthesizeBtn").GetComponent<Button>());

        //增加卸下/装备方法子菜单
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, UIObject: null, ctrl: GesturesElementControl.GEC_LR_SKIP);
        // The equip entry reads the mount button's current label, so what it says always follows
        // UpdateMountText.
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                // The slash in the combined label is replaced so it is spoken as "Unequip or
                // Equip".
                string soundText = transform.Find("Bg/Right/MountBtn/Text").GetComponent<Text>().text;
                if (PlatformAdaptManage.GetInstance.UseEnglish) {
                    cb.SoundString = soundText.Replace("/", " or ");
                } else {
                    cb.SoundString = soundText.Replace("/", "或");
                }
            } else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                // Invoking onClick runs OnMountButtonClick, the listener added in
                // ButtonAddListener, with the current selection.
                transform.Find("Bg/Right/MountBtn").GetComponent<Button>().onClick.Invoke();
            } else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction) {
                //返回时跳回命魂栏
                JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/Right/MountBtn").GetComponent<Button>());

        //创建分解子菜单
        CreateMenuElement(part1DetailMenuId, "分解", "Decompose", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            // Activation goes through the decompose button's listener, so the quantity dialog uses
            // the current bagIndex; going back returns focus to the bag list.
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                transform.Find("Bg/Right/DecomposeBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                //返回时跳回命魂栏
                JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, UIObject: transform.Find("Bg/Right/DecomposeBtn").GetComponent<Button>());

        //转换局菜单
        CreateMainMenuElement("五行转换", "Elemental Conversion", GesturesActionType.AT_SOUNDTEXT, UIObject: transform.Find("Bg/Right/TransBtn").GetComponent<Button>());

        //图鉴菜单
        CreateMainMenuElement("图鉴", "Handbook", GesturesActionType.AT_SOUNDTEXT, UIObject: transform.Find("Bg/Right/HandbookBtn").GetComponent<Button>());
    }
}
