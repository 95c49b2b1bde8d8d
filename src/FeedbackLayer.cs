/*
 * A Unity screen where a logged-in player sends feedback, lists their past feedback, opens the
 * reply thread of one item and adds replies. Each request is a WWWForm POST to the game website,
 * awaited in a coroutine. Init wires the buttons. The list and thread coroutines fill
 * guestBookList or guestBookReplyList, then rebuild the matching UIWarpContent, whose row
 * callbacks read those lists by index. AddComponentTts registers the same content as spoken
 * gesture menus and stores the menu ids that the coroutines and close handlers jump to. The
 * isReqing flag is shared by the thread fetch and the reply submit, so neither starts while the
 * other is pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FeedbackLayer : GameBase
{
    [SerializeField]
    private Button closeBtn;
    [SerializeField]
    private Text tips;
    [SerializeField]
    private InputField input;
    [SerializeField]
    private Button submitBtn;
    [SerializeField]
    private Button myFeedbackBtn;
    [SerializeField]
    private Button closeMyFeedbackButton;
    [SerializeField]
    private Button closeReplyListButton;
    [SerializeField]
    private UIWarpContent myFeedbackUIWarpContent;
    [SerializeField]
    private UIWarpContent replyListUIWarpContent;
    [SerializeField]
    private InputField replyInput;
    [SerializeField]
    private Button replyBtn;

    /// <summary>
    /// Parsed from the JSON body of the add and add-reply responses. Any code outside the listed
    /// ones is shown to the player as a number of seconds to wait.
    /// </summary>
    [Serializable]
    class JstValidRet
    {
        public int code;    //0:success; -1:time limit; -2:contents empty
    }

    private List<GuestBook> guestBookList = new List<GuestBook>();
    private List<GuestBookReply> guestBookReplyList = new List<GuestBookReply>();
    /// <summary>
    /// Set only after a reply thread loads successfully. The reply button posts to this id, so it
    /// stays the id of the last opened thread, and is 0 before any thread is opened.
    /// </summary>
    private int curBookId;
    /// <summary>
    /// Set true before the request yields and false as soon as the response arrives, so a failed
    /// request never leaves it stuck.
    /// </summary>
    private bool isReqing = false;

    /// <summary>
    /// Both ids are 0 until AddComponentTts assigns them. The coroutines and close handlers pass
    /// them to JumpToLayer.
    /// </summary>
    private int myFeedbackMenuId, replyListMenuId;
    /// <summary>
    /// Only wires listeners and row callbacks here; no request is sent until a button is pressed.
    /// </summary>
    public override void Init()
    {
        closeBtn.onClick.AddListener(() =>
        {
            // Destroying the layer discards both cached lists and any pending coroutine along with
            // it.
            Destroy(gameObject);
        });

        submitBtn.onClick.AddListener(OnSubmit);

        myFeedbackUIWarpContent.onInitializeItem = OnInitMyFeedbackUIWarpContent;
        replyListUIWarpContent.onInitializeItem = OnInitReplyListUIWarpContent;

        //关闭反馈列表
        closeMyFeedbackButton.onClick.AddListener(() =>
        {
            transform.Find("MyFeedback").gameObject.SetActive(false);
            JumpToLayer(0, 3, ScreenArea.Screen_PartI);
        });

        //关闭回复列表
        closeReplyListButton.onClick.AddListener(() =>
        {
            transform.Find("ReplyList").gameObject.SetActive(false);
            // Hides only the reply panel, so the feedback list panel underneath stays visible and
            // gesture focus returns to its menu.
            JumpToLayer(myFeedbackMenuId, GetCurrentSound(myFeedbackMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
        });

        //我的反馈 -》获取反馈列表
        myFeedbackBtn.onClick.AddListener(() =>
        {
            StartCoroutine(GetGuestBookList());
        });

        replyBtn.onClick.AddListener(() =>
        {
            // The reply text is read at click time, and curBookId decides which thread receives
            // it.
            StartCoroutine(AddReply(curBookId, replyInput.text));
        });
    }

    /// <summary>
    /// Checks login, then minimum length, then UTF-8 size, and stops at the first failure so only
    /// one message is shown.
    /// </summary>
    private void OnSubmit()
    {
        if (RoleController.GetInstance == null)
        {
            Msg("登录角色后才能提交反馈", "Please log in to submit feedback");
            return;
        }

        // Length counts UTF-16 code units, so 15 Chinese characters pass as easily as 15 ASCII
        // letters.
        if (input.text.Length < 15)
        {
            Msg("反馈内容至少15字", "Feedback content must be at least 15 characters");
            return;
        }

        // Example: if characterLimit were 300, 100 Chinese characters (300 bytes) would pass and
        // 101 (303 bytes) would be rejected.
        if (System.Text.Encoding.UTF8.GetByteCount(input.text) > input.characterLimit) //这里注意下「input.characterLimit」是限制Unicode字符的数量，中文1个是3字节
        {
            Msg("反馈内容超长", "Feedback content is excessively long");
            return;
        }

        StartCoroutine(GuestBookAdd());
    }

    /// <summary>
    /// JsonUtility fills public fields by name, so these names must match the server's keys. A
    /// State of 2 is treated as having an unread reply.
    /// </summary>
    [Serializable]
    public class GuestBook
    {
        public int IDNum;
        public string Content;
        public long PubTime;
        public byte State;

        /// <summary>
        /// PubTime is read as .NET ticks (100 ns units from year 1), so the server must send tick
        /// counts for the date to display correctly.
        /// </summary>
        internal DateTime PubTime2 { get { return new DateTime(PubTime); } }
    }

    /// <summary>
    /// JsonUtility cannot parse a bare top-level array, so the response must be an object with a
    /// list field.
    /// </summary>
    [Serializable]
    public class JsonRetGuestBookList
    {
        public List<GuestBook> list;
    }

    [Serializable]
    public class GuestBookReply
    {
        public byte Sayer;
        public string ReplyContent;
        public long CreateTime;
        internal DateTime CreateTime2 { get { return new DateTime(CreateTime); } }
    }

    [Serializable]
    public class JsonRetGuestBookReplyList
    {
        public List<GuestBookReply> list;
    }

    /// <summary>
    /// Called for a row object and its index into guestBookList. Listeners are removed first so a
    /// row object set up again does not gain an extra click handler each time.
    /// </summary>
    private void OnInitMyFeedbackUIWarpContent(GameObject go, int dataIndex)
    {
        GuestBook feedback = guestBookList[dataIndex];
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            go.transform.Find("Time").GetComponent<Text>().text = feedback.PubTime2.ToString("yyyy-MM-dd HH:mm");
        }
        else
        {
            go.transform.Find("Time").GetComponent<Text>().text = feedback.PubTime2.ToString("yyyy年MM月dd日HH时mm分");
        }
        go.transform.Find("Msg").GetComponent<Text>().text = feedback.Content;
        go.transform.Find("NewReply").gameObject.SetActive(feedback.State == 2);

        Button btn = go.GetComponent<Button>();
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            // The closure captures this row's GuestBook instance, which is the same object held in
            // guestBookList, so the State change made when the thread opens is kept there.
            StartCoroutine(GetGuestBookReplyList(feedback));
        });
    }

    private void OnInitReplyListUIWarpContent(GameObject go, int dataIndex)
    {
        GuestBookReply feedback = guestBookReplyList[dataIndex];
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            go.transform.Find("Time").GetComponent<Text>().text = feedback.CreateTime2.ToString("yyyy-MM-dd HH:mm");
            // Sayer 1 marks the player's own message; any other value is labelled as support.
            go.transform.Find("Msg").GetComponent<Text>().text = (feedback.Sayer == 1 ? "Your feedback: " : "Support Reply: ") + feedback.ReplyContent;
        }
        else
        {
            go.transform.Find("Time").GetComponent<Text>().text = feedback.CreateTime2.ToString("yyyy年MM月dd日HH时mm分");
            go.transform.Find("Msg").GetComponent<Text>().text = (feedback.Sayer == 1 ? "你的反馈：" : "客服回复：") + feedback.ReplyContent;
        }
    }

    //提交反馈
    private IEnumerator GuestBookAdd()
    {
        // Disabled while the request runs so repeated taps don't post duplicates; it is turned
        // back on at the end on every path.
        submitBtn.interactable = false;

        WWWForm form = new WWWForm();
        form.AddField("UserId", (int)Global.GetInstance.UserID);
        form.AddField("NickName", Global.GetInstance.Fairyland.RoleName);
        // Level and server id are joined with Chinese markers; for example, level 30 on server 2
        // gives "30级2区".
        form.AddField("Title", Global.GetInstance.Fairyland.RoleLv + "级" + Global.GetInstance.ServerId + "区");
        form.AddField("Content", input.text);
        form.AddField("GMode", 5);
        form.AddField("RoleId", Global.GetInstance.Fairyland.RoleId.ToString());

        var headers = new Dictionary<string, string>();
        Global.CheckAddHostOpen(headers);
        // Passing form.data as the body makes this a POST. The headers are filled by
        // Global.CheckAddHostOpen beforehand.
        WWW www = new WWW(Global.official_website + @"game/GuestBook/Add", form.data, headers);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            JstValidRet ret = JsonUtility.FromJson<JstValidRet>(www.text);
            if (ret.code == 0)
            {
                Msg("反馈内容已提交", "Feedback submitted");
                // On success the pending-reply counter is raised and the layer closes itself.
                RoleController.GetInstance.countNeedReply++;
                Destroy(gameObject);
            }
            else if (ret.code == -1)
            {
                Msg("今日提交次数已达上限，请明天再来", "Submission limit reached today, please come back tomorrow");
            }
            else if (ret.code == -2)
            {
                Msg("提交内容不能为空", "Submission content cannot be empty");
            }
            else
            {
                // Any other code is read as a wait time; for example, code 45 shows "45 seconds
                // before you can submit again".
                Msg(ret.code + "秒后才能继续提交", ret.code + " seconds before you can submit again");
            }
        }
        else
        {
            Msg("网络连接失败：" + www.error, "Network connection failed: " + www.error);
        }
        submitBtn.interactable = true;
    }

    private IEnumerator GetGuestBookList()
    {
        myFeedbackBtn.interactable = false;

        WWWForm form = new WWWForm();
        form.AddField("UserId", (int)Global.GetInstance.UserID);
        form.AddField("GMode1", 5);
        form.AddField("GMode2", 0);
        form.AddField("RoleId", Global.GetInstance.Fairyland.RoleId.ToString());

        var headers = new Dictionary<string, string>();
        Global.CheckAddHostOpen(headers);
        WWW www = new WWW(Global.official_website + @"game/GuestBook/GetGuestBookList", form.data, headers);
        yield return www;
        // Re-enabled right after the response and before any check, so every exit path restores
        // the button.
        myFeedbackBtn.interactable = true;

        if (!string.IsNullOrEmpty(www.error))
        {
            Msg("网络连接失败：" + www.error, "Network connection failed: " + www.error);
            yield break;
        }

        JsonRetGuestBookList ret = JsonUtility.FromJson<JsonRetGuestBookList>(www.text);
        // An empty result keeps the previous list and leaves the panel closed.
        if (ret.list.Count == 0)
        {
            Msg("你没有提交过反馈", "You have not submitted any feedback");
            yield break;
        }
        guestBookList.Clear();
        guestBookList.AddRange(ret.list);

        // The warp content is cleared and rebuilt with the new count, so rows re-read
        // guestBookList from index 0.
        myFeedbackUIWarpContent.ClearAll();
        myFeedbackUIWarpContent.Init(guestBookList.Count, 0);
        transform.Find("MyFeedback").gameObject.SetActive(true);
        JumpToLayer(myFeedbackMenuId, 0, ScreenArea.Screen_PartI);
    }

    private IEnumerator GetGuestBookReplyList(GuestBook feedback)
    {
        if (isReqing)
            yield break;

        isReqing = true;
        WWWForm form = new WWWForm();
        form.AddField("GuestBookId", feedback.IDNum);
        var headers = new Dictionary<string, string>();
        Global.CheckAddHostOpen(headers);
        WWW www = new WWW(Global.official_website + @"game/GuestBook/GetGuestBookReplyList", form.data, headers);
        yield return www;
        isReqing = false;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogWarning(www.error);
            Msg("网络连接失败", "Network connection failed");
            yield break;
        }

        // The item is marked read, and countNewReply lowered once, as soon as the request
        // succeeds, even if the thread then turns out empty. Because State becomes 1, reopening
        // the item does not lower the counter again.
        if (feedback.State == 2)
        {
            feedback.State = 1;
            RoleController.GetInstance.countNewReply--;
        }

        JsonRetGuestBookReplyList ret = JsonUtility.FromJson<JsonRetGuestBookReplyList>(www.text);
        if (ret.list.Count == 0)
        {
            Msg("回复列表为空", "Reply list is empty");
            yield break;
        }

        guestBookReplyList.Clear();
        // The original feedback is prepended as a Sayer 1 entry, so a thread with 2 server replies
        // shows 3 rows.
        guestBookReplyList.Add(new GuestBookReply { CreateTime = feedback.PubTime, ReplyContent = feedback.Content, Sayer = 1 });
        guestBookReplyList.AddRange(ret.list);

        replyListUIWarpContent.ClearAll();
        replyListUIWarpContent.Init(guestBookReplyList.Count, 0);
        transform.Find("ReplyList").gameObject.SetActive(true);
        curBookId = feedback.IDNum;
        JumpToLayer(replyListMenuId, 0, ScreenArea.Screen_PartI);
    }

    /// <summary>
    /// StartCoroutine runs this synchronously up to the first yield, so the length check on
    /// replyInput and the text captured at click time see the same value.
    /// </summary>
    private IEnumerator AddReply(int nGuestBookId, string strReplyContent)
    {
        if (RoleController.GetInstance == null)
        {
            Msg("登录角色后才能提交反馈", "Please log in to submit feedback");
            yield break;
        }

        if (replyInput.text.Length < 15)
        {
            Msg("反馈内容至少15字", "Feedback content must be at least 15 characters");
            yield break;
        }

        // The isReqing guard comes after validation, so the login and length messages still appear
        // while another request is pending.
        if (isReqing)
            yield break;
        isReqing = true;

        WWWForm form = new WWWForm();
        form.AddField("GuestBookId", nGuestBookId);
        form.AddField("ReplyContent", strReplyContent);
        var headers = new Dictionary<string, string>();
        Global.CheckAddHostOpen(headers);
        WWW www = new WWW(Global.official_website + @"game/GuestBook/GuestBookAddReply", form.data, headers);
        yield return www;
        isReqing = false;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogWarning(www.error);
            Msg("网络连接失败", "Network connection failed");
            yield break;
        }

        JstValidRet ret = JsonUtility.FromJson<JstValidRet>(www.text);
        if (ret.code == 0)
        {
            Msg("回复成功", "Reply successful");
            // Only a successful reply clears the input; on failure the text stays for another try.
            replyInput.text = "";
            RoleController.GetInstance.countNeedReply++;
        }
        else if (ret.code == -2)
        {
            Msg("回复内容不能为空", "Reply content cannot be empty");
        }
        else
        {
            Msg(ret.code + "秒后才能继续回复", ret.code + " seconds before you can reply again");
        }
    }

    /// <summary>
    /// Builds the spoken gesture menus: four static main elements, then a dynamic element over
    /// guestBookList, then a reply menu holding a dynamic element over guestBookReplyList plus the
    /// reply input and submit button.
    /// </summary>
    public override void AddComponentTts()
    {
        CreateMainMenuElement(tips.text, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, tips);
        CreateMainMenuElement("反馈内容", "Feedback Content", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, input);
        CreateMainMenuElement("提交", "Submit", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, submitBtn);
        CreateMainMenuElement("我的反馈", "My Feedback", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, myFeedbackBtn);

        myFeedbackMenuId = CreateMainDynamicElement("", "", delegate (DGCallbackParams param)
        {
            // The element at the gesture's index is read before the type is checked, so both the
            // speech and the activate branches use the same item.
            GuestBook feedback = guestBookList[param.Index];

            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string cn = (feedback.State == 2 ? "有新回复，" : "") + feedback.Content + " 创建时间：" + feedback.PubTime2.ToString("yyyy年MM月dd日HH时mm分") + "，点击查看回复";
                string en = (feedback.State == 2 ? "New reply, " : "") + feedback.Content + " Created at: " + feedback.PubTime2.ToString("yyyy-MM-dd HH:mm") + ", click to view reply";
                PlatformAdaptManage.GetInstance.PlayTextSound(cn, en);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                StartCoroutine(GetGuestBookReplyList(feedback));
            }

            // Kept as a separate check, so a down gesture on any row runs the close button's
            // handler, which hides the panel and moves focus.
            if (param.Type == ActionCallBackUpdate.Update_cb_DownAction)
            {
                closeMyFeedbackButton.onClick.Invoke();
            }
        }, guestBookList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, myFeedbackUIWarpContent, GesturesElementControl.GEC_LR_SKIP);

        // An empty main element serves as the parent menu; the three elements below are attached
        // to it through replyListMenuId.
        replyListMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        CreateDynamicElement(replyListMenuId, "回复列表", "Reply List", delegate (DGCallbackParams param)
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                GuestBookReply reply = guestBookReplyList[param.Index];
                string cn = (reply.Sayer == 1 ? "你的反馈" : "客服回复") + "：" + reply.ReplyContent + " 时间：" + reply.CreateTime2.ToString("yyyy年MM月dd日HH时mm分");
                string en = (reply.Sayer == 1 ? "Your feedback" : "Support Reply") + ": " + reply.ReplyContent + " Time: " + reply.CreateTime2.ToString("yyyy-MM-dd HH:mm");
                PlatformAdaptManage.GetInstance.PlayTextSound(cn, en);
            }
        }, guestBookReplyList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                closeReplyListButton.onClick.Invoke();
            }
        }, null, replyListUIWarpContent);
        CreateMenuElement(replyListMenuId, "回复内容", "Reply Content", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                closeReplyListButton.onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, replyInput);
        CreateMenuElement(replyListMenuId, "提交回复", "Submit Reply", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                replyBtn.onClick.Invoke();
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                closeReplyListButton.onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, replyBtn);

        // Gesture focus starts on the root layer once all elements are registered.
        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
    }
}
