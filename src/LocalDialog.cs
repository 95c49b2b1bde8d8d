/*
 * Declares the Win32 OPENFILENAME structure and wrappers for the open and save file dialogs in
 * Comdlg32. The caller fills one OpenFileName, passes it in, and reads the chosen path back from
 * the same object.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout makes the marshaled field order match the native struct, so fields must not be
/// reordered.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
public class OpenFileName
{
    /// <summary>
    /// Win32 expects this to hold the struct's byte size; it starts at 0, so callers must set it
    /// before each call.
    /// </summary>
    public int structSize = 0;
    public IntPtr dlgOwner = IntPtr.Zero;
    public IntPtr instance = IntPtr.Zero;
    public String filter = null;
    public String customFilter = null;
    public int maxCustFilter = 0;
    public int filterIndex = 0;
    public String file = null;
    /// <summary>
    /// Length of the file buffer in characters; the chosen path must fit within it.
    /// </summary>
    public int maxFile = 512;
    public String fileTitle = null;
    public int maxFileTitle = 128;
    public String initialDir = null;
    public String title = null;
    public int flags = 530444;
    public short fileOffset = 0;
    public short fileExtension = 0;
    public String defExt = null;
    public IntPtr custData = IntPtr.Zero;
    public IntPtr hook = IntPtr.Zero;
    public String templateName = null;
    public IntPtr reservedPtr = IntPtr.Zero;
    public int reservedInt = 0;
    public int flagsEx = 0;
}

public class LocalDialog
{
    [DllImport("Comdlg32.dll", SetLastError = true, ThrowOnUnmappableChar = true, CharSet = CharSet.Auto)]
    public static extern bool GetOpenFileName([In, Out] OpenFileName ofn);
    [DllImport("Comdlg32.dll", SetLastError = true, ThrowOnUnmappableChar = true, CharSet = CharSet.Auto)]
    public static extern bool GetSaveFileName([In, Out] OpenFileName ofn);

    /// <summary>
    /// Returns true when the user confirms a file and false on cancel or error.
    /// </summary>
    public static bool GetOFN([In,Out] OpenFileName ofn) {
        return GetOpenFileName(ofn);
    }

    public static bool GetSFN([In, Out] OpenFileName ofn)
    {
        return GetSaveFileName(ofn);
    }
}
