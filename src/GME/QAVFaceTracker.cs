/*
 * Wraps a native face tracker behind ITMGFaceTracker. The constructor gets a handle from
 * QAVNative, and each method passes that handle to the matching native call. Parameters and frame
 * data cross into native code through temporary unmanaged buffers, which are copied and freed
 * within the same call. Destroy has to be the last call, because the handle field keeps its value
 * after it.
 */
namespace GME
{
    using System;
    using System.Runtime.InteropServices;

    public class QAVFaceTracker : ITMGFaceTracker
    {
        /// <summary>
        /// Set once by the constructor and passed to every native call; it is never reset to
        /// IntPtr.Zero.
        /// </summary>
        private readonly IntPtr _nativeHandle;

        public QAVFaceTracker(string modelDirPath, string configFileName)
        {
            _nativeHandle = QAVNative.QAVSDK_FaceTracker_CreateHandle(modelDirPath, configFileName);
        }

        public override int Destroy()
        {
            return QAVNative.QAVSDK_FaceTracker_Destroy(_nativeHandle);
        }

        public override int Reset()
        {
            return QAVNative.QAVSDK_FaceTracker_Reset(_nativeHandle);
        }
        
        public override TMGFaceTrackerParam GetParam()
        {
            // The native side writes into an unmanaged block sized to the struct, and the result
            // is copied into a managed value before the block is freed.
            IntPtr paramIntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TMGFaceTrackerParam)));
            QAVNative.QAVSDK_FaceTracker_GetParam(_nativeHandle, paramIntPtr);

            TMGFaceTrackerParam param =
                (TMGFaceTrackerParam)Marshal.PtrToStructure(paramIntPtr, typeof(TMGFaceTrackerParam));
            Marshal.FreeHGlobal(paramIntPtr);
            return param;
        }

        public override void SetParam(TMGFaceTrackerParam param)
        {
            IntPtr paramIntPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TMGFaceTrackerParam)));
            Marshal.StructureToPtr(param, paramIntPtr, true);

            QAVNative.QAVSDK_FaceTracker_SetParam(_nativeHandle, paramIntPtr);
            Marshal.FreeHGlobal(paramIntPtr);
        }

        public override TMGFaceTrackerFaceInfo[] TrackFace(Byte[] data, ITMG_IMG_FORMAT format, int with, int height,
            int stride, ITMG_IMG_ORIENTATION rotate)
        {
            if (data == null || data.Length == 0)
            {
                // Empty input gives null, not an empty array, the same result as when no face is
                // found, so callers must check for null.
                return null;
            }
            IntPtr outFaceInfoArrIntPtr = IntPtr.Zero;
            int outFaceInfoArrLen = 0;

            IntPtr dataPtr = Marshal.AllocHGlobal(data.Length);
            Marshal.Copy(data, 0, dataPtr, data.Length);

            // The native call returns its own result array and count through the ref arguments;
            // the input copy is freed right after, since only this call reads it.
            QAVNative.QAVSDK_FaceTracker_TrackFace(_nativeHandle, dataPtr, (int)format, with, height, stride,
                (int)rotate, ref outFaceInfoArrIntPtr, ref outFaceInfoArrLen);

            Marshal.FreeHGlobal(dataPtr);

            if (outFaceInfoArrLen > 0)
            {
                TMGFaceTrackerFaceInfo[] outFaceInfoArr = new TMGFaceTrackerFaceInfo[outFaceInfoArrLen];
                Type struType = typeof(TMGFaceTrackerFaceInfo);
                int size = Marshal.SizeOf(struType);
                for (int i = 0; i < outFaceInfoArrLen; i++)
                {
                    // Struct i starts i * size bytes past the array start; with a size of 40,
                    // faces 0, 1 and 2 are read at offsets 0, 40 and 80.
                    IntPtr ptr = (System.IntPtr)((long)outFaceInfoArrIntPtr + i * size);
                    outFaceInfoArr[i] = (TMGFaceTrackerFaceInfo)Marshal.PtrToStructure(ptr, struType);
                }

                // Released only after every struct has been copied into the managed array.
                QAVNative.QAVSDK_FaceTracker_ReleaseTrackedFace(outFaceInfoArrIntPtr);

                return outFaceInfoArr;
            }
            else
            {
                return null;
            }
        }
    }
}
