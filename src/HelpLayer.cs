/*
 * Shows a help tree from HelpData as a scrolling list of titles under the current node curId,
 * where 0 is the root. Choosing a title with content fills contentRoot with one text item per
 * entry and speaks it. Choosing one with no content but with children descends: it refills
 * titleList, rebuilds the list and shows the back button, which climbs to the parent and hides
 * itself at the root. A finger-down gesture backs out of the content, then up the tree, then
 * closes the layer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HelpLayer : GameBase
{
    [SerializeField]
    private Button closeBtn;
    [SerializeField]
    private Button backBtn;
    [SerializeField]
    private GameObject contentItem;
    [SerializeField]
    private Transform contentRoot;
    /// <summary>
    /// Id of the node whose children are listed; 0 is the root, and the back button is shown only
    /// below it.
    /// </summary>
    int curId = 0;

    /// <summary>
    /// Ids of the titles currently listed, indexed by the scroll item's data index; later levels
    /// refill it in place instead of reassigning it.
    /// </summary>
    List<int> titleList;
    List<string> contentList;

    //区分空间
    UIWarpContent titleListUIWarpContent;
    int titleListMenuId;
    int contentMenuId;

    public override void Init()
    {
        closeBtn.onClick.AddListener(() =>
        {
            GameObject.Destroy(gameObject);
        });

        backBtn.onClick.AddListener(() =>
        {
            // Moves curId to the parent; the list is rebuilt only when that parent has children.
            curId = HelpData.GetInstance.GetLastId(curId);
            if (curId == 0)
                backBtn.gameObject.SetActive(false);
            var list = HelpData.GetInstance.GetChildIdList(curId);
            if(list.Count > 0)
            {
                titleList.Clear();
                foreach (var item in list)
                {
                    titleList.Add(item);
                }
                titleListUIWarpContent.ClearAll();
                titleListUIWarpContent.Init(titleList.Count, 0);
                // After rebuilding, the list scrolls to the first item and screen-reader focus
                // moves to it.
                titleListUIWarpContent.setScrollItem(0, GesturesDirection.GD_RIGHT );
                JumpToLayer(titleListMenuId, 0, ScreenArea.Screen_PartI);
            }
        });

        titleList = HelpData.GetInstance.GetChildIdList(0);
        titleListUIWarpContent = transform.Find("Bg/Title/Viewport").GetComponent<UIWarpContent>();
        // Items are created and recycled through this callback, so it is set before Init builds
        // them.
        titleListUIWarpContent.onInitializeItem = OnInitTitleListItem;
        titleListUIWarpContent.Init(titleList.Count, 0);
    }

    void OnInitTitleListItem(GameObject go, int dataIndex)
    {
        go.transform.Find("Text").GetComponent<Text>().text = HelpData.GetInstance.GetTitle(titleList[dataIndex]);
        go.GetComponent<Toggle>().group = go.transform.parent.GetComponent<ToggleGroup>();
        var exui = go.GetComponent<EXUI>();
        // Scroll items are reused for different data indices, so old listeners are removed first;
        // otherwise one click would run several handlers.
        exui.onClick.RemoveAllListeners();
        exui.onClick.AddListener(() =>
        {
            string[] conList = HelpData.GetInstance.GetContent(titleList[dataIndex]);
            // Null content marks a branch node, which descends only if it has children; a node
            // with neither does nothing.
            if (conList == null)
            {
                var list = HelpData.GetInstance.GetChildIdList(titleList[dataIndex]);
                if (list.Count > 0)
                {
                    backBtn.gameObject.SetActive(true);
                    curId = titleList[dataIndex];
                    titleList.Clear();
                    foreach (var item in list)
                    {
                        titleList.Add(item);
                    }
                    titleListUIWarpContent.ClearAll();
                    titleListUIWarpContent.Init(titleList.Count, 0);
                    titleListUIWarpContent.setScrollItem(0, GesturesDirection.GD_RIGHT);
                    JumpToLayer(titleListMenuId, 0, ScreenArea.Screen_PartI);
                }
            }
            else
            {
                // Clears the old screen-reader elements and the old content objects before the new
                // entries are added.
                DelAllChildElement(contentMenuId, ScreenArea.Screen_PartI);
                int i;
                for (i = 0; i < contentRoot.childCount; i++)
                {
                    GameObject.Destroy(contentRoot.GetChild(i).gameObject);
                }
                foreach (var item in conList)
                {
                    // Each entry gets its own element, which speaks the entry text after passing
                    // it through GetRichTextString.
                    string content = item;
                    var it = GameObject.Instantiate(contentItem, contentRoot).GetComponent<Text>();
                    it.text = content;
                    CreateMenuElement(contentMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
                    {
                        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                        {
                            cb.SoundString = GlobalMethod.GetRichTextString(content);
                        }
                    }, ScreenArea.Screen_PartI, null, it);
                }
                // Focus moves into the content, and the node's TTS text is spoken first.
                JumpToLayer(contentMenuId, -1, ScreenArea.Screen_PartI);
                PlatformAdaptManage.GetInstance.PlayTextSound(HelpData.GetInstance.GetContentTts(titleList[dataIndex]), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
            }
        });
    }


    public override void AddComponentTts()
    {
        // Dynamic element over titleList: focusing an index speaks its title, and activating it
        // selects the matching ScrollItem toggle and runs the same click handler as a tap.
        titleListMenuId = CreateMainDynamicElement("", "", (param) =>
            {
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound(HelpData.GetInstance.GetTitle(titleList[param.Index]), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function)
                {
                    var child = titleListUIWarpContent.transform.Find(string.Format("Content/ScrollItem{0}", param.Index));
                    child.GetComponent<Toggle>().isOn = true;
                    child.GetComponent<EXUI>().onClick.Invoke();
                }
            }, titleList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, titleListUIWarpContent);
        // Container element that the content entries are added to.
        contentMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        JumpToLayer(titleListMenuId, -1, ScreenArea.Screen_PartI);
    }

    /// <summary>
    /// Back gesture: leave the content for the title list, otherwise go up one level if the back
    /// button is showing, otherwise close.
    /// </summary>
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back");
        if(IsFocusBelongToParent(contentMenuId, ScreenArea.Screen_PartI))
        {
            JumpToLayer(titleListMenuId, -1, ScreenArea.Screen_PartI);
        }
        else if(backBtn.gameObject.activeInHierarchy)
        {
            backBtn.onClick.Invoke();
        }
        else
            GameObject.Destroy(gameObject);
    }
}
