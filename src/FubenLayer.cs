/*
 * Base class for dungeon layers. Subclasses fill two id-to-action tables in Init, and callers run
 * those actions by id through CallStartAction and CallNormaltAction. Start sets the map id to 254
 * unless it is 201, 202 or 203, registers the layer on the fairyland, creates the tables and then
 * calls Init. Normal actions requested while the object is inactive are queued and replayed by
 * OnEnable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FubenLayer : MonoBehaviour
{
    // 开始副本执行的函数列表
    public Dictionary<ushort, Action> startActionList;
    // 一般副本物体激活执行的函数
    public Dictionary<ushort, Action> normalActionList;

    private List<ushort> taskList;

    void Awake()
    {
    }

    void OnDestroy()
    {
        Global.GetInstance.Fairyland.fubenLayer = null;
    }

    void Start ()
    {
        taskList = new List<ushort>();
        // 特殊副本的map_id需要设置
        GlobalHome ins = Global.GetInstance.Fairyland;
        if (ins.CurMapId != 201 && ins.CurMapId != 202 && ins.CurMapId != 203)
        {
            Global.GetInstance.Fairyland.CurMapId = 254;
        }

        Global.GetInstance.Fairyland.fubenLayer = this;
        startActionList = new Dictionary<ushort, System.Action>();
        normalActionList = new Dictionary<ushort, System.Action>();
        
        // Init is called only after both tables exist, so overrides can add entries to them
        // directly.
        Init();
    }

    /// <summary>
    /// On the first enable, OnEnable runs before Start, so taskList is still null and the null
    /// check skips the replay.
    /// </summary>
    void OnEnable()
    {
        // 激活物体时的处理
        // 任务副本，进入任务时，激活地图物体，需要延时一帧
        if (taskList != null && taskList.Count > 0)
        {
            // activeInHierarchy is true during OnEnable, so replayed ids run instead of being
            // queued again. An id queued twice runs twice.
            foreach (ushort task in taskList)
            {
                CallNormaltAction(task);
            }
            taskList.Clear();
        }
    }

    public virtual void Init()
    {

    }

	// 图标点击
    public void CallStartAction(ushort id)
    {
        System.Action a = null;
        // An id with no registered action does nothing.
        if (startActionList.TryGetValue(id, out a))
        {
            a();
        }
    }

	// 激活物体时执行；可重复执行
    public void CallNormaltAction(ushort id)
    {
        // An id requested while the object is inactive is stored and run on the next OnEnable.
        if (!gameObject.activeInHierarchy)
        {
            taskList.Add(id);
            return;
        }

        System.Action a = null;
        if (normalActionList.TryGetValue(id, out a))
        {
            a();
        }
    }
}
