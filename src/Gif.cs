/*
 * Plays a frame animation on the required Image by stepping through the sprites list at frameRate
 * frames per second in Update. A countdown timer is reset to 1 / frameRate on each frame change.
 * Play and Pause toggle stepping while keeping the current frame, and Stop returns to the first
 * frame. With loop off, the object deactivates itself after the last frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
///GIF图片
[RequireComponent(typeof(Image))]
public class Gif : MonoBehaviour
{
    [SerializeField]
    private Dropdown.OptionDataList sprites;
    [SerializeField]
    [Range(0, 60)]
    private float frameRate = 30;
    [SerializeField]
    private bool playAutomatically = true;
    [SerializeField]
    private bool loop = true;

    private byte curIndex;
    private Image image;
    public float FrameRate
    {
        get { return frameRate; }
        // Clamps to 0 to 60 like the inspector Range; timer is not reset here, so the new rate
        // takes effect from the next frame change.
        set
        {
            if (value < 0)
                value = 0;
            if (value > 60)
                value = 60;
            frameRate = value;
        }
    }
    private float timer;

    // Use this for initialization
    private void Start()
    {
        image = GetComponent<Image>();
        image.sprite = sprites.options[curIndex].image;
        // A frameRate of 0 makes this float division infinite, so the animation stays on its first
        // frame.
        timer = 1 / frameRate;
    }

    // Update is called once per frame
    private void Update()
    {
        if (playAutomatically)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                curIndex++;
                if (curIndex >= sprites.options.Count)
                {
                    curIndex = 0;
                    // With loop off, the object is deactivated on wrapping before the sprite is
                    // updated, so the last frame stays on the Image.
                    if (!loop)
                    {
                        gameObject.SetActive(false);
                        return;
                    }
                }
                image.sprite = sprites.options[curIndex].image;
                timer = 1 / frameRate;
            }
        }
    }

    /// <summary>
    /// 播放
    /// </summary>
    public void Play()
    {
        playAutomatically = true;
    }

    /// <summary>
    /// 暂停时图片停在当前帧
    /// </summary>
    public void Pause()
    {
        // timer is left as it is, so Play resumes with whatever time remained on the current
        // frame.
        playAutomatically = false;
    }

    /// <summary>
    /// 停止时图片成为第一帧
    /// </summary>
    public void Stop()
    {
        playAutomatically = false;
        curIndex = 0;
        image.sprite = sprites.options[0].image;
        timer = 1 / frameRate;
    }

    public void SetSprites(List<Sprite> spList)
    {
        // The new sprites appear from the next frame change onward.
        sprites.options.Clear();
        foreach (var sprite in spList)
        {
            sprites.options.Add(new Dropdown.OptionData(sprite));
        }
    }
}
