// Stand-in for UnityEngine.UI.HorizontalLayoutGroup (Unity UI): keeps the spacing between the
// children; no layout is computed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : UIBehaviour
    {
        public float spacing { get; set; }
    }
}
