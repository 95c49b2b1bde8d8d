/*
 * Turns keyboard input into the same navigation gestures that finger gestures drive on the base
 * class, and registers screen elements that are spoken aloud. GesturesUpdate is the entry point;
 * while the static GestureEnable flag is on it runs KeyBoardOperate. That method first handles an
 * F2 release and a lone Ctrl tap, then either edits and reads an active input field through
 * text-to-speech or maps modifier and key combinations to the Finger, TwoFingers and ThreeFingers
 * methods. Held keys repeat through the PressHold coroutines. The CreateElement family builds
 * ScreenElement objects, picks English or default text, hooks pointer-enter speech on EXUI
 * components, and hands each element to AddElement or InsertElement.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class GesturesBaseLayer : FingerGestures
{
    /// <summary>
    /// Static, so it is shared by every instance; GesturesUpdate ignores all keys while this is
    /// false, which is the starting value.
    /// </summary>
    static bool gestureEnable = false;
    public static bool GestureEnable
    {
        get { return gestureEnable; }
        set { gestureEnable = value; }
    }

    /// <summary>
    /// Static switch read by the pointer-enter listeners that CreateElement installs; they speak
    /// nothing while it is false, which is the starting value.
    /// </summary>
    static bool touchEnable = false;
    public static bool TouchEnable
    {
        get { return touchEnable; }
        set { touchEnable = value; }
    }
    static float touchTime = 0;
    public static float TouchTime
    {
        get { return touchTime; }
        set { touchTime = value; }
    }

    public static GameObject go = null;

    /// <summary>
    /// Only forwards the screen split type to the base class; this class keeps no per-instance
    /// state of its own.
    /// </summary>
    public GesturesBaseLayer(ScreenAreaSpiltType type)
        : base(type)
    {
    }
    /// <summary>
    /// Returns at once while GestureEnable is false, so no key, F2 included, is handled in that
    /// state.
    /// </summary>
    public void GesturesUpdate()
    {
        if (!GestureEnable)
        {
            return;
        }
        KeyBoardOperate();
    }
    void FingersGestureEvent()
    {
        
    }
    //键盘触控
    static bool CtrlKeyDown = false;
    /// <summary>
    /// Steps run in a fixed order: the F2 release check comes first because a key release is not
    /// reported by anyKeyDown, then Ctrl-tap tracking, then the early return, then either the
    /// input-field branch or the navigation branch. In the navigation branch, modifier checks come
    /// before plain keys so that Ctrl+Left is not also handled as Left; most matched cases return
    /// at once.
    /// </summary>
    private void KeyBoardOperate()
    {
        //语音通讯快捷键
        bool layKeyUp = false;
        // On F2 release, recording is stopped on the chat layer if it is active in the hierarchy.
        // Otherwise it is stopped on the LangyaFudi layer if that controller is found at all,
        // active or not, and otherwise on the global environment.
        if (Input.GetKeyUp(KeyCode.F2))
        {
            ChatJyLayer group = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
            if (group != null && group.gameObject.activeInHierarchy)
            {
                group.OnStopRecordVoice();
            }
            else
            {
                LangyaFudiLayer fudi = GameEnvironment.GetInstance.GetSceneLayerController<LangyaFudiLayer>("LangyaFudi");
                if (fudi !=null)
                {
                    fudi.OnStopRecordVoice();
                }
                else
                {
                    GameEnvironment.GetInstance.StopRecordVoice();
                }
            }
        }
        //支持ctrl后面跟着一个按键时，不触发ctrl
        layKeyUp = false;
        // Detects a Ctrl press and release with no other key between them. Example: Ctrl down,
        // then Ctrl up gives layKeyUp true, which later reaches the Escape branch. Ctrl down, C
        // down, Ctrl up clears CtrlKeyDown on the C press, so the release does nothing. A Ctrl
        // release is only checked in frames where no key went down.
        if (Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl))
        {
            CtrlKeyDown = true;
        }
        else if (Input.anyKeyDown)
        {
            CtrlKeyDown = false;
        }
        else if (Input.GetKeyUp(KeyCode.LeftControl) || Input.GetKeyUp(KeyCode.RightControl))
        {
            if (CtrlKeyDown)
            {
                layKeyUp = true;
                CtrlKeyDown = false;
            }
        }
        // Frames with no fresh key press and no Ctrl tap stop here, so keys that are held down are
        // served only by PressHold coroutines that were already running.
        if (!Input.anyKeyDown && !layKeyUp)
        {
            return;
        }
        // While an input field is current and in input mode, keys act on the field and the whole
        // navigation branch below is skipped.
        if (PlatformAdaptManage.GetInstance.CurInput != null && PlatformAdaptManage.GetInstance.IsInInput)
        {
            // Shift with an arrow, Home or End reads the current selection. The order of anchor
            // and focus gives the sign of length.
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.End))
                {
                    InputField input = PlatformAdaptManage.GetInstance.CurInput;
                    string content = null;
                    // Example: anchor 5 and focus 2 give length 3 and Substring(2, 3); anchor 2
                    // and focus 5 give length -3, so the else branch takes Substring(2, 3) as
                    // well.
                    int length = input.selectionAnchorPosition - input.selectionFocusPosition;
                    if (length >= 0)
                    {
                        content = input.text.Substring(input.selectionFocusPosition, length);
                    }
                    else
                    {
                        content = input.text.Substring(input.selectionAnchorPosition, -length);
                    }
                    if (input.inputType != InputField.InputType.Password)
                    {
                        PlatformAdaptManage.GetInstance.PlayTextSound(content, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                    }
                    else
                    {
                        // Password fields speak only the number of selected characters, never the
                        // characters themselves; for example, three selected give "3位".
                        PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}位", content.Length), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                    }
                }
            }
            else if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.End))
            {
				
                // At the end of the text the edge sound plays and nothing is read. At position 0
                // the edge sound plays and the first character is still read.
                InputField input = PlatformAdaptManage.GetInstance.CurInput;
                //边界
                if (input.caretPosition == input.text.Length)
                {
                    AudioManager.PlayAudio("Sound/System/edge");
                    return;
                }
                else if (input.caretPosition == 0)
                {
                    AudioManager.PlayAudio("Sound/System/edge");
                }
                //正文朗读
                if (input.inputType != InputField.InputType.Password)
                {
					// Guards the index, so a caret at or past the text length reads nothing.
					if (input.text.Length > input.caretPosition)
					{
						PlatformAdaptManage.GetInstance.PlayTextSound(input.text[input.caretPosition].ToString(), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
					}
                }
                else//密码处理
                {
                    // For passwords the 1-based caret position is spoken instead of the character;
                    // for example, caret 0 speaks "1".
                    PlatformAdaptManage.GetInstance.PlayTextSound((input.caretPosition+1).ToString(), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                }
            }
            else if (Input.GetButtonDown("Submit"))
            {
                // Submit leaves input mode and fires the EXUI onPcEndInput event. This expects an
                // EXUI component on the same GameObject as the InputField.
                PlatformAdaptManage.GetInstance.CurInput.DeactivateInputField();
                PlatformAdaptManage.GetInstance.IsInInput = false;
                AudioManager.PlayAudio("Sound/System/click");
                PlatformAdaptManage.GetInstance.CurInput.GetComponent<EXUI>().onPcEndInput.Invoke();
                
            }
            else if (Input.GetButtonDown("Cancel"))
            {
                // Cancel leaves input mode like Submit, but with the back sound and without the
                // end-input event.
                PlatformAdaptManage.GetInstance.CurInput.DeactivateInputField();
                PlatformAdaptManage.GetInstance.IsInInput = false;
                AudioManager.PlayAudio("Sound/System/back");
            }
            else if (Input.GetKeyDown(KeyCode.Escape))
            {//如果输入框没有激活，那么激活
                // Escape puts focus back into the field and silences any speech in progress.
                PlatformAdaptManage.GetInstance.CurInput.ActivateInputField();
                PlatformAdaptManage.GetInstance.StopTextSoundPlay();
            }
        }
        else
        {
            //ctrl已被用于调音
            if (Input.GetButton("Ctrl"))
            {
                // Ctrl+Shift with an arrow steps through the audio settings menu. Enter here is
                // tested with GetKey, so it acts in any frame where some key went down while Enter
                // is held.
                if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                {
                    if (Input.GetKeyDown(KeyCode.LeftArrow))
                    {
                        AudioManager.AudioSetMenuLeft();
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.RightArrow))
                    {
                        AudioManager.AudioSetMenuRight();
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        AudioManager.AudioSetMenuUp();
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.DownArrow))
                    {
                        AudioManager.AudioSetMenuDown();
                        return;
                    }
                    else if (Input.GetKey(KeyCode.KeypadEnter) || Input.GetKey(KeyCode.Return))
                    {
                        SetGraphicsEnable();
                        return;
                    }
                }
                else if (Input.GetButton("Shift"))//左右下上焦点
                {
                    // Ctrl plus the Shift button maps directions to the two-finger II gestures,
                    // with the same (2, -1) arguments as the other two-finger calls.
                    if (Input.GetButtonDown("Left"))
                    {
                        TwoFingersLeftII(2, -1);
                        return;
                    }
                    else if (Input.GetButtonDown("Right"))
                    {
                        TwoFingersRightII(2, -1);
                        return;
                    }
                    else if (Input.GetButtonDown("Up"))
                    {
                        TwoFingersUpII(2, -1);
                        return;
                    }
                    else if (Input.GetButtonDown("Down"))
                    {
                        TwoFingersDownII(2, -1);
                        return;
                    }
                }
                else//上下滑动
                {
                    // Ctrl alone maps arrows to two-finger swipes. Home and End act like
                    // Ctrl+Shift+Left and Right, and Backspace acts like Ctrl+Shift+Down.
                    if (Input.GetButtonDown("Left"))
                    {
                        TwoFingersLeft(2, -1);
                        return;
                    }
                    else if (Input.GetButtonDown("Right"))
                    {
                        TwoFingersRight(2, -1);
                        return;
                    }
                    else if (Input.GetButtonDown("Up"))
                    {
                        TwoFingersUp(2, -1);
                        return;
                    }
                    else if (Input.GetButtonDown("Down"))
                    {
                        TwoFingersDown(2, -1);
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.Home))
                    {
                        TwoFingersLeftII(2, -1);
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.End))
                    {
                        TwoFingersRightII(2, -1);
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.PageUp))
                    {
                        // PageUp and PageDown pass 3 as the first argument here, unlike the TCtrl
                        // three-finger calls below, which pass 2.
                        ThreeFingersLeftII(3, -1);
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.PageDown))
                    {
                        ThreeFingersRightII(3, -1);
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.Backspace))
                    {
                        TwoFingersDownII(2, -1);
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.C))
                    {
                        // The Alt variants of C and D use the original-text clipboard methods of
                        // PlatformAdaptManage; without Alt the plain clipboard methods run.
                        if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
                        {
                            PlatformAdaptManage.GetInstance.CopyOriginalTextToClipboard();
                        }
                        else
                        {
                            PlatformAdaptManage.GetInstance.CopyToClipboard();
                        }
                       
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.D))
                    {
                        if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
                        {
                            PlatformAdaptManage.GetInstance.AddOriginalTextToClipboard();
                        }
                        else
                        {
                            PlatformAdaptManage.GetInstance.CopyAllClipboard();
                        }
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.Y))
                    {
                        //完整语音上次的内容
                        ScreenArea cur = ScreenDistinguish(ScreenArea.Screen_PartII);
                        // ScreenDistinguish turns Screen_PartII into the current area, and its
                        // enum value is used as the index into screenList; plain Y further down
                        // starts from Screen_PartI instead.
                        screenList[(int)cur].SpeakElementDetail();
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.T))
                    {
                        // Passes the text most recently sent to text-to-speech to Translate.
                        GameEnvironment.GetInstance.Translate(PlatformAdaptManage.CurTTsSoundContent);
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.M))
                    {
                        // Mute is stored in prefs and also applied to AudioManager, so the two
                        // stay in step. Muting also stops any voice file that is playing.
                        bool mute = !GamePrefs.MuteAllSound;
                        GamePrefs.MuteAllSound = mute;
                        AudioManager.Mute = mute;
                        if (mute)
                        {
                            GameEnvironment.GetInstance.VoiceStopPlayFile();
                        }
                        return;
                    }
                }
            }
            else if (Input.GetButton("TCtrl"))
            {
                if (Input.GetButton("Shift"))//左右下上焦点
                {
                    if (Input.GetButtonDown("Left"))
                    {
                        ThreeFingersLeftII(2, -1);
                        return;
                    }
                    else if (Input.GetButtonDown("Right"))
                    {
                        ThreeFingersRightII(2, -1);
                        return;
                    }
                    else if (Input.GetButtonDown("Up"))
                    {
                        ThreeFingersUpII(2, -1);
                        return;
                    }
                    else if (Input.GetButtonDown("Down"))
                    {
                        ThreeFingersDownII(2, -1);
                        return;
                    }
                }
                else//上下滑动
                {
                    if (Input.GetButtonDown("Left"))
                    {
                        ThreeFingersLeft(2, -1);
                        return;
                    }
                    else if (Input.GetButtonDown("Right"))
                    {
                        ThreeFingersRight(2, -1);
                        return;
                    }
                    else if (Input.GetButtonDown("Up"))
                    {
                        ThreeFingersUp(2, -1);
                        return;
                    }
                    else if (Input.GetButtonDown("Down"))
                    {
                        ThreeFingersDown(2, -1);
                        return;
                    }
                }
            }
            else if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
            {
                if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                {
                    if (Input.GetKeyDown(KeyCode.LeftArrow))
                    {
                        PlatformAdaptManage.GetInstance.TtsSetMenuLeft();
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.RightArrow))
                    {
                        PlatformAdaptManage.GetInstance.TtsSetMenuRight();
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        PlatformAdaptManage.GetInstance.TtsSetMenuUp();
                        return;
                    }
                    else if (Input.GetKeyDown(KeyCode.DownArrow))
                    {
                        PlatformAdaptManage.GetInstance.TtsSetMenuDown();
                        return;
                    }
                }
            }
            else if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                if (Input.GetKeyDown(KeyCode.Tab))
                {
                    // Shift+Tab moves the same way as Shift+Left and repeats while Tab is held.
                    StartCoroutine(PressHold(KeyCode.Tab, () =>
                    {
                        FingerLeftII(1, -1);
                    }));
                }
            }
            else if (Input.GetButton("Shift"))
            {//上下滑动
                // Left and Right repeat while the button is held; Up and Down fire once per press.
                if (Input.GetButtonDown("Left"))
                {
                    StartCoroutine(PressHold("Left", () =>
                    {
                        FingerLeftII(1, -1);
                    }));
                }
                else if (Input.GetButtonDown("Right"))
                {
                    StartCoroutine(PressHold("Right", () =>
                    {
                        FingerRightII(1, -1);
                    }));
                }
                else if (Input.GetButtonDown("Up"))
                {
                    FingerUpII(1, -1);
                }
                else if (Input.GetButtonDown("Down"))
                {
                    FingerDownII(1, -1);
                }
            }
            else if (Input.GetButtonDown("Left"))
            {
                // Plain Left and Right repeat while held through PressHold; Up and Down fire once
                // per press.
                StartCoroutine(PressHold("Left", () =>
                {
                    FingerLeft(1, -1);
                }));
            }
            else if (Input.GetButtonDown("Right"))
            {
                StartCoroutine(PressHold("Right", () =>
                {
                    FingerRight(1, -1);
                }));
            }
            else if (Input.GetButtonDown("Up"))
            {
                FingerUp(1, -1);
            }
            else if (Input.GetKeyDown(KeyCode.Space))
            {  //在音频通讯列表界面，屏蔽对按键空格和回车的错误识别
                // Space acts like Return, except when a LangyaFudi child exists under NormalLayer
                // or the ChatJy child there is active.
                if (GameEnvironment.GetInstance.transform.Find("NormalLayer/LangyaFudi") == null && !(GameEnvironment.GetInstance.transform.Find("NormalLayer/ChatJy") != null && GameEnvironment.GetInstance.transform.Find("NormalLayer/ChatJy").gameObject.activeInHierarchy))
                {
                    FingerUpII(1, -1);
                }
            }
            else if (Input.GetButtonDown("Down"))
            {
                FingerDown(1, -1);
            }
            else if (Input.GetKeyDown(KeyCode.PageUp))
            {
                // Without Ctrl, PageUp and PageDown give three-finger swipes, where
                // Ctrl+PageUp/PageDown give the II variants.
                ThreeFingersLeft(3, -1);
            }
            else if (Input.GetKeyDown(KeyCode.PageDown))
            {
                ThreeFingersRight(3, -1);
            }
            else if (Input.GetKeyDown(KeyCode.Home))
            {
                // Home and End repeat while held. Tab below moves like End, and Shift+Tab moves
                // the opposite way.
                StartCoroutine(PressHold(KeyCode.Home, () =>
                {
                    FingerLeftII(1, -1);
                }));
            }
            else if (Input.GetKeyDown(KeyCode.End))
            {
                StartCoroutine(PressHold(KeyCode.End, () =>
                {
                    FingerRightII(1, -1);
                }));
            }
            else if (Input.GetKeyDown(KeyCode.Tab))
            {
                StartCoroutine(PressHold(KeyCode.Tab, () =>
                {
                    FingerRightII(1, -1);
                }));
            }
            else if (Input.GetKeyDown(KeyCode.Return))
            {
                FingerUpII(1, -1);
            }
            else if (Input.GetKeyDown(KeyCode.Backspace))
            {
                FingerDownII(1, -1);
            }
            else if (Input.GetKeyDown(KeyCode.Insert))
            {
                // Insert gives the same two-finger II up gesture as Ctrl+Shift+Up.
                TwoFingersUpII(2, -1);
            }
            else if (Input.GetKeyDown(KeyCode.Escape) || layKeyUp)
            {
                PlatformAdaptManage.GetInstance.StopTextSoundPlay();
                GameEnvironment.GetInstance.VoiceStopPlayFile();
                GameEnvironment.GetInstance.CancelRecordVoice();
            }
            else if (Input.GetKeyDown(KeyCode.Delete))
            {
                // Delete only plays the back sound and triggers no gesture.
                AudioManager.PlayAudio("Sound/System/back");
            }
            else if (Input.GetKeyDown(KeyCode.Y))
            {
                //完整语音上次的内容
                ScreenArea cur = ScreenDistinguish(ScreenArea.Screen_PartI);
                // Repeats the full detail of the element in the area resolved from Screen_PartI.
                screenList[(int)cur].SpeakElementDetail();
            }
        }
    }
    /// <summary>
    /// Runs the action at once, waits until 0.5 s of holding has passed, then repeats it while the
    /// key stays held. Because time is not reset between the two loops, the first repeat comes on
    /// the first frame after the wait. Example: the wait ends at 0.51 s, so the next frame already
    /// exceeds 0.08 and repeats; after that the action repeats about every 0.08 s. Releasing the
    /// key at any point ends the coroutine.
    /// </summary>
    protected IEnumerator PressHold(KeyCode keycode, Action action)
    {
        action();
        float time = 0f;
        while (Input.GetKey(keycode))
        {
            yield return null;
            time += Time.deltaTime;
            if (time > 0.5f)
            {
                break;
            }
        }
        while (Input.GetKey(keycode))
        {
            yield return null;
            time += Time.deltaTime;
            if (time > 0.08f)
            {
                time = 0f;
                action();
            }
        }
    }
    /// <summary>
    /// The same timing as the KeyCode overload, but it polls a named input button instead of a
    /// physical key.
    /// </summary>
    protected IEnumerator PressHold(string button, Action action)
    {
        action();
        float time = 0f;
        while (Input.GetButton(button))
        {
            yield return null;
            time += Time.deltaTime;
            if (time > 0.5f)
            {
                break;
            }
        }
        while (Input.GetButton(button))
        {
            yield return null;
            time += Time.deltaTime;
            if (time > 0.08f)
            {
                time = 0f;
                action();
            }
        }
    }
    //辅助函数
    private void CreateElement(ScreenElement Ele, int nElemId, ref string SoundText, ref string EnSoundText,
                               GesturesActionType nType, GesturesComponentType ComponentType, ScreenArea area,
                               ref ScreenElement.GesturesCallBack callBack, ref object obj, ref UnityEngine.Object UIObject,
                               GesturesElementControl ctrl, ref string DetailText, ref string EnDetailText)
    {
        // The English text is used only when UseEnglish is on and the English string is not empty.
        // For example, UseEnglish with an empty EnSoundText falls back to SoundText; DetailText is
        // chosen the same way.
        Ele.cb = callBack;
        Ele.cbObject = new GesturesCb(nType, ref obj, UIObject);
        //朗读文本
        if (PlatformAdaptManage.GetInstance.UseEnglish && !string.IsNullOrEmpty(EnSoundText))
        {
            Ele.SoundText = EnSoundText;
        }
        else
        {
            Ele.SoundText = SoundText;
        }
        Ele.ComponentType = ComponentType;
        Ele.cbObject.ElemCtrl = ctrl;
        //应用下面菜单操作说明
        if (PlatformAdaptManage.GetInstance.UseEnglish && !string.IsNullOrEmpty(EnDetailText))
        {
            Ele.DetailText = EnDetailText;
        }
        else
        {
            Ele.DetailText = DetailText;
        }
        // An element with no UI object can still be navigated, but it gets no pointer-enter
        // speech.
        if (null == UIObject)
        {
            return;
        }
        // Compares the exact type, so only objects whose type is exactly Image are skipped;
        // subclasses of Image still get the listener.
        if (UIObject.GetType() != typeof(Image))
        {//非Image需要用EventTrigger管理进入退出的事件,若引用UGUI的EventTrigger接口的话，存在执行次序的不确定性，因此不引入该接口，交由引导接口内部实现事件触发（需要将PointerEnter事件移除）
            EXUI ctrui = (UIObject as Component).GetComponent<EXUI>();
            if (ctrui != null)
            {
                //把之前的注册事件清除
                ctrui.onPointerEnter.RemoveAllListeners();
                // Clearing the old listeners first means registering the same UI object again
                // replaces its hover speech instead of adding to it, which would otherwise speak
                // once per registration.
                ctrui.onPointerEnter.AddListener(() =>
                {
                    // Speaks the stored text plus the control type name only while touch is
                    // enabled, the text is not empty and detail mode is off.
                    if (TouchEnable && Ele.SoundText.Length != 0 && !Global.GetInstance.Fairyland.IsDetail)
                    {
                        PlatformAdaptManage.GetInstance.PlayTextSound(Ele.SoundText + ControlTypes.ControlTypesName(Ele.cbObject.UIObject), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
                    }
                    if (Ele.cb != null)
                    {
                        ActionCallBackUpdate UpdateType = ActionCallBackUpdate.Update_cb_None;//默认不需要更新
                        try
                        {
                            // The callback runs with UpdateType set to Update_cb_SoundText so that
                            // it can fill cbObject.SoundString. That string is then spoken with
                            // the control type name, with DetailText appended after "。" in detail
                            // mode.
                            UpdateType = Ele.cbObject.UpdateType;
                            Ele.cbObject.UpdateType = ActionCallBackUpdate.Update_cb_SoundText;
                            Ele.cb(ref Ele.cbObject);
                            if (TouchEnable && !string.IsNullOrEmpty(Ele.cbObject.SoundString))
                            {
                                if (Global.GetInstance.Fairyland.IsDetail && Ele.DetailText != null)
                                {
                                    if (string.IsNullOrEmpty(Ele.cbObject.SoundString))
                                    {
                                        PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}。{2}", Ele.SoundText, ControlTypes.ControlTypesName(Ele.cbObject.UIObject), Ele.DetailText), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
                                    }
                                    else
                                    {
                                        PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}。{2}", Ele.cbObject.SoundString, ControlTypes.ControlTypesName(Ele.cbObject.UIObject), Ele.DetailText), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
                                    }
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(Ele.cbObject.SoundString))
                                    {
                                        PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}", Ele.SoundText, ControlTypes.ControlTypesName(Ele.cbObject.UIObject)), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
                                    }
                                    else
                                    {
                                        PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{1}", Ele.cbObject.SoundString, ControlTypes.ControlTypesName(Ele.cbObject.UIObject)), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
                                    }
                                }
                            }
                        }
                        catch
                        {
                            throw;
                        }
                        finally
                        {
                            // Runs even when the callback throws: it restores the caller's
                            // UpdateType and clears SoundString so the next hover does not reuse
                            // stale text.
                            Ele.cbObject.UpdateType = UpdateType;
                            Ele.cbObject.SoundString = null;
                        }
                    }
                });
            }
        }
    }
    /// <summary>
    /// Only AT_ACTION, AT_SOUNDTEXT and AT_CALLBACKTEXT create an element; any other action type
    /// returns -1 and nothing is added. Otherwise the result is whatever AddElement returns.
    /// </summary>
    private int CreateElement(int nElemId, ref string SoundText, ref string EnSoundText,
                               GesturesActionType nType, GesturesComponentType ComponentType, ScreenArea area,
                               ref ScreenElement.GesturesCallBack callBack, ref object obj, UnityEngine.Object UIObject,
                               GesturesElementControl ctrl, ref string DetailText, ref string EnDetailText)
    {
        if (nType == GesturesActionType.AT_ACTION || nType == GesturesActionType.AT_SOUNDTEXT || nType == GesturesActionType.AT_CALLBACKTEXT)
        {
            ScreenElement Ele = new ScreenElement();
            // UIObject is a plain parameter here, so the ref in the inner call cannot change the
            // caller's variable.
            CreateElement(Ele, nElemId, ref SoundText, ref EnSoundText, nType, ComponentType, area, ref callBack, ref obj, ref UIObject, ctrl, ref DetailText, ref EnDetailText);
            return AddElement(Ele, nElemId, ComponentType, area);
        }
        return -1;
    }

    /// <summary>
    /// Uses the same action-type filter as CreateElement, returning -1 for other types, but places
    /// the element at pos through the base InsertElement instead of appending it.
    /// </summary>
    public int InsertElement(int pos, int nElemId, string soundText = "", string enSoundText = "", GesturesActionType nType = GesturesActionType.AT_SOUNDTEXT,
                             GesturesComponentType componentType = GesturesComponentType.ComponentType_Common,
                             ScreenElement.GesturesCallBack callBack = null, ScreenArea area = ScreenArea.Screen_PartI,
                             object objRef = null, UnityEngine.Object UIObject = null, GesturesElementControl ctrl = GesturesElementControl.ElementControl_DragEnable,
                             string DetailText = null, string EnDetailText = null)
    {
        if (nType == GesturesActionType.AT_ACTION || nType == GesturesActionType.AT_SOUNDTEXT || nType == GesturesActionType.AT_CALLBACKTEXT)
        {
            ScreenElement Ele = new ScreenElement();
            CreateElement(Ele, nElemId, ref soundText, ref enSoundText, nType, componentType, area, ref callBack, ref objRef, ref UIObject, ctrl, ref DetailText, ref EnDetailText);
            return InsertElement(pos, Ele, nElemId, componentType, area);
        }
        return -1;
    }
    /// <summary>
    /// Adds a common element under parentMenuId.
    /// </summary>
    public int CreateMenuElement(int parentMenuId, string text = "", string entext = "", GesturesActionType type = GesturesActionType.AT_SOUNDTEXT,
                                 ScreenElement.GesturesCallBack callBack = null, ScreenArea area = ScreenArea.Screen_PartI,
                                 object objRef = null, UnityEngine.Object UIObject = null,
                                 GesturesElementControl ctrl = GesturesElementControl.ElementControl_DragEnable, string DetailText = null, string EnDetailText = null)
    {
        return CreateElement(parentMenuId, ref text, ref entext, type, GesturesComponentType.ComponentType_Common, area, ref callBack, ref objRef, UIObject, ctrl, ref DetailText, ref EnDetailText);
    }
    /// <summary>
    /// Adds a top-level element by using parent id 0 and the MainCommon component type.
    /// </summary>
    public int CreateMainMenuElement(string text = "", string entext = "", GesturesActionType type = GesturesActionType.AT_SOUNDTEXT,
                                 ScreenElement.GesturesCallBack callBack = null, ScreenArea area = ScreenArea.Screen_PartI,
                                 object objRef = null, UnityEngine.Object UIObject = null,
                                 GesturesElementControl ctrl = GesturesElementControl.ElementControl_DragEnable, string DetailText = null, string EnDetailText = null)
    {
        return CreateElement(0, ref text, ref entext, type, GesturesComponentType.ComponentType_MainCommon, area, ref callBack, ref objRef, UIObject, ctrl, ref DetailText, ref EnDetailText);
    }
    /// <summary>
    /// Unlike the other creators there is no action-type filter, so any type is accepted. The
    /// element is marked Dynamic and gets a DynamicGestures built from the list object, the
    /// callback and the element itself.
    /// </summary>
    public int CreateDynamicElement(int parentMenuId, string text, string entext="", DynamicGestures.DynamicGesturesCallback DynCallback = null, object listObjRef = null,
                                    ScreenArea area = ScreenArea.Screen_PartI, GesturesActionType type = GesturesActionType.AT_SOUNDTEXT,
                                    ScreenElement.GesturesCallBack callBack = null, object objRef = null, UnityEngine.Object UIObject = null,
                                    GesturesElementControl ctrl = GesturesElementControl.ElementControl_DragEnable, string DetailText = null, string EnDetailText = null)
    {
        ScreenElement Ele = new ScreenElement();
        CreateElement(Ele, parentMenuId, ref text, ref entext, type, GesturesComponentType.ComponentType_Dynamic, area, ref callBack, ref objRef, ref UIObject, ctrl, ref DetailText, ref EnDetailText);
        Ele.dynamicGestures = new DynamicGestures(listObjRef, DynCallback, Ele);
        if (UIObject != null)
        {
            Type objtype = UIObject.GetType();
            // When the UI object is exactly a UIWarpContent, it receives the same callback, so the
            // scrolling list and the gesture element use one callback.
            if (typeof(UIWarpContent) == objtype)
            {
                (UIObject as UIWarpContent).callback = DynCallback;
            }
        }
        return AddElement(Ele, parentMenuId, Ele.ComponentType, area);
    }
    /// <summary>
    /// Same as CreateDynamicElement, with parent id 0 for a top-level dynamic element.
    /// </summary>
    public int CreateMainDynamicElement(string text, string entext="", DynamicGestures.DynamicGesturesCallback DynCallback = null, object listObjRef = null,
                                    ScreenArea area = ScreenArea.Screen_PartI, GesturesActionType type = GesturesActionType.AT_SOUNDTEXT,
                                    ScreenElement.GesturesCallBack callBack = null, object objRef = null, UnityEngine.Object UIObject = null,
                                    GesturesElementControl ctrl = GesturesElementControl.ElementControl_DragEnable, string DetailText = null, string EnDetailText = null)
    {
        ScreenElement Ele = new ScreenElement();
        CreateElement(Ele, 0, ref text, ref entext, type, GesturesComponentType.ComponentType_Dynamic, area, ref callBack, ref objRef, ref UIObject, ctrl, ref DetailText, ref EnDetailText);
        Ele.dynamicGestures = new DynamicGestures(listObjRef, DynCallback, Ele);
        if (UIObject != null)
        {
            Type objtype = UIObject.GetType();
            if (typeof(UIWarpContent) == objtype)
            {
                (UIObject as UIWarpContent).callback = DynCallback;
            }
        }
        return AddElement(Ele, 0, Ele.ComponentType, area);
    }
}
