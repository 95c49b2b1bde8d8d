// Stand-in for the Unity player's native plug-in loading (no Unity counterpart as an API): maps the
// library names of the game's DllImport lines to the libraries that stand in for them, as the
// engine maps a Windows game's plug-ins: SapiInterface (speech) and the Windows DLLs user32,
// kernel32, imm32 and Comdlg32 to the C stand-ins of stubs/Native, sqlite3 to Debian's SQLCipher
// (it has sqlite3_key) and libzstd to the system's zstd.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

internal static class NativePlugins
{
    /// <summary>Resolves the names for these assemblies; nativeDir holds the built stand-ins.</summary>
    public static void Map(string nativeDir, params Assembly[] assemblies)
    {
        foreach (Assembly assembly in assemblies)
        {
            NativeLibrary.SetDllImportResolver(assembly, (name, asm, searchPath) =>
            {
                string file = FileFor(nativeDir, name);
                IntPtr handle;
                return file != null && NativeLibrary.TryLoad(file, out handle) ? handle : IntPtr.Zero;
            });
        }
    }

    /// <summary>The library for a DllImport name (case and a ".dll" suffix ignored, as Windows
    /// does); null leaves the name to the default search.</summary>
    private static string FileFor(string nativeDir, string name)
    {
        string key = name.Trim().ToLowerInvariant();
        if (key.EndsWith(".dll"))
        {
            key = key.Substring(0, key.Length - 4);
        }
        switch (key)
        {
            case "sapiinterface":
                return Path.Combine(nativeDir, "libSapiInterface.so");
            case "user32":
            case "kernel32":
            case "imm32":
            case "comdlg32":
            case "win32":
                return Path.Combine(nativeDir, "libWin32.so");
            case "sqlite3":
                return "libsqlcipher.so.0";
            case "libzstd":
                return "libzstd.so.1";
            default:
                return null;
        }
    }
}
