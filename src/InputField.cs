/*
 * Adapts the UI input field for touch and gesture input. Clicks with more than one finger down are
 * ignored; other clicks go to PlatformAdaptManage instead of the base handler. Selection in
 * gesture mode moves a shared highlight onto the field. Disable and destroy clear the manager's
 * current-input state only when it points at this field.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(EXUI))]
public class InputField : UnityEngine.UI.InputField
{
    public override void OnPointerClick(PointerEventData eventData)
    {
        if (Input.touchCount>1)
        {
            return;
        }
        // Base OnPointerClick is not called, so activating the field is left to
        // PlatformAdaptManage.
        PlatformAdaptManage.GetInstance.ActiveInputField(this);
    }
    /// <summary>
    /// Neither branch forwards to the base, so a press never starts the base's own press handling.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (Input.touchCount>1)
        {
            return;
        }
    }
    public override void OnSelect(BaseEventData eventData)
    {
        if (GesturesBaseLayer.GestureEnable)
        {
            RectTransform effect = GameEnvironment.GetInstance.transform.Find("SelectEffect/Effect2").GetComponent<RectTransform>();
            RectTransform select = GetComponent<RectTransform>();
            effect.pivot = select.pivot;
            effect.position = select.position;
            // The highlight is sized 5 units larger than the field in each dimension, on the same
            // pivot and position, so it frames the field.
            effect.sizeDelta = new Vector2(select.rect.width + 5, select.rect.height + 5);
            effect.gameObject.SetActive(true);
            // Records this object as the one gestures currently act on.
            GesturesBaseLayer.go = gameObject;
        }
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        base.OnDeselect(eventData);
        GetComponent<EXUI>().isOnSelect = false;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Clears the shared state only when it belongs to this field, so disabling another field
        // leaves the active one intact.
        if (PlatformAdaptManage.GetInstance.CurInput == this)
        {
            PlatformAdaptManage.GetInstance.CurInput = null;
            PlatformAdaptManage.GetInstance.IsInInput = false;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (PlatformAdaptManage.GetInstance.CurInput==this)
        {
            PlatformAdaptManage.GetInstance.CurInput = null;
            PlatformAdaptManage.GetInstance.IsInInput = false;
        }
    }
}
