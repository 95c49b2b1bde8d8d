/// <summary>
/// Sends id 1607 with no request fields and ignores the reply body, leaving an empty ActionResult
/// for GetResponseData.
/// </summary>
public class Action1607 : GameAction
{
    public Action1607()
        : base(1607)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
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
