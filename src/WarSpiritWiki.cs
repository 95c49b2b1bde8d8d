/*
 * Builds a browsable catalogue of the items with ids 1 to 48, grouped by star grade. Init groups
 * the ids by GetItemStar into starList and StarDict, then fills the title warp list with one entry
 * per grade. Selecting a grade sets nowStar, copies that grade's ids into WarSpritList and
 * rebuilds the content list. Selecting an item writes its description lines into the children of
 * Wiki/decBG. AddComponentTts mirrors these three levels as spoken gesture menus that jump between
 * layers, and callbacks on both paths index StarDict[nowStar], so a grade must be chosen before
 * items or details are used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WarSpiritWiki : GameBase
{
    /// <summary>
    /// Distinct grades in the order they are first met while scanning ids; an entry's position is
    /// the dataIndex used by both the title list and the grade menu.
    /// </summary>
    private List<byte> starList = new List<byte>();
    /// <summary>
    /// Maps each grade to its ids in ascending order: if ids 1 and 3 are grade 2 and id 2 is grade
    /// 1, starList is [2,1] and StarDict[2] is [1,3].
    /// </summary>
    private Dictionary<int,List<ushort>> StarDict = new Dictionary<int, List<ushort>>();

    private List<Toggle> toggleTileList = new List<Toggle>();
    /// <summary>
    /// The same list instance is handed to the spoken item menu, so a grade click clears and
    /// refills it rather than replacing it.
    /// </summary>
    private List<ushort> WarSpritList = new List<ushort>();
    /// <summary>
    /// Stays -1 until a grade is chosen, and -1 is never a key in StarDict.
    /// </summary>
    private int nowStar = -1;

    public override void Init()
    {
        UIWarpContent titleContent = transform.Find("Wiki/Suit/Viewport").GetComponent<UIWarpContent>();
        UIWarpContent contentWarp = transform.Find("Wiki/Content/Viewport").GetComponent<UIWarpContent>();
        titleContent.onInitializeItem = OnInitTitleItem;
        contentWarp.onInitializeItem = OnInitGuideItem;

        transform.Find("Wiki/CloseBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("Wiki/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate()
        {
            Destroy(gameObject);
        });

        
        WarSpiritData data = WarSpiritData.GetInstance;
        List<ushort> temp = new List<ushort>();
        // temp is either a fresh list just registered in StarDict or that grade's existing list,
        // so every Add lands in the grade's entry.
        for (ushort i = 1; i < 49; i++)
        {
            byte star = data.GetItemStar(i);
            if (!starList.Contains(star))
            {
                starList.Add(star);
                temp = new List<ushort>();
                StarDict.Add(star,temp);
            }
            else
            {
                temp = StarDict[star];
            }
            temp.Add(i);
        }
        
        // Only the title list is filled here; the content list stays empty until a grade is
        // selected.
        titleContent.Init(starList.Count,0);
    }
    private void OnInitTitleItem(GameObject go, int dataIndex)
    {
        // Toggles are collected as title items are initialized so that a grade click can reset
        // them all.
        toggleTileList.Add(go.GetComponent<Toggle>());
        go.transform.Find("Text").GetComponent<Text>().text = WarSpiritData.GetInstance.ToItemStar(starList[dataIndex]);
        go.GetComponent<EXUI>().onClick.AddListener(delegate()
        {
            OnTitleItemClick(dataIndex);
        });
    }
    private void OnTitleItemClick(int index)
    {
        // The byte grade is widened to int so it can key StarDict.
        nowStar = starList[index];
        UIWarpContent contentWarp = transform.Find("Wiki/Content/Viewport").GetComponent<UIWarpContent>();
        
        WarSpritList.Clear();
        WarSpritList.AddRange(StarDict[nowStar]);
            
        // Clearing before Init rebuilds the content list with the new count, and its items are
        // filled through OnInitGuideItem.
        contentWarp.ClearAll();
        contentWarp.Init(StarDict[nowStar].Count,0);
        foreach (var t in toggleTileList)
        {
            t.isOn = false;
        }
    }
    private void OnInitGuideItem(GameObject go, int dataIndex)
    {
        ushort id = StarDict[nowStar][dataIndex];
        Image icon = go.transform.Find("Icon").GetComponent<Image>();
        Text name = go.transform.Find("Name").GetComponent<Text>();
        Text value = go.transform.Find("Value").GetComponent<Text>();
        WarSpiritData data = WarSpiritData.GetInstance;
        // The sprite is loaded by id under Icon/JySpirit and assigned to the icon only when the
        // callback fires.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySpirit", id.ToString(), (Object obj) =>
        {
            icon.sprite = (Sprite)obj;
        });
        var name1 = data.GetItemName(id);
        name.text = name1;
        // Shows the item's type and grade as text, separated by a colon.
        value.text = $"{data.ToItemType(data.GetItemType(id))}:{data.ToItemStar(data.GetItemStar(id))}";
        go.GetComponent<EXUI>().onClick.AddListener(delegate ()
        {
            OnWarSpiritClick(dataIndex); 
            PlayTextSound($"已选择{name1}",$"Selected {name1}");
        });
    }

    private void OnWarSpiritClick(int dataIndex)
    {
        ushort id = StarDict[nowStar][dataIndex];
        string[] wikiDec = WarSpiritData.GetInstance.GetWikiDec(id);

        Transform desTrans =transform.Find("Wiki/decBG");
        // Writes as many lines as there are both children and description entries; any further
        // children keep their earlier text.
        for (int i = 0; i < desTrans.childCount; i++)
        {
            if (i >= wikiDec.Length)
            {
                break;
            }
            desTrans.GetChild(i).GetComponent<Text>().text = wikiDec[i];
        }
    }

    public override void AddComponentTts()
    {
        // Both ids start at 0 and are assigned after the callbacks are created; the callbacks
        // capture the variables, so they read the real ids when invoked.
        int part2DetailMenuId = 0;
        int DesMenuId = 0;
        CreateMainDynamicElement("品阶", "Grade",
            new DynamicGestures.DynamicGesturesCallback((param) =>
            {
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    // param.Index is a position in starList, matching the title list's dataIndex.
                    var star = WarSpiritData.GetInstance.ToItemStar(starList[param.Index]);
                    PlatformAdaptManage.GetInstance.PlayTextSound($"{star}、点击浏览所有该品阶战灵",$"{star}, click to view all War Spirits of this grade");
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    OnTitleItemClick(param.Index);
                    // After the grade is selected, focus moves to the item layer.
                    JumpToLayer(part2DetailMenuId,-1,ScreenArea.Screen_PartI,true);
                }
            }),
            starList, ScreenArea.Screen_PartI,
            type: GesturesActionType.AT_CALLBACKTEXT,
            UIObject: transform.Find("Wiki/Suit/Viewport").GetComponent<UIWarpContent>());
        part2DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null, null);
        int part3DetailMenuId = CreateDynamicElement(part2DetailMenuId, "战灵", "War Spirit",
            new DynamicGestures.DynamicGesturesCallback((param) =>
            {
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    // Relies on nowStar having been set by a grade selection before this layer is
                    // entered.
                    ushort id = StarDict[nowStar][param.Index];
                    var name = WarSpiritData.GetInstance.GetItemName(id);
                    PlatformAdaptManage.GetInstance.PlayTextSound($"{name}、点击浏览战灵详情",$"{name}, click to view War Spirit details");
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    OnWarSpiritClick(param.Index);
                    JumpToLayer(DesMenuId,-1,ScreenArea.Screen_PartI,true);
                }
            }), WarSpritList, ScreenArea.Screen_PartI,
            type: GesturesActionType.AT_CALLBACKTEXT,
            UIObject: transform.Find("Wiki/Content/Viewport").GetComponent<UIWarpContent>());
        DesMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP, null, null);
        Transform desTrans = transform.Find("Wiki/decBG");
        // One spoken element per description Text child; each reads its text when the callback
        // runs, so it reflects the latest OnWarSpiritClick.
        for (int i = 0; i < desTrans.childCount; i++)
        {
            Text txt = desTrans.GetChild(i).GetComponent<Text>();
            CreateMenuElement(DesMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
                callBack: delegate(ref GesturesCb cb)
                {
                    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                    {
                        cb.SoundString = txt.text;
                    }
                    else
                    {
                        // Any update other than a sound request returns to the item layer at its
                        // current sound position.
                        JumpToLayer(part3DetailMenuId, GetCurrentSound(part3DetailMenuId, ScreenArea.Screen_PartI),ScreenArea.Screen_PartI,true);
                    }
                }, 
                UIObject: txt);
        }
    }
}
