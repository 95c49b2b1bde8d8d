// Stand-in for the Windows system libraries user32.dll, kernel32.dll and imm32.dll: the functions
// that src/WindowPlatformAdaptManage.cs (Win32Help) and src/ZstdNative.cs call, one library for
// all three so they share the thread's last error.
//
// The process has one top-level window, kept in memory with its title. Keyboard hooks are kept
// in a chain; the host delivers each key press or release through Win32_KeyEvent, as Windows
// delivers keys to thread hooks. The input method editor is a status flag.
//
// Marshalling on Linux: SetLastError=true makes .NET read errno after the call, so the last error
// lives in errno. CharSet.Unicode strings arrive as UTF-16, others as UTF-8; bool is a 4-byte BOOL.
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <uchar.h>
#include <unistd.h>
#include <sys/syscall.h>

typedef int BOOL;
typedef BOOL (*WNDENUMPROC)(void *hwnd, uint32_t lParam);
typedef int (*HOOKPROC)(int nCode, int wParam, intptr_t lParam);

#define WH_KEYBOARD 2
#define HC_ACTION 0
#define ERROR_INVALID_WINDOW_HANDLE 1400
#define ERROR_INVALID_HOOK_FILTER 1426
#define ERROR_MOD_NOT_FOUND 126
#define MAX_HOOKS 16

/// The process's one top-level window.
static void *const mainWindow = (void *)0x10010;
static char16_t *windowTitle;

static __thread uint32_t lastError;

/// Keyboard hooks, newest first, as Windows calls them; handles start at 1.
static struct
{
    int handle;
    HOOKPROC proc;
} hooks[MAX_HOOKS];
static int hookCount;
static int nextHookHandle = 1;

static BOOL imeOpen = 1;

static void set_error(uint32_t code)
{
    lastError = code;
    errno = (int)code;
}

// ---- kernel32 ----

void SetLastError(uint32_t dwErrCode)
{
    set_error(dwErrCode);
}

uint32_t GetCurrentThreadId(void)
{
    return (uint32_t)syscall(SYS_gettid);
}

/// Loads a shared library by path through dlopen.
void *LoadLibrary(const char *lpFileName)
{
    void *module = lpFileName ? dlopen(lpFileName, RTLD_NOW | RTLD_GLOBAL) : NULL;
    set_error(module ? 0 : ERROR_MOD_NOT_FOUND);
    return module;
}

// ---- user32 ----

/// Calls lpEnumFunc for each top-level window until it returns false; the error it set stays.
BOOL EnumWindows(WNDENUMPROC lpEnumFunc, uint32_t lParam)
{
    set_error(0);
    if (!lpEnumFunc(mainWindow, lParam))
    {
        set_error(lastError);
        return 0;
    }
    return 1;
}

void *GetParent(void *hWnd)
{
    set_error(hWnd == mainWindow ? 0 : ERROR_INVALID_WINDOW_HANDLE);
    return NULL;
}

uint32_t GetWindowThreadProcessId(void *hWnd, uint32_t *lpdwProcessId)
{
    if (hWnd != mainWindow)
    {
        return 0;
    }
    if (lpdwProcessId)
    {
        *lpdwProcessId = (uint32_t)getpid();
    }
    return (uint32_t)getpid();
}

BOOL SetWindowText(void *hwnd, const char16_t *title)
{
    if (hwnd != mainWindow)
    {
        set_error(ERROR_INVALID_WINDOW_HANDLE);
        return 0;
    }
    size_t len = 0;
    while (title && title[len])
    {
        len++;
    }
    char16_t *copy = malloc((len + 1) * sizeof(char16_t));
    if (copy == NULL)
    {
        set_error(ENOMEM);
        return 0;
    }
    memcpy(copy, title ? title : u"", (len + 1) * sizeof(char16_t));
    free(windowTitle);
    windowTitle = copy;
    set_error(0);
    return 1;
}

int SetWindowsHookEx(int idHook, HOOKPROC lpfn, void *hInstance, uint32_t threadId)
{
    (void)hInstance;
    (void)threadId;
    if (idHook != WH_KEYBOARD || lpfn == NULL || hookCount == MAX_HOOKS)
    {
        set_error(ERROR_INVALID_HOOK_FILTER);
        return 0;
    }
    memmove(&hooks[1], &hooks[0], hookCount * sizeof(hooks[0]));
    hooks[0].handle = nextHookHandle++;
    hooks[0].proc = lpfn;
    hookCount++;
    return hooks[0].handle;
}

BOOL UnhookWindowsHookEx(int idHook)
{
    for (int i = 0; i < hookCount; i++)
    {
        if (hooks[i].handle == idHook)
        {
            memmove(&hooks[i], &hooks[i + 1], (hookCount - i - 1) * sizeof(hooks[0]));
            hookCount--;
            return 1;
        }
    }
    return 0;
}

/// Passes the event to the hook installed before idHook; 0 when it is the last one.
int CallNextHookEx(int idHook, int nCode, int wParam, intptr_t lParam)
{
    for (int i = 0; i < hookCount - 1; i++)
    {
        if (hooks[i].handle == idHook)
        {
            return hooks[i + 1].proc(nCode, wParam, lParam);
        }
    }
    return 0;
}

/// Delivers one key press (up == 0) or release to the keyboard hooks, newest first, with the
/// lParam layout of WH_KEYBOARD: repeat count 1, bit 30 previous state, bit 31 transition.
/// Returns nonzero when a hook swallowed the key, so the host keeps it from the game's input.
int Win32_KeyEvent(int vk, int up)
{
    if (hookCount == 0)
    {
        return 0;
    }
    intptr_t lParam = (intptr_t)(int32_t)(1u | (up ? 0xC0000000u : 0u));
    return hooks[0].proc(HC_ACTION, vk, lParam) != 0;
}

/// Synthesises a key event, which reaches the keyboard hooks like a typed key.
void keybd_event(uint8_t bVk, uint8_t bScan, int dwFlags, int dwExtraInfo)
{
    (void)bScan;
    (void)dwExtraInfo;
    Win32_KeyEvent(bVk, (dwFlags & 0x0002) != 0);
}

// ---- imm32 ----

/// The input context of the main window; other windows have none.
void *ImmGetContext(void *hwnd)
{
    return hwnd == mainWindow ? (void *)&imeOpen : NULL;
}

BOOL ImmGetOpenStatus(void *himc)
{
    return himc == &imeOpen && imeOpen;
}

BOOL ImmSetOpenStatus(void *himc, BOOL b)
{
    if (himc != &imeOpen)
    {
        return 0;
    }
    imeOpen = b != 0;
    return 1;
}
