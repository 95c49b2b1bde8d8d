/// <summary>
/// Sends the userID parameter as the UserID int field under id 1611. The reply body is ignored, and
/// the result stays an empty ActionResult.
/// </summary>
public class Action1611 : GameAction
{
    public Action1611()
        : base(1611)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("UserID", actionParam.Get<int>("userID"));
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
