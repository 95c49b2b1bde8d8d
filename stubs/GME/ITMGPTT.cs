// Stand-in for the Tencent GME voice SDK (GME namespace): voice messages (push to talk). A
// recording is a silent 16 kHz mono WAV file as long as the recording lasted; upload stores it under
// a new file id in a local folder that stands for the voice cloud (GME_STORE_DIR, default the temp
// folder's GmeStore); download copies it back; play lasts the clip's length. Completion events fire
// on QAVNative.QAVSDK_Poll.
namespace GME
{
    using System;
    using System.Diagnostics;
    using System.IO;

    public delegate void QAVUploadFileCompleteCallback(int code, string filepath, string fileid);

    public delegate void QAVDownloadFileCompleteCallback(int code, string filepath, string fileid);

    public delegate void QAVPlayFileCompleteCallback(int code, string filepath);

    /// <summary>
    /// Voice message calls; the one instance is a QAVPTT.
    /// </summary>
    public class ITMGPTT
    {
        private const int SampleRate = 16000;
        private const int HeaderSize = 44;

        private byte[] authBuffer;
        private string recordPath;
        private Stopwatch recordClock;
        private Playback playing;

        public event QAVUploadFileCompleteCallback OnUploadFileComplete;

        public event QAVDownloadFileCompleteCallback OnDownloadFileComplete;

        public event QAVPlayFileCompleteCallback OnPlayFileComplete;

        public static ITMGPTT GetInstance()
        {
            return QAVPTT.GetInstance();
        }

        private static string StoreDir
        {
            get
            {
                return Environment.GetEnvironmentVariable("GME_STORE_DIR") ?? Path.Combine(Path.GetTempPath(), "GmeStore");
            }
        }

        /// <summary>
        /// Keeps the ticket that upload and download need.
        /// </summary>
        public int ApplyPTTAuthbuffer(byte[] authBuffer)
        {
            if (authBuffer == null || authBuffer.Length == 0)
            {
                return QAVError.ERR_INVALID_ARGUMENT;
            }
            this.authBuffer = authBuffer;
            return QAVError.OK;
        }

        public int SetSpeakerVolume(int volume)
        {
            if (volume < 0 || volume > 200)
            {
                return QAVError.ERR_INVALID_ARGUMENT;
            }
            return QAVError.OK;
        }

        public int StartRecording(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return QAVError.ERR_INVALID_ARGUMENT;
            }
            if (recordPath != null)
            {
                return QAVError.ERR_WRONG_STATE;
            }
            recordPath = filePath;
            recordClock = Stopwatch.StartNew();
            return QAVError.OK;
        }

        /// <summary>
        /// Ends the recording and writes the clip to the path given to StartRecording.
        /// </summary>
        public int StopRecording()
        {
            if (recordPath == null)
            {
                return QAVError.ERR_WRONG_STATE;
            }
            // No microphone is read, unlike the SDK, which records the speaker's voice. Only the
            // elapsed time becomes silent samples, so 2.5 seconds give 40000 samples.
            int samples = (int)(recordClock.Elapsed.TotalSeconds * SampleRate);
            WriteSilentWav(recordPath, samples);
            recordPath = null;
            return QAVError.OK;
        }

        public int UploadRecordedFile(string filePath)
        {
            if (authBuffer == null)
            {
                return QAVError.ERR_NOT_INIT;
            }
            if (string.IsNullOrEmpty(filePath))
            {
                return QAVError.ERR_INVALID_ARGUMENT;
            }
            string fileId = null;
            int code = QAVError.ERR_FILE_NOT_FOUND;
            if (File.Exists(filePath))
            {
                fileId = Guid.NewGuid().ToString("N");
                Directory.CreateDirectory(StoreDir);
                File.Copy(filePath, Path.Combine(StoreDir, fileId), true);
                code = QAVError.OK;
            }
            QAVNative.Post(delegate ()
            {
                if (OnUploadFileComplete != null)
                {
                    OnUploadFileComplete(code, filePath, fileId);
                }
            });
            return QAVError.OK;
        }

