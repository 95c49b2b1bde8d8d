/*
 * Base class for the game's UI layers and their shared input routing. A static list records every
 * registered layer, with later entries on top. The last active entry is the only one that
 * UpdateListenerObject drives with gesture, keyboard and logic updates. Start removes duplicate
 * layers, registers the new one and then runs the subclass hooks in order; OnDestroy unregisters
 * it. KeyBoardEvent holds global hotkeys for volume, full screen and settings. Static helpers show
 * spoken messages and load dialog and selector scenes through GameEnvironment.LoadScene, giving
 * the loaded controller to a callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections.Generic;

public class GameBase : GesturesBaseLayer
{
    //重力感应灵敏度
    float old_y = 0;
    float new_y = 0;
    float currentDistance = 0;
    float coldTime = 0;
    /// <summary>
    /// Shared by all layers. The end of the list is the top; AddGesturesListener moves a layer to
    /// the end, and InsertGesturesListener moves it to the front.
    /// </summary>
    private static List<GameBase> _LayerListMgr = new List<GameBase>();//手势监听对象管理
    /// <summary>
    /// Passes SAAT_One to the base, the same value the optional-parameter constructor uses by
    /// default.
    /// </summary>
    public GameBase() : this(ScreenAreaSpiltType.SAAT_One) { }

    float shakeDistance = 3;//摇动减敏

    public GameBase(ScreenAreaSpiltType type = ScreenAreaSpiltType.SAAT_One) : base(type) { }

    public static bool IsTtsTop(GameBase UIObject)
    {
        // True only when the object is the current top listener as computed by IsGesturesListener.
        // A null argument always gives false.
        return null != UIObject && IsGesturesListener() == UIObject;
    }

    private void Start()
    {
        // Duplicates are removed before this layer registers itself, and Init runs after
        // registration, so Init already sees this layer as the top listener.
        ShowOnlyLayer();
        AddGesturesListener(this);
        Init();
        AddComponentTts();
        SetGameAudioAndListener();
        PlayFinishSound();
    }


    protected virtual void AddGesturesListener(GameBase UIObject)
    {
        if (null != GameEnvironment.GetInstance)
        {
            // Hides the selection effect each time a layer takes focus.
            GameEnvironment.GetInstance.transform.Find("SelectEffect/Effect1").gameObject.SetActive(false);
        }

        if (null != MyWorldLayer.GetInstance)
        {
            // This check runs before UIObject is added. If the world layer is still on top at this
            // point, the cursor is unlocked and reset to the default before the new layer covers
            // it.
            if (IsTtsTop(MyWorldLayer.GetInstance))
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            }
        }

        // Keeps each layer in the list at most once. Adding a registered layer moves it to the
        // top: [A, B] plus A becomes [B, A].
        if (!_LayerListMgr.Contains(UIObject))
        {
            _LayerListMgr.Add(UIObject);
        }
        else
        {
            _LayerListMgr.Remove(UIObject);
            _LayerListMgr.Add(UIObject);
        }
    }

    protected void InsertGesturesListener(GameBase UIObject)
    {
        if (null != GameEnvironment.GetInstance)
        {
            GameEnvironment.GetInstance.transform.Find("SelectEffect/Effect1").gameObject.SetActive(false);
        }

        if (null != MyWorldLayer.GetInstance)
        {
            if (IsTtsTop(MyWorldLayer.GetInstance))
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            }
        }

        if (!_LayerListMgr.Contains(UIObject))
        {
            // Places the layer at the bottom, so it becomes the top listener only when no later
            // entry is active.
            _LayerListMgr.Insert(0, UIObject);
        }
        else
        {
            _LayerListMgr.Remove(UIObject);
            _LayerListMgr.Insert(0, UIObject);
        }
    }

    protected bool RemoveGesturesListener(GameBase UIObject)
    {
        // Unlike the add and insert paths, this does not check GameEnvironment.GetInstance for
        // null before using it.
        GameEnvironment.GetInstance.transform.Find("SelectEffect/Effect1").gameObject.SetActive(false);
        // Returns false when the layer was not registered.
        return _LayerListMgr.Remove(UIObject);
    }

    private static GameBase IsGesturesListener()
    {
        int nLayerMgrCount = _LayerListMgr.Count;
        if (nLayerMgrCount > 0)
        {
            // Scans from the top down and skips entries that are destroyed or inactive in the
            // hierarchy. For example, [A active, B inactive] yields A, and a list with no active
            // entries yields null.
            for (int nIdx = nLayerMgrCount - 1; nIdx >= 0; nIdx--)
            {
                if (null != _LayerListMgr[nIdx] && null != _LayerListMgr[nIdx].gameObject && _LayerListMgr[nIdx].gameObject.activeInHierarchy)
                {
                    return _LayerListMgr[nIdx];
                }
            }
        }

        return null;
    }

    public virtual void Init()
    {

    }

    #region
    //生命周期函数

    /// <summary>
    /// 窗口显示时候调用
    /// </summary>
    public virtual void OnEnter()
    {
    }

    /// <summary>
    /// 设置游戏声效和Tts开窗提示
    /// </summary>
    public virtual void SetGameAudioAndListener()
    {
    }

    public virtual void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/System/finish");
    }

    public virtual void AddComponentTts()
    {
    }

    private void Update()
    {
        // Runs on every live layer each frame, whether or not it is on top. Per-frame work limited
        // to the focused layer belongs in UpdateLogic.
        UpdateAlways();
        DisableIme();
    }

    /// <summary>
    /// Update the listener object.
    /// </summary>
    public static void UpdateListenerObject()
    {
        // Only the top listener receives gesture, keyboard and logic updates on each call, so
        // layers below it get no input.
        GameBase UIObject = IsGesturesListener();
        if (null != UIObject)
        {
            UIObject.GesturesUpdate();
            UIObject.KeyBoardEvent();
            UIObject.UpdateLogic();
        }
    }

    public void ShakeUpdate()
    {
    }

    void DisableIme()
    {
        // Only acts while a key is pressed or held. The IME is only ever switched off here, never
        // back on.
        if (Input.anyKeyDown || Input.anyKey)
        {
            if (null == UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject)
            {
                // With nothing selected, or a selection that is not an InputField, the IME is
                // turned off.
                PlatformAdaptManage.GetInstance.SetImeEnable(false);
                return;
            }
            InputField input = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<InputField>();
            if (null == input)
            {
                PlatformAdaptManage.GetInstance.SetImeEnable(false);
                return;
            }
            switch (input.contentType)
            {
                // Name fields keep the current IME state, as do Standard and the other types that
                // fall to default.
                case InputField.ContentType.Name:
                    break;
                case InputField.ContentType.IntegerNumber:
                case InputField.ContentType.DecimalNumber:
                case InputField.ContentType.Alphanumeric:
                case InputField.ContentType.EmailAddress:
                case InputField.ContentType.Password:
                case InputField.ContentType.Pin:
                    PlatformAdaptManage.GetInstance.SetImeEnable(false);
                    break;
                case InputField.ContentType.Custom:
                    // A Custom field disables the IME only when its input type is Password.
                    if (InputField.InputType.Password == input.inputType)
                    {
                        PlatformAdaptManage.GetInstance.SetImeEnable(false);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Shakes the logic.
    /// </summary>
    public virtual void ShakeLogic()
    {
        // A shake only passes the call to SetTouchEnable in the base class; subclasses may
        // override it.
        SetTouchEnable();
    }

    public virtual void UpdateLogic()
    {

    }

    public virtual void UpdateAlways()
    {

    }

    private void OnDestroy()
    {
        // The layer leaves the shared list first, so the top listener can fall back to a lower
        // entry. Then the virtual Destroy hook lets the subclass clean up.
        RemoveGesturesListener(this);
        Destroy();
    }

    /// <summary>
    /// Destroy this instance.
    /// </summary>
    public virtual void Destroy()
    {

    }

    public virtual void KeyBoardEvent()
    {
        if (null != MyWorldLayer.GetInstance)
        {
            // No hotkey runs while the world layer's guide is active.
            if (MyWorldLayer.GetInstance.IsGuide)
            {
                return;
            }
        }

        if (Input.anyKeyDown)
        {
            // Ctrl+Shift with keypad plus or minus changes music volume. Ctrl alone changes sound
            // volume with keypad plus or minus, and toggles full screen with Return.
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
            {
                if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                {
                    if (Input.GetKeyDown(KeyCode.KeypadPlus))
                    {
                        SettingLayer settingLayer = GameEnvironment.GetInstance.GetSceneLayerController<SettingLayer>("Setting");
                        // With no Setting layer open, the volume is changed directly and spoken.
                        // Otherwise the Setting layer is asked to make the change, so its controls
                        // stay in step.
                        if (null == settingLayer)
                        {
                            AudioManager.MusicVolume += 0.1f;
                            // The spoken level is the volume times ten, rounded. For example, 0.5
                            // plus 0.1 is announced as 6. A value of 1 or more adds the "already
                            // at maximum" suffix.
                            PlatformAdaptManage.GetInstance.PlayTextSound("音乐音量" + System.Math.Round(AudioManager.MusicVolume * 10f) + (AudioManager.MusicVolume >= 1 ? "已最大" : ""), "Music Volume " + System.Math.Round(AudioManager.MusicVolume * 10f) + (AudioManager.MusicVolume >= 1 ? ", Already at its maximum" : ""));
                        }
                        else
                        {
                            settingLayer.SetMusicVolum(true);
                        }
                    }
                    else if (Input.GetKeyDown(KeyCode.KeypadMinus))
                    {
                        SettingLayer settingLayer = GameEnvironment.GetInstance.GetSceneLayerController<SettingLayer>("Setting");
                        if (null == settingLayer)
                        {
                            AudioManager.MusicVolume = AudioManager.MusicVolume - 0.1f;
                            // The "already at minimum" suffix is added when the result is 0 or
                            // less.
                            PlatformAdaptManage.GetInstance.PlayTextSound("音乐音量" + System.Math.Round(AudioManager.MusicVolume * 10f) + (AudioManager.MusicVolume <= 0 ? "已最小" : ""), "Music Volume " + System.Math.Round(AudioManager.MusicVolume * 10f) + (AudioManager.MusicVolume <= 0 ? ", Already at its minimum" : ""));
                        }
                        else
                        {
                            settingLayer.SetMusicVolum(false);
                        }
                    }
                }
                else
                {
                    if (Input.GetKeyDown(KeyCode.KeypadPlus))
                    {
                        SettingLayer settingLayer = GameEnvironment.GetInstance.GetSceneLayerController<SettingLayer>("Setting");
                        if (null == settingLayer)
                        {
                            AudioManager.SoundVolume += 0.1f;
                            PlatformAdaptManage.GetInstance.PlayTextSound("音效音量" + System.Math.Round(AudioManager.SoundVolume * 10f) + (AudioManager.SoundVolume >= 1 ? "已最大" : ""), "Sound Volume " + System.Math.Round(AudioManager.SoundVolume * 10f) + (AudioManager.SoundVolume >= 1 ? ", Already at its maximum" : ""));
                        }
                        else
                        {
                            settingLayer.SetSoundVolum(true);
                        }

                        // Plays the click after a sound-volume change, whichever path made it.
                        AudioManager.PlayAudio("Sound/System/click");
                    }
                    else if (Input.GetKeyDown(KeyCode.KeypadMinus))
                    {
                        SettingLayer settingLayer = GameEnvironment.GetInstance.GetSceneLayerController<SettingLayer>("Setting");
                        if (null == settingLayer)
                        {
                            AudioManager.SoundVolume = AudioManager.SoundVolume - 0.1f;
                            PlatformAdaptManage.GetInstance.PlayTextSound("音效音量" + System.Math.Round(AudioManager.SoundVolume * 10f) + (AudioManager.SoundVolume <= 0 ? "已最小" : ""), "Sound Volume " + System.Math.Round(AudioManager.SoundVolume * 10f) + (AudioManager.SoundVolume <= 0 ? ", Already at its minimum" : ""));
                        }
                        else
                        {
                            settingLayer.SetSoundVolum(false);
                        }

                        AudioManager.PlayAudio("Sound/System/click");
                    }
                    else if (Input.GetKeyDown(KeyCode.Return))
                    {
                        SettingLayer settingLayer = GameEnvironment.GetInstance.GetSceneLayerController<SettingLayer>("Setting");
                        if (null == settingLayer)
                        {
                            Screen.fullScreen = !Screen.fullScreen;
                            // Screen.fullScreen and GamePrefs.IsFullScreen are flipped separately,
                            // so each is inverted from its own current value.
                            GamePrefs.IsFullScreen = !GamePrefs.IsFullScreen;
                        }
                        else
                        {
                            settingLayer.SetFullScreen();
                        }

                        // Unity applies a change to Screen.fullScreen at the end of the frame, so
                        // this read reflects the state before the toggle above. The announcement
                        // text is chosen from that reading.
                        if (Screen.fullScreen)
                        {
                            PlatformAdaptManage.GetInstance.PlayTextSound("窗口显示", "Window display");
                        }
                        else
                        {
                            PlatformAdaptManage.GetInstance.PlayTextSound("全屏显示", "Full screen display");
                        }
                    }
                }
            }
            else if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
            {
                // Alt+Y calls ShowWindow. Alt with keypad plus or minus changes voice volume the
                // same way as the other volumes.
                if (Input.GetKeyDown(KeyCode.Y))
                {
                    PlatformAdaptManage.GetInstance.ShowWindow();
                }
                else if (Input.GetKeyDown(KeyCode.KeypadPlus))
                {
                    SettingLayer settingLayer = GameEnvironment.GetInstance.GetSceneLayerController<SettingLayer>("Setting");
                    if (null == settingLayer)
                    {
                        AudioManager.VoiceVolume += 0.1f;
                        PlatformAdaptManage.GetInstance.PlayTextSound("语音音量" + System.Math.Round(AudioManager.VoiceVolume * 10f) + (AudioManager.VoiceVolume >= 1 ? "已最大" : ""), "Voice Volume " + System.Math.Round(AudioManager.VoiceVolume * 10f) + (AudioManager.VoiceVolume >= 1 ? ", Already at its maximum" : ""));
                    }
                    else
                    {
                        settingLayer.SetVoiceVolum(true);
                    }
                    // Plays a voice clip after the change, on either path.
                    AudioManager.PlayAudio("Voice/Game/shouchuanghuanyingnin", true);
                }
                else if (Input.GetKeyDown(KeyCode.KeypadMinus))
                {
                    SettingLayer settingLayer = GameEnvironment.GetInstance.GetSceneLayerController<SettingLayer>("Setting");
                    if (null == settingLayer)
                    {
                        AudioManager.VoiceVolume = AudioManager.VoiceVolume - 0.1f;
                        PlatformAdaptManage.GetInstance.PlayTextSound("语音音量" + System.Math.Round(AudioManager.VoiceVolume * 10f) + (AudioManager.VoiceVolume <= 0 ? "已最小" : ""), "Voice Volume " + System.Math.Round(AudioManager.VoiceVolume * 10f) + (AudioManager.VoiceVolume <= 0 ? ", Already at its minimum" : ""));
                    }
                    else
                    {
                        settingLayer.SetVoiceVolum(false);
                    }
                    AudioManager.PlayAudio("Voice/Game/shouchuanghuanyingnin", true);
                }
            }
            else if (Input.GetKeyDown(KeyCode.F3))
            {
                // F3 opens settings only after GameEnvironment reports that loading has finished.
                if (GameEnvironment.GetInstance.isLoadend) {
                    OnSetting();
                    AudioManager.PlayAudio("Sound/System/click");
                }
            }
        }
    }

    public virtual void OnSetting()
    {
        // The Setting scene is loaded only while the MyWorld layer exists and no Setting layer is
        // present, so F3 never opens a second copy.
        if (null != GameEnvironment.GetInstance.transform.Find("NormalLayer/MyWorld"))
        {
            if (null == GameEnvironment.GetInstance.transform.Find("NormalLayer/Setting"))
                GameEnvironment.GetInstance.LoadScene("Setting");
        }
    }

    /// <summary>
    /// 显示单Tts消息框
    /// </summary>
    ///<param name="text">需要播报的提示内容</param>
    ///<param name="entext">需要播报英文提示内容，建议一般不使用</param>
    ///<param name="isPlayTts">是否播报出来：true：播报，false：不播报</param>
    public static void Msg(string text, string entext = null, bool isPlayTts = true)
    {
        // Null or empty text, or a missing GameEnvironment, returns silently and nothing is shown
        // or spoken.
        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        if (null == GameEnvironment.GetInstance)
        {
            return;
        }

        // English text is used only when UseEnglish is set and entext is non-empty; otherwise the
        // Chinese text is shown.
        GameEnvironment.GetInstance.transform.Find("Message").GetComponent<BroadController>().PlayMsg(PlatformAdaptManage.GetInstance.UseEnglish && !string.IsNullOrEmpty(entext) ? entext : text, isPlayTts);
    }

    /// <summary>
    /// 显示单Tts消息框(服务器)
    /// </summary>
    ///<param name="languageID">提示的LanguageID</param>
    ///<param name="isPlayTts">是否播报出来：true：播报，false：不播报</param>
    ///<param name="param">参数，把size个</param>
    public static void Msg(int languageID, bool isPlayTts = true, params string[] param)
    {
        // The server string is formatted from languageID and param, then shown with no English
        // alternative.
        Msg(GlobalMethod.ParseServerString(languageID, param), null, isPlayTts);
    }

    /// <summary>
    /// 界面解说详情接口
    /// </summary>
    /// <param name="target">界面上需要播报的按钮或控件</param>
    /// <param name="text">需要播报的内容</param>
    /// <param name="tts">playSound或Stop</param>
    public static void Detail(EXUI target, string text, string tts = "none")
    {
        // Passes the request straight to the BroadController on the Message child. tts defaults to
        // "none".
        GameEnvironment.GetInstance.transform.Find("Message").GetComponent<BroadController>().PlayDetail(target, text, tts);
    }

    /// <summary>
    /// 创建确认对话框
    /// </summary>
    /// <param name="text">中文显示文本和提示语</param>
    /// <param name="onSure">确定按钮的事件绑定</param>
    /// <param name="onCancel">取消按钮的事件绑定</param>
    /// <param name="entext">英文显示文本和提示语</param>
    public static void CreateMakeSure(string text, UnityAction onSure, UnityAction onCancel = null, string entext = null, bool downNotClose = false)
    {
        // Builds a two-option MakeSelect dialog, adding Confirm then Cancel. Either callback may
        // be null.
        CreateMakeSelect((obj) =>
        {
            obj.SetContent(PlatformAdaptManage.GetInstance.UseEnglish && !string.IsNullOrEmpty(entext) ? entext : text);
            if (downNotClose)
            {
                // SetType(1) is used only when downNotClose is true.
                obj.SetType(1);
            }
            obj.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Confirm" : "确定", onSure);
            obj.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Cancel" : "取消", onCancel);
        });
    }

    /// <summary>
    /// 创建多选对话框
    /// </summary>
    /// <param name="action">接收加载完的选择对话框的回调</param>
    public static void CreateMakeSelect(Action<MakeSelectLayer> action)
    {
        if (null == GameEnvironment.GetInstance)
        {
            Debug.LogWarning("CreateMakeSelect \tnull == GameEnvironment.GetInstance");
            return;
        }
        // The dialog is configured inside the LoadScene callback, not by the caller after this
        // method returns. A null action still loads the scene.
        GameEnvironment.GetInstance.LoadScene("MakeSelect", false, false, (uiLayer) =>
        {
            MakeSelectLayer textLayer = uiLayer.GetComponent<MakeSelectLayer>();
            if (null != action)
            {
                action(textLayer);
            }
        });
    }

    /// <summary>
    /// 创建模态对话框
    /// </summary>
    /// <param name="action">接收加载完的模态对话框的回调</param>
    /// <param name="isBig">是否显示大框对话框（含输入预估计器）</param>
    public static void CreateInputSure(Action<InputSureLayer> action, bool isBig = false, bool isNormal = false)
    {
        // isBig takes priority. With both isBig and isNormal true, InputSure_Big is loaded; with
        // neither, plain InputSure is loaded.
        if (isBig)
        {
            GameEnvironment.GetInstance.LoadScene("InputSure_Big", false, false, (inputSure) =>
            {
                InputSureLayer inputSureController = inputSure.GetComponent<InputSureLayer>();
                if (null != action)
                {
                    action(inputSureController);
                }
            });
        }
        else if (isNormal)
        {
            GameEnvironment.GetInstance.LoadScene("InputSure_Normal", false, false, (inputSure) =>
            {
                InputSureLayer inputSureController = inputSure.GetComponent<InputSureLayer>();
                if (null != action)
                {
                    action(inputSureController);
                }
            });
        }
        else
        {
            GameEnvironment.GetInstance.LoadScene("InputSure", false, false, (inputSure) =>
            {
                InputSureLayer inputSureController = inputSure.GetComponent<InputSureLayer>();
                if (null != action)
                {
                    action(inputSureController);
                }
            });
        }
    }

    public static void CreateDialog(Action<DialogLayer> action, bool isSpecial = false)
    {
        // isSpecial selects Dialog_Special; otherwise Dialog_Normal is loaded.
        if (isSpecial)
        {
            GameEnvironment.GetInstance.LoadScene("Dialog_Special", false, false, (dialog) => {
                DialogLayer dialogLayer = dialog.GetComponent<DialogLayer>();
                if (null != action)
                {
                    action(dialogLayer);
                }
            });
        }
        else
        {
            GameEnvironment.GetInstance.LoadScene("Dialog_Normal", false, false, (dialog) => {
                DialogLayer dialogLayer = dialog.GetComponent<DialogLayer>();
                if (null != action)
                {
                    action(dialogLayer);
                }
            });
        }
    }

    /// <summary>
    /// 加载好友选择器
    /// </summary>
    /// <param name="action">接收加载完的好友选择器的回调</param>
    public static void CreateSelectFriend(Action<FriendItem> onSelect)
    {
        // With an empty friend list, the user gets a spoken notice and no selector scene is
        // loaded.
        if (Global.GetInstance.Fairyland.FriendList.Count == 0)
        {
            Msg("你没有任何好友", "You don't have any friends");
            return;
        }
        GameEnvironment.GetInstance.LoadScene("SelectFriend", false, false, (selectFriend) =>
        {
            selectFriend.GetComponent<SelectFriendLayer>().OnSelect = onSelect;
        });
    }

    /// <summary>
    /// 显示地图玩家列表选择界面
    /// </summary>
    public static void CreateSelectMapPlayer(Action<MyWorldLayer.PlayerItem> onSelect)
    {
        // Reads MyWorldLayer.GetInstance without a null check, then gives the same empty-list
        // notice used by the friend selector.
        if (MyWorldLayer.GetInstance.playerList.Count == 0)
        {
            Msg("周围没有任何玩家", "There are no players around");
            return;
        }
        GameEnvironment.GetInstance.LoadScene("SelectPlayer", false, false, (selectPlayer) =>
        {
            selectPlayer.GetComponent<SelectPlayerLayer>().OnSelect = onSelect;
        });
    }

    public static void CreateSelectTool(List<HomeBagInfoItem> toolList, Action<HomeBagInfoItem> onSelect)
    {
        GameEnvironment.GetInstance.LoadScene("SelectTool", false, false, (selectTool) =>
        {
            SelectToolLayer selectToolLayer = selectTool.GetComponent<SelectToolLayer>();
            // The callback is set before the list, so it is already in place when SetToolList
            // runs. There is no empty-list check here.
            selectToolLayer.OnSelect = onSelect;
            selectToolLayer.SetToolList(toolList);
        });
    }

    /// <summary>
    /// 添加系统聊天
    /// </summary>
    /// <param name="content"></param>
    public static void AddSystemChat(string content)
    {
        ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        // The message is dropped when the ChatJy layer is not loaded.
        if (null == chatJyLayer)
        {
            return;
        }
        ChatInfo chatInfo = new ChatInfo();
        chatInfo.msg = content;
        // Uses the local DateTime.Now, while dateTimeLocal on ChatInfo adds a UtcMinutes offset
        // when the value is read.
        chatInfo.dateTime = DateTime.Now;
        chatJyLayer.AddSystemChat(chatInfo);
    }

    public override void FingerDown(int nFingerClick, int nID)
    {
        // The menu-area check is taken before the base handler runs. The whole GameObject is
        // destroyed afterward only when that check was true.
        bool isMenu = IsMainMenu(ScreenArea.Screen_PartI);
        base.FingerDown(nFingerClick, nID);
        if (isMenu)
        {
            Destroy(gameObject);
        }
    }

    #endregion

    #region
    //工具函数

    /// <summary>
    /// Inits the rect transform.
    /// </summary>
    /// <param name="rectTransform">Rect transform.</param>
    public void InitRectTransform(RectTransform rectTransform)
    {
        // Resets position, rotation and scale to the identity in local space.
        rectTransform.localPosition = new Vector3(0f, 0f, 0f);
        rectTransform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        rectTransform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// 显示淡入闪烁文本提示框
    /// </summary>
    ///<param name="text">需要播报的提示内容</param>
    public static void BroadMsg(string text, bool isInsert = false)
    {
        // Only the exact empty string returns early; null is passed on to PlayBroad.
        if (text == "")
        {
            return;
        }
        GameEnvironment.GetInstance.transform.Find("Message").GetComponent<BroadController>().PlayBroad(text, isInsert);
    }

    /// <summary>
    /// 显示一个region名字
    /// </summary>
    public static void ShowRegionName(string regionName)
    {
        GameEnvironment.GetInstance.transform.Find("Message").GetComponent<BroadController>().ShowRegionName(regionName);
    }

    void ShowOnlyLayer()
    {
        if (null != GameEnvironment.GetInstance)
        {
            // GetComponentsInChildren without includeInactive returns only active layers under
            // NormalLayer, in hierarchy order.
            GameBase[] objs = GameEnvironment.GetInstance.transform.Find("NormalLayer").GetComponentsInChildren<GameBase>();

            string strObjName = string.Empty;
            //判断是否时对话扩
            bool isNormalLayer = "MakeSelect，InputSure_Big，InputSure_Normal，InputSure，Dialog_Special，Dialog_Normal，SelectFriend，SelectTool，".Contains(name);

            if (!isNormalLayer)
            {
                //非对话框，Destroy重复
                for (int nIdx = 0; nIdx < objs.Length; nIdx++)
                {
                    GameBase obj = objs[nIdx];
                    if (null != obj && obj.name == name)
                    {
                        if (strObjName == name)
                        {
                            Destroy(obj.gameObject);
                        }
                        else
                        {
                            strObjName = name;
                        }
                    }
                }
            }
            else
            {
                //对话框，不同情况时，新的窗口为在顶部显示，同类对话窗口仅显示最新的对话窗口
                for (int nIdx = objs.Length - 1; nIdx >= 0; nIdx--)
                {
                    GameBase obj = objs[nIdx];
                    if (null != obj && obj.name == name)
                    {
                        if (strObjName == name)
                        {
                            Destroy(obj.gameObject);
                        }
                        else
                        {
                            strObjName = name;
                        }
                    }
                }
            }
        }
    }

    protected void PlayTextSound(string text, string entext = null)
    {
        // Thin wrapper so subclasses can speak text without reaching PlatformAdaptManage
        // themselves.
        PlatformAdaptManage.GetInstance.PlayTextSound(text, entext);
    }
    #endregion
}
