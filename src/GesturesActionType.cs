/// <summary>
/// What focusing an element does: speak its fixed text, run its callback, or ask the callback for
/// the text first and fall back to the fixed text (ScreenGestures.ExecuteNextAction).
/// </summary>
public enum GesturesActionType
{
    AT_SOUNDTEXT,
    AT_ACTION,
    AT_CALLBACKTEXT,
}

/// <summary>
/// Why an element's callback runs: focus only, asked for its spoken text (it fills SoundString),
/// activated (Return / swipe up), or left (Backspace / swipe down).
/// </summary>
public enum ActionCallBackUpdate
{
    Update_cb_None,
    Update_cb_SoundText,
    Update_cb_function,
    Update_cb_DownAction,
}

/// <summary>
/// Per-element navigation flags. ScreenGestures tests GEC_LR_SKIP as a bit: such elements (menu
/// holders without a control of their own) are stepped over by left/right moves.
/// </summary>
[System.Flags]
public enum GesturesElementControl
{
    GEC_NONE = 0,
    GEC_LR_SKIP = 1,
    /// <summary>
    /// The registration default; it carries no navigation behaviour.
    /// </summary>
    ElementControl_DragEnable = 2,
}

/// <summary>
/// Kind of menu node: a top-level item, an item under a parent menu, a dynamic list and the
/// cursor child a dynamic list moves over.
/// </summary>
public enum GesturesComponentType
{
    ComponentType_MainCommon,
    ComponentType_Common,
    ComponentType_Dynamic,
    ComponentType_Dynamic_Child,
}

/// <summary>
/// Direction of the move or action that ran a callback; 0 means none yet (GesturesCb).
/// </summary>
public enum GesturesDirection
{
    GD_RIGHT = 1,
    GD_LEFT = 2,
    GD_UP = 3,
    GD_DOWN = 4,
}

/// <summary>
/// Index passed to DynamicGestures.ExecuteDynamicAction. AI_DIR_Callback lies below -1, so the
/// list keeps its own cursor and the callback runs on the current item (-1 would run nothing).
/// </summary>
public enum GesturesActionIndex
{
    AI_DIR_Callback = -2,
}

/// <summary>
/// Audio ids (AudioManager.PlayAudio audioId) of navigation feedback sounds, kept apart from the
/// small ids the screens use for their own sounds.
/// </summary>
public enum SoundHierarchy : ushort
{
    System = 101,
    Button = 102,
}
