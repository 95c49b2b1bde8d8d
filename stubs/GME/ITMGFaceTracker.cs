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
    }

    /// <summary>
    /// One tracked face.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TMGFaceTrackerFaceInfo
    {
    }
}
