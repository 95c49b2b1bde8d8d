/*
 * Shows a dialog with a title, a text body and optional choice buttons, and makes each part
 * reachable by touch and by gesture-driven speech. Awake registers the body text as a gesture
 * element. SetContent fills the text and sets what is spoken. Each AddOption call shows or clones
 * the option button and registers it as a further element. While the tutorial is at its task step,
 * finger input is blocked and spoken hints are scheduled by method name. The static IsDialoging
 * flag and DestroyCallback are updated and fired by the Destroy override.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DialogLayer : GameBase
{
    [SerializeField]
    private Button closeBtn;
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text contentText;
    /// <summary>
    /// Template option button: the first AddOption call activates it in place, and later calls
    /// clone it under the same parent.
    /// </summary>
    [SerializeField]
    private GameObject option;

    /// <summary>
    /// Plain speech text taken from the displayed body by SetContent; it is read by the body
    /// element's sound callback and replayed when no contentClick is set.
    /// </summary>
    private string ttsText;

    /// <summary>
    /// 对话层是否显示
    /// </summary>
    public static bool IsDialoging { get; set; }
    /// <summary>
    /// Invoked from the Destroy override after IsDialoging is cleared.
    /// </summary>
    public Action DestroyCallback;
    /// <summary>
    /// Stored by SetContent; the body gesture's activate branch calls it, otherwise it re-speaks
    /// ttsText.
    /// </summary>
    private UnityEngine.Events.UnityAction contentClick;

    /// <summary>
    /// Waits in scaled game time, so a paused time scale also delays the close.
    /// </summary>
    private IEnumerator Close(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Write-only: assigning 3 destroys the dialog after 3 seconds, and each assignment starts its
    /// own coroutine.
    /// </summary>
    public float Time
    {
        set { base.StartCoroutine(Close(value)); }
    }

    /// <summary>
    /// During the tutorial task step, finger input only shows a notice and never reaches the base
    /// handler.
    /// </summary>
    public override void FingerDown(int nFingerClick, int nID)
    {
        if (MyWorldLayer.GetInstance != null && MyWorldLayer.GetInstance.Process == GuideProcess.task)
        {
            GameBase.Msg("正在进行新手引导");
            return;
        }
        base.FingerDown(nFingerClick, nID);
    }

    /// <summary>
    /// LeftRight, UpIn and NormalTalk are started through Invoke by string name, so renaming them
    /// silently stops the delayed hints.
    /// </summary>
    void LeftRight()
    {
        PlatformAdaptManage.GetInstance.PlayTextSound("请按左右光标切换到操作按钮", PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT, true);
    }

    void UpIn()
    {
        PlatformAdaptManage.GetInstance.PlayTextSound("请按上光标确定进行任务追踪", PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT, true);
    }

    void NormalTalk()
    {
        PlatformAdaptManage.GetInstance.PlayTextSound("请按上光标进入下段对话", PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT, true);
    }

    void Awake()
    {
        IsDialoging = true;
        // Unity's Object.Destroy on the GameObject, unlike the parameterless Destroy override
        // below.
        closeBtn.onClick.AddListener(delegate() { Destroy(gameObject); });
        this.CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    cb.SoundString = this.ttsText;

                    // A four-second hint follows only when no option button is active, since
                    // otherwise the user should move to the options.
                    if (MyWorldLayer.GetInstance.Process == GuideProcess.task && !option.gameObject.activeSelf)
                    {
                        Invoke("NormalTalk", 4f);
                    }
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    if (contentClick != null)
                    {
                        contentClick();
                    }
                    else
                    {
                        PlatformAdaptManage.GetInstance.PlayTextSound(ttsText, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                    }
                }
            },
            ScreenArea.Screen_PartI, null, contentText, GesturesElementControl.GEC_NONE);

        this.SetCurrentSound(0, 0, ScreenArea.Screen_PartI);
    }

    public override void PlayFinishSound()
    {
        if (this.name.Equals("Dialog_Normal"))
        {
            AudioManager.PlayAudio("Sound/System/click2");
        }
        else
        {
            base.PlayFinishSound();
        }
    }

    /// <summary>
    /// 设置内容
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="content">内容部分</param>
    /// <param name="isAutoSpeak">自动播放内容语音</param>
    public void SetContent(string title, string content, bool isAutoSpeak = true, UnityEngine.Events.UnityAction contentClick = null, string entitle = null, string encontent = null)
    {
        // An English variant wins only when UseEnglish is set and the variant is non-empty, so a
        // null entitle falls back to title.
        titleText.text = (UseEnglish && !string.IsNullOrEmpty(entitle)) ? entitle : title;
        contentText.text = (UseEnglish && !string.IsNullOrEmpty(encontent)) ? encontent : content;
        // Taken from the text actually displayed, so speech follows the chosen language.
        ttsText = GlobalMethod.GetRichTextString(contentText.text);
        if (isAutoSpeak)
        {
            PlatformAdaptManage.GetInstance.PlayTextSound(ttsText, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
        }
        if (contentClick != null)
        {
            // Each call with a click adds another listener to the body's Button if it has one,
            // besides storing it for the gesture path.
            this.contentClick = contentClick;
            if (contentText.GetComponent<Button>() != null)
            {
                contentText.GetComponent<Button>().onClick.AddListener(contentClick);
            }
        }
        else
        {
            // A body without its own action during the tutorial task gets a hint to move to the
            // buttons after four seconds.
            if (MyWorldLayer.GetInstance.Process == GuideProcess.task)
            {
                base.Invoke("LeftRight", 4f);
            }
        }
    }

    /// <summary>
    /// True until the first option is registered during the tutorial task, so only that option is
    /// actionable by gesture there.
    /// </summary>
    bool isfrist = true;
    /// <summary>
    /// 添加按钮选项
    /// </summary>
    /// <param name="name">按钮文本</param>
    public void AddOption(string name, UnityEngine.Events.UnityAction action = null, string enname = null)
    {
        transform.Find("Bg/OptionBg").gameObject.SetActive(true);
        // Reassigning the parameter means the callbacks below capture the label in the chosen
        // language.
        name = (UseEnglish && !string.IsNullOrEmpty(enname)) ? enname : name;
        Transform op = option.transform;
        if (!option.gameObject.activeInHierarchy)
        {
            option.SetActive(true);
            op.Find("Text").GetComponent<Text>().text = name;
            op.GetComponent<Button>().onClick.AddListener(delegate() { Destroy(this.gameObject); });
            if (action != null)
            {
                op.GetComponent<Button>().onClick.AddListener(action);
            }
        }
        else
        {
            op = Instantiate(option, option.transform.parent).transform;
            op.Find("Text").GetComponent<Text>().text = name;
            // The clone's click event is cleared of runtime listeners before its own close and
            // action listeners are added.
            op.GetComponent<Button>().onClick.RemoveAllListeners();
            op.GetComponent<Button>().onClick.AddListener(delegate() { Destroy(this.gameObject); });
            if (action != null)
            {
                op.GetComponent<Button>().onClick.AddListener(action);
            }
        }
        // During the tutorial task the first option speaks its label, queues the UpIn hint and can
        // be activated; every later option only repeats a prompt to move focus, and its action is
        // never run.
        if (MyWorldLayer.GetInstance.Process == GuideProcess.task)
        {
            if (isfrist)
            {
                this.CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
                    {
                        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                        {
                            cb.SoundString = name;
                            Invoke("UpIn", 1f);
                        }
                        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                        {
                            // Object.Destroy takes effect at the end of the frame, so the action
                            // still runs after this call.
                            Destroy(this.gameObject);
                            if (action != null)
                            {
                                action();
                            }
                        }
                    },
                    ScreenArea.Screen_PartI, null, op, GesturesElementControl.GEC_NONE);
                isfrist = false;
            }
            else
            {
                this.CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
                    {
                        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                        {
                            cb.SoundString = name;
                            PlatformAdaptManage.GetInstance.PlayTextSound("请把焦点左右滑动切换到主线任务选项", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                        }
                        else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                        {
                            PlatformAdaptManage.GetInstance.PlayTextSound("请把焦点左右滑动切换到主线任务选项", PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                        }
                    },
                ScreenArea.Screen_PartI, null, op, GesturesElementControl.GEC_NONE);
            }
        }
        else
        {
            this.CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
                {
                    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                    {
                        cb.SoundString = name;
                    }
                    else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                    {
                        Destroy(this.gameObject);
                        if (action != null)
                        {
                            action();
                        }
                    }
                },
                ScreenArea.Screen_PartI, null, op, GesturesElementControl.GEC_NONE);
        }
    }

    /// <summary>
    /// Clears the shared flag before the callback, so the callback sees IsDialoging as false.
    /// </summary>
    public override void Destroy()
    {
        IsDialoging = false;
        if (DestroyCallback != null)
        {
            DestroyCallback();
        }
    }
}
