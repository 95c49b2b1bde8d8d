/*
 * Runs a 60-second timed mini-game screen. Init hides the world layer and turns on story audio.
 * Left and right finger gestures speak the remaining time and the score. UpdateAlways counts down
 * every frame and calls timeAction once whenever the isOn flag is cleared. The game reports result
 * 2 as lost when time runs out, or as won when the score text reaches 15, then destroys its own
 * object. The Destroy override restores the world layer, runs endAction and destroys
 * currentGameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SherkLayer : GameBase
{
    /// <summary>
    /// Seconds left. The display shows it truncated to a whole number.
    /// </summary>
    private float timer = 60f;
    [SerializeField]
    Text time;
    public GameObject currentGameObject;
    public Text score;
    /// <summary>
    /// While false, the next UpdateAlways invokes timeAction and then sets it true.
    /// </summary>
    bool isOn;
    public Button shootBtn;
    Text OverText;
    public Action endAction;
    public Action timeAction;
    private float time2;
    int time1;
    public override void Init()
    {
        AudioManager.IsPlayStory = true;
        MyWorldLayer.GetInstance.gameObject.SetActive(false);
        OverText = transform.Find("OverText").GetComponent<Text>();

        base.Init();
    }
  
    public override void FingerLeft(int nFingerClick, int nID)
    {
        PlatformAdaptManage.GetInstance.PlayTextSound($"剩余{time.text}秒", $"{time.text} seconds remaining");
    }

    public override void FingerRight(int nFingerClick, int nID)
    {
        PlatformAdaptManage.GetInstance.PlayTextSound($"当前得分{score.text}", $"Current score {score.text}");
    }

    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back", false);
    }

    public override void Destroy()
    {
        AudioManager.IsPlayStory = false;
        // The world layer may already be gone, so it is checked before it is re-enabled.
        if (MyWorldLayer.GetInstance != null)
            MyWorldLayer.GetInstance.gameObject.SetActive(true);
        if(endAction != null)
        {
            endAction();
        }
        Destroy(currentGameObject);
    }

    private void WriteText(string text)
    {
        OverText.gameObject.SetActive(true);
        OverText.text = text;
    }

    /// <summary>
    /// Clearing the flag makes the next frame call timeAction once more.
    /// </summary>
    public void IsOn()
    {
        isOn = false;
    }

    public override void UpdateAlways()
    {

        if (!isOn)
        {
            // Called without a null check, so timeAction must be assigned before the first update.
            timeAction();
            isOn = true;
        }
        timer -= Time.deltaTime;
        // The cast truncates toward zero, so 59.7 shows "59" and -0.4 shows "0".
        time.text = ((int)timer).ToString();
        if (timer < 0f)
        {
            FubenEnc.SendGameResult(2, false);
            Destroy(gameObject);
            // The return stops the score check from sending a second result in the same frame.
            return;
        }
        // The score is read back from its label, which must hold an integer for int.Parse.
        if (int.Parse(score.text) >= 15)
        {
            FubenEnc.SendGameResult(2, true);
            Destroy(gameObject);
        }
    }
}
