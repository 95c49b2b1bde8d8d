/// <summary>
/// Sends ActivityId as one int under id 1811 and reads nothing back, so the result is empty.
/// RechargeDec.OnConfirmDailyRechargeReward is appended to any existing Callback rather than
/// replacing it.
/// </summary>
public class Action1811 : GameAction
{
    public Action1811()
        : base(1811)
    {
        base.Callback = (System.Action<ActionResult>)System.Delegate.Combine(base.Callback, new System.Action<ActionResult>(RechargeDec.OnConfirmDailyRechargeReward));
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
