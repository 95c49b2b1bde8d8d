/*
 * Shows a scrollable list of records in one of two modes. In wish mode, each entry comes from an
 * "id@name" string and is tied to a user id that can be clicked, or triggered by gesture, to visit
 * that user's home. In sound-stone mode, entries are plain lines with no action. recordList and
 * userIdList are filled in step, so one index addresses both, and isDuyin picks the mode for item
 * setup and for the spoken-element callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WishRecordLayer : GameBase
{
    [SerializeField]
    Button closeBtn;
    List<string> recordList = new List<string>();
    List<uint> userIdList = new List<uint>();

    private UIWarpContent warpContent;
    private bool isDuyin;

    public override void Init()
    {
        closeBtn.onClick.AddListener(() => {
            Destroy(gameObject);
        });

        // The item count passed here is recordList.Count at the moment Init runs, so only records
        // already added are counted by this call.
        warpContent = transform.Find("Bg/RecordList/Viewport").GetComponent<UIWarpContent>();
        warpContent.onInitializeItem = OnInitTitleListItem;
        warpContent.Init(recordList.Count, 0);
    }

    /// <summary>
    /// 许愿记录列表
    /// </summary>
    /// <param name="recordArray"></param>
    public void SetRecordList(string[] recordArray)
    {
        for (int i = 0; i < recordArray.Length; i++)
        {
            // For "1024@Alice", atIndex is 4, userId becomes 1024 and the text becomes "Alice made
            // a wish here", with ", click to follow up" appended when 1024 is not the player's own
            // role id.
            int atIndex = recordArray[i].IndexOf('@');
            // Entries without '@' are skipped for both lists, which keeps the two lists
            // index-aligned.
            if (atIndex >= 0)
            {
                // uint.Parse throws if the part before '@' is not a non-negative whole number.
                uint userId = uint.Parse(recordArray[i].Substring(0, atIndex));
                string record = recordArray[i].Remove(0, atIndex + 1) + (UseEnglish ? " made a wish here" : "在此许愿");
                if (userId != Global.GetInstance.Fairyland.RoleId)
                {
                    record += (UseEnglish ? ", click to follow up" : "，点击回访");
                }

                userIdList.Add(userId);
                recordList.Add(record);
            }
        }
    }

    /// <summary>
    /// 渡音石记录
    /// </summary>
    /// <param name="recordArray"></param>
    public void SetDuyinRecordList(string[] recordArray)
    {
        // No user ids are stored in this mode, so the isDuyin flag is what keeps the handlers that
        // read userIdList from being set up.
        recordList.AddRange(recordArray);
        isDuyin = true;
        transform.Find("Bg/Title").GetComponent<Text>().text = UseEnglish? "Duyin stone record" : "渡音石记录";
    }

    void OnInitTitleListItem(GameObject go, int dataIndex)
    {
        go.GetComponent<Text>().text = recordList[dataIndex];
        if (!isDuyin)
        {
            EXUI eXUI = go.GetComponent<EXUI>();
            // Clearing first stops handlers from stacking when the same item object is set up
            // again for another index.
            eXUI.onClick.RemoveAllListeners();
            eXUI.onClick.AddListener(() => {
                // Clicking one's own record does nothing; for anyone else the visit starts and the
                // layer closes.
                if (userIdList[dataIndex] != Global.GetInstance.Fairyland.RoleId)
                {
                    FriendJyEnc.GoFriendHome((int)userIdList[dataIndex], 50f, 50f, false);
                    Destroy(this.gameObject);
                }
            });
        }
    }

    public override void AddComponentTts()
    {
         // Sound-stone mode only speaks rows, while the wish mode below also handles the function
         // gesture to visit, matching the click handler.
         if (isDuyin)
         {
             CreateMainDynamicElement("渡音石记录", "Duyin stone record",
            (param) =>
            {
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound(recordList[param.Index], PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                }
            }, recordList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, warpContent);
             return;
         }

        CreateMainDynamicElement("许愿记录", "Wish record",
            (param) =>
            {
                if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound(recordList[param.Index], PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                }
                else if (param.Type == ActionCallBackUpdate.Update_cb_function && userIdList[param.Index] != Global.GetInstance.Fairyland.RoleId)
                {
                    FriendJyEnc.GoFriendHome((int)userIdList[param.Index], 50f, 50f, false);
                    Destroy(this.gameObject);
                }
            }, recordList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, warpContent);
    }
}
