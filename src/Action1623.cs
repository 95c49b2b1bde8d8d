/// <summary>
/// Decodes a single user record for id 1623, which has no request fields.
/// FriendJyDec.OnGetFriendListReduce is registered as Callback, replacing any earlier value.
/// </summary>
public class Action1623 : GameAction
{
    public Action1623()
        : base(1623)
    {
        base.Callback = new System.Action<ActionResult>(FriendJyDec.OnGetFriendListReduce);
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {

    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["UserID"] = reader.getInt();
        this.actionResult["Name"] = reader.readString();
        this.actionResult["FaceID"] = reader.getInt();
        // Unlike the 1614 reply, this one converts the online byte: zero gives false and any other
        // value gives true.
        this.actionResult["IsOnline"] = !(reader.getByte() == 0);
        this.actionResult["AddDateTime"] = reader.getDateTime();
        this.actionResult["Level"] = reader.getInt();
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
