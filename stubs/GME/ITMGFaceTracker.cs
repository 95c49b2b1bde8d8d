// Stand-in for the Tencent GME voice SDK (GME namespace): the face tracker interface that
// src's QAVFaceTracker implements, and the structures it passes.
namespace GME
{
    using System;
    using System.Runtime.InteropServices;

    public abstract class ITMGFaceTracker
    {
        public abstract int Destroy();

        public abstract int Reset();

        public abstract TMGFaceTrackerParam GetParam();

        public abstract void SetParam(TMGFaceTrackerParam param);

        public abstract TMGFaceTrackerFaceInfo[] TrackFace(Byte[] data, ITMG_IMG_FORMAT format, int with, int height,
            int stride, ITMG_IMG_ORIENTATION rotate);
    }

    /// <summary>
    /// Tracker settings, copied to and from the native handle as a plain block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TMGFaceTrackerParam
    {
        /// <summary>Smallest face side, in pixels, that counts as a face.</summary>
        public int MinFaceSize;
        /// <summary>Faces tracked at most in one frame.</summary>
        public int MaxFaceCount;

        internal static TMGFaceTrackerParam Default
        {
            get
            {
                return new TMGFaceTrackerParam { MinFaceSize = 40, MaxFaceCount = 1 };
            }
        }
    }

    /// <summary>
    /// One tracked face: its box in frame pixels.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TMGFaceTrackerFaceInfo
    {
        public int FaceId;
        public int Left;
        public int Top;
        public int Width;
        public int Height;
    }
}
