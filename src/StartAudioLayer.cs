/*
 * Plays a story voice clip while scrolling the story text upward, so the scroll covers the text's
 * height over the clip's length. The layer closes itself when the clip ends, when Skip is pressed,
 * or after a tap is confirmed. AudioManager.IsPlayStory is set while the layer is shown and
 * cleared in Destroy, which also runs overAction.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StartAudioLayer : GameBase
{
    public AudioClip audioClip;

    AudioSource audioSource;

    public System.Action overAction;

    public override void Init()
    {
        AudioManager.IsPlayStory = true;
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.clip = audioClip;
        audioSource.volume = AudioManager.VoiceVolume;
        audioSource.Play();
        transform.Find("Skip").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
        storyText = transform.Find("Mask/Text");
        storyText.position = new Vector3(UnityEngine.Screen.width / 2, 50);
        StartCoroutine(SetDelta());
    }
    private IEnumerator SetDelta()
    {
        yield return new WaitForEndOfFrame();
        // Waits until the end of the frame before reading the text height. delta is in units per
        // second, so a 900-high text with a 50 s clip gives (900 + 100) / 50 = 20. Until this
        // runs, delta is 0 and the text stays still.
        delta = ((storyText.GetComponent<RectTransform>().sizeDelta.y + 100) / audioSource.clip.length);
    }


    private float delta;
    private Transform storyText;

    public string Story
    {
        set
        {
            transform.Find("Mask/Text").GetComponent<Text>().text = value;
        }
    }



    public override void UpdateAlways()
    {
        if (!audioSource.isPlaying)
        {
            Destroy(gameObject);
        }
        storyText.localPosition += new Vector3(0, delta * Time.deltaTime);
    }
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back", false);
        CreateMakeSure("你确定要跳过剧情吗？", () =>
        {
            // Unity's null check is true once this layer has already been destroyed, for example
            // when the clip ended while the dialog was open.
            if (this != null)
            {
                Destroy(gameObject);
            }
        }, null, "Are you sure you want to skip the plot?");
    }

    public override void Destroy()
    {
        if (overAction != null)
        {
            overAction();
        }
        AudioManager.IsPlayStory = false;
    }

   
}
