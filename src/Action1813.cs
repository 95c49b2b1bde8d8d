/// <summary>
/// Sends ActivityId as one int under id 1813 and reads no reply fields, so the result is empty.
/// RechargeDec.OnConfirmTotalRechargeReward is appended to the existing Callback rather than
/// replacing it.
/// </summary>
public class Action1813 : GameAction
{
    public Action1813()
        : base(1813)
    {
        base.Callback = (System.Action<ActionResult>)System.Delegate.Combine(base.Callback, new System.Action<ActionResult>(RechargeDec.OnConfirmTotalRechargeReward));
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("ActivityId", actionParam.Get<int>("activityId"));
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
