/*
 * Downloads and shows announcements. Init fetches an index of titles and lists them as toggle
 * rows, with a fixed latest entry placed first. Selecting a row downloads that notice, splits it
 * into lines, and builds one text object and one spoken element per line under the content menu.
 * The back gesture returns from the content to the title list, or closes the layer when focus is
 * already on the titles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class GongGaoLayer : GameBase
{
    [SerializeField]
    private Button closeButton;    // 关闭按钮
    [SerializeField]
    private GameObject contentItem; // 正文模板
    [SerializeField]
    private Transform contentRoot;  // 公告详情菜单容器

    /// <summary>
    /// Entry 0 is the fixed latest label; the rest are lines of the index file and double as notice
    /// file names.
    /// </summary>
    private List<string> titleList;   // 公告目录列表
    private UIWarpContent titleListUIWarpContent; // 左侧目录应用

    /// <summary>
    /// Both menu ids are assigned in AddComponentTts; notice lines are added under contentMenuId.
    /// </summary>
    private int titleListMenuId;
    private int contentMenuId;

    public override void Init()
    {
        closeButton.onClick.AddListener(delegate ()
        {
            Destroy(gameObject);
        });

        titleList = new List<string>();

        // onInitializeItem must be set before GetHistory calls Init on the list.
        titleListUIWarpContent = transform.Find("Bg/Title/Viewport").GetComponent<UIWarpContent>();
        titleListUIWarpContent.onInitializeItem = OnInitTitleListItem;

        StartCoroutine(GetHistory());
    }

    private void OnInitTitleListItem(GameObject go, int dataIndex)
    {
        go.transform.Find("Text").GetComponent<Text>().text = titleList[dataIndex];
        var toggle = go.GetComponent<Toggle>();
        // Rows share the parent's ToggleGroup, so only one title is selected at a time.
        toggle.group = go.transform.parent.GetComponent<ToggleGroup>();
        var exui = go.GetComponent<EXUI>();
        exui.onClick.RemoveAllListeners();
        exui.onClick.AddListener(delegate ()
        {
            GetNotice(dataIndex);
        });
    }

    private IEnumerator GetHistory()
    {
        string url = "https://notice-cdn.example/lyxl2/Win/history.txt";
        WWW backup = new WWW(url);
        yield return backup;
        // On failure a message is shown and the title list stays empty.
        if (null != backup.error)
        {
            Msg("获取公告失败", "Failed to get notice");
            yield break;
        }
        string res = backup.text;
        // The fixed entry is added only after a successful download.
        titleList.Add(PlatformAdaptManage.GetInstance.UseEnglish ? "Latest notice" : "最新公告");
        foreach (var title in res.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            titleList.Add(title);
        }
        titleListUIWarpContent.Init(titleList.Count, 0);
    }

    private IEnumerator StartGetNotice(int id)
    {
        string filename = titleList[id];
        // Entry 0 loads a fixed file name instead of its displayed label.
        if (id == 0)
        {
            filename = "notice";
        }
        string url = string.Format("https://notice-cdn.example/lyxl2/Win/{0}.txt", filename);
        WWW backup = new WWW(url);
        yield return backup;
        if (null != backup.error)
        {
            Msg("获取公告失败", "Failed to get notice");
            yield break;
        }
        string res = backup.text;
        // The part before the first ★ is used for Chinese and the part after the last ★ for
        // English; without a ★ both use the whole text.
        string[] content = res.Split('★');
        string noticeText;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            noticeText = content[content.Length - 1];
        }
        else
        {
            noticeText = content[0];
        }
        // The previous notice's spoken elements and text objects are removed before the new ones
        // are built.
        DelAllChildElement(contentMenuId, ScreenArea.Screen_PartI);
        for (int i = 0; i < contentRoot.childCount; i++)
        {
            Destroy(contentRoot.GetChild(i).gameObject);
        }
        string[] lines = noticeText.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            // Copied per iteration so each element's callback speaks its own line.
            string str = lines[i];
            var appText = GameObject.Instantiate(contentItem, contentRoot).GetComponent<Text>();
            appText.text = str;
            CreateMenuElement(contentMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    cb.SoundString = GlobalMethod.GetRichTextString(str);
                }
            }, ScreenArea.Screen_PartI, null, appText, default(GesturesElementControl), null, null);
        }
        // Moves focus into the notice content after it is built.
        JumpToLayer(contentMenuId, -1, ScreenArea.Screen_PartI);
    }

    private void GetNotice(int id)
    {
        StartCoroutine(StartGetNotice(id));
    }

    public override void AddComponentTts()
    {
        titleListMenuId = CreateMainDynamicElement("", "", delegate (DGCallbackParams param) {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(titleList[param.Index]);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // Finds the row by its ScrollItem name, selects it and invokes the same click a
                // touch would, so loading still goes through GetNotice.
                var goTrans = titleListUIWarpContent.transform.Find(string.Format("Content/ScrollItem{0}", param.Index));
                goTrans.GetComponent<Toggle>().isOn = true;
                goTrans.GetComponent<EXUI>().onClick.Invoke();
            }
        }, titleList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, titleListUIWarpContent, default(GesturesElementControl), null, null);

        // Starts as an empty container that StartGetNotice fills with one element per line.
        contentMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI,
            null, null, GesturesElementControl.GEC_LR_SKIP, null, null);
        JumpToLayer(titleListMenuId, -1, ScreenArea.Screen_PartI);
    }

    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back");
        // If focus is inside the content, the back gesture returns to the title list; otherwise it
        // closes the layer.
        if(IsFocusBelongToParent(contentMenuId, ScreenArea.Screen_PartI))
        {
            JumpToLayer(titleListMenuId, -1, ScreenArea.Screen_PartI);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
