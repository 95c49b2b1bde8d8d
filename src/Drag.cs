/*
 * Passes each drag's pointer movement since the previous event to the onDrag callback, and on a
 * click outside the SelectRole scene plays a random attack animation through the UICamera on the
 * same object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

/// <summary>
/// 鼠标拖动的方法处理
/// </summary>
public class Drag : MonoBehaviour, IDragHandler, IPointerClickHandler
{
    private Action<Vector2> m_onDrag;
    /// <summary>
    /// 拖动的回调处理
    /// </summary>
    public Action<Vector2> onDrag
    {
        get
        {
            return m_onDrag;
        }
        set
        {
            m_onDrag = value;
        }
    }

    /// <summary>
    /// 鼠标拖动时做的处理
    /// </summary>
    /// <param name="eventData">事件收集器</param>
    public void OnDrag(PointerEventData eventData)
    {
        // With no callback set, drags are ignored.
        if (m_onDrag != null)
            m_onDrag(eventData.delta);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "SelectRole")
        {
            // Random.Range with ints excludes the upper bound, so the animation name is Attack1,
            // Attack2 or Attack3.
            transform.GetComponent<UICamera>().RoleAnimation("Attack" + UnityEngine.Random.Range(1, 4));
        }
    }
}
