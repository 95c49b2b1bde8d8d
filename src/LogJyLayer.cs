/*
 * Shows a day's log entries in a scrolling list, with three toggles for today and the two days
 * before it, and makes the list and toggles readable by speech and gestures. Each day's entries
 * are cached in logLists once UpdateLogList hands them over. GetLogList copies the selected day's
 * cached entries into logList, the one list that both the item renderer and the spoken element
 * read. curReqIndex records the day last asked for, so a late result for another day is stored but
 * not shown. AddComponentTts must run after Init, because it uses logUIWarpContent and logList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class LogJyLayer : GameBase {
    public class LogItem {
        public DateTime time;
        public string des;
    }

    /// <summary>
    /// One slot per day offset (0 is today, 1 is yesterday, 2 is the day before); a null slot means
    /// that day has no result yet.
    /// </summary>
    private List<LogItem>[] logLists;
    /// <summary>
    /// Shared by OnInitLogListItem and the dynamic element made in AddComponentTts, so it is
    /// refilled in place and never replaced.
    /// </summary>
    private List<LogItem> logList;
    private UIWarpContent logUIWarpContent;
    private int logListMenuId;
    private byte curReqIndex;
    public override void Init()
    {
        logLists = new List<LogItem>[3];
        logList = new List<LogItem>();

        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(OnClose);

        logUIWarpContent = transform.Find("Bg/List/Viewport").GetComponent<UIWarpContent>();
        logUIWarpContent.onInitializeItem = OnInitLogListItem;
        // Starts the list with zero items until a day's data is cached.
        logUIWarpContent.Init(0, 0);

        for (byte i = 0; i < 3; i++) {
            // The copy gives each listener its own day; the loop variable would be shared by all
            // three lambdas.
            byte index = i;
            DateTime datetime = DateTime.Now.Subtract(TimeSpan.FromDays(index));
            string time = string.Format(UseEnglish ? "{0}/{1}" : "{0}月{1}日", datetime.Month, datetime.Day);
            transform.Find(string.Format("Bg/Tgl{0}/Text", index + 1)).GetComponent<Text>().text = time;

            var toggle = transform.Find(string.Format("Bg/Tgl{0}", index + 1)).GetComponent<Toggle>();
            // onValueChanged fires for the toggle being switched off too; the isOn check keeps
            // only the newly selected day loading.
            toggle.onValueChanged.AddListener(a => {
                if (toggle.isOn) {
                    GetLogList(index);
                }
            });
        }
        //初始值为今日 页面创建第一页数据
        GetLogList(0);
    }

    private void GetLogList(byte index) {
        // A cached day is copied entry by entry, so clearing logList later leaves the cache
        // intact.
        if (logLists[index] != null) {
            logList.Clear();
            for (int i = 0; i < logLists[index].Count; i++) {
                logList.Add(logLists[index][i]);
            }
            logUIWarpContent.ClearAll();
            // The list is rebuilt for the new count and scrolled back to the first item before
            // focus moves to the list element.
            logUIWarpContent.Init(logList.Count, 0);
            logUIWarpContent.setScrollItem(0, GesturesDirection.GD_RIGHT);
            JumpToLayer(logListMenuId, 0, ScreenArea.Screen_PartI, true);
            return;
        }

        DateTime datetime = DateTime.Now.Subtract(TimeSpan.FromDays(index));
        DateTime statedatetime = new DateTime(datetime.Year, datetime.Month, datetime.Day, 0, 0, 0);
        DateTime enddatetime = new DateTime(datetime.Year, datetime.Month, datetime.Day, 23, 59, 59);

        // UpdateLogList compares against this to decide whether an arriving result should be
        // displayed.
        curReqIndex = index;

    }

    private void OnInitLogListItem(GameObject go, int dataIndex) {
        var logData = logList[dataIndex];
        // dataIndex indexes logList, so the warp content's count must match logList.Count, which
        // GetLogList keeps in step.
        go.transform.Find("Viewport/Text").GetComponent<Text>().text = logData.des + "——" + logData.time.ToString("HH:mm:ss");
    }

    /// <summary>
    /// A result is stored under the day its entries fall on; an empty result uses the last requested
    /// index, and only the last requested day is shown.
    /// </summary>
    public void UpdateLogList(List<LogItem> logList) {
        // The day offset comes from the first entry's date; for example, entries dated yesterday
        // give 1 and fill logLists[1]. An empty result has no date, so it is filed under the last
        // requested day.
        int index = logList.Count > 0 ? (DateTime.Now.Date - logList[0].time.Date).Days : curReqIndex;
        if (index < 0 || index >= logLists.Length) index = curReqIndex;
        logLists[index] = logList;
        if (index == curReqIndex) GetLogList(curReqIndex);
    }

    void OnClose() {
        Destroy(gameObject);
    }

    public override void FingerDown(int nFingerClick, int nID) {
        AudioManager.PlayAudio("Sound/System/back");
        OnClose();
    }

    public override void AddComponentTts() {
        // The returned id is kept so GetLogList can move focus back to this list.
        logListMenuId = CreateMainDynamicElement("日志", "Log", (param) => {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText) {
                // param.Index indexes the same logList the screen shows, so speech and display
                // refer to the same entry.
                LogItem logData = logList[param.Index];
                string str = logData.des + "。" + logData.time.ToString("HH:mm:ss");
                PlatformAdaptManage.GetInstance.PlayTextSound(str, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
        }, logList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, logUIWarpContent,
        GesturesElementControl.GEC_NONE, null, null);

        for (byte i = 0; i < 3; i++) {
             var toggle = transform.Find(string.Format("Bg/Tgl{0}", i + 1)).GetComponent<Toggle>();
            CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
                if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                    string str = toggle.transform.Find("Text").GetComponent<Text>().text;
                    PlatformAdaptManage.GetInstance.PlayTextSound(str, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                } else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                    // Turning the toggle on runs its onValueChanged listener, which loads that day
                    // as a click would.
                    toggle.isOn = true;
                }
            }, ScreenArea.Screen_PartI, null, toggle.transform);
        }
        JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
    }
}
