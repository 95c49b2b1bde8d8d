/*
 * Runs the equipment screen: a scrolling list of the character's equipment, a property view for
 * the selected piece, and six function panels for forging, recasting, refining, inlaying stones,
 * blessing and enchanting. Selecting a row sets the shared Equip field, and every panel, readout
 * and result method reads it. Each paid action asks the player to confirm, then sends a request
 * through EquipEnc. The public ...Success methods refresh the panel and report the result. Fields
 * such as sengokuIndex, targetid, recastMultiple and enchantingIndex carry the choice made before
 * confirmation to those result methods. AddComponentTts builds a spoken gesture menu tree that
 * mirrors the screen.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;
public class EquipmentLayer :GameBase
{
    /// <summary>
    /// Refine cap. UpdateRefinePanle and OnRefineButtonClick both stop at this level, so from this
    /// class GetRefineSucessRate is only asked about levels 0 to 11, where its rate stays above
    /// zero. The max-level texts print this value directly.
    /// </summary>
    const byte REFINE_LEVEL_MAX = 12;
    /// <summary>
    /// Row toggles of the equipment list, in the order the list created them. equipIndex,
    /// ForgingSuccess and the gesture menu's param.Index all index into it, so a toggle's position
    /// here has to equal its UIWarpContentItem.Index for the right row to be refreshed or selected.
    /// </summary>
    List<Toggle> equipToggleList;
    /// <summary>
    /// Stones that can be inlaid on the current equipment, one entry per stone id with its bag
    /// count. GetSetItemNum rebuilds it every time the inlay panel refreshes. The inlay rows, the
    /// conversion target candidates, the inlay gesture list and SetSuccess all read it by index.
    /// </summary>
    List<HomeBagInfoItem> setList;
    /// <summary>
    /// Rows of the inlay list. UpdateSetPanle clears it before rebuilding so that its indexes
    /// restart at 0 and line up with setList for the gesture menu.
    /// </summary>
    List<UIWarpContentItem> setToggleList;
    /// <summary>
    /// Rows of the conversion popup. It is cleared before each rebuild so its indexes line up with
    /// Equip.sengoku, which the popup rows and their speech read.
    /// </summary>
    List<UIWarpContentItem> disassembleToggleList;
    /// <summary>
    /// Equipment currently shown, looked up from Fairyland by type (selected row index + 1). Every
    /// panel, every readout and every result method reads it, and UpdateEnchantingPanle and
    /// DisassembleSuccess modify its lists in place.
    /// </summary>
    EquipmentInfo Equip;

    /// <summary>
    /// Position of the selected row in the equipment list. The equipment type shown is this value
    /// plus one, and ForgingSuccess uses it to refresh the same row.
    /// </summary>
    byte equipIndex; 
    /// <summary>
    /// Shared by two flows with different meanings. OnSetButtonClick stores an index into setList
    /// here, which SetSuccess reads; the conversion flow stores an index into Equip.sengoku, which
    /// DisassembleSuccess reads. Each result method must therefore follow the request it belongs
    /// to.
    /// </summary>
    int sengokuIndex;
    /// <summary>
    /// Enchant type chosen last, using the codes of GetEnchantingRange (1 mana, 2 HP, 3 attack, 4
    /// defence, 5 speed). It is kept so EnchantingSuccess looks up and rates the same entry that
    /// was requested.
    /// </summary>
    byte enchantingIndex;
    /// <summary>
    /// Stone id chosen as the conversion target. DisassembleSuccess reads it to find the existing
    /// destination stone or to create a new one.
    /// </summary>
    int targetid;
    /// <summary>
    /// Multiplier of the last recast button pressed (1, 5 or 10). The confirm callback reads this
    /// field when it runs.
    /// </summary>
    byte recastMultiple=1;
    /// <summary>
    /// Panel code passed to GoToOtherUI. It is held here until the delayed GoToInvoke reads it.
    /// </summary>
    int tempType;
    /// <summary>
    /// Gesture menu ids of the six function panels, in toggle order: forge, recast, refine, inlay,
    /// bless, enchant. AddComponentTts fills them, and both the toggle menu and GoToInvoke jump to
    /// them.
    /// </summary>
    int[] part2DetailMenuId = new int[6];
    /// <summary>
    /// Sound played when the layer finishes; overrides the GameBase hook.
    /// </summary>
    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/zhuangbei", false);
    }
    /// <summary>
    /// GameBase entry point. All building and listener wiring happens in UpdateEquipLayer.
    /// </summary>
    public override void  Init()
    {
        UpdateEquipLayer();
    }
    /// <summary>
    /// Registers every button and toggle handler. UpdateEquipLayer calls it once;
    /// UnityEvent.AddListener adds another copy on each call, so calling it again would run every
    /// handler twice.
    /// </summary>
    private void ButtonAddListener()
    {
        // Closing destroys the whole layer object, not just the window.
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(
            delegate()
            {
                UnityEngine.Object.Destroy(this.gameObject);
            }
        );
        // Base listens to its EXUI click rather than to the toggle's value. The click re-runs row
        // selection for the current equipment, which redraws the property view and brings Bg/Right
        // back from any open panel.
        transform.Find("Bg/ToggleManage/Base").GetComponent<EXUI>().onClick.AddListener(
            delegate() 
            {
                OnEquipToggleClick(equipToggleList[equipIndex]);
            }
        );
        // The six function toggles pass panel indexes 0 to 5 to OnFunctionButtonClick. The bool
        // argument is ignored, so each handler runs whenever its toggle's value changes, in either
        // direction.
        transform.Find("Bg/ToggleManage/Forging").GetComponent<Toggle>().onValueChanged.AddListener(
            delegate(bool a)
            {
                OnFunctionButtonClick(0);
            }
        );
        transform.Find("Bg/ToggleManage/Recast").GetComponent<Toggle>().onValueChanged.AddListener(
            delegate(bool a)
            {
                OnFunctionButtonClick(1);
            });

        transform.Find("Bg/ToggleManage/Refine").GetComponent<Toggle>().onValueChanged.AddListener(
            delegate(bool a)
            {
                OnFunctionButtonClick(2);
            });

        transform.Find("Bg/ToggleManage/Set").GetComponent<Toggle>().onValueChanged.AddListener(
            delegate(bool a)
            {
                OnFunctionButtonClick(3);
            }
        );
        transform.Find("Bg/ToggleManage/Bless").GetComponent<Toggle>().onValueChanged.AddListener(
            delegate(bool a)
            {
                OnFunctionButtonClick(4);
            }
        );
        transform.Find("Bg/ToggleManage/Enchant").GetComponent<Toggle>().onValueChanged.AddListener(
            delegate(bool a)
            {
                OnFunctionButtonClick(5);
            }
        );
        transform.Find("Bg/Function/forgingPanel/forgingBtn").GetComponent<Button>().onClick.AddListener(
            delegate()
            {
                OnForgingButtonClick();
            }
        );
        // The three recast buttons differ only in the multiplier they pass: 1, 5 and 10 times the
        // base cost.
        transform.Find("Bg/Function/recastPanel/recastBtn1").GetComponent<Button>().onClick.AddListener(
            delegate()
            {
                OnRecastButtonClick(1); 
            }
        );
        transform.Find("Bg/Function/recastPanel/recastBtn2").GetComponent<Button>().onClick.AddListener(
            delegate()
            {
                OnRecastButtonClick(5);
            }
        );
        transform.Find("Bg/Function/recastPanel/recastBtn3").GetComponent<Button>().onClick.AddListener(
            delegate()
            {
                OnRecastButtonClick(10); 
            }
        );
        transform.Find("Bg/Function/refinePanel/refineBtn").GetComponent<Button>().onClick.AddListener(
            delegate()
            {
                OnRefineButtonClick();
            }
        );
        // This button starts conversion for the whole equipment. The overload taking a row item is
        // used by the rows of the conversion popup.
        transform.Find("Bg/Function/setPanel/setProperty/disassembleBtn").GetComponent<Button>().onClick.AddListener(
            delegate()
            {
                OnDisassembleButtonClick();
            }
        );

        // Preview opens the skill list scene; the bless button asks for confirmation before
        // sending a request.
        transform.Find("Bg/Function/lightPanel/lightPreviewBtn").GetComponent<Button>().onClick.AddListener(OnLightPreviewButtonClick);
        transform.Find("Bg/Function/lightPanel/lightBtn").GetComponent<Button>().onClick.AddListener(OnLightButtonClick);
        // Each enchant button passes the type code used by every enchant method here: psychic 1,
        // blood 2, attack 3, defence 4, speed 5.
        transform.Find("Bg/Function/enchantingPanel/enchantingBtn/bloodBtn").GetComponent<Button>().onClick.AddListener(
            delegate()
            {
                OnEnchantingButtonClick(2);
            }
        );
        transform.Find("Bg/Function/enchantingPanel/enchantingBtn/psychicBtn").GetComponent<Button>().onClick.AddListener(
            delegate()
            {
                OnEnchantingButtonClick(1);
            }
        );
        transform.Find("Bg/Function/enchantingPanel/enchantingBtn/attackBtn").GetComponent<Button>().onClick.AddListener(
            delegate()
            {
                OnEnchantingButtonClick(3);
            }
        );
        transform.Find("Bg/Function/enchantingPanel/enchantingBtn/defenceBtn").GetComponent<Button>().onClick.AddListener(
            delegate()
            {
                OnEnchantingButtonClick(4);
            }
        );
        transform.Find("Bg/Function/enchantingPanel/enchantingBtn/speedBtn").GetComponent<Button>().onClick.AddListener(
            delegate()
            {
                OnEnchantingButtonClick(5);
            }
        );
        // Closing the conversion popup only hides it. Its rows stay in disassembleToggleList until
        // the next rebuild clears them.
        transform.Find("Bg/Function/setPanel/disassemblePanel/Bg/closeBtn").GetComponent<Button>().onClick.AddListener(
            delegate()
            {
                transform.Find("Bg/Function/setPanel/disassemblePanel").gameObject.SetActive(false);
            }
        );
    }

    /// <summary>
    /// Builds the screen in order. It creates fresh lists, then sizes the equipment list by
    /// Fairyland's equipment count and selects the first row. It then draws the property view,
    /// attaches the item callbacks of the two stone lists, wires the listeners, and finally
    /// overwrites the labels with English text when English is on.
    /// </summary>
    private void UpdateEquipLayer()
    {
        setList = new List<HomeBagInfoItem>();

        equipToggleList = new List<Toggle>();
        disassembleToggleList = new List<UIWarpContentItem>();
        setToggleList = new List<UIWarpContentItem>();
        // The row callback is set before Init so that rows built by Init pass through
        // onInitEquipItem and are added to equipToggleList.
        transform.Find("Bg/EquipItemList/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitEquipItem;
        transform.Find("Bg/EquipItemList/Viewport").GetComponent<UIWarpContent>().Init(
            Global.GetInstance.Fairyland.GetEquipCount());

        transform.Find("Bg/Right").gameObject.SetActive(true);

        // Turns on the first row and shows the equipment of type 1, which matches the default
        // equipIndex of 0. ShowProperty below reads Equip, so it relies on this branch having set
        // it.
        if (equipToggleList.Count > 0)
        {
            equipToggleList[0].isOn = true;
            Equip = Global.GetInstance.Fairyland.FindEquipByType(1);
        }
        ShowProperty();

        // Only the callbacks are attached here. These two lists are sized later: the inlay list by
        // UpdateSetPanle and the conversion list by OnDisassembleButtonClick.
        transform.Find("Bg/Function/setPanel/disassemblePanel/Bg/disassembleItemList/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitDisassembleItem;
        transform.Find("Bg/Function/setPanel/selectScroll View/Viewport").GetComponent<UIWarpContent>().onInitializeItem = onInitetItem;

        ButtonAddListener();

        // Overwrites the scene's own label and tip texts. The gesture readouts later read these
        // same Text components, so they speak the language chosen here.
        if (UseEnglish)
        {
            transform.Find("Bg/ToggleManage/Base/Text").GetComponent<Text>().text = "Information";
            transform.Find("Bg/ToggleManage/Forging/Text").GetComponent<Text>().text = "Forge";
            transform.Find("Bg/ToggleManage/Recast/Text").GetComponent<Text>().text = "Recast";
            transform.Find("Bg/ToggleManage/Refine/Text").GetComponent<Text>().text = "Refine";
            transform.Find("Bg/ToggleManage/Set/Text").GetComponent<Text>().text = "Inlay";
            transform.Find("Bg/ToggleManage/Bless/Text").GetComponent<Text>().text = "Bless";
            transform.Find("Bg/ToggleManage/Enchant/Text").GetComponent<Text>().text = "Enchant";
            transform.Find("Bg/Function/forgingPanel/forgingTip/Text").GetComponent<Text>().text = "After an item is forged, its equipment level rises by 10. The base attributes themselves stay the same, but the allowable range for those attributes expands, allowing higher values to be attained after recasting.";
            transform.Find("Bg/Function/refinePanel/refineTip/Text").GetComponent<Text>().text = "The equipment’s maximum refinement level is 12.  \r\nEach point of refinement raises the item’s base attributes by 2.5% per level.  \r\nRefinement consumes Equipment Souls and Immortal Coins.  \r\nThere is a chance of failure when refining; if the attempt fails, the refinement level does not change.  \r\nAfter a preset number of consecutive failures, the next refinement attempt is guaranteed to succeed.";
            transform.Find("Bg/Function/setPanel/setTip/Text").GetComponent<Text>().text = "The inlaying level of an equipment is limited by its equipment level; the maximum inlaying level equals equipment level ÷ 10.  \r\nBy Conversion Soul Stone, you can transform an already‑inlaied soul stone into a different type of soul stone. After the conversion, the inlaying level of the equipment is reduced by 1." ;
            transform.Find("Bg/Function/lightPanel/lightTip/Text").GetComponent<Text>().text = "Blessing an equipment randomly replaces its skill, granting a new skill that remains active for up to 30 days. The skill obtained from each blessing is guaranteed not to duplicate any skill that is already active on any of equipped items. Each blessing operation consumes Equipment Essence and Immortal Coins.";
            transform.Find("Bg/Function/enchantingPanel/enchantingTip/Text").GetComponent<Text>().text = "Only weapons can receive enchantments.  \r\nA weapon may hold up to five distinct enchantment attributes simultaneously.  \r\nEach individual enchantment lasts for 24 hours.  \r\nEnchantments can be reapplied; the effect that remains active is the one from the most recent application.";
        }
    }

    /// <summary>
    /// Called for each created row. It registers the row's toggle and puts it in the viewport's
    /// ToggleGroup so only one row is on at a time. It then fills the row's texts and hooks its
    /// EXUI click to selection. The toggle is captured in the closure so each row selects itself.
    /// </summary>
    private void onInitEquipItem(GameObject go, int dataIndex)
    {
        Toggle temp = go.GetComponent<Toggle>();

        equipToggleList.Add(temp);

        // All rows share the ToggleGroup found on the list viewport object.
        temp.group = transform.Find("Bg/EquipItemList/Viewport").GetComponent<UIWarpContent>().GetComponent<ToggleGroup>();

        UpdateEquipItem(go);

        go.GetComponent<EXUI>().onClick.AddListener(
            delegate()
            {
                OnEquipToggleClick(temp);
            }
            );
    }

    /// <summary>
    /// Fills one row from the equipment of type Index + 1: the icon loaded from Icon/JyEquip, the
    /// name, the level with a language-specific prefix or suffix, and the slot name. A null object
    /// is ignored.
    /// </summary>
    private void UpdateEquipItem(GameObject go)
    {
        if (go != null)
        {
            int index = go.GetComponent<UIWarpContentItem>().Index;

            EquipmentInfo equip = Global.GetInstance.Fairyland.FindEquipByType((byte)(index + 1));
            Image icon = go.transform.Find("Icon").GetComponent<Image>();
            Text nameText = go.transform.Find("Name").GetComponent<Text>();
            Text lvText = go.transform.Find("Level").GetComponent<Text>();
            Text typeText = go.transform.Find("Type").GetComponent<Text>();

            // The icon is set when LoadAsset delivers the sprite, looked up by the icon number
            // EquipData gives for the equipment id.
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyEquip", EquipData.GetInstance.GetIcon(equip.id).ToString(),
                delegate(UnityEngine.Object obj)
                {
                    icon.sprite = obj as Sprite;
                }
                );

            nameText.text = EquipData.GetInstance.GetEquipName(equip.id);
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                lvText.text = "Lv" + EquipData.GetInstance.GetEquipLv(equip.id).ToString();
            }
            else
            {
                lvText.text = EquipData.GetInstance.GetEquipLv(equip.id).ToString() + "级";
            }
            
            // Turns the slot code into a name; codes outside 1 to 9 give an empty string.
            typeText.text = EquipmentTypeToString(equip.type);
        }
    }

    /// <summary>
    /// Makes the clicked row current: it updates equipIndex and Equip, redraws the property view
    /// and turns Base on. If a function panel was open, Bg/Right is hidden, so the block below
    /// shows it again and hides every Function child. Enchant can be used only on type 1, which
    /// EquipmentTypeToString names Weapon.
    /// </summary>
    private void OnEquipToggleClick(Toggle go)
    {
        int index = go.GetComponent<UIWarpContentItem>().Index;
        equipIndex = (byte)index;
        Equip = Global.GetInstance.Fairyland.FindEquipByType((byte)(equipIndex + 1));
        ShowProperty();
        transform.Find("Bg/ToggleManage/Base").GetComponent<Toggle>().isOn = true;
        if (!transform.Find("Bg/Right").gameObject.activeSelf)
        {
            transform.Find("Bg/Right").gameObject.SetActive(true);
            for (int i = 0; i < transform.Find("Bg/Function").childCount; i++)
            {
                if (transform.Find("Bg/Function").GetChild(i).gameObject.activeSelf)
                {
                    transform.Find("Bg/Function").GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        if (Equip.type == 1)
        {
            transform.Find("Bg/ToggleManage/Enchant").GetComponent<Toggle>().interactable = true;
        }
        else
        {
            transform.Find("Bg/ToggleManage/Enchant").GetComponent<Toggle>().interactable = false;
        }
    }
    /// <summary>
    /// Builds one row of the conversion popup from Equip.sengoku[dataIndex], showing the stone's
    /// level, name, stat name and raw value. The row item is captured, not dataIndex, so the click
    /// handler reads the row's own Index.
    /// </summary>
    private void onInitDisassembleItem(GameObject go, int dataIndex)
    {
        UIWarpContentItem temp = go.GetComponent<UIWarpContentItem>();
        disassembleToggleList.Add(temp);
        Text content = go.transform.Find("contect").GetComponent<Text>();
        Button button = go.transform.Find("disassembleBtn").GetComponent<Button>();
        SengokuInfo sengoku = Equip.sengoku[dataIndex];
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            content.text = string.Format("☆Lv{0} {1}, Adds {2}{3};",
                sengoku.level, HomeItemData.GetInstance.GetItemName(sengoku.id), SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(sengoku.id)), sengoku.value);
        }
        else
        {
            content.text = string.Format("☆{0}级{1},增加{2}{3}；",
                sengoku.level, HomeItemData.GetInstance.GetItemName(sengoku.id), SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(sengoku.id)), sengoku.value);
        }

        button.onClick.AddListener(
            delegate()
            {
                OnDisassembleButtonClick(temp);
            }
            );

    }
    /// <summary>
    /// Converts one stone that the player picked in the popup. The candidates are setList entries
    /// whose id differs from that stone. With no candidate it shows a message and stops; with one
    /// it goes straight to confirmation; with several it opens a dialog with one option each. The
    /// chosen id goes to targetid and the stone's index to sengokuIndex, which DisassembleSuccess
    /// reads later. setList must already be filled by UpdateSetPanle.
    /// </summary>
    private void OnDisassembleButtonClick(UIWarpContentItem go)
    {
        // The popup is hidden first, whichever branch follows.
        transform.Find("Bg/Function/setPanel/disassemblePanel").gameObject.SetActive(false);
        sengokuIndex = go.Index;
        var sengokuInfo = Equip.sengoku[sengokuIndex];
        // FindAll returns a new list, so an empty list is the normal result when no other stone
        // type can be chosen.
        List<HomeBagInfoItem> targetList = setList.FindAll(x => x.ItemID != sengokuInfo.id);

        if (targetList == null || targetList.Count == 0)
        {
            Msg("没有可以转换的魂石", "No stones available for conversion");
            return;
        }
        // With exactly one candidate no choice dialog is needed; the target is set and the
        // confirmation is shown at once.
        if (targetList.Count == 1)
        {
            targetid = targetList[0].ItemID;
            string tips;
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                tips = string.Format("Converting stones reduces inlay level by 1. Are you sure you want to convert <color=red>{1}</color> Lv <color=red>{2}</color> on <color=red>{0}</color> to <color=red>{3}</color>?",
                EquipData.GetInstance.GetEquipName(Equip.id), HomeItemData.GetInstance.GetItemName(sengokuInfo.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(targetid));
            }
            else
            {
                tips = string.Format("转换魂石后镶嵌等级减1，你确定要将<color=red>{0}</color>上的<color=red>{1}</color>级<color=red>{2}</color>转换为<color=red>{3}</color>吗？",
                EquipData.GetInstance.GetEquipName(Equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));
            }
            // The password typed into the confirmation box is sent along with the source stone id,
            // the target id and the equipment type.
            Global.GetInstance.Fairyland.UseItemPasswordSure(tips, delegate (string inputPassword) { EquipEnc.GetDisassemble(sengokuInfo.id, targetid, Equip.type, inputPassword); });
        }
        else
        {
            // Each option sets targetid only when picked, then shows the same confirmation as the
            // single-candidate branch.
            GameBase.CreateDialog(
                layer =>
                {
                    layer.SetContent("选择目标魂石", "请选择要转换的目标魂石类型", true, null, "Select Target Stone", "Please select target stone type");
                    for (int i= 0; i < targetList.Count; i++)
                    {
                        // Copied on each pass so each option's closure keeps its own candidate
                        // instead of the last one in the loop.
                        var target = targetList[i];
                        layer.AddOption(HomeItemData.GetInstance.GetItemName(target.ItemID),
                            delegate()
                            {
                                targetid = target.ItemID;
                                string tips;
                                if (PlatformAdaptManage.GetInstance.UseEnglish)
                                {
                                    tips = string.Format("Converting stones reduces inlay level by 1. Are you sure you want to convert <color=red>{1}</color> Lv <color=red>{2}</color> on <color=red>{0}</color> to <color=red>{3}</color>?",
                                    EquipData.GetInstance.GetEquipName(Equip.id), HomeItemData.GetInstance.GetItemName(sengokuInfo.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(targetid));
                                }
                                else
                                {
                                    tips = string.Format("转换魂石后镶嵌等级减1，你确定要将<color=red>{0}</color>上的<color=red>{1}</color>级<color=red>{2}</color>转换为<color=red>{3}</color>吗？",
                                    EquipData.GetInstance.GetEquipName(Equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));
                                }
                                Global.GetInstance.Fairyland.UseItemPasswordSure(tips, delegate (string inputPassword) { EquipEnc.GetDisassemble(sengokuInfo.id, targetid, Equip.type, inputPassword); });
                            }
                        );
                    }
                }
            );
        }
    }

    /// <summary>
    /// Builds one inlay row for setList[dataIndex]. The preview value is the item's effect value
    /// times the level the stone would reach: its current level + 1, or 1 if it is not inlaid yet.
    /// For example, an effect of 5 on a stone already at level 2 previews 3 × 5 = 15. The cost
    /// depends on the equipment's total setLevel, not on the stone's level.
    /// </summary>
    private void onInitetItem(GameObject go, int dataIndex)
    {
        UIWarpContentItem temp = go.GetComponent<UIWarpContentItem>();
        setToggleList.Add(temp);
        Image icon = go.transform.Find("Icon").GetComponent<Image>();
        Text costContent = go.transform.Find("costText").GetComponent<Text>();
        Text num = go.transform.Find("numberText").GetComponent<Text>();

        var item = setList[dataIndex];
        int sengolevel = 1;
        SengokuInfo info = Equip.sengoku.Find(x => x.id == item.ItemID);
        if (info != null)
        {
            sengolevel = info.level + 1;
        }

        int value = HomeItemData.GetInstance.GetEffectValue(item.ItemID);

        value = sengolevel * value;

        string addvalue = value.ToString();
        // Ids of 10014 and above show the value as value × 0.1 percent, so 15 becomes 1.5%; lower
        // ids show the plain number.
        if (item.ItemID >= 10014)
        {
            addvalue = (value * 0.1).ToString() + "%";
        }


        // Both the stone count and the coin cost are looked up by Equip.setLevel, so every row
        // shows the same cost.
        int setmoney = EquipSetData.GetInstance.GetSetMoney(Equip.setLevel);
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            costContent.text = string.Format("Inlay <color=red>{0}</color> to add {5}{1};\nRequires <color=red>{2}</color> {3} and <color=red>{4}</color> Immortal Coins. Confirm?",
            HomeItemData.GetInstance.GetItemName(item.ItemID), 
            SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(item.ItemID)),
            EquipSetData.GetInstance.GetSetNumber(Equip.setLevel), 
            HomeItemData.GetInstance.GetItemName(item.ItemID), 
            setmoney.ToString(),
            addvalue);
        }
        else
        {
            // The Chinese text shortens coin amounts above 10000 to units of ten thousand with the
            // 万 suffix, so 25000 becomes 2.5万 while exactly 10000 stays as written. The English
            // text always prints the full number.
            costContent.text = string.Format("镶嵌<color=red>{0}</color>后增加{5}{1}；\n本次镶嵌需要<color=red>{2}</color>个{3}和<color=red>{4}</color>仙币，是否确定镶嵌？",
            HomeItemData.GetInstance.GetItemName(item.ItemID),
            SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(item.ItemID)),
            EquipSetData.GetInstance.GetSetNumber(Equip.setLevel), 
            HomeItemData.GetInstance.GetItemName(item.ItemID), 
            setmoney > 10000 ? (setmoney / 10000f).ToString() + "万" : setmoney.ToString(), 
            addvalue);
        }
        // Shows how many of this stone the bag holds. Rows are listed even when the count is zero.
        num.text = item.ItemNum.ToString();
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(item.ItemID).ToString(),
            delegate(UnityEngine.Object obj)
            {
                icon.sprite = obj as Sprite;
            }
        );
        // The first Button among the row's children starts the inlay confirmation for this row.
        go.GetComponentInChildren<Button>().onClick.AddListener(
            delegate()
            {
                OnSetButtonClick(temp);
            }
            );

    }

    /// <summary>
    /// Inlays the stone in setList[go.Index]. Once the equipment holds any stone, only ids already
    /// present are accepted; a new id gets a message and nothing is sent. The setList index is
    /// stored in sengokuIndex, which both the confirm callback and SetSuccess read.
    /// </summary>
    private void OnSetButtonClick(UIWarpContentItem go)
    {

        // With no stones inlaid yet, any listed stone may be chosen.
        if (Equip.sengoku.Count > 0)
        {
            var exists = Equip.sengoku.Exists(x => x.id == setList[go.Index].ItemID);
            if (!exists)
            {
                GameBase.Msg("一件装备只能镶嵌同一种魂石","Only one type of stone can be inlaid on a piece of equipment");
                return;
            }
        }
        int index = go.Index;
        sengokuIndex = index;
        string tips;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            tips = string.Format("Are you sure you want to inlay <color=red>{0}</color>?",
            HomeItemData.GetInstance.GetItemName(setList[index].ItemID));
        }
        else
        {
            tips = string.Format("是否确定要镶嵌<color=red>{0}</color>？",
            HomeItemData.GetInstance.GetItemName(setList[index].ItemID));
        }
        
        // The callback reads sengokuIndex when it runs, not when it is created.
        Global.GetInstance.Fairyland.UseItemPasswordSure(tips, 
        delegate (string inputPassword) { EquipEnc.GetSet(Equip.type, inputPassword, setList[sengokuIndex].ItemID);});

    }

    /// <summary>
    /// Rebuilds setList from the stone ids EquipData lists for this equipment, with counts from
    /// Fairyland's bag. ItemUUID is the id as text, which is the same form DisassembleSuccess gives
    /// a new stone's uuid and the form SetSuccess searches by. It returns the new count, which
    /// sizes the inlay list.
    /// </summary>
    private int GetSetItemNum()
    {
        GlobalHome home = Global.GetInstance.Fairyland;

        var seklist = EquipData.GetInstance.GetSetSengokuID(Equip.id);
        setList.Clear();
        foreach (int i in seklist)
        {
            int num = home.GetBagItemNum(i);
            HomeBagInfoItem temp = new HomeBagInfoItem(i);
            temp.ItemUUID = i.ToString();
            temp.ItemNum = num;
            setList.Add(temp);

        }
        return setList.Count;
    }

    /// <summary>
    /// Redraws Bg/Right from Equip. It shows name and level, the refine bonus on both slider and
    /// label, the base stats, the talent (first petSkill entry, blank unless positive), the inlaid
    /// stones, the skill and the enchantments.
    /// </summary>
    private void ShowProperty()
    {
        transform.Find("Bg/Right/Name/NameBg/Name").GetComponent<Text>().text = EquipData.GetInstance.GetEquipName(Equip.id);
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            transform.Find("Bg/Right/Name/Level").GetComponent<Text>().text =
                "Lv" + EquipData.GetInstance.GetEquipLv(Equip.id).ToString();
        }
        else
        {
            transform.Find("Bg/Right/Name/Level").GetComponent<Text>().text =
                EquipData.GetInstance.GetEquipLv(Equip.id).ToString() + "级";
        }
        // RefineEffectFun gives the total percent. At refine 4 it returns 25, so the label reads
        // +25.0%.
        transform.Find("Bg/Right/Name/RefineSlider").GetComponent<Slider>().value = RefineEffectFun();
        transform.Find("Bg/Right/Name/RefineSlider/Value").GetComponent<Text>().text = string.Format("+{0:F1}%", RefineEffectFun());
        transform.Find("Bg/Right/Name/Refine").GetComponent<Text>().text = "+" + Equip.refineLv.ToString();
        BaseProperty();

        // Only the first petSkill entry is shown; zero or less leaves the talent line blank.
        if (Equip.petSkill[0] > 0)
        {
            transform.Find("Bg/Right/Talent").GetComponent<Text>().text = DbDataBase<TalentData>.GetInstance.GetName(Equip.petSkill[0]) + "：" + DbDataBase<TalentData>.GetInstance.GetDesc(Equip.petSkill[0]);
        }
        else
        {
            transform.Find("Bg/Right/Talent").GetComponent<Text>().text = "";
        }

        SetProperty();
        // A blessed skill lasts 30 days from its time, so the expiry shown is that time plus 30
        // days. Without a skill the Null marker is shown instead.
        if (Equip.skill != null)
        {
            transform.Find("Bg/Right/Skill/Null").gameObject.SetActive(false);
            var skill = Equip.skill;
            string tempString;
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                tempString = string.Format("{0}:{1}, Costs {2} EP (Lasts until {3})",
                      SkillData.GetInstance.GetName(skill.id),
                      SkillData.GetInstance.GetDec(skill.id),
                      SkillData.GetInstance.GetCostEp(skill.id),
                      skill.time.AddDays(30).ToString("MM/dd HH:mm"));
            }
            else
            {
                tempString = string.Format("{0}:{1}，消耗斗气{2}(持续到{3})",
                    SkillData.GetInstance.GetName(skill.id),
                    SkillData.GetInstance.GetDec(skill.id),
                    SkillData.GetInstance.GetCostEp(skill.id),
                    skill.time.AddDays(30).ToString("MM月dd日HH点mm分"));
            }
            transform.Find("Bg/Right/Skill/Dec").GetComponent<Text>().text = tempString;

        }
        else
        {

            transform.Find("Bg/Right/Skill/Null").gameObject.SetActive(true);
            transform.Find("Bg/Right/Skill/Dec").GetComponent<Text>().text = "";
        }
        EnchantProperty();
    }

    /// <summary>
    /// Fills up to three Property/Refine slot pairs from the stats that are above zero. Dictionary
    /// keys are the stat codes shared with EnchantingValueTypeToString and iconName: 1 mana, 2 HP,
    /// 3 attack, 4 defence, 5 speed, 6 MP, 7 boldness. Each slot is filled inside its sprite
    /// callback, while slots left over are hidden at once.
    /// </summary>
    private void BaseProperty()
    {
        // Indexed by stat code; entry 0 is never read because the codes start at 1.
        string[] iconName = new string[] { "", "Lingli","Hp","Atk","Def","Speed","Mp","Qipo"};

        var properties = new Dictionary<byte, int>();
        Sprite icon = null;
        if (Equip.mana > 0)
        {
            properties.Add(1, (int)Equip.mana);
        }

        if (Equip.hp > 0)
        {
            properties.Add(2, (int)Equip.hp);
        }
        if (Equip.mp > 0)
        {
            properties.Add(6, (int)Equip.mp);
        }

        if (Equip.attack > 0)
        {
            properties.Add(3, (int)Equip.attack);
        }
        if (Equip.defence > 0)
        {
            properties.Add(4, (int)Equip.defence);
        }
        if (Equip.speed > 0)
        {
            properties.Add(5, (int)Equip.speed);
        }
        if (Equip.qipo > 0)
        {
            properties.Add(7, (int)Equip.qipo);
        }


        Transform temp = transform.Find("Bg/Right/Property");
        // Slot numbers start at 1 to match the Property1..3 and Refine1..3 object names.
        int i = 1;
        foreach (var item in properties)
        {
            // Only three slots exist, so any stats beyond the third are not drawn.
            if (i > 3)
            {
                break;
            }
            // A copy made on each pass, so each callback writes its own slot and not the counter's
            // final value.
            int index = i;

            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyProperty", iconName[item.Key],
                delegate (UnityEngine.Object obj)
                {
                    icon = obj as Sprite;
                    SetValue(temp.Find("Property" + index.ToString()), icon, EnchantingValueTypeToString(item.Key), "+" + item.Value.ToString());
                    // The refine row shows the stat times the refine percent, truncated. Attack
                    // 200 at refine 4 gives 200 × 25 × 0.01 = 50.
                    SetValue(temp.Find("Refine" + index.ToString()), icon, EnchantingValueTypeToString(item.Key), "+" +((int)(item.Value * RefineEffectFun() * 0.01f)).ToString());
                }
            );
            i++;
           
        }

        // Hides slots that received no stat; with two stats only slot 3 is hidden.
        while (i < 4)
        {
            temp.Find("Property" + i.ToString()).gameObject.SetActive(false);
            temp.Find("Refine" + i.ToString()).gameObject.SetActive(false);
            i++;
        }
    }
    /// <summary>
    /// Lists each inlaid stone in XianShi1 onward and hides the remaining slots up to XianShi7. The
    /// Null marker is shown only when setLevel is 0. Stat types 1, 14 and 15 are shown as value ×
    /// 0.1 percent, so 25 becomes +2.5%; other types show the raw value with the stone's level.
    /// </summary>
    private void SetProperty()
    {
        Sprite icon=null;
        byte type=0;
        string value=string.Empty;
        Transform temp = transform.Find("Bg/Right/XianShi");
        int i = 1;
        if (Equip.setLevel == 0)
        {
            temp.Find("Null").gameObject.SetActive(true);
        }
        else 
        {
            temp.Find("Null").gameObject.SetActive(false);
        }
        foreach (var item in Equip.sengoku)
        {
            // A copy of the slot number made on each pass, for use in the callback.
            int index = i;
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(item.id).ToString(), 
                obj =>
                {
                    icon = obj as Sprite;
                    type = EquipSetData.GetInstance.GetSetValueType(item.id);
                    if (type == 1 || type == 14 || type == 15)
                    {
                        value = string.Format("+{0}%", item.value * 0.1f);
                    }
                    else
                    {
                        value = "+" + item.value.ToString();
                    }
                    SetValue(temp.Find("XianShi" + index.ToString()), icon, SengokuValueTypeToString(type), value, item.level);
                }
            );
            i++;
        }

        // There are seven slots, so the loop stops before 8.
        while (i < 8)
        {
            temp.Find("XianShi" + i.ToString()).gameObject.SetActive(false);
            i++;
        }


    }
    /// <summary>
    /// Shows up to four enchantments in Enchant1..4 and hides the unused slots. Each expiry is one
    /// day after the entry's time, written as day and hour. iconName maps enchant types 1 to 5 to
    /// item icon names, and Null is shown only for an empty list. Expired entries are not filtered
    /// here; UpdateEnchantingPanle removes them.
    /// </summary>
    private void EnchantProperty()
    {
        Sprite icon=null;
        Transform temp = transform.Find("Bg/Right/Enchant");

        var iconName= new string[] { "", "10201", "10202", "10205", "10206", "10204" };
        int i = 1;
        if (Equip.enchanting.Count == 0)
        {
            temp.Find("Null").gameObject.SetActive(true);
        }
        else 
        {
            temp.Find("Null").gameObject.SetActive(false);
        }
        foreach (var item in Equip.enchanting)
        {
            // Stops after four entries; a fifth is not drawn.
            if (i > 4)
            {
                break;
            }
            int index = i;
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", iconName[item.valueType], obj =>{
                icon = obj as Sprite;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    SetValue(temp.Find("Enchant" + index.ToString()), icon, EnchantingValueTypeToString(item.valueType), string.Format("+{0} ({1})", item.value, item.time.AddDays(1).ToString("dd HH")));
                }
                else 
                {
                    SetValue(temp.Find("Enchant" + index.ToString()), icon, EnchantingValueTypeToString(item.valueType), string.Format("+{0} ({1})", item.value, item.time.AddDays(1).ToString("dd日HH点")));

                }
            });
            i++;

        }

        while (i < 5)
        {
            temp.Find("Enchant" + i.ToString()).gameObject.SetActive(false);
            i++;
        }
    }

    /// <summary>
    /// Fills one stat slot and makes it visible. Level is written only when it is above 0; with the
    /// default 0 the Level label keeps its earlier text.
    /// </summary>
    private void SetValue(Transform item, Sprite sprite, string name, string value, int level = 0)
    {
        item.gameObject.SetActive(true);
        item.transform.Find("Logo").GetComponent<Image>().sprite = sprite;
        item.transform.Find("Name").GetComponent<Text>().text = name;
        item.transform.Find("Value").GetComponent<Text>().text = value;
        if (level > 0)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                item.transform.Find("Level").GetComponent<Text>().text = "Lv" + level.ToString();
            }
            else 
            {
                item.transform.Find("Level").GetComponent<Text>().text = level.ToString() + "级";
            }
            
        }
    }


    /// <summary>
    /// Zero-based names for ShowPlus: 0 mana, 1 HP, 2 MP, 3 attack, 4 defence, 5 speed, 6 boldness.
    /// This order differs from the 1-based stat codes of BaseProperty and
    /// EnchantingValueTypeToString.
    /// </summary>
    string[] propertyNames = new string[] { "灵力", "血气", "真气", "攻击", "防御", "速度", "气魄" };
    string[] enPropertyNames = new string[] { "Mana", "HP", "MP", "Attack", "Defense", "Speed", "Boldness" };
    /// <summary>
    /// Formats one stat line for the forge, recast and refine panels. t1 indexes the name arrays,
    /// t2 is the value and id picks the recast data. The bonus is t2 × RefineEffectFun / 100,
    /// truncated, so 80 at refine 2 (7.5%) gives 6. A main-stat mark is added when RecastData
    /// reports t1; a null mark formats as nothing. Without a bonus only the base part is written,
    /// and a zero value returns an empty string.
    /// </summary>
    private string ShowPlus(byte t1, int t2, short id)
    {
        string showtemp = string.Empty;
        int temp = (int)(t2 * RefineEffectFun() / 100f);
        string nature;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            nature= RecastData.GetInstance.GeNature(id) == t1 ? "(Main)" : null;
        }
        else 
        {
            nature= RecastData.GetInstance.GeNature(id) == t1 ? "(主)" : null;
        }
        string name= propertyNames[t1];
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            name = enPropertyNames[t1];
        }

        // A bonus that truncates to 0, as at refine 0, falls through to the plain form.
        if (temp > 0)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                showtemp = string.Format("{0}{3}+{1} <color=green>Refine+{2}</color>", name, t2, temp, nature);
            }
            else
            {
                showtemp = string.Format("{0}{3}+{1} <color=green>精炼+{2}</color>", name, t2, temp, nature);
            }
        }
        else if (t2 != 0)
        {
            showtemp = string.Format("{0}{2}+{1}  ", name, t2,nature);
        }

        return showtemp;

    }

    /// <summary>
    /// Opens function panel 0 to 5. It refreshes that panel's texts, hides Bg/Right, hides every
    /// Function child and then shows the child at position index. The children of Bg/Function must
    /// therefore keep the order forging, recast, refine, inlay, bless, enchant.
    /// </summary>
    private void OnFunctionButtonClick(int index)
    {
        if (index == 0)
        {
            UpdateForingPanle();
        }
        else if (index == 1)
        {
            UpdateRecastPanle();
        }
        else if (index == 2)
        {
            UpdateRefinePanle();
        }
        else if (index == 3)
        {
            UpdateSetPanle();
        }
        else if (index == 4)
        {
            UpdateLightPanle();
        }
        else if (index == 5)
        {
            UpdateEnchantingPanle();
        }
        transform.Find("Bg/Right").gameObject.SetActive(false);

        // Every child is hidden first, so at most one panel is visible afterwards.
        for (int i = 0; i < transform.Find("Bg/Function").childCount; i++)
        {
            if (transform.Find("Bg/Function").GetChild(i).gameObject.activeSelf)
            {
                transform.Find("Bg/Function").GetChild(i).gameObject.SetActive(false);
            }
        }
        transform.Find("Bg/Function").GetChild(index).gameObject.SetActive(true);
    }

    /// <summary>
    /// Builds the current-property text for the forge, recast and refine panels. It holds name and
    /// level, the refine level with its total percent, one ShowPlus line for each stat above zero,
    /// and the talent if there is one. Indexes passed to ShowPlus follow the zero-based name
    /// arrays, so HP is 1 and mana 0.
    /// </summary>
    private string NowProperty()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            sb.AppendFormat("\n{0} Lv{1}\n", EquipData.GetInstance.GetEquipName(Equip.id),
            EquipData.GetInstance.GetEquipLv(Equip.id));
        }
        else 
        {
            sb.AppendFormat("\n{0} {1}级\n", EquipData.GetInstance.GetEquipName(Equip.id),
EquipData.GetInstance.GetEquipLv(Equip.id));
        }
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            sb.AppendFormat("Refine+{0}\nBase Attr+{1:F1}%\n", Equip.refineLv, RefineEffectFun());
        }
        else 
        {
            sb.AppendFormat("精炼+{0}\n基础属性+{1:F1}%\n", Equip.refineLv, RefineEffectFun());

        }
        if (Equip.hp > 0)
        {
            sb.AppendFormat("{0}\n", ShowPlus(1, Equip.hp, Equip.id));
        }
        if (Equip.mana > 0)
        {
            sb.AppendFormat("{0}\n", ShowPlus(0, Equip.mana, Equip.id));
        }

        if (Equip.mp > 0)
        {
            sb.AppendFormat("{0}\n", ShowPlus(2, Equip.mp, Equip.id));
        }

        if (Equip.attack > 0)
        {
            sb.AppendFormat("{0}\n", ShowPlus(3, Equip.attack, Equip.id));
        }
        if (Equip.defence > 0)
        {
            sb.AppendFormat("{0}\n", ShowPlus(4, Equip.defence, Equip.id));
        }
        if (Equip.speed > 0)
        {
            sb.AppendFormat("{0}\n", ShowPlus(5, Equip.speed, Equip.id));
        }
        if (Equip.qipo > 0)
        {
            sb.AppendFormat("{0}\n", ShowPlus(6, Equip.qipo, Equip.id));
        }
        if (Equip.petSkill[0] > 0)
        {
            sb.AppendFormat(DbDataBase<TalentData>.GetInstance.GetName(Equip.petSkill[0]) + "：" + DbDataBase<TalentData>.GetInstance.GetDesc(Equip.petSkill[0]));
        }

        return sb.ToString();
    }
    /// <summary>
    /// Lists the recast range of each stat above zero, from RecastData's One and Max values for
    /// this equipment id, for the recast panel's range tip. Type 9, which EquipmentTypeToString
    /// names Cloak, adds a line about a special talent.
    /// </summary>
    private string NowMaxProperty()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.AppendLine();
        if (Equip.hp > 0)
        {
            short HpOne = RecastData.GetInstance.GetHPOne(Equip.id);
            short HpMax = RecastData.GetInstance.GetHPMax(Equip.id);
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                sb.AppendFormat("HP+{0} to {1}\n", HpOne, HpMax);
            }
            else 
            {
                sb.AppendFormat("血气+{0}到{1}\n", HpOne, HpMax);
            }
            
        }
        if (Equip.mana > 0)
        {
            short ManaOne = RecastData.GetInstance.GetManaOne(Equip.id);
            short ManaMax = RecastData.GetInstance.GetManaMax(Equip.id);
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                sb.AppendFormat("Mana+{0} to {1}\n", ManaOne, ManaMax);
            }
            else 
            {
                sb.AppendFormat("灵力+{0}到{1}\n", ManaOne, ManaMax);
            }
        }
        if (Equip.mp > 0)
        {
            short MPOne = RecastData.GetInstance.GetMPOne(Equip.id);
            short MPMax = RecastData.GetInstance.GetMPMax(Equip.id);
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                sb.AppendFormat("MP+{0} to {1}\n", MPOne, MPMax);
            }
            else 
            {
                sb.AppendFormat("真气+{0}到{1}\n", MPOne, MPMax);
            }
        }

        if (Equip.attack > 0)
        {
            short AttackOne = RecastData.GetInstance.GetAttackOne(Equip.id);
            short AttackMax = RecastData.GetInstance.GetAttackMax(Equip.id);
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                sb.AppendFormat("Atk+{0} to {1}\n", AttackOne, AttackMax);
            }
            else 
            {
                sb.AppendFormat("攻击+{0}到{1}\n", AttackOne, AttackMax);
            }
            
        }
        if (Equip.defence > 0)
        {
            short DefenseOne = RecastData.GetInstance.GetDefenseOne(Equip.id);
            short DefenseMax = RecastData.GetInstance.GetDefenseMax(Equip.id);
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                sb.AppendFormat("Def+{0} to {1}\n", DefenseOne, DefenseMax);
            }
            else 
            {
                sb.AppendFormat("防御+{0}到{1}\n", DefenseOne, DefenseMax);
            }
        }
        if (Equip.speed > 0)
        {
            short SpeedOne = RecastData.GetInstance.GetSpeedOne(Equip.id);
            short SpeedMax = RecastData.GetInstance.GetSpeedMax(Equip.id);
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                sb.AppendFormat("Speed+{0} to {1}\n", SpeedOne, SpeedMax);
            }
            else 
            {
                sb.AppendFormat("速度+{0}到{1}\n", SpeedOne, SpeedMax);
            }
        }
        if (Equip.qipo > 0)
        {
            short QipoOne = RecastData.GetInstance.GetQipoOne(Equip.id);
            short QipoMax = RecastData.GetInstance.GetQipoMax(Equip.id);
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                sb.AppendFormat("Boldness+{0} to {1}\n", QipoOne, QipoMax);
            }
            else 
            {
                sb.AppendFormat("气魄+{0}到{1}\n", QipoOne, QipoMax);

            }

        }
        if (Equip.type == 9)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                sb.AppendFormat("Low chance to get special talent");
            }
            else 
            {
                sb.AppendFormat("有较低概率出现特殊天赋");
            }
        }
        return sb.ToString();
    }
    /// <summary>
    /// Refreshes the forging panel: current stats, and a cost line that splits the required items
    /// between the bag's gift stock (item 10100) and normal stock. With a cost of 5 and 2 gift
    /// items it asks for 2 gift and 3 normal; with 8 gift items it asks for 5 gift and no normal.
    /// The counter shows the bag count of item 10101.
    /// </summary>
    private void UpdateForingPanle()
    {
        transform.Find("Bg/Function/forgingPanel/currentProperty/Text").GetComponent<Text>().text = NowProperty();

        int coin = EquipData.GetInstance.GetForgingCoinCost(Equip.id);
        int prop = EquipData.GetInstance.GetForgingPropCost(Equip.id);

        int gift = Global.GetInstance.Fairyland.GetBagItemNum(10100);
        int normal = 0;
        // Gift is capped at the cost; when gift equals the cost the else branch runs and normal
        // stays 0.
        if (gift > prop)
        {
            gift = prop;
        }
        else 
        {
            normal = prop - gift;
        }
        // spiritstr stays null when both parts are 0; concatenation and string.Format treat null
        // as empty text.
        string spiritstr = null;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            if (gift > 0)
                spiritstr = "<color=red>" + gift.ToString() + "</color>Spirit (Gift)";
            if (normal > 0)
            {
                if (spiritstr!=null)
                {
                    spiritstr += ", ";
                }
                spiritstr = spiritstr+ "<color=red>" + normal.ToString() + "</color>Spirit";
            }
            string str = string.Format("Forging requires {0} and <color=red>{1}</color> Immortal Coins. Confirm upgrade?", spiritstr, coin);
            transform.Find("Bg/Function/forgingPanel/costTip/costText").GetComponent<Text>().text = str;
        }
        else 
        {
            if (gift > 0)
                spiritstr = "<color=red>" + gift.ToString() + "</color>装备之灵·礼";
            if (normal > 0)
            {
                if (spiritstr != null)
                {
                    spiritstr += "、";
                }
                spiritstr = spiritstr + "<color=red>" + normal.ToString() + "</color>装备之灵";
            }
            // Coins above 10000 are shortened to units of ten thousand in the Chinese text, as in
            // the inlay rows.
            string str = string.Format("本次锻造需要消耗{0}和<color=red>{1}</color>仙币，是否确认升级？", spiritstr, coin > 10000 ? (coin / 10000f).ToString() + "万" : coin.ToString());
            transform.Find("Bg/Function/forgingPanel/costTip/costText").GetComponent<Text>().text = str;
        }
        transform.Find("Bg/Function/forgingPanel/costTip/spiritOfEquipment/numberText").GetComponent<Text>().text = (Global.GetInstance.Fairyland.GetBagItemNum(10101)).ToString();
    }

    /// <summary>
    /// Same layout as the forging panel, using recast costs at multiplier 1, plus the stat ranges
    /// from NowMaxProperty in the range tip.
    /// </summary>
    private void UpdateRecastPanle()
    {
        transform.Find("Bg/Function/recastPanel/currentProperty/Text").GetComponent<Text>().text = NowProperty();
        transform.Find("Bg/Function/recastPanel/maxPropertyTip/Text").GetComponent<Text>().text = NowMaxProperty();

        string tempString = string.Empty;

        int coin = EquipData.GetInstance.GetRecastCoinCost(Equip.id);
        int prop = EquipData.GetInstance.GetRecastPropCost(Equip.id);

        int gift = Global.GetInstance.Fairyland.GetBagItemNum(10100);
        int normal = 0;
        if (gift > prop)
        {
            gift = prop;
        }
        else
        {
            normal = prop - gift;
        }
        string spiritstr = null;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            if (gift > 0)
                spiritstr = "<color=red>" + gift.ToString() + "</color> Equipment Spirit (Gift)";
            if (normal > 0)
            {
                if (spiritstr != null)
                {
                    spiritstr += ", ";
                }
                spiritstr = spiritstr + "<color=red>" + normal.ToString() + "</color> Equipment Spirit";
            }
            tempString = string.Format("Recasting regenerates attributes. It does not guarantee better stats. Using more items increases the chance of high attributes. Basic recast requires {0} and <color=red>{1}</color> Immortal Coins. Confirm?", spiritstr, coin);
        }
        else 
        {
            if (gift > 0)
                spiritstr = "<color=red>" + gift.ToString() + "</color>装备之灵·礼";
            if (normal > 0)
            {
                if (spiritstr != null)
                {
                    spiritstr += "、";
                }
                spiritstr = spiritstr + "<color=red>" + normal.ToString() + "</color>装备之灵";
            }
            tempString = string.Format("装备重铸只是对装备重新生成属性，不保证一定比重铸之前的好，重铸时使用的道具越多，生成高属性的概率越大，本次基础重铸需要消耗{0}和<color=red>{1}</color>仙币，是否确认重铸？", spiritstr, coin > 10000 ? (coin / 10000f).ToString() + "万" : coin.ToString());
        }
        transform.Find("Bg/Function/recastPanel/costTip/costText").GetComponent<Text>().text = tempString;
        transform.Find("Bg/Function/recastPanel/costTip/spiritOfEquipment/numberText").GetComponent<Text>().text =
            (Global.GetInstance.Fairyland.GetBagItemNum(10101)).ToString();
    }
    /// <summary>
    /// Success chance by refine level, in three bands. Levels 0 to 4 fall from 0.9 to 0.5 in steps
    /// of 0.1, levels 5 to 8 from 0.4 to 0.1, and level 9 onward from 0.06 down by 0.02. Level 11
    /// gives 0.02, level 12 reaches 0 and higher levels go negative. It is static and uses no
    /// instance state.
    /// </summary>
    public static double GetRefineSucessRate(byte refineLv)
    {
        double tempRate = 0;
        if (refineLv >= 0 && refineLv < 5)
        {
            tempRate = 1 - (refineLv + 1) * 0.1;
        }
        else if (refineLv >= 5 && refineLv < 9)
        {
            tempRate = 0.5 - (refineLv - 4) * 0.1;
        }
        else if (refineLv >= 9)
        {
            tempRate = 0.06 - (refineLv - 9) * 0.02;
        }

        return tempRate;
    }
    /// <summary>
    /// Writes the refine cost line, or a max-level note once REFINE_LEVEL_MAX is reached. The cost
    /// scales with the next level: at level 3 it is 4 × EquipData's refine item cost and 4 × 5000 =
    /// 20000 coins. The bag count of item 10111 is shown beside it.
    /// </summary>
    private void UpdateRefinePanle()
    {
        transform.Find("Bg/Function/refinePanel/currentProperty/Text").GetComponent<Text>().text = NowProperty();

        string tempString = string.Empty;
        if (Equip.refineLv < REFINE_LEVEL_MAX)
        {
            string sucess;

            double sucessrate = GetRefineSucessRate(Equip.refineLv);
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                // The guarantee count is 1 / rate, rounded: 1 at level 0, 10 at level 8, 17 at
                // level 9 (1 / 0.06 ≈ 16.7) and 50 at level 11. Once refineNum, shown as the
                // failures in a row, reaches it, the text shows a 100% chance.
                if (Equip.refineNum >= (byte)Math.Round(1 / sucessrate))
                {
                    sucess = "Success Rate 100%";
                }
                else 
                {
                    sucess = string.Format("Success Rate {0}%. Failed {1} times in a row. Guaranteed success after {2} failures.",
                        sucessrate * 100, Equip.refineNum, (byte)Math.Round(1 / sucessrate));
                }
                tempString = string.Format("Refining requires <color=red>{0}</color> Equipment Souls and <color=red>{1}</color> Immortal Coins. {2}. Confirm?",
                    (Equip.refineLv + 1) * EquipData.GetInstance.GetRefinePropCost(Equip.id), (Equip.refineLv + 1) * 5000, sucess);
            }
            else
            {
                if (Equip.refineNum >= (byte)Math.Round(1 / sucessrate))
                {
                    sucess = "本次精炼成功率100%";
                }
                else
                {
                    sucess = string.Format("本次精炼成功率{0}%, 已连续精炼失败{1}次，连续精炼失败{2}次后，下次精炼必定成功", sucessrate * 100, Equip.refineNum,
                            (byte)Math.Round(1 / sucessrate));
                }
                tempString = string.Format("本次精炼需要消耗<color=red>{0}</color>装备之魂和<color=red>{1}</color>仙币，{2}，是否确认精炼？",
                    (Equip.refineLv + 1) * EquipData.GetInstance.GetRefinePropCost(Equip.id), (Equip.refineLv + 1) * 5000, sucess);
            }
        }
        else
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                tempString = string.Format("Current Refine Level is {0} (Max). No further refining needed.", REFINE_LEVEL_MAX);
            }
            else 
            {
                tempString = "当前装备精炼等级为" + REFINE_LEVEL_MAX + "级，已经是最高级，无需继续精炼。";

            }
        }

        transform.Find("Bg/Function/refinePanel/costTip/costText").GetComponent<Text>().text = tempString;
        transform.Find("Bg/Function/refinePanel/costTip/spiritOfEquipment/numberText").GetComponent<Text>().text =
            (Global.GetInstance.Fairyland.GetBagItemNum(10111)).ToString();
    }

    /// <summary>
    /// Rebuilds the inlay list and its summary. GetSetItemNum runs inside the Init argument, so
    /// setList is refreshed before any row callback reads it. setToggleList is cleared first so
    /// gesture indexes start again at 0. The summary lists each stone's level, name, stat and
    /// value, using the same percent rule as SetProperty.
    /// </summary>
    private void UpdateSetPanle()
    {
        transform.Find("Bg/Function/setPanel/selectScroll View/Viewport").GetComponent<UIWarpContent>().ClearAll();
        setToggleList.Clear();
        transform.Find("Bg/Function/setPanel/selectScroll View/Viewport").GetComponent<UIWarpContent>().Init(GetSetItemNum());

        if (Equip.setLevel > 0)
        {
            StringBuilder sb = new StringBuilder();
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                sb.AppendFormat("Inlay Level {0}\nStones inlaid:\n", Equip.setLevel);
            }
            else 
            {
                sb.AppendFormat("镶嵌等级{0}级\n已镶嵌魂石：\n", Equip.setLevel);
            }
            byte temp = 0;
            string tempstr = string.Empty;
            foreach (var item in Equip.sengoku)
            {
                temp=EquipSetData.GetInstance.GetSetValueType(item.id);
                if (temp == 1 || temp == 14 || temp == 15)
                {
                    tempstr = string.Format("+{0}%", item.value * 0.1f);
                }
                else
                {
                    tempstr ="+"+ item.value.ToString();
                }
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    sb.AppendFormat("Lv{0} {1} {2}{3}\n", item.level, HomeItemData.GetInstance.GetItemName(item.id), SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(item.id)), tempstr);

                }
                else 
                {
                    sb.AppendFormat("{0}级{1}  {2}{3}\n", item.level, HomeItemData.GetInstance.GetItemName(item.id), SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(item.id)), tempstr);
                }
            }
            
            transform.Find("Bg/Function/setPanel/setProperty/Text").GetComponent<Text>().text = sb.ToString();

        }
        else
        {
            // With setLevel 0 the summary is a fixed text saying no stones are inlaid.
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                transform.Find("Bg/Function/setPanel/setProperty/Text").GetComponent<Text>().text = "Set Level " + Equip.setLevel.ToString() + "\nStones Set:\nNone";
            }
            else
            {
                transform.Find("Bg/Function/setPanel/setProperty/Text").GetComponent<Text>().text = "镶嵌等级" + Equip.setLevel.ToString() + "级\n已镶嵌魂石：\n无";

            }
        }
    }

    /// <summary>
    /// Refreshes the bless panel. It shows the current skill with its 30-day expiry, or a none
    /// text, then the bag count of item 10121 and a cost line from EquipData's bless item and coin
    /// costs.
    /// </summary>
    private void UpdateLightPanle()
    {
        if (Equip.skill != null)
        {
            var skill = Equip.skill;
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                transform.Find("Bg/Function/lightPanel/currentSkill/Text").GetComponent<Text>().text =
                    string.Format("Equip Skill: {0}\n{1}, Costs {2} EP (Lasts until {3})", SkillData.GetInstance.GetName(skill.id),
                   SkillData.GetInstance.GetDec(skill.id), SkillData.GetInstance.GetCostEp(skill.id),
                   skill.time.AddDays(30).ToString("MM/dd HH:mm"));
            }
            else 
            {
                transform.Find("Bg/Function/lightPanel/currentSkill/Text").GetComponent<Text>().text =
                 string.Format("装备特技：{0}\n{1}，消耗斗气{2}(持续到{3})", SkillData.GetInstance.GetName(skill.id),
                 SkillData.GetInstance.GetDec(skill.id), SkillData.GetInstance.GetCostEp(skill.id),
               skill.time.AddDays(30).ToString("MM月dd日HH点mm分"));
            }
        }
        else
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                transform.Find("Bg/Function/lightPanel/currentSkill/Text").GetComponent<Text>().text =
                        string.Format("Equip Skill:\nNone");
            }
            else 
            {
                transform.Find("Bg/Function/lightPanel/currentSkill/Text").GetComponent<Text>().text =
                        string.Format("装备特技：\n无");
            }
        }

        transform.Find("Bg/Function/lightPanel/costTip/spiritOfEquipment/numberText").GetComponent<Text>().text =
         (Global.GetInstance.Fairyland.GetBagItemNum(10121)).ToString();

        int tempCost = EquipData.GetInstance.GetBlessedCoinCost(Equip.id);
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            transform.Find("Bg/Function/lightPanel/costTip/costText").GetComponent<Text>().text =
            string.Format("Blessing requires <color=red>{0}</color> Equipment Essences and <color=red>{1}</color> Immortal Coins. Confirm?", EquipData.GetInstance.GetBlessedPropCost(Equip.id), tempCost);
        }
        else 
        {
            transform.Find("Bg/Function/lightPanel/costTip/costText").GetComponent<Text>().text =
          string.Format("本次开光需要消耗<color=red>{0}</color>装备之魄和<color=red>{1}</color>仙币，是否确认开光？", EquipData.GetInstance.GetBlessedPropCost(Equip.id), tempCost > 10000 ? (tempCost / 10000f).ToString() + "万" : tempCost.ToString());
        }
    }

    /// <summary>
    /// Removes expired enchantments from Equip.enchanting, lists the rest with their expiry time,
    /// and shows rune counts. An entry expires one day after its time, and now is taken as UTC plus
    /// 8 hours, so times are compared on that clock. Because the shared Equip is changed,
    /// EnchantProperty and the gesture readout also stop showing the removed entries.
    /// </summary>
    private void UpdateEnchantingPanle()
    {

        // Walking backward means RemoveAt never shifts an entry that has not been checked yet.
        for (int i = Equip.enchanting.Count - 1; i >= 0; i--)
        {
            if (Equip.enchanting[i].time.AddDays(1) < DateTime.UtcNow.AddHours(8))
            {
                Equip.enchanting.RemoveAt(i);
            }
        }
        // With no entries left, the text shows only name and level with a no-enchant note.
        if (Equip.enchanting.Count > 0)
        {
            StringBuilder sb = new StringBuilder();
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                sb.AppendFormat("\n{0} Lv{1}\n", EquipData.GetInstance.GetEquipName(Equip.id),
                EquipData.GetInstance.GetEquipLv(Equip.id));
            }
            else 
            {
                sb.AppendFormat("\n{0} {1}级\n", EquipData.GetInstance.GetEquipName(Equip.id),
EquipData.GetInstance.GetEquipLv(Equip.id));

            }
            foreach (var item in Equip.enchanting)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    sb.AppendFormat("{0}+{1}(Until {2})\n", EnchantingValueTypeToString(item.valueType), item.value, item.time.AddDays(1).ToString("HH:mm"));
                }
                else 
                {
                    sb.AppendFormat("{0}+{1}(持续到{2})\n", EnchantingValueTypeToString(item.valueType), item.value, item.time.AddDays(1).ToString("HH点mm分"));
                }
            }
            transform.Find("Bg/Function/enchantingPanel/currentProperty/Text").GetComponent<Text>().text = sb.ToString();
        }
        else
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                transform.Find("Bg/Function/enchantingPanel/currentProperty/Text").GetComponent<Text>().text
                = string.Format("\n{0} Lv{1}\n(No Enchant)", EquipData.GetInstance.GetEquipName(Equip.id),
                EquipData.GetInstance.GetEquipLv(Equip.id));
            }
            else 
            {
                transform.Find("Bg/Function/enchantingPanel/currentProperty/Text").GetComponent<Text>().text
                = string.Format("\n{0} {1}级\n(无附魔)", EquipData.GetInstance.GetEquipName(Equip.id),
                EquipData.GetInstance.GetEquipLv(Equip.id));
            }
        }
        // Rune item ids match the icons EnchantProperty uses for each type: blood 10202, psychic
        // 10201, attack 10205, defence 10206, speed 10204.
        transform.Find("Bg/Function/enchantingPanel/enchantingProp/bloodRune/numberText").GetComponent<Text>().text =
        (Global.GetInstance.Fairyland.GetBagItemNum(10202)).ToString();
        transform.Find("Bg/Function/enchantingPanel/enchantingProp/psychicRune/numberText").GetComponent<Text>().text =
         (Global.GetInstance.Fairyland.GetBagItemNum(10201)).ToString();
        transform.Find("Bg/Function/enchantingPanel/enchantingProp/attackRune/numberText").GetComponent<Text>().text =
         (Global.GetInstance.Fairyland.GetBagItemNum(10205)).ToString();
        transform.Find("Bg/Function/enchantingPanel/enchantingProp/defenceRune/numberText").GetComponent<Text>().text =
         (Global.GetInstance.Fairyland.GetBagItemNum(10206)).ToString();
        transform.Find("Bg/Function/enchantingPanel/enchantingProp/speedRune/numberText").GetComponent<Text>().text =
         (Global.GetInstance.Fairyland.GetBagItemNum(10204)).ToString();
    }

    /// <summary>
    /// Asks for confirmation and the item password, then sends a forging request for this equipment
    /// type with that password.
    /// </summary>
    private void OnForgingButtonClick()
    {
        string tips;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            tips = string.Format("Are you sure you want to forge <color=red>{0}</color>?",
                EquipData.GetInstance.GetEquipName(Equip.id));
        }
        else 
        {
            tips = string.Format("是否确定锻造装备<color=red>{0}</color>？",
               EquipData.GetInstance.GetEquipName(Equip.id));

        }
        Global.GetInstance.Fairyland.UseItemPasswordSure(
                tips,
                delegate (string inputPassword)
                {
                    EquipEnc.GetForging(Equip.type, inputPassword);
                }
                );
    }

    /// <summary>
    /// Reports a forge result, reading Equip as the forged item. The old name comes from id − 1 and
    /// the old level from the new level minus 10, which matches the tip that forging adds 10
    /// levels. It then refreshes the forging panel and the selected list row.
    /// </summary>
    public void ForgingSuccess()
    {
        string ss;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            ss = string.Format("Forging successful. <color=red>{0} Lv{1}</color> upgraded to <color=red>{2} Lv{3}</color>.",
            EquipData.GetInstance.GetEquipName((short)(Equip.id - 1)), EquipData.GetInstance.GetEquipLv(Equip.id) - 10,
            EquipData.GetInstance.GetEquipName(Equip.id), EquipData.GetInstance.GetEquipLv(Equip.id));
        }
        else 
        {
            ss = string.Format("锻造成功，装备<color=red>{0}{1}</color>级已经升级为<color=red>{2}{3}</color>级。",
               EquipData.GetInstance.GetEquipName((short)(Equip.id - 1)), EquipData.GetInstance.GetEquipLv(Equip.id) - 10,
               EquipData.GetInstance.GetEquipName(Equip.id), EquipData.GetInstance.GetEquipLv(Equip.id));
        }
        UpdateForingPanle();

        UpdateEquipItem(equipToggleList[equipIndex].gameObject);
        Msg(ss);
    }

    /// <summary>
    /// Sends GettSaveRecas for this type first, then builds a confirmation with costs scaled by the
    /// multiplier. Those costs are split between gift and normal items as in UpdateRecastPanle. For
    /// example, multiplier 5 with a base cost of 2 and 4 gift items asks for 4 gift and 6 normal.
    /// On confirm it sends a recast with the password and recastMultiple.
    /// </summary>
    private void OnRecastButtonClick(int index)
    {
        EquipEnc.GettSaveRecas(Equip.type);
        recastMultiple = (byte)index;
        var coin = recastMultiple * EquipData.GetInstance.GetRecastCoinCost(Equip.id);
        var prop = recastMultiple * EquipData.GetInstance.GetRecastPropCost(Equip.id);
        int gift = Global.GetInstance.Fairyland.GetBagItemNum(10100);
        int normal = 0;
        if (gift > prop)
        {
            gift = prop;
        }
        else
        {
            normal = prop - gift;
        }
        string spiritstr = null;
        string tips;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            if (gift > 0)
                spiritstr = "<color=red>" + gift.ToString() + "</color>Spirit (Gift)";
            if (normal > 0)
            {
                if (spiritstr != null)
                {
                    spiritstr += ", ";
                }
                spiritstr = spiritstr + "<color=red>" + normal.ToString() + "</color>Spirit";
            }
            tips = string.Format("You selected <color=red>{0}</color>x Recast. Requires {1} and <color=red>{2}</color> Immortal Coins. Confirm?",
                recastMultiple, spiritstr, coin);
        }
        else 
        {
            if (gift > 0)
                spiritstr = "<color=red>" + gift.ToString() + "</color>装备之灵·礼";
            if (normal > 0)
            {
                if (spiritstr != null)
                {
                    spiritstr += "、";
                }
                spiritstr = spiritstr + "<color=red>" + normal.ToString() + "</color>装备之灵";
            }
            tips = string.Format("您本次选择了<color=red>{0}</color>倍重铸，需要消耗{1}和<color=red>{2}</color>仙币，是否确定重铸?",
                recastMultiple, spiritstr, coin > 10000 ? (coin / 10000f).ToString() + "万" : coin.ToString());
        }

        // The callback reads the recastMultiple field when it runs.
        Global.GetInstance.Fairyland.UseItemPasswordSure(tips, delegate (string inputPassword) { EquipEnc.GetRecast(Equip.type, inputPassword, recastMultiple);});

    }
    /// <summary>
    /// Plays the reward sound num times, half a second apart; it runs as a coroutine so the sounds
    /// do not overlap.
    /// </summary>
    IEnumerator PlayBonusSound(byte num)
    {
        for (byte i = 0; i < num; i++)
        {
            AudioManager.PlayAudio("Sound/Game/fubenjiangli", false);
            yield return new WaitForSeconds(0.5f);
        }

    }

    /// <summary>
    /// Handles a recast result. For a new roll it counts the stats that land in the top tenth of
    /// their range. A stat counts when new − One ≥ (Max − One) × 0.9, so with One 100 and Max 200
    /// the new value needs 190. Each such stat adds one reward sound. Otherwise it shows language
    /// text 744 and speaks it. Either way the RecastResult scene opens with Equip and the new roll.
    /// </summary>
    public void RecastSuccess(EquipmentInfo tempEquip, bool isNew)
    {
        UpdateRecastPanle();

        if (isNew)
        {
            byte bonus = 0;
            Msg("重铸成功，请选择是否保存重铸后的属性", "Recast successful. Please choose whether to save the new attributes");

            short now = 0;
            short max = 0;
            if (tempEquip.hp > 0)
            {
                short newHp = tempEquip.hp;
                now = RecastData.GetInstance.GetHPOne(Equip.id);
                max = RecastData.GetInstance.GetHPMax(Equip.id);
                // The ranges come from RecastData for Equip.id; the value compared is the new
                // roll's.
                if (newHp - now >= (max - now) * 0.9)
                {
                    bonus += 1;
                }
            }
            if (tempEquip.mana > 0)
            {
                short newMana = tempEquip.mana;
                now = RecastData.GetInstance.GetManaOne(Equip.id);
                max = RecastData.GetInstance.GetManaMax(Equip.id);
                if (newMana - now >= (max - now) * 0.9)
                {
                    bonus += 1;
                }
            }
            if (tempEquip.mp > 0)
            {
                short newMp = tempEquip.mp;
                now = RecastData.GetInstance.GetMPOne(Equip.id);
                max = RecastData.GetInstance.GetMPMax(Equip.id);
                if (newMp - now >= (max - now) * 0.9)
                {
                    bonus += 1;
                }
            }
            if (tempEquip.attack > 0)
            {
                short newAttack = tempEquip.attack;
                now = RecastData.GetInstance.GetAttackOne(Equip.id);
                max = RecastData.GetInstance.GetAttackMax(Equip.id);
                if (newAttack - now >= (max - now) * 0.9)
                {
                    bonus += 1;
                }
            }
            if (tempEquip.defence > 0)
            {
                short newDefence = tempEquip.defence;
                now = RecastData.GetInstance.GetDefenseOne(Equip.id);
                max = RecastData.GetInstance.GetDefenseMax(Equip.id);
                if (newDefence - now >= (max - now) * 0.9)
                {
                    bonus += 1;
                }
            }
            if (tempEquip.speed > 0)
            {
                short newSpeed = tempEquip.speed;
                now = RecastData.GetInstance.GetSpeedOne(Equip.id);
                max = RecastData.GetInstance.GetSpeedMax(Equip.id);
                if (newSpeed - now >= (max - now) * 0.9)
                {
                    bonus += 1;
                }
            }
            if (tempEquip.qipo > 0)
            {
                short newQipo = tempEquip.qipo;
                now = RecastData.GetInstance.GetQipoOne(Equip.id);
                max = RecastData.GetInstance.GetQipoMax(Equip.id);
                if (newQipo - now >= (max - now) * 0.9)
                {
                    bonus += 1;
                }
            }
            // Sounds only play when at least one stat reached the top tenth.
            if (bonus > 0)
            {
                StartCoroutine(PlayBonusSound(bonus));
            }
        }
        else
        {
            string tempstr = LanguageData.GetInstance.GetDes(744);
            Msg(tempstr,null, false);
            PlatformAdaptManage.GetInstance.PlayTextSound(tempstr, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
        }
        // The result layer receives both the current Equip and the new roll.
        GameEnvironment.GetInstance.LoadScene("RecastResult", false, false,
            delegate (GameObject obj)
            {
                obj.GetComponent<RecastResultLayer>().SetEquioInfo(Equip, tempEquip, 0);
            }
        );
    }
    /// <summary>
    /// After a save, refreshes the recast panel and the property view from Equip.
    /// </summary>
    public void RecastSave()
    {
        UpdateRecastPanle();
        ShowProperty();
    }

    /// <summary>
    /// Refuses once REFINE_LEVEL_MAX is reached; otherwise asks for confirmation and password and
    /// sends a refine request for this type.
    /// </summary>
    private void OnRefineButtonClick()
    {
        if (Equip.refineLv >= REFINE_LEVEL_MAX)
        {
            Msg("精炼已满级", "Refine is at max level");
            return;
        }
        string tips;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            tips = string.Format("Are you sure you want to refine <color=red>{0}</color>?",
                EquipData.GetInstance.GetEquipName(Equip.id));
        }
        else 
        {
            tips = string.Format("是否确定精炼装备<color=red>{0}</color>？",
                EquipData.GetInstance.GetEquipName(Equip.id));
        }
        Global.GetInstance.Fairyland.UseItemPasswordSure(tips,
        delegate (string inputPassword) { EquipEnc.GetRefine(Equip.type, inputPassword); });

    }

    /// <summary>
    /// Reports a refine outcome with a matching sound, refreshes the panel, then shows the message.
    /// The success text shows refineLv × 2.5 as the bonus, so level 4 shows 10%.
    /// </summary>
    public void RefineSuccess(bool isSuccess)
    {
        string tempString = string.Empty;
        if (isSuccess)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                tempString = string.Format("Refine successful. Level <color=red>+1</color>, Bonus <color=red>{0}%</color>. <color=red>{1}</color> is now Refine Level <color=red>{2}</color>.",
                    Equip.refineLv * 2.5f, EquipData.GetInstance.GetEquipName(Equip.id), Equip.refineLv);
            }
            else
            {
                tempString = string.Format("精炼成功，精炼等级<color=red>+1</color>，加成效果增加<color=red>{0}%</color>，<color=red>{1}</color>当前精炼等级<color=red>{2}级</color>。",
                   Equip.refineLv * 2.5f, EquipData.GetInstance.GetEquipName(Equip.id), Equip.refineLv);
            }
            AudioManager.PlayAudio("Sound/Game/jinglian", false);
        }
        else
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                tempString = string.Format("Refine failed. Level unchanged. <color=red>{0}</color> remains Refine Level <color=red>{1}</color>.",
                     EquipData.GetInstance.GetEquipName(Equip.id), Equip.refineLv);
            }
            else
            {
                tempString = string.Format("精炼失败，精炼等级不变，<color=red>{0}</color>当前精炼等级<color=red>{1}级</color>。",
                    EquipData.GetInstance.GetEquipName(Equip.id), Equip.refineLv);
            }
            AudioManager.PlayAudio("Sound/Game/jinglianshibai", false);
        }

        UpdateRefinePanle();
        Msg(tempString);

    }
    /// <summary>
    /// Total refine bonus in percent, 2.5 × (1 + 2 + … + refineLv), written as (1 + lv) × 2.5 × lv
    /// / 2. Level 0 gives 0, level 1 gives 2.5, level 4 gives 25 and level 12 gives 195.
    /// </summary>
    private float RefineEffectFun()
    {
        return (1 + Equip.refineLv) * 2.5f * Equip.refineLv / 2;
    }
    /// <summary>
    /// Starts conversion from the inlay panel. With no stone it shows a message. With one stone it
    /// uses the same candidate logic as the per-stone overload, with sengokuIndex 0. With more, it
    /// opens the popup and rebuilds one row per stone so the player can pick one.
    /// </summary>
    private void OnDisassembleButtonClick()
    {

        List<SengokuInfo> sengokuList = Equip.sengoku;
        if (sengokuList.Count == 0)
        {
            Msg("装备没有镶嵌魂石","No stones inlaid");
            return;
        }
        if (sengokuList.Count == 1)
        {
            sengokuIndex = 0;
            var sengokuInfo = sengokuList[sengokuIndex];
            // Candidates are the listed stones of a different type than the inlaid one.
            List<HomeBagInfoItem> targetList = setList.FindAll(x => x.ItemID != sengokuInfo.id);
            if (targetList == null || targetList.Count == 0)
            {
                Msg("没有可以转换的魂石","No stones available to convert");
                return;
            }
            if (targetList.Count == 1)
            {
                targetid = targetList[0].ItemID;
                string tips;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    tips = string.Format("Converting stones reduces inlay level by 1. Are you sure you want to convert <color=red>{1}</color> Lv <color=red>{2}</color> on <color=red>{0}</color> to <color=red>{3}</color>?",
                        EquipData.GetInstance.GetEquipName(Equip.id), HomeItemData.GetInstance.GetItemName(sengokuInfo.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(targetid));
                }
                else 
                {
                    tips = string.Format("转换魂石后镶嵌等级减1，你确定要将<color=red>{0}</color>上的<color=red>{1}</color>级<color=red>{2}</color>转换为<color=red>{3}</color>吗？",
                        EquipData.GetInstance.GetEquipName(Equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));

                }
                Global.GetInstance.Fairyland.UseItemPasswordSure(tips, delegate (string inputPassword) { EquipEnc.GetDisassemble(sengokuInfo.id, targetid, Equip.type, inputPassword); });
            }
            else
            {
                GameBase.CreateDialog(
                    layer =>
                    {
                        layer.SetContent("选择目标魂石", "请选择要转换的目标魂石类型", true, null, "Select Target Stone", "Please select target stone type");
                        for (int i = 0; i < targetList.Count; i++)
                        {
                            var target = targetList[i];
                            layer.AddOption(HomeItemData.GetInstance.GetItemName(target.ItemID),
                                delegate ()
                                {
                                    targetid = target.ItemID;
                                    string tips;
                                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                                    {
                                        tips = string.Format("Converting stones reduces set level by 1. Are you sure you want to convert <color=red>{1}</color> Lv <color=red>{2}</color> on <color=red>{0}</color> to <color=red>{3}</color>?",
                                      EquipData.GetInstance.GetEquipName(Equip.id), HomeItemData.GetInstance.GetItemName(sengokuInfo.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(targetid));
                                    }
                                    else
                                    {
                                        tips = string.Format("转换魂石后镶嵌等级减1，你确定要将<color=red>{0}</color>上的<color=red>{1}</color>级<color=red>{2}</color>转换为<color=red>{3}</color>吗？",
                                      EquipData.GetInstance.GetEquipName(Equip.id), sengokuInfo.level, HomeItemData.GetInstance.GetItemName(sengokuInfo.id), HomeItemData.GetInstance.GetItemName(targetid));
                                    }
                                    Global.GetInstance.Fairyland.UseItemPasswordSure(tips, delegate (string inputPassword) { EquipEnc.GetDisassemble(sengokuInfo.id, targetid, Equip.type, inputPassword); });
                                }
                            );
                        }
                    }
                );
            }
        }
        else if (sengokuList.Count > 1)
        {
            transform.Find("Bg/Function/setPanel/disassemblePanel").gameObject.SetActive(true);
            // ClearAll and Clear come before Init so no old rows remain in disassembleToggleList
            // and gesture indexes match Equip.sengoku.
            transform.Find("Bg/Function/setPanel/disassemblePanel/Bg/disassembleItemList/Viewport").GetComponent<UIWarpContent>().ClearAll();
            disassembleToggleList.Clear();
            transform.Find("Bg/Function/setPanel/disassemblePanel/Bg/disassembleItemList/Viewport").GetComponent<UIWarpContent>().Init(sengokuList.Count);
        }
    }

    /// <summary>
    /// Applies a finished conversion to Equip. The source stone at sengokuIndex is read before
    /// RemoveSengoku, since the index refers to the list before removal. If the target is already
    /// inlaid its level becomes source + target − 1, so 3 and 2 give 4, with a minimum of 1.
    /// Otherwise a new stone gets source − 1, raised to 1 from 0. setLevel then becomes the byte
    /// sum of all stone levels.
    /// </summary>
    public void DisassembleSuccess()
    {
        var srcInfo = Equip.sengoku[sengokuIndex];
        Equip.RemoveSengoku(srcInfo.uuid);
        // Looks for the target among the stones left after removal.
        var dstInfo = Equip.sengoku.Find(x => x.id == targetid);
        if (dstInfo != null)
        {
            int addlevel = srcInfo.level + dstInfo.level - 1;
            if (addlevel < 1)
            {
                addlevel = 1;
            }
            dstInfo.setLevelAndValue((byte)addlevel);
            byte templevel = 0;
            foreach (var item in Equip.sengoku)
            {
                templevel += item.level;
            }
            Equip.setLevel = templevel;
        }
        else
        {
            dstInfo = new SengokuInfo();
            dstInfo.id = targetid;
            // uuid is the id as text, the same form GetSetItemNum uses for ItemUUID, so SetSuccess
            // can find this stone later.
            dstInfo.uuid = targetid.ToString();
            dstInfo.equipType = Equip.type;

            int addlevel = srcInfo.level - 1;
            if (addlevel < 1)
            {
                addlevel = 1;
            }
            dstInfo.setLevelAndValue((byte)addlevel);
            Equip.sengoku.Add(dstInfo);

            byte templevel = 0;
            foreach (var item in Equip.sengoku)
            {
                templevel += item.level;
            }
            Equip.setLevel = templevel;
        }
        // Redraws the panel, then adds a system chat line if the ChatJy layer is loaded, then
        // shows a message.
        UpdateSetPanle();

        ChatInfo chatInfo = new ChatInfo();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            chatInfo.msg = "Stone conversion successful";
        }
        else 
        {
            chatInfo.msg = "魂石转换成功";

        }
        var sceneLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        chatInfo.dateTime = DateTime.Now;
        if (sceneLayer != null)
        {
            sceneLayer.AddSystemChat(chatInfo);
        }

        Msg("魂石转换成功","Stone conversion successful");

    }

    /// <summary>
    /// Reports an inlay using the setList row at sengokuIndex, looking up the stone by that row's
    /// ItemUUID. The message is built before UpdateSetPanle rebuilds setList.
    /// </summary>
    public void SetSuccess()
    {
        var info = Equip.FindEquipSengokuByUUID(setList[sengokuIndex].ItemUUID);
        string tempString;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            tempString = string.Format("Inlaid successful. Current Inlay Level <color=red>{0}</color>. <color=red>{1}</color> Level <color=red>{2}</color>.", Equip.setLevel, HomeItemData.GetInstance.GetItemName(setList[sengokuIndex].ItemID), info.level);
        }
        else 
        {
            tempString = string.Format("镶嵌成功，当前镶嵌等级<color=red>{0}</color>级，<color=red>{1}</color>等级<color=red>{2}</color>级。", Equip.setLevel, HomeItemData.GetInstance.GetItemName(setList[sengokuIndex].ItemID), info.level);

        }
        UpdateSetPanle();
        Msg(tempString);
    }

    /// <summary>
    /// Opens the scene that lists the skills blessing can give.
    /// </summary>
    private void OnLightPreviewButtonClick()
    {
        GameEnvironment.GetInstance.LoadScene("EquipSkillList");
    }

    /// <summary>
    /// Asks for confirmation and password, then sends a bless request for this equipment type.
    /// </summary>
    private void OnLightButtonClick()
    {
        string tips;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            tips = string.Format("Are you sure you want to bless <color=red>{0}</color>?",
                EquipData.GetInstance.GetEquipName(Equip.id));
        }
        else 
        {
            tips = string.Format("是否确定开光装备<color=red>{0}</color>？",
                EquipData.GetInstance.GetEquipName(Equip.id));
        }
        Global.GetInstance.Fairyland.UseItemPasswordSure(tips,
        delegate (string inputPassword) { EquipEnc.GetBlessed(Equip.type, inputPassword); });

    }

    /// <summary>
    /// Plays the bless sound, reports the skill now on Equip.skill with its 30-day length, and
    /// refreshes the bless panel.
    /// </summary>
    public void BlessedSuccess()
    {
        AudioManager.PlayAudio("Sound/Game/kaiguang", false);

        string tempstring;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            tempstring = string.Format("Blessing successful. Obtained Skill <color=red>{0}</color>, lasts <color=red>{1}</color> days.", SkillData.GetInstance.GetName(Equip.skill.id), 30);
        }
        else 
        {
            tempstring = string.Format("开光成功，获得装备特技<color=red>{0}</color>，持续<color=red>{1}</color>天。", SkillData.GetInstance.GetName(Equip.skill.id), 30);
        }
        UpdateLightPanle();
        Msg(tempstring);
    }

    /// <summary>
    /// Starts an enchant of the given type. With no entry of that type, or an existing value below
    /// the middle of the range, a plain confirmation is used; a value at or above the middle uses
    /// the password confirmation. Either way an empty password is sent. At level 60, mana ranges 31
    /// to 70 with middle (39 / 2) + 31 = 50, so 50 or more gets the password box.
    /// </summary>
    private void OnEnchantingButtonClick(int index)
    {
        enchantingIndex = (byte)index;
        string tempString = string.Empty;

        EnchantingInfo info = Equip.FindEquipEnchantByValueType(enchantingIndex);

        bool isLv1Up = false;
        if (info == null)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                tempString = string.Format("Currently no <color=red>{0}</color> Enchant. {1}. Confirm <color=red>{0}</color> Enchant?",
                         EnchantingValueTypeToString(enchantingIndex), GetEnchantingRange(enchantingIndex));
            }
            else
            {
                tempString = string.Format("当前无<color=red>{0}</color>附魔状态，{1}，是否确定要进行<color=red>{0}</color>附魔?",
                       EnchantingValueTypeToString(enchantingIndex), GetEnchantingRange(enchantingIndex));
            }
        }
        else
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                tempString = string.Format("Currently have <color=red>{0}</color> Enchant. {1}. Re-enchant?",
                        EnchantingValueTypeToString(enchantingIndex), GetEnchantingRange(enchantingIndex));
            }
            else
            {
                tempString = string.Format("当前已经有<color=red>{0}</color>附魔状态，{1}，是否确定要重新进行<color=red>{0}</color>附魔?",
                   EnchantingValueTypeToString(enchantingIndex), GetEnchantingRange(enchantingIndex));
            }
            int min = 0;
            int max = 0;
            int lv = EquipData.GetInstance.GetEquipLv(Equip.id);
            // Same range formulas as GetEnchantingRange; integer division rounds down.
            switch (enchantingIndex)
            {
                case 1://灵
                    min = lv / 2 + 1;
                    max = lv + 10;
                    break;
                case 2://hp
                    min = lv * 10 + 100;
                    max = lv * 20 + 100;
                    break;
                case 3:
                    min = lv / 5 + 5;
                    max = lv / 3 + 5;
                    break;
                case 4:
                    min = lv / 5 + 5;
                    max = lv / 3 + 5;
                    break;
                case 5:
                    min = lv / 6 + 5;
                    max = lv / 4 + 5;
                    break;
            }
            if (info.value >= (max - min) / 2 + min)
            {
                isLv1Up = true;
            }

        }
        if (isLv1Up)
        {
            Global.GetInstance.Fairyland.UseItemPasswordSure(
                tempString,
                delegate (string t)
                {
                    EquipEnc.GetEnchant(enchantingIndex, "");
                }
            );
        }
        else
        {
            CreateMakeSure(
                tempString,
                delegate ()
                {
                    EquipEnc.GetEnchant(enchantingIndex, "");
                }
            );
        }

    }

    /// <summary>
    /// Range text for enchant types 1 to 5 at the equipment's level; any other type returns null.
    /// At level 60 the ranges are mana 31–70, HP 700–1300, attack and defence 17–25, and speed
    /// 15–20.
    /// </summary>
    private string GetEnchantingRange(int enchantingIndex)
    {
        int lv = EquipData.GetInstance.GetEquipLv(Equip.id);
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            switch (enchantingIndex)
            {
                case 1://灵
                    return "Current Weapon Mana Enchant Range is " + (lv / 2 + 1).ToString() + " to " + (lv + 10).ToString();

                case 2://hp
                    return "Current Weapon HP Enchant Range is " + (lv * 10 + 100).ToString() + " to " + (lv * 20 + 100).ToString();

                case 3:
                    return "Current Weapon Attack Enchant Range is " + (lv / 5 + 5).ToString() + " to " + (lv / 3 + 5).ToString();

                case 4:
                    return "Current Weapon Defense Enchant Range is " + (lv / 5 + 5).ToString() + " to " + (lv / 3 + 5).ToString();

                case 5:
                    return "Current Weapon Speed Enchant Range is " + (lv / 6 + 5).ToString() + " to " + (lv / 4 + 5).ToString();
            }
        }
        else 
        {
            switch (enchantingIndex)
            {
                case 1://灵
                    return "当前武器灵力附魔范围为" + (lv / 2 + 1).ToString() + "到" + (lv + 10).ToString();

                case 2://hp
                    return "当前武器血气附魔范围为" + (lv * 10 + 100).ToString() + "到" + (lv * 20 + 100).ToString();

                case 3:
                    return "当前武器攻击附魔范围为" + (lv / 5 + 5).ToString() + "到" + (lv / 3 + 5).ToString();

                case 4:
                    return "当前武器防御附魔范围为" + (lv / 5 + 5).ToString() + "到" + (lv / 3 + 5).ToString();

                case 5:
                    return "当前武器速度附魔范围为" + (lv / 6 + 5).ToString() + "到" + (lv / 4 + 5).ToString();
            }
          
        }
        return null;
    }

    /// <summary>
    /// Reports the enchant of enchantingIndex with its expiry, refreshes the panel (which also
    /// removes expired entries) and plays an extra sound when the value is in the top fifth of the
    /// range. Level 60 attack needs 17 + (8 × 4 / 5 = 6) = 23 or more. For an unknown type, min 0
    /// and max 10000 remain.
    /// </summary>
    public void EnchantingSuccess()
    {
        AudioManager.PlayAudio("Sound/Game/CastCover",false);

        int lv = EquipData.GetInstance.GetEquipLv(Equip.id);
        int min=0;
        int max=10000;
        switch (enchantingIndex)
        {
            case 1://灵
                min = lv / 2 + 1;
                max = lv + 10;
                break;
            case 2://hp
                min = lv * 10 + 100;
                max = lv * 20 + 100;
                break;
            case 3:
                min = lv / 5 + 5;
                max = lv / 3 + 5;
                break;
            case 4:
                min = lv / 5 + 5;
                max = lv / 3 + 5;
                break;
            case 5:
                min = lv / 6 + 5;
                max = lv / 4 + 5;
                break;
        }
        var info = Equip.FindEquipEnchantByValueType(enchantingIndex);
        string dNow;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            dNow = string.Format("Enchant successful. <color=red>{0}+{1}</color>. Lasts until <color=red>{2}</color>.", EnchantingValueTypeToString(enchantingIndex), info.value,
            info.time.AddDays(1).ToString("HH:mm"));
        }
        else 
        {
            dNow = string.Format("附魔成功，<color=red>{0}+{1}</color>，持续到<color=red>{2}</color>。", EnchantingValueTypeToString(enchantingIndex), info.value,
            info.time.AddDays(1).ToString("HH点mm分"));
        }
        UpdateEnchantingPanle();
        Msg(dNow);
        // Integer arithmetic: (max − min) × 4 / 5 rounds down before min is added.
        if (info.value >= (max - min) * 4 / 5 + min)
        {
            AudioManager.PlayAudio("Sound/Game/fubenjiangli", false);
        }
    }

    /// <summary>
    /// Returns the name of the enchantment with the earliest time, keeping the first on ties. It
    /// indexes the list directly, so it needs at least one entry.
    /// </summary>
    private string MinFun()
    {
        List<EnchantingInfo> enchantingList = Equip.enchanting;
        int min = 0;
        for (int i = 0; i < enchantingList.Count; i++)
        {
            if (enchantingList[i].time < enchantingList[min].time)
            {
                min = i;
            }
        }
        return EnchantingValueTypeToString(enchantingList[min].valueType);
    }

    /// <summary>
    /// Turns a stone stat code into text in the current language; codes outside 1 to 15 give an
    /// empty string in both languages.
    /// </summary>
    public static string SengokuValueTypeToString(byte tempType)
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            switch (tempType)
            {
                case 1:
                    return "Exp";
                case 2:
                    return "Attack";
                case 3:
                    return "Defense";
                case 4:
                    return "Mana";
                case 6:
                    return "MP";

                case 5:
                    return "HP";
                case 7:
                    return "Speed";
                case 8:
                    return "All Five-Element resistance";
                case 9:
                    return "Metal Resistance";
                case 10:
                    return "Wood Resistance";
                case 11:
                    return "Water Resistance";
                case 12:
                    return "Fire Resistance";
                case 13:
                    return "Earth Resistance";
                case 14:
                    return "Seal & Seal Resistance";
                case 15:
                    return "Seal Resistance";

            }
        }
        else 
        {
            string str = "";
            switch (tempType)
            {
                case 1:
                    str = "经验";
                    break;
                case 2:
                    str = "攻击";
                    break;
                case 3:
                    str = "防御";
                    break;
                case 4:
                    str = "灵力";
                    break;
                case 5:
                    str = "血气";
                    break;
                case 6:
                    str = "真气";
                    break;
                case 7:
                    str = "速度";
                    break;
                case 8:
                    str = "全抗";
                    break;
                case 9:
                    str = "金抗";
                    break;
                case 10:
                    str = "木抗";
                    break;
                case 11:
                    str = "水抗";
                    break;
                case 12:
                    str = "火抗";
                    break;
                case 13:
                    str = "土抗";
                    break;
                case 14:
                    str = "封印和抗封印";
                    break;
                case 15:
                    str = "抗封印";
                    break;
            }
            return str;
        }

        return "";
    }

    /// <summary>
    /// Turns a slot code 1 to 9 into a name; other codes give an empty string.
    /// </summary>
    private string EquipmentTypeToString(byte tempType)
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            switch (tempType)
            {
                case 1:
                    return "Weapon";


                case 4:
                    return "Hat";
                case 5:
                    return "Cloth";


                case 3:
                    return "Necklace";

                case 6:
                    return "Belt";
                case 8:
                    return "Shoes";

                case 2:
                    return "Artifact";
                case 7:
                    return "Ring";
                case 9:
                    return "Cloak";

            }
        }
        else 
        {
            string str = "";
            switch (tempType)
            {
                case 1:
                    str = "武器";
                    break;

                case 4:
                    str = "帽子";
                    break;
                case 5:
                    str = "衣服";
                    break;


                case 3:
                    str = "项链";
                    break;

                case 6:
                    str = "腰带";
                    break;
                case 8:
                    str = "鞋子";
                    break;

                case 2:
                    str = "法宝";
                    break;
                case 7:
                    str = "戒指";
                    break;
                case 9:
                    str = "披风";
                    break;
            }
            return str;
        }
        return "";

    }

    /// <summary>
    /// Turns a stat code 1 to 7 into a name, shared by enchantments and base stats; other codes
    /// give an empty string.
    /// </summary>
    private string EnchantingValueTypeToString(byte tempType)
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            switch (tempType)
            {
                case 2:
                    return "HP";
                case 1:
                    return "Mana";


                case 3:
                    return "Attack";
                case 4:
                    return "Defense";


                case 5:
                    return "Speed";

                case 6:
                    return "MP";
                case 7:
                    return "Boldness";


            }
        }
        else 
        {
            string str = "";
            switch (tempType)
            {
                case 2:
                    str = "血气";
                    break;
                case 1:
                    str = "灵力";
                    break;


                case 3:
                    str = "攻击";
                    break;
                case 4:
                    str = "防御";
                    break;


                case 5:
                    str = "速度";
                    break;

                case 6:
                    str = "真气";
                    break;
                case 7:
                    str = "气魄";
                    break;
            }
            return str;
        }
        return "";

    }
    /// <summary>
    /// Stores the target panel and opens it 0.2 s later through Invoke. Invoke calls GoToInvoke by
    /// its name string, so renaming that method would stop this from working.
    /// </summary>
    public void GoToOtherUI(int type)
    {
        tempType = type;
        Invoke("GoToInvoke", 0.2f);
    }
    /// <summary>
    /// Hides Bg/Right, then opens the panel for code 7 forge, 8 refine, 9 bless or 6 enchant, and
    /// moves gesture focus to its menu when gestures are on. Any other code only hides Bg/Right.
    /// The menu ids come from AddComponentTts.
    /// </summary>
    void GoToInvoke()
    {
        transform.Find("Bg/Right").gameObject.SetActive(false);
        if (tempType == 7)
        {
            UpdateForingPanle();
            transform.Find("Bg/Function/forgingPanel").gameObject.SetActive(true);
            if (GesturesBaseLayer.GestureEnable)
            {
                JumpToLayer(part2DetailMenuId[0], -1, ScreenArea.Screen_PartI, true); 
            }

        }
        if (tempType == 8)
        {
            UpdateRefinePanle();
            transform.Find("Bg/Function/refinePanel").gameObject.SetActive(true);
            if (GesturesBaseLayer.GestureEnable)
            {
                JumpToLayer(part2DetailMenuId[2], -1, ScreenArea.Screen_PartI, true);
            }
        }
        if (tempType == 9)
        {
            UpdateLightPanle();
            transform.Find("Bg/Function/lightPanel").gameObject.SetActive(true);
            if (GesturesBaseLayer.GestureEnable)
            {
                JumpToLayer(part2DetailMenuId[4], -1, ScreenArea.Screen_PartI, true);
            }
        }
        if (tempType == 6)
        {
            UpdateEnchantingPanle();
            transform.Find("Bg/Function/enchantingPanel").gameObject.SetActive(true);
            if (GesturesBaseLayer.GestureEnable)
            {
                JumpToLayer(part2DetailMenuId[5], -1, ScreenArea.Screen_PartI, true);
            }
        }
    }

    /// <summary>
    /// Builds the spoken gesture menu tree. part1MenuId is the equipment list and part0DetailMenuId
    /// the function toggles. part1DetailMenuId reads out the property view, part2DetailMenuId[0..5]
    /// hold the six panels and part3DetailMenuId is the conversion popup. Down actions in detail
    /// menus go back one level, and focus starts on the first equipment.
    /// </summary>
    public override void AddComponentTts()
    {


        // Declared first so the closures below capture these variables; when they run they read
        // the ids assigned further down, not the initial 0.
        int part0DetailMenuId = 0;
        int part1DetailMenuId = 0;
        int part1MenuId = CreateMainDynamicElement(
            "装备", "Equipment", delegate (DGCallbackParams param)
            {
                // Speaks the name, level and slot of the equipment of type Index + 1.
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    var equip = Global.GetInstance.Fairyland.FindEquipByType((byte)(param.Index + 1));
                    string str;
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        str = string.Format("{0}, Lv{1} {2}", EquipData.GetInstance.GetEquipName(equip.id),
                     EquipData.GetInstance.GetEquipLv(equip.id), EquipmentTypeToString(equip.type));
                    }
                    else 
                    {
                        str = string.Format("{0}、{1}级 {2}", EquipData.GetInstance.GetEquipName(equip.id),
                     EquipData.GetInstance.GetEquipLv(equip.id), EquipmentTypeToString(equip.type));
                    }
                    PlatformAdaptManage.GetInstance.PlayTextSound(str, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    // Selects the row the same way a click does, then moves focus to the function
                    // toggles.
                    equipToggleList[param.Index].isOn = true;
                    OnEquipToggleClick(equipToggleList[param.Index]);
                    JumpToLayer(part0DetailMenuId, -1, ScreenArea.Screen_PartI, true);

                }
            }
            , equipToggleList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                // On a SoundText update of this element the layer is destroyed, after a blank
                // utterance is scheduled 0.1 s later through AnimationMethod.
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    AnimationMethod.GetInstance.DoInTime(
                        delegate ()
                        {
                            PlatformAdaptManage.GetInstance.PlayTextSound(" ", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                        }, 0.1f);

                    UnityEngine.GameObject.Destroy(this.gameObject);

                }
            }
            , null, transform.Find("Bg/EquipItemList/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_NONE,
            "角色拥有的所有装备", "All equipment owned by the character");
        // Empty-titled sound menus; their elements are added below.
        part0DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null);



        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null);

        part2DetailMenuId[0] = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null);
        part2DetailMenuId[1] = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null);
        part2DetailMenuId[2] = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null);
        part2DetailMenuId[3] = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null);
        part2DetailMenuId[4] = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null);
        part2DetailMenuId[5] = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null);
        int part3DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null);

        Transform fun = transform.Find("Bg/ToggleManage");
        for (int i = 0; i < fun.childCount; i++)
        {
            // Child 0 is Base, so its index is −1, and the function toggles get 0 to 5, matching
            // part2DetailMenuId.
            int index = i - 1;
            Toggle toggle = fun.GetChild(i).GetComponent<Toggle>();
            CreateMenuElement(part0DetailMenuId, "","", GesturesActionType.AT_CALLBACKTEXT,
                        delegate (ref GesturesCb cb)
                        {
                            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                            {
                                cb.SoundString = toggle.GetComponentInChildren<Text>().text;

                            }
                            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                            {
                                // Toggles that cannot be used, such as Enchant on non-weapons,
                                // ignore the action.
                                if (toggle.interactable)
                                {
                                    // Base runs its EXUI click and moves to the property readouts.
                                    // Other toggles are switched on, which fires their panel
                                    // handler, and move to that panel's menu.
                                    if (index == -1)
                                    {
                                        toggle.GetComponent<EXUI>().onClick.Invoke();
                                        JumpToLayer(part1DetailMenuId, -1, ScreenArea.Screen_PartI, true);

                                    }
                                    else
                                    {
                                        toggle.isOn = true;
                                        JumpToLayer(part2DetailMenuId[index], -1, ScreenArea.Screen_PartI, true);

                                    }

                                }
                            }
                            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                            {
                                // Going back from the toggles returns to the equipment list.
                                JumpToLayer(part1MenuId, -1, ScreenArea.Screen_PartI, true);
                            }
                        }
                        , ScreenArea.Screen_PartI, null, toggle, GesturesElementControl.GEC_NONE, null);
        }
        //属性说明
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        // Spoken header: name, level, refine level and the total refine percent.
                        cb.SoundString = string.Format("{0} Lv{1}, Refine+{2}, Base Attr+{3}%"
                       , EquipData.GetInstance.GetEquipName(Equip.id), EquipData.GetInstance.GetEquipLv(Equip.id),
                       Equip.refineLv, RefineEffectFun());
                    }
                    else 
                    {
                        cb.SoundString = string.Format("{0}{1}级、精炼加{2}，基础属性加百分之{3}"
                      , EquipData.GetInstance.GetEquipName(Equip.id), EquipData.GetInstance.GetEquipLv(Equip.id),
                      Equip.refineLv, RefineEffectFun());
                    }
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                }
            }
            , ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/Name"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    // Uses the same stat codes as BaseProperty, but speaks every stat above zero,
                    // not only three.
                    Dictionary<byte, int> properties = new Dictionary<byte, int>();
                    if (Equip.mana > 0)
                    {
                        properties.Add(1, (int)Equip.mana);
                    }

                    if (Equip.hp > 0)
                    {
                        properties.Add(2, (int)Equip.hp);
                    }
                    if (Equip.mp > 0)
                    {
                        properties.Add(6, (int)Equip.mp);
                    }

                    if (Equip.attack > 0)
                    {
                        properties.Add(3, (int)Equip.attack);
                    }
                    if (Equip.defence > 0)
                    {
                        properties.Add(4, (int)Equip.defence);
                    }
                    if (Equip.speed > 0)
                    {
                        properties.Add(5, (int)Equip.speed);
                    }
                    if (Equip.qipo > 0)
                    {
                        properties.Add(7, (int)Equip.qipo);
                    }
                    StringBuilder sb = new StringBuilder(
                         PlatformAdaptManage.GetInstance.UseEnglish ? "Base Attr" : "基础属性");
                    foreach (var item in properties)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            // The refine bonus is computed as in BaseProperty.
                            sb.AppendFormat("{0}+{1}, Refine+{2}, ", EnchantingValueTypeToString(item.Key), (int)item.Value, (int)(item.Value * RefineEffectFun() * 0.01f));
                        }
                        else 
                        {
                            sb.AppendFormat("{0}加{1}，精炼加{2}，", EnchantingValueTypeToString(item.Key), (int)item.Value, (int)(item.Value * RefineEffectFun() * 0.01f));
                        }
                    }
                    if (Equip.petSkill[0] > 0)
                    {
                        sb.AppendFormat("{0}：{1}", DbDataBase<TalentData>.GetInstance.GetName(Equip.petSkill[0]), DbDataBase<TalentData>.GetInstance.GetDesc(Equip.petSkill[0]));
                    }
                    cb.SoundString = sb.ToString();
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                }
            }
            , ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/Property"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    StringBuilder sb = new StringBuilder(
                        PlatformAdaptManage.GetInstance.UseEnglish ? "Inlaid Attr" : "镶嵌属性");
                    if (Equip.setLevel == 0)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            sb.Append("Not inlaid");

                        }
                        else 
                        {
                            sb.Append("未镶嵌");
                        }
                    }
                    else
                    {
                       
                        foreach (var item in Equip.sengoku)
                        {
                            byte temp = EquipSetData.GetInstance.GetSetValueType(item.id);
                            if (PlatformAdaptManage.GetInstance.UseEnglish)
                            {
                                sb.AppendFormat("{0} Lv{1} {2}", HomeItemData.GetInstance.GetItemName(item.id), item.level, SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(item.id)));
                            }
                            else 
                            {
                                sb.AppendFormat("{0}{1}级{2}", HomeItemData.GetInstance.GetItemName(item.id), item.level, SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(item.id)));
                            }
                            // Types 1, 14 and 15 are spoken as value / 10 percent, as on screen.
                            if (temp == 1 || temp == 14 || temp == 15)
                            {
                                if (PlatformAdaptManage.GetInstance.UseEnglish)
                                {
                                    sb.AppendFormat("+{0}%, ", item.value / 10f);
                                }
                                else 
                                {
                                    sb.AppendFormat("加百分之{0}、", item.value / 10f);
                                }
                            }
                            else
                            {
                                if (PlatformAdaptManage.GetInstance.UseEnglish)
                                {
                                    sb.AppendFormat("+{0}, ", item.value);
                                }
                                else 
                                {
                                    sb.AppendFormat("加{0}、", item.value);
                                }
                            }
                        }
                       
                    }
                    cb.SoundString = sb.ToString();
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                }
            }
            , ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/XianShi"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
          delegate (ref GesturesCb cb)
          {
              if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
              {
                  StringBuilder sb = new StringBuilder(
                      PlatformAdaptManage.GetInstance.UseEnglish ? "Equip Skill" : "装备特技");
                  if (Equip.skill != null)
                  {
                      var skill = Equip.skill;
                      if (PlatformAdaptManage.GetInstance.UseEnglish)
                      {
                          sb.AppendFormat("{0}:{1}, Costs {2} EP (Lasts until {3})",
                      SkillData.GetInstance.GetName(skill.id),
                      SkillData.GetInstance.GetDec(skill.id),
                      SkillData.GetInstance.GetCostEp(skill.id),
                      skill.time.AddDays(30).ToString("MM/dd HH:mm"));
                      }
                      else 
                      {
                          sb.AppendFormat("{0}:{1}，消耗斗气{2}(持续到{3})",
                      SkillData.GetInstance.GetName(skill.id),
                      SkillData.GetInstance.GetDec(skill.id),
                      SkillData.GetInstance.GetCostEp(skill.id),
                      skill.time.AddDays(30).ToString("MM月dd日HH点mm分"));
                      }
                  }
                  else
                  {

                      if (PlatformAdaptManage.GetInstance.UseEnglish)
                      {
                          sb.Append("Not Blessed");

                      }
                      else 
                      {
                          sb.Append("未开光");
                      }
                  }
                  cb.SoundString = sb.ToString();
              }
              else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
              {
                  JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
              }
          }
          , ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/Skill"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    StringBuilder sb = new StringBuilder(
                     PlatformAdaptManage.GetInstance.UseEnglish ? "Enchant Attr" : "附魔属性");
                    if (Equip.enchanting.Count == 0)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            sb.Append("Not Enchanted");
                        }
                        else 
                        {
                            sb.Append("未附魔");
                        }
                    }
                    foreach (var item in Equip.enchanting)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            sb.AppendFormat("{0} +{1} until {2}", EnchantingValueTypeToString(item.valueType), item.value, item.time.AddDays(1).ToString("dd HH"));
                        }
                        else 
                        {
                            sb.AppendFormat("{0}加{1}持续到{2}", EnchantingValueTypeToString(item.valueType), item.value, item.time.AddDays(1).ToString("dd日HH点"));
                        }
                    }
                    cb.SoundString = sb.ToString();
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                }
            }
            , ScreenArea.Screen_PartI, null, transform.Find("Bg/Right/Enchant"), GesturesElementControl.GEC_NONE, null);

        //锻造
        CreateMenuElement(part2DetailMenuId[0], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    // The spoken text is read back from the panel's Text, so the panel must have
                    // been refreshed before it is spoken.
                    cb.SoundString = "Current Attr " + GlobalMethod.GetRichTextString(GlobalMethod.ReplaceSymbol(transform.Find("Bg/Function/forgingPanel/currentProperty/Text").GetComponent<Text>().text));

                }
                else 
                {
                    cb.SoundString = "当前属性" + GlobalMethod.GetRichTextString(GlobalMethod.ReplaceSymbol(transform.Find("Bg/Function/forgingPanel/currentProperty/Text").GetComponent<Text>().text));
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/forgingPanel/currentProperty/Text"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[0], "", "", GesturesActionType.AT_CALLBACKTEXT,
    delegate (ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                cb.SoundString = "Forging Info, "+ transform.Find("Bg/Function/forgingPanel/forgingTip/Text").GetComponent<Text>().text;
            }
            else 
            {
                cb.SoundString = "装备锻造说明、"+ transform.Find("Bg/Function/forgingPanel/forgingTip/Text").GetComponent<Text>().text;
            }
        }
        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
        {
            JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
        }
    }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/forgingPanel/forgingTip/Text"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[0], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = GlobalMethod.GetRichTextString(transform.Find("Bg/Function/forgingPanel/costTip/costText").GetComponent<Text>().text);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/forgingPanel/costTip/costText"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[0], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // The gift count is read live from the bag; the normal count comes from the panel
                // label.
                int gift = Global.GetInstance.Fairyland.GetBagItemNum(10100);
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = (gift > 0 ? "Spirit (Gift), " + gift.ToString() + ", "
                                       : null) + "Spirit, " + transform.Find("Bg/Function/forgingPanel/costTip/spiritOfEquipment/numberText").GetComponent<Text>().text;

                }
                else 
                {
                    cb.SoundString = (gift > 0 ? "装备之灵·礼、" + gift.ToString() + "，"
                    : null) + "装备之灵、" + transform.Find("Bg/Function/forgingPanel/costTip/spiritOfEquipment/numberText").GetComponent<Text>().text;
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/forgingPanel/costTip/spiritOfEquipment"), GesturesElementControl.GEC_NONE, null);
        // Acting presses the same forging button as a touch would.
        CreateMenuElement(part2DetailMenuId[0], "锻造", "Forging", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Function/forgingPanel/forgingBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/forgingPanel/forgingBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, 
        "锻造装备可提升装备等级，并不增加属性，需要消耗材料和仙币", "Forging increases equipment level but not stats. Requires materials and Immortal coins.");

        //重铸
        CreateMenuElement(part2DetailMenuId[1], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Current Attr " + GlobalMethod.GetRichTextString(GlobalMethod.ReplaceSymbol(transform.Find("Bg/Function/recastPanel/currentProperty/Text").GetComponent<Text>().text));

                }
                else 
                {
                    cb.SoundString = "当前属性" + GlobalMethod.GetRichTextString(GlobalMethod.ReplaceSymbol(transform.Find("Bg/Function/recastPanel/currentProperty/Text").GetComponent<Text>().text));
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/recastPanel/currentProperty/Text"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[1], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Attr Range " + GlobalMethod.GetRichTextString(GlobalMethod.ReplaceSymbol(transform.Find("Bg/Function/recastPanel/maxPropertyTip/Text").GetComponent<Text>().text));

                }
                else 
                {
                    cb.SoundString = "当前属性范围" + GlobalMethod.GetRichTextString(GlobalMethod.ReplaceSymbol(transform.Find("Bg/Function/recastPanel/maxPropertyTip/Text").GetComponent<Text>().text));
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/recastPanel/maxPropertyTip/Text"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[1], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = GlobalMethod.GetRichTextString(transform.Find("Bg/Function/recastPanel/costTip/costText").GetComponent<Text>().text);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/recastPanel/costTip/costText"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[1], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                int gift = Global.GetInstance.Fairyland.GetBagItemNum(10100);
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = (gift > 0 ? "Spirit (Gift), " + gift.ToString() + ", "
                                       : null) + "Spirit, " + transform.Find("Bg/Function/recastPanel/costTip/spiritOfEquipment/numberText").GetComponent<Text>().text;
                }
                else 
                {
                    cb.SoundString = (gift > 0 ? "装备之灵·礼、" + gift.ToString() + "，"
                                        : null) + "装备之灵、" + transform.Find("Bg/Function/recastPanel/costTip/spiritOfEquipment/numberText").GetComponent<Text>().text;
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/recastPanel/costTip/spiritOfEquipment"), GesturesElementControl.GEC_NONE, null);
        // The recast entries press the same buttons as a touch would, with multipliers 1, 5 and
        // 10.
        CreateMenuElement(part2DetailMenuId[1], "重铸1倍", "Recast 1x", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Function/recastPanel/recastBtn1").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/recastPanel/recastBtn1").GetComponent<Button>(), GesturesElementControl.GEC_NONE,
        "使用1倍数量道具重铸，倍数越大属性高概率越大", "Recast with 1x items. Higher multiplier increases high stat chance.");
        CreateMenuElement(part2DetailMenuId[1], "重铸5倍", "Recast 5x", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Function/recastPanel/recastBtn2").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/recastPanel/recastBtn2").GetComponent<Button>(), GesturesElementControl.GEC_NONE,
        "使用5倍数量道具重铸，倍数越大属性高概率越大", "Recast with 5x items. Higher multiplier increases high stat chance.");
        CreateMenuElement(part2DetailMenuId[1], "重铸10倍", "Recast 10x", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Function/recastPanel/recastBtn3").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/recastPanel/recastBtn3").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "使用10倍数量道具重铸",
        "Recast with 10x items.");

        //精炼
        CreateMenuElement(part2DetailMenuId[2], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Current Attr " + GlobalMethod.GetRichTextString(GlobalMethod.ReplaceSymbol(transform.Find("Bg/Function/refinePanel/currentProperty/Text").GetComponent<Text>().text));

                }
                else 
                {
                    cb.SoundString = "当前属性" + GlobalMethod.GetRichTextString(GlobalMethod.ReplaceSymbol(transform.Find("Bg/Function/refinePanel/currentProperty/Text").GetComponent<Text>().text));

                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/refinePanel/currentProperty/Text"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[2], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Refining Info, "+ GlobalMethod.ReplaceSymbol(transform.Find("Bg/Function/refinePanel/refineTip/Text").GetComponent<Text>().text);

                }
                else 
                {
                    cb.SoundString = "装备精炼说明、" + GlobalMethod.ReplaceSymbol(transform.Find("Bg/Function/refinePanel/refineTip/Text").GetComponent<Text>().text);

                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/refinePanel/refineTip/Text"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[2], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = GlobalMethod.GetRichTextString(transform.Find("Bg/Function/refinePanel/costTip/costText").GetComponent<Text>().text);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/refinePanel/costTip/costText"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[2], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Souls, " + transform.Find("Bg/Function/refinePanel/costTip/spiritOfEquipment/numberText").GetComponent<Text>().text;
                }
                else 
                {
                    cb.SoundString = "装备之魂、" + transform.Find("Bg/Function/refinePanel/costTip/spiritOfEquipment/numberText").GetComponent<Text>().text;
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/refinePanel/costTip/spiritOfEquipment"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[2], "精炼", "Refine", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Function/refinePanel/refineBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/refinePanel/refineBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE,
        "精炼装备可提高装备的属性需要消耗材料和仙币", "Refining improves equipment stats. Requires materials and Immortal coins.");

        //镶嵌 
        CreateMenuElement(part2DetailMenuId[3], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Newlines and plus signs are replaced with the separator and the plus word that
                // the Chinese speech strings use.
                cb.SoundString = GlobalMethod.GetRichTextString(transform.Find("Bg/Function/setPanel/setProperty/Text").GetComponent<Text>().text.Replace('\n', '、').Replace('+', '加'));
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/setPanel/setProperty/Text"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[3], "转换魂石", "Convert Stone", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Function/setPanel/setProperty/disassembleBtn").GetComponent<Button>().onClick.Invoke();
                // The button opens the popup only when there is more than one stone, so only then
                // does focus move to its menu.
                if (Equip.sengoku.Count > 1)
                {
                    JumpToLayer(part3DetailMenuId, -1, ScreenArea.Screen_PartI, true);
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/setPanel/setProperty/disassembleBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, 
        "转换已镶嵌的魂石类型", "Convert inlaid stone types.");
        CreateMenuElement(part2DetailMenuId[3], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Inlay Info, " +
                   transform.Find("Bg/Function/setPanel/setTip/Text").GetComponent<Text>().text.Replace('/', ' ');
                }
                else 
                {
                    cb.SoundString = "装备镶嵌说明、" +
                  transform.Find("Bg/Function/setPanel/setTip/Text").GetComponent<Text>().text.Replace('/', '除');
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/setPanel/setTip/Text"), GesturesElementControl.GEC_NONE, null);
        // Dynamic list bound to setList. Each row speaks its cost text and stock, and acting
        // presses that row's inlay button.
        CreateDynamicElement(part2DetailMenuId[3], "镶嵌", "Inlay",
            delegate (DGCallbackParams param)
            {
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    // param.Index indexes setToggleList and setList together, which holds because
                    // UpdateSetPanle clears and rebuilds both before the rows are created.
                    Transform item = setToggleList[param.Index].transform;

                    var costContent = item.Find("costText").GetComponent<Text>();

                    var num = item.Find("numberText").GetComponent<Text>();
                    string tempStr;
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        tempStr = string.Format("{0}, {1} remaining {2}, Confirm to inlay", GlobalMethod.GetRichTextString(costContent.text),
                      HomeItemData.GetInstance.GetItemName(setList[param.Index].ItemID), num.text);
                    }
                    else 
                    {
                        tempStr = string.Format("{0}、{1}剩余{2}、确定可进行镶嵌", GlobalMethod.GetRichTextString(costContent.text),
                      HomeItemData.GetInstance.GetItemName(setList[param.Index].ItemID), num.text);
                    }
                    PlatformAdaptManage.GetInstance.PlayTextSound(tempStr, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {

                    // Presses the row's button, which runs OnSetButtonClick for that row.
                    setToggleList[param.Index].GetComponentInChildren<Button>().onClick.Invoke();
                }
            }, setList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                }
            }
            , null, transform.Find("Bg/Function/setPanel/selectScroll View/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_NONE,
            "镶嵌对应的宝石提高对应的属性需要消耗材料和仙币", "Inlay stones to improve attributes. Requires materials and immortal coins.");
        CreateMenuElement(part3DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    cb.SoundString = transform.Find("Bg/Function/setPanel/disassemblePanel/Bg/Tip").GetComponent<Text>().text;
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {

                    // Going back returns to the inlay menu and hides the popup.
                    JumpToLayer(part2DetailMenuId[3], GetCurrentSound(part2DetailMenuId[3], ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                    transform.Find("Bg/Function/setPanel/disassemblePanel").gameObject.SetActive(false);
                }
            }
            , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/setPanel/disassemblePanel/Bg/Tip"), GesturesElementControl.GEC_NONE, null);
        // Dynamic list over the popup rows in disassembleToggleList.
        CreateDynamicElement(part3DetailMenuId, "转换", "Convert",
            delegate (DGCallbackParams param)
            {
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    // The speech reads Equip.sengoku at the same index as the popup rows.
                    var info = Equip.sengoku[param.Index];
                    string tempStr;
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        tempStr = string.Format("Lv{0} {1}, Adds {2}{3}, Confirm to convert",info.level,
                        HomeItemData.GetInstance.GetItemName(info.id), SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(info.id)),info.value);
                    }
                    else 
                    {
                        tempStr = string.Format("{0}级{1},增加{2}{3}、确定可进行转换", info.level,
                       HomeItemData.GetInstance.GetItemName(info.id), SengokuValueTypeToString(EquipSetData.GetInstance.GetSetValueType(info.id)), info.value);
                    }
                    PlatformAdaptManage.GetInstance.PlayTextSound(tempStr, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    // Focus returns to the inlay menu before the row button runs, because that
                    // button hides the popup.
                    JumpToLayer(part2DetailMenuId[3], GetCurrentSound(part2DetailMenuId[3], ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                    disassembleToggleList[param.Index].transform.Find("disassembleBtn").GetComponent<Button>().onClick.Invoke();
                }
            }, disassembleToggleList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {

                    JumpToLayer(part2DetailMenuId[3], GetCurrentSound(part2DetailMenuId[3], ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                    transform.Find("Bg/Function/setPanel/disassemblePanel").gameObject.SetActive(false);
                }
            }
            , null, transform.Find("Bg/Function/setPanel/disassemblePanel/Bg/disassembleItemList/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_NONE);



        //开光
        CreateMenuElement(part2DetailMenuId[4], "", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        cb.SoundString = "Blessing Info, "+
                   transform.Find("Bg/Function/lightPanel/lightTip/Text").GetComponent<Text>().text;
                    }
                    else 
                    {
                        cb.SoundString = "装备开光说明、" +
                   transform.Find("Bg/Function/lightPanel/lightTip/Text").GetComponent<Text>().text;
                    }
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                }
            }
            , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/lightPanel/lightTip/Text"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[4], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = GlobalMethod.GetRichTextString(
                    GlobalMethod.ReplaceSymbol(transform.Find("Bg/Function/lightPanel/currentSkill/Text").GetComponent<Text>().text));
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/lightPanel/currentSkill/Text"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[4], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = GlobalMethod.GetRichTextString(transform.Find("Bg/Function/lightPanel/costTip/costText").GetComponent<Text>().text);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/lightPanel/costTip/costText"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[4], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Pneuma, " + transform.Find("Bg/Function/lightPanel/costTip/spiritOfEquipment/numberText").GetComponent<Text>().text;

                }
                else 
                {
                    cb.SoundString = "装备之魄、" + transform.Find("Bg/Function/lightPanel/costTip/spiritOfEquipment/numberText").GetComponent<Text>().text;
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/lightPanel/costTip/spiritOfEquipment"), GesturesElementControl.GEC_NONE, null);
        // Preview opens the skill list scene without spending anything.
        CreateMenuElement(part2DetailMenuId[4], "开光预览", "Preview", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Function/lightPanel/lightPreviewBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/lightPanel/lightPreviewBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "预览开光可能获得的特技",
        "Preview possible skills from blessing");
        CreateMenuElement(part2DetailMenuId[4], "开光", "Bless", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Function/lightPanel/lightBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/lightPanel/lightBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE, "装备开光能获得装备特技装备在人物身上，期限30天",
        "Blessing grants equipment skills for 30 days.");



        //武器附魔
        CreateMenuElement(part2DetailMenuId[5], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Current Enchant Status " + GlobalMethod.GetRichTextString(GlobalMethod.ReplaceSymbol(transform.Find("Bg/Function/enchantingPanel/currentProperty/Text").GetComponent<Text>().text));

                }
                else {
                    cb.SoundString = "当前附魔状态" + GlobalMethod.GetRichTextString(GlobalMethod.ReplaceSymbol(transform.Find("Bg/Function/enchantingPanel/currentProperty/Text").GetComponent<Text>().text));

                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/enchantingPanel/currentProperty/Text"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[5], "", "", GesturesActionType.AT_CALLBACKTEXT,
      delegate (ref GesturesCb cb)
      {
          if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
          {
              if (PlatformAdaptManage.GetInstance.UseEnglish)
              {
                  cb.SoundString = "Enchant Info, " + transform.Find("Bg/Function/enchantingPanel/enchantingTip/Text").GetComponent<Text>().text;
              }
              else 
              {
                  cb.SoundString = "附魔说明、" + transform.Find("Bg/Function/enchantingPanel/enchantingTip/Text").GetComponent<Text>().text;
              }
          }
          else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
          {
              JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
          }
      }
          , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/enchantingPanel/enchantingTip/Text"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[5], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "HP Rune, " + transform.Find("Bg/Function/enchantingPanel/enchantingProp/bloodRune/numberText").GetComponent<Text>().text;
                }
                else 
                {
                    cb.SoundString = "血气符文、" + transform.Find("Bg/Function/enchantingPanel/enchantingProp/bloodRune/numberText").GetComponent<Text>().text;
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/enchantingPanel/enchantingProp/bloodRune"), GesturesElementControl.GEC_NONE, null);
        // Each rune count entry is followed by the button that enchants with that rune.
        CreateMenuElement(part2DetailMenuId[5], "血气附魔", "HP Enchant", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Function/enchantingPanel/enchantingBtn/bloodBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/enchantingPanel/enchantingBtn/bloodBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE,
        "增加血气的符文附着在武器", "Enchant weapon with HP runes.");
        CreateMenuElement(part2DetailMenuId[5], "", "", GesturesActionType.AT_CALLBACKTEXT,
             delegate (ref GesturesCb cb)
             {
                 if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                 {
                     if (PlatformAdaptManage.GetInstance.UseEnglish)
                     {
                         cb.SoundString = "Mana Rune, " + transform.Find("Bg/Function/enchantingPanel/enchantingProp/psychicRune/numberText").GetComponent<Text>().text;
                     }
                     else 
                     {
                         cb.SoundString = "灵力符文、" + transform.Find("Bg/Function/enchantingPanel/enchantingProp/psychicRune/numberText").GetComponent<Text>().text;
                     }
                 }
                 else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                 {
                     JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
                 }
             }
            , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/enchantingPanel/enchantingProp/psychicRune"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[5], "灵力附魔", "Mana Enchant", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Function/enchantingPanel/enchantingBtn/psychicBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/enchantingPanel/enchantingBtn/psychicBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE
        , "增加灵力的符文附着在武器", "Enchant weapon with Mana runes.");
        CreateMenuElement(part2DetailMenuId[5], "", "", GesturesActionType.AT_CALLBACKTEXT,
          delegate (ref GesturesCb cb)
          {
              if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
              {
                  if (PlatformAdaptManage.GetInstance.UseEnglish)
                  {
                      cb.SoundString = "Attack Rune, " + transform.Find("Bg/Function/enchantingPanel/enchantingProp/attackRune/numberText").GetComponent<Text>().text;
                  }
                  else 
                  {
                      cb.SoundString = "攻击符文、" + transform.Find("Bg/Function/enchantingPanel/enchantingProp/attackRune/numberText").GetComponent<Text>().text;
                  }
              }
              else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
              {
                  JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
              }
          }
            , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/enchantingPanel/enchantingProp/attackRune"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[5], "攻击附魔", "Atk Enchant", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Function/enchantingPanel/enchantingBtn/attackBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/enchantingPanel/enchantingBtn/attackBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE,
        "增加攻击的符文附着在武器", "Enchant weapon with Attack runes.");
        CreateMenuElement(part2DetailMenuId[5], "", "", GesturesActionType.AT_CALLBACKTEXT,
         delegate (ref GesturesCb cb)
         {
             if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
             {
                 if (PlatformAdaptManage.GetInstance.UseEnglish)
                 {
                     cb.SoundString = "Defense Rune, " + transform.Find("Bg/Function/enchantingPanel/enchantingProp/defenceRune/numberText").GetComponent<Text>().text;
                 }
                 else 
                 {
                     cb.SoundString = "防御符文、" + transform.Find("Bg/Function/enchantingPanel/enchantingProp/defenceRune/numberText").GetComponent<Text>().text;
                 }
             }
             else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
             {
                 JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
             }
         }
            , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/enchantingPanel/enchantingProp/defenceRune"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[5], "防御附魔", "Def Enchant", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Function/enchantingPanel/enchantingBtn/defenceBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/enchantingPanel/enchantingBtn/defenceBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE,
        "增加防御的符文附着在武器", "Enchant weapon with Defense runes.");
        CreateMenuElement(part2DetailMenuId[5], "", "", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Speed Rune, " + transform.Find("Bg/Function/enchantingPanel/enchantingProp/speedRune/numberText").GetComponent<Text>().text;

                }
                else 
                {
                    cb.SoundString = "速度符文、" + transform.Find("Bg/Function/enchantingPanel/enchantingProp/speedRune/numberText").GetComponent<Text>().text;
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/enchantingPanel/enchantingProp/speedRune"), GesturesElementControl.GEC_NONE, null);
        CreateMenuElement(part2DetailMenuId[5], "速度附魔", "Spd Enchant", GesturesActionType.AT_CALLBACKTEXT,
        delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                transform.Find("Bg/Function/enchantingPanel/enchantingBtn/speedBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {

                JumpToLayer(part0DetailMenuId, GetCurrentSound(part0DetailMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI, true);
            }
        }
        , ScreenArea.Screen_PartI, null, transform.Find("Bg/Function/enchantingPanel/enchantingBtn/speedBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE,
        "增加速度的符文附着在武器", "Enchant weapon with Speed runes.");
        // Focus starts on the first equipment row.
        JumpToLayer(part1MenuId, 0, ScreenArea.Screen_PartI, true);
    }

}
