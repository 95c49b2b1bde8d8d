/*
 * Loads the membership list. For each Children_1 entry it decodes the binary start time, adds
 * ValidTime days, formats the expiry in English or Chinese style and passes it to GetHuiYuan. It
 * then shows the resulting HuiYuanList in the HuiYuanExchange layer if that layer is open.
 */
using System;

public class HuiYuanInfoDec
{
    public static void OnGetHuiyuanInfo(ActionResult actionResult) {

        ActionResult[] _huiyuans = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < _huiyuans.Length; i++) {
            DateTime launchTime = DateTime.FromBinary((long)_huiyuans[i]["Dt"]);
            DateTime temp = launchTime.AddDays((short)_huiyuans[i]["ValidTime"]);
            Global.GetInstance.Fairyland.GetHuiYuan((byte)_huiyuans[i]["VipType"], (short)_huiyuans[i]["ValidTime"], temp.ToString(PlatformAdaptManage.GetInstance.UseEnglish ? "yyyy/MM/dd HH:mm" : "yyyy年MM月dd日HH时mm分"));
        }
        if (GameEnvironment.GetInstance.GetSceneLayerController<HuiYuanLayer>("HuiYuanExchange") != null)
        {
            GameEnvironment.GetInstance.GetSceneLayerController<HuiYuanLayer>("HuiYuanExchange").GetHuiyuanText(Global.GetInstance.Fairyland.HuiYuanList);
        }
    }
}
