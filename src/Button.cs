/*
 * Extends the standard UI button with lazily created pointer-enter, pointer-exit and hold events,
 * and ignores clicks and presses while more than one touch is down. In gesture mode, selecting the
 * button moves a shared selection frame over it, and deselecting it clears the selection flag on
 * the required EXUI component.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
[RequireComponent(typeof(EXUI))]
public class Button : UnityEngine.UI.Button
{
    private UnityEvent m_onPointerExit;
    /// <summary>
    /// 指针进入时的回调
    /// </summary>
    public UnityEvent onPointerEnter
    {
        // Created on first access; the empty setter makes assignment do nothing, so listeners have
        // to be added to the returned event.
        get
        {
            if (m_onPointerEnter == null)
                m_onPointerEnter = new UnityEvent();
            return m_onPointerEnter;
        }
        set { }
    }
    private UnityEvent m_onPointerEnter;
    /// <summary>
    /// 指针离开时的回调
    /// </summary>
    public UnityEvent onPointerExit
    {
        get
        {
            if (m_onPointerExit == null)
                m_onPointerExit = new UnityEvent();
            return m_onPointerExit;
        }
        set { }
    }

    private UnityEvent m_onHoldPress;
    /// <summary>
    /// 长按触发处理
    /// </summary>
    public UnityEvent onHoldPress
    {
        get
        {
            if (m_onHoldPress == null)
                m_onHoldPress = new UnityEvent();
            return m_onHoldPress;
        }
        set { }
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        // Returning early keeps a second finger from producing a click.
        if (Input.touchCount > 1)
            return;
        base.OnPointerClick(eventData);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        // The field is checked rather than the property, so no event object is created when
        // nothing has subscribed.
        if (m_onPointerEnter != null)
            m_onPointerEnter.Invoke();
        base.OnPointerEnter(eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        if (m_onPointerExit != null)
            m_onPointerExit.Invoke();
        base.OnPointerExit(eventData);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (Input.touchCount > 1)
            return;
        base.OnPointerDown(eventData);
    }

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);
        // The frame moves only when gestures are enabled and SelectEffect/Effect2 exists; it
        // copies the button's pivot and position, is 5 units larger in width and height, and
        // GesturesBaseLayer.go records the selected object.
        if (GesturesBaseLayer.GestureEnable && GameEnvironment.GetInstance != null && GameEnvironment.GetInstance.transform.Find("SelectEffect/Effect2") != null)
        {
            var effect2 = GameEnvironment.GetInstance.transform.Find("SelectEffect/Effect2").GetComponent<RectTransform>();
            var button = GetComponent<RectTransform>();
            effect2.pivot = button.pivot;
            effect2.position = button.position;
            effect2.sizeDelta = new Vector2(button.rect.width + 5, button.rect.height + 5);
            effect2.gameObject.SetActive(true);
            GesturesBaseLayer.go = gameObject;
        }
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        base.OnDeselect(eventData);
        // RequireComponent guarantees the EXUI component that this lookup expects.
        GetComponent<EXUI>().isOnSelect = false;
    }
}
