/// <summary>
/// Sends the userID parameter as UserID under id 1605 and reads one int from the reply into UserID.
/// </summary>
public class Action1605 : GameAction
{
    public Action1605()
        : base(1605)
    {
        // Plain assignment replaces whatever Callback the base constructor held with
        // FriendJyDec.OnAgreeFriendApply.
        base.Callback = new System.Action<ActionResult>(FriendJyDec.OnAgreeFriendApply);
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("UserID", actionParam.Get<int>("userID"));
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["UserID"] = reader.getInt();
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
