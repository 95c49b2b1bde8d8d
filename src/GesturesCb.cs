/*
 * Carries the data passed to a ScreenElement gesture callback. The callback receives it by ref, so
 * writes to settable fields such as SoundString, SoundIndex and UpdateType reach the caller.
 */
using UnityEngine;


public struct GesturesCb
{
    public GesturesCb(GesturesActionType actionType, ref object objRef, Object UIObject)
    {
        this.ActionType = actionType;
        this.UpdateType = ActionCallBackUpdate.Update_cb_None;
        // The defaults are update type None and sound index -1, with Direction and ElemCtrl at
        // their enum's zero value.
        this.SoundIndex = -1;
        this.GetCbObject = objRef;
        this.SoundString = null;
        this.UIObject = UIObject;
        this.Direction = (GesturesDirection)0;
        this.ElemCtrl = 0;
    }
    public GesturesActionType ActionType { get;}
    /// <summary>
    /// 回调更新的类型
    /// </summary>
    public ActionCallBackUpdate UpdateType { get; set; }
    /// <summary>
    /// 播放音效的索引
    /// </summary>
    public int SoundIndex { get; set; }
    /// <summary>
    /// Get回调过来按钮对象
    /// </summary>
    public object GetCbObject { get; }
    /// <summary>
    /// 播放音效的字符串
    /// </summary>
    public string SoundString { get; set; }
    /// <summary>
    /// 非Layout回调绑定的按钮对象
    /// </summary>
    public Object UIObject { get; set; }
    public GesturesDirection Direction { get; set; }
    public GesturesElementControl ElemCtrl { get; set; }
}
