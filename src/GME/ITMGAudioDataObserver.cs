namespace GME
{
    /// <summary>
    /// 语音数据接收 回调类
    /// </summary>
    public abstract class ITMGAudioDataObserver
    {
        /// <summary>
        /// 语音数据接收回调
        /// </summary>
        public abstract event QAVAudioDataCallback OnAudioDataCallback;
        /// <summary>
        /// 注册语音数据
        /// </summary>
        /// <param name="dataType">语音数据回调类型</param>
        /// <returns>Error类型详情参考<see cref="QAVError"/> </returns>
        public abstract int RegisteAudioDataCallback(Audio_Data_Type dataType);

        /// <summary>
        /// 取消注册语音数据
        /// </summary>
        /// <param name="dataType">语音数据回调类型</param>
        /// <returns>Error类型详情参考<see cref="QAVError"/> </returns>
        public abstract int UnRegisteAudioDataCallback(Audio_Data_Type dataType);

        /// <summary>
        ///设置抛送的音频数据格式
        /// </summary>
        /// <param name="audioType">抛送数据的音频数据类型</param>
        /// <param name="sampleRate">采样率，如8000，16000，32000， 44100</param>
        /// <param name="channelCount">通道数（1/2）</param>
        /// <returns>Error类型详情参考<see cref="QAVError"/> </returns>
        public abstract int SetAudioDataFormat(Audio_Data_Type audioType, int sampleRate, int channelCount);

        /// <summary>
        /// 获取ITMGAudioDataObserver的实例
        /// </summary>
        /// <returns>音频数据观察者，采取单例模式</returns>
        public static ITMGAudioDataObserver GetInstance()
        {
            // Callers get only the abstract type, while the object comes from
            // QAVAudioDataObserver.GetInstance. The int results above are error codes described by
            // QAVError.
            return QAVAudioDataObserver.GetInstance();
        }
    }
}
