/// <summary>
/// Under id 1614, sends no fields and decodes one user record plus a FriendLimit int.
/// FriendJyDec.OnGetFriendListVaryCb is registered as Callback, replacing any earlier value.
/// </summary>
public class Action1614 : GameAction
{
    public Action1614()
        : base(1614)
    {
        base.Callback = new System.Action<ActionResult>(FriendJyDec.OnGetFriendListVaryCb);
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
        // IsOnline is stored as the raw byte here, not as a bool, so code reading this result has
        // to compare it with zero.
        this.actionResult["IsOnline"] = reader.getByte();
        this.actionResult["AddDateTime"] = reader.getDateTime();
        this.actionResult["Level"] = reader.getInt();
        this.actionResult["FriendLimit"] = reader.getInt();
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
