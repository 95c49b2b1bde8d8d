/// <summary>
/// Sends request 1603 with the nickName parameter as the NickName string field. The reply body is
/// not read, so GetResponseData returns an empty ActionResult.
/// </summary>
public class Action1603 : GameAction
{
    public Action1603()
        : base(1603)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeString("NickName", actionParam.Get<string>("nickName"));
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
