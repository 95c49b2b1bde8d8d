/*
 * Places a reused scroll item by its index and forwards its pointer-enter to the owning
 * UIWarpContent; WarpContent must be set before Index, because the Index setter reads it at once.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIWarpContentItem : MonoBehaviour
{
    void OnDestroy()
    {
        warpContent = null;
    }
    private int index;
    private UIWarpContent warpContent;
    public UIWarpContent WarpContent { set { warpContent = value; } }
    public int Index
    {
        set
        {
            index = value;
            transform.localPosition = warpContent.getLocalPositionByIndex(index);
            // An index of 3 gives the object the name ScrollItem3.
            this.gameObject.name = "ScrollItem" + index;
            // A negative index is still placed and renamed, but it gets no initializer call and no
            // gesture binding.
            if (warpContent.onInitializeItem != null && index >= 0)
            {
                warpContent.onInitializeItem(gameObject, index);
                EXUI exuiScript = GetComponent<EXUI>();
                if (exuiScript != null && GesturesBaseLayer.GestureEnable)
                {
                    var param = new DGCallbackParams(index, ActionCallBackUpdate.Update_cb_SoundText, GesturesDirection.GD_RIGHT);
                    // Clearing first keeps a single listener on the item however often it is
                    // reindexed.
                    exuiScript.onPointerEnter.RemoveAllListeners();
                    exuiScript.onPointerEnter.AddListener(() =>
                    {
                        if (warpContent.callback != null && GesturesBaseLayer.TouchEnable)
                        {
                            // Reads the field when the pointer enters, so the reported index
                            // follows any later reassignment of this item.
                            param.Index = index;
                            warpContent.callback(param);
                        }
                    });
                }
            }
        }
        get
        {
            return index;
        }
    }
}
