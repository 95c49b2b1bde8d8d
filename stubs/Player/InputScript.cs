// Stand-in for the keyboard and text input that the Unity player takes from the window (no Unity
// counterpart as an API): each line of standard input is one action, taken at most one per frame.
//
//   Return, DownArrow, F3, LeftControl...   press a key (a KeyCode name) in one frame, release it in the next
//   Alt+S, Ctrl+Shift+Return                 hold the modifiers (Alt, Ctrl, Shift or KeyCode names) around the key
//   hold F2 1.5, hold Alt+F2 1.5             keep the keys down that many seconds, then release them
//   text <words>                             type the words into the focused field (Input.inputString)
//   wait <seconds>                           let that much time pass before the next line
//   quit                                     ask the game to quit; so does the end of the input
//   # comment, blank line                    skipped
//
// Like Windows, each press and release goes first to the keyboard hooks the game installed
// (Win32_KeyEvent of the Windows stand-in); a key a hook swallows does not reach the game's input.
// Each line is echoed as "> line" on standard output, so the spoken lines follow the keys.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;

internal sealed class InputScript
{
    private readonly BlockingCollection<string> lines = new BlockingCollection<string>();
    private readonly List<KeyCode> held = new List<KeyCode>();
    private float waitUntil;
    private float releaseAt;

    [DllImport("Win32")]
    private static extern int Win32_KeyEvent(int vk, int up);

    /// <summary>Reads the input on a thread of its own, so frames go on while it waits.</summary>
    public InputScript(TextReader input)
    {
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();
    }

    /// <summary>Feeds this frame's input; true once the script asks to quit.</summary>
    public bool Step()
    {
        if (held.Count > 0)
        {
            if (Time.time < releaseAt)
            {
                return false;
            }
            for (int i = held.Count - 1; i >= 0; i--)
            {
                Deliver(held[i], false);
            }
            held.Clear();
            return false;
        }
        string line;
        if (Time.time < waitUntil || !lines.TryTake(out line))
        {
            return lines.IsCompleted && Time.time >= waitUntil;
        }
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return false;
        }
        Console.WriteLine("> " + line);
        float seconds;
        if (line == "quit")
        {
            return true;
        }
        if (line.StartsWith("text "))
        {
            Engine.TypeText(line.Substring(5));
        }
        else if (line.StartsWith("wait ") && float.TryParse(line.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            waitUntil = Time.time + seconds;
        }
        else if (line.StartsWith("hold "))
        {
            string[] parts = line.Substring(5).Trim().Split(' ');
            if (parts.Length == 2 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && PressKeys(parts[0]))
            {
                releaseAt = Time.time + seconds;
            }
            else
            {
                Console.Error.WriteLine("Player: not a key or command: " + line);
            }
        }
        else if (!PressKeys(line))
        {
            Console.Error.WriteLine("Player: not a key or command: " + line);
        }
        return false;
    }

    /// <summary>Presses "Mod+Mod+Key" in order; false if a name is not a key.</summary>
    private bool PressKeys(string line)
    {
        List<KeyCode> keys = new List<KeyCode>();
        foreach (string part in line.Split('+'))
        {
            KeyCode key;
            string name = part.Trim();
            if (name == "Alt" || name == "Ctrl" || name == "Shift")
            {
                key = name == "Alt" ? KeyCode.LeftAlt : name == "Ctrl" ? KeyCode.LeftControl : KeyCode.LeftShift;
            }
            else if (!Enum.TryParse(name, true, out key) || int.TryParse(name, out _))
            {
                return false;
            }
            keys.Add(key);
        }
        foreach (KeyCode key in keys)
        {
            Deliver(key, true);
            held.Add(key);
        }
        return true;
    }

    /// <summary>Hands a press or release to the hooks, then, unless one swallowed it, to the
    /// game's input for the next frame.</summary>
    private static void Deliver(KeyCode key, bool down)
    {
        int vk = VirtualKey(key);
        if (vk != 0 && Win32_KeyEvent(vk, down ? 0 : 1) != 0)
        {
            return;
        }
        if (down)
        {
            Engine.PressKey(key);
        }
        else
        {
            Engine.ReleaseKey(key);
        }
    }

    /// <summary>The Windows virtual-key code of a key; 0 for none.</summary>
    private static int VirtualKey(KeyCode key)
    {
        // The engine's numbers: letters 97-122, digits 48-57, F1-F15 282-296.
        int k = (int)key;
        if (k >= 97 && k <= 122)
        {
            return 'A' + k - 97;
        }
        if (k >= 48 && k <= 57)
        {
            return k;
        }
        if (k >= 282 && k <= 296)
        {
            return 0x70 + k - 282;
        }
        switch (key)
        {
            case KeyCode.Backspace: return 0x08;
            case KeyCode.Tab: return 0x09;
            case KeyCode.Return:
            case KeyCode.KeypadEnter: return 0x0D;
            case KeyCode.Escape: return 0x1B;
            case KeyCode.Space: return 0x20;
            case KeyCode.PageUp: return 0x21;
            case KeyCode.PageDown: return 0x22;
            case KeyCode.End: return 0x23;
            case KeyCode.Home: return 0x24;
            case KeyCode.LeftArrow: return 0x25;
            case KeyCode.UpArrow: return 0x26;
            case KeyCode.RightArrow: return 0x27;
            case KeyCode.DownArrow: return 0x28;
            case KeyCode.Insert: return 0x2D;
            case KeyCode.Delete: return 0x2E;
            case KeyCode.KeypadPlus: return 0x6B;
            case KeyCode.KeypadMinus: return 0x6D;
            case KeyCode.LeftShift: return 0xA0;
            case KeyCode.RightShift: return 0xA1;
            case KeyCode.LeftControl: return 0xA2;
            case KeyCode.RightControl: return 0xA3;
            case KeyCode.LeftAlt: return 0xA4;
            case KeyCode.RightAlt: return 0xA5;
            case KeyCode.Equals: return 0xBB;
            case KeyCode.Comma: return 0xBC;
            case KeyCode.Minus: return 0xBD;
            case KeyCode.Period: return 0xBE;
            case KeyCode.BackQuote: return 0xC0;
            default: return 0;
        }
    }
}
