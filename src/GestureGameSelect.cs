/*
 * Moves, shows and hides a single highlight overlay, the SelectEffect/Effect1 child of the
 * GameEnvironment instance, to mark the gesture-selected control. Select and Deselect take a menu
 * node and act only when gestures are enabled and the node is a ScreenElement. They hand off to
 * CreateSelect and CreateDeselect, which work directly on a component or the overlay.
 */
using UnityEngine;
using UnityEngine.UI;
public class GestureGameSelect
{
    public static void CreateSelect(Component selectComponent)
    {
        // Inactive objects are ignored, except UIWarpContent lists, which are highlighted even
        // when not active in the hierarchy.
        if (GameEnvironment.GetInstance == null || selectComponent == null || null == selectComponent.gameObject 
            || (!selectComponent.gameObject.activeInHierarchy && !(selectComponent is UIWarpContent)))
        { return; }
        if (GesturesBaseLayer.GestureEnable)
        {
            GameObject goRef = selectComponent.gameObject;
            if (goRef != null)
            {
                // 获取当前选择元素，将Select遮罩移动到当前按钮的位置，然后将遮罩显示
                RectTransform ts = GameEnvironment.GetInstance.transform.Find("SelectEffect/Effect1").GetComponent<RectTransform>();
                if (null == ts) { return; }
                RectTransform sta = goRef.GetComponent<RectTransform>();
                if (null == sta) { return; }
                // The overlay copies the target's pivot and world position, then grows 5 units
                // wider and taller; for example, a 100x40 button gets a 105x45 overlay.
                ts.pivot = sta.pivot;
                ts.position = sta.position;
                ts.sizeDelta = new Vector2(sta.rect.width + 5.0f, sta.rect.height + 5.0f);
                ts.gameObject.SetActive(true);
            }
        }
    }
    public static void Select(MenuBaseLayer currentElem)
    {
        // 判断当前选中的按钮
        if (GesturesBaseLayer.GestureEnable)
        {
            var elem = currentElem as ScreenElement;
            if (elem != null)
            {
                if (elem.cbObject.UIObject != null)
                {
                    Component component = elem.cbObject.UIObject as Component;
                    if (component == null) { return; }
                    CreateSelect(component);
                }
                else
                {
                    // A ScreenElement with no UI object hides the overlay rather than leaving it
                    // on the previous control.
                    if (GameEnvironment.GetInstance != null)
                    {
                        // 将遮罩隐藏
                        GameEnvironment.GetInstance.transform.Find("SelectEffect/Effect1").gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public static void CreateDeselect()
    {
        if (GameEnvironment.GetInstance != null)
        {
            // 将遮罩隐藏
            GameEnvironment.GetInstance.transform.Find("SelectEffect/Effect1").gameObject.SetActive(false);
        }
    }
   
    public static void Deselect(MenuBaseLayer currentElem)
    {
        // 判断当前选中的按钮
        if (GesturesBaseLayer.GestureEnable)
        {
            var elem = currentElem as ScreenElement;
            if (elem != null)
            {
                if (elem.cbObject.UIObject != null)
                {
                    Component component = elem.cbObject.UIObject as Component;
                    // The type must match exactly. Deselecting an InputField clears the platform's
                    // current input, and this happens before the Component check.
                    if (typeof(InputField) == elem.cbObject.UIObject.GetType())
                    {
                        PlatformAdaptManage.GetInstance.CurInput = null;
                    }
                    if (component == null) { return; }
                    CreateDeselect();
                }
            }
        }
    }
}
