/*
 * Wraps the native zstd library through P/Invoke for one-shot compression and decompression of
 * whole byte arrays. The static constructor first loads libzstd.dll with LoadLibrary, from a
 * plugin folder derived from GameEnvironment.DataPath, so later DllImport lookups of libzstd can
 * resolve to that module. Init logs the library version and runs a small round trip. Compress and
 * Decompress pin the managed arrays, pass raw pointers to the native calls, check the result with
 * ZSTD_isError and return a trimmed copy; both log and return null on bad input, native errors or
 * exceptions.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// 高性能 zstd 原生封装（PC 平台，Mono/IL2CPP 兼容）。
/// 使用 GCHandle.AddrOfPinnedObject + IntPtr 传入原生函数。
/// </summary>
public static class ZstdNative
{
    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern IntPtr LoadLibrary(string lpFileName);
    /// <summary>
    /// Sentinels that ZSTD_getFrameContentSize returns when a frame header stores no size or cannot
    /// be parsed.
    /// </summary>
    const ulong ZSTD_CONTENTSIZE_UNKNOWN = ulong.MaxValue;
    const ulong ZSTD_CONTENTSIZE_ERROR = ulong.MaxValue - 1;
    const string ZSTD_DLL = "libzstd";
    static ZstdNative()
    {
        // Replaces the StreamingAssets/ segment of the data path with the plugin file path, then
        // turns every forward slash into a backslash for the Windows loader. A path without that
        // segment stays a folder path, so the file check fails.
        string dllPath = GameEnvironment.DataPath.Replace("StreamingAssets/", "\\Plugins\\x86\\libzstd.dll").Replace(@"/", @"\");
        if (File.Exists(dllPath))
        {
            IntPtr libPtr = LoadLibrary(dllPath);
            // A failed or skipped preload is not logged.
            if (libPtr != IntPtr.Zero)
            {
                Debug.Log($"[ZstdNative] Preloaded zstd.dll from: {dllPath}");
            }
        }
    }

    public static void Init()
    {
        try
        {
            // 读取版本号
            uint ver = ZSTD_versionNumber();
            // zstd packs its version as major * 10000 + minor * 100 + patch, so integer division
            // and remainder split it back apart.
            int major = (int)(ver / 10000);
            int minor = (int)(ver / 100 % 100);
            int patch = (int)(ver % 100);
            Debug.LogWarning($"[ZstdNative] Init OK, version={major}.{minor}.{patch}");

            // Round trip at level 1. The check passes when the decompressed length matches the
            // input length, and any exception, such as one from a library that cannot be loaded,
            // is caught and logged below.
            byte[] testData = System.Text.Encoding.UTF8.GetBytes("ZstdNative self-test 1234567890");
            byte[] compressed = Compress(testData, 1);
            if (compressed != null)
            {
                byte[] decompressed = Decompress(compressed, 0, compressed.Length);
                if (decompressed != null && decompressed.Length == testData.Length)
                {
                    Debug.LogWarning("[ZstdNative] Self-test PASSED");
                }
                else
                {
                    Debug.LogError("[ZstdNative] Self-test FAILED: decompress mismatch");
                }
            }
            else
            {
                Debug.LogError("[ZstdNative] Self-test FAILED: compress returned null");
            }
        }
        catch (Exception e)
        {
            Debug.LogError($"[ZstdNative] Init FAILED: {e.GetType().Name} - {e.Message}");
        }
    }

    #region 压缩

    /// <summary>
    /// Returns a new array holding exactly the compressed frame, or null for null or empty input
    /// and on any failure.
    /// </summary>
    public static byte[] Compress(byte[] src, int compressionLevel = 1)
    {
        if (src == null || src.Length == 0)
            return null;

        GCHandle srcHandle = default;
        GCHandle dstHandle = default;
        try
        {
            // 目标缓冲区大小 = ZSTD_compressBound(srcSize)
            nuint dstUpper = ZSTD_compressBound((nuint)src.Length);
            // A buffer of the worst-case bound lets a single ZSTD_compress call always fit, so no
            // retry is needed.
            byte[] dst = new byte[(int)dstUpper];

            // Pinning stops the garbage collector from moving the arrays while native code uses
            // the raw pointers. The handles are freed in finally, and IsAllocated covers the case
            // where Alloc never ran.
            srcHandle = GCHandle.Alloc(src, GCHandleType.Pinned);
            dstHandle = GCHandle.Alloc(dst, GCHandleType.Pinned);

            IntPtr srcPtr = srcHandle.AddrOfPinnedObject();
            IntPtr dstPtr = dstHandle.AddrOfPinnedObject();

            nuint cSize = ZSTD_compress(dstPtr, dstUpper, srcPtr, (nuint)src.Length, compressionLevel);

            // Native errors come back as special size values; ZSTD_isError tells them apart, and
            // ZSTD_getErrorName gives a static ANSI message.
            if (ZSTD_isError(cSize) != 0)
            {
                string err = Marshal.PtrToStringAnsi(ZSTD_getErrorName(cSize));
                Debug.LogError($"[ZstdNative] Compress error: {err}");
                return null;
            }

            // Copies only the used prefix of the worst-case buffer.
            int compSize = (int)cSize;
            byte[] result = new byte[compSize];
            Array.Copy(dst, result, compSize);
            return result;
        }
        catch (Exception e)
        {
            Debug.LogError($"[ZstdNative] Compress exception: {e.Message}");
            return null;
        }
        finally
        {
            if (srcHandle.IsAllocated) srcHandle.Free();
            if (dstHandle.IsAllocated) dstHandle.Free();
        }
    }

    #endregion

    #region 解压

    /// <summary>
    /// 解压数据。
    /// </summary>
    public static byte[] Decompress(byte[] src, int offset, int length)
    {
        // Rejects a null array, an empty or negative slice, a negative offset, and a slice that
        // runs past the end of src.
        if (src == null || length <= 0 || offset < 0 || offset + length > src.Length)
            return null;

        GCHandle srcHandle = default;
        GCHandle dstHandle = default;
        try
        {
            srcHandle = GCHandle.Alloc(src, GCHandleType.Pinned);
            IntPtr srcBase = srcHandle.AddrOfPinnedObject();
            // Only the slice starting at offset reaches native code, so a frame can be read from
            // inside a larger array without copying.
            IntPtr srcPtr = new IntPtr(srcBase.ToInt64() + offset);

            ulong contentSize = ZSTD_getFrameContentSize(srcPtr, (nuint)length);

            int dstSize;
            // With no usable size in the frame header, the buffer is guessed as ten times the
            // input, capped at 262144 bytes: 1000 input bytes give 10000, and 50000 give 262144.
            // Output larger than the guess makes ZSTD_decompress report an error, and null is
            // returned.
            if (contentSize == ZSTD_CONTENTSIZE_UNKNOWN || contentSize == ZSTD_CONTENTSIZE_ERROR)
            {
                dstSize = Math.Min(length * 10, 262144);
            }
            else
            {
                dstSize = (int)contentSize;
            }

            byte[] dst = new byte[dstSize];
            dstHandle = GCHandle.Alloc(dst, GCHandleType.Pinned);
            IntPtr destMemory = dstHandle.AddrOfPinnedObject();

            nuint result = ZSTD_decompress(destMemory, (nuint)dstSize, srcPtr, (nuint)length);
            if (ZSTD_isError(result) != 0)
            {
                string err = Marshal.PtrToStringAnsi(ZSTD_getErrorName(result));
                Debug.LogError($"[ZstdNative] Decompress error: {err}");
                return null;
            }

            int decompSize = (int)result;
            // When the output exactly fills the buffer, as it does when the header gave the size,
            // the buffer itself is returned without a copy.
            if (decompSize == dstSize) return dst;

            byte[] r = new byte[decompSize];
            Array.Copy(dst, r, decompSize);
            return r;
        }
        catch (Exception e)
        {
            Debug.LogError($"[ZstdNative] Decompress exception: {e.Message}");
            return null;
        }
        finally
        {
            if (srcHandle.IsAllocated) srcHandle.Free();
            if (dstHandle.IsAllocated) dstHandle.Free();
        }
    }

    #endregion

    #region P/Invoke (Windows)
    /// <summary>
    /// nint and nuint are pointer-sized, matching the native pointer and size_t parameters, and
    /// Cdecl is the C calling convention the zstd exports use.
    /// </summary>
    [DllImport(ZSTD_DLL, CallingConvention = CallingConvention.Cdecl)]
    private static extern nuint ZSTD_decompress(nint dst, nuint dstCapacity, nint src, nuint srcSize);

    [DllImport(ZSTD_DLL, CallingConvention = CallingConvention.Cdecl)]
    private static extern nuint ZSTD_compress(nint dst, nuint dstCapacity, nint src, nuint srcSize, int compressionLevel);

    [DllImport(ZSTD_DLL, CallingConvention = CallingConvention.Cdecl)]
    private static extern nuint ZSTD_compressBound(nuint srcSize);

    [DllImport(ZSTD_DLL, CallingConvention = CallingConvention.Cdecl)]
    private static extern ulong ZSTD_getFrameContentSize(nint src, nuint srcSize);

    [DllImport(ZSTD_DLL, CallingConvention = CallingConvention.Cdecl)]
    private static extern uint ZSTD_isError(nuint code);

    [DllImport(ZSTD_DLL, CallingConvention = CallingConvention.Cdecl)]
    private static extern nint ZSTD_getErrorName(nuint code);

    [DllImport(ZSTD_DLL, CallingConvention = CallingConvention.Cdecl)]
    private static extern uint ZSTD_versionNumber();
    #endregion
}
