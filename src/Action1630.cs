/// <summary>
/// Sends OtherUserId as an int and Partner as a byte under id 1630. The reply body is not read, so
/// GetResponseData returns an empty ActionResult once decoding has run.
/// </summary>
public class Action1630 : GameAction
{
    public Action1630()
        : base(1630)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("OtherUserId", actionParam.Get<int>("otherUserId"));
        writer.writeByte("Partner", actionParam.Get<byte>("partner"));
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
