/*
 * Wraps a native text-to-speech library and a set of Win32 calls to give the game its Windows
 * behaviour for speech, clipboard, input method, window lookup and payment or login prompts. The
 * speech methods pass an E_TTS_TYPE to every native call to select which engine instance acts, and
 * the constructor must set the auth key and initialise the library before any of them are used.
 * Win32Help finds the process's main window by enumerating top-level windows, and the IME,
 * window-text and window-procedure helpers all go through that lookup. It also runs a thread
 * keyboard hook that swallows letter keys and records WASD/Q/E/X presses in two static
 * dictionaries, which GetKey and GetKeyDown read. DelayUnhook removes the hook once no key has
 * been held for over 100 ms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using AOT;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// Windos客户端对应平台适配器
/// </summary>
public class WindowPlatformAdaptManage : PlatformAdaptManage
{
    /// <summary>
    /// Library name shared by every TTS import below. Each of those calls resolves its entry point
    /// in this one native module.
    /// </summary>
    public const string TtsLibName = "SapiInterface";
    const CharSet eCharSetCppSrcCode = CharSet.Auto;

    /// <summary>
    /// ANSI marshalling with no explicit calling convention, unlike the Cdecl imports that follow.
    /// The constructor is the only caller.
    /// </summary>
    [DllImport(TtsLibName, EntryPoint = "TTsSetAuthKey", CharSet = CharSet.Ansi)]
    static extern bool TTsSetAuthKey(string szAuthKey);

    /// <summary>
    /// The remaining imports use Cdecl. Each takes an E_TTS_TYPE, marshalled as its underlying
    /// integer, to pick the engine instance it acts on.
    /// </summary>
    [DllImport(TtsLibName, EntryPoint = "TTsMultiInit", CallingConvention = CallingConvention.Cdecl)]
    static extern bool TTsMultiInit(IntPtr hWnd, int nVer);

    [DllImport(TtsLibName, EntryPoint = "TTsMultiSoundAsyncW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    static extern bool TTsMultiSoundAsyncW(string strTxt, E_TTS_TYPE eType);

    [DllImport(TtsLibName, EntryPoint = "TTsMultiSoundAsyncStopAllW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    static extern bool TTsMultiSoundAsyncStopAllW(string strTxt, E_TTS_TYPE eType);

    [DllImport(TtsLibName, EntryPoint = "TTsMultiStopSound", CallingConvention = CallingConvention.Cdecl)]
    static extern void TTsMultiStopSound(E_TTS_TYPE eType);

    [DllImport(TtsLibName, EntryPoint = "TTsMultiShowCfg", CallingConvention = CallingConvention.Cdecl)]
    static extern void TTsMultiShowCfg(E_TTS_TYPE eType);

    [DllImport(TtsLibName, EntryPoint = "TTsMultiSetPlaySpeed", CallingConvention = CallingConvention.Cdecl)]
    static extern bool TTsMultiSetPlaySpeed(int lSpeed, E_TTS_TYPE eType);

    [DllImport(TtsLibName, EntryPoint = "TTsMultiSetPlayVolume", CallingConvention = CallingConvention.Cdecl)]
    static extern bool TTsMultiSetPlayVolume(int lVolume, E_TTS_TYPE eType);

    [DllImport(TtsLibName, EntryPoint = "TTsMultiSetPlayPitch", CallingConvention = CallingConvention.Cdecl)]
    static extern bool TTsMultiSetPlayPitch(int lPitch, E_TTS_TYPE eType);

    [DllImport(TtsLibName, EntryPoint = "TTsMultiGetPlaySpeed", CallingConvention = CallingConvention.Cdecl)]
    static extern int TTsMultiGetPlaySpeed(E_TTS_TYPE eType);

    [DllImport(TtsLibName, EntryPoint = "TTsMultiGetPlayVolume", CallingConvention = CallingConvention.Cdecl)]
    static extern int TTsMultiGetPlayVolume(E_TTS_TYPE eType);

    [DllImport(TtsLibName, EntryPoint = "TTsMultiGetPlayPitch", CallingConvention = CallingConvention.Cdecl)]
    static extern int TTsMultiGetPlayPitch(E_TTS_TYPE eType);

    /// <summary>
    /// The native side fills the StringBuilder up to the given maximum. CharSet.Auto marshals as
    /// Unicode on Windows.
    /// </summary>
    [DllImport(TtsLibName, EntryPoint = "TTsMultiGetTokenName", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
    static extern bool TTsMultiGetTokenName(E_TTS_TYPE eType, ushort wIdx, StringBuilder szOutToken, ushort wOutMaxBytesCount);

    [DllImport(TtsLibName, EntryPoint = "TTsMultiGetCurTokenName", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
    static extern bool TTsMultiGetCurTokenName(E_TTS_TYPE eType, StringBuilder szOutToken, ushort wOutMaxBytesCount);

    [DllImport(TtsLibName, EntryPoint = "TTsMultiSetToken", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
    static extern bool TTsMultiSetToken(E_TTS_TYPE eType, string szTokenName);

    [DllImport(TtsLibName, EntryPoint = "TTsMultiIsBusy", CallingConvention = CallingConvention.Cdecl)]
    static extern bool TTsMultiIsBusy(E_TTS_TYPE eType);

    [DllImport(TtsLibName, EntryPoint = "TTsMultiGetNvda", CallingConvention = CallingConvention.Cdecl)]
    static extern bool TTsMultiGetNvda(E_TTS_TYPE eType);

    [DllImport(TtsLibName, EntryPoint = "TTsMultiSetNvda", CallingConvention = CallingConvention.Cdecl)]
    static extern bool TTsMultiSetNvda(E_TTS_TYPE eType, bool bCheck);

    /// <summary>
    /// Handed to TTsSetAuthKey in the constructor before the library is initialised.
    /// </summary>
    const string AUTH_DEFAULT_KEY = "YOUR_TTS_AUTH_KEY";
    //构造
    private WindowPlatformAdaptManage()
    {
        // Any exception from setting the key is discarded, so initialisation below still runs.
        // This includes a failure to load the native library.
        try
        {
            TTsSetAuthKey(AUTH_DEFAULT_KEY);
        }
        catch { }
        // Passes the process's main window handle, found by enumerating windows. It is IntPtr.Zero
        // if none matched.
        TTsMultiInit(Win32Help.GetProcessWnd(), 6);
    }
    ~WindowPlatformAdaptManage()
    {
    }

    /// <summary>
    /// A single TextEditor is kept and reused for every clipboard copy.
    /// </summary>
    TextEditor textEditor = new TextEditor();
    /// <summary>
    /// 播放文本内容TTE语音
    /// </summary>
    public override void PlayTextSound(string strPlayText, E_TTS_TYPE eType = E_TTS_TYPE.ETT_FIRST, bool copy = true)
    {
        // Empty text, disabled gestures, or an unfocused window with the mute-when-inactive
        // preference all return before anything is spoken or stored.
        if (string.IsNullOrEmpty(strPlayText)) return;
        if (!GesturesBaseLayer.GestureEnable) return;

        if (!GameEnvironment.GetInstance.isFocus && GamePrefs.MuteWhenInactive)
        {
            return;
        }

        // The conversion runs before OriginalText is stored, so OriginalText holds the converted
        // text from before HandleText changes it.
        if (UseTraditional)
        {
            strPlayText = ToolWords.ToTraditionalChinese(strPlayText);
        }
        if (copy)
            OriginalText = strPlayText;
        HandleText(ref strPlayText);
        // The base class sees the already processed text before the native call. This method uses
        // the StopAll entry point, while PlayQuqueTextSound uses the plain async one.
        base.PlayTextSound(strPlayText, eType, copy);
        TTsMultiSoundAsyncStopAllW(strPlayText, eType);
    }
    public override void PlayQuqueTextSound(string strPlayText, E_TTS_TYPE eType = E_TTS_TYPE.ETT_FIRST, bool copy = true)
    {
        // Same guards and text processing as PlayTextSound. Only the native entry point at the end
        // differs.
        if (string.IsNullOrEmpty(strPlayText)) return;
        if (!GesturesBaseLayer.GestureEnable) return;

        if (!GameEnvironment.GetInstance.isFocus && GamePrefs.MuteWhenInactive)
        {
            return;
        }
        if (UseTraditional)
        {
            strPlayText = ToolWords.ToTraditionalChinese(strPlayText);
        }
        if (copy)
            OriginalText = strPlayText;
        HandleText(ref strPlayText);
        base.PlayQuqueTextSound(strPlayText, eType, copy);
        // Calls the plain async entry point instead of the StopAll one.
        TTsMultiSoundAsyncW(strPlayText, eType); 
    }
    /// <summary>
    /// 平台标识
    /// </summary>
    public override string PlatformIdentity()
    {
        return "";
    }

    /// <summary>
    /// 设置核心播音参数接口
    /// </summary>
    public override bool SetPlaySpeed(int nSpeed, E_TTS_TYPE eType)
    {
        // Each setter and getter below forwards directly to the native library for the chosen
        // engine. The return value is whatever the native call reports.
        return TTsMultiSetPlaySpeed(nSpeed, eType);
    }
    public override bool SetPlayVolume(int nVolume, E_TTS_TYPE eType)
    {
        return TTsMultiSetPlayVolume(nVolume, eType);
    }
    public override bool SetPlayPitch(int nPitch, E_TTS_TYPE eType)
    {
        return TTsMultiSetPlayPitch(nPitch, eType);
    }
    internal override int GetPlaySpeed(E_TTS_TYPE eType)
    {
        return TTsMultiGetPlaySpeed(eType);
    }
    internal override int GetPlayVolume(E_TTS_TYPE eType)
    {
        return TTsMultiGetPlayVolume(eType);
    }
    internal override int GetPlayPitch(E_TTS_TYPE eType)
    {
        return TTsMultiGetPlayPitch(eType);
    }
    internal override List<string> GetAllToken(E_TTS_TYPE eType)
    {
        // Asks for voices by index from 0 up to 63 and stops at the first index the native call
        // rejects. For example, if indices 0 to 2 succeed and 3 fails, the list holds three names.
        // At most 64 names are returned.
        List<string> vList = new List<string>();
        for (ushort i = 0; i < 64; ++i)
        {
            // A fresh buffer per index, with its capacity passed as the maximum output size.
            StringBuilder s128 = new StringBuilder(1024);
            if (!TTsMultiGetTokenName(eType, i, s128, (ushort)s128.Capacity))
                break;
            vList.Add(s128.ToString());
        }
        return vList;
    }
    internal override string GetCurToken(E_TTS_TYPE eType)
    {
        // On failure this returns an empty string instead of throwing.
        StringBuilder s128 = new StringBuilder(1024);
        if (!TTsMultiGetCurTokenName(eType, s128, (ushort)s128.Capacity))
            return "";
        return s128.ToString();
    }
    internal override bool SetToken(E_TTS_TYPE eType, string strToken)
    {
        return TTsMultiSetToken(eType, strToken);
    }

    /// <summary>
    /// 停止播放语音
    /// </summary>
    public override void StopTextSoundPlay(E_TTS_TYPE eType)
    {
        // Stops playback only for the engine selected by eType.
        TTsMultiStopSound((eType));
    }

    /// <summary>
    /// IsTtsBusy
    /// </summary>
    internal override bool IsTtsBusy(E_TTS_TYPE eType)
    {
        return TTsMultiIsBusy(eType);
    }
    public override bool GetUseNvda(E_TTS_TYPE eType)
    {
        return TTsMultiGetNvda(eType);
    }
    public override bool SetUseNvda(E_TTS_TYPE eType, bool bCheck)
    {
        return TTsMultiSetNvda(eType, bCheck);
    }
    public override void ShowWindow()
    {
        // The parameterless overload always opens the settings window of the first engine.
        TTsMultiShowCfg(E_TTS_TYPE.ETT_FIRST);
    }
    public override void ShowWindow(E_TTS_TYPE eType)
    {
        TTsMultiShowCfg(eType);
    }
    public override void CopyToClipboard(string strContent)
    {
        // After the base step, the text is put in the reused TextEditor, selected in full and
        // copied, which writes it to the system clipboard.
        base.CopyToClipboard(strContent);
        textEditor.text = strContent;
        textEditor.SelectAll();
        textEditor.Copy();
    }
    internal override string getTextFromClipboard()
    {
        // Reads the same system copy buffer that TextEditor.Copy writes to.
        return UnityEngine.GUIUtility.systemCopyBuffer;
    }
    public override void AlipayRecharge(string strAlipayOrderInfo)
    {
        // This payment method is not supported here. The method only logs a warning and shows a
        // message with both a Chinese and an English text.
        Debug.LogWarning("电脑Windows客户端不支持支付宝应用调起支付");
        GameBase.Msg("电脑Windows客户端不支持支付宝应用调起支付", "The Windows client does not support Alipay", true);
    }
    public override void WeixinRecharge(string strPrepayId, string strNonce, string strTimeStamp, string strSign)
    {
        // The warning logs the prepay id, nonce and timestamp but not the signature. The user then
        // sees the same kind of two-language message.
        Debug.LogWarning("电脑Windows客户端不支持微信支付，strPrepayId=" + strPrepayId + ",\tstrNonce=" + strNonce + ",\tstrTimeStamp=" + strTimeStamp);
        GameBase.Msg("电脑Windows客户端不支持微信支付", "The Windows client does not support WeChat", true);
    }
    public override void WeixinAuthLogin()
    {
        // Login through this service is not supported here, so the method only shows a message.
        GameBase.Msg("电脑Windows客户端不支持微信登录", "The Windows client does not support WeChat", true);
    }

    internal override void AddQqQun()
    {

        // Opens the URI through the operating system's handler for its scheme.
        Application.OpenURL("tencent://groupwpa/?subcmd=all&param=YOUR_QQ_GROUP_PARAM");
    }

    public override void SetImeEnable(bool bEnable)
    {
        // Opens or closes the input method for the main window.
        Win32Help.SetImeEnable(bEnable);
    }


    /// <summary>
    /// 使用系统Windiws Api 相关
    /// </summary>
    internal static class Win32Help
    {
        private const int GWL_WNDPROC = -4;
        private const int WM_SIZE = 0x5;
        private const int WM_CHAR = 0x102;
        private const int WM_KEYDOWN = 0x100;
        private const int WM_KEYUP = 0x101;
        private const int HC_ACTION = 0;
        private const int WH_KEYBOARD = 2;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool EnumWindows(Wndenumproc lpEnumFunc, uint lParam);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr GetParent(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, ref uint lpdwProcessId);
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool SetWindowText(IntPtr hwnd, string title);
        [DllImport("kernel32.dll")]
        private static extern void SetLastError(uint dwErrCode);

        [DllImport("imm32.dll")]
        private static extern IntPtr ImmGetContext(IntPtr hwnd);
        [DllImport("imm32.dll")]
        private static extern bool ImmGetOpenStatus(IntPtr himc);
        [DllImport("imm32.dll")]
        private static extern bool ImmSetOpenStatus(IntPtr himc, bool b);
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public delegate IntPtr CallBack(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, CallBack wndProc);
        [DllImport("user32.dll")]
        public static extern IntPtr CallWindowProc(IntPtr wndProc, IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
        private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int nIndex, IntPtr wndProc);
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        private static extern IntPtr SetWindowLong32(IntPtr hWnd, int nIndex, IntPtr wndProc);
        /// <summary>
        /// Replaces the window procedure and returns the previous one.
        /// </summary>
        private static IntPtr SetWndProcPtr(IntPtr hWnd, IntPtr wndProc)
        {
            // A pointer size of 8 means a 64-bit process, which needs SetWindowLongPtr. The 32-bit
            // user32 only exports SetWindowLong, so the else path uses that.
            if (IntPtr.Size == 8)
            {
                return SetWindowLongPtr64(hWnd, GWL_WNDPROC, wndProc);
            }
            return SetWindowLong32(hWnd, GWL_WNDPROC, wndProc);
        }
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("KERNEL32.DLL ")]
        public static extern IntPtr CreateToolhelp32Snapshot(uint flags, uint processid);
        [DllImport("KERNEL32.DLL ")]
        public static extern int CloseHandle(IntPtr handle);
        [DllImport("KERNEL32.DLL ")]
        public static extern int Process32First(IntPtr handle, ref ProcessEntry32 pe);
        [DllImport("KERNEL32.DLL ")]
        public static extern int Process32Next(IntPtr handle, ref ProcessEntry32 pe);
        /// <summary>
        /// Laid out to match the Toolhelp process entry. szExeFile is a fixed 260-character inline
        /// string, and dwSize must be set to the struct size before Process32First.
        /// </summary>
        public struct ProcessEntry32
        {
            public uint dwSize;
            public uint cntUsage;
            public uint th32ProcessID;
            public IntPtr th32DefaultHeapID;
            public uint th32ModuleID;
            public uint cntThreads;
            public uint th32ParentProcessID;
            public int pcPriClassBase;
            public uint dwFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szExeFile;
        }

        private delegate bool Wndenumproc(IntPtr hwnd, uint lParam);

        public static bool SetWindowText(string title)
        {
            // Returns false without touching any window when no main window is found.
            var hWnd = GetProcessWnd();
            if (hWnd == IntPtr.Zero)
            {
                return false;
            }
            return SetWindowText(hWnd, title);
        }
        /// <summary>
        /// Holds the window procedure that StartWndProc replaced. StopWndProc and CustomWndProc
        /// depend on it being set first.
        /// </summary>
        public static IntPtr OldWndProc = IntPtr.Zero;
        /// <summary>
        /// Keeps the delegate given to native code reachable, so it is not collected while the
        /// window still calls through its pointer.
        /// </summary>
        static CallBack _WndProc = null;
        public static IntPtr GetProcessWnd()
        {
            IntPtr ptrWnd = IntPtr.Zero;
            // The process id goes to EnumWindows as lParam and comes back to the callback for
            // comparison.
            uint pid = (uint)Process.GetCurrentProcess().Id;  // 当前进程 ID

            // Only top-level windows with no parent whose owning process is this one match. On a
            // match the callback clears the last error and returns false, which makes EnumWindows
            // return false. The cleared error is how a stop on a match is told apart from a real
            // failure below.
            bool bResult = EnumWindows(new Wndenumproc((hwnd, lParam) =>
            {
                uint id = 0;
                if (GetParent(hwnd) == IntPtr.Zero)
                {
                    GetWindowThreadProcessId(hwnd, ref id);
                    if (id == lParam)    // 找到进程对应的主窗口句柄
                    {
                        ptrWnd = hwnd;   // 把句柄缓存起来
                        SetLastError(0);    // 设置无错误
                        return false;       // 返回 false 以终止枚举窗口
                    }
                }

                return true;
            }), pid);

            if (bResult) // 枚举窗口结束仍未找到
            {
                return IntPtr.Zero;
            }
            if (Marshal.GetLastWin32Error() != 0) // 枚举窗口失败
            {
                return IntPtr.Zero;
            }
            return ptrWnd;
        }

        public static void SetImeEnable(bool tf)
        {
            // Uses the input context of the main window found by enumeration.
            IntPtr hIme = ImmGetContext(GetProcessWnd());
            ImmSetOpenStatus(hIme, tf);
        }
        public static bool GetImeStatus()
        {
            IntPtr hIme = ImmGetContext(GetProcessWnd());
            return ImmGetOpenStatus(hIme);
        }
        /// <summary>
        /// Native code can only call static methods marked with this attribute under AOT
        /// compilation, so the hook procedure must stay static.
        /// </summary>
        [MonoPInvokeCallback(typeof(CallBack))]
        static IntPtr CustomWndProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            // WM_CHAR is answered with zero and never reaches the original procedure, so the
            // window gets no character input while this procedure is installed. All other messages
            // are forwarded unchanged.
            if (msg == WM_CHAR)
            {
                Debug.Log("CustomWndProc 截断 WM_CHAR" + hWnd.ToString() + ",\t" + msg.ToString() + ",\twParam:" + wParam.ToString());
                return IntPtr.Zero;
            }
            return CallWindowProc(OldWndProc, hWnd, msg, wParam, lParam);
        }
        internal static void StartWndProc()
        {
            Debug.Log("StartWndProc");
            // Stored in the static field first so the delegate outlives this call while the window
            // holds its function pointer.
            _WndProc = CustomWndProc;
            OldWndProc = SetWndProcPtr(GetProcessWnd(), Marshal.GetFunctionPointerForDelegate(_WndProc));
        }
        internal static void StopWndProc()
        {
            Debug.Log("StopWndProc");
            // Puts back the procedure saved by StartWndProc. It relies on StartWndProc having run
            // so that OldWndProc is set.
            SetWndProcPtr(GetProcessWnd(), OldWndProc);
        }

        internal static List<ProcessEntry32> GetProcList()
        {
            return null;
        }

        //HOOK相关
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        static extern int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, uint threadId);

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        static extern bool UnhookWindowsHookEx(int idHook);

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        static extern int CallNextHookEx(int idHook, int nCode, int wParam, IntPtr lParam);

        /// <summary>
        /// Signature of the thread keyboard hook. The handle it works with is stored as an int.
        /// </summary>
        public delegate int HookProc(int nCode, int wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        static extern uint GetCurrentThreadId();

        [DllImport("user32.dll", EntryPoint = "keybd_event")]
        public static extern void Keybd_event(byte bvk, byte bScan, int dwFlags, int dwExtraInfo);

        static bool IsSkipKey(KeyCode kc)
        {
            // Only A, W, S, D, Q, E and X return false. Every other key counts as one to swallow.
            if (kc == KeyCode.A || kc == KeyCode.W
                 || kc == KeyCode.S || kc == KeyCode.D
                  || kc == KeyCode.Q || kc == KeyCode.E
                   || kc == KeyCode.X)
            {
                return false;
            }
            return true;
        }
        private static int KeyboardHookProc(int nCode, int wParam, IntPtr lParam)
        {
            try
            {
                // nCode 0 is HC_ACTION, and wParam 65 to 90 are the virtual-key codes for A to Z.
                // Any other key or code goes to the next hook.
                if ((nCode == 0) && (wParam >= 65 && wParam <= 90))
                {
                    // Unity's letter KeyCodes are contiguous. For example, wParam 87 gives 87 - 65
                    // = 22, and KeyCode.A + 22 is KeyCode.W.
                    var key = (KeyCode)(wParam - 65 + KeyCode.A);
                    if (IsSkipKey(key))
                    {
                        // Letters outside the tracked set are swallowed without being recorded.
                        return 1;
                    }
                    var lParamInt = lParam.ToInt32();
                    // Bit 30 of lParam is the previous key state and bit 31 is the transition
                    // state. Both clear means a fresh press, and both set means a release. Bit 30
                    // alone, an auto-repeat, falls through unrecorded but is still swallowed.
                    bool isKeyUp = ((lParamInt & 0x40000000) >> 30) != 0;
                    bool isKeyDown = ((lParamInt & 0x80000000) >> 31) != 0;
                    if ((!isKeyUp) && (!isKeyDown))
                    {
                        // A second press without a release trips the asserts in development
                        // builds. The key is then removed and re-added, so Add never throws on a
                        // duplicate.
                        Debug.Assert(!dictLastKeyMsg.ContainsKey(key), "按下后不能再按下");
                        Debug.Assert(!dictKeyDownMsg.ContainsKey(key), "dictKeyDownMsg Err");
                        if (dictLastKeyMsg.ContainsKey(key))
                        {
                            dictLastKeyMsg.Remove(key);
                        }
                        if (dictKeyDownMsg.ContainsKey(key))
                        {
                            dictKeyDownMsg.Remove(key);
                        }
                        dictLastKeyMsg.Add(key, DateTime.Now);
                        dictKeyDownMsg.Add(key, DateTime.Now);

                        Debug.Log("钩子键盘按下：" + key.ToString() + "当前已按下的键数量为" + dictLastKeyMsg.Count.ToString());
                        // While any key is held, the unhook deadline moves to a far-future date,
                        // so DelayUnhook does nothing.
                        datetimeDelayUnhook = datetime20990101;
                    }
                    else
                    {
                        if (isKeyUp && isKeyDown)
                        {
                            Debug.Assert(dictLastKeyMsg.ContainsKey(key), "没按下就抬起");
                            if (dictLastKeyMsg.ContainsKey(key))
                            {
                                dictLastKeyMsg.Remove(key);
                            }
                            if (dictKeyDownMsg.ContainsKey(key))
                            {
                                dictKeyDownMsg.Remove(key);
                            }
                            Debug.Log("钩子键盘抬起：" + key.ToString() + "当前已按下的键数量为" + dictLastKeyMsg.Count.ToString());
                            // Releasing the last held key starts the countdown that DelayUnhook
                            // checks.
                            if (dictLastKeyMsg.Count == 0)
                            {
                                datetimeDelayUnhook = DateTime.Now;
                            }
                        }
                    }
                    // Returning non-zero keeps each handled letter message from reaching the
                    // window, so input comes only through GetKey and GetKeyDown.
                    return 1;
                }
                return CallNextHookEx(hKeyboardHook, nCode, wParam, lParam);
            }
            catch (Exception e)
            {
                // An exception is logged and the key is still swallowed.
                Debug.LogException(e);
                return 1;
            }
        }
        internal static bool UseHook()
        {
            // A non-zero handle means the hook is installed.
            return hKeyboardHook != 0;
        }
        /// <summary>
        /// Far-future marker that means no unhook is pending.
        /// </summary>
        static DateTime datetime20990101 = new DateTime(2099, 1, 1);
        static DateTime datetimeDelayUnhook = datetime20990101;
        internal static bool GetKeyDown(KeyCode kc)
        {
            // Consumes the recorded press, so each press yields true only once until the hook
            // records another.
            if (!dictKeyDownMsg.ContainsKey(kc)) return false;
            dictKeyDownMsg.Remove(kc);
            return true;
        }
        internal static bool GetKey(KeyCode kc)
        {
            // True only while the key is in the held set that the hook or SetHook keeps.
            if (dictLastKeyMsg.Count == 0)
            {
                return false;
            }
            return dictLastKeyMsg.ContainsKey(kc);
        }
        internal static void ResetKey()
        {
            // Clears only the held set. Unconsumed presses in dictKeyDownMsg stay.
            dictLastKeyMsg.Clear();
        }
        internal static void DelayUnhook()
        {
            // Returns at once while the deadline is in the future.
            if (DateTime.Now < datetimeDelayUnhook) return;
            var ms = (DateTime.Now - datetimeDelayUnhook).TotalMilliseconds;
            // The hook is removed only after more than 100 ms have passed since the last release.
            // For example, a release followed by a call 150 ms later unhooks, but a call 50 ms
            // later does not.
            if (100 < ms)
            {
                Unhook();
            }
        }
        internal static void SetHook(KeyCode kc)
        {
            // Only one hook is installed at a time. Later calls are ignored until Unhook or
            // ForcedUnhook clears the handle.
            if (hKeyboardHook != 0)
            {
                return;
            }
            datetimeDelayUnhook = datetime20990101;
            // Sends a key-up (flag 0x0002) for kc. Letters map to virtual-key codes, for example
            // KeyCode.W (119) gives 119 - 97 + 65 = 87, and other KeyCodes are cast as they are.
            Keybd_event((byte)(kc >= KeyCode.A && kc <= KeyCode.Z ? kc - KeyCode.A + 65 : (int)kc), 0, 0x0002, 0);
            Debug.Log("安装键盘钩子：" + kc.ToString());
            // The key that started the hook is marked both held and newly pressed. GetKey and
            // GetKeyDown then report it before the hook sees its release.
            dictLastKeyMsg.Clear();
            if (!dictKeyDownMsg.ContainsKey(kc))
            {
                dictKeyDownMsg.Add(kc, DateTime.Now);
            }
            else
            {
                dictKeyDownMsg[kc] = DateTime.Now;
            }
            dictLastKeyMsg.Add(kc, DateTime.Now);
            // Installs a keyboard hook for the current thread only, with no module handle. The
            // procedure comes from the static field so the delegate stays reachable.
            hKeyboardHook = SetWindowsHookEx(WH_KEYBOARD, KeyboardHookProcedure, new IntPtr(0), GetCurrentThreadId());
            // Unity's input axes are reset when the hook is installed and again when it is
            // removed.
            UnityEngine.Input.ResetInputAxes();
        }
        internal static void Unhook()
        {
            if (hKeyboardHook != 0)
            {
                // In development builds the assert fires if the native unhook fails. The handle is
                // cleared either way.
                bool bUnhooked = UnhookWindowsHookEx(hKeyboardHook);
                Debug.Assert(bUnhooked);
                hKeyboardHook = 0;
                Debug.Log("已卸载键盘钩子");
                UnityEngine.Input.ResetInputAxes();
            }
        }
        public static void ForcedUnhook()
        {
            if (hKeyboardHook != 0)
            {
                // Unlike Unhook, this clears the handle, logs and resets input even when no hook
                // was installed, and it ignores the result of the native call.
                UnhookWindowsHookEx(hKeyboardHook);
            }
            hKeyboardHook = 0;
            Debug.Log("已卸载键盘钩子");
            UnityEngine.Input.ResetInputAxes();
        }
        private static int hKeyboardHook = 0;
        /// <summary>
        /// Kept in a static field so the delegate handed to SetWindowsHookEx stays reachable while
        /// the hook is installed.
        /// </summary>
        private static HookProc KeyboardHookProcedure = new HookProc(KeyboardHookProc);

        /// <summary>
        /// Keys currently held as seen by the hook. Only its keys are queried, by GetKey and by the
        /// check for the last release.
        /// </summary>
        static Dictionary<KeyCode, DateTime> dictLastKeyMsg = new Dictionary<KeyCode, DateTime>(); //仅用于检查抬起
        /// <summary>
        /// Presses not yet consumed by GetKeyDown. An entry is added on each fresh press and
        /// removed on release or when read.
        /// </summary>
        static Dictionary<KeyCode, DateTime> dictKeyDownMsg = new Dictionary<KeyCode, DateTime>(); //用于检查抬起按下
    }
}
