/*
 * Switches the connection to another server. Each handler builds GlobalHome.SOCKET_URL as
 * "ip:port" from the result and logs in again with UserLoginEnc.LoginFairyland(false). Entering
 * the cross zone also clears the faction name and job and calls BattleEnc.LogOut first.
 */
using UnityEngine;

public class CrossZoneDec  {
    public static void OnEnterCrossZone(ActionResult actionResult)
    {
        Global.GetInstance.Fairyland.factionName = null;
        Global.GetInstance.Fairyland.MyJob = 0;
        string ip = (string)actionResult["Ip"];
		ushort port = (ushort)actionResult["Port"];
		GlobalHome.SOCKET_URL = string.Format("{0}:{1}", ip, port);
        Debug.Log("OnEnterCrossZone,"+ GlobalHome.SOCKET_URL);

        BattleEnc.LogOut();
        UserLoginEnc.LoginFairyland(false);
    }
    public static void LeaveCrossZone(ActionResult actionResult)
    {
        string ip = (string)actionResult["Ip"];
        ushort port = (ushort)actionResult["Port"];
        GlobalHome.SOCKET_URL = string.Format("{0}:{1}", ip, port);
        Debug.Log("LeaveCrossZone," + GlobalHome.SOCKET_URL);
        UserLoginEnc.LoginFairyland(false);
    }
}
