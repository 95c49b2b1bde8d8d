/*
 * Runs a 60-second shooting screen for game 1. Its audio, world-layer and gesture handling match
 * the other timed layer, and FingerUp also fires the shoot button. The result is sent only from
 * the Destroy override, which rates the round a win when the score text is at least 20.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShootLayer : GameBase
{
    private float timer = 60f;
    [SerializeField]
    Text time;
    public Text score;
    public Button shootBtn;
    public Action endAction;
    public override void Init()
    {
        AudioManager.IsPlayStory = true;
        MyWorldLayer.GetInstance.gameObject.SetActive(false);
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

    public override void FingerUp(int nFingerClick, int nID)
    {
        // Invokes the button's onClick listeners, so a finger-up acts the same as a tap.
        shootBtn.onClick.Invoke();
    }
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back", false);
    }
    public override void Destroy()
    {
        AudioManager.IsPlayStory = false;
        MyWorldLayer.GetInstance.gameObject.SetActive(true);
        if (endAction != null)
        {
            endAction();
        }
        // A score of "20" sends true and "19" sends false. The label must hold an integer.
        FubenEnc.SendGameResult(1, int.Parse(score.text) >= 20);
    }

    public override void UpdateAlways()
    {
        timer -= Time.deltaTime;
        time.text = ((int)timer).ToString();
        if (timer < 0f)
        {
            // Unlike the other layer, this one has no score goal, so the round ends only when time
            // runs out.
            Destroy(gameObject);
        }
    }

}
