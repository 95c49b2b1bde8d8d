/*
 * Keeps a cursor (soundIndex) over a list-like object whose size is read by reflection from a
 * public Count property, and moves that cursor in response to navigation gestures. Each move
 * method clamps the cursor, scrolls the parent's UIWarpContent when the parent's UIObject is one,
 * and then reports the index and direction through the callback given at construction. Stepping
 * one item past either end plays the edge sound. DyanmicChild exposes a child ScreenElement whose
 * nCurSound is synced to the cursor whenever it is read.
 */
using UnityEngine;
using UnityEngine.UI;

public class DynamicGestures
{
    private int soundIndex = 0;
    public int SoundIndex
    {
        get { return soundIndex; }
        set
        {
            // Out-of-range values are ignored without clamping, so the previous index stays.
            if ((value >= 0) && (value < (int)dataListRef.GetType().GetProperty("Count").GetValue(dataListRef, null)))
            {
                soundIndex = value;
            }
        }
    }
    /// <summary>
    /// Any object with a public int Count property works; without one, GetProperty returns null and
    /// every Count read throws.
    /// </summary>
    private object dataListRef;
    /// <summary>
    /// Step size for the skip methods; for example, SkipToPreItems from index 15 lands on 5.
    /// </summary>
    private const int skipItemNum = 10;
    private ScreenElement dyanmicLayer;
    public ScreenElement DyanmicChild
    {
        get
        {
            dyanmicLayer.nCurSound = soundIndex;
            return dyanmicLayer;
        }
    }

    // 子元素使用的回调函数类型
    public delegate void DynamicGesturesCallback(DGCallbackParams param);
    private DynamicGesturesCallback callBack;
    private UIWarpContent UIContent;
    // 构造函数
    public DynamicGestures(object dataListRef, DynamicGesturesCallback callBack, ScreenElement parentNode)
    {
        dyanmicLayer = new ScreenElement()
        {
            ComponentType = GesturesComponentType.ComponentType_Dynamic_Child,
            parentNode = parentNode
        };
        // parentNode must be non-null. When its UIObject is not a UIWarpContent this field is
        // null, and the scrolling and selection calls are skipped.
        UIContent = parentNode.cbObject.UIObject as UIWarpContent;
        soundIndex = 0;
        this.dataListRef = dataListRef;
        this.callBack = callBack;
    }

    public int Count
    {
        get
        {
            Debug.Assert(dataListRef != null);
            return (int)dataListRef.GetType().GetProperty("Count").GetValue(dataListRef, null);
        }
    }


    public void NextItem()
    {
        int listCount = (int)dataListRef.GetType().GetProperty("Count").GetValue(dataListRef, null);
        if (listCount == 0){ return; }
        // 参数合法性检查
        if (soundIndex >= 0 && soundIndex < listCount) { soundIndex++; }
        // For example, with 5 items at index 4, the index becomes 5, is clamped back to 4 and the
        // edge sound plays, yet the callback still fires for item 4.
        if (soundIndex > listCount - 1){ soundIndex = listCount - 1;  AudioManager.PlayAudio("Sound/System/edge"); }
        else if (soundIndex < 0){ soundIndex = 0; }
        if (UIContent != null)
        {
            UIContent.setScrollItem(soundIndex, GesturesDirection.GD_RIGHT);
        }
        // 通知子元素播放音效
        DynamicCallback(soundIndex,GesturesDirection.GD_RIGHT);
    }

    public void PreItem()
    {
        int listCount = (int)dataListRef.GetType().GetProperty("Count").GetValue(dataListRef, null);
        if (listCount == 0){ return; }
        // 参数合法性检查
        if (soundIndex >= 0 && soundIndex < listCount) { soundIndex--; }
        if (soundIndex > listCount - 1){ soundIndex = listCount - 1; }
        else if (soundIndex < 0){ soundIndex = 0; AudioManager.PlayAudio("Sound/System/edge"); }
        if (UIContent != null)
        {
            UIContent.setScrollItem(soundIndex, GesturesDirection.GD_LEFT);
        }
        // 通知子元素播放音效
        DynamicCallback(soundIndex,GesturesDirection.GD_LEFT);
    }

