/// <summary>
/// Sends request 2107 with no parameters and reads no reply fields, producing an empty ActionResult
/// that GetResponseData returns after a decode.
/// </summary>
public class Action2107 : GameAction
{
    private ActionResult actionResult;

    public Action2107():base(2107)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {

    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }


}
