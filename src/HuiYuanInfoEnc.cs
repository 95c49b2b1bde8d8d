/// <summary>
/// ä¼åä¿¡æ¯
/// </summary>
public class HuiYuanInfoEnc
{

    public static void GetHuiyuanInfo()
    {
        ActionParam param = new ActionParam();
        // Sends an empty ActionParam; the reply goes to HuiYuanInfoDec.OnGetHuiyuanInfo.
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rGetHuiyuanInfo, HuiYuanInfoDec.OnGetHuiyuanInfo, param);
    }

}
