/// <summary>
/// Under id 1624, no request fields are written and only one string is read, into Name.
/// FriendJyDec.OnGetFriendApply replaces any Callback set by the base constructor.
/// </summary>
public class Action1624 : GameAction
{
    public Action1624()
        : base(1624)
    {
        base.Callback = new System.Action<ActionResult>(FriendJyDec.OnGetFriendApply);
    }
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["Name"] = reader.readString();
    }
    ActionResult actionResult;
}
