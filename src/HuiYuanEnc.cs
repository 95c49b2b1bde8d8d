/// <summary>
/// å¼éä¼ååè®®ç¼ç å½å
/// </summary>
public class HuiYuanEnc
{

    public static void GetKaiTong(byte type)
    {
        ActionParam param = new ActionParam();
        param["VipType"] = type;
        // The byte type goes out as VipType; HuiYuanDec.OnHuiYuan takes the reply.
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rHuiYuanKaiTong, HuiYuanDec.OnHuiYuan, param);
    }

}
