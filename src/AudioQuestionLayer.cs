/*
 * Plays audioClip once on an AudioSource it adds, at the sound volume, and sets
 * AudioManager.IsPlayStory while it runs. UpdateAlways destroys the object once playback stops.
 * The Destroy override runs overAction if MyWorldLayer exists, then clears the flag.
 */
using System;
using UnityEngine;


public class AudioQuestionLayer : GameBase
{
    /// <summary>
    /// Must be assigned before Init, which plays it.
    /// </summary>
    [HideInInspector]
    public AudioClip audioClip;
    private AudioSource audioSource;
    public System.Action overAction;

    private float delta;

    /// <summary>
    /// 初始化并播放音频
    /// </summary>
    public override void Init()
    {
        AudioManager.IsPlayStory = true;
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = audioClip;
        audioSource.volume = AudioManager.SoundVolume;
        audioSource.Play();
    }

    /// <summary>
    /// 一直更新方法
    /// </summary>
    public override void UpdateAlways()
    {
        if (!audioSource.isPlaying)
        {
            Destroy(gameObject);
        }
    }

    public override void FingerDown(int nFingerClick, int nID)
    {

    }

    public override void Destroy()
    {
        if (overAction != null && MyWorldLayer.GetInstance != null)
        {
            overAction();
        }

        AudioManager.IsPlayStory = false;
    }
}
