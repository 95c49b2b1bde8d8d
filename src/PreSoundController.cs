/*
 * Replays its own AudioSource at random intervals and updates its volume from the audio settings
 * every frame, while story playback mutes it. In voice mode it is audible, and may replay, only
 * while GameBase.IsTtsTop holds for MyWorldLayer or the player's role is more than 6 units away.
 * Otherwise it uses the sound volume and replays without that check.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PreSoundController : MonoBehaviour
{
    [SerializeField]
    [Range(0, 3600)]
    public float randMin;

    [SerializeField]
    [Range(0, 3600)]
    public float randMax;

    public bool isVoice = false; //是否为声音

    AudioSource audioSource;
    float lastPlayTime = 0f;
    float rand = 0f;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        lastPlayTime = Time.time;
        // Random.Range with floats can return either bound, so with randMin 10 and randMax 30 the
        // wait is some value from 10 to 30 seconds.
        rand = Random.Range(randMin, randMax);
    }

    void Update()
    {
        if (AudioManager.IsPlayStory)
        {
            audioSource.volume = 0;
            return;
        }

        if (isVoice)
        {
            if (MyWorldLayer.GetInstance != null && RoleController.GetInstance != null)
            {
                bool b = GameBase.IsTtsTop(MyWorldLayer.GetInstance) 
                    || (Vector3.Distance(RoleController.GetInstance.transform.position, this.transform.position) > 6);
                if (b)
                {
                    audioSource.volume = AudioManager.VoiceVolume;
                }
                else
                {
                    audioSource.volume = 0;
                }

                //检查随机播放的声音
                if(randMax > 0 && b)
                {
                    // A replay needs the clip to be finished and more than rand seconds since the
                    // last start, because lastPlayTime records the start time; a randMax of 0
                    // turns replay off.
                    if(!audioSource.isPlaying && Time.time - lastPlayTime > rand)
                    {
                        audioSource.Play();
                        lastPlayTime = Time.time;
                        rand = Random.Range(randMin, randMax);
                    }
                }
            }
        }
        else
        {
            audioSource.volume = AudioManager.SoundVolume;
            //检查随机播放的声音
            if (randMax > 0)
            {
                if (!audioSource.isPlaying && Time.time - lastPlayTime > rand)
                {
                    audioSource.Play();
                    lastPlayTime = Time.time;
                    rand = Random.Range(randMin, randMax);
                }
            }
        }
    }
}
