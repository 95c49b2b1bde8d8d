/// <summary>
/// Sends ActivityId as an int under id 1831 and keeps only the reader's Description in the result.
/// RechargeDec.OnGetRewardCumulativeConsume replaces any Callback the base constructor set.
/// </summary>
public class Action1831 : GameAction
{
    public Action1831()
        : base(1831)
    {
        base.Callback = new System.Action<ActionResult>(RechargeDec.OnGetRewardCumulativeConsume);
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("ActivityId", actionParam.Get<int>("activityId"));
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["Description"] = reader.Description;
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
