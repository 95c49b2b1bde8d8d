/// <summary>
/// Id 1626 writes no request fields. It reads an int into XianStone, then a single byte into
/// MaxLimit, so reordering the two reads would misalign both values.
/// </summary>
public class Action1626 : GameAction
{
    public Action1626()
        : base(1626)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["XianStone"] = reader.getInt();
        this.actionResult["MaxLimit"] = reader.getByte();
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
