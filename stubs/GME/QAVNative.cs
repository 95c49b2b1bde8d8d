// Stand-in for the Tencent GME voice SDK (GME namespace): the native entry points src calls as
// QAVNative.X, written as managed methods with the same signatures, so no native library is needed.
namespace GME
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Event delivery (QAVSDK_Poll) and the face-tracker handle calls.
    /// </summary>
    public static class QAVNative
    {
        private static readonly Queue<Action> pending = new Queue<Action>();
        private static readonly List<Func<bool>> tickers = new List<Func<bool>>();

        /// <summary>
        /// Queues a completion event; it fires on the caller's thread in the next QAVSDK_Poll.
        /// </summary>
        internal static void Post(Action callback)
        {
            pending.Enqueue(callback);
        }

        /// <summary>
        /// Adds a check run on every QAVSDK_Poll until it returns true (used to end playback).
        /// </summary>
        internal static void AddTicker(Func<bool> ticker)
        {
            tickers.Add(ticker);
        }

        /// <summary>
        /// Fires the events queued since the last poll, then the due timed ones.
        /// </summary>
        public static void QAVSDK_Poll()
        {
            for (int i = pending.Count; i > 0; i--)
            {
                pending.Dequeue()();
            }
            for (int i = tickers.Count - 1; i >= 0; i--)
            {
                Func<bool> ticker = tickers[i];
                if (ticker())
                {
                    tickers.Remove(ticker);
                }
            }
        }

        /// <summary>
        /// A handle is a block of unmanaged memory holding the tracker's current parameters.
        /// </summary>
        public static IntPtr QAVSDK_FaceTracker_CreateHandle(string modelDirPath, string configFileName)
        {
            IntPtr handle = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TMGFaceTrackerParam)));
            Marshal.StructureToPtr(new TMGFaceTrackerParam(), handle, false);
            return handle;
        }

        public static int QAVSDK_FaceTracker_Destroy(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                return QAVError.ERR_INVALID_ARGUMENT;
            }
            Marshal.FreeHGlobal(handle);
            return QAVError.OK;
        }

        public static int QAVSDK_FaceTracker_Reset(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                return QAVError.ERR_INVALID_ARGUMENT;
            }
            Marshal.StructureToPtr(new TMGFaceTrackerParam(), handle, false);
            return QAVError.OK;
        }

        public static int QAVSDK_FaceTracker_GetParam(IntPtr handle, IntPtr param)
        {
            if (handle == IntPtr.Zero || param == IntPtr.Zero)
            {
                return QAVError.ERR_INVALID_ARGUMENT;
            }
            Marshal.StructureToPtr(Marshal.PtrToStructure<TMGFaceTrackerParam>(handle), param, false);
            return QAVError.OK;
        }

        public static int QAVSDK_FaceTracker_SetParam(IntPtr handle, IntPtr param)
        {
            if (handle == IntPtr.Zero || param == IntPtr.Zero)
            {
                return QAVError.ERR_INVALID_ARGUMENT;
            }
            Marshal.StructureToPtr(Marshal.PtrToStructure<TMGFaceTrackerParam>(param), handle, false);
            return QAVError.OK;
        }

        /// <summary>
        /// There is no camera model behind this stand-in, so every frame yields no face: the
        /// result array is empty and its pointer null.
        /// </summary>
        public static int QAVSDK_FaceTracker_TrackFace(IntPtr handle, IntPtr data, int format, int width, int height,
            int stride, int rotate, ref IntPtr outFaceInfoArr, ref int outFaceInfoArrLen)
        {
            outFaceInfoArr = IntPtr.Zero;
            outFaceInfoArrLen = 0;
            if (handle == IntPtr.Zero || data == IntPtr.Zero)
            {
                return QAVError.ERR_INVALID_ARGUMENT;
            }
            return QAVError.OK;
        }

        public static void QAVSDK_FaceTracker_ReleaseTrackedFace(IntPtr faceInfoArr)
        {
            if (faceInfoArr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(faceInfoArr);
            }
        }
    }
}
