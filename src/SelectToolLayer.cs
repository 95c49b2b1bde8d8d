/*
 * Presents a scrollable list of bag items for the player to pick one, then closes itself.
 * SetToolList rebuilds the private toolList, splitting each stackable item into entries no larger
 * than its stack limit, and hands the count to the wrap list. The wrap list calls
 * OnInitializeToolItem per visible row, and AddComponentTts registers the same toolList for spoken
 * navigation. Both a click and a spoken "function" action pass the chosen entry to the onSelect
 * callback and destroy the layer. The entries passed on can be new split copies rather than the
 * caller's objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选择道具界面
/// </summary>
public class SelectToolLayer : GameBase
{
    [SerializeField]
    private Button closeButton;

    [SerializeField]
    private UIWarpContent toolListUIWrapContent;

    /// <summary>
    /// Write-only callback, set by the opener before the player chooses; it is null-checked at
    /// every call.
    /// </summary>
    private Action<HomeBagInfoItem> onSelect;
    public Action<HomeBagInfoItem> OnSelect
    {
        set
        {
            onSelect = value;
        }
    }

    /// <summary>
    /// Flattened entries shown by the list; dataIndex and DGCallbackParams.Index both index into
    /// it.
    /// </summary>
    private List<HomeBagInfoItem> toolList = new List<HomeBagInfoItem>();

    public override void Init()
    {
        closeButton.onClick.AddListener(delegate ()
        {
            Destroy(gameObject);
        });
    }

    /// <summary>
    /// 设置道具列表
    /// </summary>
    /// <param name="toolList"></param>
    public void SetToolList(List<HomeBagInfoItem> toolList)
    {
        // Clearing first makes a repeated call replace the list rather than append to it.
        this.toolList.Clear();
        for (int i = 0; i < toolList.Count; i++)
        {
            AddBagItem(toolList[i]);//如果是可以内嵌的话就要分拆重新生成item集
        }
        // The callback is assigned before Init so the rows built by Init can be filled.
        toolListUIWrapContent.onInitializeItem = OnInitializeToolItem;
        toolListUIWrapContent.Init(this.toolList.Count, 0);
    }

    /// <summary>
    /// 如果是可以内嵌的话就要分拆重新生成item集
    /// </summary>
    /// <param name="item"></param>
    public void AddBagItem(HomeBagInfoItem item)
    {
        // Stackable items are split into separate entries; other items are added as the same
        // object.
        if (HomeItemData.GetInstance.GetIsLapped(item.ItemID))
        {
            int maxLapped = HomeItemData.GetInstance.GetMaxLapped(item.ItemID);//最大叠放数量

            // With ItemNum 25 and maxLapped 10 this adds entries of 10, 10 and 5, and leaves the
            // caller's item.ItemNum at -5.
            while (item.ItemNum > 0)//有数量
            {
                HomeBagInfoItem i = new HomeBagInfoItem(item.ItemID);
                i.ItemUUID = item.ItemUUID;
                if (item.ItemNum < maxLapped)
                {
                    i.ItemNum = item.ItemNum;
                }
                else
                {
                    i.ItemNum = maxLapped;
                }

                item.ItemNum -= maxLapped;

                toolList.Add(i);
            }

            // Limited counts are split the same way in a second pass, so these entries only set
            // ItemLimitNum.
            while (item.ItemLimitNum > 0)//有数量
            {
                HomeBagInfoItem i = new HomeBagInfoItem(item.ItemID);
                i.ItemUUID = item.ItemUUID;
                if (item.ItemLimitNum < maxLapped)
                {
                    i.ItemLimitNum = item.ItemLimitNum;
                }
                else
                {
                    i.ItemLimitNum = maxLapped;
                }

                item.ItemLimitNum -= maxLapped;

                toolList.Add(i);
            }
        }
        else
        {
            toolList.Add(item);
        }
    }

    private void OnInitializeToolItem(GameObject go, int dataIndex)
    {
        // The entry is captured here so the click and hover handlers below keep the item this row
        // showed.
        HomeBagInfoItem infoItem = toolList[dataIndex];
        // The icon loads through a callback, so the sprite may be set after the name and count.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(toolList[dataIndex].ItemID).ToString(), obj =>
          {
              go.transform.Find("Icon").GetComponent<Image>().sprite = obj as Sprite;
          });
        go.transform.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(infoItem.ItemID);

        int num = infoItem.ItemNum;
        // Entries from the limited-count pass show ItemLimitNum instead.
        if (num <= 0)
        {
            num = infoItem.ItemLimitNum;
        }
        go.transform.Find("Num").GetComponent<Text>().text = num.ToString();

        // Earlier listeners are removed so a row initialized more than once fires only its current
        // selection.
        go.GetComponent<Button>().onClick.RemoveAllListeners();
        go.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            onSelect?.Invoke(infoItem);
            GameBase.Destroy(gameObject);
        });

        EXUI exUI = go.GetComponent<EXUI>();
        exUI.onPointerEnter.RemoveAllListeners();
        exUI.onPointerEnter.AddListener(() =>
        {
            // The description panel belongs to this layer, not the row, so every row shares one
            // panel.
            transform.Find("Bg/Des/Text").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(infoItem.ItemID);
            transform.Find("Bg/Des").gameObject.SetActive(true);
        });
        exUI.onPointerExit.RemoveAllListeners();
        exUI.onPointerExit.AddListener(() =>
        {
            transform.Find("Bg/Des").gameObject.SetActive(false);
        });
    }

    public override void AddComponentTts()
    {
        int UiListIndex = CreateMainDynamicElement("道具", "Prop", DGCallbackParams =>
        {
            // The element is built over toolList, so its Index maps straight to an entry.
            HomeBagInfoItem infoItem = toolList[DGCallbackParams.Index];

            if (DGCallbackParams.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                int num = infoItem.ItemNum;
                if (num <= 0)
                {
                    num = infoItem.ItemLimitNum;
                }
                // The spoken count uses the same ItemNum/ItemLimitNum fallback as the visible Num
                // label.
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format(UseEnglish ? "{0}, you have {1}, {2}, click to select" : "{0}，拥有{1}个，{2},点击选择", HomeItemData.GetInstance.GetItemName(infoItem.ItemID), num, HomeItemData.GetInstance.GetItemDec(infoItem.ItemID)));
            }
            else if (DGCallbackParams.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // Same effect as clicking the row: report the entry, then close.
                onSelect?.Invoke(infoItem);

                Destroy(gameObject);
            }
        }, toolList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, UIObject: toolListUIWrapContent);

        JumpToLayer(UiListIndex, -1, ScreenArea.Screen_PartI);
    }
    /// <summary>
    /// Any finger gesture reaching this handler closes the layer without selecting.
    /// </summary>
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back");
        Destroy(gameObject);
    }
}
