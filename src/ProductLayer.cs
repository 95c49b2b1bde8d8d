/*
 * Drives a production panel that lists craftable items, shows the selected item's merged material
 * and coin costs, and submits 1, 5 or 20 crafts as alchemy or as cooking depending on isLiandan.
 * Init wires the buttons, relabels the panel for cooking and asks ProductEnc for the item list.
 * updatePanel turns a list of item IDs into productList and fills the warp list, whose
 * onInitializeItem callback registers toggles. Selecting a toggle sets nowTypeIndex, and
 * ShowProperty rebuilds the shared material table, which CheckMaterial later reads to validate a
 * craft before the password prompt sends it. AddComponentTts builds a parallel gesture and speech
 * menu over the same lists and handlers, while PropertyRecordLayer only destroys itself from its
 * close button.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class ProductLayer : GameBase
{
    #region 减少检索消耗
    [SerializeField]
    private UIWarpContent productUIWarpContent = null;//生产道具列表
    [SerializeField]
    private Text[] productText = null;//详细信息文本
    [SerializeField]
    private Image[] productImage = null;//详细信息物品图片
    [SerializeField]
    private Button startButton = null;
    [SerializeField]
    private Button startFiveButton;
    [SerializeField]
    private Button startTwentyButton;
    #endregion

    /// <summary>
    /// Only ever appended to; nowTypeIndex, warp item indices and speech menu indices all index it,
    /// so they must share one order.
    /// </summary>
    private List<HomeBagInfoItem> productList = null;//道具列表
    /// <summary>
    /// Filled by onInitializeItem in the order the warp content initializes items, yet the speech
    /// menu indexes it with productList indices.
    /// </summary>
    private List<Toggle> productToggleList = null;//道具列表
    /// <summary>
    /// Material item ID mapped to its total count for one craft of the selected item; rebuilt by
    /// ShowProperty and read by CheckMaterial and the speech menu.
    /// </summary>
    private Dictionary<int, int> material = new Dictionary<int, int>();//炼丹所需物品
    /// <summary>
    /// Index into productList of the item whose costs are shown and which the start buttons craft.
    /// </summary>
    private int nowTypeIndex = 0;//当前选中的道具序列
    private int ProductIndex;

    public bool isLiandan = true;//是否为炼丹界面

    public override void Init()
    {
        productList = new List<HomeBagInfoItem>();
        productToggleList = new List<Toggle>();

        // Closing destroys the whole panel object rather than hiding it.
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate
        {
            Destroy(gameObject);
        });

        startButton.onClick.AddListener(OnStartButtonClick);
        startFiveButton.onClick.AddListener(OnStartFiveButtonClick);
        startTwentyButton.onClick.AddListener(OnStartTwentyButtonClick);

        // Alchemy keeps the serialized labels; only cooking overwrites the title and button texts
        // before requesting its list.
        if (isLiandan)
        {
            ProductEnc.GetLiandanItemList();
        }
        else
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                productText[6].text = "Cooking";
                startButton.GetComponentInChildren<Text>().text = "Start Cooking";
                startFiveButton.GetComponentInChildren<Text>().text = "Cook 5 Times";
                startTwentyButton.GetComponentInChildren<Text>().text = "Cook 20 Times";
            }
            else
            {
                productText[6].text = "烹饪";
                startButton.GetComponentInChildren<Text>().text = "开始烹饪";
                startFiveButton.GetComponentInChildren<Text>().text = "烹饪5次";
                startTwentyButton.GetComponentInChildren<Text>().text = "烹饪20次";
            }
            ProductEnc.GetPengrenItemList();
        }
    }

    public void updatePanel(List<int> list)
    {
        // With no items, the slots go back to their placeholders and the cost label shows a
        // heading without a price.
        if (list.Count == 0)
        {
            ClearIamge();
            productText[5].text = PlatformAdaptManage.GetInstance.UseEnglish ? "Cost Coins" : "消耗仙币";
        }
        else
        {
            // Any later ShowProperty call hides these again through ClearIamge and re-shows only
            // the slots that hold materials.
            for (int p = 0; p < productImage.Length; ++p)
            {
                productImage[p].gameObject.SetActive(true);
            }

            // Each item ID becomes a HomeBagInfoItem appended to productList, so the count passed
            // to the warp content covers these entries.
            for (int i = 0; i < list.Count; i++)
            {
                HomeBagInfoItem homeBagInfoItem = new HomeBagInfoItem(list[i]);
                productList.Add(homeBagInfoItem);
            }

            // The callback is set before Init so the items the warp content initializes get their
            // toggles registered.
            productUIWarpContent.onInitializeItem = onInitializeItem;
            productUIWarpContent.Init(productList.Count, 0);

            // The first entry is selected and its details shown only if toggles have been
            // registered by this point.
            if (productToggleList.Count > 0)
            {
                productToggleList[0].isOn = true;
                ShowProperty();
            }
        }
        // Moves gesture focus to the start of the main screen area.
        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
    }

    /// <summary>
    ///道具数据
    /// </summary>
    private void onInitializeItem(GameObject go, int dataIndex)
    {
        // Each call appends the toggle, so productToggleList grows in the order items are
        // initialized.
        Toggle toggle = go.GetComponent<Toggle>();
        productToggleList.Add(toggle);
        toggle.group = productUIWarpContent.GetComponent<ToggleGroup>();

        Image icon = go.transform.Find("Icon").GetComponent<Image>();
        Text partName = go.transform.Find("Name").GetComponent<Text>();
        Text partDec = go.transform.Find("Dec").GetComponent<Text>();

        // The icon is assigned inside the load callback, whenever the sprite finishes loading.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem",
            HomeItemData.GetInstance.GetItemIcon(productList[dataIndex].ItemID).ToString(),
          (Object obj) =>
          {
              icon.sprite = (Sprite)obj;
          }
        );

        partName.text = HomeItemData.GetInstance.GetItemName(productList[dataIndex].ItemID);
        partDec.text = HomeItemData.GetInstance.GetItemDec(productList[dataIndex].ItemID);

        //------------绑定-----------------------
        toggle.GetComponent<EXUI>().onClick.AddListener(delegate
        {
            OnMaterialToggleClick(toggle);
        });
    }

    private void OnMaterialToggleClick(Toggle go)
    {
        // The warp item index is a productList index, so it becomes the current selection.
        int index = go.GetComponent<UIWarpContentItem>().Index;
        nowTypeIndex = index;
        ShowProperty();
    }

    /// <summary>
    /// show 右边兑换道具信息
    /// </summary>
    public void ShowProperty()
    {
        // Clearing first keeps entries of a previously selected item out of the cost table.
        material.Clear();
        int itemId = productList[nowTypeIndex].ItemID;
        ProductItemData pd = ProductItemData.GetInstance;
        // Material 1 is always added, 2 and 3 are added even when their ID is 0, while 4 and 5 are
        // skipped for ID 0; repeated IDs are summed, e.g. material 1 = item 101 ×2 and material 3
        // = item 101 ×3 give one entry 101 → 5.
        material.Add(pd.GetItemMaterial1(itemId), pd.GetItemMaterialNum1(itemId));
        if (material.ContainsKey(pd.GetItemMaterial2(itemId)))
        {
            material[pd.GetItemMaterial2(itemId)] += pd.GetItemMaterialNum2(itemId);
        }
        else
        {
            material.Add(pd.GetItemMaterial2(itemId), pd.GetItemMaterialNum2(itemId));
        }
        if (material.ContainsKey(pd.GetItemMaterial3(itemId)))
        {
            material[pd.GetItemMaterial3(itemId)] += pd.GetItemMaterialNum3(itemId);
        }
        else
        {
            material.Add(pd.GetItemMaterial3(itemId), pd.GetItemMaterialNum3(itemId));
        }
        int m4 = pd.GetItemMaterial4(itemId);
        if (m4 != 0)
        {
            if (material.ContainsKey(m4))
            {
                material[pd.GetItemMaterial4(itemId)] += pd.GetItemMaterialNum4(itemId);
            }
            else
            {
                material.Add(pd.GetItemMaterial4(itemId), pd.GetItemMaterialNum4(itemId));
            }
        }
        int m5 = pd.GetItemMaterial5(itemId);
        if (m5 != 0)
        {
            if (material.ContainsKey(m5))
            {
                material[pd.GetItemMaterial5(itemId)] += pd.GetItemMaterialNum5(itemId);
            }
            else
            {
                material.Add(pd.GetItemMaterial5(itemId), pd.GetItemMaterialNum5(itemId));
            }
        }

        // Hides all slots and restores placeholder labels, so slots beyond the material count stay
        // empty.
        ClearIamge();

        int i = 0;
        // Slots are filled in the dictionary's enumeration order, the same order the speech menu
        // later uses through material.Keys.ToArray().
        foreach (KeyValuePair<int, int> kvp in material)
        {
            HomeBagInfoItem item = Global.GetInstance.Fairyland.FindFruitByUUID(kvp.Key.ToString());
            // A per-iteration copy, so each icon callback writes its own slot instead of the
            // loop's final value of i.
            int index = i;
            int haveNum = 0;
            if (item != null)
            {
                // Owned count adds ItemNum and ItemLimitNum; an item not found counts as 0.
                haveNum = item.ItemNum + item.ItemLimitNum;
            }
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                productText[index].text = string.Format("{0}\nOwn:{1}\nNeed:{2}",
               HomeItemData.GetInstance.GetItemName(kvp.Key), haveNum, kvp.Value);
            }
            else
            {
                productText[index].text = string.Format("{0}\n拥有:{1}\n所需:{2}",
                HomeItemData.GetInstance.GetItemName(kvp.Key), haveNum, kvp.Value);
            }
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem",
              HomeItemData.GetInstance.GetItemIcon(kvp.Key).ToString(),
            (Object obj) =>
            {
                // The slot image and its parent EXUI are re-enabled only once the icon loads,
                // which is also when the speech menu treats the slot as filled.
                productImage[index].gameObject.SetActive(true);
                productImage[index].transform.parent.GetComponent<EXUI>().enabled = true;
                productImage[index].sprite = (Sprite)obj;
            }
          );
            ++i;
        }

        // Shows the coin cost of a single craft; CheckMaterial multiplies it by the craft count.
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            productText[5].text = string.Format("Need Coins:{0}", pd.GetItemXianbi(productList[nowTypeIndex].ItemID));
        }
        else
        {
            productText[5].text = string.Format("所需仙币:{0}", pd.GetItemXianbi(productList[nowTypeIndex].ItemID));
        }
    }

    /// <summary>
    /// 清空
    /// </summary>
    private void ClearIamge()
    {
        // Each slot becomes hidden, non-interactive and labelled "Material N" with N starting at
        // 1; productText must have at least as many entries as productImage.
        for (int i = 0; i < productImage.Length; ++i)
        {
            productImage[i].gameObject.SetActive(false);
            productImage[i].transform.parent.GetComponent<EXUI>().enabled = false;
            productText[i].text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Material " : "材料") + (i + 1).ToString();
        }
    }

    /// <summary>
    /// 开始炼药
    /// </summary>
    private void OnStartButtonClick()
    {
        // Validation uses the material table last built by ShowProperty.
        if (!CheckMaterial(1))
        {
            return;
        }
        // The craft is sent only from the confirmation callback, and the selected item is read
        // when that callback runs, not when the button was pressed; the callback's string argument
        // is unused.
        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (string t) =>
        {
            if (isLiandan)
            {
                ProductEnc.Liandan(productList[nowTypeIndex].ItemID, 1);
            }
            else
            {
                ProductEnc.Pengren(productList[nowTypeIndex].ItemID, 1);
            }
        });
    }

    /// <summary>
    /// Same flow as OnStartButtonClick with a count of 5.
    /// </summary>
    private void OnStartFiveButtonClick()
    {
        if (!CheckMaterial(5))
        {
            return;
        }
        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (string t) =>
        {
            if (isLiandan)
            {
                ProductEnc.Liandan(productList[nowTypeIndex].ItemID, 5);
            }
            else
            {
                ProductEnc.Pengren(productList[nowTypeIndex].ItemID, 5);
            }
        });
    }

    /// <summary>
    /// Same flow as OnStartButtonClick with a count of 20.
    /// </summary>
    private void OnStartTwentyButtonClick()
    {
        if (!CheckMaterial(20))
        {
            return;
        }
        Global.GetInstance.Fairyland.UseItemPasswordSure(null, (string t) =>
      {
          if (isLiandan)
          {
              ProductEnc.Liandan(productList[nowTypeIndex].ItemID, 20);
          }
          else
          {
              ProductEnc.Pengren(productList[nowTypeIndex].ItemID, 20);
          }
      });
    }

    /// <summary>
    /// Returns true only when the list is non-empty, coins cover cost × num and every material
    /// covers its per-craft need × num; otherwise shows a message and returns false.
    /// </summary>
    private bool CheckMaterial(byte num)
    {
        if (productList.Count == 0)
        {
            Msg("生产道具列表为空", "Production item list is empty");
            return false;
        }
        // Example: a cost of 30 with num 5 requires at least 150 coins.
        if (Global.GetInstance.Fairyland.HomeCoin < ProductItemData.GetInstance.GetItemXianbi(productList[nowTypeIndex].ItemID) * num)
        {
            Msg("仙币不足", "Insufficient coins");
            return false;
        }
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<int, int> kvp in material)
        {
            HomeBagInfoItem item = Global.GetInstance.Fairyland.FindFruitByUUID(kvp.Key.ToString());
            int haveNum = 0;
            if (item != null)
            {
                haveNum = item.ItemNum + item.ItemLimitNum;
            }
            // Example: need 3 per craft, num 5 and owning 10 gives 15 required and a shortfall of
            // 5 in the message.
            if (haveNum < kvp.Value * num)
            {
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    sb.AppendFormat("{0} lacks {1}", HomeItemData.GetInstance.GetItemName(kvp.Key), kvp.Value * num - haveNum);
                }
                else
                {
                    sb.AppendFormat("{0}还差{1}", HomeItemData.GetInstance.GetItemName(kvp.Key), kvp.Value * num - haveNum);
                }
            }
        }
        // All shortfalls are collected before one message is shown.
        if (!string.IsNullOrEmpty(sb.ToString()))
        {
            Msg(sb.ToString());
            return false;
        }
        return true;
    }

    public override void AddComponentTts()
    {
        // Both are captured by the closures below, so the first closure still sees
        // part1DetailMenuId, which is assigned only after it is created; recordDir holds the
        // direction of travel in the detail menu, 1 forward and -1 back from the coin entry.
        int part1DetailMenuId = 0, recordDir = 0;
        int part1MenuId = CreateMainDynamicElement(productText[6].text, "", delegate (DGCallbackParams param)
        {
            // Speaks the name and description of the productList entry at param.Index.
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string text;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    text = string.Format("{0}, {1}", HomeItemData.GetInstance.GetItemName(productList[param.Index].ItemID),
                    HomeItemData.GetInstance.GetItemDec(productList[param.Index].ItemID));
                }
                else
                {
                    text = string.Format("{0}、{1}", HomeItemData.GetInstance.GetItemName(productList[param.Index].ItemID),
                    HomeItemData.GetInstance.GetItemDec(productList[param.Index].ItemID));
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(text, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // Activating an entry mirrors a touch click: the toggle is set, details are
                // rebuilt and focus moves into the detail menu.
                productToggleList[param.Index].isOn = true;
                OnMaterialToggleClick(productToggleList[param.Index]);
                JumpToLayer(part1DetailMenuId);
            }
        }, productList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, productUIWarpContent);
        //详情菜单
        part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        //炼丹材料菜单
        for (int i = 0; i < productImage.Length; i++)
        {
            int index = i;
            CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    // The first slot never gets skipped and resets the direction to forward.
                    if (index == 0)
                    {
                        recordDir = 1;
                    }
                    // Empty slots after the first are skipped: moving forward jumps to child 5 of
                    // the detail menu, moving back steps to the previous slot, which repeats until
                    // a filled slot or slot 0 is reached.
                    if (!productImage[index].gameObject.activeSelf)
                    {
                        if (index > 0)
                        {
                            if (recordDir == 1)
                            {
                                JumpToLayer(part1DetailMenuId, 5);
                                return;
                            }
                            else if (recordDir == -1)
                            {
                                JumpToLayer(part1DetailMenuId, index - 1);
                                return;
                            }
                        }
                    }
                    recordDir = 1;
                    // Newlines become commas and colons are dropped for speech, e.g.
                    // "Herb\nOwn:3\nNeed:2" becomes "Herb,Own3,Need2".
                    cb.SoundString = productText[index].text.Replace('\n', ',').Replace(":", "");
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    // The slot index maps to the material ID through the same enumeration order
                    // that filled the slots.
                    int itemId = material.Keys.ToArray()[index];
                    Detail(productImage[index].transform.parent.GetComponent<EXUI>(), HomeItemData.GetInstance.GetItemDec(itemId));
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
                {
                    // The down action returns to the item list at the entry it last spoke.
                    JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
                }
            },
            ScreenArea.Screen_PartI, null, productText[index].transform.parent);
        }
        //仙币
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Marks backward travel, so empty material slots before this entry are skipped in
                // reverse.
                recordDir = -1;
                cb.SoundString = productText[5].text.Replace('\n', ',').Replace(":", "");
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
            }
        },
        ScreenArea.Screen_PartI, null, productText[5].transform.parent);
        //开始炼药
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Speaks the button's current label, which cooking mode has relabelled, and
                // activation runs the same handler as the touch button.
                cb.SoundString = startButton.GetComponentInChildren<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                OnStartButtonClick();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
            }
        },
        ScreenArea.Screen_PartI, null, startButton);
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = startFiveButton.GetComponentInChildren<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                OnStartFiveButtonClick();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
            }
        },
        ScreenArea.Screen_PartI, null, startFiveButton);
        CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = startTwentyButton.GetComponentInChildren<Text>().text;
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                OnStartTwentyButtonClick();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
            }
        },
        ScreenArea.Screen_PartI, null, startTwentyButton);
    }
}
//--------------------------------------------------------------------------------------------
public class PropertyRecordLayer : GameBase
{
    [SerializeField]
    private Button CloseButton;

    /// <summary>
    /// Only wires the close button, and closing destroys the whole layer object.
    /// </summary>
    public override void Init()
    {
        CloseButton.onClick.AddListener(delegate ()
         {
             OnCloseButtonClick();
         });
    }
    public void OnCloseButtonClick()
    {
        Destroy(gameObject);
    }
}
