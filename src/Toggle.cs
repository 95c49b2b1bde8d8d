/*
 * Extends the UI toggle for touch and gesture input. Clicks and presses made with more than one
 * finger are ignored. Selection in gesture mode moves the shared highlight onto the toggle. An
 * optional label switches between a selected color and its original color as the toggle changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(EXUI))]
public class Toggle : UnityEngine.UI.Toggle
{
    public Text targetText;
    public Color selTextColor;
    Color nomTextColor;

    public override void OnPointerClick(PointerEventData eventData)
    {
        // Multi-touch clicks return before the base, so the toggle's value stays unchanged.
        if (Input.touchCount > 1)
        {
            return;
        }
        base.OnPointerClick(eventData);
    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (Input.touchCount > 1)
        {
            return;
        }
        base.OnPointerDown(eventData);
    }
    public override void OnSelect(BaseEventData eventData)
    {
        // Unlike the input field, the base selection handling runs before the highlight moves.
        base.OnSelect(eventData);
        if (GesturesBaseLayer.GestureEnable)
        {
            RectTransform effect = GameEnvironment.GetInstance.transform.Find("SelectEffect/Effect2").GetComponent<RectTransform>();
            RectTransform select = GetComponent<RectTransform>();
            effect.pivot = select.pivot;
            effect.position = select.position;
            effect.sizeDelta = new Vector2(select.rect.width + 5, select.rect.height + 5);
            effect.gameObject.SetActive(true);
            GesturesBaseLayer.go = gameObject;
        }
    }
    public override void OnDeselect(BaseEventData eventData)
    {
        base.OnDeselect(eventData);
        GetComponent<EXUI>().isOnSelect = false;
    }
    protected override void Start()
    {
        base.Start();
        if (targetText != null)
        {
            // The original label color is captured once here; later changes to targetText.color
            // are lost on the next switch back.
            nomTextColor = targetText.color;
            // Covers toggles that start on, since no value change fires for the starting state.
            if (isOn)
            {
                targetText.color = selTextColor;
            }
            onValueChanged.AddListener((arg0) =>
            {
                if (arg0)
                {
                    targetText.color = selTextColor;
                }
                else
                {
                    targetText.color = nomTextColor;
                }
            });
        }
    }
}
