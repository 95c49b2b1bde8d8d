/*
 * Sends enter (1251) and leave (1252) cross-zone requests with no parameters, each naming its
 * CrossZoneDec reply handler.
 */
using UnityEngine;

static class CrossZoneEnc {
    public static void EnterCrossZone() {
        Debug.Log("EnterCrossZone()");
        Global.GetInstance.FairylandNet.Send(1251, CrossZoneDec.OnEnterCrossZone);
    }

    public static void LeaveCrossZone() {
        Global.GetInstance.FairylandNet.Send(1252, CrossZoneDec.LeaveCrossZone);
    }
}