    // 当前的设置，不滚动
    public void CurItem()
    {
        int listCount = (int)dataListRef.GetType().GetProperty("Count").GetValue(dataListRef, null);
        if (listCount == 0){ return; }
        // 参数合法性检查
        if (soundIndex >= listCount){ soundIndex = listCount - 1; }
        if (UIContent != null)
        {
            UIContent.setScrollItem(soundIndex, GesturesDirection.GD_DOWN);
        }
        // 通知子元素播放音效
        DynamicCallback(soundIndex,GesturesDirection.GD_DOWN);
    }

    public void SkipToPreItems()
    {
        // From index 7 the jump is cut to 0; from index 0 the index stays at 0 and, unlike a
        // single step, plays no edge sound.
        if ((int)dataListRef.GetType().GetProperty("Count").GetValue(dataListRef, null) == 0){ return; }
        // 参数合法性检查
        if (soundIndex - skipItemNum >= 0){ soundIndex = soundIndex - skipItemNum; }
        else if (soundIndex > 0 && soundIndex - skipItemNum < 0){ soundIndex = 0; }
        if (UIContent != null)
        {
            UIContent.setScrollItem(soundIndex, GesturesDirection.GD_LEFT);
        }
        // 通知子元素播放音效
        DynamicCallback(soundIndex,GesturesDirection.GD_LEFT);
    }

    public void SkipToNextItems()
    {
        int listCount = (int)dataListRef.GetType().GetProperty("Count").GetValue(dataListRef, null);
        // A jump that would reach or pass the end leaves the index unchanged instead of moving to
        // the last item; with 12 items, index 5 stays at 5.
        if (listCount == 0){ return; }
        // 参数合法性检查
        if (soundIndex + skipItemNum < listCount){ soundIndex = soundIndex + skipItemNum; }
        if (UIContent != null)
        {
            UIContent.setScrollItem(soundIndex, GesturesDirection.GD_RIGHT);
        }
        // 通知子元素播放音效
        DynamicCallback(soundIndex,GesturesDirection.GD_RIGHT);
    }

    public void SkipToFirstItem()
    {
        if ((int)dataListRef.GetType().GetProperty("Count").GetValue(dataListRef, null) > 0){ soundIndex = 0; }
        else
        {
            // An empty list parks the cursor at -1 and skips both the scroll and the callback.
            soundIndex = -1;
            return;
        }
        if (UIContent != null)
        {
            UIContent.setScrollItem(soundIndex, GesturesDirection.GD_LEFT);
        }
        // 通知子元素播放音效
        DynamicCallback(soundIndex,GesturesDirection.GD_LEFT);
    }

    public void SkipToEndItem()
    {
        // Count is read twice by reflection, and the last index is Count - 1.
        if ((int)dataListRef.GetType().GetProperty("Count").GetValue(dataListRef, null) > 0){ soundIndex = (int)dataListRef.GetType().GetProperty("Count").GetValue(dataListRef, null) - 1; }
        else
        {
            soundIndex = -1;
            return;
        }
        if (UIContent != null)
        {
            UIContent.setScrollItem(soundIndex, GesturesDirection.GD_RIGHT);
        }
        // 通知子元素播放音效
        DynamicCallback(soundIndex,GesturesDirection.GD_RIGHT);
    }

    private void DynamicCallback(int index,GesturesDirection dir, ActionCallBackUpdate type = ActionCallBackUpdate.Update_cb_SoundText)
    {
        // Nothing is reported without a callback or for a negative index. Only sound-text updates,
        // the default, move the list's selection; function updates from ExecuteDynamicAction do
        // not.
        if (callBack != null)
        {
            if (index >= 0)
            {
                // 通知子元素播放音效
                DGCallbackParams param = new DGCallbackParams(index, type, dir);
                callBack(param);
                if (UIContent != null && type == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    UIContent.setSelect(index);
                }
            }
        }
    }

    // 执行动态布局中的功能
    public void ExecuteDynamicAction(int index,GesturesDirection dir, ActionCallBackUpdate type = ActionCallBackUpdate.Update_cb_function)
    {
        // -1 is accepted and stored, which clears the cursor with no callback. Values below -1
        // keep the current cursor and run its action again if it is in range.
        if (index >= -1){ soundIndex = index; }
        if (soundIndex >= 0 && soundIndex < (int)dataListRef.GetType().GetProperty("Count").GetValue(dataListRef, null)){ DynamicCallback(soundIndex,dir,type); }
    }
}
