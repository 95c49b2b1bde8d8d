/*
 * Speaks the quantity field and the confirm and cancel buttons of a purchase dialog; its own logic
 * is limited to gesture handling.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 购买种子界面
/// </summary>
public class JiaYuanBuyBeforeLayer : GameBase
{
    /// <summary>
    /// Gestures are listened for only while the object is enabled. A back gesture presses the
    /// cancel button, reusing its click listeners.
    /// </summary>
    private void OnEnable()
    {
        AddGesturesListener(this);
    }
    private void OnDisable()
    {
        RemoveGesturesListener(this);
    }
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back");
        transform.Find("cancelButton").GetComponent<Button>().onClick.Invoke();
    }

    public override void AddComponentTts()
    {
        CreateMainMenuElement("购买数量", "Purchase Quantity", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("InputField").GetComponent<InputField>());
        CreateMainMenuElement("确定", "Confirm", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("sureButton").GetComponent<Button>());
        CreateMainMenuElement("取消", "Cancel", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("cancelButton").GetComponent<Button>());
    }

}
