// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic (Unity UI): the base of the drawn UI
// elements; here it only keeps the values the scripts set and read, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
