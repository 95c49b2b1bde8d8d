/*
 * Shows a scrollable list of the player's home items of one kind (seeds, potions or crops) so that
 * one can be picked for a single plot or for all plots. Init wires the close button and the wrap
 * content. SetInfo stores the plot, bag kind and scope and sets the title, and
 * UpdateSelectItemList sizes the list from the matching count and rebuilds the spoken-navigation
 * element. OnInitializeItem fills each visible row and AddTts backs the same rows with speech.
 * Both look items up by index in the bag chosen by curBagType, and on a pick they destroy the
 * layer and send the plant or feed request.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class JiaYuanSelectItemLayer : GameBase
{
    /// <summary>
    /// Plot that the chosen item is applied to when curType is 0; the all-plot requests do not use
    /// it.
    /// </summary>
    int curLandID;
    int curBagType; //1为种子，2为药水,3为作物
    /// <summary>
    /// Stored from the byte passed to SetInfo; any value other than 0 takes the all-plot branch.
    /// </summary>
    int curType;//0为单个地块，1为全部地块

    //选择道具层
    List<GameObject> selectItemList;
    UIWarpContent selectLayerUIWrapContent;

    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
        //选择道具层
        selectItemList = new List<GameObject>();
        selectLayerUIWrapContent = transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>();
        // Every row the wrap content creates or reuses goes through OnInitializeItem, which reads
        // curBagType at that moment.
        selectLayerUIWrapContent.onInitializeItem = OnInitializeItem;
        selectLayerUIWrapContent.Init(0);
        // At this point SetInfo has not yet run on this layer, so curBagType is still 0, the count
        // stays 0 and the list starts empty; only a call made after SetInfo fills it.
        UpdateSelectItemList();
    }

    /// <summary>
    /// Only stores state and sets the title; it does not refresh the list, so UpdateSelectItemList
    /// must follow for the rows to match the new bag kind. A bagType outside 1..3 leaves the title
    /// unchanged.
    /// </summary>
    public void SetInfo(int landID, int bagType, byte type)
    {
        curLandID = landID;
        curBagType = bagType;
        curType = type;

        if (curBagType == 1)
        {
            transform.Find("Bg/Title").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "My Seeds" : "我的种子";
        }
        else if (curBagType == 2)
        {
            transform.Find("Bg/Title").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "My Potions" : "我的药水";
        }
        else if (curBagType == 3)
        {
            transform.Find("Bg/Title").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "My Crops" : "我的作物";
        }
    }

    /// <summary>
    /// 更新列表数据，显示数据
    /// </summary>
    public void UpdateSelectItemList()
    {
        GlobalHome gh = Global.GetInstance.Fairyland;
        int count = 0;
        // The count comes from the bag matching curBagType; any other value keeps 0, which gives
        // an empty list.
        if (curBagType == 1)
        {
            count = gh.SeedCount();
        }
        else if (curBagType == 2)
        {
            count = gh.FertilizerCount();
        }
        else if (curBagType == 3)
        {
            count = gh.FruitCount();
        }

        // The row list is emptied before the wrap content is rebuilt, so it holds only rows
        // initialized for the new count.
        selectItemList.Clear();
        selectLayerUIWrapContent.ClearAll();
        selectLayerUIWrapContent.Init(count);
        // Old speech elements in this screen area are removed before AddTts creates a new one, so
        // a refresh does not stack duplicate elements.
        DelAllElement(ScreenArea.Screen_PartI);
        AddTts();
    }

    /// <summary>
    /// Called by the wrap content with a row object and its data index. The same row can return
    /// with a new index, so every text and button listener is set again here.
    /// </summary>
    void OnInitializeItem(GameObject go, int dataIndex)
    {
        selectItemList.Add(go);

        HomeBagInfoItem homeBagItem = null;
        GlobalHome gh = Global.GetInstance.Fairyland;
        if (curBagType == 1)
        {
            homeBagItem = gh.FindSeedByIndex(dataIndex);
        }
        else if (curBagType == 2)
        {
            homeBagItem = gh.FindFertilizerByIndex(dataIndex);
        }
        else if (curBagType == 3)
        {
            homeBagItem = gh.FindFruitByIndex(dataIndex);
        }
        
        //名称
        go.transform.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(homeBagItem.ItemID);
        //图标
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(homeBagItem.ItemID).ToString(), (obj) =>
        {
            go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = (Sprite)obj;
        });
        //描述
        go.transform.Find("Describe").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(homeBagItem.ItemID);
        //数量
        Text numDesText = go.transform.Find("NeedLevel").GetComponent<Text>();
        Text numText = go.transform.Find("Level").GetComponent<Text>();
        numDesText.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Quantity" : "拥有数量";
        // The shown quantity is the sum of both counts: ItemNum 3 and ItemLimitNum 2 show 5.
        // AddTts speaks the same sum.
        int totalNum = homeBagItem.ItemNum + homeBagItem.ItemLimitNum;
        numText.text = totalNum.ToString();
        numDesText.gameObject.SetActive(true);
        numText.gameObject.SetActive(true);
        //价格
        if (homeBagItem.Currency == 0)
        {
            go.transform.Find("BuyPrice").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Not for sale" : "不可出售";
        }
        else if (homeBagItem.Currency == 1)
        {
            go.transform.Find("BuyPrice").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("{0} Coins", homeBagItem.MoneyNumber) : string.Format("{0}仙币", homeBagItem.MoneyNumber);
        }
        else if (homeBagItem.Currency == 2)
        {
            go.transform.Find("BuyPrice").GetComponent<Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("{0} Coins", homeBagItem.MoneyNumber) : string.Format("{0}仙币", homeBagItem.MoneyNumber);
        }
        //按钮
        Button buyBtn = go.transform.Find("BuyBtn").GetComponent<Button>();
        Text btnText = go.transform.Find("BuyBtn/Text").GetComponent<Text>();
        // Clearing first keeps a reused row from also running the action of the item it showed
        // before.
        buyBtn.onClick.RemoveAllListeners();
        //物品类型为种子
        if (homeBagItem.ItemType == 1)
        {
            btnText.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Plant" : "种植";
            if (curType == 0)
            {
                //是否单个种植
                buyBtn.onClick.AddListener(() =>
                {
                    // Unity defers Destroy to the end of the frame, so the request on the next
                    // line still runs.
                    Destroy(gameObject);
                    HomeLogicEnc.LandPlant(homeBagItem.ItemUUID, curLandID);
                });
            }
            else
            {
                buyBtn.onClick.AddListener(() =>
                {
                    Destroy(gameObject);
                    HomeLogicEnc.AllLandPlant(homeBagItem.ItemUUID);
                });
            }
        }
        //物品类型为化肥
        else if (homeBagItem.ItemType == 2)
        {
            btnText.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Water" : "施水";
            if (curType == 0)
            {
                //是否单个施肥
                buyBtn.onClick.AddListener(() =>
                {
                    Destroy(gameObject);
                    HomeLogicEnc.LandFeed(homeBagItem.ItemUUID, curLandID);
                });
            }
            else
            {
                buyBtn.onClick.AddListener(() =>
                {
                    Destroy(gameObject);
                    HomeLogicEnc.AllLandFeed(homeBagItem.ItemUUID);
                });
            }
        }
        else
        {
            btnText.text = "";
        }
    }

    /// <summary>
    /// Gesture back action: it plays the back sound and reuses the close button's handler, which
    /// destroys the layer.
    /// </summary>
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back");
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// Builds the spoken-navigation element over selectItemList and the wrap content, then moves
    /// focus to its first entry. The callback looks up the item by param.Index in the same way
    /// OnInitializeItem does. A sound-text request reads out the name, quantity, description, price
    /// and available action. A function request performs the same plant or feed as the row button.
    /// </summary>
    public void AddTts()
    {
        int select_id = CreateMainDynamicElement("选择道具", "Select Item", (param) =>
        {
            HomeBagInfoItem homeBagItem = null;
            GlobalHome gh = Global.GetInstance.Fairyland;
            if (curBagType == 1)
            {
                homeBagItem = gh.FindSeedByIndex(param.Index);
            }
            else if (curBagType == 2)
            {
                homeBagItem = gh.FindFertilizerByIndex(param.Index);
            }
            else if (curBagType == 3)
            {
                homeBagItem = gh.FindFruitByIndex(param.Index);
            }
            // Crops (type 3) get no action hint here and are ignored by the function branch below,
            // matching the row button.
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string itemName = HomeItemData.GetInstance.GetItemName(homeBagItem.ItemID);
                string itemDec = HomeItemData.GetInstance.GetItemDec(homeBagItem.ItemID);

                string priceStr = "";
                string priceEnStr = "";
                if (homeBagItem.Currency == 0)
                {
                    priceStr = "不可出售";
                    priceEnStr = "Not for sale";
                }
                else if (homeBagItem.Currency == 1)
                {
                    priceStr = string.Format("出售单价{0}仙币", homeBagItem.MoneyNumber);
                    priceEnStr = string.Format("Unit Price {0} Coins", homeBagItem.MoneyNumber);
                }
                else if (homeBagItem.Currency == 2)
                {
                    priceStr = string.Format("出售单价{0}仙币", homeBagItem.MoneyNumber);
                    priceEnStr = string.Format("Unit Price {0} Coins", homeBagItem.MoneyNumber);
                }

                string plantWaterStr = "";
                string plantWaterEnStr = "";
                if (homeBagItem.ItemType == 1)
                {
                    plantWaterStr = "，点击种植";
                    plantWaterEnStr = ", click to plant";
                }
                else if (homeBagItem.ItemType == 2)
                {
                    plantWaterStr = "，点击施水";
                    plantWaterEnStr = ", click to water";
                }
                int totalNum = homeBagItem.ItemNum + homeBagItem.ItemLimitNum;
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，数量{1}，{2}，{3}{4}", itemName, totalNum, itemDec, priceStr, plantWaterStr),
                    string.Format("{0}, Quantity {1}, {2}, {3}{4}", itemName, totalNum, itemDec, priceEnStr, plantWaterEnStr));
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                //物品类型为种子
                if (homeBagItem.ItemType == 1)
                {
                    // The layer is destroyed before the request, as in the row buttons; the
                    // deferred Destroy still lets the request run.
                    Destroy(gameObject);
                    if (curType == 0)
                    {
                        HomeLogicEnc.LandPlant(homeBagItem.ItemUUID, curLandID);
                    }
                    else
                    {
                        HomeLogicEnc.AllLandPlant(homeBagItem.ItemUUID);
                    }
                }
                //物品类型为化肥
                else if (homeBagItem.ItemType == 2)
                {
                    Destroy(gameObject);
                    if (curType == 0)
                    {
                        HomeLogicEnc.LandFeed(homeBagItem.ItemUUID, curLandID);
                    }
                    else
                    {
                        HomeLogicEnc.AllLandFeed(homeBagItem.ItemUUID);
                    }
                }
            }
        }, selectItemList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, selectLayerUIWrapContent);
        JumpToLayer(select_id, 0, ScreenArea.Screen_PartI);
    }
}
