/*
 * Defines the gesture menu tree. MenuBaseLayer nodes hold child ScreenElements and a parent,
 * ScreenElement adds callback data, spoken texts and optional dynamic-list navigation, and
 * MenuLayer tracks the focused element and drives the highlight when it changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuBaseLayer
{
    public int nCurSound = -1;
    public List<ScreenElement> menuElementList;
    public ScreenElement parentNode = null;
    public MenuBaseLayer()
    {
        menuElementList = new List<ScreenElement>();
    }
}
public class ScreenElement : MenuBaseLayer
{
    private static int ELEMENT_ID_IDENTITY = 15000000;
    private static int ElmentId = ELEMENT_ID_IDENTITY;
    public int GetElmentID { get; private set; }
    public delegate void GesturesCallBack(ref GesturesCb cb);
    public GesturesCallBack cb;
    public  GesturesCb cbObject;
    public GesturesComponentType ComponentType { get; set; }
    /// <summary>
    /// 播放的音效字符串
    /// </summary>
    public string SoundText { get; set; }
    /// <summary>
    /// 播放的详情字符串
    /// </summary>
    public string DetailText { get; set; }
    /// <summary>
    /// 动态布局的手势父类
    /// </summary>
    public DynamicGestures dynamicGestures;
    public void SetParentNode(ScreenElement ParentElem)
    {
        // Each call takes a new id from a shared counter that starts at 15000000. When the counter
        // reaches int.MaxValue it restarts, so the largest id ever issued is int.MaxValue - 1.
        ElmentId = ElmentId >= int.MaxValue ? ELEMENT_ID_IDENTITY : ElmentId;
        GetElmentID = ElmentId++;
        parentNode = ParentElem;
    }
}
class MenuLayer : MenuBaseLayer
{
    public MenuBaseLayer currentMenuLayer = null;
    private MenuBaseLayer curElem = null;
    public MenuBaseLayer dynamicElem = null;
    public bool bJumpToSkip;
    public MenuLayer() :base()
    {
        currentMenuLayer = null;
        curElem = null;
        dynamicElem = null;
        bJumpToSkip = false;
    }
    public MenuBaseLayer currentElem
    {
        get { return curElem; }
        // Deselect runs on the old element before Select runs on the new one, so the overlay ends
        // on the new control; assigning the same element deselects it and then selects it again.
        set
        {
            if (curElem != null)
            { GestureGameSelect.Deselect(curElem); }
                curElem = value;
            if (curElem != null)
            { GestureGameSelect.Select(curElem); }
        }
    }
}
