/*
 * Drives the war spirit screen: six equip slots on the left, a recycled list of unequipped spirits
 * on the right, a detail panel, and buttons to equip or unequip, devour, one-key devour and raise
 * Command. The selection is held in two indices, gridIndex for a slot in the equipped array and
 * bagIndex for a position in bagList, and each selection handler clears the other one. focusItem
 * turns whichever index is set into a WarSpirit. UpdateBag rebuilds bagList, and both the visual
 * rows (onInitBagItem) and the spoken list menu read it. Equip and unequip go through confirm
 * dialogs, and onEquipOrUnEquip applies the result and refreshes every part of the screen;
 * AddComponentTts builds a gesture and speech menu that mirrors the visual controls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
/// <summary>
/// 界面功能逻辑
/// </summary>
/// 
/// 灵泉系统战灵界面功能（搬运过来，然后补充在当前界面）
public class WarSpiritLayer : GameBase
{
    /// <summary>
    /// 当前侧边区域显示的战灵详情（使用OnBagToggleClick函数选择的战灵）
    /// </summary>
    WarSpirit focusItem
    {
        // The property is recomputed on every access. A selected slot takes priority over a bag
        // selection, and null means nothing is selected.
        get
        {           
            GlobalHome fairyland = Global.GetInstance.Fairyland;
            if (gridIndex != -1)
            {
                // gridIndex is a 0-based slot, so slot child "3" maps to index 2.
                return fairyland.GetEquipedWarSpirit()[gridIndex];
            }
            else if (bagIndex != -1)
            {
                // bagIndex is a position in bagList, which maps to a uuid and then to the
                // dictionary entry, so it is only valid against the bagList built by the latest
                // UpdateBag.
                return fairyland.WarSpiritDict[bagList[bagIndex]];
            }
            return null;           
        }
    }
    /// <summary>
    /// 重洗部门后调用
    /// </summary>
    /// <param name="targetUuid">下一个选择的战灵</param>
    public void reSetIndex(string targetUuid)
    {
        // The bag selection is restored only when no slot is selected. It takes the first position
        // of targetUuid in the rebuilt bagList; if the uuid is absent, bagIndex keeps its previous
        // value.
        if (gridIndex == -1)
        {
            for (int i = 0; i < bagList.Count; i++)
            {
                if (bagList[i] == targetUuid)
                {
                    bagIndex = i;
                    break;
                }
            }
        }        
        // Refreshes the button label and enabled state, and the detail panel whenever something is
        // selected.
        UpdateMountText();
    }
    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/warSpirit");
    }
    /// <summary>
    /// 界面创建后立刻调用
    /// </summary>
    public override void Init()
    {
        // ButtonAddListener assigns the Capacity text that UpdateCapacity writes to, so it must
        // run before any panel refresh.
        ButtonAddListener();
        UpdatePanle();       
    }
    private void ButtonAddListener()
    {
        //按钮事件监听
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            // Closing destroys the whole layer object, including all listeners registered here.
            Destroy(gameObject);
        });
        transform.Find("Bg/GuideBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            GameEnvironment.GetInstance.LoadScene("WarSpiritWiki");
        });
        //点击战灵格子
        var grids = transform.Find("Bg/Left/WarSpirit");
        for (int i = 0; i < grids.childCount; i++)
        {
            // Slot children are named "1" to "6", so the 1-based number is copied into a
            // per-iteration local that each closure keeps.
            int index = i + 1;
            // Slots are found by child name, not child order, so renaming a child breaks this
            // lookup.
            EXUI soulGrid= grids.Find($"{index}").GetComponent<EXUI>();
            // The handler runs on pointer down rather than on a completed click.
            soulGrid.onPointerDown.AddListener(delegate ()
            {
                OnSoulGridButtonClick(soulGrid, index);
            });
        }
        //吞噬
        transform.Find("Bg/Right/SynthesizeBtn").GetComponent<Button>().onClick.AddListener(OnDevourBtn);
        //一键吞噬
        transform.Find("Bg/Right/OnekeySynthesizeBtn").GetComponent<Button>().onClick.AddListener(OnOnekeyDevourBtn);
        //上阵/卸下战灵
        transform.Find("Bg/Right/MountBtn").GetComponent<Button>().onClick.AddListener(OnMountButtonClick);
        //统御度提升
        transform.Find("Bg/Left/PlusBtn").GetComponent<Button>().onClick.AddListener(OnPlusBtnClick);
        //统御度文本
        Capacity = transform.Find("Bg/Left/Capacity").GetComponent<Text>();

        // Runs after Capacity is assigned above.
        UpdatePanle();
    }
    /// <summary>
    /// 更新界面，战灵界面可能会被其他界面操作引发改变，需要调用此方法刷新界面显示
    /// </summary>
    public void UpdatePanle()
    {
        // The row callback is set before UpdateBag calls viewport.Init, so rows created by that
        // call are filled by onInitBagItem.
        transform.Find("Bg/Right/ItemList/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitBagItem;
        // Slots first, then the list, then the button state, Command and details, which read the
        // selection indices against the fresh bagList.
        UpdateAllGrid();
        UpdateBag();                      
        UpdateMountText();
        UpdateCapacity();
        UpdateDec();
    }
    /// <summary>
    /// 更新界面上的上6个战灵格子,仅更新战灵配置格子，不更新已上阵战灵列表 
    /// </summary>
    public void UpdateAllGrid()
    {
        var grids = transform.Find("Bg/Left/WarSpirit");
        // Equipped array entry i-1 is shown in the slot child named i.
        WarSpirit[] equipedList = Global.GetInstance.Fairyland.GetEquipedWarSpirit();

        // Always walks exactly six slots, 1 to 6, whatever the child count is, so the equipped
        // array must hold at least six entries.
        for (int i = 1; i < 7; i++)
        {
            if (equipedList[i - 1] != null)
            {                
                grids.Find($"{i}/Text").gameObject.SetActive(false);
                grids.Find($"{i}/Bg").gameObject.SetActive(true);
                Image img = grids.Find($"{i}/Bg").GetComponent<Image>();
                // The icon loads asynchronously using the spirit id as the asset name. img is
                // captured per iteration, so each callback sets its own slot.
                GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySpirit", equipedList[i - 1].id.ToString(), delegate (UnityEngine.Object obj)
                {
                    img.sprite = obj as Sprite;
                });
            }
            else
            {
                // An empty slot shows its placeholder text and hides the icon background.
                grids.Find($"{i}/Text").gameObject.SetActive(true);
                grids.Find($"{i}/Bg").gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 更新界面上的未配置战灵列表
    /// </summary>
    public void UpdateBag()
    {
        // Keyed by uuid; this dictionary holds equipped and unequipped spirits alike.
        Dictionary<string, WarSpirit> all = Global.GetInstance.Fairyland.WarSpiritDict;
        List<string> list = new List<string>();
        // bagList is cleared and refilled in place. This same list object is what AddComponentTts
        // passed to the dynamic spoken menu.
        bagList.Clear();
        foreach (WarSpirit item in all.Values)
        {
            // Only spirits not currently equipped enter the list.
            if(item.isEquiped == false)
            {
                list.Add(item.uuid);
            }
        }
        UIWarpContent viewport = transform.Find("Bg/Right/ItemList/Viewport").GetComponent<UIWarpContent>();
        viewport.ClearAll();
        // Star is sorted descending, then level descending. For example, A (star 3, lv 5), B (star
        // 3, lv 9) and C (star 4, lv 1) give C, B, A. Exact ties keep dictionary enumeration
        // order.
        list = list.OrderByDescending(a => all[a].star).ThenByDescending(a => all[a].lv).ToList();
        bagList.AddRange(list);
        // Creates one row per entry, starting from the first.
        viewport.Init(bagList.Count, 0);

        // When a bag entry was selected, speech focus moves back to the unequipped list and reads
        // its current item.
        if (bagIndex != -1)
        {
            JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId));
        }
    }
    /// <summary>
    /// Called for each row the recycled list shows. dataIndex is a position in bagList, and one row
    /// object may be filled again for another index.
    /// </summary>
    private void onInitBagItem(GameObject go, int dataIndex)
    {
        Dictionary<string, WarSpirit> all = Global.GetInstance.Fairyland.WarSpiritDict;
        Text name = go.transform.Find("Name").GetComponent<Text>();
        Text level = go.transform.Find("Number").GetComponent<Text>();
        Text value = go.transform.Find("Value").GetComponent<Text>();
        string uuid = bagList[dataIndex];
        WarSpiritData warSpiritData = WarSpiritData.GetInstance;
        // Unity's overloaded null check on go catches rows destroyed before the asset arrives.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySpirit", all[uuid].id.ToString(), delegate (UnityEngine.Object obj)
        {
            //这是一个异步过程，发生回调时可能物品格子已经被销毁
            if (go != null)
            {
                go.transform.Find("Icon").GetComponent<Image>().sprite = obj as Sprite;
            }
        });
        var itemName = warSpiritData.GetItemName(all[uuid].id);
        name.text = itemName;
        level.text = all[uuid].lv.ToString();
        // Shows the type name and star name from WarSpiritData, joined by a colon.
        value.text = $"{warSpiritData.ToItemType(all[uuid].type)}:{warSpiritData.ToItemStar(all[uuid].star)}";
        // Earlier listeners are removed each time a row is initialised, so a reused row object
        // fires only the handler for its current data.
        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        // dataIndex is captured when the row is initialised. A click selects that entry, speaks
        // its short description, and refreshes the buttons and details through UpdateMountText.
        go.GetComponent<EXUI>().onClick.AddListener(delegate () { OnBagToggleClick(dataIndex); PlatformAdaptManage.GetInstance.PlayTextSound($"已选择{warSpiritData.GetShortDec(all[uuid])}", $"Selected {warSpiritData.GetShortDec(all[uuid])}"); UpdateMountText(); });
    }

    /// <summary>
    /// 战灵列表每个战灵绑定的点击事件，此方法仅修改对应的索引，不刷新界面
    /// </summary>
    /// <param name="index"></param>
    private void OnBagToggleClick(int index)
    {
        // Clearing gridIndex makes focusItem resolve from the bag list.
        bagIndex = index;
        gridIndex = -1;
    }
    /// <summary>
    /// Has three states: a slot is selected (Unequip), a bag entry is selected (Equip), or nothing
    /// is selected, where all three action buttons are disabled.
    /// </summary>
    private void UpdateMountText()
    {
        Text context = transform.Find("Bg/Right/MountBtn/Text").GetComponent<Text>();
        WarSpiritData data = WarSpiritData.GetInstance;
        if (gridIndex != -1)
        {
            context.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Unequip" : "卸下";          
            transform.Find("Bg/Right/SynthesizeBtn").GetComponent<Button>().interactable = true;
            transform.Find("Bg/Right/OnekeySynthesizeBtn").GetComponent<Button>().interactable = true;
            transform.Find("Bg/Right/MountBtn").GetComponent<Button>().interactable = true;
            UpdateDec();
        }
        else if (bagIndex != -1)
        {
            Dictionary<string, WarSpirit> all = Global.GetInstance.Fairyland.WarSpiritDict;
            context.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Equip" : "上阵";           
            transform.Find("Bg/Right/SynthesizeBtn").GetComponent<Button>().interactable = true;
            transform.Find("Bg/Right/OnekeySynthesizeBtn").GetComponent<Button>().interactable = true;
            transform.Find("Bg/Right/MountBtn").GetComponent<Button>().interactable = true;
            UpdateDec();
        }
        else
        {
            context.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Equip" : "上阵";            
            transform.Find("Bg/Right/SynthesizeBtn").GetComponent<Button>().interactable = false;
            transform.Find("Bg/Right/OnekeySynthesizeBtn").GetComponent<Button>().interactable = false;
            transform.Find("Bg/Right/MountBtn").GetComponent<Button>().interactable = false;
        }
    }
    /// <summary>
    /// 替换详情界面内容
    /// </summary>
    private void UpdateDec()
    {
        // DecBG children hold one text line each. With no focus, every line is blanked.
        Transform decParent = transform.Find("Bg/Left/DecBG");
        if (focusItem == null)
        {
            for (int i = 0; i < decParent.childCount; i++)
            {
                decParent.GetChild(i).GetComponent<Text>().text = "";
            }
        }
        else
        {
            // GetDec gets the equipped flag so the text can depend on it. Its array fills children
            // 0 to dec.Length-1, so DecBG needs at least that many Text children.
            var dec = WarSpiritData.GetInstance.GetDec(focusItem, focusItem.isEquiped);
            for (int i = 0; i < dec.Length; i++)
            {
                decParent.GetChild(i).GetComponent<Text>().text = dec[i];
            }
        }
    }
    /// <summary>
    /// 替换统御度
    /// </summary>
    public void UpdateCapacity()
    {
        // Shown as used/max. For example, Capacity 4 and max 10 read "Command:4/10".
        GlobalHome fairyland = Global.GetInstance.Fairyland;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            Capacity.text = $"Command:{fairyland.WarSpiritCapacity}/{fairyland.WarSpiritCapacityMAX}";
        }
        else
        {
            Capacity.text = $"统御度:{fairyland.WarSpiritCapacity}/{fairyland.WarSpiritCapacityMAX}";
        }        
    }
    /// <summary>
    /// 战灵格子点击事件
    /// </summary>
    /// <param name="grid"></param>
    /// <param name="index"></param>
    private void OnSoulGridButtonClick(EXUI grid, int index)
    {
        // index is the 1-based child name. Only an occupied slot becomes the selection; an empty
        // one leaves nothing selected, so the buttons are disabled.
        if (Global.GetInstance.Fairyland.GetEquipedWarSpirit()[index - 1] != null)
        {
            //选中上阵格子
            gridIndex = index - 1;
        }
        else
        {
            gridIndex = -1;
        }
        // The bag selection is always cleared, whether or not the slot is occupied.
        bagIndex = -1;
        UpdateDec();
        UpdateMountText();
    }
    /// <summary>
    /// 上阵/卸载事件
    /// </summary>
    private void OnMountButtonClick()
    {
        // The Unequip option reads gridIndex when it is chosen, not when the dialog opens.
        WarSpirit[] gridList = Global.GetInstance.Fairyland.GetEquipedWarSpirit();
        if (gridIndex != -1)
        {
            string content = $"是否卸下{WarSpiritData.GetInstance.GetItemName(gridList[gridIndex].id)}战灵，可在战灵道具栏中重新选择装备。";
            string enContent = $"Unequip {WarSpiritData.GetInstance.GetItemName(gridList[gridIndex].id)} War Spirit? You can re-equip it from the War Spirit inventory.";
            GameBase.CreateMakeSelect(delegate (MakeSelectLayer obj)
            {
                obj.SetContent(PlatformAdaptManage.GetInstance.UseEnglish ? enContent : content);
                obj.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Unequip" : "卸下", delegate ()
                {
                    // This option refreshes nothing on this screen; the local slot update and the
                    // redraw are in onEquipOrUnEquip.
                    WarSpiritEnc.Unequip(gridList[gridIndex].uuid);

                });
                // Cancel has no handler and only closes the dialog.
                obj.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Cancel" : "取消", null);
            });
        }
        else if (bagIndex != -1)
        {
            //装备战灵
            string uuid = bagList[bagIndex];
            // The Command check runs before any dialog, so a spirit that does not fit gets a
            // message and no prompt.
            if (!Global.GetInstance.Fairyland.CanEuqip(uuid))
            {
                GameBase.Msg("你当前统御度不足，无法装备战灵，请先提升统御度", "Insufficient Command. Cannot equip War Spirit. Please upgrade Command first.", true);
                return;
            }
            Dictionary<string, WarSpirit> all = Global.GetInstance.Fairyland.WarSpiritDict;
            string content = $"是否装备{WarSpiritData.GetInstance.GetItemName(all[uuid].id)}战灵？";
            string enContent = $"Equip {WarSpiritData.GetInstance.GetItemName(all[uuid].id)} War Spirit?";
            GameBase.CreateMakeSelect(delegate (MakeSelectLayer obj)
            {
                obj.SetContent(PlatformAdaptManage.GetInstance.UseEnglish ? enContent : content);
                obj.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Equip" : "装备", delegate ()
                {
                    // Uses the uuid captured at click time, so a later change of selection does
                    // not change which spirit is equipped.
                    WarSpiritEnc.Equip(uuid);
                });
                obj.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Cancel" : "取消", null);
            });
        }
        else
        {
            // Reached only when neither index is set.
            GameBase.Msg("请选择要卸载或装备的战灵", "Please select a War Spirit to unequip or equip.", true);
        }
    }
    //装备或卸下回调
    internal void onEquipOrUnEquip(WarSpirit item)
    {
        // The slot comes from the spirit's type: a type 3 spirit goes into gridList[2], shown in
        // slot child "3".
        WarSpirit[] gridList = Global.GetInstance.Fairyland.GetEquipedWarSpirit();

        if (item.isEquiped)//装备
        {
            GameBase.Msg("装备成功", "Equip successful", true);
            gridList[item.type - 1] = item;
            // The equipped spirit has left the bag list, so the bag selection is dropped;
            // gridIndex is left unchanged.
            bagIndex = -1;
        }
        else//卸下
        {
            GameBase.Msg("卸下成功", "Unequip successful", true);
            gridList[item.type - 1] = null;
            // The slot is now empty, so the slot selection is dropped.
            gridIndex = -1;
        }
        // UpdateBag runs first so bagList reflects the new isEquiped flags before the slots,
        // buttons and Command text are redrawn.
        UpdateBag();
        UpdateAllGrid();
        UpdateMountText();
        UpdateCapacity();
    }
    /// <summary>
    /// 统御度提升按钮点击事件
    /// </summary>
    private void OnPlusBtnClick()
    {
        // The cap is 30. Below 20 a point costs 3000 spirit stones; from 20 to 29 it costs 40
        // immortal stones. For example, 19 gives spirit stones, 20 immortal stones, and 30 stops
        // here.
        UInt16 currentCapacity = Global.GetInstance.Fairyland.WarSpiritCapacityMAX;
        if (currentCapacity >= 30)
        {
            GameBase.Msg("统御度已达最高", "Command has reached max level", true);
            return;
        }
        string content = "";
        string enContent = "";
        if (currentCapacity < 20)
        {
            content = "3000灵石";
            enContent = "3000 Spirit Stones";
        }
        else
        {
            content = "40仙石";
            enContent = "40 Immortal Stones";
        }
        string text = $"你现在拥有统御度{currentCapacity},是否花费{content}提升一点统御度?";
        string enText = $"Current Command: {currentCapacity}. Spend {enContent} to increase Command by 1?";
        // The prompt shows the current maximum and the cost. The request is sent only from the
        // confirmation callback.
        Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? enText : text, delegate (string inputPassword)
        {
            ActionParam param = new ActionParam();
            // The ActionParam has no fields set here, and WarSpiritDec.OnCapacityPlus is passed as
            // the handler.
            Global.GetInstance.FairylandNet.Send(4052, WarSpiritDec.OnCapacityPlus, param, true);
        }, false, null);
    }
    /// <summary>
    /// 吞噬按钮点击事件
    /// </summary>
    private void OnDevourBtn()
    {
        // Guards the focusItem dereference below. The button is also disabled in this state, but
        // the spoken menu can still invoke it.
        if (bagIndex == -1 && gridIndex == -1)//未选择战灵
        {
            PlatformAdaptManage.GetInstance.PlayTextSound("请选择一个战灵", "Please select a War Spirit");
            return;
        }
        // The uuid is read before the selection is cleared, and the load callback hands on this
        // captured value.
        string uuid = focusItem.uuid;
        GameEnvironment.GetInstance.LoadScene("WarSpiritDevourLayer", false, false, delegate (GameObject uiLayer) { uiLayer.GetComponent<WarSpiritDevourLayer>().UpdateItemList(uuid); });
        // Only the bag selection is cleared; a slot selection stays.
        bagIndex = -1;
    }
    /// <summary>
    /// 一键吞噬按钮点击事件
    /// </summary>
    private void OnOnekeyDevourBtn()
    {
        if (bagIndex == -1 && gridIndex == -1)//未选择战灵
        {
            PlatformAdaptManage.GetInstance.PlayTextSound("请选择一个战灵", "Please select a War Spirit");
            return;
        }
        // The focused spirit is the one that devours. The uuid is captured before the confirm
        // prompt opens.
        string uuid = focusItem.uuid;
        string text = "一键吞噬将会自动选取1级0经验的C品和B品战灵进行吞噬，每次最多吞噬20个战灵，你确定要继续吗？";
        string enText = "One-key Devour will automatically select Level 1, 0 EXP, Grade C and B War Spirits. Max 20 at a time. Continue?";
        Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? enText : text, delegate (string inputPassword)
        {
            WarSpiritEnc.OnekeyDevour(uuid);
            // The bag selection is cleared only when the player confirms.
            bagIndex = -1;
        }, false, null);
    }
    /// <summary>
    /// 根据属性类型获取属性名称
    /// </summary>
    private string GetAttributeTypeStringByType(int type)
    {
        // Any type outside 1 to 20 returns the empty string.
        string text = string.Empty;
        bool useEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
        switch (type)
        {
            case 1:
                text = useEnglish ? "Spirit" : "灵力";
                break;
            case 2:
                text = useEnglish ? "Speed" : "速度";
                break;
            case 3:
                text = useEnglish ? "HP" : "生命值";
                break;
            case 4:
                text = useEnglish ? "MP" : "真气值";
                break;
            case 5:
                text = useEnglish ? "Attack" : "攻击";
                break;
            case 6:
                text = useEnglish ? "Defense" : "防御";
                break;
            case 7:
                text = useEnglish ? "Hit" : "命中";
                break;
            case 8:
                text = useEnglish ? "Dodge" : "闪避";
                break;
            case 9:
                text = useEnglish ? "Crit" : "暴击";
                break;
            case 10:
                text = useEnglish ? "Tenacity" : "韧性";
                break;
            case 11:
                text = useEnglish ? "Metal Enh" : "金强";
                break;
            case 12:
                text = useEnglish ? "Wood Enh" : "木强";
                break;
            case 13:
                text = useEnglish ? "Water Enh" : "水强";
                break;
            case 14:
                text = useEnglish ? "Fire Enh" : "火强";
                break;
            case 15:
                text = useEnglish ? "Earth Enh" : "土强";
                break;
            case 16:
                text = useEnglish ? "Metal Res" : "金抗";
                break;
            case 17:
                text = useEnglish ? "Wood Res" : "木抗";
                break;
            case 18:
                text = useEnglish ? "Water Res" : "水抗";
                break;
            case 19:
                text = useEnglish ? "Fire Res" : "火抗";
                break;
            case 20:
                text = useEnglish ? "Earth Res" : "土抗";
                break;
        }
        return text;
    }
    public override void AddComponentTts()
    {
        // The ids start at 0 because the closures below capture these variables, not their values,
        // so they see the ids assigned later in this method.
        int gridDetailMenuId = 0;
        int part1DetailMenuId = 0;
        int part2DetailMenuId = 0;
        // Entry point for the equipped slots. Activating it descends into the slot list and
        // records itself as the place to return to.
        gridDetailMenuId = CreateMainMenuElement(string.Empty, string.Empty, GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {

            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = PlatformAdaptManage.GetInstance.UseEnglish ? "Equipped War Spirit" : "已上阵战灵";
            }
            //跳转到已上阵战灵格子列表
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                JumpToLayer(part2DetailMenuId);
                lastDetailMenuId = gridDetailMenuId;
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Left/WarSpirit"), GesturesElementControl.GEC_NONE, null, null);
        //跳转到已上阵或未上阵菜单的锚点
        part2DetailMenuId = CreateMainMenuElement(string.Empty, string.Empty, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        //已上阵界面的战灵格子
        Transform grids = transform.Find("Bg/Left/WarSpirit");
        // Adds one spoken element per slot child, using the same 1-based naming as the visual
        // slots.
        for (int i = 0; i < grids.childCount; i++)
        {
            int index = i + 1;
            EXUI grid = grids.Find($"{index}").GetComponent<EXUI>();
            CreateMenuElement(part2DetailMenuId, string.Empty, string.Empty, GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
            {
                // The equipped array is read on every callback, so speech always matches the
                // current slots.
                var gridList = Global.GetInstance.Fairyland.GetEquipedWarSpirit();
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    string text = string.Empty;
                    if (gridList[index - 1] != null)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            text = $"{WarSpiritData.GetInstance.GetShortDec(gridList[index - 1])}, click to operate";
                        }
                        else
                        {
                            text = $"{WarSpiritData.GetInstance.GetShortDec(gridList[index - 1])}，点击操作";
                        }
                    }
                    else
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            // An empty slot is named by its type, because slot n holds only type n
                            // spirits.
                            text = $"{WarSpiritData.GetInstance.ToItemType((byte)index)} War Spirit Empty";
                        }
                        else
                        {
                            text = $"{WarSpiritData.GetInstance.ToItemType((byte)index)}战灵为空";
                        }
                    }
                    cb.SoundString = text;
                    return;
                }
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    if (gridList[index - 1] == null)
                    {
                        // Arguments here are Chinese first, then English.
                        PlatformAdaptManage.GetInstance.PlayTextSound($"{WarSpiritData.GetInstance.ToItemType((byte)index)}战灵为空", $"{WarSpiritData.GetInstance.ToItemType((byte)index)} War Spirit Empty");
                        return;
                    }
                    // Selects the slot the same way a tap does, remembers the slot list as the
                    // return target, and moves into the detail menu.
                    gridIndex = index - 1;
                    bagIndex = -1;
                    UpdateMountText();
                    UpdateDec();
                    lastDetailMenuId = part2DetailMenuId;
                    JumpToLayer(part1DetailMenuId);
                }
            }, ScreenArea.Screen_PartI, null, grid);
        }
        // Activating this element clicks PlusBtn, so OnPlusBtnClick's cap check and cost prompt
        // apply; at 30 the upgrade hint is left out.
        CreateMainMenuElement(string.Empty, string.Empty, GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                GlobalHome fairyland = Global.GetInstance.Fairyland;
                string text = "";
                if (fairyland.WarSpiritCapacityMAX >= 30)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        text = $"Command {fairyland.WarSpiritCapacityMAX}, Used {fairyland.WarSpiritCapacity}";
                    }
                    else
                    {
                        text = $"统御度{fairyland.WarSpiritCapacityMAX},已占用{fairyland.WarSpiritCapacity}点";
                    }                 
                }
                else
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        text = $"Command {fairyland.WarSpiritCapacityMAX}, Used {fairyland.WarSpiritCapacity}, click to upgrade";
                    }
                    else
                    {
                        text = $"统御度{fairyland.WarSpiritCapacityMAX},已占用{fairyland.WarSpiritCapacity}点,点击提升";
                    }                    
                }
                cb.SoundString = text;
                return;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Left/PlusBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Left/PlusBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "上阵战灵会占用统御度，统御度不够则无法上阵战灵", "Equipping War Spirits consumes Command. Cannot equip if Command is insufficient.");


        //未上阵战灵界面滑动列表，选择战灵
        part2MenuId = CreateMainDynamicElement("未上阵战灵", "Unequipped War Spirit", delegate (DGCallbackParams param)
        {
            // The row text is played directly instead of being returned through the callback.
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                Dictionary<string, WarSpirit> all = Global.GetInstance.Fairyland.WarSpiritDict;
                string text = string.Empty;
                // param.Index is a position in bagList, matching the visual rows.
                var warSpirit = all[bagList[param.Index]];
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    text = $"{WarSpiritData.GetInstance.GetShortDec(warSpirit)}, click to operate";
                }
                else
                {
                    text = $"{WarSpiritData.GetInstance.GetShortDec(warSpirit)}，点击操作";
                }

                PlatformAdaptManage.GetInstance.PlayTextSound(text, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                return;
            }
            if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // Selects the row, refreshes buttons and details, remembers this list as the
                // return target, and opens the detail menu.
                OnBagToggleClick(param.Index);
                UpdateMountText();
                UpdateDec();
                lastDetailMenuId = part2MenuId;
                JumpToLayer(part1DetailMenuId);
            }
        }, bagList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, transform.Find("Bg/Right/ItemList/Viewport").GetComponent<UIWarpContent>());

        // Assigned only here, after the closures above that jump to it; they read the variable
        // when they run.
        part1DetailMenuId = CreateMainMenuElement(string.Empty, string.Empty, GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        // Submenu that reads the detail panel line by line, one element per DecBG child.
        int menuId2 = CreateMenuElement(part1DetailMenuId, "战灵详情,点击查看", "War Spirit Details, click to view", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_NONE);
        var trs = transform.Find("Bg/Left/DecBG");
        for (int i = 0; i < trs.childCount; i++)
        {
            // Per-iteration copy so each closure reads its own child.
            int index = i;
            CreateMenuElement(menuId2, string.Empty, string.Empty, GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    if (index == 2 && focusItem != null)
                    {
                        int deltaExp = PlayerLevelData.GetInstance.GetWarSpiritExpMax((UInt16)focusItem.lv) - focusItem.exp;
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            cb.SoundString = $"EXP {focusItem.exp}, Need {(deltaExp < 0 ? 0 : deltaExp)} to upgrade";
                            return;
                        }
                        cb.SoundString = $"经验{focusItem.exp},升级还需经验{(deltaExp < 0 ? 0 : deltaExp)}";
                        return;
                    }

                    // Every other line reads whatever text the panel shows at that moment.
                    cb.SoundString = trs.GetChild(index).GetComponent<Text>().text;
                }
            }, ScreenArea.Screen_PartI, null, trs.GetChild(index), GesturesElementControl.GEC_NONE);
        }
        CreateMenuElement(part1DetailMenuId, string.Empty, string.Empty, GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            //上阵/卸载
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Speaks the current label, so it says Equip or Unequip according to
                // UpdateMountText.
                cb.SoundString = transform.Find("Bg/Right/MountBtn/Text").GetComponent<Text>().text;
                return;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Clicks the real button, so the same checks and dialogs run, and then returns to
                // the menu the detail was opened from.
                transform.Find("Bg/Right/MountBtn").GetComponent<Button>().onClick.Invoke();
                JumpToLayer(lastDetailMenuId, GetCurrentSound(lastDetailMenuId));
                return;
            }
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                // A down gesture leaves the detail menu without acting.
                JumpToLayer(lastDetailMenuId, GetCurrentSound(lastDetailMenuId));
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/MountBtn").GetComponent<Button>());
        //吞噬
        CreateMenuElement(part1DetailMenuId, "吞噬", "Devour", GesturesActionType.AT_CALLBACKTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/SynthesizeBtn").GetComponent<Button>());
        //一键吞噬
        CreateMenuElement(part1DetailMenuId, "一键吞噬", "One-key Devour", GesturesActionType.AT_CALLBACKTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/OnekeySynthesizeBtn").GetComponent<Button>());
        // Bound to the handbook button, which loads the handbook scene.
        CreateMainMenuElement("战灵图鉴", "War Spirit Handbook", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/GuideBtn").GetComponent<Button>());
    }
    /// <summary>
    /// Read by UpdateBag to refocus the unequipped list; stays 0 until AddComponentTts assigns it.
    /// </summary>
    private int part2MenuId;//未上阵战灵列表菜单
    /// <summary>
    /// Assigned in ButtonAddListener; UpdateCapacity needs it set.
    /// </summary>
    private Text Capacity;//统御度文本
    /// <summary>
    /// Set each time a detail menu is entered, and used by the mount element to go back.
    /// </summary>
    private int lastDetailMenuId;//进入详情前所在的菜单
    /// <summary>
    /// 战灵列表
    /// </summary>
    private List<string> bagList = new List<string>();//战灵背包列表，未上阵的战灵
    /// <summary>
    /// -1 means no bag entry is selected; otherwise it is a position in bagList.
    /// </summary>
    private int bagIndex = -1;//当前右侧未上阵战灵列表打开的战灵的序号
    /// <summary>
    /// -1 means no slot is selected; otherwise it is a 0-based index into the equipped array.
    /// </summary>
    private int gridIndex = -1;//当前选择的已经上阵的战灵的序号
}
