/// <summary>
/// Id 1610 carries no request fields and its reply body is not read, so GetResponseData yields an
/// empty ActionResult after decoding.
/// </summary>
public class Action1610 : GameAction
{
    public Action1610()
        : base(1610)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
