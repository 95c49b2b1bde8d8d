/*
 * Bundles an integer index, an ActionCallBackUpdate value and a GesturesDirection value into one
 * mutable struct. The constructor sets all three fields, and each property reads or writes its
 * backing field without any checks.
 */
using System;
using UnityEngine;

public struct DGCallbackParams
{
    public DGCallbackParams(int index, ActionCallBackUpdate type, GesturesDirection direction)   
    {
        this.index = index;
        this.type = type;
        this.direction = direction; 
    }
    /// <summary>
    /// 对象的唯一索引
    /// </summary>
    private int index;
    public int Index
    {
        get { return index; }
        set { index = value; }
    }
    private GesturesDirection direction;
    public GesturesDirection Direction
    {
        get { return direction; }
        set { direction = value; }
    }
    private ActionCallBackUpdate type;
    public ActionCallBackUpdate Type
    {
        get { return type; }
        set { type = value; }
    }
}
