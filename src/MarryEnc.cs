/// <summary>
/// Sends marriage requests: a reply to a marriage or a divorce proposal, each with the target role
/// id and an agree flag, and a marriage info query with an empty ActionParam. Both replies are
/// routed to MarryDec.OnResponseMarry and the info query to MarryDec.OnGetMarryInfo, all through
/// FairylandNet.Send.
/// </summary>
public class MarryEnc
{
    //回应结婚
    public static void SendResponseMarry(uint uTargetRoleId, bool bAgree)
    {
        ActionParam param = new ActionParam();
        param["TargetRoleId"] = uTargetRoleId;
        param["Agree"] = bAgree;
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.CS_CMD_MARRY,
                        MarryDec.OnResponseMarry,
                        param);
    }

   //回应离婚
    public static void SendResponseDivorce(uint uTargetRoleId, bool bAgree)
    {
        ActionParam param = new ActionParam();
        param["TargetRoleId"] = uTargetRoleId;
        param["Agree"] = bAgree;
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.CS_CMD_DIVORCE,
                        MarryDec.OnResponseMarry,
                        param);
    }

    //婚姻信息
    public static void GetMarryInfo()
    {
        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.C2S_CMD_GETMARRYINFO,
            MarryDec.OnGetMarryInfo,
            new ActionParam());
    }
}
