/// <summary>
/// Id 1812 sends no fields and decodes six pairs of totals, each an int count followed by a float
/// amount. A counted list of reward records follows, laid out like the one in id 1810.
/// RechargeDec.OnGetTotalRechargeAwardInfo is appended to the existing Callback.
/// </summary>
public class Action1812 : GameAction
{
    public Action1812()
        : base(1812)
    {
        base.Callback = (System.Action<ActionResult>)System.Delegate.Combine(base.Callback, new System.Action<ActionResult>(RechargeDec.OnGetTotalRechargeAwardInfo));
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        // The pairs are read strictly as int then float. Reading them in any other order would
        // shift every later value, including the list count.
        this.actionResult["TotalRechargeCountZoneSvrRole"] = reader.getInt();
        this.actionResult["TotalRechargeRmbYuanZoneSvrRole"] = reader.getFloat();
        this.actionResult["TotalRechargeCountZoneSvr"] = reader.getInt();
        this.actionResult["TotalRechargeRmbYuanZoneSvr"] = reader.getFloat();
        this.actionResult["TotalRechargeCountZoneSvr61"] = reader.getInt();
        this.actionResult["TotalRechargeRmbYuanZoneSvr61"] = reader.getFloat();
        this.actionResult["TotalRechargeCount"] = reader.getInt();
        this.actionResult["TotalRechargeRmbYuan"] = reader.getFloat();
        this.actionResult["TotalRechargeCountTarnsIn"] = reader.getInt();
        this.actionResult["TotalRechargeRmbYuanTransIn"] = reader.getFloat();
        this.actionResult["AvailableCount"] = reader.getInt();
        this.actionResult["AvailableRmbYuan"] = reader.getFloat();
        // The record count comes after the twelve totals. Zero leaves RewardList an empty array,
        // and a negative value throws when the array is allocated.
        int i = reader.getInt();
        ActionResult[] tmpActionResuldArray = new ActionResult[i];
        // Each record is framed by recordBegin and recordEnd and reads three ints and a date, in
        // the same order as id 1810.
        for (int iCymbal = 0; iCymbal < i; ++iCymbal)
        {
            ActionResult tmpActionResult = new ActionResult();
            reader.recordBegin();
            tmpActionResult["RewardRoleId"] = reader.getInt();
            tmpActionResult["RechargeActivityId"] = reader.getInt();
            tmpActionResult["RewardMailId"] = reader.getInt();
            tmpActionResult["RewardDatetime"] = reader.getDateTime();
            reader.recordEnd();
            tmpActionResuldArray[iCymbal] = tmpActionResult;
        }
        this.actionResult["RewardList"] = tmpActionResuldArray;
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
