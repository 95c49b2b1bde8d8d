using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrolling list that builds its rows from one item template. It sits on a list's Viewport;
/// rows are copies of the template under the child "Content", named "ScrollItem{index}" by
/// UIWarpContentItem and filled by the screen through onInitializeItem. Rows are laid out in lines
/// of maxPerLine from the top. With viewCount above 0 only that many lines are kept as objects and
/// rows are reused as the list scrolls; with 0 every row is kept.
/// </summary>
public class UIWarpContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int dataIndex);

    /// <summary>
    /// Fills a row with the data at dataIndex; runs again whenever a row is reused or its data moves.
    /// </summary>
    public OnInitializeItem onInitializeItem;

    /// <summary>
    /// Speech callback of the dynamic menu bound to this list (set by GesturesBaseLayer); rows call
    /// it when the pointer enters them.
    /// </summary>
    public DynamicGestures.DynamicGesturesCallback callback;

    /// <summary>
    /// Number of lines kept as row objects; 0 keeps a row for every item.
    /// </summary>
    public int viewCount;

    /// <summary>
    /// Keeps the list where it is: setScrollItem does not move it.
    /// </summary>
    public bool isStopScroll;

    /// <summary>
    /// Set by screens whose rows are hit targets (SoulSynthesizeLayer); the list does not read it.
    /// </summary>
    public bool IsHitItem;

    [SerializeField]
    private GameObject itemTemplate;
    [SerializeField]
    private int maxPerLine = 1;
    [SerializeField]
    private Vector2 spacing;

    private Transform content;
    private int firstLine;
    private readonly List<UIWarpContentItem> items = new List<UIWarpContentItem>();

    /// <summary>
    /// Number of items in the list (spoken by ControlTypes as the list size).
    /// </summary>
    public int Count { get; set; }

    /// <summary>
    /// Upper limit of the list given to Init; 0 when it has none.
    /// </summary>
    public int MaxCount { get; private set; }

    /// <summary>
    /// Data index of the first item in view.
    /// </summary>
    public int ScrollIndex
    {
        get { return firstLine * LineSize; }
    }

    private int LineSize
    {
        get { return maxPerLine > 0 ? maxPerLine : 1; }
    }

    private Transform Content
    {
        get
        {
            if (content == null)
            {
                content = transform.Find("Content");
            }
            return content;
        }
    }

    private Vector2 CellSize
    {
        get
        {
            RectTransform rect = itemTemplate != null ? itemTemplate.GetComponent<RectTransform>() : null;
            Vector2 size = rect != null ? new Vector2(rect.rect.width, rect.rect.height) : Vector2.zero;
            return size + spacing;
        }
    }

    /// <summary>
    /// Starts the list over with count items, scrolled to the top, and builds the rows in view.
    /// </summary>
    public void Init(int count, int maxCount = 0)
    {
        if (itemTemplate != null)
        {
            itemTemplate.SetActive(false);
        }
        Count = count < 0 ? 0 : count;
        MaxCount = maxCount;
        firstLine = 0;
        Content.localPosition = Vector3.zero;
        Refresh(0);
    }

    /// <summary>
    /// An item was inserted at index: rows from there on show the moved data again.
    /// </summary>
    public void AddItem(int index)
    {
        Count++;
        Refresh(index);
    }

    /// <summary>
    /// The item at index was removed: rows from there on show the moved data again, and a row
    /// beyond the new end is removed.
    /// </summary>
    public void DelItem(int index)
    {
        if (Count <= 0)
        {
            return;
        }
        Count--;
        if (firstLine > MaxFirstLine())
        {
            firstLine = MaxFirstLine();
            Content.localPosition = LinePosition(firstLine);
        }
        Refresh(index);
    }

    /// <summary>
    /// Fills the row of index again when it is in view.
    /// </summary>
    public void UpdateItem(int index)
    {
        UIWarpContentItem item = FindItem(index);
        if (item != null)
        {
            item.Index = index;
        }
    }

    /// <summary>
    /// Removes every row and empties the list.
    /// </summary>
    public void ClearAll()
    {
        foreach (UIWarpContentItem item in items)
        {
            if (item != null)
            {
                RemoveItem(item);
            }
        }
        items.Clear();
        Count = 0;
        MaxCount = 0;
        firstLine = 0;
        Content.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Scrolls so that the item at index is in view: moving forward (GD_RIGHT) brings it in as the
    /// last line, any other direction as the first.
    /// </summary>
    public void setScrollItem(int index, GesturesDirection dir)
    {
        if (isStopScroll || index < 0 || index >= Count)
        {
            return;
        }
        int line = index / LineSize;
        int lines = LinesInView();
        if (line >= firstLine && line < firstLine + lines)
        {
            return;
        }
        int first = dir == GesturesDirection.GD_RIGHT ? line - lines + 1 : line;
        ScrollToLine(first, Vector3.zero);
    }

    /// <summary>
    /// Puts the selection frame on the row of index.
    /// </summary>
    public void setSelect(int index)
    {
        UIWarpContentItem item = FindItem(index);
        if (item != null)
        {
            GestureGameSelect.CreateSelect(item.transform);
        }
    }

    /// <summary>
    /// Position of the row of index inside Content.
    /// </summary>
    public Vector3 getLocalPositionByIndex(int index)
    {
        Vector2 cell = CellSize;
        return new Vector3((index % LineSize) * cell.x, -(index / LineSize) * cell.y, 0f);
    }

    /// <summary>
    /// How far Content is scrolled past the first line in view; with fixedScrollPosition it keeps
    /// the view on the same rows after items are inserted above them.
    /// </summary>
    public Vector3 offsetScrollPosition()
    {
        return Content.localPosition - LinePosition(firstLine);
    }

    /// <summary>
    /// Scrolls so that the item at index is the first in view, offset as offsetScrollPosition gave.
    /// </summary>
    public void fixedScrollPosition(Vector3 offset, int index)
    {
        ScrollToLine(index / LineSize, offset);
    }

    private void ScrollToLine(int line, Vector3 offset)
    {
        firstLine = Mathf.Clamp(line, 0, MaxFirstLine());
        Content.localPosition = LinePosition(firstLine) + offset;
        Refresh(Count);
    }

    private Vector3 LinePosition(int line)
    {
        return new Vector3(0f, line * CellSize.y, 0f);
    }

    private int TotalLines()
    {
        return (Count + LineSize - 1) / LineSize;
    }

    private int LinesInView()
    {
        return viewCount > 0 ? viewCount : TotalLines();
    }

    private int MaxFirstLine()
    {
        return Mathf.Max(0, TotalLines() - LinesInView());
    }

    private UIWarpContentItem FindItem(int index)
    {
        foreach (UIWarpContentItem item in items)
        {
            if (item != null && item.Index == index)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Makes the rows match the items in view, in ascending order: rows whose item left the view
    /// are reused for items that entered it, missing rows are made from the template, and spare
    /// rows are removed. Rows kept at index changedFrom or later are filled again.
    /// </summary>
    private void Refresh(int changedFrom)
    {
        items.RemoveAll(item => item == null);
        int first = firstLine * LineSize;
        int last = Mathf.Min(Count, (firstLine + LinesInView()) * LineSize);
        List<UIWarpContentItem> spare = new List<UIWarpContentItem>();
        foreach (UIWarpContentItem item in items)
        {
            if (item.Index < first || item.Index >= last)
            {
                spare.Add(item);
            }
        }
        for (int index = first; index < last; index++)
        {
            UIWarpContentItem item = FindItem(index);
            if (item != null && !spare.Contains(item))
            {
                if (index >= changedFrom)
                {
                    item.Index = index;
                }
                continue;
            }
            if (spare.Count > 0)
            {
                item = spare[0];
                spare.RemoveAt(0);
            }
            else
            {
                item = CreateItem();
                if (item == null)
                {
                    return;
                }
            }
            item.Index = index;
        }
        foreach (UIWarpContentItem item in spare)
        {
            items.Remove(item);
            RemoveItem(item);
        }
    }

    /// <summary>
    /// Takes a row out of Content at once, so a new row of the same name made in this frame is the
    /// one found there, and destroys it.
    /// </summary>
    private static void RemoveItem(UIWarpContentItem item)
    {
        item.transform.SetParent(null);
        Destroy(item.gameObject);
    }

    private UIWarpContentItem CreateItem()
    {
        if (itemTemplate == null)
        {
            Debug.LogWarning("UIWarpContent has no item template: " + name);
            return null;
        }
        GameObject go = Instantiate(itemTemplate, Content);
        go.SetActive(true);
        UIWarpContentItem item = go.GetComponent<UIWarpContentItem>();
        if (item == null)
        {
            item = go.AddComponent<UIWarpContentItem>();
        }
        item.WarpContent = this;
        items.Add(item);
        return item;
    }
}
