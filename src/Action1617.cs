/// <summary>
/// Sends id 1617 with a friend id int, an agree byte and a reason string, written in that order.
/// Nothing is read from the reply, so the result is an empty ActionResult.
/// </summary>
public class Action1617 : GameAction
{
    public Action1617()
        : base(1617)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("FriendId", actionParam.Get<int>("friendId"));
        writer.writeByte("Agree", actionParam.Get<byte>("agree"));
        writer.writeString("Reason", actionParam.Get<string>("reason"));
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
