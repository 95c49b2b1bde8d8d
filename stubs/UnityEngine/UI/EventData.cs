// Stand-in for the Unity UI event data and handler interfaces (UnityEngine.EventSystems):
// BaseEventData, PointerEventData and the pointer/drag handler interfaces.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
    }

    public interface IDragHandler : IEventSystemHandler
    {
    }

    /// <summary>
    /// Data of a UI event.
    /// </summary>
    public class BaseEventData
    {
    }

    /// <summary>
    /// Data of a pointer event: screen position, movement since the last event, drag state.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }

        public Vector2 delta { get; set; }

        public bool dragging { get; set; }
    }
}
