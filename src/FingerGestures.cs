/*
 * Maps one-, two- and three-finger swipe gestures onto menu navigation across one or two screen
 * regions, each held by a ScreenGestures object in screenList. The constructor chooses the split
 * and records the region count in ScreenNum. Each gesture handler plays a system sound and
 * forwards the gesture to a region's navigation call. The "II" handlers and the element-management
 * methods first pass the requested area through ScreenDistinguish, so in single-region mode every
 * request lands on the first region. Two- and three-finger up gestures act outside the menu: one
 * opens the chat layer and the other toggles rendering.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    /// <summary>
    /// Static, so one flag is shared by every instance; the methods shown here expose it but never
    /// read it.
    /// </summary>
    public static bool SlideGesturesEnable { get; set; }

    /// <summary>
    /// Read from the platform manager on each access rather than stored on this object.
    /// </summary>
    protected bool UseEnglish
    {
        get
        {
            return PlatformAdaptManage.GetInstance.UseEnglish;
        }
    }

    /// <summary>
    /// Region count written by the split methods. ScreenDistinguish decides which list indices can
    /// be reached from this value, so it has to match the number of entries in screenList.
    /// </summary>
    public int ScreenNum { get; set; }

    /// <summary>
    /// The parameterless constructor uses the single-region layout.
    /// </summary>
    public FingerGestures() : this(ScreenAreaSpiltType.SAAT_One)
    {
    }

    public FingerGestures(ScreenAreaSpiltType type)
    {
        // The list is created before splitting because both split methods clear it and add to it.
        // For a type other than SAAT_One or SAAT_Two, the list stays empty and ScreenNum stays 0,
        // so no region exists to index.
        this.screenList = new List<ScreenGestures>();
        if (type == ScreenAreaSpiltType.SAAT_Two)
        {
            this.SpiltScreenTwoRegion();
            return;
        }
        if (type == ScreenAreaSpiltType.SAAT_One)
        {
            this.SpiltScreenOneRegion();
        }
    }


    /// <summary>
    /// Replaces any existing regions with two new ones and sets ScreenNum to 2, which makes
    /// ScreenDistinguish return requested areas unchanged.
    /// </summary>
    private void SpiltScreenTwoRegion()
    {
        this.screenList.Clear();
        int width = Screen.width;
        int height = Screen.height / 2;
        ScreenGestures item = new ScreenGestures();
        ScreenGestures item2 = new ScreenGestures();
        this.screenList.Add(item);
        this.screenList.Add(item2);
        this.ScreenNum = 2;
    }

    /// <summary>
    /// Replaces any existing regions with a single one and sets ScreenNum to 1, so every area maps
    /// onto it.
    /// </summary>
    private void SpiltScreenOneRegion()
    {
        this.screenList.Clear();
        int width = Screen.width;
        int height = Screen.height;
        ScreenGestures item = new ScreenGestures();
        this.screenList.Add(item);
        this.ScreenNum = 1;
    }

    /// <summary>
    /// With two regions, the requested area is returned as is. With one region, or any other count,
    /// every request becomes Screen_PartI. For example, with ScreenNum 1 and area Screen_PartII,
    /// the result is Screen_PartI, so a second-region gesture drives the only region.
    /// </summary>
    protected ScreenArea ScreenDistinguish(ScreenArea area)
    {
        switch (this.ScreenNum)
        {
            case 1:
                return ScreenArea.Screen_PartI;
            case 2:
                return area;
            default:
                return ScreenArea.Screen_PartI;
        }
    }

    /// <summary>
    /// One-finger handlers address screenList[0] directly, with no area mapping. The sound plays
    /// before the navigation step.
    /// </summary>
    public virtual void FingerRight(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/right_select", false, null, 0, null, null, false);
        this.screenList[0].ExecuteNextAction();
    }

    public virtual void FingerLeft(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/left_select", false, null, 0, null, null, false);
        this.screenList[0].ExecutePreAction();
    }

    public virtual void FingerUp(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/click", false, null, 0, null, null, false);
        this.screenList[0].TriggerClickEvent();
    }

    public virtual void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back", false, null, 0, null, null, false);
        this.screenList[0].TriggerReturnEvent();
    }

    public virtual void FingerRightII(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/right_select", false, null, 0, null, null, false);
        // Targets the second region when the screen is split and falls back to the first
        // otherwise. The enum's integer value is used directly as the list index.
        ScreenArea screenArea = this.ScreenDistinguish(ScreenArea.Screen_PartII);
        this.screenList[(int)screenArea].ExecuteNextAction();
    }

    public virtual void FingerLeftII(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/left_select", false, null, 0, null, null, false);
        ScreenArea screenArea = this.ScreenDistinguish(ScreenArea.Screen_PartII);
        this.screenList[(int)screenArea].ExecutePreAction();
    }

    public virtual void FingerUpII(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/click", false, null, 0, null, null, false);
        ScreenArea screenArea = this.ScreenDistinguish(ScreenArea.Screen_PartII);
        this.screenList[(int)screenArea].TriggerClickEvent();
    }

    public virtual void FingerDownII(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back", false, null, 0, null, null, false);
        ScreenArea screenArea = this.ScreenDistinguish(ScreenArea.Screen_PartII);
        // In single-region mode the mapped area is Screen_PartI, so this delegates to FingerDown.
        // FingerDown plays the back sound itself and triggers return on the first region.
        if (screenArea == ScreenArea.Screen_PartI)
        {
            this.FingerDown(nFingerClick, nID);
            return;
        }
        this.screenList[(int)screenArea].TriggerReturnEvent();
    }

    /// <summary>
    /// Two-finger horizontal swipes call the skip methods on the first region instead of the
    /// single-step next and previous actions.
    /// </summary>
    public virtual void TwoFingersRight(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/switch", false, null, 0, null, null, false);
        this.screenList[0].SkipToNextItems();
    }

    public virtual void TwoFingersLeft(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/switch", false, null, 0, null, null, false);
        this.screenList[0].SkipToPreItems();
    }

    public virtual void TwoFingersUp(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/click", false, null, 0, null, null, false);
        // Returns right after the sound when no environment instance exists. Otherwise the chat
        // layer is looked up by path under the environment on every call and is opened only when
        // that child is found.
        if (GameEnvironment.GetInstance == null)
        {
            return;
        }
        Transform transform = GameEnvironment.GetInstance.transform.Find("NormalLayer/ChatJy");
        if (transform != null)
        {
            transform.GetComponent<ChatJyLayer>().ShowChatLayer(ChatJyLayer.ChatChannelEnum.none);
        }
    }

    /// <summary>
    /// Gives sound feedback only; no navigation or event is triggered.
    /// </summary>
    public virtual void TwoFingersDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back", false, null, 0, null, null, false);
    }

    public virtual void TwoFingersRightII(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/switch", false, null, 0, null, null, false);
        ScreenArea screenArea = this.ScreenDistinguish(ScreenArea.Screen_PartII);
        this.screenList[(int)screenArea].SkipToNextItems();
    }

    public virtual void TwoFingersLeftII(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/switch", false, null, 0, null, null, false);
        ScreenArea screenArea = this.ScreenDistinguish(ScreenArea.Screen_PartII);
        this.screenList[(int)screenArea].SkipToPreItems();
    }

    /// <summary>
    /// Behaves the same as TwoFingersUp: the chat layer belongs to no region, so no area mapping is
    /// done.
    /// </summary>
    public virtual void TwoFingersUpII(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/click", false, null, 0, null, null, false);
        if (GameEnvironment.GetInstance == null)
        {
            return;
        }
        Transform transform = GameEnvironment.GetInstance.transform.Find("NormalLayer/ChatJy");
        if (transform != null)
        {
            transform.GetComponent<ChatJyLayer>().ShowChatLayer(ChatJyLayer.ChatChannelEnum.none);
        }
    }

    /// <summary>
    /// Sound only, the same as TwoFingersDown.
    /// </summary>
    public virtual void TwoFingersDownII(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back", false, null, 0, null, null, false);
    }

    /// <summary>
    /// Three-finger horizontal swipes jump the first region straight to its last or first item and
    /// play the edge sound.
    /// </summary>
    public virtual void ThreeFingersRight(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/edge", false, null, 0, null, null, false);
        this.screenList[0].SkipToEndItem();
    }

    public virtual void ThreeFingersLeft(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/edge", false, null, 0, null, null, false);
        this.screenList[0].SkipToFirstItem();
    }

    /// <summary>
    /// Toggles rendering for the whole game, whichever region the gesture came from.
    /// </summary>
    public virtual void ThreeFingersUp(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/click", false, null, 0, null, null, false);
        this.SetGraphicsEnable();
    }

    /// <summary>
    /// Plays a click with no action.
    /// </summary>
    public virtual void ThreeFingersDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/click", false, null, 0, null, null, false);
    }

    /// <summary>
    /// Unlike the other handlers, these two play the edge sound after the jump instead of before
    /// it.
    /// </summary>
    public virtual void ThreeFingersRightII(int nFingerClick, int nID)
    {
        ScreenArea screenArea = this.ScreenDistinguish(ScreenArea.Screen_PartII);
        this.screenList[(int)screenArea].SkipToEndItem();
        AudioManager.PlayAudio("Sound/System/edge", false, null, 0, null, null, false);
    }

    public virtual void ThreeFingersLeftII(int nFingerClick, int nID)
    {
        ScreenArea screenArea = this.ScreenDistinguish(ScreenArea.Screen_PartII);
        this.screenList[(int)screenArea].SkipToFirstItem();
        AudioManager.PlayAudio("Sound/System/edge", false, null, 0, null, null, false);
    }

    public virtual void ThreeFingersUpII(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/click", false, null, 0, null, null, false);
        this.SetGraphicsEnable();
    }

    public virtual void ThreeFingersDownII(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/click", false, null, 0, null, null, false);
    }

    /// <summary>
    /// Flips the stored preference first, then reads the new value back, so every camera below gets
    /// the same state and the message matches it. For example, if GraphicsEnable was true, it
    /// becomes false: the "turned off" message appears, the cameras are disabled and BlackMask is
    /// shown.
    /// </summary>
    public void SetGraphicsEnable()
    {
        GamePrefs.GraphicsEnable = !GamePrefs.GraphicsEnable;
        bool graphicsEnable = GamePrefs.GraphicsEnable;
        if (graphicsEnable)
        {
            GameBase.Msg("图像显示已打开", "Image display is turned on", true);
        }
        else
        {
            GameBase.Msg("图像显示已关闭", "Image display is turned off", true);
        }
        GameEnvironment getInstance = GameEnvironment.GetInstance;
        if (getInstance != null)
        {
            // When the Login scene layer is present, it applies the change itself. The
            // environment's MainCamera and BlackMask are changed here only when that layer is
            // absent.
            LoginLayer sceneLayerController = getInstance.GetSceneLayerController<LoginLayer>("Login");
            if (sceneLayerController != null)
            {
                sceneLayerController.SetGraphicsEnable(graphicsEnable);
            }
            else
            {
                Transform transform = getInstance.transform.Find("MainCamera");
                if (transform != null)
                {
                    transform.GetComponent<Camera>().enabled = graphicsEnable;
                }
                // The mask is the inverse of the cameras: it is active while graphics are off,
                // covering the view.
                getInstance.transform.Find("BlackMask").gameObject.SetActive(!graphicsEnable);
            }
        }
        // The battle scene is found by tag. Its main camera and that camera's child Camera are
        // both switched to the same state.
        GameObject gameObject = GameObject.FindWithTag("3DRootBattle");
        if (gameObject != null)
        {
            Transform transform2 = gameObject.transform.Find("MainCamera");
            if (transform2 != null)
            {
                Camera component = transform2.GetComponent<Camera>();
                component.enabled = graphicsEnable;
                component.transform.Find("Camera").GetComponent<Camera>().enabled = graphicsEnable;
            }
        }
        // The role controller's own camera is switched too when the controller and its Camera
        // child exist.
        RoleController getInstance2 = RoleController.GetInstance;
        if (getInstance2 != null)
        {
            Transform transform3 = getInstance2.transform.Find("Camera");
            if (transform3 != null)
            {
                transform3.GetComponent<Camera>().enabled = graphicsEnable;
            }
        }
    }

    /// <summary>
    /// Every element-management method maps the area first, so in single-region mode any area
    /// targets the first region. The region's return value is passed back unchanged.
    /// </summary>
    public int AddElement(ScreenElement Elem, int nElemId, GesturesComponentType ComponentType, ScreenArea area)
    {
        area = this.ScreenDistinguish(area);
        return this.screenList[(int)area].AddScreenElement(nElemId, Elem, ComponentType);
    }

    public int InsertElement(int pos, ScreenElement Elem, int nElemId, GesturesComponentType ComponentType, ScreenArea area)
    {
        area = this.ScreenDistinguish(area);
        return this.screenList[(int)area].InsertScreenElement(pos, nElemId, Elem, ComponentType);
    }

    public int DelElement(int nElemId, ScreenArea area = ScreenArea.Screen_PartI)
    {
        area = this.ScreenDistinguish(area);
        // Starts at -1 and is passed by ref, so it stays -1 unless DelSreenElement assigns it.
        int result = -1;
        this.screenList[(int)area].DelSreenElement(nElemId, ref result, null);
        return result;
    }

    public int DelElementByPos(int elemId, int nPos, ScreenArea area)
    {
        area = this.ScreenDistinguish(area);
        // Uses the same -1 default through ref as DelElement; the region call may overwrite it.
        int result = -1;
        this.screenList[(int)area].DelPosElement(elemId, nPos, ref result, null);
        return result;
    }

    public void DelAllElement(ScreenArea area)
    {
        area = this.ScreenDistinguish(area);
        this.screenList[(int)area].DelAllElement();
    }

    public void DelAllChildElement(int elemId, ScreenArea area = ScreenArea.Screen_PartI)
    {
        area = this.ScreenDistinguish(area);
        this.screenList[(int)area].DelAllChildElement(elemId, null);
    }


    /// <summary>
    /// Private counterpart of TriggerClickEvent with the same area mapping.
    /// </summary>
    private void TriggerEvent(ScreenArea area)
    {
        area = this.ScreenDistinguish(area);
        this.screenList[(int)area].TriggerClickEvent();
    }

    public bool SetCurrentSound(int parentElemId, int nIndex, ScreenArea area = ScreenArea.Screen_PartI)
    {
        area = this.ScreenDistinguish(area);
        // The range check only matters in two-region mode, where ScreenDistinguish passes any
        // value through. Any area other than the two parts returns false without touching the
        // list.
        return (area == ScreenArea.Screen_PartI || area == ScreenArea.Screen_PartII) && this.screenList[(int)area].ResetCurIndex(parentElemId, nIndex);
    }

    public int GetCurrentSound(int parentElemId, ScreenArea area = ScreenArea.Screen_PartI)
    {
        // Returns 0 for an area outside the two parts instead of indexing the list.
        area = this.ScreenDistinguish(area);
        if (area == ScreenArea.Screen_PartI || area == ScreenArea.Screen_PartII)
        {
            return this.screenList[(int)area].GetCurIndex(parentElemId);
        }
        return 0;
    }

    public string GetCurrentSoundString(ScreenArea area)
    {
        // Returns an empty string for an area outside the two parts.
        area = this.ScreenDistinguish(area);
        if (area == ScreenArea.Screen_PartI || area == ScreenArea.Screen_PartII)
        {
            return this.screenList[(int)area].GetSoundString();
        }
        return "";
    }

    /// <summary>
    /// The region's own dump is bracketed by two Debug.Log banners so it stands out in the console.
    /// </summary>
    public void PrintMenuDetail(ScreenArea area)
    {
        area = this.ScreenDistinguish(area);
        Debug.Log("\n\n\n***************************** print menu detail ************************\n");
        this.screenList[(int)area].PrintMenuDetail(null, 0);
        Debug.Log("\n\n****************************** finish ************************************\n\n\n\n");
    }

    /// <summary>
    /// Area-based versions of the gesture actions. Unlike the gesture handlers, they play no sound,
    /// so callers can drive navigation without touch input.
    /// </summary>
    public void ExecuteNextAction(ScreenArea area)
    {
        area = this.ScreenDistinguish(area);
        this.screenList[(int)area].ExecuteNextAction();
    }

    public void ExecutePreAction(ScreenArea area)
    {
        area = this.ScreenDistinguish(area);
        this.screenList[(int)area].ExecutePreAction();
    }

    public void TriggerClickEvent(ScreenArea area)
    {
        area = this.ScreenDistinguish(area);
        this.screenList[(int)area].TriggerClickEvent();
    }

    public void TriggerReturnEvent(ScreenArea area)
    {
        area = this.ScreenDistinguish(area);
        this.screenList[(int)area].TriggerReturnEvent();
    }

    /// <summary>
    /// The defaults (index -1, the first region and autoSpeak true) are forwarded to the region
    /// unchanged. An area outside the two parts returns -1.
    /// </summary>
    public int JumpToLayer(int parentElemId, int nIndex = -1, ScreenArea area = ScreenArea.Screen_PartI, bool autoSpeak = true)
    {
        area = this.ScreenDistinguish(area);
        if (area == ScreenArea.Screen_PartI || area == ScreenArea.Screen_PartII)
        {
            return this.screenList[(int)area].JumpToLayer(parentElemId, nIndex, autoSpeak);
        }
        return -1;
    }

    /// <summary>
    /// Forwards to the mapped region with no range check on the area.
    /// </summary>
    public void NoJump(ScreenArea area = ScreenArea.Screen_PartI)
    {
        area = this.ScreenDistinguish(area);
        this.screenList[(int)area].NoJump();
    }

    /// <summary>
    /// Returns false for an area outside the two parts; otherwise returns the region's own answer.
    /// </summary>
    public bool IsMainMenu(ScreenArea area = ScreenArea.Screen_PartI)
    {
        area = this.ScreenDistinguish(area);
        return (area == ScreenArea.Screen_PartI || area == ScreenArea.Screen_PartII) && this.screenList[(int)area].IsMainMenu();
    }

    /// <summary>
    /// Uses the same guard as IsMainMenu: an area outside the two parts returns false without
    /// querying a region.
    /// </summary>
    public bool IsFocusBelongToParent(int MenuId, ScreenArea area = ScreenArea.Screen_PartI)
    {
        area = this.ScreenDistinguish(area);
        return (area == ScreenArea.Screen_PartI || area == ScreenArea.Screen_PartII) && this.screenList[(int)area].IsFocusBelongToParent(MenuId);
    }

    /// <summary>
    /// Returns null for an area outside the two parts, so callers have to handle a missing element.
    /// </summary>
    public ScreenElement GetCurElem(ScreenArea area = ScreenArea.Screen_PartI)
    {
        area = this.ScreenDistinguish(area);
        if (area == ScreenArea.Screen_PartI || area == ScreenArea.Screen_PartII)
        {
            return this.screenList[(int)area].GetCurElement();
        }
        return null;
    }


    /// <summary>
    /// Does nothing, not even the click sound, while gestures are disabled. Otherwise it flips
    /// TouchEnable, keeps GamePrefs.IsTouchTts equal to it, and shows the matching message. For
    /// example, with TouchEnable true, both become false and "turned off" appears.
    /// </summary>
    public void SetTouchEnable()
    {
        if (!GesturesBaseLayer.GestureEnable)
        {
            return;
        }
        AudioManager.PlayAudio("Sound/System/click", false, null, 0, null, null, false);
        if (GesturesBaseLayer.TouchEnable)
        {
            GesturesBaseLayer.TouchEnable = false;
            GamePrefs.IsTouchTts = false;
            GameBase.Msg("鼠标朗读已关闭", "Mouse reading is turned off", true);
        }
        else
        {
            GesturesBaseLayer.TouchEnable = true;
            GamePrefs.IsTouchTts = true;
            GameBase.Msg("鼠标朗读已开启", "Mouse reading is turned on", true);
        }
    }

    /// <summary>
    /// One ScreenGestures per region, indexed by the integer value of ScreenArea. Only the split
    /// methods fill it, and each clears it first.
    /// </summary>
    protected List<ScreenGestures> screenList;
}
