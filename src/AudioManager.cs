/*
 * Drives the game's audio through static state: one looping music source on a persistent object,
 * short-lived per-clip sources for effects and voice lines, and four clamped volumes that are
 * mirrored into GamePrefs. CreatAudioManager must run first, because the music, speaker-mode and
 * listener members use the objects it creates. Clips are loaded asynchronously by GameEnvironment,
 * and every clip source is built inside the load callback and registered in audioList, which
 * footstep code reads to limit load. A settings menu steps a selected option left and right and
 * raises or lowers its volume in 0.1 steps, with spoken feedback. The same file also holds a
 * component that silences its AudioSource outside an angular sector around the player's role, and
 * a footstep player that picks clips by horse and ground type.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using GameCommon;
using System;

/// <summary>
/// AudioManager
/// 背景音乐：m1.wav，...
/// </summary>
public class AudioManager
{
    /// <summary>
    /// Audio ids of voice lines that must not overlap: a new line stops the last one of its id.
    /// </summary>
    public enum VoiceOrder : ushort
    {
        Npc = 103,
    }

    /// <summary>
    /// The looping background-music source; it shares the "BgMusic" object with the MusicController
    /// and the listener, so it is null until CreatAudioManager runs.
    /// </summary>
    private static AudioSource audioPlay;
    /// <summary>
    /// Listener that SetAudioListener moves; since it lives on the same object, the music source
    /// moves with it.
    /// </summary>
    private static AudioListener audioListener;
    /// <summary>
    /// Speaker configuration read once in CreatAudioManager and then changed and re-applied by the
    /// AudioMode setter.
    /// </summary>
    private static AudioConfiguration audioConfig;
    /// <summary>
    /// Backing field for IsPlayStory; footsteps of other roles are skipped while it is true.
    /// </summary>
    private static bool isPlayStory = false;

    //游戏音效音量(0.0f~1.0f)
    private static float soundVolume = GamePrefs.SoundVolume;

    /// <summary>
    /// Setting true fades the music to a pause; setting false fades it back in and asks the ChatJy
    /// layer, if present, to play messages queued while it was paused.
    /// </summary>
    public static bool IsPlayStory
    {
        get { return isPlayStory; }
        set
        {
            isPlayStory = value;
            if (value)
                PauseBgMusic(true);
            else
            {
                PlayBgMusic(true);
                // Find returns null when the layer is not open; only then is the queued-message
                // playback skipped.
                Transform chatJyTrans = GameEnvironment.GetInstance.transform.Find("NormalLayer/ChatJy");
                if (chatJyTrans != null)
                    chatJyTrans.GetComponent<ChatJyLayer>().PlayWaitMsgList();
            }
        }
    }

    /// <summary>
    /// Mutes through the global AudioListener.volume, so it affects every source; any nonzero
    /// global volume reads as not muted, and unmuting always restores 1.
    /// </summary>
    public static bool Mute
    {
        get { return AudioListener.volume == 0 ? true : false; }
        set { AudioListener.volume = value == true ? 0 : 1; }
    }

    /// <summary>
    /// Volume for sound effects; PlayAudio reads it only when it creates a source, so a change does
    /// not reach clips already playing.
    /// </summary>
    public static float SoundVolume
    {
        get { return soundVolume; }
        set
        {
            // Clamps to 0..1 before storing; for example 0.95 + 0.1 = 1.05 is stored as 1, which
            // the menu then announces as 10 and "at its maximum".
            if (value < 0f)
                value = 0f;
            else if (value > 1f)
                value = 1f;

            soundVolume = value;
            GamePrefs.SoundVolume = value;
        }
    }

    //游戏语音音量(0.0f~1.0f)
    private static float voiceVolume = GamePrefs.VoiceVolume;
    /// <summary>
    /// Volume for voice clips played with isVoice true; like SoundVolume it is applied only at
    /// source creation.
    /// </summary>
    public static float VoiceVolume
    {
        get { return voiceVolume; }
        set
        {
            if (value < 0f)
                value = 0f;
            else if (value > 1f)
                value = 1f;

            voiceVolume = value;
            GamePrefs.VoiceVolume = value;
        }
    }

    //游戏聊天语音音量(0.0f~1.0f)
    private static float voiceMsgVolume = GamePrefs.VoiceMsgVolume;
    /// <summary>
    /// Volume for chat voice messages; besides saving it, the setter forwards it to GameEnvironment
    /// on a 0..10 integer scale.
    /// </summary>
    public static float VoiceMsgVolume
    {
        get { return voiceMsgVolume; }
        set
        {
            if (value < 0f)
                value = 0f;
            else if (value > 1f)
                value = 1f;

            voiceMsgVolume = value;
            GamePrefs.VoiceMsgVolume = value;
            // The cast truncates rather than rounds, so 0.55 becomes 5 and 1.0 becomes 10.
            GameEnvironment.SetVoiceMsgVolume((int)(value*10));
        }
    }

    // 游戏背景音乐音量(0.0f~1.0f)
    private static float musicVolume = GamePrefs.MusicVolume;
    /// <summary>
    /// Unlike the other volumes this one is pushed straight to the live music source, so it needs
    /// CreatAudioManager to have run.
    /// </summary>
    public static float MusicVolume
    {
        get { return musicVolume; }
        set
        {
            if (value < 0f)
                value = 0f;
            else if (value > 1f)
                value = 1f;

            musicVolume = value;
            // Changes the level of the music that is already playing at once, without a fade.
            audioPlay.volume = value;
            GamePrefs.MusicVolume = value;
        }
    }

    /// <summary>
    /// Reads the stored mode from GamePrefs; writing maps 1..4 to a speaker mode and re-applies the
    /// whole audio configuration.
    /// </summary>
    public static int AudioMode
    {
        get { return GamePrefs.AudioMode; }
        set
        {
            // Taken before the reset so the music can be restarted afterwards if it was playing.
            bool isPlay = audioPlay.isPlaying;
            switch (value)
            {
                case 1:
                    //立体声扬声器
                    audioConfig.speakerMode = AudioSpeakerMode.Stereo;
                    break;
                case 2:
                    //耳机
                    audioConfig.speakerMode = AudioSpeakerMode.Mono;
                    break;
                case 3:
                    //西尔赞家庭影院
                    audioConfig.speakerMode = AudioSpeakerMode.Mode5point1;
                    break;
                case 4:
                    //希尔赞家庭影院5.1
                    audioConfig.speakerMode = AudioSpeakerMode.Prologic;
                    break;
                // Any value outside 1..4 falls back to mode 1 and 1 is what gets saved, so the
                // stored mode is always one of the handled values.
                default:
                    value = 1;
                    audioConfig.speakerMode = AudioSpeakerMode.Stereo;
                    break;
            }
            // Re-applies the configuration; the music is restarted below only when it was playing
            // before this call.
            AudioSettings.Reset(audioConfig);
            GamePrefs.AudioMode = value;
            if (isPlay)
                audioPlay.Play();
        }
    }

    /// <summary>
    /// Index of the selected option in the audio settings menu, compared against SetOption values;
    /// it starts at 0.
    /// </summary>
    private static byte curSetOption = 0;
    /// <summary>
    /// Setter announces the newly selected option by speech before storing it; a value matching no
    /// case is stored silently.
    /// </summary>
    private static byte CurSetOption
    {
        set
        {
            switch (value)
            {
                case ((int)SetOption.SoundVolume):
                    PlatformAdaptManage.GetInstance.PlayTextSound("音效音量设置", "Sound volume setting");
                    break;
                case ((int)SetOption.VoiceVolume):
                    PlatformAdaptManage.GetInstance.PlayTextSound("语音音量设置", "Voice volume setting");
                    break;
                case ((int)SetOption.MusicVolume):
                    PlatformAdaptManage.GetInstance.PlayTextSound("音乐音量设置", "Music volume setting");
                    break;
                case ((int)SetOption.VoiceMsgVolume):
                    PlatformAdaptManage.GetInstance.PlayTextSound("语音消息音量设置", "Voice message volume setting");
                    break;
            }
            curSetOption = value;
        }
    }

    /// <summary>
    /// Moves the selection one step down; at SoundVolume it stays put, re-announces that option and
    /// plays the edge sound.
    /// </summary>
    public static void AudioSetMenuLeft()
    {
        // Without this stop the byte would step below SoundVolume, and at 0 it would wrap to 255.
        if(curSetOption == (int)SetOption.SoundVolume)
        {
            CurSetOption = (byte)(SetOption.SoundVolume);
            PlayAudio("Sound/System/edge");
            return;
        }
        CurSetOption = (byte)(curSetOption-1);
    }

    /// <summary>
    /// Moves the selection one step up; at MusicVolume it stays put, re-announces that option and
    /// plays the edge sound.
    /// </summary>
    public static void AudioSetMenuRight()
    {
        if (curSetOption == (int)SetOption.MusicVolume)
        {
            CurSetOption = (byte)(SetOption.MusicVolume);
            PlayAudio("Sound/System/edge");
            return;
        }
        CurSetOption = (byte)(curSetOption + 1);
    }

    /// <summary>
    /// Raises the selected volume by 0.1; when the "Setting" layer is open the change goes through
    /// that layer instead, and the spoken announcement is skipped.
    /// </summary>
    public static void AudioSetMenuUp()
    {
        // Null when the settings screen is not loaded, which selects the direct property change
        // plus speech below.
        SettingLayer promptLayer = GameEnvironment.GetInstance.GetSceneLayerController<SettingLayer>("Setting");
        switch (curSetOption)
        {
            case ((int)SetOption.SoundVolume):
                if (promptLayer == null)
                {
                    SoundVolume += 0.1f;
                    // Speaks the level as Math.Round(volume*10), which hides float drift: 0.6
                    // stored as 0.6000001 is still spoken as 6.
                    PlatformAdaptManage.GetInstance.PlayTextSound("音效音量" + Math.Round(SoundVolume*10) + (SoundVolume>=1?"已最大":""), "Sound Volume " + Math.Round(SoundVolume*10) + (SoundVolume >= 1 ? ", Already at its maximum" : ""));
                }
                else
                    promptLayer.SetSoundVolum(true);
                PlayAudio("Sound/System/click");
                break;
            case ((int)SetOption.VoiceVolume):
                if (promptLayer == null)
                {
                    VoiceVolume += 0.1f;
                    PlatformAdaptManage.GetInstance.PlayTextSound("语音音量" + Math.Round(VoiceVolume * 10) + (VoiceVolume >= 1 ? "已最大" : ""), "Voice Volume " + Math.Round(VoiceVolume * 10) + (VoiceVolume >= 1 ? ", Already at its maximum" : ""));
                }
                else
                    promptLayer.SetVoiceVolum(true);
                // A sample voice clip played at the new voice volume so the player can hear the
                // result.
                PlayAudio("Voice/Game/shouchuanghuanyingnin", true);
                break;
            case ((int)SetOption.MusicVolume):
                if (promptLayer == null)
                {
                    MusicVolume += 0.1f;
                    PlatformAdaptManage.GetInstance.PlayTextSound("音乐音量" + Math.Round(MusicVolume * 10) + (MusicVolume >= 1 ? "已最大" : ""), "Music Volume " + Math.Round(MusicVolume * 10) + (MusicVolume >= 1 ? ", Already at its maximum" : ""));
                }
                else
                    promptLayer.SetMusicVolum(true);
                // No sample is played here, since the change is heard in the running background
                // music.
                break;
            case ((int)SetOption.VoiceMsgVolume):
                if (promptLayer == null)
                {
                    VoiceMsgVolume += 0.1f;
                    PlatformAdaptManage.GetInstance.PlayTextSound("语音消息音量" + Math.Round(VoiceMsgVolume * 10) + (VoiceMsgVolume >= 1 ? "已最大" : ""), "Voice Message Volume " + Math.Round(VoiceMsgVolume * 10) + (VoiceMsgVolume >= 1 ? ", Already at its maximum" : ""));
                }
                else
                    promptLayer.SetVoiceMsgVolum(true);
                PlayAudio("Voice/Game/shouchuanghuanyingnin", true);
                break;
        }
    }

    /// <summary>
    /// Mirror of AudioSetMenuUp that lowers the selected volume by 0.1; the property clamps at 0
    /// and the speech then adds "at its minimum".
    /// </summary>
    public static void AudioSetMenuDown()
    {
        SettingLayer promptLayer = GameEnvironment.GetInstance.GetSceneLayerController<SettingLayer>("Setting");
        switch (curSetOption)
        {
            case ((int)SetOption.SoundVolume):
                if (promptLayer == null)
                {
                    SoundVolume -= 0.1f;
                    // The minimum check uses <= 0, which holds once the setter has clamped a
                    // negative result to 0.
                    PlatformAdaptManage.GetInstance.PlayTextSound("音效音量" + Math.Round(SoundVolume * 10) + (SoundVolume <= 0 ? "已最小" : ""), "Sound Volume " + Math.Round(SoundVolume * 10) + (SoundVolume <= 0 ? ", Already at its minimum" : ""));
                }
                else
                    promptLayer.SetSoundVolum(false);
                PlayAudio("Sound/System/click");
                break;
            case ((int)SetOption.VoiceVolume):
                if (promptLayer == null)
                {
                    VoiceVolume -= 0.1f;
                    PlatformAdaptManage.GetInstance.PlayTextSound("语音音量" + Math.Round(VoiceVolume * 10) + (VoiceVolume <= 0 ? "已最小" : ""), "Voice Volume " + Math.Round(VoiceVolume * 10) + (VoiceVolume <= 0 ? ", Already at its minimum" : ""));
                }
                else
                    promptLayer.SetVoiceVolum(false);
                PlayAudio("Voice/Game/shouchuanghuanyingnin", true);
                break;
            case ((int)SetOption.MusicVolume):
                if (promptLayer == null)
                {
                    MusicVolume -= 0.1f;
                    PlatformAdaptManage.GetInstance.PlayTextSound("音乐音量" + Math.Round(MusicVolume * 10) + (MusicVolume <= 0 ? "已最小" : ""), "Music Volume " + Math.Round(MusicVolume * 10) + (MusicVolume <= 0 ? ", Already at its minimum" : ""));
                }
                else
                    promptLayer.SetMusicVolum(false);
                break;
            case ((int)SetOption.VoiceMsgVolume):
                if (promptLayer == null)
                {
                    VoiceMsgVolume -= 0.1f;
                    PlatformAdaptManage.GetInstance.PlayTextSound("语音消息音量" + Math.Round(VoiceMsgVolume * 10) + (VoiceMsgVolume <= 0 ? "已最小" : ""), "Voice Message Volume " + Math.Round(VoiceMsgVolume * 10) + (VoiceMsgVolume <= 0 ? ", Already at its minimum" : ""));
                }
                else
                    promptLayer.SetVoiceMsgVolum(false);
                PlayAudio("Voice/Game/shouchuanghuanyingnin", true);
                break;
        }
    }

    /// <summary>
    /// Controllers of every clip source created by PlayAudio; RemoveAudio is the only removal in
    /// this file, and FootSound uses the count to limit other roles' steps.
    /// </summary>
    static List<AudioController> audioList = new List<AudioController>();

    /// <summary>
    /// 播放一个音效
    /// </summary>
    public static void PlayAudio(string path, bool isVoice = false, Transform obj = null, ushort audioId = 0, Action<bool> overAction = null, Action<AudioSource> audioAction = null, bool is3d = false)
    {
        // Calls made before the environment is initialized are dropped without loading anything.
        if (GameEnvironment.GetInstance.Initialized == false)
            return;

        // Splits the path into bundle and asset names; "Sound/System/click" loads asset "click"
        // from "Audios/Sound/System", and the Replace turns any backslashes from GetDirectoryName
        // into forward slashes.
        GameEnvironment.GetInstance.LoadAsset<AudioClip>("Audios/" + Path.GetDirectoryName(path).Replace("\\", "/"), Path.GetFileName(path), (go) =>
        {
            // A 3D request with no parent has nowhere to sit, so nothing is created.
            if (obj == null && is3d)
                return;
            // Objects are named "Audio" plus the id, so every default-id clip is named "Audio0".
            GameObject clipObj = new GameObject(string.Format("Audio{0}", audioId));
            AudioController audioCtrl = clipObj.AddComponent<AudioController>();
            audioCtrl.Id = audioId;
            audioCtrl.IsVoice = isVoice;
            audioCtrl.OverAction = overAction;
            // Registered before the clip is checked, so StopAudio and StopAllAudio can reach it by
            // id.
            audioList.Add(audioCtrl);

            AudioSource audioSource = clipObj.AddComponent<AudioSource>();
            // With a parent the source follows that transform and becomes fully 3D, with linear
            // fade from 1 to 50 units; without one it stays 2D at full level.
            if (obj != null)
            {
                clipObj.transform.SetParent(obj);
                clipObj.transform.localPosition = Vector3.zero;
                // 激活音频的空间化功能
                audioSource.spatialBlend = 1.0f;
                // 设定音频的多普勒效应等级为0，意味着产生声音的物体即使在移动，也不会出现音调的偏差 
                audioSource.dopplerLevel = 0;
                // 指定音频的距离衰减类型
                audioSource.rolloffMode = AudioRolloffMode.Linear;
                // 指定音频最大不失真距离和最大声音距离
                audioSource.minDistance = 1;
                audioSource.maxDistance = 50;
            }

            // Voice clips take the voice volume, everything else the effect volume, as they stand
            // when the clip finishes loading.
            if (isVoice)
                audioSource.volume = voiceVolume;
            else
                audioSource.volume = soundVolume;
            audioSource.clip = go as AudioClip;
            // audioAction runs before Play, so a caller can change the clip, pitch, loop or volume
            // first.
            if(audioSource.clip != null)
            {
                if (audioAction != null)
                    audioAction(audioSource);
                audioSource.Play();
            }
            else
                Debug.LogWarningFormat("找不到音频文件: {0}", path);
            
        });
    }

    /// <summary>
    /// 播放一个音效
    /// </summary>
    public static void PlayAudio(string path, bool isVoice, Vector3 pos, ushort audioId = 0, Action<bool> overAction = null, Action<AudioSource> audioAction = null)
    {
        // Same as the Transform overload, but the source is left at a fixed world position and is
        // always 3D.
        if (GameEnvironment.GetInstance.Initialized == false)
            return;

        GameEnvironment.GetInstance.LoadAsset<AudioClip>("Audios/" + Path.GetDirectoryName(path).Replace("\\", "/"), Path.GetFileName(path), (go) =>
        {
            // Unlike the Transform overload, a missing asset is caught here before any object is
            // created or registered.
            if(go == null)
            {
                Debug.LogWarningFormat("找不到音频文件: {0}", path);
                return;
            }

            GameObject clipObj = new GameObject(string.Format("Audio{0}", audioId));
            AudioController audioCtrl = clipObj.AddComponent<AudioController>();
            audioCtrl.Id = audioId;
            audioCtrl.IsVoice = isVoice;
            audioCtrl.OverAction = overAction;
            audioList.Add(audioCtrl);
            AudioSource audioSource = clipObj.AddComponent<AudioSource>();
            // Set in world space and never parented, so the sound stays where it started.
            clipObj.transform.position = pos;
            // 激活音频的空间化功能
            audioSource.spatialBlend = 1.0f;
            // 设定音频的多普勒效应等级为0，意味着产生声音的物体即使在移动，也不会出现音调的偏差 
            audioSource.dopplerLevel = 0;
            // 指定音频的距离衰减类型
            audioSource.rolloffMode = AudioRolloffMode.Linear;
            // 指定音频最大不失真距离和最大声音距离
            audioSource.minDistance = 1;
            audioSource.maxDistance = 50;

            if (isVoice)
                audioSource.volume = voiceVolume;
            else
                audioSource.volume = soundVolume;

            audioSource.clip = go as AudioClip;
            if (audioSource.clip != null)
            {
                if (audioAction != null)
                    audioAction(audioSource);
                audioSource.Play();
            }
            else
                Debug.LogWarningFormat("找不到音频文件: {0}", path);
        });
    }

    /// <summary>
    /// 播放多个连续的音效
    /// </summary>
    public static void PlayAudio(string[] paths, bool isVoice = false, Transform obj = null, ushort audioId = 0, float rate = 1, Action<bool> overAction = null, Action<AudioSource> audioAction = null)
    {
        // Shared by every load callback below; each one schedules its clip at the current value
        // and then adds its own length, so clips play back to back in the order their loads
        // complete.
        float delay = 0f;
        for(ushort index = 0; index < paths.Length; ++index)
        {
            // Copies the loop variable, because a lambda capturing the for variable itself would
            // see its final value rather than this iteration's.
            ushort i = index;
            // Each path starts its own asynchronous load; an empty array loads nothing and never
            // calls overAction.
            GameEnvironment.GetInstance.LoadAsset<AudioClip>("Audios/" + Path.GetDirectoryName(paths[index]).Replace("\\", "/"), Path.GetFileName(paths[index]), (go) =>
            {
                GameObject clipObj = new GameObject(string.Format("Audio{0}-{1}", audioId, i + 1));
                AudioController audioCtrl = clipObj.AddComponent<AudioController>();
                audioCtrl.Id = audioId;
                audioCtrl.IsVoice = isVoice;
                // Only the last path's controller gets the completion callback, and only its
                // source is passed to audioAction.
                if (i == paths.Length - 1)
                    audioCtrl.OverAction = overAction;
                audioList.Add(audioCtrl);
                AudioSource audioSource = clipObj.AddComponent<AudioSource>();
                if (obj != null)
                {
                    clipObj.transform.SetParent(obj);
                    clipObj.transform.localPosition = Vector3.zero;
                    // 激活音频的空间化功能
                    audioSource.spatialBlend = 1.0f;
                    // 设定音频的多普勒效应等级为0，意味着产生声音的物体即使在移动，也不会出现音调的偏差 
                    audioSource.dopplerLevel = 0;
                    // 指定音频的距离衰减类型
                    audioSource.rolloffMode = AudioRolloffMode.Linear;
                    // 指定音频最大不失真距离和最大声音距离
                    audioSource.minDistance = 1;
                    audioSource.maxDistance = 50;
                }

                if (isVoice)
                    audioSource.volume = voiceVolume;
                else
                    audioSource.volume = soundVolume;

                audioSource.clip = go as AudioClip;
                if (audioSource.clip != null)
                {
                    if (i == paths.Length - 1 && audioAction != null)
                        audioAction(audioSource);
                    // Delayed start instead of waiting on the previous clip: with lengths 2s and
                    // 3s and rate 1, the second clip starts 2 seconds after it is scheduled.
                    audioSource.PlayDelayed(delay);
                    // rate shortens the gap for sped-up playback: with rate 2 a 2-second clip adds
                    // 1 second, so the next clip starts 1 second later.
                    delay += audioSource.clip.length / rate;
                }
                else
                    Debug.LogWarningFormat("找不到音频文件: {0}", paths[i]);
            });
        }
    }

    /// <summary>
    /// 停止所有音效
    /// </summary>
    public static void StopAllAudio()
    {
        // Stops every registered source but leaves the controllers in audioList, so the count read
        // by FootSound is unchanged.
        for (ushort i = 0; i < audioList.Count; ++i)
        {
            audioList[i].GetComponent<AudioSource>().Stop();
        }
    }

    /// <summary>
    /// 停止音效
    /// </summary>
    public static void StopAudio(ushort audioId)
    {
        // Stops all controllers that share the id, so several clips played with one id stop
        // together.
        for (ushort i = 0; i < audioList.Count; ++i)
        {
            if (audioList[i].Id == audioId)
                audioList[i].Stop();
        }
    }

    /// <summary>
    /// 初始化音频管理器
    /// </summary>
    public static void CreatAudioManager()
    {
        // Must run once before any music, speaker-mode or listener call; it sets up the speaker
        // mode and the persistent music object.
        audioConfig = AudioSettings.GetConfiguration();
        // A stored mode outside 1..4 leaves the speaker mode as the system returned it.
        switch (GamePrefs.AudioMode)
        {
            case 1:
                //立体声扬声器
                audioConfig.speakerMode = AudioSpeakerMode.Stereo;
                break;
            case 2:
                //立体声耳机
                audioConfig.speakerMode = AudioSpeakerMode.Stereo;
                break;
            case 3:
                //西尔赞家庭影院
                audioConfig.speakerMode = AudioSpeakerMode.Mode5point1;
                break;
            case 4:
                //希尔赞家庭影院5.1
                audioConfig.speakerMode = AudioSpeakerMode.Prologic;
                break;
        }
        // Applies the configuration before the music source exists, so nothing is playing yet.
        AudioSettings.Reset(audioConfig);

        // Kept across scene loads, so the music source, listener and MusicController survive scene
        // changes.
        GameObject obj = new GameObject("BgMusic");
        UnityEngine.Object.DontDestroyOnLoad(obj);
        obj.AddComponent<MusicController>();
        audioListener = obj.AddComponent<AudioListener>();
        audioPlay = obj.AddComponent<AudioSource>();
        // The music starts at the saved level, centered and looping until it is stopped or
        // replaced.
        audioPlay.volume = musicVolume;
        audioPlay.panStereo = 0;
        audioPlay.loop = true;
        
        // The saved mute flag is applied through the global listener volume, which also silences
        // effect and voice clips.
        if (GamePrefs.MuteAllSound)
            Mute = true;
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public static void PlayBgMusic(string path, bool isGradual = true)
    {
        // Shared by both loading routes: it names the clip after path, then starts it, cross-fades
        // to it, hard-swaps it, or keeps the current track when the names match.
        Action<UnityEngine.Object> Callback = (obj) =>
        {
            if (obj == null)
                return;

            // Frees assets no longer referenced, such as a previous track that has been swapped
            // out.
            Resources.UnloadUnusedAssets();
            AudioClip audioClip = obj as AudioClip;
            if (audioClip != null)
            {
                // The lambda captures the path variable, so for bundle loads it sees the remapped
                // name set below, while custom files keep the requested name; the same-track check
                // compares these names.
                audioClip.name = path;
                // The first track of the session starts at once, with no fade.
                if (audioPlay.clip == null)
                {
                    audioPlay.clip = audioClip;
                    audioPlay.Play();
                }
                else if (audioPlay.clip.name != audioClip.name)
                {
                    // isGradual hands the new clip to MusicController; otherwise pending fades are
                    // cancelled, volume is restored and the old clip's sample data is unloaded
                    // before the swap.
                    if (isGradual)
                        audioPlay.GetComponent<MusicController>().SetMusic(audioClip);
                    else
                    {
                        audioPlay.GetComponent<MusicController>().StopAllCoroutines();
                        audioPlay.volume = musicVolume;
                        audioPlay.clip.UnloadAudioData();
                        audioPlay.clip = audioClip;
                        audioPlay.Play();
                    }
                }
                else
                {
                    // Requesting the track that is already loaded does not restart it; it only
                    // cancels any fade and restores the volume.
                    audioPlay.GetComponent<MusicController>().StopAllCoroutines();
                    audioPlay.volume = musicVolume;
                }
            }
            else
                Debug.LogWarningFormat("找不到音频文件: Music/{0}", path);
        };

        // When custom music is enabled, a file in the game's "music" folder named after the
        // requested key is used in place of the bundled track.
        if (GamePrefs.CustomBgm)
        {
            // For key "m1" this tries "<root>music\m1.wav" and then "m1.ogg"; if neither exists
            // the bundled lookup below runs.
            string dir_path = GameEnvironment.GameRootPath + "music\\";
            string file_path = dir_path + path + ".wav";
            if (!File.Exists(file_path))
                file_path = dir_path + path + ".ogg";
            if (File.Exists(file_path))
            {
                GameEnvironment.GetInstance.LoadCustomMusic(file_path, Callback);
                return;
            }
        }

        // Maps scene keys to the bundled track they share, for example "Fuben7" to "Fuben1" and
        // every arena key to "m11"; keys not listed are used unchanged.
        if (path == "jiayuan1")
            path = "m7";
        else if(path == "jiayuan2")
            path = "changlefang";
        else if (path == "huodong")
            path = "m8_1";
        else if (path == "binghuozhange")
            path = "qishatan";
        else if (path == "guijing")
            path = "mianhunzhidi";
        else if (path == "Fuben7")
            path = "Fuben1";
        else if (path == "zuduibiwu" || path == "zhengqijue" || path == "yunchouweiwo" || path == "wushentan" || path == "zhanshendian" || path == "danrenbiwu")
            path = "m11";

        // The bundle is chosen by the lowercased first letter of the track name, so "Fuben1" loads
        // from "Audios/Music/f" and "m11" from "Audios/Music/m"; an empty key fails here.
        GameEnvironment.GetInstance.LoadAsset<AudioClip>("Audios/Music/" + path.Substring(0, 1).ToLowerInvariant(), path, Callback);
    }

    /// <summary>
    /// 恢复播放背景音乐
    /// </summary>
    public static void PlayBgMusic(bool isGradual = true)
    {
        //播放背景音乐
        if (isGradual)
        {
            // Cancels any running fade first, so a pause or stop fade cannot finish after this
            // resume.
            audioPlay.GetComponent<MusicController>().StopAllCoroutines();
            audioPlay.GetComponent<MusicController>().SetMusic((ushort)SetMusic.MusicOn);
        }
        else
        {
            audioPlay.GetComponent<MusicController>().StopAllCoroutines();
            audioPlay.volume = musicVolume;
            audioPlay.Play();
        }
    }

    /// <summary>
    /// 停止背景音乐
    /// </summary>
    public static void StopBgMusic(bool isGradual = true)
    {
        // isGradual fades the music out through MusicController; otherwise any fade is cancelled
        // and the source stops at once.
        MusicController music = audioPlay.GetComponent<MusicController>();
        if (isGradual)
        {
            music.StopAllCoroutines();
            music.SetMusic((ushort)SetMusic.MusicOff);
        }
        else
        {
            music.StopAllCoroutines();
            audioPlay.Stop();
        }
    }

    /// <summary>
    /// 暂停背景音乐
    /// </summary>
    public static void PauseBgMusic(bool isGradual = true)
    {
        if (isGradual)
        {
            audioPlay.GetComponent<MusicController>().StopAllCoroutines();
            audioPlay.GetComponent<MusicController>().SetMusic((ushort)SetMusic.MusicPause);
        }
        else
        {
            audioPlay.GetComponent<MusicController>().StopAllCoroutines();
            audioPlay.Pause();
        }
    }

    //获取背景音乐的名称
    public static string GetBgMusicName()
    {
        // Returns null while the music is paused or stopped, even if a clip is still assigned.
        if (audioPlay.isPlaying)
            return audioPlay.clip.name;
        else
            return null;
    }

    /// <summary>
    /// 根据obj刷新AudioListener的位置
    /// </summary>
    public static void SetAudioListener(GameObject obj)
    {
        // Moving the listener also moves the music source on the same object; only sources with a
        // spatial blend, such as clips played with a parent or a position, are affected by this.
        audioListener.transform.position = obj.transform.position;
    }

    /// <summary>
    /// 根据transform刷新AudioListener的位置
    /// </summary>
    public static void SetAudioListener(Transform transform)
    {
        audioListener.transform.position = transform.position;
    }

    /// <summary>
    /// 根据Vector3刷新AudioListener的位置
    /// </summary>
    public static void SetAudioListener(Vector3 pos)
    {
        audioListener.transform.position = pos;
    }

    /// <summary>
    /// 启用AudioListener
    /// </summary>
    public static void EnableAudioListener(bool isEnabled)
    {
        // Guarded so it can be called before CreatAudioManager has created the listener.
        if (audioListener != null)
            audioListener.enabled = isEnabled;
    }

    /// <summary>
    /// 移除AudioController
    /// </summary>
    public static void RemoveAudio(AudioController audioCtrl)
    {
        // Without this call a controller stays counted, so GetAudioCount keeps growing and other
        // roles' footsteps stop once it passes 20.
        audioList.Remove(audioCtrl);
    }

    /// <summary>
    /// 获取AudioController数量
    /// </summary>
    public static int GetAudioCount()
    {
        // Counts registered controllers, including stopped ones that have not yet been removed.
        return audioList.Count;
    }
}

/// <summary>
/// 本例脚本必须添加到带有AudioSource组件的物体上
/// </summary>
[RequireComponent(typeof(AudioSource))]
[ExecuteInEditMode]
public class AudioSpreadFilter : MonoBehaviour
{
    /// <summary>
    /// Angle, about the object's up axis, from its forward to the start edge of the audible sector.
    /// </summary>
    [SerializeField()]
    [Range(0f, 360f)]
    public float startAngle;
    /// <summary>
    /// Width of the audible sector measured clockwise from the start edge; the default 360 means
    /// the sound is never cut.
    /// </summary>
    [SerializeField()]
    [Range(0f, 360f)]
    public float rotateAngle = 360f;

    private AudioSource audioSource;

    /// <summary>
    /// Written in Update on the main thread and read in OnAudioFilterRead on the audio thread.
    /// </summary>
    private bool isOut = false;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Measures the role's horizontal bearing from the start direction: the role is flattened to
    /// this object's height, and the unsigned angle gets the sign of the cross product's y, so
    /// clockwise is positive.
    /// </summary>
    void Update()
    {
        if (RoleController.GetInstance == null)
            return;

        //当前方向
        Vector3 currentDir = Quaternion.AngleAxis(startAngle, transform.up) * transform.forward;
        //目标点方向
        Vector3 _targetDir = new Vector3(RoleController.GetInstance.transform.position.x, transform.position.y, RoleController.GetInstance.transform.position.z) - transform.position;
        //圆锥底面
        float Angle = (Vector3.Angle(currentDir, _targetDir) * Mathf.Sign(Vector3.Cross(currentDir, _targetDir).y));
        // Maps the signed angle to 0..360; with startAngle 0 and rotateAngle 90, a role 45° to the
        // right reads 45 and stays audible, while one 45° to the left reads 315 and is cut.
        if (Angle < 0) Angle += 360;
        // Set only while a role exists; with none the last state is kept.
        isOut = Angle > rotateAngle;
    }

    /// <summary>
    /// Runs on the audio thread for each buffer; when the role is outside the sector every sample
    /// is zeroed, silencing the source without stopping it.
    /// </summary>
    void OnAudioFilterRead(float[] data, int channels)
    {
        if (isOut)
        {
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = 0f;
            }
        }
    }
}

/// <summary>
/// Plays footstep clips for a role when PlayLeftFootSound and PlayRightFootSound are called,
/// choosing the clip by step phase, mount and the ground below.
/// </summary>
public class FootSound : MonoBehaviour
{
    /// <summary>
    /// Toggles that alternate each foot method between two clips on successive calls.
    /// </summary>
    private bool leftId = false;
    private bool rightId = false;

    protected byte horseId = 0;
    protected GameObject horse = null;
    /// <summary>
    /// Maps a step type to five clip paths by ground, in the order grass/default, gravel, dirt,
    /// water, snow; PlayFootSound indexes it by that order.
    /// </summary>
    Dictionary<byte, string[]> clipPaths = new Dictionary<byte, string[]>();

    public bool isMyRole = true;
    public byte HorseId
    {
        get
        {
            return horseId;
        }
        set
        {
            // Skips a rebuild only when the id is unchanged and the table is filled, so setting 0
            // first still fills the default clips.
            if (horseId == value && clipPaths.Count > 0)
                return;

            horseId = value;
            clipPaths.Clear();
            // Id 0 uses the fixed on-foot clips; any other id builds names from HorseData, with
            // suffix 1..4 matching the step type.
            if (horseId == 0)
            {
                clipPaths[(int)FootStepType.LeftUp] = new string[] { "Sound/Pace/grass1", "Sound/Pace/gravel1", "Sound/Pace/dirt1", "Sound/Pace/water1", "Sound/Pace/snow1" };
                clipPaths[(int)FootStepType.LeftDown] = new string[] { "Sound/Pace/grass2", "Sound/Pace/gravel2", "Sound/Pace/dirt2", "Sound/Pace/water2", "Sound/Pace/snow2" };
                clipPaths[(int)FootStepType.RightUp] = new string[] { "Sound/Pace/grass3", "Sound/Pace/gravel3", "Sound/Pace/dirt3", "Sound/Pace/water3", "Sound/Pace/snow3" };
                clipPaths[(int)FootStepType.RightDown] = new string[] { "Sound/Pace/grass4", "Sound/Pace/gravel4", "Sound/Pace/dirt4", "Sound/Pace/water4", "Sound/Pace/snow4" };
            }
            else
            {
                clipPaths[(int)FootStepType.LeftUp] = new string[]{string.Format("Sound/Pace/{0}1", HorseData.GetInstance.GetFootSound1(horseId)),
                    string.Format("Sound/Pace/{0}1", HorseData.GetInstance.GetFootSound2(horseId)),
                    string.Format("Sound/Pace/{0}1", HorseData.GetInstance.GetFootSound3(horseId)),
                    string.Format("Sound/Pace/{0}1", HorseData.GetInstance.GetFootSound4(horseId)),
                    string.Format("Sound/Pace/{0}1", HorseData.GetInstance.GetFootSound5(horseId))};
                clipPaths[(int)FootStepType.LeftDown] = new string[]{string.Format("Sound/Pace/{0}2", HorseData.GetInstance.GetFootSound1(horseId)),
                    string.Format("Sound/Pace/{0}2", HorseData.GetInstance.GetFootSound2(horseId)),
                    string.Format("Sound/Pace/{0}2", HorseData.GetInstance.GetFootSound3(horseId)),
                    string.Format("Sound/Pace/{0}2", HorseData.GetInstance.GetFootSound4(horseId)),
                    string.Format("Sound/Pace/{0}2", HorseData.GetInstance.GetFootSound5(horseId))};
                clipPaths[(int)FootStepType.RightUp] = new string[]{string.Format("Sound/Pace/{0}3", HorseData.GetInstance.GetFootSound1(horseId)),
                    string.Format("Sound/Pace/{0}3", HorseData.GetInstance.GetFootSound2(horseId)),
                    string.Format("Sound/Pace/{0}3", HorseData.GetInstance.GetFootSound3(horseId)),
                    string.Format("Sound/Pace/{0}3", HorseData.GetInstance.GetFootSound4(horseId)),
                    string.Format("Sound/Pace/{0}3", HorseData.GetInstance.GetFootSound5(horseId))};
                clipPaths[(int)FootStepType.RightDown] = new string[]{string.Format("Sound/Pace/{0}4", HorseData.GetInstance.GetFootSound1(horseId)),
                    string.Format("Sound/Pace/{0}4", HorseData.GetInstance.GetFootSound2(horseId)),
                    string.Format("Sound/Pace/{0}4", HorseData.GetInstance.GetFootSound3(horseId)),
                    string.Format("Sound/Pace/{0}4", HorseData.GetInstance.GetFootSound4(horseId)),
                    string.Format("Sound/Pace/{0}4", HorseData.GetInstance.GetFootSound5(horseId))};
            }
        }
    }

    public void PlayLeftFootSound()
    {
        // Nothing plays while a gesture-enabled dialog is open; other roles also stay silent while
        // more than 20 clip controllers are registered.
        if ((GesturesBaseLayer.GestureEnable && DialogLayer.IsDialoging)
            || (!isMyRole && AudioManager.GetAudioCount() > 20))
            return;

        // Alternates between RightDown and LeftDown on successive calls.
        if (leftId)
        {
            PlayFootSound((byte)FootStepType.RightDown);
            leftId = false;
        }
        else
        {
            PlayFootSound((byte)FootStepType.LeftDown);
            leftId = true;
        }
    }

    public void PlayRightFootSound()
    {
        if ((GesturesBaseLayer.GestureEnable && DialogLayer.IsDialoging)
            || (!isMyRole && AudioManager.GetAudioCount() > 20))
            return;

        if (rightId)
        {
            PlayFootSound((byte)FootStepType.RightUp);
            rightId = false;
        }
        else
        {
            PlayFootSound((byte)FootStepType.LeftUp);
            rightId = true;
        }
    }

    protected void PlayFootSound(byte stepId)
    {
        // Other roles stay silent during story playback, and nothing plays until HorseId has
        // filled the table.
        if ((!isMyRole && AudioManager.IsPlayStory) || clipPaths.Count == 0)
            return;

        string path = null;
        RaycastHit hit;
        // Looks straight down with layer mask 1 << 12, so only colliders on layer 12 count as
        // ground.
        if (Physics.Raycast(transform.position, Vector3.down, out hit, Mathf.Infinity, 1 << 12))
        {
            // A hit on a collider without a Region plays no step at all, while a miss falls back
            // to the first clip below.
            if (hit.collider.GetComponent<Region>() == null)
                return;
            switch (hit.collider.GetComponent<Region>().ground)
            {
                case Region.GroundType.gravel:
                    path = clipPaths[stepId][1];
                    break;
                case Region.GroundType.dirt:
                    path = clipPaths[stepId][2];
                    break;
                case Region.GroundType.water:
                    path = clipPaths[stepId][3];
                    break;
                case Region.GroundType.snow:
                    path = clipPaths[stepId][4];
                    break;
                // Any ground type not listed, including grass, uses index 0.
                default:
                    path = clipPaths[stepId][0];
                    break;
            }
        }
        else
            path = clipPaths[stepId][0];

        // The own role's steps play as 2D sound; other roles' steps are parented to this transform
        // and fade with distance up to 50 units.
        if(isMyRole)
            AudioManager.PlayAudio(path);
        else
            AudioManager.PlayAudio(path, false, transform);
    }

    /// <summary>
    /// Values start at 1 and are used as byte keys into clipPaths.
    /// </summary>
    enum FootStepType : byte
    {
        LeftUp = 1,
        LeftDown = 2,
        RightUp = 3,
        RightDown = 4
    }
}
