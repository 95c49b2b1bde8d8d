/*
 * Runs a modal message dialog that shows and speaks a text, then offers up to a few option
 * buttons, each also reachable through a gesture menu element. SetType decides whether the dialog
 * may be dismissed: types 1 and 2 hide the close button and ignore FingerDown, and type 2 also
 * keeps the dialog open when an option is chosen. SetContent sets the text that the content
 * element in Awake speaks. Options and timers can be added after Awake; the timers run as
 * coroutines on this object, so destroying the dialog stops them.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MakeSelectLayer : GameBase {
    /// <summary>
    /// Dialog types for SetType; AFFIRM (1) must be answered by one of its options.
    /// </summary>
    public enum MakeSelectLayerType : byte
    {
        AFFIRM = 1,
    }

    [SerializeField]
    private Button closeBtn;
    [SerializeField]
    private Text contentText;
    [SerializeField]
    private GameObject option;
    private string ttsText;
    public Action DestroyCallback;
    /// <summary>
    /// Raw value from SetType; besides AFFIRM (1), the value 2 is tested directly.
    /// </summary>
    private byte type;
    private void Awake()
    {
        closeBtn.onClick.AddListener(() => {
            // Destroy is deferred to the end of the frame, so DestroyCallback still runs while the
            // object exists.
            Destroy(gameObject);
            DestroyCallback?.Invoke();
        });
        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = ttsText;
            } else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                PlatformAdaptManage.GetInstance.PlayTextSound(ttsText, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
        }, ScreenArea.Screen_PartI, null, contentText.transform.parent);
        // Puts the speech focus on the content element first.
        SetCurrentSound(0, 0, ScreenArea.Screen_PartI);
    }

    public void SetType(byte type) {
        this.type = type;
        if(type == 1 || type == 2) {
            closeBtn.gameObject.SetActive(false);
        }
    }

    public void SetContent(string content, string encontent = null) {
        // English text is used only when English is enabled and an English string was given;
        // otherwise the default content stays.
        content = PlatformAdaptManage.GetInstance.UseEnglish && !string.IsNullOrEmpty(encontent) ? encontent : content;
        contentText.text = content;
        // The spoken text is derived from content through GlobalMethod, so rich text or symbols in
        // the label are not read out verbatim.
        ttsText = GlobalMethod.GetRichTextString(GlobalMethod.ReplaceSymbol(content));
        PlatformAdaptManage.GetInstance.PlayTextSound(ttsText, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
    }

    public void SetOverTimer(float time, UnityEngine.Events.UnityAction action) {
        StartCoroutine(OverTimer(time, action));
    }
    
    IEnumerator OverTimer(float time, UnityEngine.Events.UnityAction action) {
        yield return new WaitForSeconds(time);
        action?.Invoke();
        // The action runs before the dialog is destroyed.
        Destroy(gameObject);
    }

    public void AddOption(string name, UnityEngine.Events.UnityAction action = null, int autoClickTime = 0, string enname = null) {
        // The chosen name is the one captured for both the label and the spoken element below.
        name = PlatformAdaptManage.GetInstance.UseEnglish && !string.IsNullOrEmpty(enname) ? enname : name;
        var buttonGroup = transform.Find("Bg/OptionRoot");
        buttonGroup.gameObject.SetActive(true);
        Transform go = option.transform;
        // The template option is used as the first button; buttonGroup was just activated, so the
        // template's own active flag decides this branch.
        if (!option.gameObject.activeInHierarchy) {
            option.SetActive(true);
            go.Find("Text").GetComponent<Text>().text = name;
            if(type != 2) {
                go.GetComponent<Button>().onClick.AddListener(() => {
                    Destroy(gameObject);
                });
            }
            if(action != null) {
                go.GetComponent<Button>().onClick.AddListener(action);
            }
        } else {
            // Spacing shrinks as options are added: a child count of 1 gives 120, 2 gives 20 and 3
            // gives 5. With 4 or more children the call returns before cloning, so no button,
            // gesture element or auto-click is added.
            if (buttonGroup.childCount == 1) {
                buttonGroup.GetComponent<HorizontalLayoutGroup>().spacing = 120;
            } else if (buttonGroup.childCount == 2) {
                buttonGroup.GetComponent<HorizontalLayoutGroup>().spacing = 20;
            } else if (buttonGroup.childCount == 3) {
                buttonGroup.GetComponent<HorizontalLayoutGroup>().spacing = 5;
            } else {
                return;
            }

            go = UnityEngine.Object.Instantiate(option, option.transform.parent).transform;
            go.Find("Text").GetComponent<Text>().text = name;
            // The clone's runtime listeners are cleared before its own close and action listeners
            // are added.
            go.GetComponent<Button>().onClick.RemoveAllListeners();
            if(type != 2) {
                go.GetComponent<Button>().onClick.AddListener(() => {
                    Destroy(gameObject);
                });
            }
            if(action != null) {
                go.GetComponent<Button>().onClick.AddListener(action);
            }
        }

        CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => {
            if(cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText) {
                cb.SoundString = name;
            } else if(cb.UpdateType == ActionCallBackUpdate.Update_cb_function) {
                // Mirrors the button: the dialog closes first, unless it is type 2, and then the
                // action runs.
                if(type != 2) {
                    Destroy(gameObject);
                }
                if (action != null) {
                    action();
                }
            }
        }, ScreenArea.Screen_PartI, null, go);

        // Auto-click only invokes the action; it does not close the dialog the way a real click
        // does.
        if (autoClickTime > 0) {
            StartCoroutine(WaitForAutoAction(action, autoClickTime));
        }
    }

    IEnumerator WaitForAutoAction(UnityEngine.Events.UnityAction action, int autoClickTime) {
        yield return new WaitForSeconds(autoClickTime);
        action?.Invoke();
    }

    public override void FingerDown(int nFingerClick, int nID) {
        // Dialogs of types 1 and 2 can only be answered through their options.
        if(type == 1 || type == 2) {
            return;
        }
        base.FingerDown(nFingerClick, nID);
        DestroyCallback?.Invoke();
    }
}
