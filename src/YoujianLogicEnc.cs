/// <summary>
/// Sends home-mail requests on actions 1501 to 1505, 1511 and 1512. Requests about a single mail
/// carry its id as a string under EmailUUID, while the list and the two all-mail requests send no
/// fields. Actions 1501 to 1504 and 1512 pass a YoujianDec handler. The attachment requests 1505
/// and 1511 pass null, so no handler here is tied to their reply.
/// </summary>
public class YoujianLogicEnc
{
    public static void ReqHomeYoujian()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(1501, YoujianDec.OnReqHomeMailInfo, dicAdd);
    }

    public static void ReqOpenHomeMail(string uuid)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["EmailUUID"] = uuid;

        Global.GetInstance.FairylandNet.Send(1502, YoujianDec.OnReqOpenHomeMail, dicAdd);
    }

    public static void ReqDelOneHomeMail(string uuid)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["EmailUUID"] = uuid;

        Global.GetInstance.FairylandNet.Send(1503, YoujianDec.OnDelOneHomeMailInfo, dicAdd);
    }

    public static void ReqDelAllHomeMail()
    {
        ActionParam dicAdd = new ActionParam();
        Global.GetInstance.FairylandNet.Send(1504, YoujianDec.OnDelAllHomeMailInfo, dicAdd);
    }

    /// <summary>
    /// 【1512】一键删除并领取
    /// </summary>
    public static void ReqDelAllHomeMail_PLUS()
    {
        ActionParam dicAdd = new ActionParam();
        // Although named like the delete-all request, this uses action 1512 and routes its reply
        // to OnGetRewardHomeMail_PLUS.
        Global.GetInstance.FairylandNet.Send(1512, YoujianDec.OnGetRewardHomeMail_PLUS, dicAdd);
    }

    /// <summary>
    /// 【1505】 获取附件
    /// </summary>
    public static void ReqGetRewardHomeMail(string uuid)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["EmailUUID"] = uuid;

        Global.GetInstance.FairylandNet.Send(1505, null, dicAdd);
    }

    /// <summary>
    /// 【1511】 获取附件并删除
    /// </summary>
    public static void ReqGetAndDelHomeMail(string uuid)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["EmailUUID"] = uuid;

        Global.GetInstance.FairylandNet.Send(1511, null, dicAdd);
    }
}
