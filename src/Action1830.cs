/// <summary>
/// Sends no fields under id 1830 and reads two ints, then two longs for the begin and end times.
/// RechargeDec.OnGetCumulativeConsumeInfo is set as Callback, replacing any earlier value.
/// </summary>
public class Action1830 : GameAction
{
    public Action1830()
        : base(1830)
    {
        base.Callback = new System.Action<ActionResult>(RechargeDec.OnGetCumulativeConsumeInfo);
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["TotalScore"] = reader.getInt();
        this.actionResult["Reward"] = reader.getInt();
        // These times are read with getLong rather than getDateTime, so they stay raw numbers.
        this.actionResult["BeginTime"] = reader.getLong();
        this.actionResult["EndTime"] = reader.getLong();
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
