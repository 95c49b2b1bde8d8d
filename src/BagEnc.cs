
/// <summary>
/// Builds bag requests: expanding slots (1230), discarding a quantity of an item with a password
/// (1231), and using items in bulk, optionally on another user (1232), each answered by a matching
/// BagDec handler. The two recycle methods send nothing and instead call their BagDec handler at
/// once with a new empty ActionResult.
/// </summary>
public class BagEnc {
    /// <summary>
    /// 开启包裹位置
    /// </summary>
    public static void GetExpand() {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(1230, BagDec.OnGetExpand, param);
    }

    public static void GetThrow(string propUUID, int propNum, string password) {
        ActionParam param = new ActionParam();
        param["PropUUID"] = propUUID;
        param["PropNum"] = propNum;
        param["Password"] = password;
        Global.GetInstance.FairylandNet.Send(1231, BagDec.OnGetThrow, param);
    }

    /// <summary>
    /// otherUserId defaults to 0 and is sent as is when no other user is given.
    /// </summary>
    public static void GetBatchUse(string propUUID, int propNum, int otherUserId = 0) {
        ActionParam param = new ActionParam();
        param["ItemUUid"] = propUUID;
        param["UseNum"] = propNum;
        param["OtherUserId"] = otherUserId;
        Global.GetInstance.FairylandNet.Send(1232, BagDec.OnGetBatchUse, param);
    }

    public static void GetRecycle() {
        ActionParam param = new ActionParam();
        BagDec.OnGetRecycle(new ActionResult());
    }

    public static void GetRecycleProp(string propUUID, int propNum) {
        ActionParam param = new ActionParam();
        param["ItemUUid"] = propUUID;
        param["UseNum"] = propNum;
        BagDec.OnGetRecycleProp(new ActionResult());
    }
}
