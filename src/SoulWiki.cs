/*
 * Builds a browsable wiki of life souls: ids 14101 to 14200 are grouped into five levels of twenty
 * each, and a list of level rows drives a second list holding the chosen level's souls. Clicking a
 * level, by touch or through the gesture menu, sets nowStar, refills WarSpritList and rebuilds the
 * content list, whose row callback reads StarDict[nowStar]. Clicking a soul writes its name and
 * description into the decBG text children. AddComponentTts mirrors this as three nested gesture
 * layers: levels, then the souls of one level, then the description lines.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoulWiki : GameBase
{
    /// <summary>
    /// Display order of the level rows, highest first, so row index 0 means level 5. Both the title
    /// list and the level gesture menu index into it.
    /// </summary>
    private List<byte> starList = new List<byte>() { 5, 4, 3, 2, 1 };
    /// <summary>
    /// Maps each level number to its soul item ids and is filled once in Init.
    /// </summary>
    private Dictionary<int, List<ushort>> StarDict = new Dictionary<int, List<ushort>>();
    /// <summary>
    /// Collects every title row's Toggle as rows are initialized, so OnTitleItemClick can walk the
    /// list and turn the others off.
    /// </summary>
    private List<Toggle> toggleTileList = new List<Toggle>();
    /// <summary>
    /// Holds the selected level's ids and is refilled in place, so it stays the same list object
    /// that AddComponentTts hands to the soul gesture element.
    /// </summary>
    private List<ushort> WarSpritList = new List<ushort>();
    /// <summary>
    /// Holds the selected level and stays -1 until a level is clicked. The content list is only
    /// initialized after it is set, because its row callback indexes StarDict with it.
    /// </summary>
    private int nowStar = -1;

    public override void Init()
    {
        UIWarpContent suitWarpContent = transform.Find("Wiki/Suit/Viewport").GetComponent<UIWarpContent>();
        UIWarpContent contentWarpContent = transform.Find("Wiki/Content/Viewport").GetComponent<UIWarpContent>();
        suitWarpContent.onInitializeItem = OnInitTitleItem;
        contentWarpContent.onInitializeItem = OnInitGuideItem;


        transform.Find("Wiki/CloseBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("Wiki/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });

        // Each block of 20 consecutive ids forms one level: 14101 gives ((14100 % 100) / 20) + 1 =
        // 1, 14121 gives 2, and 14200 gives (99 / 20) + 1 = 5.
        for (ushort i = 14101; i <= 14200; i++)
        {
            byte star = (byte) ((((i - 1) % 100) / 20) + 1);
            List<ushort> list;
            if (!StarDict.ContainsKey(star))
            {
                list = new List<ushort>();
                StarDict.Add(star, list);
            }
            else
            {
                list = StarDict[star];
            }
            list.Add(i);
        }
        // Only the level list is built here; the soul list waits until a level is chosen.
        suitWarpContent.Init(starList.Count, 0);
    }

    private void OnInitTitleItem(GameObject go, int dataIndex)
    {
        // The toggle is appended each time this row callback runs.
        toggleTileList.Add(go.GetComponent<Toggle>());
        Text title = go.transform.Find("Text").GetComponent<Text>();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            title.text = starList[dataIndex] + " Level Life Soul";
        }
        else
        {
            title.text = starList[dataIndex] + "级命魂";
        }
        // Old listeners are cleared first, so a reused row runs only its current click handler.
        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        go.GetComponent<EXUI>().onClick.AddListener(() => { OnTitleItemClick(dataIndex); });
    }

    private void OnTitleItemClick(int index)
    {
        // The row index maps through starList, so index 0 selects level 5.
        nowStar = starList[index];
        UIWarpContent contentWarpContent = transform.Find("Wiki/Content/Viewport").GetComponent<UIWarpContent>();
        WarSpritList.Clear();
        WarSpritList.AddRange(StarDict[nowStar]);
        // Old rows are cleared before the list is rebuilt with the new level's count, which is 20
        // for every level here.
        contentWarpContent.ClearAll();
        contentWarpContent.Init(StarDict[nowStar].Count, 0);
        // Turns off every collected toggle except the one whose game object is
        // GesturesBaseLayer.go.
        foreach (var toggle in toggleTileList)
        {
            if (toggle.gameObject != GesturesBaseLayer.go)
            {
                toggle.isOn = false;
            }
        }
    }


    private void OnInitGuideItem(GameObject go, int dataIndex)
    {
        // Relies on nowStar having been set by OnTitleItemClick before this list was initialized.
        var warSpirit = StarDict[nowStar][dataIndex];
        var icon = go.transform.Find("Icon").GetComponent<Image>();
        var name = go.transform.Find("Name").GetComponent<Text>();
        var value = go.transform.Find("Value").GetComponent<Text>();
        var homeData = HomeItemData.GetInstance;
        // The icon loads asynchronously, and the callback assigns it to this row's Image once it
        // arrives.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", homeData.GetItemIcon(warSpirit).ToString(), (obj) =>
        {
            icon.sprite = obj as Sprite;
        });
        var txt = homeData.GetItemName(warSpirit);
        name.text = txt;
        // Replaces the word 增加 in the description with a plus sign before it is shown.
        value.text = SoulAttributeData.GetInstance.GetSoulDec(warSpirit).Replace("增加","+");
        // Old listeners are cleared first, so a recycled row runs only its current click handler.
        go.GetComponent<EXUI>().onClick.RemoveAllListeners();
        go.GetComponent<EXUI>().onClick.AddListener(() =>
        {
            OnWarSpiritClick(dataIndex);
            PlayTextSound($"已选择{txt}", $"Selected {txt}");
        });
    }

    private void OnWarSpiritClick(int dataIndex)
    {

        var warSpirit = StarDict[nowStar][dataIndex];
        var args = new string[] { HomeItemData.GetInstance.GetItemName(warSpirit), HomeItemData.GetInstance.GetItemDec(warSpirit) };
        var txtList = transform.Find("Wiki/decBG");

        // Fills at most two children, the name first and then the description; any further
        // children keep their old text.
        for (int i = 0; i < txtList.childCount; i++)
        {
            if (i >= args.Length)
            {
                break;
            }
            var txt = txtList.GetChild(i).GetComponent<Text>();
            txt.text = args[i];
        }
    }

    public override void AddComponentTts()
    {
        // These are declared before the lambdas that use them. The closures capture the variables
        // themselves, so a callback reads the ids that are assigned to them further down.
        var part2DetailMenuId = 0;
        var DesMenuId = 0;
        var part3DetailMenuId = CreateMainDynamicElement("命魂等级", "Life Soul Level",
            (param) =>
            {
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound($"{starList[param.Index]}级命魂，点击浏览所有该等级命魂", $"{starList[param.Index]} Level Life Soul, click to browse all Life Souls of this level");
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    OnTitleItemClick(param.Index);
                    // After selecting the level, moves to the layer that holds that level's soul
                    // list.
                    JumpToLayer(part2DetailMenuId);
                }
            }, starList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null,
            transform.Find("Wiki/Suit/Viewport").GetComponent<UIWarpContent>());
        part2DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        

        var part4DetailMenuId = CreateDynamicElement(part2DetailMenuId, "命魂", "Life Soul",
            (param) =>
            {
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    var warSpirit = StarDict[nowStar][param.Index];
                    PlatformAdaptManage.GetInstance.PlayTextSound($"{HomeItemData.GetInstance.GetItemName(warSpirit)}，{SoulAttributeData.GetInstance.GetSoulDec(warSpirit)}", $"{HomeItemData.GetInstance.GetItemName(warSpirit)}, {SoulAttributeData.GetInstance.GetSoulDec(warSpirit)}");
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    OnWarSpiritClick(param.Index);
                    // Shows the soul's name and description, then moves to the layer that reads
                    // those lines.
                    JumpToLayer(DesMenuId);
                }
            }, WarSpritList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null,
            transform.Find("Wiki/Content/Viewport").GetComponent<UIWarpContent>());
        DesMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);



        var txtList = transform.Find("Wiki/decBG");

        // Adds one menu element per decBG child, each reading its Text aloud. Any other callback
        // type returns to the soul list at its current sound.
        for (int i = 0; i < txtList.childCount; i++)
        {
            var text = txtList.GetChild(i).GetComponent<Text>();
            CreateMenuElement(DesMenuId, "","", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    PlayTextSound(text.text, null);
                }
                else
                {
                    JumpToLayer(part4DetailMenuId, GetCurrentSound(part4DetailMenuId, ScreenArea.Screen_PartI));
                }
            }, ScreenArea.Screen_PartI, null, text);
        }


        
    }

}
