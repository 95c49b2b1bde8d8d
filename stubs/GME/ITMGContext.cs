// Stand-in for the Tencent GME voice SDK (GME namespace): the voice context (init, realtime rooms)
// and its audio control. Results of room calls arrive as events on QAVNative.QAVSDK_Poll.
namespace GME
{
    public delegate void QAVEnterRoomComplete(int result, string errorInfo);

    public delegate void QAVExitRoomComplete();

    /// <summary>
    /// The one voice context: a user set by Init, at most one realtime room.
    /// </summary>
    public class ITMGContext
    {
        private static ITMGContext instance;
        private readonly ITMGAudioCtrl audioCtrl = new ITMGAudioCtrl();
        private string userId;
        private string roomId;

        public event QAVEnterRoomComplete OnEnterRoomCompleteEvent;

        public event QAVExitRoomComplete OnExitRoomCompleteEvent;

        public static ITMGContext GetInstance()
        {
            if (instance == null)
            {
                instance = new ITMGContext();
            }
            return instance;
        }

        /// <summary>
        /// Sets the user of the context; a second Init replaces the user.
        /// </summary>
        public int Init(string sdkAppId, string openId)
        {
            if (string.IsNullOrEmpty(sdkAppId) || string.IsNullOrEmpty(openId))
            {
                return QAVError.ERR_INVALID_ARGUMENT;
            }
            userId = openId;
            return QAVError.OK;
        }

        /// <summary>
        /// Leaves the room without an exit event and forgets the user.
        /// </summary>
        public int Uninit()
        {
            roomId = null;
            userId = null;
            audioCtrl.EnableMic(false);
            return QAVError.OK;
        }

        /// <summary>
        /// Accepts the request when the context is initialised and authBuffer names roomId; the
        /// result comes through OnEnterRoomCompleteEvent.
        /// </summary>
        public int EnterRoom(string roomID, ITMGRoomType roomType, byte[] authBuffer)
        {
            if (userId == null)
            {
                return QAVError.ERR_NOT_INIT;
            }
            if (string.IsNullOrEmpty(roomID) || authBuffer == null)
            {
                return QAVError.ERR_INVALID_ARGUMENT;
            }
            bool accepted = QAVAuthBuffer.RoomOf(authBuffer) == roomID;
            QAVNative.Post(delegate ()
            {
                if (accepted)
                {
                    roomId = roomID;
                }
                if (OnEnterRoomCompleteEvent != null)
                {
                    OnEnterRoomCompleteEvent(accepted ? QAVError.OK : QAVError.ERR_INVALID_ARGUMENT,
                        accepted ? string.Empty : "auth buffer does not name room " + roomID);
                }
            });
            return QAVError.OK;
        }

        /// <summary>
        /// Leaves the room; OnExitRoomCompleteEvent follows.
        /// </summary>
        public int ExitRoom()
        {
            if (roomId == null)
            {
                return QAVError.ERR_WRONG_STATE;
            }
            roomId = null;
            audioCtrl.EnableMic(false);
            QAVNative.Post(delegate ()
            {
                if (OnExitRoomCompleteEvent != null)
                {
                    OnExitRoomCompleteEvent();
                }
            });
            return QAVError.OK;
        }

        public bool IsRoomEntered()
        {
            return roomId != null;
        }

        public ITMGAudioCtrl GetAudioCtrl()
        {
            return audioCtrl;
        }
    }

    /// <summary>
    /// Microphone and speaker switches of the realtime room. The stand-in captures and plays no
    /// sound, so a switch is only accepted.
    /// </summary>
    public class ITMGAudioCtrl
    {
        public int EnableMic(bool enable)
        {
            return QAVError.OK;
        }

        public int EnableSpeaker(bool enable)
        {
            return QAVError.OK;
        }

        /// <summary>
        /// Volume 0 to 200, where 100 is unchanged.
        /// </summary>
        public int SetSpeakerVolume(int volume)
        {
            if (volume < 0 || volume > 200)
            {
                return QAVError.ERR_INVALID_ARGUMENT;
            }
            return QAVError.OK;
        }
    }
}
