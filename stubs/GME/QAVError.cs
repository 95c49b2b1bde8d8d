// Stand-in for the Tencent GME voice SDK (GME namespace): result codes and the small enums that
// src passes to it.
namespace GME
{
    /// <summary>
    /// Result codes of the voice calls and their completion events; 0 is success.
    /// </summary>
    public static class QAVError
    {
        public const int OK = 0;
        /// <summary>A call made before Init, or a room call made outside a room.</summary>
        public const int ERR_NOT_INIT = 1101;
        /// <summary>An argument was null or empty.</summary>
        public const int ERR_INVALID_ARGUMENT = 1004;
        /// <summary>The call does not fit the current state, such as stopping a recording that never started.</summary>
        public const int ERR_WRONG_STATE = 1003;
        /// <summary>A voice file or stored file id was not found.</summary>
        public const int ERR_FILE_NOT_FOUND = 4100;
        /// <summary>Playback ended by StopPlayFile or by a newer clip rather than by reaching its end.</summary>
        public const int ERR_PLAY_STOPPED = 4101;
    }

    /// <summary>
    /// Audio quality profile of a realtime room.
    /// </summary>
    public enum ITMGRoomType
    {
        ITMG_ROOM_TYPE_FLUENCY = 1,
    }

    /// <summary>
    /// Chat channels that voice messages go to.
    /// </summary>
    public enum TxGMEChannelList
    {
        TGCL_WORLD = 3,
        TGCL_TEAM = 4,
        TGCL_GUILD = 5,
        TGCL_NEARBY = 6,
    }

    /// <summary>
    /// Which audio stream an audio data observer receives.
    /// </summary>
    public enum Audio_Data_Type
    {
    }

    /// <summary>
    /// Pixel layout of a frame given to the face tracker.
    /// </summary>
    public enum ITMG_IMG_FORMAT
    {
    }

    /// <summary>
    /// Rotation of a frame given to the face tracker.
    /// </summary>
    public enum ITMG_IMG_ORIENTATION
    {
    }
}
