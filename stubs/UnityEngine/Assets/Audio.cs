// Stand-in for UnityEngine.AudioSource, AudioClip, AudioListener, AudioSettings,
// AudioConfiguration and the audio enums (Unity engine): no sound is made; a source plays its
// clip for the clip's length (blank clips have none), so isPlaying follows the game's clock.
namespace UnityEngine
{
    public enum AudioType
    {
        OGGVORBIS = 14,
        WAV = 20
    }

    public enum AudioSpeakerMode
    {
        Mono = 1,
        Stereo = 2,
        Prologic = 7,
        Mode5point1 = 6
    }

    public enum AudioRolloffMode
    {
        Linear
    }

    public struct AudioConfiguration
    {
        public AudioSpeakerMode speakerMode;
    }

    public static class AudioSettings
    {
        private static AudioConfiguration configuration = new AudioConfiguration { speakerMode = AudioSpeakerMode.Stereo };

        public static AudioConfiguration GetConfiguration()
        {
            return configuration;
        }

        public static bool Reset(AudioConfiguration config)
        {
            configuration = config;
            return true;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds; a blank clip has none.</summary>
        public float length { get; internal set; }

        /// <summary>Frees the sample data: a blank clip has none.</summary>
        public bool UnloadAudioData()
        {
            return true;
        }
    }

    public enum AudioReverbPreset
    {
        Generic = 1
    }

    public class AudioReverbFilter : Behaviour
    {
        public AudioReverbPreset reverbPreset { get; set; } = AudioReverbPreset.Generic;
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        private float startTime = -1f;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        public float spatialBlend { get; set; }

        public float panStereo { get; set; }

        public float dopplerLevel { get; set; } = 1f;

        public float minDistance { get; set; } = 1f;

        public float maxDistance { get; set; } = 500f;

        public AudioRolloffMode rolloffMode { get; set; }

        /// <summary>True from Play until the clip's length has passed (always, when
        /// looping).</summary>
        public bool isPlaying
        {
            get
            {
                return startTime >= 0f && (object)clip != null && Time.time >= startTime
                    && (loop || Time.time < startTime + clip.length / System.Math.Max(pitch, 0.01f));
            }
        }

        public void Play()
        {
            startTime = Time.time;
        }

        public void PlayDelayed(float delay)
        {
            startTime = Time.time + delay;
        }

        public void Stop()
        {
            startTime = -1f;
        }

        public void Pause()
        {
            startTime = -1f;
        }
    }
}
