/// <summary>
/// Sends soul requests on actions 3250 to 3255, each with its own SoulDec reply handler. Soul ids
/// go under SoulId as an int, and decomposition also sends a count under Num. GetFlyUpInfo builds
/// its parameters but sends 3254 only when GameEnvironment reports IsFly. SoulTransfer forwards its
/// byte argument under the lower-case key add.
/// </summary>
public class SoulEnc
{
    /// <summary>
    /// 仙魂合成
    /// </summary>
    public static void GetSynthesizeSoul(int soulId)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["SoulId"] = (int)soulId;

        Global.GetInstance.FairylandNet.Send(3250, SoulDec.OnGetSynthesizeSoul, dicAdd);
    }

    /// <summary>
    /// 仙魂分解
    /// </summary>
    public static void GetDecomposeSoul(int soulId, int number)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["SoulId"] = (int)soulId;
        dicAdd["Num"] = (int)number;

        Global.GetInstance.FairylandNet.Send(3251, SoulDec.OnGetDecomposeSoul, dicAdd);
    }

    /// <summary>
    /// 仙魂佩戴
    /// </summary>
    public static void GetMountSoul(int soulId)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["SoulId"] = (int)soulId;

        Global.GetInstance.FairylandNet.Send(3252, SoulDec.OnGetMountSoul, dicAdd);
    }

    /// <summary>
    /// 仙魂卸载
    /// </summary>
    public static void GetUnMountSoul(int soulId)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["SoulId"] = (int)soulId;

        Global.GetInstance.FairylandNet.Send(3253, SoulDec.OnGetUnMountSoul, dicAdd);
    }

    /// <summary>
    /// 获取升腾信息
    /// </summary>
    public static void GetFlyUpInfo()
    {
        ActionParam dicAdd = new ActionParam();

        // When IsFly is false the method returns without sending, so OnGetFlyUpInfo is not called
        // for this request.
        if (GameEnvironment.GetInstance.IsFly)
        {
            Global.GetInstance.FairylandNet.Send(3254, SoulDec.OnGetFlyUpInfo, dicAdd);
        }
    }

    /// <summary>
    /// 升腾转换
    /// </summary>
    public static void SoulTransfer(byte add)
    {
        ActionParam dicAdd = new ActionParam();
        dicAdd["add"] = add;

        Global.GetInstance.FairylandNet.Send(3255, SoulDec.OnSoulTransfer, dicAdd);
    }
}
