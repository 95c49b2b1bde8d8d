// Stand-in for UnityEngine.UI.ScrollRect (Unity UI): a scroll view; it keeps whether it scrolls
// vertically and the vertical scroll position (0 bottom, 1 top) as plain values.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public bool vertical { get; set; } = true;

        public float verticalNormalizedPosition { get; set; }

        protected virtual void LateUpdate()
        {
        }
    }
}
