/*
 * Loading screen that keeps itself registered for gestures, answers taps with system sounds, and
 * speaks the slider's progress as a whole percent through its single speech element.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadLayer : GameBase
{
    [SerializeField]
    private Slider slider;

    private void OnEnable()
    {
        AddGesturesListener(this);
    }

    private void OnDisable()
    {
        RemoveGesturesListener(this);
    }

    /// <summary>
    /// Re-registers on every UpdateAlways call as well as on enable.
    /// </summary>
    public override void UpdateAlways()
    {
        AddGesturesListener(this);
    }

    public override void TwoFingersUpII(int nFingerClick, int nID)
    {
        Debug.Log("---ScreenII Two Fingers Up---");
        AudioManager.PlayAudio("Sound/System/click", false, null, 0, null, null, false);
    }

    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back", false, null, 0, null, null, false);
    }

    public override void AddComponentTts()
    {
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, OnProgressGesture, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_NONE, null, null);
    }

    private void OnProgressGesture(ref GesturesCb cb)
    {
        // Ignores the callback's update type and speaks at once; the slider value is scaled and
        // truncated, so 0.456 is read as 45.
        PlatformAdaptManage.GetInstance.PlayTextSound(string.Format(base.UseEnglish ? "{0}% loading" : "百分之{0}加载中", (int)(this.slider.value * 100f)), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
    }
}
