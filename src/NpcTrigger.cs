/*
 * Makes an object interactive as an NPC. Its trigger collider tracks whether the role tagged
 * MyRole is inside, toggling MyWorldLayer's OK button and firing onEnter and onExit. A child named
 * Click turns a pointer press into onClick, first walking the role over if it is outside. The
 * component also shows the roleName label at the screen position of the Name child while the
 * object is rendered and the role camera is within 40 units.
 */
using UnityEngine;
using UnityEngine.AI;
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 
/// NPC触发器
/// 
/// </summary>
[RequireComponent(typeof(MeshRenderer))]
public class NpcTrigger : MonoBehaviour
{
    public string npcName;

    /// <summary>
    /// 是否启用触发器时自动导航，该值设置无效
    /// </summary>
    [HideInInspector]
    public bool isNav = true;

    /// <summary>
    /// Set while the MyRole collider is inside this trigger, and cleared on exit or when the
    /// component is disabled.
    /// </summary>
    [HideInInspector]
    public bool isRoleIn = false;


    [SerializeField]
    private UnityEvent m_onClick;

    [SerializeField]
    private UnityEvent m_onEnter;

    [SerializeField]
    private UnityEvent m_onExit;

    /// <summary>
    /// The label is owned by this trigger, which destroys it in OnDestroy.
    /// </summary>
    [HideInInspector]
    public GameObject roleName;

    public int dataId { get; set; }
    
    /// <summary>
    /// OnWillRenderObject sets this flag during rendering and Update clears it, so during Update it
    /// shows whether the object was drawn in the previous frame.
    /// </summary>
    private bool isInField;

    private void Awake()
    {
        if (transform.Find("Click") != null)
        {
            EventTrigger eventTrigger2 = transform.Find("Click").gameObject.AddComponent<EventTrigger>();
            EventTrigger.Entry cancelEntry2 = new EventTrigger.Entry();
            cancelEntry2.eventID = EventTriggerType.PointerDown;
            cancelEntry2.callback.AddListener((BaseEventData data) =>
            {
                // Presses are ignored while the player is following a team.
                if (Global.GetInstance.Fairyland.IsFollowTeam)
                {
                    return;
                }
                if (isRoleIn)
                {
                    onClick.Invoke();
                    return;
                }
                // The arrival callback checks isRoleIn again, and onClick fires only if the role
                // has actually ended up inside the trigger.
                RoleController.GetInstance.StartAutomove(transform.position, () =>
                {
                    if (isRoleIn)
                    {
                        onClick.Invoke();
                    }
                }, 0);
            });
            eventTrigger2.triggers.Add(cancelEntry2);
        }
    }

    private void Update()
    {
        if (roleName != null && RoleController.GetInstance != null && RoleController.GetInstance.roleCamera != null)
        {
            // The label appears only if the object was rendered and the role camera is within 40
            // units; otherwise it is hidden every frame.
            if (isInField && Vector3.Distance(RoleController.GetInstance.roleCamera.transform.position, transform.position) < 40)
            {
                roleName.transform.position = RoleController.GetInstance.roleCamera.WorldToScreenPoint(transform.Find("Name").position);
                roleName.gameObject.SetActive(true);
            }
            else
            {
                roleName.gameObject.SetActive(false);
            }
            isInField = false;
        }
    }

    private void OnWillRenderObject()
    {
        isInField = true;
    }

    private void OnDisable()
    {
        // Releases the OK button if the role was inside when the object was disabled, since
        // OnTriggerExit may not run afterwards.
        if (isRoleIn)
        {
            if (MyWorldLayer.GetInstance != null)
            {
                MyWorldLayer.GetInstance.SetOkBtn(false);
            }
            isRoleIn = false;
        }

        isInField = false;
        if (roleName != null)
        {
            roleName.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The getter creates the event on first use so callers can always add listeners. The setter
    /// discards its value, so listeners must be added through the getter.
    /// </summary>
    public UnityEvent onClick
    {
        get
        {
            if (m_onClick == null)
                m_onClick = new UnityEvent();
            return m_onClick;
        }
        set { }
    }

    public UnityEvent onEnter
    {
        get
        {
            if (m_onEnter == null)
                m_onEnter = new UnityEvent();
            return m_onEnter;
        }
        set { }
    }

    public UnityEvent onExit
    {
        get
        {
            if (m_onExit == null)
                m_onExit = new UnityEvent();
            return m_onExit;
        }
        set { }
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag.Equals("MyRole"))
        {
            isRoleIn = true;

            if (MyWorldLayer.GetInstance != null)
            {
                MyWorldLayer.GetInstance.SetOkBtn(true);
            }

            if (m_onEnter != null)
            {
                m_onEnter.Invoke();
            }
        }
    }

    private void OnTriggerStay(Collider collider)
    {
        if (collider.tag.Equals("MyRole") && isRoleIn && MyWorldLayer.GetInstance != null)
        {
            // Keeps the OK button active for as long as the role stays inside.
            MyWorldLayer.GetInstance.ActiveOkBtn();
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag == "MyRole")
        {
            isRoleIn = false;

            MyWorldLayer.GetInstance.SetOkBtn(false);

            // onExit fires only when m_onEnter is also non-null, which is the case once it has
            // been serialized or created by the onEnter getter.
            if (m_onEnter != null)
            {
                if (m_onExit != null)
                {
                    m_onExit.Invoke();
                }
            }
        }
    }

    private void OnDestroy()
    {
        if (roleName != null)
        {
            // Destroys the label object this trigger owns when the trigger itself is destroyed.
            Destroy(roleName);
            roleName = null;
        }
    }
}
