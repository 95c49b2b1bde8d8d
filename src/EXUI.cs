/*
 * Adds pointer handling to any UI object: it tracks whether the pointer is inside and pressed,
 * raises its own down, up, enter, exit and click events, plays click or highlight sounds, and
 * speaks labels through the platform TTS. A click fires on pointer up only if the press began
 * here, the pointer is still inside and no drag happened, which is why OnPointerDown,
 * OnPointerEnter and OnPointerUp share isPressed and isEnter. On an InputField, tts keeps the last
 * text so deleted characters can be spoken. OnDisable resets the flags so a hidden object keeps no
 * stale press or hover.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;

public class EXUI : MonoBehaviour, IPointerExitHandler, IPointerDownHandler, IPointerEnterHandler, IPointerUpHandler
{
    /// <summary>
    /// Chooses the sound played on press; None plays nothing.
    /// </summary>
    public enum ClickAudioType
    {
        Sure,
        Back,
        Switch,
        None
    }

    private bool isPressed;
    private bool isEnter;

    public bool IsPressed
    {
        get { return isPressed; }
    }

    public bool IsEnter
    {
        get { return isEnter; }
    }

    /// <summary>
    /// Set on pointer down to whether this object was already the EventSystem's current selection;
    /// Button.OnDeselect clears it, and OnDisable reads it.
    /// </summary>
    [HideInInspector]
    public bool isOnSelect;

    [SerializeField]
    private bool showPointerEnter = true;
    [SerializeField]
    private ClickAudioType clickAudioType;

    [SerializeField]
    private Text ttsText;

    /// <summary>
    /// 指针按下时的回调
    /// </summary>
    public UnityEvent onPointerDown
    {
        get
        {
            if (m_onPointerDown == null)
                m_onPointerDown = new UnityEvent();
            return m_onPointerDown;
        }
        set { }
    }

    private UnityEvent m_onPointerDown;

    /// <summary>
    /// 指针抬起时的回调
    /// </summary>
    public UnityEvent onPointerUp
    {
        get
        {
            if (m_onPointerUp == null)
                m_onPointerUp = new UnityEvent();
            return m_onPointerUp;
        }
        set { }
    }

    private UnityEvent m_onPointerUp;

    /// <summary>
    /// 指针进入时的回调
    /// </summary>
    public UnityEvent onPointerEnter
    {
        get
        {
            if (m_onPointerEnter == null)
                m_onPointerEnter = new UnityEvent();
            return m_onPointerEnter;
        }
        set { }
    }

    private UnityEvent m_onPointerEnter;

    /// <summary>
    /// 指针离开时的回调
    /// </summary>
    public UnityEvent onPointerExit
    {
        get
        {
            if (m_onPointerExit == null)
                m_onPointerExit = new UnityEvent();
            return m_onPointerExit;
        }
        set { }
    }

    private UnityEvent m_onPointerExit;

    /// <summary>
    /// 点击时的回调
    /// </summary>
    public UnityEvent onClick
    {
        get
        {
            if (m_onClick == null)
                m_onClick = new UnityEvent();
            return m_onClick;
        }
        set { }
    }

    private UnityEvent m_onClick;

    /// <summary>
    /// PC端输入完成时的回调
    /// </summary>
    public UnityEvent onPcEndInput
    {
        get
        {
            if (m_onPcEndInput == null)
                m_onPcEndInput = new UnityEvent();
            return m_onPcEndInput;
        }
        set { }
    }

    private UnityEvent m_onPcEndInput;

    /// <summary>
    /// When set and no ttsText is given, pointer enter speaks the label followed by "按钮", plus
    /// "不可点击" when the Button is not interactable.
    /// </summary>
    [SerializeField]
    private bool ttsForButton;
    /// <summary>
    /// Text spoken on pointer enter; on an InputField it is overwritten with the field's current
    /// text and serves as the previous value for deletion speech.
    /// </summary>
    public string tts = "";

    private void Start()
    {
        if (GetComponent<InputField>() != null)
        {
            var input = GetComponent<InputField>();
            tts = input.text;
            if (input.inputType != InputField.InputType.Password)
            {
                // A shorter text while Backspace or Delete is down this frame means characters
                // were deleted, and the removed span starts at the caret: Backspace after "hell"
                // in "hello" leaves "helo" with the caret at 3, so Substring(3, 1) speaks "l".
                input.onValueChanged.AddListener(text =>
                {
                    if (input.text.Length < tts.Length)
                    {
                        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Delete))
                        {
                            PlatformAdaptManage.GetInstance.PlayTextSound(tts.Substring(input.caretPosition, tts.Length - input.text.Length), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
                        }
                    }
                    tts = input.text;
                });
            }
            else
            {
                // Password fields speak only how many characters were removed, such as "2位", never
                // the characters themselves.
                input.onValueChanged.AddListener(text =>
                {
                    if (input.text.Length < tts.Length)
                    {
                        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Delete))
                        {
                            PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}位", tts.Length - input.text.Length), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
                        }
                    }
                    tts = input.text;
                });
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Input.touchCount > 1)
            return;
        isOnSelect = EventSystem.current.currentSelectedGameObject == gameObject;
        // PressDown runs straight through to its yield break, so the sound and onPointerDown both
        // happen within this call.
        StartCoroutine(PressDown());
    }

    private IEnumerator PressDown()
    {
        isPressed = true;
        // The click sound is skipped only on mobile with gestures enabled.
        if (!GesturesBaseLayer.GestureEnable || !Application.isMobilePlatform)
        {
            if (clickAudioType == ClickAudioType.Sure)
            {
                AudioManager.PlayAudio("Sound/System/click", false);
            }
            else if (clickAudioType == ClickAudioType.Back)
            {
                AudioManager.PlayAudio("Sound/System/back", false);
            }
            else if (clickAudioType == ClickAudioType.Switch)
            {
                AudioManager.PlayAudio("Sound/System/switch", false);
            }
        }
        if (m_onPointerDown != null)
            m_onPointerDown.Invoke();
        yield break;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A release without a matching press here, such as a press that began on another object,
        // is ignored.
        if (Input.touchCount > 1 || !isPressed)
            return;
        if (isPressed && isEnter)
        {
            //不是拖拽
            if (!eventData.dragging)
            {
                if (m_onClick != null)
                    m_onClick.Invoke();
            }
        }
        // onPointerUp fires after onClick, and it also fires for drags and for releases outside
        // the object.
        isPressed = false;
        if (m_onPointerUp != null)
            m_onPointerUp.Invoke();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (Input.touchCount > 1)
            return;
        isEnter = true;
        // 触屏版和客户端网页
        if ((!GesturesBaseLayer.GestureEnable && showPointerEnter) || (GesturesBaseLayer.GestureEnable && GesturesBaseLayer.TouchEnable))
        {
            AudioManager.PlayAudio("Sound/System/highlight", false);
        }
        // Speech priority is ttsText first, then the button label when ttsForButton is set, then
        // the plain tts string.
        if (GesturesBaseLayer.GestureEnable && GesturesBaseLayer.TouchEnable)
        {
            if (ttsText != null)
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(GlobalMethod.GetRichTextString(ttsText.text), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
            }
            else if (ttsForButton)
            {
                // This resolves to the Button subclass declared in the global namespace, not
                // UnityEngine.UI.Button.
                var button = GetComponent<Button>();
                if (button != null)
                {
                    if (tts != "")
                    {
                        PlatformAdaptManage.GetInstance.PlayTextSound(tts + "按钮" + (button.interactable ? "" : "不可点击"), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
                    }
                    else
                    {
                        // With no tts string, the label comes from a child named "Text".
                        var text = transform.Find("Text").GetComponent<Text>();
                        if (text != null)
                            PlatformAdaptManage.GetInstance.PlayTextSound(text.text + "按钮" + (button.interactable ? "" : "不可点击"), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
                    }
                }
            }
            else if (tts != "")
            {
                PlatformAdaptManage.GetInstance.PlayTextSound(tts, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
            }
        }
        if (m_onPointerEnter != null)
            m_onPointerEnter.Invoke();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // An exit without a recorded enter is ignored, so onPointerExit fires at most once per
        // enter.
        if (Input.touchCount > 1 || !isEnter)
            return;
        isEnter = false;
        if (m_onPointerExit != null)
            m_onPointerExit.Invoke();
    }

    private void OnDisable()
    {
        // The shared Effect1 and Effect2 highlights are hidden only if this object was entered or
        // selected, so disabling an unrelated object leaves them alone.
        if (isEnter || isOnSelect)
        {
            if (GesturesBaseLayer.GestureEnable && GameEnvironment.GetInstance != null && GameEnvironment.GetInstance.transform.Find("SelectEffect/Effect2") != null)
            {
                GameEnvironment.GetInstance.transform.Find("SelectEffect/Effect1").gameObject.SetActive(false);
                GameEnvironment.GetInstance.transform.Find("SelectEffect/Effect2").gameObject.SetActive(false);
            }
        }
        // Clearing both flags means a press that was in progress when the object was disabled
        // cannot later produce a click.
        isEnter = false;
        isPressed = false;
    }
}
