/// <summary>
/// Sends the userID parameter as the UserID int under id 1612 and reads a single int from the reply
/// into UserID. GetResponseData returns null until decoding.
/// </summary>
public class Action1612 : GameAction
{
    public Action1612()
        : base(1612)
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
