/// <summary>
/// Sends task requests through FairylandNet: a list fetch, a schedule fetch, and three actions on a
/// single task, each sending that task's type and id as TaskType and TaskId.
/// </summary>
public class JYTaskItemEnc
{

    #region è¯·æ±æ´»å¨çä»»å¡
    public static void GetTaskItemList()
    {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rTaskItemList, JYTaskItemDec.OnTaskItemList, param);
    }
    #endregion

    #region æ¾å¼ä»»å¡
    public static void GiveUpTask(Task target)
    {
        ActionParam param = new ActionParam();
        // target is dereferenced directly, so a null task throws before anything is sent.
        param["TaskType"] = target.type;
        param["TaskId"] = target.id;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rGiveupTask, JYTaskItemDec.OnGiveUpTask, param);
    }
    #endregion

    #region æ¥åä»»å¡
    public static void AcceptTask(Task target)
    {
        ActionParam param = new ActionParam();
        param["TaskType"] = target.type;
        param["TaskId"] = target.id;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rAcceptTask, JYTaskItemDec.OnAcceptTask, param);
    }
    #endregion

    #region æäº¤ä»»å¡
    /// <summary>
    /// æäº¤ä»»å¡ ææ¯ä»å¼¹çªä¸­æäº¤
    /// </summary>
    /// <param name="target"></param>
    public static void HandInTask(Task target)
    {
        ActionParam param = new ActionParam();
        param["TaskType"] = target.type;
        param["TaskId"] = target.id;
        // Unlike GiveUpTask and AcceptTask, this passes a null handler, so no JYTaskItemDec method
        // is named for its reply.
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rHandinTask, null, param);
    }
    #endregion

    #region æç¨è®¡å
    public static void GetScheduleList()
    {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rTaskScheduleList, JYTaskItemDec.OnScheduleList, param);
    }
    #endregion

}
