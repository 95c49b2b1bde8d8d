/// <summary>
/// Each method sends an empty-parameter request with its own message id (2451 to 2455, then 3110)
/// and names the BiwuDec handler with the matching name as its reply callback, so adding a request
/// means adding both the id and a BiwuDec method. None of them reads or keeps any state.
/// </summary>
public class BiwuEnc {
    public static void GetBiwu() {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(2451, BiwuDec.OnGetBiwu, param);
    }

    public static void GetMatch() {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(2452, BiwuDec.OnGetMatch, param);
    }

    public static void GetNewRank() {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(2453, BiwuDec.OnGetNewRank, param);
    }

    public static void GetOldRank() {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(2454, BiwuDec.OnGetOldRank, param);
    }

    public static void GetCancelMatch() {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(2455, BiwuDec.OnGetCancelMatch, param);
    }

    public static void GetWorldBossRankRank() {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(3110, BiwuDec.OnGetWorldBossRankRank, param);
    }
}
