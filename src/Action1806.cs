/// <summary>
/// Id 1806 sends no fields and decodes seven values in order: a start time, a count, two floats and
/// three ints. RechargeDec.OnGetRebateInfo is appended to the existing Callback.
/// </summary>
public class Action1806 : GameAction
{
    public Action1806()
        : base(1806)
    {
        base.Callback = (System.Action<ActionResult>)System.Delegate.Combine(base.Callback, new System.Action<ActionResult>(RechargeDec.OnGetRebateInfo));
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["StartTime"] = reader.getDateTime();
        this.actionResult["RechargeTimes"] = reader.getInt();
        // Both amounts are read as floats, so a value such as 0.1 is held only approximately.
        this.actionResult["RechargeRmb"] = reader.getFloat();
        this.actionResult["RebateRechargeRmb"] = reader.getFloat();
        this.actionResult["RebateState"] = reader.getInt();
        this.actionResult["RebateCount"] = reader.getInt();
        this.actionResult["RebateRecvCount"] = reader.getInt();
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
