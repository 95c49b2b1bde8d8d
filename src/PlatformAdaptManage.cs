/*
 * Abstract base for platform adapters that voices game text through text-to-speech, keeps a
 * clipboard buffer, rewrites game text with user replacement rules and collects device
 * identifiers. A single instance is created lazily by GetInstance through reflection, and
 * subclasses supply the platform calls for speech, voices, clipboard, payment and login. The
 * static CurTTsSoundContent holds the last text voiced with copy enabled, and the parameterless
 * copy methods read it. The TTS settings menu keeps two cursors: curSetTtsOption picks the
 * setting, and curSetTtsType picks the channel that the Up and Down handlers read and write.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using UnityEngine.Events;
using UnityEngine.UI;
using System.Text.RegularExpressions;
    //平台适配抽象类
 
public abstract class PlatformAdaptManage
{
    /// <summary>
    /// Static, so it is shared by every instance. PlayTextSound and PlayQuqueTextSound store text
    /// here only when their copy flag is true, which lets spoken menu prompts play without
    /// replacing the text the user would copy.
    /// </summary>
    public static string CurTTsSoundContent;
    //自定义的替换规则
    public Dictionary<string, AllReplace> textAllReplaceDict = new Dictionary<string, AllReplace>();
    /// <summary>
    /// Partial rules run in dictionary enumeration order, and each one works on the text the
    /// previous one produced.
    /// </summary>
    public Dictionary<string, PartReplace> textPartReplaceDict = new Dictionary<string, PartReplace>();

    //复制游戏策划原始文本
    public string OriginalText = string.Empty;

    //剪切板相关 20210604
    string strClipboard = "";

    /// <summary>
    /// Every language choice tests UseEnglish before UseTraditional, so English wins when both
    /// flags are set.
    /// </summary>
    public bool UseEnglish = false;//英文模式
    public bool UseTraditional = false;//繁体模式

    /// <summary>
    /// Protected, so instances come only from subclasses; GetInstance reaches the subclass's
    /// non-public constructor by reflection.
    /// </summary>
    protected PlatformAdaptManage()
    {
        
    }

    //菜单设置
    E_TTS_TYPE curSetTtsType = E_TTS_TYPE.ETT_FIRST;
    /// <summary>
    /// Menu cursor from 0 to 4 for volume, pitch, speed, voice library and channel, as the
    /// CurSetTtsOption setter announces them; it starts at 0.
    /// </summary>
    byte curSetTtsOption; 
    /// <summary>
    /// Cache of voice tokens, filled lazily by the VoiceLibrary property.
    /// </summary>
    List<string> voiceLibrary = null; 
    internal const short MAX_SOUND_SPEED_SHOW = 100;
    internal const short MIN_SOUND_SPEED_SHOW = 0;
    internal const short MAX_SOUND_VOLUME = 100; 
    internal const short MAX_SOUND_PITCH = 10;
    internal const short MIN_SOUND_PITCH = -10;  

    public abstract string PlatformIdentity();
    public abstract bool SetPlaySpeed(int nSpeed, E_TTS_TYPE eType);
    public abstract bool SetPlayVolume(int nVolume, E_TTS_TYPE eType);
    public abstract bool SetPlayPitch(int nPitch, E_TTS_TYPE eType);
    /// <summary>
    /// The menu reads the current value for a channel, steps it, clamps it and writes it back
    /// through the matching setter.
    /// </summary>
    internal abstract int GetPlaySpeed(E_TTS_TYPE eType);
    internal abstract int GetPlayVolume(E_TTS_TYPE eType);
    internal abstract int GetPlayPitch(E_TTS_TYPE eType);
    /// <summary>
    /// VoiceLibrary only ever asks for ETT_FIRST, so both channels pick from the same list.
    /// </summary>
    internal abstract List<string> GetAllToken(E_TTS_TYPE eType);
    internal abstract string GetCurToken(E_TTS_TYPE eType);
    internal abstract bool SetToken(E_TTS_TYPE eType, string strToken);
    internal abstract string getTextFromClipboard();
    internal abstract void AddQqQun();
    

    //设置窗口文本
    public  void SetWindowText(string roleName = null)
    {
        // A null roleName produces the bare title; otherwise the role name and " - " come first,
        // so "Hero" becomes "Hero - " followed by the title.
        if (roleName != null)
        {
            roleName += " - ";
        }

        if (UseEnglish)
            roleName += "Fairyland";
        else if (UseTraditional)
            roleName += "凌雲仙旅2";
        else
            roleName += "凌云仙旅2";


        // Calls the nested helper of WindowPlatformAdaptManage directly, whatever the runtime type
        // of this instance is.
        WindowPlatformAdaptManage.Win32Help.SetWindowText(roleName);
    }

    //复制原始文本API
    public void CopyOriginalTextToClipboard()
    {
        // The prompt is spoken with copy false so that CurTTsSoundContent keeps its previous text;
        // then OriginalText replaces the clipboard.
        PlayTextSound(UseEnglish?"Source text copied" :(UseTraditional? "複製源": "复制源"), E_TTS_TYPE.ETT_FIRST, false);
        CopyToClipboard(OriginalText);
    }

    //追加原始文本API
    public void AddOriginalTextToClipboard()
    {
        PlayTextSound(UseEnglish ? "Source text added" : (UseTraditional ? "追加複製源" : "追加复制源"), E_TTS_TYPE.ETT_FIRST, false);
        // Appends OriginalText to the buffered clipboard after a newline instead of replacing it.
        CopyAllClipboard(OriginalText);
    }

    //文本替换
    public void HandleText(ref string text)
    {
        
        // Texts longer than 256 characters are returned unchanged, even when replacement is
        // enabled.
        if(text.Length>256)
            return;

        if (!GamePrefs.TextReplacement)
            return; 

        // The exact match uses the dictionary's default comparer, so it is case-sensitive. It
        // returns at once, so the partial rules do not run on this result.
        if (textAllReplaceDict.ContainsKey(text))
        {
            text = textAllReplaceDict[text].Value;
            return;
        }

        if (textAllReplaceDict.Count > 0)
        {
            foreach (var Kv in textAllReplaceDict)
            {
                // A template rule applies only when its key contains '{' and the first
                // case-insensitive match of its pattern equals the whole text. For example, key
                // "Hello {name}!" becomes the pattern "Hello .*!", which matches "hello Bob!".
                if (Kv.Key.IndexOf('{')>=0 && Regex.Match(text,Kv.Value.KeyReplaced,RegexOptions.IgnoreCase|RegexOptions.Singleline).Value==text)
                {
                    //获取替换参数字典
                    Dictionary<string, string> paramDict = new Dictionary<string, string>();
                    string key = Kv.Key;
                    int left_index = -1;
                    int right_index = -1;
                    int start_index = -1;
                    int param_start_index = 0;
                    int param_next_start_index = 0;
                    int next_start_index = 0;
                    while (true)
                    {
                        // Each pass starts after the previous '}'. keyList is the literal text
                        // before this placeholder, and nextKeyList is the literal text after it,
                        // up to the next '{' or the end of the key.
                        start_index = right_index;
                        left_index = key.IndexOf('{', start_index + 1);
                        right_index = key.IndexOf('}', start_index + 1);
                        // The loop stops when no '{' or '}' remains, or when a '}' comes before
                        // the next '{'.
                        if (left_index < 0 || right_index < 0 || right_index < left_index) break;
                        string paramKey = key.Substring(left_index, right_index - left_index + 1);
                        string keyList = key.Substring(start_index + 1, left_index - start_index - 1);

                        string nextKeyList = string.Empty;
                        int nextIndex = key.IndexOf('{', right_index + 1);
                        if (nextIndex == -1)
                        {
                            nextIndex = key.Length;
                        }
                        nextKeyList = key.Substring(right_index + 1, nextIndex - right_index - 1);
                        // Both literals are empty when a placeholder has no fixed text on either
                        // side, as in a key that is only "{a}". The loop then stops, and that
                        // placeholder is filled with a space.
                        if (keyList == nextKeyList && keyList == string.Empty) break;

                        next_start_index = param_next_start_index;
                        // For key "Hello {name}, level {lv}" and text "Hello Bob, level 5": the
                        // first pass finds "Hello " and takes the value from index 6 up to ",
                        // level " at 9, giving "Bob". The second pass starts searching at 9 and
                        // takes from 17 to the end, giving "5".
                        param_start_index = text.IndexOf(keyList, next_start_index, StringComparison.OrdinalIgnoreCase) + keyList.Length;
                        if (nextKeyList == string.Empty)
                        {
                            param_next_start_index = text.Length;
                        }
                        else
                        {
                            param_next_start_index = text.IndexOf(nextKeyList, param_start_index, StringComparison.OrdinalIgnoreCase);
                        }
                        string value;
                        // If the following literal is not found, IndexOf gives -1, so the value
                        // falls back to empty.
                        if (param_next_start_index > param_start_index)
                        {
                            value = text.Substring(param_start_index, param_next_start_index - param_start_index);
                        }
                        else
                        {
                            value = string.Empty;
                        }
                        // If a placeholder name appears more than once, the later capture
                        // overwrites the earlier one.
                        paramDict[paramKey] = value;
                    }
                    // The rule's Value is used as a template. Each {…} in it, braces included, is
                    // looked up in paramDict, and an unknown name becomes a single space. The
                    // break means only the first matching template rule applies, and the partial
                    // rules still run afterwards.
                    text = Regex.Replace(Kv.Value.Value, "\\{.*?\\}", ((m) => paramDict.ContainsKey(m.Value) ? paramDict[m.Value] : " "), RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    break;
                }
            }
           
        }
       

        if (textPartReplaceDict.Count > 0)
        {
            foreach (var Kv in textPartReplaceDict)
            {                
                // The regex path is case-insensitive and checks word boundaries. Keys without a
                // built pattern fall back to a plain, case-sensitive string replacement.
                if(!string.IsNullOrEmpty(Kv.Value.KeyReplaced))
                    text = Regex.Replace(text, Kv.Value.KeyReplaced, Kv.Value.Value,RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    else
                    text = text.Replace(Kv.Key, Kv.Value.Value);
            }
        }
    }
    bool IsLetter(char c)
    {
        // Accepts only ASCII letters: 65–90 is 'A'–'Z' and 97–122 is 'a'–'z'.
        int i = (int)c;
        if ((i >= 65 && i <= 90) || (i >= 97 && i <= 122))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //文本
    public class AllReplace
    {
        /// <summary>
        /// A case-insensitive regex built from the key, matched against the whole text in
        /// HandleText.
        /// </summary>
        public string KeyReplaced;
        public string Value;
        /// <summary>
        /// The constructor escapes . + * ? ^ $ [ ( ) | and \, then turns each {…} into .*. For
        /// example, "Lv.{n}" becomes "Lv\..*". Value keeps the output template with its
        /// placeholders.
        /// </summary>
        public AllReplace(string key , string value)
        {
				//不区分大小写
				KeyReplaced = Regex.Replace(Regex.Replace(key, "[\\.\\+\\*\\?\\^\\$\\[\\(\\)\\|\\\\]", "\\$&"), "\\{.*?\\}", ".*", RegexOptions.IgnoreCase);
            Value = value;
        }
    }
    //文本
    public class PartReplace
    {
        public string KeyReplaced;
        public string Value;
        public PartReplace(string key , string value)
        {
            // A pattern is built only when the key starts or ends with an ASCII letter. Otherwise
            // KeyReplaced stays null and plain replacement is used. An empty key makes key[0]
            // throw IndexOutOfRangeException.
            if(IsLetter(key[0])|| IsLetter(key[key.Length - 1]))
            {
                 // The lookarounds stop matches inside longer words: key "HP" changes "HP 10" but
                 // leaves "HPMAX" alone.
                 KeyReplaced = "(?<![a-zA-Z])" + Regex.Replace(key, "[\\.\\+\\*\\?\\^\\$\\[\\(\\)\\|\\\\]", "\\$&") + "(?![a-zA-Z])";
            }
       
            Value = value;
        }
        /// <summary>
        /// The outer IsLetter is an instance method, so this nested class's constructor keeps its
        /// own copy.
        /// </summary>
        bool IsLetter(char c)
        {
            int i = (int)c;
            if ((i >= 65 && i <= 90) || (i >= 97 && i <= 122))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Write-only. The setter announces the channel, then stores it. The aliases share the values 0
    /// and 1, so these two cases cover every channel.
    /// </summary>
    E_TTS_TYPE CurSetTtsType
    {
        set
        {
            switch(value)
            {
                case E_TTS_TYPE.ETT_FIRST:
                    PlayTextSound("通用消息频道TTS设置", "General message channel TTS settings");
                    break;

                case E_TTS_TYPE.ETT_CHAT:
                    PlayTextSound("聊天消息频道TTS设置", "Chat message channel TTS settings");
                    break;
            }
    
            curSetTtsType = value;
        }
    }

    /// <summary>
    /// Announces the option name for 0–4 in the current language and stores the value; any other
    /// value is stored without a prompt.
    /// </summary>
    byte CurSetTtsOption
    {
        set
        {
            switch(value) 
            {
                case 0:
                    PlayTextSound("音量调节", "Volume adjustment");
                    break;

                case 1:
                    PlayTextSound("音调调节", "Pitch adjustment");
                    break;

                case 2:
                    PlayTextSound("语速调节", "Speed adjustment");
                    break;

                case 3:
                    PlayTextSound("音库选择", "Voice library selection");
                    break;

                case 4:
                    PlayTextSound("频道选择", "Channel selection");
                    break;
            }

            curSetTtsOption = value;
        }
    }

    /// <summary>
    /// Fetches the list again whenever the cache is null or empty, so an empty result is retried on
    /// the next read.
    /// </summary>
    List<string> VoiceLibrary
    {
        get
        {
            if (voiceLibrary == null || voiceLibrary.Count == 0)
            {
                voiceLibrary = GetAllToken(E_TTS_TYPE.ETT_FIRST);
            }

            return voiceLibrary;
        }
    }

    byte CurSetLibrary
    {
        get
        {
            // The getter returns the index of the channel's current token in the shared list, or 0
            // when the token is not found, so an unknown voice reads as the first.
            string strCurToken = GetCurToken(curSetTtsType);
            for (byte i = 0; i < VoiceLibrary.Count; i++)
            {
                if (VoiceLibrary[i] == strCurToken)
                {
                    return i;
                }
            }

            return 0;
        }

        set
        {
            // The setter applies the chosen entry to the current channel, then speaks the voice
            // name on success or a failure message in English or Chinese.
            bool bSucced = SetToken(curSetTtsType, VoiceLibrary[value]);
            if (bSucced)
            {
                PlayTextSound(VoiceLibrary[value], curSetTtsType, true);
            }
            else
            {
                PlayTextSound(UseEnglish ? "Failed to set voice library" : "设置语音库失败", curSetTtsType, true);
            }
            
        }
    }

    public void TtsSetMenuLeft()
    {
        // Left and Right move the option cursor within 0–4. At an edge, the same value is set
        // again so it is announced once more, and the edge sound plays.
        if (curSetTtsOption == 0)
        {
                CurSetTtsOption = 0;
                AudioManager.PlayAudio("Sound/System/edge");
        }
        else
        {
            CurSetTtsOption = (byte)(curSetTtsOption - 1);
        }
    }

    public void TtsSetMenuRight()
    {
        if (curSetTtsOption == 4)
        {
                CurSetTtsOption = 4;
                AudioManager.PlayAudio("Sound/System/edge");
        }
        else
        {
            CurSetTtsOption = (byte)(curSetTtsOption + 1);
        }
    }

    public void TtsSetMenuUp()
    {
         
        // Up raises volume, pitch or speed, moves to the previous voice, or moves to the previous
        // channel, depending on the option cursor.
        switch (curSetTtsOption)
        {
            case 0:
                int iVolume = GetPlayVolume(curSetTtsType);

                // Volume steps by 10 with a cap of 100 and is spoken on a 0–10 scale with integer
                // division: 95 becomes 100 and is spoken as 10, while 85 is spoken as 8.
                iVolume += 10;
                if (iVolume > 100)
                {
                    iVolume = 100;
                }

                SetPlayVolume(iVolume, curSetTtsType);
                PlayTextSound(UseEnglish ? string.Format("Volume {0}", iVolume / 10) : string.Format("音量{0}", iVolume / 10), curSetTtsType, true);
                break;

            case 1:
                int iPitch = GetPlayPitch(curSetTtsType);

                // Pitch runs from -10 to 10 in steps of 2, and (pitch + 10) / 2 maps it to 0–10
                // for speech: 4 becomes 6 and is spoken as 8.
                iPitch += 2;
                if (iPitch > 10)
                {
                    iPitch = 10;
                }

                SetPlayPitch(iPitch, curSetTtsType);
                PlayTextSound(UseEnglish ? string.Format("Pitch {0}", (iPitch + 10) / 2) : string.Format("音调{0}", (iPitch + 10) / 2), curSetTtsType, true);
                break;

            case 2:
                int iSpeed = GetPlaySpeed(curSetTtsType);

                
                
                // Speed uses the same step of 10, cap of 100 and spoken /10 scale as volume.
                iSpeed += 10;
                if (iSpeed > 100)
                {
                    iSpeed =100;
                }

                SetPlaySpeed(iSpeed, curSetTtsType);
                PlayTextSound(UseEnglish ? string.Format("Speed {0}", iSpeed / 10) : string.Format("语速{0}", iSpeed / 10), curSetTtsType, true);
                break;

            case 3:
                byte curLibrary = CurSetLibrary;
                // At index 0, which also covers a voice not found in the list, Up repeats the
                // first voice name and plays the edge sound.
                if (curLibrary == 0)
                {
                    PlayTextSound(VoiceLibrary[0], curSetTtsType, true);
                    AudioManager.PlayAudio("Sound/System/edge");
                }
                else
                {
                    CurSetLibrary = (byte)(curLibrary - 1);
                }

                break;

            case 4:
                // ETT_FIRST is the lowest channel, so Up on it only repeats the announcement and
                // plays the edge sound.
                if (curSetTtsType == E_TTS_TYPE.ETT_FIRST)
                {
                            CurSetTtsType = E_TTS_TYPE.ETT_FIRST;
                            AudioManager.PlayAudio("Sound/System/edge");
                }
                else
                {
                    CurSetTtsType = (E_TTS_TYPE)((int)curSetTtsType - 1);
                }

                break;
        }
    }

    public void TtsSetMenuDown()
    {
        // Down mirrors Up, with lower bounds instead of caps and the next voice or channel instead
        // of the previous one.
        switch (curSetTtsOption)
        {
            case 0:
                int iVolume = GetPlayVolume(curSetTtsType);

                // Volume floors at 0: 5 becomes 0 and is spoken as 0.
                iVolume -= 10;
                if (iVolume < 0)
                {
                    iVolume = 0;
                }

                SetPlayVolume(iVolume, curSetTtsType);
                PlayTextSound(UseEnglish ? string.Format("Volume {0}", iVolume / 10) : string.Format("音量{0}", iVolume / 10), curSetTtsType, true);
                break;

            case 1:
                int iPitch = GetPlayPitch(curSetTtsType);

                // Pitch floors at -10: -8 becomes -10 and is spoken as (−10 + 10) / 2 = 0.
                iPitch -= 2;
                if (iPitch < -10)
                {
                    iPitch = -10;
                }

                SetPlayPitch(iPitch, curSetTtsType);
                PlayTextSound(UseEnglish ? string.Format("Pitch {0}", (iPitch + 10) / 2) : string.Format("音调{0}", (iPitch + 10) / 2), curSetTtsType, true);
                break;

            case 2:
                int iSpeed = GetPlaySpeed(curSetTtsType);

                iSpeed -= 10;
                if (iSpeed < 0)
                {
                    iSpeed = 0;
                }

                SetPlaySpeed(iSpeed, curSetTtsType);
                PlayTextSound(UseEnglish ? string.Format("Speed {0}", iSpeed / 10) : string.Format("语速{0}", (iSpeed / 10)), curSetTtsType, true);
                break;

            case 3:
                byte curLibrary = CurSetLibrary;
                // The last index of the shared list is the lower edge for Down, where the last
                // voice name is repeated along with the edge sound.
                if (curLibrary == (byte)(VoiceLibrary.Count - 1))
                {
                    PlayTextSound(VoiceLibrary[VoiceLibrary.Count - 1], curSetTtsType, true);
                    AudioManager.PlayAudio("Sound/System/edge");
                }
                else
                {
                    CurSetLibrary = (byte)(curLibrary + 1);
                }

                break;

            case 4:
                // ETT_CHAT is the highest channel; below it, Down moves to the next enum value.
                if (curSetTtsType == E_TTS_TYPE.ETT_CHAT)
                {
                            CurSetTtsType = E_TTS_TYPE.ETT_CHAT;
                            AudioManager.PlayAudio("Sound/System/edge");
                }
                else
                {
                    CurSetTtsType = (E_TTS_TYPE)(1 + (int)curSetTtsType);
                }

                break;
        }
    }

    InputField curInput;
    public InputField CurInput { get => curInput; set => curInput = value; }
    public bool IsInInput { get; set; }
    /// <summary>
    /// Focuses the field, records it as CurInput and marks IsInInput true.
    /// </summary>
    public void ActiveInputField(InputField input)
    {
        input.ActivateInputField();
        curInput = input;
        IsInInput = true;
    }

    public void SetInputEndEvent(InputField input, UnityAction action)
    {
        // The input's GameObject must carry an EXUI component; the action is added to its
        // onPcEndInput event.
        input.GetComponent<EXUI>().onPcEndInput.AddListener(action);
    }


    /// <summary>
    /// Picks the English or the Chinese text and always speaks it on ETT_FIRST with copy enabled.
    /// </summary>
    public void PlayTextSound(string text, string entext)
    {
        if (UseEnglish)
        {
            PlayTextSound(entext, E_TTS_TYPE.ETT_FIRST);
        }
        else
        {
            PlayTextSound(text, E_TTS_TYPE.ETT_FIRST);
        }
    }

    //播放文本语音
    public virtual void PlayTextSound(string strPlayText,E_TTS_TYPE eType =E_TTS_TYPE.ETT_FIRST, bool copy = true) 
    {
        // The base implementation makes no sound. It only records the text for copying, and
        // subclasses add the playback.
        if(copy)
        {
            CurTTsSoundContent = strPlayText;
        }

    }


    /// <summary>
    /// 音频插队专用
    /// </summary>
    public virtual void PlayQuqueTextSound(string text, string entext)
    {
        // Unlike PlayTextSound, this pair routes the text to the ETT_CHAT channel.
        if (UseEnglish)
        {
            PlayQuqueTextSound(entext, E_TTS_TYPE.ETT_CHAT);
        }
        else
        {
            PlayQuqueTextSound(text, E_TTS_TYPE.ETT_CHAT);
        }
    }

    public virtual void PlayQuqueTextSound(string strPlayText,E_TTS_TYPE eType =E_TTS_TYPE.ETT_FIRST, bool copy = true) 
    {
        // The base version only records the text, the same as PlayTextSound.
        if (copy)
        {
            CurTTsSoundContent = strPlayText;
        }

    }

    public virtual void CopyToClipboard(string strContent)
    {
        // The base version only updates the buffer that CopyAllClipboard appends to.
        strClipboard = strContent;
    }

   void CopyAllClipboard(string strContent, bool isClear=false)
    {
        // With isClear set, the content replaces the buffer; otherwise it is appended after a
        // newline. A buffer of "A" plus "B" gives "A\nB", and an empty buffer gives "\nB".
        if (isClear)
        {
            CopyToClipboard(strContent);
        }
        else
        {
            CopyToClipboard(strClipboard + "\n" + strContent);
        }
    }

    public string LinkStr { get ; set ; }
    public byte LinkType { get ; set ; }

    public void CopyLinkDataToClipboard(string linkStr,byte type, bool speakTips = true)
    {
        // Records the link text and its type, copies the text, and by default shows a bilingual
        // message.
        LinkStr = linkStr;
        LinkType = type;
        CopyToClipboard(linkStr);
        if (speakTips)
        {
            GameBase.Msg("链接信息已复制到剪切板，可在聊天输入框中粘贴发送", "The link information has been copied to the clipboard. You can paste it into the chat input box and send it",true);
        }

    }
    public  void CopyToClipboard()
    { 
        // The prompt is spoken with copy false, so "Copied" does not become CurTTsSoundContent
        // before that value is copied on the next line.
        PlayTextSound(UseEnglish ? "Copied" : "复制", E_TTS_TYPE.ETT_FIRST, false);
        UnityEngine.Debug.Log("复制" + CurTTsSoundContent);
        CopyToClipboard(CurTTsSoundContent);
    }

    public void CopyAllClipboard()
    {
        // Same order as CopyToClipboard(), except the last voiced text is appended to the buffer
        // instead of replacing it.
        PlayTextSound(UseEnglish ? "Added Copied": "追加复制", E_TTS_TYPE.ETT_FIRST, false);
        UnityEngine.Debug.Log("增加" + CurTTsSoundContent);
        CopyAllClipboard(CurTTsSoundContent);
    }

    /// <summary>
    /// 停止文本语音
    /// </summary>
    internal void StopTextSoundPlay()
    {
        // Walks the values 0 up to ETT_COUNT, so 0 and 1; the aliases share those values, so each
        // channel is stopped once.
        for(E_TTS_TYPE i = E_TTS_TYPE.ETT_FIRST; i < E_TTS_TYPE.ETT_COUNT; i++)
        {
            StopTextSoundPlay(i);
        }
    }

    /// <summary>
    /// 停止文本语音
    /// </summary>
    public abstract void StopTextSoundPlay(E_TTS_TYPE eType);
    /// <summary>
    /// 文本语音播放忙
    /// </summary>
    internal abstract bool IsTtsBusy(E_TTS_TYPE eType);

    /// <summary>
    /// 支付宝充值
    /// </summary>
    /// <param name="strAlipayOrderInfo"></param>
    public abstract void AlipayRecharge(string strAlipayOrderInfo); 
    public abstract void WeixinRecharge(string strPrepayId, string strNonce, string strTimeStamp, string strSign);
    public  abstract void WeixinAuthLogin();
    /// <summary>
    /// The default reports false; platform subclasses may override this.
    /// </summary>
    public virtual bool GetUseNvda(E_TTS_TYPE eType)
    {
        return false;
    }
    public virtual bool SetUseNvda(E_TTS_TYPE eType, bool bCheck)
    {
        return false;
    }

    public virtual void ShowWindow()
    {

    }
    public virtual void ShowWindow(E_TTS_TYPE eType)
    {

    }

    /// <summary>
    /// The default treats every channel as Chinese.
    /// </summary>
    public virtual bool IsChinese(E_TTS_TYPE eType)
    {
        return true;
    }

    /// <summary>
    /// 弹起pc端输入框
    /// </summary>
    /// <param name="strGameObjName">回调对象名字</param>
    /// <param name="strCallbackMethodName">回调方法名</param>
    /// <param name="strInitTextContent">初始文本</param>
    /// <param name="bPwd">是否为密码</param>
    /// <param name="nContentType">内容验证类型 0：任意字符1：只能整数2：只能浮点3：只能邮箱// 只能大写字母只能小写字母检查密码// 不能空白符申请账号（不含[0-9a-zA-Z^<>\s,"]仅gbk编码）4：电话</param>
    /// <param name="nMaxCharCount">最大字符数量，超过该字符数量立即刷新回调一次</param>
    public virtual void ShowUiInputText(string strGameObjName, string strCallbackMethodName, string strInitTextContent, bool bPwd, int nContentType, int nMaxCharCount)
    {
    }


    /// <summary>
    /// 获取设备唯一识别码(外挂加密专用)
    /// </summary>
    /// <returns></returns>
    internal string GetDeviceUniqueIdentifier()
    {
        // Joins SystemInfo.deviceUniqueIdentifier with the result of GetMacAddress() and passes
        // the string to the EncryptData extension.
        return (SystemInfo.deviceUniqueIdentifier + GetMacAddress()).EncryptData();
    }
    /// <summary>
    /// Holds the single instance that GetInstance creates on first access.
    /// </summary>
    private static PlatformAdaptManage Instance = null;

    /// <summary>
    /// A static cache shared by all instances, filled by GetMacAddress and keyed by adapter
    /// description.
    /// </summary>
    protected static Dictionary<string, string> physicalAddress = new Dictionary<string, string>();         //mac地址集
    protected static string strImei = "";                                                                   //imei
    protected static string strMacWifi = "";                                                                //wifi mac

    public virtual void SetImeEnable(bool bEnable)
    {
    }

    /// <summary>
    /// The first access creates the instance by type name through Activator.CreateInstance, with a
    /// null assembly name and non-public constructors allowed, then unwraps the handle. The "as"
    /// cast gives null if the created object is not a PlatformAdaptManage.
    /// </summary>
    public static PlatformAdaptManage GetInstance
    {
        get
        {
            if (Instance == null)
            {
                string strClassName = null;

                {
                    //非安卓平台 找Window程序集名
                   
                    strClassName = "WindowPlatformAdaptManage"; 
                }

                //反射调用 避免跨平台报错
                Instance = System.Activator.CreateInstance(null, strClassName, true, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, null, null, null).Unwrap() as PlatformAdaptManage;
            }

            return Instance;
        }
    }


    ////////  通用程序框架   //////////////
    /// <summary>
    /// 界面控件辅助读屏
    /// </summary>
    /// <param name="bRead">是否开启辅助</param>
    /// <param name="bSkipBaoYi">控件为保益计时器且当前读的还是保益计时器则不读，防止打断其它读取</param>
    public virtual void ReadScrn(bool bRead, bool bSkipBaoYi = true)
    {
    }

    /// <summary>
    /// 游戏图像开关
    /// </summary>
    /// <param name="bEnable"></param>
    public virtual void GraphicsEnable(bool bEnable)
    {
    }

    /// <summary>
    /// 获得设备唯一标识符
    /// 当设备为安卓时，获得imei
    /// 当设备为pc时，获得mac地址
    /// </summary>
    /// <returns></returns>
    internal static string GetImei()
    {
        // Returns the static string as it is, which is empty until something assigns it.
        return strImei;
    }

    internal static string GetMacWifi()
    {
        return strMacWifi;
    }

    /// <summary>
    /// 获取mac地址集(如果有多个网卡，返回字典格式{网卡描述字符串：mac地址字符串})
    /// </summary>
    /// <returns></returns>
    internal virtual Dictionary<string, string> GetMacAddress()
    {
        // Once any Ethernet adapter has been cached, later calls return the cache. If none was
        // found, each call queries the interfaces again.
        if (physicalAddress.Count > 0)
            return physicalAddress;

        System.Net.NetworkInformation.NetworkInterface[] fNetworkInterfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

        // Builds a log listing every interface with its type, description and physical address;
        // only the Debug.Log output uses it.
        string str = "找到" + fNetworkInterfaces.Length + "个网卡\n";

        foreach (var fNetworkInterface in fNetworkInterfaces)
        {
            str += (fNetworkInterface.NetworkInterfaceType.ToString() + "\t" + fNetworkInterface.Description + "\tMac:" + fNetworkInterface.GetPhysicalAddress() + "\n").ToString();
        }

        Debug.Log(str);

        foreach (var ni in fNetworkInterfaces)
        {
            //接口类型→以太网
            {
                // BitConverter.ToString formats the address bytes as hex pairs joined by hyphens.
                var mac = System.BitConverter.ToString(ni.GetPhysicalAddress().GetAddressBytes());
                // Only Ethernet interfaces are kept. Dictionary.Add throws ArgumentException if
                // two adapters share a description.
                if (System.Net.NetworkInformation.NetworkInterfaceType.Ethernet == ni.NetworkInterfaceType)
                    physicalAddress.Add(ni.Description, mac);
            }
        }
        return physicalAddress;
    }

    /// <summary>
    /// ETT_COMMON is an alias of 0, and ETT_BROADCAST and ETT_PRIVATE_WHISPER are aliases of 1.
    /// ETT_COUNT, 2, is the bound used by the stop loop.
    /// </summary>
    public enum E_TTS_TYPE : int
    {
        ETT_FIRST = 0,
        ETT_COMMON = 0,
        ETT_CHAT = 1,
        ETT_BROADCAST = 1,
        ETT_PRIVATE_WHISPER = 1,
        ETT_COUNT = 2,
    }
}