        public int DownloadRecordedFile(string fileId, string downloadFilePath)
        {
            if (authBuffer == null)
            {
                return QAVError.ERR_NOT_INIT;
            }
            if (string.IsNullOrEmpty(fileId) || string.IsNullOrEmpty(downloadFilePath)
                || fileId.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return QAVError.ERR_INVALID_ARGUMENT;
            }
            string stored = Path.Combine(StoreDir, fileId);
            int code = QAVError.ERR_FILE_NOT_FOUND;
            if (File.Exists(stored))
            {
                File.Copy(stored, downloadFilePath, true);
                code = QAVError.OK;
            }
            QAVNative.Post(delegate ()
            {
                if (OnDownloadFileComplete != null)
                {
                    OnDownloadFileComplete(code, downloadFilePath, fileId);
                }
            });
            return QAVError.OK;
        }

        /// <summary>
        /// Starts playing a clip; a clip still playing ends first with ERR_PLAY_STOPPED.
        /// OnPlayFileComplete reports OK once the clip's length has passed.
        /// </summary>
        public int PlayRecordedFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return QAVError.ERR_INVALID_ARGUMENT;
            }
            if (!File.Exists(filePath))
            {
                return QAVError.ERR_FILE_NOT_FOUND;
            }
            StopPlayFile();
            // No sound is played, unlike the SDK, which plays the clip through the speaker. The
            // length is taken from the file size, assuming 16-bit 16 kHz samples after a 44-byte
            // header, so a 32044-byte file lasts one second.
            long dataBytes = Math.Max(0, new FileInfo(filePath).Length - HeaderSize);
            Playback playback = new Playback(filePath, dataBytes / 2.0 / SampleRate);
            playing = playback;
            QAVNative.AddTicker(delegate ()
            {
                if (playing != playback)
                {
                    return true;
                }
                if (playback.Clock.Elapsed.TotalSeconds < playback.Seconds)
                {
                    return false;
                }
                playing = null;
                PlayFileComplete(QAVError.OK, filePath);
                return true;
            });
            return QAVError.OK;
        }

        /// <summary>
        /// Ends the clip playing, if any; its OnPlayFileComplete follows with ERR_PLAY_STOPPED.
        /// </summary>
        public int StopPlayFile()
        {
            if (playing != null)
            {
                string filePath = playing.FilePath;
                playing = null;
                QAVNative.Post(delegate ()
                {
                    PlayFileComplete(QAVError.ERR_PLAY_STOPPED, filePath);
                });
            }
            return QAVError.OK;
        }

        private void PlayFileComplete(int code, string filePath)
        {
            if (OnPlayFileComplete != null)
            {
                OnPlayFileComplete(code, filePath);
            }
        }

        /// <summary>
        /// Writes a 16-bit mono PCM WAV of the given number of silent samples.
        /// </summary>
        private static void WriteSilentWav(string path, int samples)
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                int dataBytes = samples * 2;
                writer.Write("RIFF".ToCharArray());
                writer.Write(HeaderSize - 8 + dataBytes);
                writer.Write("WAVEfmt ".ToCharArray());
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(SampleRate);
                writer.Write(SampleRate * 2);
                writer.Write((short)2);
                writer.Write((short)16);
                writer.Write("data".ToCharArray());
                writer.Write(dataBytes);
                writer.Write(new byte[dataBytes]);
            }
        }

        private sealed class Playback
        {
            public readonly string FilePath;
            public readonly double Seconds;
            public readonly Stopwatch Clock = Stopwatch.StartNew();

            public Playback(string filePath, double seconds)
            {
                FilePath = filePath;
                Seconds = seconds;
            }
        }
    }

    /// <summary>
    /// The voice message object that ITMGPTT.GetInstance returns.
    /// </summary>
    public class QAVPTT : ITMGPTT
    {
        private static QAVPTT instance;

        public static new QAVPTT GetInstance()
        {
            if (instance == null)
            {
                instance = new QAVPTT();
            }
            return instance;
        }
    }
}
