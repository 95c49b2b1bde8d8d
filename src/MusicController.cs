/*
 * Changes and controls background music on the AudioSource of its own GameObject, using fades run
 * as coroutines. Each request first stops any running fade through the hiding StopAllCoroutines,
 * which installs a clip still waiting in nextClip so an interrupted change is not lost, and then
 * starts a new fade. Volume moves by a sixtieth of AudioManager.MusicVolume per frame, so a full
 * fade takes about sixty frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 播放背景音乐 默认从头开始播放
/// </summary>
public class MusicController : MonoBehaviour {

    private AudioSource audioSource;
    private AudioClip nextClip;

    void Start () {
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// 设置背景音乐
    /// </summary>
    public void SetMusic(AudioClip clip)
    {
        StopAllCoroutines();
        nextClip = clip;
        StartCoroutine(TransMusicClip(clip));
    }

    /// <summary>
    /// Declared with new, so it runs only when called through a MusicController reference; calls
    /// through a MonoBehaviour reference reach the base method and skip the clip swap.
    /// </summary>
    public new void StopAllCoroutines()
    {
        //如果有 立刻更换背景音乐
        if(nextClip != null && nextClip != audioSource.clip)
        {
            audioSource.clip = nextClip;
            nextClip = null;
        }

        base.StopAllCoroutines();
    }

    public void SetMusic(ushort cmd)
    {
        StopAllCoroutines();
        StartCoroutine(TransMusicClip(cmd));
    }

    IEnumerator TransMusicClip(AudioClip clip)
    {
        float step = AudioManager.MusicVolume / 60f;
        while (audioSource.volume > 0)
        {
            audioSource.volume -= step;
            yield return 0;
        }

        //如果 执行完关闭的协程之后 下一个音乐没有更改了保持播放
        if (nextClip == clip)
        {
            // The volume is reset to the full setting here because the fade left it at 0.
            audioSource.clip = nextClip;
            nextClip = null;
            audioSource.volume = AudioManager.MusicVolume;
            audioSource.Play();
        }
    }

    IEnumerator TransMusicClip(ushort cmd)
    {
        float step = AudioManager.MusicVolume / 60f;

        // 0 fades out then stops, 1 starts playback then fades in, and 2 fades out then pauses;
        // any other value does nothing.
        switch (cmd)
        {
            case 0: // stop
            {
                while (audioSource.volume > 0)
                {
                    audioSource.volume -= step;
                    yield return 0;
                }
                audioSource.Stop();
            }
            break;

            case 1: // play
            {
                audioSource.Play();
                while (audioSource.volume < AudioManager.MusicVolume)
                {
                    audioSource.volume += step;
                    yield return 0;
                }
                // Snaps to the exact setting, because the last step can overshoot it.
                audioSource.volume = AudioManager.MusicVolume;
            }
            break;

            case 2: // pause
            {
                while (audioSource.volume > 0)
                {
                    audioSource.volume -= step;
                    yield return 0;
                }
                audioSource.Pause();
            }
            break;
        }
    }
}
