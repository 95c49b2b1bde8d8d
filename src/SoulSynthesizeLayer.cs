/*
 * Drives a soul synthesis panel with four parts: a scrolling list whose rows are either section
 * headers (ids below 6) or synthesizable entries, a description panel, a filter toggle and a
 * synthesize button. Init wires the controls and lets the scrolling list build rows through
 * onInitSoulBagItem, which records each row's toggle and the header positions in shared lists.
 * Once every row exists, a polling loop calls AddTts to register spoken, gesture-driven navigation
 * over the same rows. OnMenuClick both counts the eligible entries under a header and folds or
 * unfolds them. updateItem, ShowDec and OnShowToggleClick reuse it to keep labels, row visibility
 * and the description in step with bag contents and the filter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SoulSynthesizeLayer : GameBase
{
    /// <summary>
    /// Row ids in display order. Values below 6 are header rows and larger values are entries, and
    /// every row index used in this class is a position in this list.
    /// </summary>
    private List<int> soulIdList;

    /// <summary>
    /// Toggles are appended in the order rows are initialized. Indexing this list by data index
    /// therefore assumes each row is initialized exactly once, in order.
    /// </summary>
    private List<Toggle> soulToggleList;

    /// <summary>
    /// Data indices of header rows in the order they are met. OnMenuClick reads entry id-1 as the
    /// header for id, so headers are expected in id order 1 to 5.
    /// </summary>
    private List<int> soulMenuIndexList;

    /// <summary>
    /// Fold state per header id 1 to 5, where true means the section is collapsed.
    /// </summary>
    private Dictionary<int, bool> menuFoldDic;

    /// <summary>
    /// Filter state from the select toggle. When true, only entries whose owned material reaches
    /// the required amount are shown.
    /// </summary>
    private bool isShow;

    /// <summary>
    /// Data index of the selected row. Until an entry is clicked it stays 0, and ShowDec and
    /// OnSynthesizeButtonClick treat an id of 5 or less there as no selection.
    /// </summary>
    private int nowIndex;

    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick
            .AddListener(delegate
        {
            Destroy(this.gameObject);
        });
        soulIdList = SynthesisSoulData.GetInstance.GetSoulIdList();
        soulToggleList = new List<Toggle>();
        soulMenuIndexList = new List<int>();
        menuFoldDic = new Dictionary<int, bool>();
        // Every section starts collapsed.
        for (int i = 1; i <= 5; i++)
        {
            int key = i;
            menuFoldDic.Add(key, true);
        }
        // Row creation is handed to the warp list, which calls onInitSoulBagItem with each row
        // object and its data index.
        UIWarpContent component = transform.Find("Bg/SoulItemList/Viewport").GetComponent<UIWarpContent>();
        component.onInitializeItem = onInitSoulBagItem;
        component.Init(soulIdList.Count, 0);
        component.IsHitItem = true;
        transform.Find("Bg/SelectToggle").GetComponent<Toggle>().onValueChanged
            .AddListener(delegate(bool value)
        {
            OnShowToggleClick(value);
        });
        transform.Find("Bg/SynthesizeBtn").GetComponent<Button>().onClick
            .AddListener(delegate
        {
            OnSynthesizeButtonClick();
        });
        // Polls until every row has registered its toggle, then builds the spoken navigation. The
        // callback returns false until the two counts match.
        GameEnvironment.GetInstance.AddFuncLoop(delegate
        {
            if (soulIdList.Count == soulToggleList.Count)
            {
                AddTts();
                return true;
            }
            return false;
        }, 60f);
    }

    /// <summary>
    /// Sets up one row. Headers get a provisional label and a fold click. Entries join the shared
    /// toggle group and show owned/required material.
    /// </summary>
    private void onInitSoulBagItem(GameObject go, int dataIndex)
    {
        Toggle temp = go.GetComponent<Toggle>();
        soulToggleList.Add(temp);
        Text component = go.transform.Find("Name").GetComponent<Text>();
        EXUI component2 = go.GetComponent<EXUI>();
        int id = soulIdList[dataIndex];
        // Ids 1 to 5 are section headers. The zero count shown here is replaced by updateItem once
        // all rows exist.
        if (id < 6)
        {
            soulMenuIndexList.Add(dataIndex);
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                component.text = $"{id}-level Exotic Beast Soul List ({0}/{20})";
            }
            else
            {
                component.text = $"{id}级异兽命魂列表（{0}/{20}）";
            }
            go.transform.Find("Image1").gameObject.SetActive(value: true);
            go.transform.Find("Image2").gameObject.SetActive(value: false);
            component2.onClick.AddListener(delegate
            {
                // Clicking a header flips its section between folded and unfolded.
                OnMenuClick(id, !menuFoldDic[id]);
            });
            temp.gameObject.SetActive(value: true);
        }
        else
        {
            // Entries share the viewport's ToggleGroup, so at most one entry toggle is on at a
            // time.
            temp.group = transform.Find("Bg/SoulItemList/Viewport").GetComponent<UIWarpContent>().GetComponent<ToggleGroup>();
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                component.text = $"{HomeItemData.GetInstance.GetItemName(id)} ({Global.GetInstance.Fairyland.GetBagItemNum(SynthesisSoulData.GetInstance.GetSynthesisItemID(id))}/{SynthesisSoulData.GetInstance.GetItemNumbers(id)})";
            }
            else
            {
                component.text = $"{HomeItemData.GetInstance.GetItemName(id)}（{Global.GetInstance.Fairyland.GetBagItemNum(SynthesisSoulData.GetInstance.GetSynthesisItemID(id))}/{SynthesisSoulData.GetInstance.GetItemNumbers(id)}）";
            }
            component2.onClick.AddListener(delegate
            {
                OnItmeClick(temp);
            });
        }
        // A header's count depends on every row below it, so headers are refreshed only after the
        // last row is built.
        if (dataIndex == soulIdList.Count - 1)
        {
            for (int i = 0; i < soulMenuIndexList.Count; i++)
            {
                updateItem(soulToggleList[soulMenuIndexList[i]]);
            }
        }
    }

    /// <summary>
    /// Works on the rows between header id and the next header. With isReturn it only counts
    /// qualifying rows; otherwise it also sets their visibility and stores isFold. It returns the
    /// count, which is 0 whenever a section is being folded.
    /// </summary>
    private int OnMenuClick(int id, bool isFold, bool isReturn = false)
    {
        // Example: with headers at indices 0 and 4, id 1 covers rows 1 to 3. Id 5 has no following
        // header, so it runs to the last row.
        int num = soulMenuIndexList[id - 1] + 1;
        int num2 = 0;
        int num3 = 0;
        if (id == 5)
        {
            num2 = soulIdList.Count - 1;
        }
        else
        {
            num2 = soulMenuIndexList[id] - 1;
        }
        for (int i = num; i <= num2; i++)
        {
            GameObject gameObject = soulToggleList[i].gameObject;
            bool flag = false;
            int bagItemNum = Global.GetInstance.Fairyland.GetBagItemNum(SynthesisSoulData.GetInstance.GetSynthesisItemID(soulIdList[i]));
            // A row qualifies only if at least one of its material is in the bag and the section
            // is being opened or only counted. Example: owning 3 of 5 required shows the row
            // without the filter and hides it with the filter.
            if (bagItemNum > 0 && (!isFold || isReturn))
            {
                if (isShow)
                {
                    if (bagItemNum >= SynthesisSoulData.GetInstance.GetItemNumbers(soulIdList[i]))
                    {
                        num3++;
                        flag = true;
                    }
                }
                else
                {
                    num3++;
                    flag = true;
                }
            }
            // Counting mode leaves visibility untouched, and SetActive is called only when the
            // state actually changes.
            if (!isReturn && gameObject.activeSelf != flag)
            {
                gameObject.SetActive(flag);
            }
        }
        // Counting mode also leaves the stored fold state unchanged, so labels and speech can
        // query counts freely.
        if (!isReturn)
        {
            menuFoldDic[id] = isFold;
        }
        return num3;
    }

    /// <summary>
    /// Refreshes one row's label from current bag contents, using the row's data index from
    /// UIWarpContentItem.
    /// </summary>
    private void updateItem(Toggle go)
    {
        int index = go.GetComponent<UIWarpContentItem>().Index;
        Text component = go.transform.Find("Name").GetComponent<Text>();
        int id = soulIdList[index];
        if (id < 6)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                // The header count comes from a counting-only OnMenuClick pass, so it reflects the
                // filter but not the fold state.
                component.text = $"{id}-level Exotic Beast Soul List ({OnMenuClick(id, isFold: false, isReturn: true)}/{20})";
            }
            else
            {
                component.text = $"{id}级异兽命魂列表（{OnMenuClick(id, isFold: false, isReturn: true)}/{20}）";
            }
        }
        else
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                component.text = $"{HomeItemData.GetInstance.GetItemName(id)} ({Global.GetInstance.Fairyland.GetBagItemNum(SynthesisSoulData.GetInstance.GetSynthesisItemID(id))}/{SynthesisSoulData.GetInstance.GetItemNumbers(id)})";
            }
            else
            {
                component.text = $"{HomeItemData.GetInstance.GetItemName(id)}（{Global.GetInstance.Fairyland.GetBagItemNum(SynthesisSoulData.GetInstance.GetSynthesisItemID(id))}/{SynthesisSoulData.GetInstance.GetItemNumbers(id)}）";
            }
            // Refreshing an entry also redraws the description, which is for the selected row
            // rather than necessarily this one.
            ShowDec();
        }
    }

    private void OnItmeClick(Toggle go)
    {
        // Stores the clicked row's data index as the selection before redrawing the description.
        int nowIndex = (this.nowIndex = go.GetComponent<UIWarpContentItem>().Index);
        ShowDec();
    }

    private void ShowDec()
    {
        Text component = transform.Find("Bg/DecPanel/Text").GetComponent<Text>();
        // An empty list or a header selection clears the panel instead of indexing data for a
        // non-entry id.
        if (soulIdList.Count == 0 || soulIdList[nowIndex] <= 5)
        {
            component.text = "";
            return;
        }
        GlobalHome fairyland = Global.GetInstance.Fairyland;
        int num = soulIdList[nowIndex];
        StringBuilder stringBuilder = new StringBuilder();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            // Placeholder order puts the soul description first, then the item description, then
            // the required realm name.
            stringBuilder.AppendFormat("{2}. {0}\n\nRequired Realm: {1}\n", HomeItemData.GetInstance.GetItemDec(num), MeritsUpData.GetInstance.GetName(SoulAttributeData.GetInstance.GetTaoismLv(num)), SoulAttributeData.GetInstance.GetSoulDec(num));
            // Each requirement is shown as owned/required through Red, so shortfalls stand out.
            stringBuilder.AppendFormat("Synthesis requires <color=yellow>{0}</color>: {1}\n", HomeItemData.GetInstance.GetItemName(SynthesisSoulData.GetInstance.GetSynthesisItemID(num)), Red(fairyland.GetBagItemNum(SynthesisSoulData.GetInstance.GetSynthesisItemID(num)), SynthesisSoulData.GetInstance.GetItemNumbers(num)));
            stringBuilder.AppendFormat("Synthesis requires Soul Points: {0}\n", Red(fairyland.SoulEnergy, SynthesisSoulData.GetInstance.GetSoulEnergy(num)));
            stringBuilder.AppendFormat("Synthesis requires Immortal Coins: {0} ", Red(fairyland.Xianshi, (int)SynthesisSoulData.GetInstance.GetCurrency(num)));
        }
        else
        {
            stringBuilder.AppendFormat("{2}。{0}\n\n装备需求境界：{1}\n", HomeItemData.GetInstance.GetItemDec(num), MeritsUpData.GetInstance.GetName(SoulAttributeData.GetInstance.GetTaoismLv(num)), SoulAttributeData.GetInstance.GetSoulDec(num));
            stringBuilder.AppendFormat("合成需要<color=yellow>{0}</color>：{1}\n", HomeItemData.GetInstance.GetItemName(SynthesisSoulData.GetInstance.GetSynthesisItemID(num)), Red(fairyland.GetBagItemNum(SynthesisSoulData.GetInstance.GetSynthesisItemID(num)), SynthesisSoulData.GetInstance.GetItemNumbers(num)));
            stringBuilder.AppendFormat("合成需要命魂点数：{0}\n", Red(fairyland.SoulEnergy, SynthesisSoulData.GetInstance.GetSoulEnergy(num)));
            stringBuilder.AppendFormat("合成需要仙币：{0} ", Red(fairyland.Xianshi, (int)SynthesisSoulData.GetInstance.GetCurrency(num)));
        }
        component.text = stringBuilder.ToString();
    }

    /// <summary>
    /// Formats owned/required as rich text and colours the owned part red when it falls short.
    /// Example: Red(3, 5) gives "&lt;color=red&gt;3&lt;/color&gt;/5", while Red(5, 5) gives "5/5".
    /// </summary>
    private string Red(int num1, int num2)
    {
        if (num1 >= num2)
        {
            return $"{num1}/{num2}";
        }
        return $"<color=red>{num1}</color>/{num2}";
    }

    private void OnShowToggleClick(bool value)
    {
        // The new filter is applied to every section.
        isShow = value;
        for (int i = 0; i < soulMenuIndexList.Count; i++)
        {
            updateItem(soulToggleList[soulMenuIndexList[i]]);
            // Each header label is refreshed, and the section's stored fold state is passed back
            // in, so visibility is recomputed under the new filter without changing the fold
            // state. menuFoldDic[i + 1] assumes the i-th header has id i + 1.
            OnMenuClick(soulIdList[soulMenuIndexList[i]], menuFoldDic[i + 1]);
        }
    }

    private void OnSynthesizeButtonClick()
    {
        // A header or empty list means nothing is selected, so a bilingual prompt is shown
        // instead.
        if (soulIdList.Count == 0 || soulIdList[nowIndex] <= 5)
        {
            GameBase.Msg("请选择要合成的命魂", "Please select the soul to synthesize", true);
            return;
        }
        // The request goes through Fairyland.UseItemPasswordSure. Its delegate sends the synthesis
        // for the soul id that GetSoulId maps from the row id.
        Global.GetInstance.Fairyland.UseItemPasswordSure(null, delegate
        {
            SoulEnc.GetSynthesizeSoul(SynthesisSoulData.GetInstance.GetSoulId(soulIdList[nowIndex]));
        });
    }

    /// <summary>
    /// Called after a successful synthesis. It refreshes the selected row and, if it exists, the
    /// row 21 positions further on, then reapplies the filter so header counts and visibility match
    /// the new bag contents.
    /// </summary>
    public void SynthesizeSuccess()
    {
        updateItem(soulToggleList[nowIndex]);
        int num = 21 + nowIndex;
        if (soulToggleList.Count > num)
        {
            updateItem(soulToggleList[num]);
        }
        OnShowToggleClick(isShow);
    }

    /// <summary>
    /// Registers gesture and voice elements. The main list element speaks rows and moves between a
    /// header level and an entry level. A detail menu speaks the description and offers synthesis,
    /// and two further elements handle a direction switch and the filter toggle.
    /// </summary>
    public void AddTts()
    {
        // Closure state shared by the callbacks: isOnMenu marks the header level, MenuIndex is the
        // current header position from 0 to 4, and itemIndex is the last accepted entry row.
        bool isOnMenu = true;
        int part1MenuId = 0;
        int part1DetailMenuId = 0;
        int itemIndex = 0;
        int MenuIndex = 0;
        part1MenuId = CreateMainDynamicElement("", "", delegate(DGCallbackParams param)
        {
            int num = param.Index;
            int num2 = soulIdList[num];
            float num3 = 300f;
            float num4 = 1f;
            if (GamePrefs.IsTouchTts)
            {
                // In touch mode the pointer offset from the targeted row's position is measured.
                num3 = Input.mousePosition.x - soulToggleList[num].transform.position.x;
                num4 = Input.mousePosition.y - soulToggleList[num].transform.position.y;
            }
            // A touch that lands inside the row's box (0 to 290 to the right, 0 to 47 below) skips
            // the redirect block. Otherwise the block runs only when the target row does not fit
            // the current level.
            if ((!GamePrefs.IsTouchTts || !(num3 >= 0f) || !(num3 <= 290f) || !(num4 <= 0f) || !(num4 >= -47f)) && ((num2 <= 5 && !isOnMenu) || num2 > 5))
            {
                // A header reached while on the entry level sends focus back to the last accepted
                // entry.
                if (num2 <= 5 && !isOnMenu)
                {
                    JumpToLayer(part1MenuId, itemIndex, ScreenArea.Screen_PartI);
                    return;
                }
                if (num2 > 5)
                {
                    if (isOnMenu)
                    {
                        // On the header level, an entry target moves MenuIndex one header toward
                        // it, clamped at 0. Moving past the last header jumps to another element
                        // instead.
                        if (num > soulMenuIndexList[MenuIndex])
                        {
                            MenuIndex++;
                        }
                        else
                        {
                            MenuIndex--;
                        }
                        if (MenuIndex < 0)
                        {
                            MenuIndex = 0;
                        }
                        if (MenuIndex > 4)
                        {
                            MenuIndex = 4;
                            JumpToLayer(0, 2, ScreenArea.Screen_PartI);
                            return;
                        }
                        JumpToLayer(part1MenuId, soulMenuIndexList[MenuIndex], ScreenArea.Screen_PartI);
                        return;
                    }
                    // On the entry level, the next visible row from itemIndex toward the target is
                    // found.
                    int nextIndex = GetNextIndex(itemIndex, num);
                    // Landing on a header skips one more visible row in the same direction. If
                    // that is an entry, focus moves there; if it is another header, focus returns
                    // to the header level at MenuIndex.
                    if (soulMenuIndexList.Contains(nextIndex))
                    {
                        nextIndex = GetNextIndex(nextIndex, nextIndex + ((num > itemIndex) ? 1 : (-1)));
                        if (!soulMenuIndexList.Contains(nextIndex))
                        {
                            isOnMenu = false;
                            JumpToLayer(part1MenuId, nextIndex, ScreenArea.Screen_PartI);
                            return;
                        }
                        isOnMenu = true;
                        JumpToLayer(part1MenuId, soulMenuIndexList[MenuIndex], ScreenArea.Screen_PartI);
                        return;
                    }
                    // The target was hidden or not adjacent, so focus is redirected to the visible
                    // row found.
                    if (nextIndex != num)
                    {
                        JumpToLayer(part1MenuId, nextIndex, ScreenArea.Screen_PartI);
                        return;
                    }
                    // Only a target that matches the next visible row is accepted as the current
                    // entry.
                    itemIndex = num;
                }
            }
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string text = string.Empty;
                string text2 = string.Empty;
                if (num2 < 6)
                {
                    // Spoken header text gives the eligible count from a counting-only pass. Entry
                    // text gives the name, owned material and required material.
                    text = $"{num2}级异兽命魂列表 符合条件命魂{OnMenuClick(num2, isFold: false, isReturn: true)}总命魂种类{20}）";
                    text2 = $"{num2}-level Exotic Beast Soul List. Eligible Souls: {OnMenuClick(num2, isFold: false, isReturn: true)}. Total Soul Types: {20}.";
                }
                else
                {
                    text = $"{HomeItemData.GetInstance.GetItemName(num2)}、拥有合成材料{Global.GetInstance.Fairyland.GetBagItemNum(SynthesisSoulData.GetInstance.GetSynthesisItemID(num2))}需要合成材料{SynthesisSoulData.GetInstance.GetItemNumbers(num2)}";
                    text2 = $"{HomeItemData.GetInstance.GetItemName(num2)}, Synthesis Material Owned: {Global.GetInstance.Fairyland.GetBagItemNum(SynthesisSoulData.GetInstance.GetSynthesisItemID(num2))}, Synthesis Material Required: {SynthesisSoulData.GetInstance.GetItemNumbers(num2)}";
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(text, text2);
            }
            else
            {
                if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    if (isOnMenu)
                    {
                        // Activating a header flips its fold state and looks for the first visible
                        // row after it. If that row is an entry, focus steps down into the entry
                        // level.
                        OnMenuClick(num2, !menuFoldDic[num2]);
                        int nextIndex2 = GetNextIndex(soulMenuIndexList[MenuIndex], soulMenuIndexList[MenuIndex] + 1);
                        if (!soulMenuIndexList.Contains(nextIndex2))
                        {
                            isOnMenu = false;
                            JumpToLayer(part1MenuId, nextIndex2, ScreenArea.Screen_PartI);
                            return;
                        }
                    }
                    else
                    {
                        // Activating an entry selects its toggle, updates the selection and
                        // description, and moves into the detail menu.
                        soulToggleList[num].isOn = true;
                        OnItmeClick(soulToggleList[num]);
                        JumpToLayer(part1DetailMenuId, -1, ScreenArea.Screen_PartI);
                        return;
                    }
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    if (isOnMenu)
                    {
                        // Down on the header level leaves the layer. A blank utterance is
                        // scheduled after 0.1 and the object is destroyed.
                        isOnMenu = false;
                        AnimationMethod.GetInstance.DoInTime(delegate
                        {
                            PlatformAdaptManage.GetInstance.PlayTextSound("   ", "   ");
                        }, 0.1f);
                        Destroy(gameObject);
                        return;
                    }
                    // Down on the entry level returns to the header level and flips the current
                    // section's fold state, which collapses it when it was open.
                    isOnMenu = true;
                    OnMenuClick(MenuIndex + 1, !menuFoldDic[MenuIndex + 1]);
                }
            }
        }, soulIdList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, delegate
        {
            // At the header level, this callback re-targets the current header.
            if (isOnMenu)
            {
                JumpToLayer(part1MenuId, soulMenuIndexList[MenuIndex], ScreenArea.Screen_PartI);
            }
        }, null, transform.Find("Bg/SoulItemList/Viewport").GetComponent<UIWarpContent>());
        // Detail menu whose children speak the selected entry's description and trigger synthesis.
        // Down from either returns to the list at its current position.
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                GlobalHome fairyland = Global.GetInstance.Fairyland;
                // Text is set only for an entry selection; for a header, SoundString is left as it
                // is.
                int num5 = soulIdList[nowIndex];
                if (num5 > 5)
                {
                    StringBuilder stringBuilder2 = new StringBuilder();
                    if (PlatformAdaptManage.GetInstance.UseEnglish)
                    {
                        stringBuilder2.AppendFormat("{2}. {0} Required Realm: {1}", HomeItemData.GetInstance.GetItemDec(num5), MeritsUpData.GetInstance.GetName(SoulAttributeData.GetInstance.GetTaoismLv(num5)), SoulAttributeData.GetInstance.GetSoulDec(num5));
                        stringBuilder2.AppendFormat(", Synthesis requires {0} {2}, currently own {1}", HomeItemData.GetInstance.GetItemName(SynthesisSoulData.GetInstance.GetSynthesisItemID(num5)), fairyland.GetBagItemNum(SynthesisSoulData.GetInstance.GetSynthesisItemID(num5)), SynthesisSoulData.GetInstance.GetItemNumbers(num5));
                        stringBuilder2.AppendFormat(", Synthesis requires Soul Points {1}, currently own {0}", fairyland.SoulEnergy, SynthesisSoulData.GetInstance.GetSoulEnergy(num5));
                        stringBuilder2.AppendFormat(", Synthesis requires Immortal Coins {1}, currently own {0} ", fairyland.HomeCoin, SynthesisSoulData.GetInstance.GetCurrency(num5));
                    }
                    else
                    {
                        stringBuilder2.AppendFormat("{2}。{0}装备需求境界：{1}", HomeItemData.GetInstance.GetItemDec(num5), MeritsUpData.GetInstance.GetName(SoulAttributeData.GetInstance.GetTaoismLv(num5)), SoulAttributeData.GetInstance.GetSoulDec(num5));
                        stringBuilder2.AppendFormat("，合成需要{0}{2}，目前拥有{1}", HomeItemData.GetInstance.GetItemName(SynthesisSoulData.GetInstance.GetSynthesisItemID(num5)), fairyland.GetBagItemNum(SynthesisSoulData.GetInstance.GetSynthesisItemID(num5)), SynthesisSoulData.GetInstance.GetItemNumbers(num5));
                        stringBuilder2.AppendFormat("，合成需要命魂点数{1}，目前拥有{0}", fairyland.SoulEnergy, SynthesisSoulData.GetInstance.GetSoulEnergy(num5));
                        stringBuilder2.AppendFormat("，合成需要仙币{1}，目前拥有{0} ", fairyland.HomeCoin, SynthesisSoulData.GetInstance.GetCurrency(num5));
                    }
                    cb.SoundString = stringBuilder2.ToString();
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/DecPanel/Text"));
        CreateMenuElement(part1DetailMenuId, "合成", "Synthesize", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Invoking the button's onClick reuses the same selection check and request path
                // as a pointer click.
                transform.Find("Bg/SynthesizeBtn").GetComponent<Button>().onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SynthesizeBtn").GetComponent<Button>());
        // nowDir flips on each activation, so this element alternates jumps between positions 0
        // and 3 of layer 0.
        bool nowDir = false;
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
        {
            if (nowDir)
            {
                nowDir = false;
                JumpToLayer(0, 0, ScreenArea.Screen_PartI);
            }
            else
            {
                nowDir = true;
                JumpToLayer(0, 3, ScreenArea.Screen_PartI);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg"));
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Reached without nowDir set, this element redirects to the current header instead
                // of speaking.
                if (!nowDir)
                {
                    JumpToLayer(0, soulMenuIndexList[MenuIndex], ScreenArea.Screen_PartI);
                }
                else if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = "Show only synthesizable";
                }
                else
                {
                    cb.SoundString = transform.Find("Bg/SelectText").GetComponent<Text>().text;
                }
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Flipping the toggle fires its onValueChanged listener, so OnShowToggleClick
                // reapplies the filter.
                transform.Find("Bg/SelectToggle").GetComponent<Toggle>().isOn = !isShow;
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/SelectToggle").GetComponent<Toggle>());
        // Navigation starts on the first list row.
        JumpToLayer(part1MenuId, 0, ScreenArea.Screen_PartI);
    }

    /// <summary>
    /// Returns the first visible row at or beyond newIndex, moving in the direction from oldIndex
    /// to newIndex.
    /// </summary>
    private int GetNextIndex(int oldIndex, int newIndex)
    {
        int result = 0;
        int num = 0;
        if (newIndex > oldIndex)
        {
            num = 1;
        }
        else
        {
            // Equal indices mean there is no direction, so newIndex is returned unchecked.
            if (newIndex >= oldIndex)
            {
                return newIndex;
            }
            num = -1;
        }
        // Example: old 3 and new 4, with rows 4 and 5 hidden and row 6 visible, gives 6. If no
        // visible row is found before the list edge, the result stays 0.
        for (int i = newIndex; i < soulToggleList.Count && i >= 0; i += num)
        {
            if (soulToggleList[i].gameObject.activeSelf)
            {
                result = i;
                break;
            }
        }
        return result;
    }
}
