/*
 * Shows gang news one server page at a time. The previous and next buttons ask GangEnc.GetNews for
 * a neighbouring page. The reply comes back through UpdateNewsList, which stores the page numbers,
 * rebuilds newsList and restarts the scrolling list. The scrolling list then fills each row
 * through OnInitNewsItem. AddComponentTts registers spoken elements that read from the same
 * newsList, so they follow whichever page was loaded last.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GangNewsLayer : GameBase
{
    private UIWarpContent newsUIWarpContent;

    private List<NewsItem> newsList = new List<NewsItem>();
    /// <summary>
    /// Both page numbers are set only from server replies in UpdateNewsList and stay 0 until the
    /// first reply arrives.
    /// </summary>
    private byte curPage;
    private byte totalPage;

    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            Destroy(this.gameObject);
        });
        transform.Find("Bg/LastBtn").GetComponent<Button>().onClick.AddListener(OnLastPage);
        transform.Find("Bg/NextBtn").GetComponent<Button>().onClick.AddListener(OnNextPage);
    }

    private void OnLastPage()
    {
        // Pages count from 1, so on page 1 no request is sent.
        if (this.curPage <= 1)
        {
            Msg("已经是第一页了", "It is already the first page", true);
            return;
        }
        // curPage is left unchanged here and moves only when UpdateNewsList receives the reply.
        GangEnc.GetNews((byte)(this.curPage - 1));
    }

    private void OnNextPage()
    {
        if (this.curPage >= this.totalPage)
        {
            // Clamps the page back to the last page, for example curPage 5 with totalPage 3
            // becomes 3.
            this.curPage = this.totalPage;
            Msg("已经是最后一页了", "It is already the last page", true);
            return;
        }
        GangEnc.GetNews((byte)(this.curPage + 1));
    }

    public void UpdateNewsList(ActionParam actionResult)
    {
        this.totalPage = (byte)actionResult["TotalPage"];
        this.curPage = (byte)actionResult["Page"];
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            transform.Find("Bg/PageInfo").GetComponent<Text>().text = string.Format("Page {0}, Total {1}", this.curPage, this.totalPage);
        }
        else
        {
            transform.Find("Bg/PageInfo").GetComponent<Text>().text = string.Format("第{0}页，共{1}页", this.curPage, this.totalPage);
        }
        // The list component is looked up and its row callback assigned only on the first reply,
        // so later pages reuse them.
        if(newsUIWarpContent == null)
        {
            newsUIWarpContent = transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>();
            newsUIWarpContent.onInitializeItem = OnInitNewsItem;
        }
        // Cleared first so that only the current page's items are shown and indexed.
        newsList.Clear();
        ActionResult[] actionResultList = (ActionResult[])actionResult["List"];
        foreach (ActionResult item in actionResultList)
        {
            newsList.Add(new NewsItem() {
                time = (System.DateTime)item["Time"],
                content = GlobalMethod.ParseServerString((string)item["Content"])
            });
        }
        // Old rows are cleared before the list is rebuilt for the new count, starting from index
        // 0.
        newsUIWarpContent.ClearAll();
        newsUIWarpContent.Init(newsList.Count, 0);
    }

    void OnInitNewsItem(GameObject go, int dataIndex)
    {
        // dataIndex must be inside the current newsList, which the Init count above guarantees.
        NewsItem newsItem = newsList[dataIndex];
        go.transform.Find("Text").GetComponent<Text>().text = newsItem.content;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            go.transform.Find("Time").GetComponent<Text>().text = newsItem.time.ToString("MM-dd HH:mm");
        }
        else
        {
            go.transform.Find("Time").GetComponent<Text>().text = newsItem.time.ToString("MM月dd日 HH:mm");
        }
    }

    public override void AddComponentTts()
    {
        base.CreateMainDynamicElement("帮派事件", "Gang Events", delegate (DGCallbackParams param)
        {
            // param.Index is read against newsList when the callback fires, so it reflects the
            // most recently loaded page.
            NewsItem data = newsList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(data.content, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // Passes the time in two forms, a Chinese wording and a numeric month-day form.
                PlatformAdaptManage.GetInstance.PlayTextSound(data.time.ToString("MM月dd日HH时mm分"), data.time.ToString("MM-dd HH:mm"));
            }
        }, newsList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, newsUIWarpContent);
        // The page-info element has empty labels and reads the PageInfo text when it is spoken, so
        // it speaks the current page numbers.
        base.CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("Bg/PageInfo").GetComponent<Text>().text;
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PageInfo"));
        base.CreateMainMenuElement("上一页", "Previous Page", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/LastBtn").GetComponent<Button>());
        base.CreateMainMenuElement("下一页", "Next Page", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/NextBtn").GetComponent<Button>());
        JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
    }

    class NewsItem
    {
        public string content;
        public System.DateTime time;
    }
}
