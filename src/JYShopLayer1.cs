/*
 * Runs a shop window with four tabs, keyed by the shop type codes 3, 4, 7 and 9. Each tab is
 * backed by a list of HomeShopInfoItem and a UIWarpContent that asks for rows by index. Init wires
 * the buttons and toggles and requests all four lists. UpdateShopList stores a received list,
 * grouping types 3 and 4 by category into dictionaries, and UpdateShopListShow binds the selected
 * category or list to its view. The fields shopType and curSort hold the current tab and category
 * and are shared by the toggle handlers, the display code and the purchase callbacks. InputNumber
 * runs the quantity, balance and password dialogs before sending a purchase, and AddComponentTts
 * builds the spoken gesture menu whose ids the display code later edits.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Uses the GameBase overrides Init, PlayFinishSound and AddComponentTts, and inherited helpers
/// such as CreateMainMenuElement, CreateInputSure and JumpToLayer, which are called here but not
/// defined here.
/// </summary>
public class JYShopLayer1 : GameBase {
    /// <summary>
    /// Rows currently bound to the Immortal Stone view. It is a copy of one category taken from
    /// xianshiShopDict and is replaced whenever curSort or the data changes. OnInitializeSeedItem
    /// and the spoken goods list both index into it.
    /// </summary>
    private List<HomeShopInfoItem> xianshiShopList = new List<HomeShopInfoItem>();
    /// <summary>
    /// Rows currently bound to the Spirit Stone view: a copy of one category from lingshiShopDict,
    /// read by OnInitializeToolItem and the spoken list.
    /// </summary>
    private List<HomeShopInfoItem> lingshiShopList = new List<HomeShopInfoItem>();
    /// <summary>
    /// The type 7 list as received, with no categories. It is read by OnInitializeExchangeItem and
    /// the spoken exchange list.
    /// </summary>
    private List<HomeShopInfoItem> exchangeShopList = new List<HomeShopInfoItem>();
    /// <summary>
    /// The type 9 list as received. It is read by OnInitializeRandomItem and the spoken Treasure
    /// list.
    /// </summary>
    private List<HomeShopInfoItem> randomShopList = new List<HomeShopInfoItem>();
    /// <summary>
    /// Type 3 items grouped by the category byte from ItemShopData.GetSort. The same key names and
    /// indexes the TitleBar toggle for that category. The dictionary is rebuilt from scratch for
    /// each type 3 list.
    /// </summary>
    private Dictionary<byte, List<HomeShopInfoItem>> xianshiShopDict = new Dictionary<byte, List<HomeShopInfoItem>>();
    /// <summary>
    /// Type 4 items grouped the same way as xianshiShopDict.
    /// </summary>
    private Dictionary<byte, List<HomeShopInfoItem>> lingshiShopDict = new Dictionary<byte, List<HomeShopInfoItem>>();
    private UIWarpContent xianshiUIWrapContent;
    private UIWarpContent lingshiUIWrapContent;
    private UIWarpContent exchangeUIWrapContent;
    private UIWarpContent randomUIWrapContent;
    /// <summary>
    /// Current tab as a shop type code: 3, 4, 7 or 9, the same codes passed to ReqHomeShopInfoList.
    /// It starts at 3. It is also the type sent with each purchase and the type re-requested after
    /// one succeeds.
    /// </summary>
    private int shopType = 3;
    /// <summary>
    /// Selected category within tabs 3 and 4. Each tab switch resets it to byte.MaxValue so that
    /// the ContainsKey check in UpdateShopListShow misses it and falls back to the lowest category.
    /// </summary>
    private byte curSort = byte.MaxValue;
    /// <summary>
    /// Lowest category key found in the last type 3 list, searched from 0 up to the TitleBar child
    /// count. If no key is found, the previous value is kept.
    /// </summary>
    private byte minSortXianshi = 0;
    private byte minSortLingshi = 0;
    /// <summary>
    /// English labels for the spoken category menu, indexed by category. A category at index 7 or
    /// above gets an empty English label.
    /// </summary>
    private string[] sortNamesEn = { "Limited", "Role", "Pet", "Equipment", "Mount", "Home", "Others" };
    /// <summary>
    /// Text describing the latest confirmed purchase. The password callbacks in InputNumber set it,
    /// and OnBuyItemSuccess posts it to chat.
    /// </summary>
    private string buyInfoLog;

    #region 菜单id
    /// <summary>
    /// Ids returned by the menu builders in AddComponentTts. They stay 0 until that method runs,
    /// and UpdateShopList and UpdateShopListShow use them to remove or rebuild spoken entries.
    /// </summary>
    int sortListMenuId;
    int xianshiListMenuId;
    int lingshiListMenuId;
    int exchangeMenuId;
    int paopaoMenuId;
    #endregion
    public override void PlayFinishSound() {
        AudioManager.PlayAudio("Sound/UI/Shop");
    }

    /// <summary>
    /// Wires every button and toggle, starts each list view with Init(0), shows the balances and
    /// then requests all four shop lists. The views stay empty until UpdateShopList supplies data.
    /// </summary>
    public override void Init() {
        // Closing destroys the whole layer object rather than hiding it.
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() => {
            Destroy(gameObject);
        });

        xianshiUIWrapContent = transform.Find("Bg/XianshiLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        // Each view gets its own row filler. The filler reads the matching list field by row
        // index, so the list must be filled before the view is given its count.
        xianshiUIWrapContent.onInitializeItem = new UIWarpContent.OnInitializeItem(OnInitializeSeedItem);
        xianshiUIWrapContent.Init(0);

        lingshiUIWrapContent = transform.Find("Bg/LingshiLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        lingshiUIWrapContent.onInitializeItem = new UIWarpContent.OnInitializeItem(OnInitializeToolItem);
        lingshiUIWrapContent.Init(0);

        exchangeUIWrapContent = transform.Find("Bg/ExchangeLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        exchangeUIWrapContent.onInitializeItem = new UIWarpContent.OnInitializeItem(OnInitializeExchangeItem);
        exchangeUIWrapContent.Init(0);

        randomUIWrapContent = transform.Find("Bg/RandomLayer/ScrollView/Viewport").GetComponent<UIWarpContent>();
        randomUIWrapContent.onInitializeItem = new UIWarpContent.OnInitializeItem(OnInitializeRandomItem);
        randomUIWrapContent.Init(0);

        // Each of the four tab toggles sets shopType and resets curSort; see OnXianshiClick.
        transform.Find("Bg/XianshiToggle").GetComponent<Toggle>().onValueChanged.AddListener(OnXianshiClick);
        transform.Find("Bg/LingshiToggle").GetComponent<Toggle>().onValueChanged.AddListener(OnLingshiClick);
        transform.Find("Bg/ExchangeToggle").GetComponent<Toggle>().onValueChanged.AddListener(OnExchangeClick);
        transform.Find("Bg/RandomToggle").GetComponent<Toggle>().onValueChanged.AddListener(OnRandomClick);

        transform.Find("Bg/RechargeBtn").GetComponent<Button>().onClick.AddListener(() => {
            OnRechargeButtonClick();
        });
        transform.Find("Bg/AuctionBtn").GetComponent<Button>().onClick.AddListener(OnAuctionBtn);
        transform.Find("Bg/VipBtn").GetComponent<Button>().onClick.AddListener(OnVipBtn);

        // Each category toggle under TitleBar selects its category by its child position.
        Transform bar = transform.Find("Bg/TitleBar");
        for (int i = 0; i < bar.childCount; i++) {
            // A C# for-loop variable is one shared variable, so each lambda would otherwise see
            // its final value. This copy gives each listener its own index.
            byte index = (byte)i;
            bar.GetChild(i).GetComponent<Toggle>().onValueChanged.AddListener((isOn) => {
                // Only the toggle being turned on acts. The toggle turned off leaves curSort
                // alone.
                if (isOn) {
                    curSort = index;
                    UpdateShopListShow();
                }
            });
        }

        UpdateCurrency();
        // Requests the four shop types in turn. These are the same codes used as shopType values
        // and tested in UpdateShopList.
        HomeLogicEnc.ReqHomeShopInfoList(3);
        HomeLogicEnc.ReqHomeShopInfoList(4);
        HomeLogicEnc.ReqHomeShopInfoList(7);
        HomeLogicEnc.ReqHomeShopInfoList(9);
    }

    /// <summary>
    /// Copies balances from Global.GetInstance.Fairyland into the on-screen texts. The Random tab
    /// shows both currencies because its items can cost either one. The Exchange tab shows the
    /// count of bag item 10505, the same item the exchange branch of InputNumber checks against.
    /// </summary>
    public void UpdateCurrency() {
        gameObject.transform.Find("Bg/XianshiLayer/CurCoinBg/CurCoin").GetComponent<Text>().text = Global.GetInstance.Fairyland.Xianshi.ToString();
        gameObject.transform.Find("Bg/LingshiLayer/CurCoinBg/CurCoin").GetComponent<Text>().text = Global.GetInstance.Fairyland.Lingshi.ToString();
        gameObject.transform.Find("Bg/RandomLayer/CurCoinBg/CurCoin").GetComponent<Text>().text = Global.GetInstance.Fairyland.Xianshi.ToString();
        gameObject.transform.Find("Bg/RandomLayer/CurCoinBg/CurCoin1").GetComponent<Text>().text = Global.GetInstance.Fairyland.Lingshi.ToString();
        gameObject.transform.Find("Bg/ExchangeLayer/CurCoinBg/CurCoin").GetComponent<Text>().text = Global.GetInstance.Fairyland.GetBagItemNum(10505).ToString();
    }

    /// <summary>
    /// Refreshes balances and re-requests the current tab's list so that remaining counts update.
    /// Then, if a purchase text was recorded, it adds that text to the ChatJy layer as a system
    /// chat line stamped with local time. Nothing is posted when the layer lookup returns null.
    /// </summary>
    public void OnBuyItemSuccess() {
        UpdateCurrency();
        HomeLogicEnc.ReqHomeShopInfoList(shopType);

        if (!string.IsNullOrEmpty(buyInfoLog)) {
            var chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
            if (chatJyLayer != null) {
                ChatInfo chatInfo = new ChatInfo();
                chatInfo.msg = buyInfoLog;
                chatInfo.dateTime = System.DateTime.Now;
                chatJyLayer.AddSystemChat(chatInfo);
            }
        }
    }
    /// <summary>
    /// The value flag is not checked, so any change of this toggle, on or off, selects tab 3 and
    /// clears the category. UpdateShopListShow then falls back to the lowest category present.
    /// </summary>
    public void OnXianshiClick(bool value) {
        shopType = 3;
        curSort = byte.MaxValue;
        UpdateShopListShow();
    }
    /// <summary>
    /// Selects tab 4 the same way, whatever the toggle's new state.
    /// </summary>
    public void OnLingshiClick(bool value) {
        shopType = 4;
        curSort = byte.MaxValue;
        UpdateShopListShow();
    }
    /// <summary>
    /// Selects tab 7. curSort is reset as for the other tabs, though this tab has no categories.
    /// </summary>
    public void OnExchangeClick(bool value) {
        shopType = 7;
        curSort = byte.MaxValue;
        UpdateShopListShow();
    }

    /// <summary>
    /// Selects tab 9, which also has no categories.
    /// </summary>
    public void OnRandomClick(bool value) {
        shopType = 9;
        curSort = byte.MaxValue;
        UpdateShopListShow();
    }
    /// <summary>
    /// Stores a received list for one shop type. The parameter shopType hides the field of the same
    /// name, so the branches go by the incoming type. The closing UpdateShopListShow redraws the
    /// tab held in the field, which may be a different tab. Types 3 and 4 are regrouped by
    /// category, 7 and 9 are copied as they are, and any other type changes no data but still
    /// redraws.
    /// </summary>
    public void UpdateShopList(int shopType, List<HomeShopInfoItem> shopList) {
        if (shopType == 3) {
            xianshiShopDict.Clear();
            for (int i = 0; i < shopList.Count; i++) {
                HomeShopInfoItem shopItem = shopList[i];
                // For type 3, items with ItemID 10401 to 10403 are dropped unless ServerId is 17.
                // Every other item goes into its category.
                if ((shopItem.ItemID >= 10401 && shopItem.ItemID <= 10403) && Global.GetInstance.ServerId != 17) {
                } else {
                    byte sort = ItemShopData.GetInstance.GetSort(shopItem.GoodID);
                    // The first item of a new category shows that category's TitleBar toggle,
                    // found by the category number as the child's name. UpdateShopListShow later
                    // addresses the same toggle by child index, so the two only agree when each
                    // child's name equals its position.
                    if (!xianshiShopDict.ContainsKey(sort)) {
                        transform.Find("Bg/TitleBar/" + sort.ToString()).gameObject.SetActive(true);
                        xianshiShopDict[sort] = new List<HomeShopInfoItem>();
                    }
                    xianshiShopDict[sort].Add(shopItem);
                }
            }

            // Finds the lowest category present. For example, keys {2, 5} give minSortXianshi = 2.
            // Only keys below the child count are checked.
            Transform bar = transform.Find("Bg/TitleBar");
            for (byte i = 0; i < bar.childCount; i++) {
                if (xianshiShopDict.ContainsKey(i)) {
                    minSortXianshi = i;
                    break;
                }
            }
        } else if (shopType == 4) {
            // Same grouping as type 3, but with no ItemID filter.
            lingshiShopDict.Clear();
            for (int i = 0; i < shopList.Count; i++) {
                HomeShopInfoItem shopItem = shopList[i];
                byte sort = ItemShopData.GetInstance.GetSort(shopItem.GoodID);
                if (!lingshiShopDict.ContainsKey(sort)) {
                    transform.Find("Bg/TitleBar/" + sort.ToString()).gameObject.SetActive(true);
                    lingshiShopDict[sort] = new List<HomeShopInfoItem>();
                }
                lingshiShopDict[sort].Add(shopItem);
            }
            Transform bar = transform.Find("Bg/TitleBar");
            for (byte i = 0; i < bar.childCount; i++) {
                if (lingshiShopDict.ContainsKey(i)) {
                    minSortLingshi = i;
                    break;
                }
            }
        } else if (shopType == 7) {
            // An empty exchange list removes two entries from the gesture menu: the spoken
            // exchange entry and the bubble balance entry. A non-empty list shows the Exchange tab
            // toggle.
            exchangeShopList.Clear();
            if (shopList.Count == 0) {
                DelElement(exchangeMenuId, ScreenArea.Screen_PartI);
                DelElement(paopaoMenuId, ScreenArea.Screen_PartI);
            }
            else {
                transform.Find("Bg/ExchangeToggle").gameObject.SetActive(true);
                exchangeShopList.AddRange(shopList);
            }
        } else if (shopType == 9) {
            // The random list replaces the previous one wholesale.
            randomShopList.Clear();
            randomShopList.AddRange(shopList);
        }
        UpdateShopListShow();
    }

    /// <summary>
    /// Redraws the tab held in shopType. For tabs 3 and 4 it shows the TitleBar and activates only
    /// toggles whose category has items. It then rebuilds the spoken category menu under
    /// sortListMenuId and either binds the rows of curSort or moves to the lowest category. Tabs 7
    /// and 9 hide the TitleBar and bind their whole list.
    /// </summary>
    private void UpdateShopListShow() {
        Transform bar = transform.Find("Bg/TitleBar");

        if (shopType == 3) {
            bar.gameObject.SetActive(true);
            // All spoken category entries are removed before one is recreated per present
            // category, so entries do not pile up across redraws.
            DelAllChildElement(sortListMenuId, ScreenArea.Screen_PartI);
            for(byte i = 0; i < bar.childCount; i++) {
                bar.GetChild(i).gameObject.SetActive(xianshiShopDict.ContainsKey(i));
                if(xianshiShopDict.ContainsKey(i)) {
                    // Copy of i for the lambda, as in Init. The Chinese label comes from the
                    // toggle's own Text child and the English one from sortNamesEn.
                    var index = i;
                    var strEn = index < sortNamesEn.Length ? sortNamesEn[index] : "";
                    // Choosing a spoken category turns on its toggle, whose listener binds that
                    // category, and then moves focus into the Immortal Stone goods list.
                    CreateMenuElement(sortListMenuId, bar.GetChild(i).Find("Text").GetComponent<Text>().text, strEn, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
                        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                            bar.GetChild(index).GetComponent<Toggle>().isOn = true;
                            JumpToLayer(xianshiListMenuId);
                        }
                    }, ScreenArea.Screen_PartI, null, bar.GetChild(i));
                }
            }

            // If the remembered category is absent here (byte.MaxValue after a tab switch, or one
            // that emptied on refresh), fall back to the lowest category present. Turning the
            // toggle on fires the TitleBar listener, which sets curSort and calls this method
            // again to fill the list. The explicit Invoke(true) covers a toggle that is already
            // on, since setting isOn to its current value raises no event. No list rebuild
            // happens in this branch.
            if (!xianshiShopDict.ContainsKey(curSort)) {
                curSort = minSortXianshi;
                bar.GetChild(curSort).GetComponent<Toggle>().isOn = true;
                bar.GetChild(curSort).GetComponent<Toggle>().onValueChanged.Invoke(true);
            }else {
                // curSort has items, so the bound rows are replaced with a copy of that category
                // and the view is rebuilt for the new count. For example, 4 items in category 1
                // give Init(4).
                xianshiShopList.Clear();
                xianshiShopList.AddRange(xianshiShopDict[curSort]);
                xianshiUIWrapContent.ClearAll();
                xianshiUIWrapContent.Init(xianshiShopList.Count);
            }
            
        } else if (shopType == 4) {
            // Same steps as tab 3, using the Spirit Stone dictionary, list, view and
            // lingshiListMenuId.
            bar.gameObject.SetActive(true);
            DelAllChildElement(sortListMenuId, ScreenArea.Screen_PartI);
            for(byte i = 0; i < bar.childCount; i++) {
                bar.GetChild(i).gameObject.SetActive(lingshiShopDict.ContainsKey(i));
                if (lingshiShopDict.ContainsKey(i)) {
                    var index = i;
                    var strEn = index < sortNamesEn.Length ? sortNamesEn[index] : "";
                    CreateMenuElement(sortListMenuId, bar.GetChild(i).Find("Text").GetComponent<Text>().text, strEn, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
                        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                            bar.GetChild(index).GetComponent<Toggle>().isOn = true;
                            JumpToLayer(lingshiListMenuId);
                        }
                    }, ScreenArea.Screen_PartI, null, bar.GetChild(i));
                }
            }
            
            // Same fallback as tab 3, using minSortLingshi.
            if (!lingshiShopDict.ContainsKey(curSort)) {
                curSort = minSortLingshi;
                bar.GetChild(curSort).GetComponent<Toggle>().isOn = true;
                bar.GetChild(curSort).GetComponent<Toggle>().onValueChanged.Invoke(true);
            }else {
                lingshiShopList.Clear();
                lingshiShopList.AddRange(lingshiShopDict[curSort]);
                lingshiUIWrapContent.ClearAll();
                lingshiUIWrapContent.Init(lingshiShopList.Count);
            }
            
        } else if (shopType == 7) {
            // Tabs 7 and 9 have no categories, so the TitleBar is hidden and the whole list is
            // bound.
            bar.gameObject.SetActive(false);
            exchangeUIWrapContent.ClearAll();
            exchangeUIWrapContent.Init(exchangeShopList.Count);
        } else if (shopType == 9) {
            bar.gameObject.SetActive(false);
            randomUIWrapContent.ClearAll();
            randomUIWrapContent.Init(randomShopList.Count);
        }
    }

    /// <summary>
    /// Called by xianshiUIWrapContent to fill the row object go for position dataIndex of
    /// xianshiShopList. Name, description and icon come from HomeItemData by ItemID, and the sprite
    /// is assigned inside the load callback.
    /// </summary>
    private void OnInitializeSeedItem(GameObject go, int dataIndex) {
        HomeShopInfoItem homeShopItem = xianshiShopList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(homeShopItem.ItemID);
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(homeShopItem.ItemID).ToString(), (UnityEngine.Object obj) => {
            go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = (Sprite)obj;
        });
        // A CanBuyNum of byte.MaxValue is shown as an empty count rather than 255. Any other value
        // is shown as it is.
        if(homeShopItem.CanBuyNum == byte.MaxValue) {
            go.transform.Find("IconBg/CanBuyNum").GetComponent<Text>().text = "";
        }else {
            go.transform.Find("IconBg/CanBuyNum").GetComponent<Text>().text = homeShopItem.CanBuyNum.ToString();
        }
        go.transform.Find("Describe").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(homeShopItem.ItemID);
        go.transform.Find("BuyPrice").GetComponent<Text>().text = homeShopItem.MoneyNumber.ToString();
        // Listeners are cleared before one is added so a row initialized again keeps a single buy
        // handler. Buying uses type 1, the branch with the gift option.
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.AddListener(() => {
            InputNumber(homeShopItem, 1);
        });
    }
    /// <summary>
    /// Same as OnInitializeSeedItem but reads lingshiShopList and buys with type 2, the Spirit
    /// Stone path.
    /// </summary>
    private void OnInitializeToolItem(GameObject go, int dataIndex) {
        HomeShopInfoItem homeShopItem = lingshiShopList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(homeShopItem.ItemID);
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(homeShopItem.ItemID).ToString(), (UnityEngine.Object obj) => {
            go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = (Sprite)obj;
        });
        if (homeShopItem.CanBuyNum == byte.MaxValue) {
            go.transform.Find("IconBg/CanBuyNum").GetComponent<Text>().text = "";
        }else {
            go.transform.Find("IconBg/CanBuyNum").GetComponent<Text>().text = homeShopItem.CanBuyNum.ToString();
        }
        go.transform.Find("Describe").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(homeShopItem.ItemID);
        go.transform.Find("BuyPrice").GetComponent<Text>().text = homeShopItem.MoneyNumber.ToString();
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.AddListener(() => {
            InputNumber(homeShopItem, 2);
        });
    }
    /// <summary>
    /// Same layout for exchange rows. Buying uses type 3, which charges the bag item counted in
    /// UpdateCurrency.
    /// </summary>
    private void OnInitializeExchangeItem(GameObject go, int dataIndex) {
        HomeShopInfoItem homeShopItem = exchangeShopList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(homeShopItem.ItemID);
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(homeShopItem.ItemID).ToString(), (UnityEngine.Object obj) => {
            go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = (Sprite)obj;
        });
        if (homeShopItem.CanBuyNum == byte.MaxValue) {
            go.transform.Find("IconBg/CanBuyNum").GetComponent<Text>().text = "";
        }else {
            go.transform.Find("IconBg/CanBuyNum").GetComponent<Text>().text = homeShopItem.CanBuyNum.ToString();
        }
        go.transform.Find("Describe").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(homeShopItem.ItemID);
        go.transform.Find("BuyPrice").GetComponent<Text>().text = homeShopItem.MoneyNumber.ToString();
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.AddListener(() => {
            InputNumber(homeShopItem, 3);
        });
    }
    /// <summary>
    /// Random rows always show CanBuyNum, with no blank for byte.MaxValue. The price is labelled
    /// with the currency name chosen by BuyCurrency.
    /// </summary>
    private void OnInitializeRandomItem(GameObject go, int dataIndex) {
        HomeShopInfoItem homeShopItem = randomShopList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(homeShopItem.ItemID);
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(homeShopItem.ItemID).ToString(), (UnityEngine.Object obj) => {
            go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = (Sprite)obj;
        });
        go.transform.Find("IconBg/CanBuyNum").GetComponent<Text>().text = homeShopItem.CanBuyNum.ToString();
        go.transform.Find("Describe").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(homeShopItem.ItemID);
        go.transform.Find("BuyPrice").GetComponent<Text>().text = homeShopItem.MoneyNumber.ToString() + (homeShopItem.BuyCurrency == 2 ? "仙石" : "灵石");
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        go.transform.Find("BuyBtn").GetComponent<Button>().onClick.AddListener(() => {
            // BuyCurrency 2 maps to type 4, an Immortal Stone purchase without the gift option.
            // Any other value maps to type 2, a Spirit Stone purchase. For example, BuyCurrency 1
            // with MoneyNumber 30 shows 30 followed by the Spirit Stone name and buys through type
            // 2.
            InputNumber(homeShopItem, (byte)(homeShopItem.BuyCurrency == 2 ? 4 : 2));
        });
    }

    /// <summary>
    /// Opens a quantity dialog and routes the purchase by type: 4 is Immortal Stones, 3 is the
    /// bubble item exchange, 2 is Spirit Stones, and any other value, 1 here, is Immortal Stones
    /// with a self or friend choice. Each branch allows three characters (so at most 999), defaults
    /// to 1 and sets maxNum to CanBuyNum. On confirm it computes totalCost as MoneyNumber times
    /// number, rejects numbers of 0 or less and costs above the balance, then asks for the password
    /// before calling BuyHomeShopItem.
    /// </summary>
    private void InputNumber(HomeShopInfoItem item, byte type) {
        // Read once when the dialog opens and used by every later prompt of this purchase.
        bool isEn = PlatformAdaptManage.GetInstance.UseEnglish;
        if (type == 4) {
            CreateInputSure((obj) => {
                obj.Tip = isEn ? "Please enter purchase quantity:" : "请输入购买数量：";
                obj.Input.characterLimit = 3;
                obj.Input.contentType = InputField.ContentType.IntegerNumber;
                obj.Input.text = "1";
                obj.inputTtsName = isEn ? "Purchase Quantity" : "购买数量";
                obj.maxNum = item.CanBuyNum;
                obj.OnSure = () => {
                    // For example, input "5" with MoneyNumber 120 gives totalCost 600. With 500
                    // Immortal Stones held, the message reports 600 needed and 500 held, and
                    // nothing is sent.
                    int number = int.Parse(obj.Input.text.Trim());
                    int totalCost = item.MoneyNumber * number;
                    if (number <= 0) {
                        Msg("请输入大于0的整数", "Please enter an integer greater than 0");
                        return;
                    }

                    GlobalHome Ins = Global.GetInstance.Fairyland;
                    if (totalCost > Ins.Xianshi) {
                        Msg(string.Format("仙石不足{1}，当前仙石{0}", Ins.Xianshi, totalCost), string.Format("Immortal Stone is less than {1}, currently have {0}", Ins.Xianshi, totalCost));
                        return;
                    }

                    string content = string.Format("购买{0}个{1}需要<color=yellow>{2}</color>仙石，您真的确定要购买吗？", number, HomeItemData.GetInstance.GetItemName(item.ItemID), totalCost);
                    string enSureContent = string.Format("Buying {0} {1} requires <color=yellow>{2}</color> Immortal Stones. Are you sure you want to buy?", number, HomeItemData.GetInstance.GetItemName(item.ItemID), totalCost);
                    Ins.UseItemPasswordSure(isEn ? enSureContent : content, (string inputPassword) => {
                        // shopType is read from the field when the password is accepted, not when
                        // the dialog opened. buyInfoLog is set right after the request is sent and
                        // is posted later by OnBuyItemSuccess.
                        HomeLogicEnc.BuyHomeShopItem(item.GoodID, number, (byte)shopType);
                        if (isEn) {
                            buyInfoLog = string.Format("Spent {0} Immortal Stones to buy {1} {2}", totalCost, number, HomeItemData.GetInstance.GetItemName(item.ItemID));
                        } else {
                            buyInfoLog = string.Format("花费了{0}仙石购买{1}个{2}", totalCost, number, HomeItemData.GetInstance.GetItemName(item.ItemID));
                        }
                    });
                };
            });
        } else if (type == 3) {
            // Exchange path: the cost is counted in bag item 10505 and checked against
            // GetBagItemNum rather than a currency field.
            CreateInputSure((obj) => {
                obj.Tip = isEn ? "Please enter exchange quantity:" : "请输入兑换数量：";
                obj.Input.characterLimit = 3;
                obj.Input.contentType = InputField.ContentType.IntegerNumber;
                obj.Input.text = "1";
                obj.inputTtsName = isEn ? "Exchange Quantity" : "兑换数量";
                obj.maxNum = item.CanBuyNum;
                obj.OnSure = () => {
                    int number = int.Parse(obj.Input.text.Trim());
                    int totalCost = item.MoneyNumber * number;
                    if (number <= 0) {
                        Msg("请输入大于0的整数", "Please enter an integer greater than 0");
                        return;
                    }

                    int ownItemNum = Global.GetInstance.Fairyland.GetBagItemNum(10505);
                    if (totalCost > ownItemNum) {
                        Msg(string.Format("泡泡不足{1}个，当前泡泡{0}", ownItemNum, totalCost), string.Format("Bubble is less than {1}, currently have {0}", ownItemNum, totalCost));
                        return;
                    }
                    string content = string.Format("兑换{0}个{1}需要<color=yellow>{2}</color>个泡泡，您真的确定要兑换吗？", number, HomeItemData.GetInstance.GetItemName(item.ItemID), totalCost);
                    string enSureContent = string.Format("Exchanging {0} {1} requires <color=yellow>{2}</color> Bubbles. Are you sure you want to exchange?", number, HomeItemData.GetInstance.GetItemName(item.ItemID), totalCost);
                    Global.GetInstance.Fairyland.UseItemPasswordSure(isEn ? enSureContent : content, (string inputPassword) => {
                        HomeLogicEnc.BuyHomeShopItem(item.GoodID, number, (byte)shopType);
                        if (isEn) {
                            buyInfoLog = string.Format("Spent {0} Bubbles to exchange for {1} {2}", totalCost, number, HomeItemData.GetInstance.GetItemName(item.ItemID));
                        } else {
                            buyInfoLog = string.Format("花费了{0}个泡泡兑换{1}个{2}", totalCost, number, HomeItemData.GetInstance.GetItemName(item.ItemID));
                        }
                    });
                };
            });
        } else if (type == 2) {
            // Spirit Stone path, checked against Lingshi; otherwise the same steps as type 4.
            CreateInputSure((obj) => {
                obj.Tip = isEn ? "Please enter purchase quantity:" : "请输入购买数量：";
                obj.Input.characterLimit = 3;
                obj.Input.contentType = InputField.ContentType.IntegerNumber;
                obj.Input.text = "1";
                obj.inputTtsName = isEn ? "Purchase Quantity" : "购买数量";
                obj.maxNum = item.CanBuyNum;
                obj.OnSure = () => {
                    int number = int.Parse(obj.Input.text.Trim());
                    int totalCost = item.MoneyNumber * number;
                    if (number <= 0) {
                        Msg("请输入大于0的整数", "Please enter an integer greater than 0");
                        return;
                    }

                    GlobalHome Ins = Global.GetInstance.Fairyland;
                    if (totalCost > Ins.Lingshi) {
                        Msg(string.Format("灵石不足{1}，当前灵石{0}", Ins.Lingshi, totalCost), string.Format("Spirit Stone is less than {1}, currently have {0}", Ins.Lingshi, totalCost));
                        return;
                    }

                    string content = string.Format("购买{0}个{1}需要<color=yellow>{2}</color>灵石，您真的确定要购买吗？", number, HomeItemData.GetInstance.GetItemName(item.ItemID), totalCost);
                    string enSureContent = string.Format("Buying {0} {1} requires <color=yellow>{2}</color> Spirit Stones. Are you sure you want to buy?", number, HomeItemData.GetInstance.GetItemName(item.ItemID), totalCost);
                    Ins.UseItemPasswordSure(isEn ? enSureContent : content, (string inputPassword) => {
                        HomeLogicEnc.BuyHomeShopItem(item.GoodID, number, (byte)shopType);
                        if (isEn) {
                            buyInfoLog = string.Format("Spent {0} Spirit Stones to buy {1} {2}", totalCost, number, HomeItemData.GetInstance.GetItemName(item.ItemID));
                        } else {
                            buyInfoLog = string.Format("花费了{0}灵石购买{1}个{2}", totalCost, number, HomeItemData.GetInstance.GetItemName(item.ItemID));
                        }
                    });
                };
            });
        } else {
            // Path used by Immortal Stone shop rows. After the same checks, a choice dialog offers
            // buying for oneself, gifting to a friend or cancelling.
            CreateInputSure((obj) => {
                obj.Tip = isEn ? "Please enter purchase quantity:" : "请输入购买数量：";
                obj.Input.characterLimit = 3;
                obj.Input.contentType = InputField.ContentType.IntegerNumber;
                obj.Input.text = "1";
                obj.inputTtsName = isEn ? "Purchase Quantity" : "购买数量";
                obj.maxNum = item.CanBuyNum;
                obj.OnSure = () => {
                    int number = int.Parse(obj.Input.text.Trim());
                    int totalCost = item.MoneyNumber * number;
                    if (number <= 0) {
                        Msg("请输入大于0的整数", "Please enter an integer greater than 0");
                        return;
                    }

                    GlobalHome Ins = Global.GetInstance.Fairyland;
                    if (totalCost > Ins.Xianshi) {
                        Msg(string.Format("仙石不足{1}，当前仙石{0}", Ins.Xianshi, totalCost), string.Format("Immortal Stone is less than {1}, currently have {0}", Ins.Xianshi, totalCost));
                        return;
                    }
                    // The name is looked up once and reused in every prompt and log line below.
                    string itemName = HomeItemData.GetInstance.GetItemName(item.ItemID);

                    CreateMakeSelect((makeSelect) => {
                        string selectContent = string.Format("购买{0}个{1}需要<color=yellow>{2}</color>仙石，可以选择购买给自己，或赠送好友。", number, itemName, totalCost);
                        string selectContentEn = string.Format("Buying {0} {1} requires <color=yellow>{2}</color> Immortal Stones. You can buy for yourself or gift to a friend.", number, itemName, totalCost);
                        makeSelect.SetContent(isEn ? selectContentEn : selectContent);
                        //确定购买 
                        makeSelect.AddOption(isEn ? "Confirm Buy" : "确定购买", () => {
                            // Buying for oneself passes null as the password dialog's text, unlike
                            // the other paths, which pass a cost summary.
                            Ins.UseItemPasswordSure(null, (string inputPassword) => {
                                HomeLogicEnc.BuyHomeShopItem(item.GoodID, number, (byte)shopType);
                                if (isEn) {
                                    buyInfoLog = string.Format("Spent {0} Immortal Stones to buy {1} {2}", totalCost, number, itemName);
                                } else {
                                    buyInfoLog = string.Format("花费了{0}仙石购买{1}个{2}", totalCost, number, itemName);
                                }
                            });
                        });
                        //赠送好友 
                        makeSelect.AddOption(isEn ? "Gift Friend" : "赠送好友", () => {
                            // Gifting picks a friend and shows a first confirmation, then a
                            // second, stronger one in the password dialog. It sends friend.userId
                            // as the extra argument of BuyHomeShopItem.
                            CreateSelectFriend((friend) => {
                                string content = string.Format("您确定要花费<color=yellow>{0}</color>仙石为好友<color=yellow>{1}</color>购买{2}个{3}吗？", totalCost, friend.name, number, itemName);
                                string enSureContent = string.Format("Are you sure you want to spend <color=yellow>{0}</color> Immortal Stones to buy {2} {3} for friend <color=yellow>{1}</color>?", totalCost, friend.name, number, itemName);
                                // CreateMakeSure receives the first-stage texts, evaluated now.
                                // The lambda then reassigns content and enSureContent to the
                                // second-stage wording that the password prompt uses.
                                CreateMakeSure(content, () => {
                                    content = string.Format("您真的确定要花费<color=yellow>{0}</color>仙石为好友<color=yellow>{1}</color>购买{2}个{3}吗？", totalCost, friend.name, number, itemName);
                                    enSureContent = string.Format("Are you really sure you want to spend <color=yellow>{0}</color> Immortal Stones to buy {2} {3} for friend <color=yellow>{1}</color>?", totalCost, friend.name, number, itemName);
                                    Ins.UseItemPasswordSure(isEn ? enSureContent : content, (string inputPassword) => {
                                        HomeLogicEnc.BuyHomeShopItem(item.GoodID, number, (byte)shopType, friend.userId);
                                        if (isEn) {
                                            buyInfoLog = string.Format("Spent {0} Immortal Stones to buy {2} {3} for friend <color=yellow>{1}</color>", totalCost, friend.name, number, itemName);
                                        } else {
                                            buyInfoLog = string.Format("花费了{0}仙石为好友<color=yellow>{1}</color>购买{2}个{3}", totalCost, friend.name, number, itemName);
                                        }
                                    });
                                }, null, enSureContent);
                            });
                        });
                        //取消 
                        makeSelect.AddOption(isEn ? "Cancel" : "取消");
                    });
                };
            });
        }

    }
    /// <summary>
    /// Opens the Recharge scene; this layer is not closed here.
    /// </summary>
    private void OnRechargeButtonClick() {
        GameEnvironment.GetInstance.LoadScene("Recharge");
    }
    /// <summary>
    /// Loads the auction scene only when no AuctionLayer controller is found, so repeated clicks do
    /// not load it a second time.
    /// </summary>
    public void OnAuctionBtn() {
        if (GameEnvironment.GetInstance.GetSceneLayerController<AuctionLayer>("AuctionLayer") == null) {
            GameEnvironment.GetInstance.LoadScene("AuctionLayer");
        }
    }

    /// <summary>
    /// Loads the VIP exchange scene on each click, with no lookup for an existing one.
    /// </summary>
    public void OnVipBtn() {
        GameEnvironment.GetInstance.LoadScene("HuiYuanExchange");
    }

    /// <summary>
    /// Builds the spoken gesture menu for this layer. Tab entries switch to their tab when their
    /// text is spoken and jump into the category menu when activated. Balance entries read the
    /// number from the on-screen Text, so they announce what UpdateCurrency last wrote. Dynamic
    /// entries are bound to the four lists and views by item index, and the ids stored here are the
    /// ones UpdateShopList and UpdateShopListShow use later.
    /// </summary>
    public override void AddComponentTts() {
        CreateMainMenuElement("仙石商店", "Immortal Stone Shop", GesturesActionType.AT_CALLBACKTEXT,
                        (ref GesturesCb cb) => {
                            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                                transform.Find("Bg/XianshiToggle").GetComponent<Toggle>().isOn = true;
                            }else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                                JumpToLayer(sortListMenuId, 0);
                            }
                        });
        // Entry with an empty label whose spoken text is built when it is read. Reading it
        // switches to tab 3 and announces the Immortal Stone balance.
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                transform.Find("Bg/XianshiToggle").GetComponent<Toggle>().isOn = true;
                if(PlatformAdaptManage.GetInstance.UseEnglish) {
                    cb.SoundString = string.Format("You currently have {0} Immortal Stones", transform.Find("Bg/XianshiLayer/CurCoinBg/CurCoin").GetComponent<Text>().text);
                } else {
                    cb.SoundString = string.Format("您当前拥有仙石{0}", transform.Find("Bg/XianshiLayer/CurCoinBg/CurCoin").GetComponent<Text>().text);
                }
            } 
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/XianshiLayer/CurCoinBg"));
        // Spirit Stone tab entry, working like the Immortal Stone one.
        CreateMainMenuElement("灵石商店", "Spirit Stone Shop", GesturesActionType.AT_CALLBACKTEXT,
            (ref GesturesCb cb) => {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                    transform.Find("Bg/LingshiToggle").GetComponent<Toggle>().isOn = true;
                }else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                    JumpToLayer(sortListMenuId, 0);
                }
            });
        // Switches to tab 4 and announces the Spirit Stone balance.
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                transform.Find("Bg/LingshiToggle").GetComponent<Toggle>().isOn = true;
                if(PlatformAdaptManage.GetInstance.UseEnglish) {
                    cb.SoundString = string.Format("You currently have {0} Spirit Stones", transform.Find("Bg/LingshiLayer/CurCoinBg/CurCoin").GetComponent<Text>().text);
                } else {
                    cb.SoundString = string.Format("您当前拥有灵石{0}", transform.Find("Bg/LingshiLayer/CurCoinBg/CurCoin").GetComponent<Text>().text);
                }
            } 
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/LingshiLayer/CurCoinBg")); 

        // Spoken Treasure list over randomShopList, where param.Index selects the item. itemdec
        // holds the item name and itemname the description, so the announcement reads name, price
        // with currency, remaining count, then description. Activating an item uses the same type
        // mapping as OnInitializeRandomItem.
        CreateMainDynamicElement("珍宝商品", "Treasure Goods", (param) => {
            var item = randomShopList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText) {
                string itemdec = HomeItemData.GetInstance.GetItemName(item.ItemID);
                string itemname = HomeItemData.GetInstance.GetItemDec(item.ItemID);
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，价格{1}{2}，今日还可购买数量{3}，{4}",
                    itemdec, item.MoneyNumber, item.BuyCurrency == 2 ? "仙石" : "灵石", item.CanBuyNum, itemname), string.Format("{0}, Price {1} {2}, Remaining daily quantity {3}, {4}",
                    itemdec, item.MoneyNumber, item.BuyCurrency == 2 ? "Immortal Stone" : "Spirit Stone", item.CanBuyNum, itemname));
            } else if (param.Type == ActionCallBackUpdate.Update_cb_function) {
                InputNumber(item, (byte)(item.BuyCurrency == 2 ? 4 : 2));
            }
        }, randomShopList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                transform.Find("Bg/RandomToggle").GetComponent<Toggle>().isOn = true;
            }
        }, null, randomUIWrapContent, GesturesElementControl.GEC_NONE, "珍宝会员专属商店，每日0点刷新优惠商品，最低享受7折优惠", "Treasure VIP Exclusive Store. Discounted items refresh daily at 0:00, with up to 30% off.");

        // The id is kept so UpdateShopList can remove this entry when the exchange list is empty.
        exchangeMenuId = CreateMainMenuElement("限时兑换", "Limited Time Exchange", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                transform.Find("Bg/ExchangeToggle").GetComponent<Toggle>().isOn = true;
            }else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                JumpToLayer(exchangeMenuId, 0);
            }
        });
        // Exchange items are announced with their bubble cost. The remaining count is added only
        // when CanBuyNum is not byte.MaxValue.
        CreateDynamicElement(exchangeMenuId, "限时兑换商品", "Limited Time Exchange Goods", (param) => {
            var item = exchangeShopList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText) {
                string itemdec = HomeItemData.GetInstance.GetItemName(item.ItemID);
                string itemname = HomeItemData.GetInstance.GetItemDec(item.ItemID);
                string leftNumStr = "", leftNumStrEn = "";
                if (item.CanBuyNum != byte.MaxValue) {
                    leftNumStr = "，本次活动还可兑换数量" + item.CanBuyNum.ToString();
                    leftNumStrEn = ", exchangeable quantity this event " + item.CanBuyNum.ToString();
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，需要{1}个泡泡{2}，{3}", itemdec, item.MoneyNumber, leftNumStr, itemname), string.Format("{0}, Requires {1} Bubbles{2}, {3}", itemdec, item.MoneyNumber, leftNumStrEn, itemname));
            } else if (param.Type == ActionCallBackUpdate.Update_cb_function) {
                InputNumber(item, 3);
            }
        }, exchangeShopList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, exchangeUIWrapContent, GesturesElementControl.GEC_LR_SKIP);

        // Bubble balance entry; its id is kept so it is removed together with the exchange entry.
        paopaoMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                if(PlatformAdaptManage.GetInstance.UseEnglish) {
                    cb.SoundString = string.Format("You currently have {0} Bubbles", transform.Find("Bg/ExchangeLayer/CurCoinBg/CurCoin").GetComponent<Text>().text);
                } else {
                    cb.SoundString = string.Format("您当前拥有泡泡{0}", transform.Find("Bg/ExchangeLayer/CurCoinBg/CurCoin").GetComponent<Text>().text);
                }
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/ExchangeLayer/CurCoinBg"));

        // These three entries are bound to the recharge, auction and VIP buttons and carry only
        // spoken text.
        CreateMainMenuElement("充值", "Recharge", GesturesActionType.AT_SOUNDTEXT,null, ScreenArea.Screen_PartI,
            null, transform.Find("Bg/RechargeBtn").GetComponent<Button>(),GesturesElementControl.GEC_NONE);
        CreateMainMenuElement("拍卖行，每天16点到22点开放", "Auction House, open daily from 16:00 to 22:00", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI,
            null, transform.Find("Bg/AuctionBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE);
        CreateMainMenuElement("会员", "VIP", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI,
            null, transform.Find("Bg/VipBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE);
        // Empty container for the category entries that UpdateShopListShow fills. The tab entries
        // jump here at position 0.
        sortListMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI
            , null, null, GesturesElementControl.GEC_LR_SKIP);
        // Immortal Stone goods over xianshiShopList. A down gesture returns to the category menu
        // at its current position, and activation buys with type 1, the path with the gift option.
        xianshiListMenuId = CreateMainDynamicElement("仙石商品", "Immortal Stone Goods", (param) => {
            var item = xianshiShopList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText) {
                string itemdec = HomeItemData.GetInstance.GetItemName(item.ItemID);
                string itemname = HomeItemData.GetInstance.GetItemDec(item.ItemID);
                string leftNumStr = "", leftNumStrEn = "";
                if (item.CanBuyNum != byte.MaxValue) {
                    leftNumStr = "，今日还可购买数量" + item.CanBuyNum.ToString();
                    leftNumStrEn = ", remaining daily quantity " + item.CanBuyNum.ToString();
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，价格{1}仙石{2}，{3}", itemdec, item.MoneyNumber, leftNumStr, itemname), string.Format("{0}, Price {1} Immortal Stones{2}, {3}", itemdec, item.MoneyNumber, leftNumStrEn, itemname));
            } else if (param.Type == ActionCallBackUpdate.Update_cb_function) {
                InputNumber(item, 1);
            } else if (param.Type == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(sortListMenuId, GetCurrentSound(sortListMenuId));
            }
        }, xianshiShopList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, xianshiUIWrapContent, GesturesElementControl.GEC_LR_SKIP);
        // Spirit Stone goods over lingshiShopList, with the same gestures, buying with type 2.
        lingshiListMenuId = CreateMainDynamicElement("灵石商品", "Spirit Stone Goods", (param) => {
            var item = lingshiShopList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText) {
                string itemdec = HomeItemData.GetInstance.GetItemName(item.ItemID);
                string itemname = HomeItemData.GetInstance.GetItemDec(item.ItemID);
                string leftNumStr = "", leftNumStrEn = "";
                if (item.CanBuyNum != byte.MaxValue) {
                    leftNumStr = "，今日还可购买数量" + item.CanBuyNum.ToString();
                    leftNumStrEn = ", remaining daily quantity " + item.CanBuyNum.ToString();
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，价格{1}灵石{2}，{3}", itemdec, item.MoneyNumber, leftNumStr, itemname), string.Format("{0}, Price {1} Spirit Stones{2}, {3}", itemdec, item.MoneyNumber, leftNumStrEn, itemname));
            } else if (param.Type == ActionCallBackUpdate.Update_cb_function) {
                InputNumber(item, 2);
            } else if (param.Type == ActionCallBackUpdate.Update_cb_DownAction) {
                JumpToLayer(sortListMenuId, GetCurrentSound(sortListMenuId));
            }
        }, lingshiShopList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, lingshiUIWrapContent, GesturesElementControl.GEC_LR_SKIP);
    }
}
