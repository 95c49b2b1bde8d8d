/// <summary>
/// Sends practice-system requests through FairylandNet, each with a new ActionParam. Only the group
/// query and the challenge carry an argument; the rest are empty requests answered by LangyaFudiDec
/// handlers.
/// </summary>
public class LangyaFudiEnc
{
    #region è¯·æ±ä¿®ç§ç³»ç»ä¸æ¾å
    public static void GetQueryPracticeGroup(byte groupType)
    {
        ActionParam param = new ActionParam();
        // groupType goes out as the byte given; no range check is made here.
        param["GroupType"] = groupType;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rQueryPracticeGroup, LangyaFudiDec.OnGetQueryPracticeGroup, param);
    }
    #endregion

    #region å¿«éå¯å¨ä¿®ç§ä»»å¡
    public static void GetBeginPractice()
    {
        ActionParam param = new ActionParam();
        // Begin and GetEndPractice both send no fields, and no order between them is enforced
        // here.
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rSetBeginPractice, LangyaFudiDec.OnGetBeginPractice, param);
    }
    #endregion

    #region ç»æä¿®ç§ä»»å¡
    public static void GetEndPractice()
    {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rSetEndPractice, LangyaFudiDec.OnGetEndPractice, param);
    }
    #endregion

    #region ä¿®ç§æææ½«
    public static void GetPracticeChallenge(int oppentUserId)
    {
        ActionParam param = new ActionParam();
        param["OppentUserId"] = oppentUserId;
        // The challenge passes a null handler, so no LangyaFudiDec method is named for its reply,
        // unlike every other request in this class.
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rPracticeChallenge, null, param);
    }
    #endregion

    #region è¯·æ±æ¥çä»è´­ä¹°ä¿®ç§æ¬¡æ°
    public static void GetPracticeBuyNum()
    {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rPracticeBuyNum, LangyaFudiDec.OnGetPracticeBuyNum, param);
    }
    #endregion

    #region è¯·æ±æ»æ¶é´
    public static void GetTotalTime()
    {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rPracticeTotalTime, LangyaFudiDec.OnGetTotalTime, param);
    }
    #endregion
}
