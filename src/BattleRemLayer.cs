/*
 * Shows battle records, merging the in-memory list from Global.GetInstance.Fairyland with records
 * saved as .btr files under GameEnvironment.GameRootPath. Init builds battleRemList and a
 * UIWarpContent title list. Clicking a title sets curIndex, which every button handler reads, and
 * fills the content pane with one Text per line of the record. Handlers replay, share, upload,
 * copy, save to disk or delete the selected record. AddComponentTts and the gesture overrides give
 * spoken, gesture-driven access, and two-finger swipes jump between round headers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ZyGames.Framework.Common.Serialization;

public class BattleRemLayer : GameBase
{
    [SerializeField] private Button closeBtn;
    [SerializeField] private GameObject contentItem;
    [SerializeField] private Transform contentRoot;

    /// <summary>
    /// The first entries are a copy of the global list in the same order, and disk saves follow.
    /// Init and OnDelete both depend on that shared order.
    /// </summary>
    private List<GlobalHome.BattleRemItem> battleRemList = new List<GlobalHome.BattleRemItem>();
    private UIWarpContent titleListUIWarpContent;
    /// <summary>
    /// Index into battleRemList of the selected record; -1 means nothing is selected, and every
    /// action handler then returns without doing anything.
    /// </summary>
    private int curIndex = -1;
    private int titleListMenuId;
    private int contentMenuId;

    /// <summary>
    /// Lines of the selected record's content, or null when nothing is shown; the two-finger
    /// handlers do nothing while it is null.
    /// </summary>
    private string[] contentArray;
    /// <summary>
    /// Round last reached by two-finger swipes; it starts at 0, the record's opening lines.
    /// </summary>
    private byte curRound;
    /// <summary>
    /// Highest round a right swipe may reach. It starts at 255, the byte maximum, and is lowered
    /// once a search runs past the last round header.
    /// </summary>
    private byte maxRound;

    public override void Init()
    {
        closeBtn.onClick.AddListener(() => Destroy(gameObject));
        transform.Find("Bg/ReplayBtn").GetComponent<Button>().onClick.AddListener(OnReplay);
        transform.Find("Bg/ShareBtn").GetComponent<Button>().onClick.AddListener(OnShare);
        transform.Find("Bg/UploadBtn").GetComponent<Button>().onClick.AddListener(OnUpload);
        transform.Find("Bg/CopyBtn").GetComponent<Button>().onClick.AddListener(OnCopy);
        transform.Find("Bg/AllBtn").GetComponent<Button>().onClick.AddListener(OnAll);
        transform.Find("Bg/SaveBtn").GetComponent<Button>().onClick.AddListener(OnSave);
        transform.Find("Bg/DeleteBtn").GetComponent<Button>().onClick.AddListener(OnDelete);

        // Global records go first, so indices 0..n-1 of both lists refer to the same records until
        // the merge below removes any.
        battleRemList.AddRange(Global.GetInstance.Fairyland.battleRemList);
        var localSaves = new List<GlobalHome.BattleRemItemLocalSave>();
        string dirPath = GameEnvironment.GameRootPath + "BattleRem";
        if (Directory.Exists(dirPath))
        {
            foreach (var file in Directory.GetFiles(dirPath, "*.btr"))
            {
                // A file that cannot be read or deserialized is skipped silently, so one bad file
                // does not stop the rest from loading.
                try
                {
                    var localSave =
                        ProtoBufUtils.Deserialize<GlobalHome.BattleRemItemLocalSave>(File.ReadAllBytes(file));
                    localSave.file = file;
                    localSaves.Add(localSave);
                }
                catch
                {
                    // ignored
                }
            }

            // Newest saveTime first, so the most recently saved records appear directly after the
            // global entries.
            localSaves = localSaves.OrderByDescending(x => x.saveTime).ToList();
            foreach (var battleRemLocalSave in localSaves)
            {
                try
                {
                    var battleRem = new GlobalHome.BattleRemItem
                    {
                        startPack = battleRemLocalSave.startPack,
                        roundPackList = battleRemLocalSave.roundPackList,
                        content = battleRemLocalSave.content,
                        title = battleRemLocalSave.title,
                        file = battleRemLocalSave.file
                    };
                    battleRemList.Add(battleRem);
                    // If a global record has already been saved to this file, the copy from disk
                    // replaces it. The global entry is removed from both lists at the same index,
                    // which works because battleRemList began as a copy of the global list. The
                    // entry just built from the file stays at the end.
                    int index = Global.GetInstance.Fairyland.battleRemList.FindIndex(x =>
                        x.file == battleRemLocalSave.file);
                    if (index >= 0)
                    {
                        Global.GetInstance.Fairyland.battleRemList.RemoveAt(index);
                        battleRemList.RemoveAt(index);
                    }
                }
                catch
                {
                    // ignored
                }
            }
        }

        titleListUIWarpContent = transform.Find("Bg/Title/Viewport").GetComponent<UIWarpContent>();
        titleListUIWarpContent.onInitializeItem = OnInitTitleListItem;
        // The title list's item count is fixed here from the merged list; later removals go
        // through DelItem.
        titleListUIWarpContent.Init(battleRemList.Count);
    }

    /// <summary>
    /// Replays the selected record in a battle layer. It refuses during a battle, while CurMapId is
    /// not 255, or while in a team without being captain. The layer closes only after the battle
    /// has loaded.
    /// </summary>
    private void OnReplay()
    {
        if (curIndex == -1 || GameEnvironment.GetInstance.isInBattle)
            return;
        if (Global.GetInstance.Fairyland.CurMapId != 255)
        {
            Msg("只能在家园内进行战斗回放", "Can only replay battles within the home", true);
            return;
        }

        if (Global.GetInstance.Fairyland.IsInTeam && !Global.GetInstance.Fairyland.IsCaptain)
        {
            Msg(186, true);
            return;
        }

        var battleRem = battleRemList[curIndex];
        GameEnvironment.GetInstance.LoadBattle(battleLayer =>
        {
            battleLayer.Replay(battleRem.startPack, battleRem.roundPackList, 1);
            Destroy(gameObject);
        });
    }

    private void OnCopy()
    {
        if (curIndex == -1)
            return;
        var battleRem = battleRemList[curIndex];
        // Copies the record's plain text, stripped of rich-text markup, with each '、' replaced by
        // a line break.
        PlatformAdaptManage.GetInstance.CopyToClipboard(GlobalMethod
            .GetRichTextString(battleRem.content).Replace('、', '\n'));
        Msg("战斗记录已复制到剪贴板", "The battle record has been copied to the clipboard", true);
    }

    private void OnShare()
    {
        if (curIndex == -1)
            return;
        var battleRem = battleRemList[curIndex];
        // Builds a channel chooser. The first option passes 0 to ChatEnc.ShareBattle and the
        // second passes 1.
        CreateMakeSelect(ms =>
        {
            ms.SetContent("请选择分享到哪个聊天频道", "Please choose which chat channel to share on");
            ms.AddOption("帮派", () =>
            {
                // A null factionName blocks sharing to the first channel and shows message 129
                // instead.
                if (Global.GetInstance.Fairyland.factionName == null)
                {
                    Msg(129, true);
                    return;
                }

                ChatEnc.ShareBattle(0, battleRem);
            }, enname: "Gang");
            ms.AddOption("世界", () => { ChatEnc.ShareBattle(1, battleRem); }, enname: "World");
        });
    }

    private void OnUpload()
    {
        if (curIndex == -1)
            return;
        var battleRem = battleRemList[curIndex];
        // Asks for confirmation through UseItemPasswordSure, and only on confirm calls
        // ChatEnc.ShareBattle with channel 2.
        Global.GetInstance.Fairyland.UseItemPasswordSure(
            "上传战斗录像后，录像将保存15天，期间本服所有玩家都可以在全服记录界面查看。上传需要50仙石，你确定要上传吗？",
            t => { ChatEnc.ShareBattle(2, battleRem); },
            encontent:
            "After uploading the battle data, it will be saved for 15 days, during which all players on this server can view it on the server recording interface. Uploading requires 50 immortal stones. Are you sure you want to upload?");
    }

    private void OnAll()
    {
        // Asks the server for the shared list; this layer shows nothing itself in response.
        ChatEnc.GetBattleShareList();
    }

    private void OnSave()
    {
        if (curIndex == -1)
            return;
        var battleRem = battleRemList[curIndex];
        // Prompts for a title of 1 to 100 characters and writes the record to disk.
        CreateInputSure(obj =>
        {
            obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "Enter the title" : "请输入标题";
            obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Title" : "标题";
            obj.input.characterLimit = 100;
            obj.input.contentType = InputField.ContentType.Standard;
            obj.OnSure = () =>
            {
                if (obj.input.text.Length < 1)
                {
                    Msg("标题不能为空", "The title cannot be empty", true);
                    return;
                }

                string dirPath = GameEnvironment.GameRootPath + "BattleRem";
                try
                {
                    if (!Directory.Exists(dirPath))
                    {
                        Directory.CreateDirectory(dirPath);
                    }
                }
                catch
                {
                    Msg("保存失败", "Save failed", true);
                }

                // A record that already has a file is overwritten in place, so saving again only
                // changes its title and saveTime. Otherwise a new name is made from a 14-digit
                // local timestamp plus a random number from 1000 to 9998, since Random.Range
                // excludes its upper int bound.
                string file = battleRem.file;
                if (string.IsNullOrEmpty(file))
                {
                    file =
                        dirPath +
                        Path.DirectorySeparatorChar +
                        DateTime.Now.ToString("yyyyMMddHHmmss") +
                        UnityEngine.Random.Range(1000, 9999) +
                        ".btr";
                }

                // The record's file path is not written into the save; Init restores it from the
                // file name on load.
                var battleRemLocalSave = new GlobalHome.BattleRemItemLocalSave
                {
                    startPack = battleRem.startPack,
                    roundPackList = battleRem.roundPackList,
                    content = battleRem.content,
                    title = obj.input.text,
                    saveTime = DateTime.Now
                };
                try
                {
                    byte[] bytes = ProtoBufUtils.Serialize(battleRemLocalSave, true);
                    File.WriteAllBytes(file, bytes);
                    Msg("战斗记录已保存到本地", "The battle record has been saved locally", true);
                    // file and title are updated only after a successful write, and the row is
                    // redrawn so it shows the new title and the saved marker.
                    battleRem.file = file;
                    battleRem.title = battleRemLocalSave.title;
                    titleListUIWarpContent.UpdateItem(curIndex);
                }
                catch
                {
                    Msg("保存失败", "Save failed", true);
                }
            };
        });
    }

    private void OnDelete()
    {
        if (curIndex == -1)
            return;
        var battleRem = battleRemList[curIndex];
        // After confirmation, deletes the file if there is one, then removes the entry from the
        // lists and the UI. If the file cannot be deleted, the method stops, so the entry stays
        // listed.
        CreateMakeSure("确定要删除吗？", () =>
        {
            if (!string.IsNullOrEmpty(battleRem.file))
            {
                try
                {
                    File.Delete(battleRem.file);
                }
                catch
                {
                    Msg("删除失败", "Delete failed", true);
                    return;
                }
            }

            // Only indices inside the global prefix are also removed from the global list; entries
            // loaded from disk exist only in battleRemList.
            if (curIndex < Global.GetInstance.Fairyland.battleRemList.Count)
            {
                Global.GetInstance.Fairyland.battleRemList.RemoveAt(curIndex);
            }

            battleRemList.RemoveAt(curIndex);
            titleListUIWarpContent.DelItem(curIndex);
            Msg("删除成功", "Delete success", true);
            // Clearing the selection and contentArray here keeps the action handlers and swipe
            // handlers from acting on a removed entry.
            curIndex = -1;
            DelAllChildElement(contentMenuId);
            contentArray = null;
            // Focus returns to the title list, or to the first main element when no records are
            // left.
            if (battleRemList.Count > 0)
            {
                JumpToLayer(titleListMenuId, curIndex, ScreenArea.Screen_PartI, false);
            }
            else
            {
                JumpToLayer(0, 0, ScreenArea.Screen_PartI, false);
            }
        }, null, "Are you sure you want to delete it?");
    }

    /// <summary>
    /// Fills one recycled row: the title, with a saved marker when the record has a file, and a
    /// click handler that opens the record.
    /// </summary>
    private void OnInitTitleListItem(GameObject go, int dataIndex)
    {
        // Captured in a local so each row's handler keeps its own index for later clicks.
        int index = dataIndex;
        var battleRem = battleRemList[index];
        go.transform.Find("Text").GetComponent<Text>().text = battleRem.title + (string.IsNullOrEmpty(battleRem.file)
            ? null
            : PlatformAdaptManage.GetInstance.UseEnglish
                ? "(Saved)"
                : "(已保存)");
        go.GetComponent<Toggle>().group = go.transform.parent.GetComponent<ToggleGroup>();
        EXUI exUI = go.GetComponent<EXUI>();
        // Rows are reused by UIWarpContent, so old listeners are removed first to keep one click
        // from opening several records.
        exUI.onClick.RemoveAllListeners();
        exUI.onClick.AddListener(() =>
        {
            curIndex = index;
            // Opening a record resets swipe navigation to its first lines and an unknown maximum
            // round.
            curRound = 0;
            maxRound = 255;
            contentArray = battleRem.content.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            DelAllChildElement(contentMenuId);
            // Each gesture entry mirrors a visible button. It sets curIndex to this row again
            // before calling the same handler as the button.
            CreateMenuElement(contentMenuId, "战斗回放", "Battle replay", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
                {
                    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                    {
                        curIndex = index;
                        OnReplay();
                    }
                }, UIObject: transform.Find("Bg/ReplayBtn"));
            CreateMenuElement(contentMenuId, "分享", "Share", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    curIndex = index;
                    OnShare();
                }
            }, UIObject: transform.Find("Bg/ShareBtn"));
            CreateMenuElement(contentMenuId, "上传", "Upload", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    curIndex = index;
                    OnUpload();
                }
            }, UIObject: transform.Find("Bg/UploadBtn"));
            CreateMenuElement(contentMenuId, "复制", "Copy", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    curIndex = index;
                    OnCopy();
                }
            }, UIObject: transform.Find("Bg/CopyBtn"));
            CreateMenuElement(contentMenuId, "保存", "Save", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    curIndex = index;
                    OnSave();
                }
            }, UIObject: transform.Find("Bg/SaveBtn"));
            CreateMenuElement(contentMenuId, "删除", "Delete", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    curIndex = index;
                    OnDelete();
                }
            }, UIObject: transform.Find("Bg/DeleteBtn"));
            // Clears Text items left over from the previous record before adding the new lines.
            for (int i = 0; i < contentRoot.childCount; i++)
            {
                Destroy(contentRoot.GetChild(i).gameObject);
            }

            foreach (var _content in contentArray)
            {
                string content = _content;
                var text = Instantiate(contentItem, contentRoot).GetComponent<Text>();
                text.text = content;
                // Each line gets an unnamed gesture element that speaks that line's text without
                // markup when it is focused.
                CreateMenuElement(contentMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
                    (ref GesturesCb cb) =>
                    {
                        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                        {
                            cb.SoundString = GlobalMethod.GetRichTextString(content);
                        }
                    }, UIObject: text);
            }

            JumpToLayer(contentMenuId, -1);
            // Reads out the whole record right away, in the same form used by OnCopy.
            PlatformAdaptManage.GetInstance.PlayTextSound(GlobalMethod
                .GetRichTextString(battleRem.content).Replace('、', '\n'));
        });
    }

    public override void AddComponentTts()
    {
        // A focused row reads its title and saved marker aloud. Activating it finds the row object
        // by name, turns its toggle on and calls its click handler as a tap would.
        titleListMenuId = CreateMainDynamicElement("本地战斗记录", "Local battle records", param =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                var battleRem = battleRemList[param.Index];
                PlatformAdaptManage.GetInstance.PlayTextSound(battleRem.title + (string.IsNullOrEmpty(battleRem.file)
                    ? null
                    : PlatformAdaptManage.GetInstance.UseEnglish
                        ? "(Saved)"
                        : "(已保存)"));
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                var go = titleListUIWarpContent.transform.Find($"Content/ScrollItem{param.Index}");
                go.GetComponent<Toggle>().isOn = true;
                go.GetComponent<EXUI>().onClick.Invoke();
            }
        }, battleRemList, UIObject: titleListUIWarpContent);
        CreateMainMenuElement("全服战斗记录", "Server battle records", GesturesActionType.AT_SOUNDTEXT,
            UIObject: transform.Find("Bg/AllBtn").GetComponent<Button>());
        // Empty container that OnInitTitleListItem fills with the selected record's actions and
        // lines.
        contentMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT,
            ctrl: GesturesElementControl.GEC_LR_SKIP);
        JumpToLayer(0, 0);
    }

    /// <summary>
    /// Back gesture: from inside the content pane it returns to the title list; otherwise the base
    /// class handles it.
    /// </summary>
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back", false);
        if (IsFocusBelongToParent(contentMenuId))
        {
            JumpToLayer(titleListMenuId, -1);
            return;
        }

        base.FingerDown(nFingerClick, nID);
    }


    public override void TwoFingersLeft(int nFingerClick, int nID)
    {
        base.TwoFingersLeft(nFingerClick, nID);
        if (contentArray == null)
            return;
        if (curRound > 0)
            curRound--;
        int toIndex = 0;
        if (curRound > 0)
        {
            string _content = PlatformAdaptManage.GetInstance.UseEnglish ? "Round " + curRound : "第" + curRound + "回合";
            for (int i = 0; i < contentArray.Length; i++)
            {
                if (contentArray[i].Contains(_content))
                {
                    toIndex = i;
                    break;
                }
            }
        }

        JumpToLayer(contentMenuId, toIndex);
    }

    /// <summary>
    /// Moves forward one round, up to maxRound. If no line holds the header, focus goes to the last
    /// line and maxRound is lowered to that round. Example: with headers for rounds 1 to 3, a swipe
    /// from round 3 to 4 lands on the last line and sets maxRound to 4, so later right swipes stay
    /// at 4.
    /// </summary>
    public override void TwoFingersRight(int nFingerClick, int nID)
    {
        base.TwoFingersRight(nFingerClick, nID);
        if (contentArray == null)
            return;
        if (curRound < maxRound)
            curRound++;
        int toIndex = contentArray.Length - 1;
        string _content = PlatformAdaptManage.GetInstance.UseEnglish ? "Round " + curRound : "第" + curRound + "回合";
        for (int i = 0; i < contentArray.Length; i++)
        {
            if (contentArray[i].Contains(_content))
            {
                toIndex = i;
                break;
            }
        }

        if (toIndex == contentArray.Length - 1)
        {
            maxRound = curRound;
        }

        JumpToLayer(contentMenuId, toIndex);
    }
}
