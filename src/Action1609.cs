/// <summary>
/// Sends the userID parameter as the UserID int under id 1609 and reads one int reply field into
/// UserID. Until DecodePackage runs, GetResponseData yields null.
/// </summary>
public class Action1609 : GameAction
{
    public Action1609()
        : base(1609)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["UserID"] = reader.getInt();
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
