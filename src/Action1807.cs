/// <summary>
/// Sends no fields under id 1807 and reads RebateCount and FinalCount as two ints, in that order.
/// RechargeDec.OnGetRebateAward is appended to whatever Callback the base constructor left.
/// </summary>
public class Action1807 : GameAction
{
    public Action1807()
        : base(1807)
    {
        base.Callback = (System.Action<ActionResult>)System.Delegate.Combine(base.Callback, new System.Action<ActionResult>(RechargeDec.OnGetRebateAward));
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["RebateCount"] = reader.getInt();
        this.actionResult["FinalCount"] = reader.getInt();
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
