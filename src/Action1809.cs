/// <summary>
/// Sends no fields under id 1809 and reads VaryXianStone, then FinalXianStone, as two ints.
/// RechargeDec.OnRechargeOk is combined onto any existing Callback instead of replacing it.
/// </summary>
public class Action1809 : GameAction
{
    public Action1809()
        : base(1809)
    {
        base.Callback = (System.Action<ActionResult>)System.Delegate.Combine(base.Callback, new System.Action<ActionResult>(RechargeDec.OnRechargeOk));
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["VaryXianStone"] = reader.getInt();
        this.actionResult["FinalXianStone"] = reader.getInt();
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
