/*
 * Shows a paged list of gift codes from the server, lets the player mark or unmark each one, and
 * exposes the list to spoken gesture navigation. Each server page arrives in SetCodeList, which
 * caches it in codeDict by page number, copies it into codeList and rebuilds the scrolling rows.
 * The paging buttons show a cached page directly and request a missing one. A mark click stores
 * the clicked entry in reqCode before sending the request, and UpdateCodeFlag later uses that
 * entry to shift the three counters and redraw its row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftCodeLayer : GameBase
{
    /// <summary>
    /// 兑换码容器
    /// </summary>
    class GiftCodeItem
    {
        /// <summary>
        /// The code text shown in the row, spoken, and sent with a flag change request.
        /// </summary>
        public string code;
        /// <summary>
        /// 0 shows the NoFlag button, 1 shows the Flag button and 2 shows Got; the spoken text
        /// treats any value other than 0 or 1 as redeemed.
        /// </summary>
        public byte flag;
    }

    /// <summary>
    /// 兑换码列表
    /// </summary>
    private List<GiftCodeItem> codeList = new List<GiftCodeItem>();

    /// <summary>
    /// 缓存兑换码列表
    /// </summary>
    private Dictionary<byte, List<GiftCodeItem>> codeDict = new Dictionary<byte, List<GiftCodeItem>>();

    /// <summary>
    /// Bound on the first SetCodeList call, so UpdateCodeList and UpdateCodeFlag depend on a page
    /// response having arrived first.
    /// </summary>
    private UIWarpContent codeUIWarpContent;

    /// <summary>
    /// Entry whose flag change is waiting for a reply; it is set before every SetGiftCodeFlag call
    /// and read by UpdateCodeFlag, so a later click before the reply replaces it.
    /// </summary>
    private GiftCodeItem reqCode;

    /// <summary>
    /// 当前的月份
    /// </summary>
    private byte curMonth;

    /// <summary>
    /// 当前的页数
    /// </summary>
    private byte curPage;

    /// <summary>
    /// 未标记的总数
    /// </summary>
    private byte notFlagCount;
    /// <summary>
    /// 已标记的总数
    /// </summary>
    private byte flagCount;
    /// <summary>
    /// 已兑换的总数
    /// </summary>
    private byte gotCount;

    /// <summary>
    /// Page size used to derive the page count from the three totals.
    /// </summary>
    private const byte MAX_COUNT_PER_PAGE = 20;

    public override void Init()
    {
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate ()
        {
            Destroy(gameObject);
        });

        transform.Find("Bg/LastBtn").GetComponent<Button>().onClick.AddListener(OnLastPage);
        transform.Find("Bg/NextBtn").GetComponent<Button>().onClick.AddListener(OnNextPage);
    }

    private void OnLastPage()
    {
        // Page 1 is the first page; curPage is still 0 before any response, so that case also
        // stops here.
        if(curPage <= 1)
        {
            Msg("已经是第一页了", "It is already the first page");
            return;
        }
        byte page = (byte)(curPage - 1);
        // A cached page is shown without a request; otherwise the page is requested and curPage
        // stays unchanged until SetCodeList handles a response.
        if(codeDict.ContainsKey(page))
        {
            UpdateCodeList(codeDict[page]);
            curPage = page;
            UpdatePage();
            return;
        }
        GangEnc.GetGiftCodeList(page);
    }

    private void OnNextPage()
    {
        // Ceiling division over the totals of all pages: 45 codes gives 44 / 20 + 1 = 3 pages, 40
        // gives 2, and 0 gives -1 / 20 + 1 = 1 because integer division truncates toward zero.
        int maxPage = (notFlagCount + flagCount + gotCount - 1) / MAX_COUNT_PER_PAGE + 1;
        if (curPage >= maxPage)
        {
            Msg("已经是最后一页了", "It is already the last page");
            return;
        }
        byte page = (byte)(curPage + 1);
        if (codeDict.ContainsKey(page))
        {
            UpdateCodeList(codeDict[page]);
            curPage = page;
            UpdatePage();
            return;
        }
        GangEnc.GetGiftCodeList(page);
    }

    /// <summary>
    /// 设置兑换码信息
    /// </summary>
    public void SetCodeList(ActionResult actionResult)
    {
        // The row callback is attached before the first UpdateCodeList call below, which
        // initialises the rows.
        if(codeUIWarpContent == null)
        {
            codeUIWarpContent = transform.Find("Bg/ScrollView/Viewport").GetComponent<UIWarpContent>();
            codeUIWarpContent.onInitializeItem = OnInitCodeItem;
        }
        // The page number comes from the response, not from the button that asked for it, and
        // becomes the cache key.
        curPage = (byte)actionResult["Page"];
        var list = (ActionResult[])actionResult["CodeList"];
        var tempList = new List<GiftCodeItem>();
        foreach(var temp in list)
        {
            var item = new GiftCodeItem();
            item.code = (string)temp["Code"];
            item.flag = (byte)temp["Flag"];
            tempList.Add(item);
        }
        // Replaces any cached copy of the same page.
        codeDict[curPage] = tempList;
        UpdateCodeList(tempList);
        // These are totals over all pages, not counts for this page, and they drive the page
        // count.
        notFlagCount = (byte)actionResult["NotFlag"];
        flagCount = (byte)actionResult["Flag"];
        gotCount = (byte)actionResult["Got"];
        UpdateNum();
        byte month = (byte)actionResult["Month"];
        // curMonth is 0 until the first response, so that response never clears the cache; when a
        // later month differs, every cached page, including the one just stored, is dropped and
        // page 1 is requested again.
        if (curMonth > 0 && month != curMonth)
        {
            // 清空缓存
            codeDict.Clear();
            GangEnc.GetGiftCodeList(1);
        }
        curMonth = month;
        UpdatePage();
    }

    /// <summary>
    /// Copies the entries into codeList, which the row callback and the spoken list both index;
    /// ClearAll then Init rebuilds the rows for the new count.
    /// </summary>
    private void UpdateCodeList(List<GiftCodeItem> _codeList)
    {
        codeList.Clear();
        codeList.AddRange(_codeList);
        codeUIWarpContent.ClearAll();
        codeUIWarpContent.Init(codeList.Count, 0);
    }

    /// <summary>
    /// Called for each row being shown; rows are reused, so every visible state and listener is
    /// reset here, and the listeners capture this entry so a click acts on it.
    /// </summary>
    private void OnInitCodeItem(GameObject go, int dataIndex)
    {
        var code = codeList[dataIndex];
        go.transform.Find("Code").GetComponent<Text>().text = code.code;

        // 未点击
        var notFlag = go.transform.Find("NoFlag").GetComponent<Button>();
        notFlag.gameObject.SetActive(code.flag == 0);
        // Any listener left from the code this row showed before is removed first.
        notFlag.onClick.RemoveAllListeners();
        notFlag.onClick.AddListener(delegate ()
        {
            reqCode = code;
            // Only a request is sent here; the local flag and counters change in UpdateCodeFlag
            // when the reply arrives.
            GangEnc.SetGiftCodeFlag(code.code, 1);
        });

        // 已点击
        var flag = go.transform.Find("Flag").GetComponent<Button>();
        flag.gameObject.SetActive(code.flag == 1);
        flag.onClick.RemoveAllListeners();
        flag.onClick.AddListener(delegate ()
        {
            reqCode = code;
            GangEnc.SetGiftCodeFlag(code.code, 0);
        });

        // 已兑换
        go.transform.Find("Got").gameObject.SetActive(code.flag == 2);
    }

    /// <summary>
    /// The total is the sum of the three counters, matching the page count formula.
    /// </summary>
    private void UpdateNum()
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            transform.Find("Bg/Num").GetComponent<Text>().text = string.Format("Total {0}, Redeemed {1}, Marked {2}, Unmarked {3}",
                (gotCount + flagCount + notFlagCount), gotCount, flagCount, notFlagCount);
        }
        else
        {
            transform.Find("Bg/Num").GetComponent<Text>().text = string.Format("共{0}，已兑换{1}，已标记{2}，未标记{3}",
                (gotCount + flagCount + notFlagCount), gotCount, flagCount, notFlagCount);
        }
    }

    /// <summary>
    /// Uses the same page count formula as OnNextPage.
    /// </summary>
    private void UpdatePage()
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            transform.Find("Bg/PageInfo").GetComponent<Text>().text = string.Format("Page {0}, Total {1} pages", curPage,
                ((notFlagCount + flagCount + gotCount - 1) / MAX_COUNT_PER_PAGE + 1));
        }
        else
        {
            transform.Find("Bg/PageInfo").GetComponent<Text>().text = string.Format("第{0}页，共{1}页", curPage,
                ((notFlagCount + flagCount + gotCount - 1) / MAX_COUNT_PER_PAGE + 1));
        }
    }

    /// <summary>
    /// 响应协议回调标记
    /// </summary>
    /// <param name="flag"></param>
    public void UpdateCodeFlag(byte flag)
    {
        // Moves one count from the entry's old bucket to the new one, for example unmarked to
        // marked gives notFlagCount - 1 and flagCount + 1; an old flag of 2 removes nothing, and
        // any new flag other than 0 or 1 is counted as redeemed.
        if (reqCode.flag == 0)
        {
            notFlagCount--;
        }
        else if (reqCode.flag == 1)
        {
            flagCount--;
        }

        if(flag == 0)
        {
            notFlagCount++;
        }
        else if(flag == 1)
        {
            flagCount++;
        }
        else
        {
            gotCount++;
        }

        reqCode.flag = flag;
        // IndexOf finds the entry by reference in the page now shown, so only that row is redrawn.
        codeUIWarpContent.UpdateItem(codeList.IndexOf(reqCode));
        UpdateNum();
    }

    /// <summary>
    /// Registers spoken elements in screen order: counts, the code list, page info, previous, next
    /// and the tips text, then jumps focus on Screen_PartI.
    /// </summary>
    public override void AddComponentTts()
    {
        // 兑换码
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Read from the label when spoken, so it reflects the latest counts.
                cb.SoundString = transform.Find("Bg/Num").GetComponent<Text>().text;
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/Num"), default(GesturesElementControl), null, null);

        // 礼包码列表
        CreateMainDynamicElement("礼包码", "Gift Code", delegate (DGCallbackParams param)
        {
            // param.Index indexes codeList, the same list passed to the element below.
            var item = codeList[param.Index];
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string customFlagCn;
                string customFlagEn;
                // The spoken suffix states the entry's state and, for 0 and 1, what activating it
                // will do.
                if (item.flag == 0)
                {
                    customFlagCn = "，未标记，点击标记";
                    customFlagEn = ", Unmarked, click to mark";
                }
                else if (item.flag == 1)
                {
                    customFlagCn = "，已标记，点击取消标记";
                    customFlagEn = ", Marked, click to unmark";
                }
                else
                {
                    customFlagCn = "，已兑换";
                    customFlagEn = ", Redeemed";
                }
                PlatformAdaptManage.GetInstance.PlayTextSound(item.code + customFlagCn, item.code + customFlagEn);
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
                // Activating an entry mirrors the row buttons; a redeemed entry sends nothing.
                if (item.flag == 0)
                {
                    reqCode = item;
                    GangEnc.SetGiftCodeFlag(item.code, 1);
                }
                else if(item.flag == 1)
                {
                    reqCode = item;
                    GangEnc.SetGiftCodeFlag(item.code, 0);
                }
            }
        }, codeList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, codeUIWarpContent, default(GesturesElementControl), null, null);

        // 页数
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb) {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = transform.Find("Bg/PageInfo").GetComponent<Text>().text;
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/PageInfo"), default(GesturesElementControl), null, null);

        // 上一页
        CreateMainMenuElement("上一页", "Previous Page", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null,
            transform.Find("Bg/LastBtn").GetComponent<Button>(), default(GesturesElementControl), null, null);

        // 下一页
        CreateMainMenuElement("下一页", "Next Page", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null,
            transform.Find("Bg/NextBtn").GetComponent<Button>(), default(GesturesElementControl), null, null);

        // 提示
        CreateMainMenuElement(transform.Find("Bg/Tips").GetComponent<Text>().text, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null,
            transform.Find("Bg/Tips"), default(GesturesElementControl), null, null);
        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
    }
}
