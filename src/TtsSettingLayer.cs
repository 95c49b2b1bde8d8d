/*
 * Provides a text-to-speech settings panel where voice library, volume, pitch, speed and the NVDA
 * preference are read from and saved to PlatformAdaptManage per TTS channel. Init builds the
 * library toggles, wires the channel toggles and then selects channel 0, and SetChannel reloads
 * every control from the stored values of the chosen channel. While it loads, SetChannel detaches
 * slider and toggle listeners so that loading neither saves nor speaks. User changes go through
 * the On...Changed handlers, which convert slider positions to stored units and speak the new
 * value. AddComponentTts mirrors the controls as gesture menu elements, and the finger handlers
 * either step the focused slider by one or pass the swipe on to the first screen list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TtsSettingLayer : GameBase
{
    #region 变量
    /// <summary>
    /// Cached singleton set in Init; every handler below uses it, so Init must run before any
    /// control or gesture fires.
    /// </summary>
    PlatformAdaptManage plat;
    #endregion

    #region 组件
    [SerializeField] Toggle nvdaTgl;
    [SerializeField] Slider volumeSlider;
    [SerializeField] Slider pitchSlider;
    [SerializeField] Slider speedSlider;
    [SerializeField] Button textReplacementBtn;
    #endregion
    /// <summary>
    /// Tokens fetched once for ETT_FIRST and shared by both channels; entry i corresponds to child
    /// i of the library content.
    /// </summary>
    List<string> libraryList;
    /// <summary>
    /// Passed to every PlatformAdaptManage read and write; only SetChannel changes it, so before
    /// the SetChannel(0) call at the end of Init it holds the enum's default value.
    /// </summary>
    PlatformAdaptManage.E_TTS_TYPE curChannel;
    /// <summary>
    /// Text spoken by the library gesture element; SetCurSelectLibrary rewrites it on each channel
    /// load.
    /// </summary>
    string curSelctLibrary = "音库选择，当前未选择";

    #region 生命周期
    public override void Init()
    {
        plat = PlatformAdaptManage.GetInstance;
        // Closing destroys the whole panel object, not just hides it.
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });

        //nvda
        nvdaTgl.isOn = PlatformAdaptManage.GetInstance.GetUseNvda(curChannel);
        // This listener is temporary: SetChannel(0) at the end of Init removes it and adds it
        // again after setting the toggle for the real channel.
        nvdaTgl.onValueChanged.AddListener(OnNvdaChanged);
        nvdaTgl.gameObject.SetActive(true);

        //library
        libraryList = plat.GetAllToken(PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST);
        Transform tContent = transform.Find("Bg/Library/Viewport/Content");
        // With a null or empty token list no items are filled and the template child keeps its
        // scene state.
        if (libraryList != null && libraryList.Count > 0)
        {
            for (int i = 0; i < libraryList.Count; i++)
            {
                Transform tItemTemplate = null;
                // The first token reuses the template child and later ones are cloned from it, so
                // child order matches list order, which SetCurSelectLibrary depends on.
                if (i == 0)
                {
                    tItemTemplate = tContent.GetChild(0);
                    tItemTemplate.gameObject.SetActive(true);
                }
                else
                {
                    tItemTemplate = Instantiate(tContent.GetChild(0), tContent);
                }
                tItemTemplate.Find("Label").GetComponent<Text>().text = libraryList[i];
                // A fresh copy per iteration gives each closure its own index instead of the loop
                // variable's final value.
                int index = i;
                tItemTemplate.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool isOn)
                {
                    // Only the switch-on edge saves, and it uses curChannel at click time, so a
                    // pick applies to whichever channel is currently shown.
                    if (isOn)
                    {
                        plat.SetToken(curChannel, libraryList[index]);
                    }
                });

            }
        }

        //channel
        Transform tChannel = transform.Find("Bg/Channel");
        // Child index i of Bg/Channel is passed to SetChannel, so child order decides the mapping:
        // 0 is common, 1 is chat.
        for (int i = 0; i < tChannel.childCount; i++)
        {
            int index = i;
            tChannel.GetChild(i).GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool isOn)
            {
                if (isOn)
                {
                    SetChannel(index);
                }
            });
        }
        // Loads the common channel's stored values into all controls; without it the sliders keep
        // their scene values.
        SetChannel(0);
    }


    #endregion
    #region 点击事件
    private void OnNvdaChanged(bool isOn)
    {
        PlatformAdaptManage.GetInstance.SetUseNvda(curChannel, isOn);
    }
    private void SetChannel(int channel)
    {
        // An index other than 0 or 1 leaves curChannel unchanged, but the controls are still
        // reloaded for it.
        switch (channel)
        {
            case 0:
                curChannel = PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST;
                break;
            case 1:
                curChannel = PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT;
                break;
        }
        SetCurSelectLibrary(plat.GetCurToken(curChannel));
        SetVolume(plat.GetPlayVolume(curChannel));
        SetPitch(plat.GetPlayPitch(curChannel));
        SetSpeed(plat.GetPlaySpeed(curChannel));

        // Listeners come off before the assignment so that loading the stored flag does not call
        // OnNvdaChanged and write it straight back.
        nvdaTgl.onValueChanged.RemoveAllListeners();
        nvdaTgl.isOn = PlatformAdaptManage.GetInstance.GetUseNvda(curChannel);
        nvdaTgl.onValueChanged.AddListener(OnNvdaChanged);
    }

    /// <summary>
    /// Looks up libraryName in libraryList and turns on the toggle at the same child index, then
    /// sets the spoken text; a name not in the list leaves every toggle as it is and sets the "none
    /// selected" text.
    /// </summary>
    private void SetCurSelectLibrary(string libraryName)
    {
        if (libraryList == null || libraryList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < libraryList.Count; i++)
        {
            if (libraryList[i].Equals(libraryName))
            {
                Toggle tgl = transform.Find("Bg/Library/Viewport/Content").GetChild(i).GetComponent<Toggle>();
                // Persistent listener 0 is switched off during the assignment and set back to
                // RuntimeOnly afterwards; the runtime listener added in Init still fires and
                // passes the same name to SetToken for curChannel.
                if (tgl.onValueChanged.GetPersistentEventCount() == 0)
                    tgl.isOn = true;
                else
                {
                    tgl.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.Off);
                    tgl.isOn = true;
                    tgl.onValueChanged.SetPersistentListenerState(0, UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                }

                if (PlatformAdaptManage.GetInstance.UseEnglish)
                    curSelctLibrary = "Voice library selection, current " + libraryName;
                else
                    curSelctLibrary = "音库选择，当前" + libraryName;
                return;
            }
        }
        if (PlatformAdaptManage.GetInstance.UseEnglish)
            curSelctLibrary = "Voice library selection, none selected";
        else
        curSelctLibrary = "音库选择，当前未选择";
    }

    private void OnVolumeChanged(float value)
    {
        // The cast applies to value before the multiply: slider position 7 stores 70.
        plat.SetPlayVolume((int)value * 10, curChannel);
        // The Chinese suffixes are null away from the ends and concatenate as nothing; at maxValue
        // the English text becomes the value followed by " Maximum".
        string level = volumeSlider.value <= volumeSlider.minValue ? "已最小" : null;
        string level2 = volumeSlider.value >= volumeSlider.maxValue ? "已最大" : null;
        string level3 = volumeSlider.value <= volumeSlider.minValue ? " Minimum" : "";
        string level4 = volumeSlider.value >= volumeSlider.maxValue ? " Maximum" : "";
        plat.PlayTextSound(UseEnglish ? value.ToString()+ level3 + level4 : value.ToString() + level + level2, curChannel, true);
    }
    private void OnPitchChanged(float value)
    {
        // Maps slider position to a stored pitch: 0 gives -10, 5 gives 0, 10 gives 10.
        plat.SetPlayPitch((int)value * 2 - 10, curChannel);
        string level = pitchSlider.value <= pitchSlider.minValue ? "已最小" : null;
        string level2 = pitchSlider.value >= pitchSlider.maxValue ? "已最大" : null;
        string level3 = pitchSlider.value <= pitchSlider.minValue ? " Minimum" : "";
        string level4 = pitchSlider.value >= pitchSlider.maxValue ? " Maximum" : "";
        plat.PlayTextSound(UseEnglish ? value.ToString()+ level3 + level4 : value.ToString() + level + level2, curChannel, true);
    }
    private void OnSpeedChanged(float value)
    {
        // Same scaling as volume: position 4 stores 40.
        plat.SetPlaySpeed((int)value * 10, curChannel);
        string level = speedSlider.value <= speedSlider.minValue ? "已最小" : null;
        string level2 = speedSlider.value >= speedSlider.maxValue ? "已最大" : null;
        string level3 = speedSlider.value <= speedSlider.minValue ? " Minimum" : "";
        string level4 = speedSlider.value >= speedSlider.maxValue ? " Maximum" : "";
        plat.PlayTextSound(UseEnglish ? value.ToString()+ level3 + level4 : value.ToString() + level + level2, curChannel, true);
    }
    /// <summary>
    /// Integer division truncates: a stored 75 shows as 7, and moving the slider then stores 70 or
    /// 80.
    /// </summary>
    private void SetVolume(int value)
    {
        // Detaching first keeps the load from triggering OnVolumeChanged, which would save and
        // speak.
        volumeSlider.onValueChanged.RemoveAllListeners();
        volumeSlider.value = value / 10;
        volumeSlider.onValueChanged.AddListener(OnVolumeChanged);
    }
    private void SetPitch(int value)
    {
        pitchSlider.onValueChanged.RemoveAllListeners();
        // Inverse of OnPitchChanged with truncation: stored 0 shows as 5, stored 3 shows as 6, and
        // moving from there stores even values only.
        pitchSlider.value = (value + 10) / 2;
        pitchSlider.onValueChanged.AddListener(OnPitchChanged);
    }
    private void SetSpeed(int value)
    {
        // Detached during the load for the same reason as in SetVolume.
        speedSlider.onValueChanged.RemoveAllListeners();
        speedSlider.value = value / 10;
        speedSlider.onValueChanged.AddListener(OnSpeedChanged);
    }

    #endregion
    /// <summary>
    /// Menu ids kept so FingerLeft and FingerRight can tell which slider menu holds the focus.
    /// </summary>
    int volumeMenuId;
    int pitchMenuId;
    int speedMenuId;
    #region FingerGestures
    public override void AddComponentTts()
    {
        // The channel element's text is produced on request from curChannel, so it always names
        // the channel currently loaded; an unmatched channel yields null.
        int channel = CreateMainMenuElement(string.Empty, string.Empty, GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                string str;
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    str = null;
                    switch (curChannel)
                    {
                        case PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST:
                            str = "Click to switch TTS channel. Current: Common Channel. Most TTS sounds play via this channel, independent of Chat Channel.";
                            break;
                        case PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT:
                            str = "Click to switch TTS channel. Current: Chat Channel. Chat messages and prompts play via this channel, independent of Common Channel.";
                            break;
                    }
                    cb.SoundString = str;
                }
                else
                {
                    str = null;
                    switch (curChannel)
                    {
                        case PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST:
                            str = "点击切换TTS频道，当前为通用频道，大多数tts语音都通过通用频道播放，与聊天频道的设置独立";
                            break;
                        case PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT:
                            str = "点击切换TTS频道，当前为聊天频道，聊天消息和部分提示消息通过聊天频道播放，与通用频道的设置独立";
                            break;
                    }
                    cb.SoundString = str;
                }
            }
        }, ScreenArea.Screen_PartI, null,
        transform.Find("Bg/Channel"), GesturesElementControl.GEC_NONE, null);
        // Child elements are bound to the toggles named normal and chat under Bg/Channel.
        CreateMenuElement(channel, "通用频道", "Common Channel",
            GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/Channel/normal").GetComponent<Toggle>(), GesturesElementControl.GEC_NONE);
        CreateMenuElement(channel, "聊天频道", "Chat Channel",
           GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/Channel/chat").GetComponent<Toggle>(), GesturesElementControl.GEC_NONE);

        Transform tContent = transform.Find("Bg/Library/Viewport/Content");
        // Speaks curSelctLibrary on request, so it reflects the last SetCurSelectLibrary call.
        int library = CreateMainMenuElement(string.Empty, string.Empty,
            GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    cb.SoundString = curSelctLibrary;
                }
            }
        , ScreenArea.Screen_PartI, null, tContent, GesturesElementControl.GEC_NONE);
        // Enumerates whatever children exist now, so the clones Init creates only get elements if
        // Init has run first; each item's Label text becomes the Chinese name and the English name
        // is left empty.
        for (int i = 0; i < tContent.childCount; i++)
        {
            Toggle item = tContent.GetChild(i).GetComponent<Toggle>();
            CreateMenuElement(library, item.transform.Find("Label")
                .GetComponent<Text>().text, "",
                GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, item, GesturesElementControl.GEC_NONE);
        }

        // Each slider gets its own main menu so focus inside it can be detected by id.
        volumeMenuId = CreateMainMenuElement("音量", "Volume",
            GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, volumeSlider, GesturesElementControl.GEC_NONE);        
        pitchMenuId = CreateMainMenuElement("音高", "Pitch",
            GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, pitchSlider, GesturesElementControl.GEC_NONE);
        speedMenuId = CreateMainMenuElement("语速", "Speed",
            GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, speedSlider, GesturesElementControl.GEC_NONE);

        // The handle element speaks the current slider value and the swipe instructions when it is
        // activated.
        CreateMenuElement(volumeMenuId, "", "",
            GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound("您正在设置TTS音量，当前" + volumeSlider.value.ToString()
                        + "，左滑减小，右滑增大",
                      "Setting TTS volume. Current " + volumeSlider.value.ToString() + ", slide left to decrease, right to increase");
                }
            }
            , ScreenArea.Screen_PartI, null, volumeSlider.transform.Find("Handle Slide Area/Handle"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(pitchMenuId, "", "",
           GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
           {
               if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
               {
                   PlatformAdaptManage.GetInstance.PlayTextSound("您正在设置TTS音高，当前" + pitchSlider.value.ToString()
                       + "，左减小，右增大",
                     "Setting TTS pitch. Current " + pitchSlider.value.ToString() + ", left to decrease, right to increase");
               }
           }
            , ScreenArea.Screen_PartI, null, pitchSlider.transform.Find("Handle Slide Area/Handle"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(speedMenuId, "", "",
            GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound("您正在设置TTS语速，当前" + speedSlider.value.ToString()
                        + "，左减小，右增大",
                      "Setting TTS speed. Current " + speedSlider.value.ToString() + ", left to decrease, right to increase");
                }
            }
            , ScreenArea.Screen_PartI, null, speedSlider.transform.Find("Handle Slide Area/Handle"), GesturesElementControl.GEC_NONE);
        // The NVDA toggle gets its own main menu entry.
        CreateMainMenuElement("优先使用NVDA", "Prioritize NVDA",
            GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, nvdaTgl, GesturesElementControl.GEC_NONE);
    }

    /// <summary>
    /// When focus is inside a slider menu, a left swipe lowers that slider by one; Slider clamps to
    /// its range, and the change fires the On...Changed handler that SetChannel attached, which
    /// saves and speaks.
    /// </summary>
    public override void FingerLeft(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/left_select");
        if (IsFocusBelongToParent(volumeMenuId, ScreenArea.Screen_PartI))
        {
            volumeSlider.value -= 1;
            GestureGameSelect.CreateSelect(volumeSlider.transform.Find("Handle Slide Area/Handle"));
            return;
        }
        else if (IsFocusBelongToParent(pitchMenuId, ScreenArea.Screen_PartI))
        {
            pitchSlider.value -= 1;
            GestureGameSelect.CreateSelect(pitchSlider.transform.Find("Handle Slide Area/Handle"));
            return;
        }
        else if (IsFocusBelongToParent(speedMenuId, ScreenArea.Screen_PartI))
        {
            speedSlider.value -= 1;
            GestureGameSelect.CreateSelect(speedSlider.transform.Find("Handle Slide Area/Handle"));
            return;
        }
        // Outside the slider menus the swipe goes to the previous action of the first screen list.
        screenList[0].ExecutePreAction();
    }

    /// <summary>
    /// Mirror of FingerLeft: raises the focused slider by one, otherwise moves to the next action.
    /// </summary>
    public override void FingerRight(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/right_select");
        if (IsFocusBelongToParent(volumeMenuId, ScreenArea.Screen_PartI))
        {
            volumeSlider.value += 1;
            GestureGameSelect.CreateSelect(volumeSlider.transform.Find("Handle Slide Area/Handle"));
            return;
        }
        else if (IsFocusBelongToParent(pitchMenuId, ScreenArea.Screen_PartI))
        {
            pitchSlider.value += 1;
            GestureGameSelect.CreateSelect(pitchSlider.transform.Find("Handle Slide Area/Handle"));
            return;
        }
        else if (IsFocusBelongToParent(speedMenuId, ScreenArea.Screen_PartI))
        {
            speedSlider.value += 1;
            GestureGameSelect.CreateSelect(speedSlider.transform.Find("Handle Slide Area/Handle"));
            return;
        }
        screenList[0].ExecuteNextAction();
    }

    /// <summary>
    /// Left swipes in the second area behave exactly like the primary left swipe.
    /// </summary>
    public override void FingerLeftII(int nFingerClick, int nID)
    {
        FingerLeft(nFingerClick, nID);
    }

    /// <summary>
    /// Right swipes in the second area reuse FingerRight.
    /// </summary>
    public override void FingerRightII(int nFingerClick, int nID)
    {
        FingerRight(nFingerClick, nID);
    }
    #endregion
}
