/*
 * Shows a spinning wait indicator that listens for gestures only while enabled. Touches play click
 * or back sounds, and a callback element speaks a loading message.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitReqLayer :GameBase
{
    private float startTime = 0f;
    private void OnEnable()
    {
        this.startTime = Time.time;
        AddGesturesListener(this);
    }
    private void OnDisable()
    {
        RemoveGesturesListener(this);
    }
    public override void UpdateAlways()
    {
        // Turns a fixed 10 degrees on each UpdateAlways call, so spin speed follows how often that
        // call comes.
        this.transform.Rotate(new Vector3(0, 0, 10));
    }

    public override void TwoFingersUpII(int nFingerClick, int nID)
    {
        Debug.Log("---ScreenII Two Fingers Up---");
        AudioManager.PlayAudio("Sound/System/click");
    }
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back");
    }
    public override void AddComponentTts()
    {
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT,
          OnLoadingGesture, ScreenArea.Screen_PartI);
    }
    private void OnLoadingGesture(ref GesturesCb cb)
    {
        //停留2秒再播报
        if (Time.time - this.startTime > 2f)
        {
            // Speaks only after more than 2 seconds since OnEnable reset startTime; a gesture at
            // 1.5 s stays silent.
            PlatformAdaptManage.GetInstance.PlayTextSound("加载中", "Loading");
        }
    }
}
