// Stand-in for UnityEngine.EventSystems.EventSystem (Unity UI): the current selection, the
// Select/Deselect calls on it, and each frame the keys and typed text for the focused InputField.
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;
        private GameObject m_CurrentSelected;

        /// <summary>
        /// The enabled event system; when the scene has none, one is made on a new object
        /// "EventSystem" that survives scene loads.
        /// </summary>
        public static EventSystem current
        {
            get
            {
                if (s_Current == null)
                {
                    var go = new GameObject("EventSystem");
                    DontDestroyOnLoad(go);
                    s_Current = go.AddComponent<EventSystem>();
                }
                return s_Current;
            }
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_CurrentSelected; }
        }

        /// <summary>
        /// Makes <paramref name="selected"/> the selection: the Selectables on the old object get
        /// OnDeselect, then those on the new one get OnSelect.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            if (m_CurrentSelected == selected)
            {
                return;
            }
            GameObject old = m_CurrentSelected;
            m_CurrentSelected = selected;
            var eventData = new BaseEventData();
            if (old != null)
            {
                foreach (Selectable s in old.GetComponents<Selectable>())
                {
                    if (s.isActiveAndEnabled)
                    {
                        s.OnDeselect(eventData);
                    }
                }
            }
            if (selected != null)
            {
                foreach (Selectable s in selected.GetComponents<Selectable>())
                {
                    if (s.isActiveAndEnabled)
                    {
                        s.OnSelect(eventData);
                    }
                }
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (s_Current == null)
            {
                s_Current = this;
            }
        }

        protected override void OnDisable()
        {
            if (s_Current == this)
            {
                s_Current = null;
            }
            base.OnDisable();
        }

        /// <summary>
        /// Hands this frame's keys and typed text to the selected InputField while it is focused.
        /// </summary>
        protected virtual void Update()
        {
            if (s_Current != this || m_CurrentSelected == null)
            {
                return;
            }
            InputField field;
            if (m_CurrentSelected.TryGetComponent(out field) && field.isFocused)
            {
                field.ProcessKeys();
            }
        }
    }
}
