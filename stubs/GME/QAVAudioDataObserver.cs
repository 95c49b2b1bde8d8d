// Stand-in for the Tencent GME voice SDK (GME namespace): the audio data observer behind
// src's ITMGAudioDataObserver.
namespace GME
{
    using System.Collections.Generic;

    /// <summary>
    /// Receives raw audio of the chosen stream.
    /// </summary>
    public delegate void QAVAudioDataCallback(Audio_Data_Type dataType, byte[] data, int sampleRate, int channelCount);

    /// <summary>
    /// Keeps which streams are registered. The stand-in captures and plays no
    /// sound, so no audio data ever arrives at a registered callback.
    /// </summary>
    public class QAVAudioDataObserver : ITMGAudioDataObserver
    {
        private static QAVAudioDataObserver instance;
        private readonly HashSet<Audio_Data_Type> registered = new HashSet<Audio_Data_Type>();

        public static new QAVAudioDataObserver GetInstance()
        {
            if (instance == null)
            {
                instance = new QAVAudioDataObserver();
            }
            return instance;
        }

        public override event QAVAudioDataCallback OnAudioDataCallback;

        public override int RegisteAudioDataCallback(Audio_Data_Type dataType)
        {
            registered.Add(dataType);
            return QAVError.OK;
        }

        public override int UnRegisteAudioDataCallback(Audio_Data_Type dataType)
        {
            return registered.Remove(dataType) ? QAVError.OK : QAVError.ERR_WRONG_STATE;
        }

        public override int SetAudioDataFormat(Audio_Data_Type audioType, int sampleRate, int channelCount)
        {
            if (sampleRate <= 0 || channelCount < 1 || channelCount > 2)
            {
                return QAVError.ERR_INVALID_ARGUMENT;
            }
            return QAVError.OK;
        }
    }
}
