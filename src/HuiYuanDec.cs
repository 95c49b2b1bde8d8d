/*
 * Applies a membership reply. It stores the new Xianshi total and computes the expiry as the
 * decoded start time plus ValidTime days. It then formats that expiry for the current language,
 * saves it through SetHuiYuan and refreshes the HuiYuanExchange layer if it is open.
 */
using System;

public class HuiYuanDec
{
    public static void OnHuiYuan(ActionResult actionResult) {
        Global.GetInstance.Fairyland.Xianshi = (int)actionResult["XianStone"];

        short l_validTime = (short)actionResult["ValidTime"];
        byte l_vipType = (byte)actionResult["VipType"];

        DateTime launchTime = DateTime.FromBinary((long)actionResult["DateTime"]);
        DateTime temp = launchTime.AddDays(l_validTime);
        Global.GetInstance.Fairyland.SetHuiYuan(l_vipType, l_validTime, temp.ToString(PlatformAdaptManage.GetInstance.UseEnglish ? "yyyy/MM/dd HH:mm" : "yyyy年MM月dd日HH时mm分"));
        if (GameEnvironment.GetInstance.GetSceneLayerController<HuiYuanLayer>("HuiYuanExchange") != null)
        {
            GameEnvironment.GetInstance.GetSceneLayerController<HuiYuanLayer>("HuiYuanExchange").GetHuiyuanText(Global.GetInstance.Fairyland.HuiYuanList);
        }
    }
}
