/// <summary>
/// Sends an int amount under id 1805 and reads four strings into PrepayId, NonceStr, TimeStamp and
/// Sign. These are the same four strings the wechat_app branch of id 1804 reads.
/// </summary>
public class Action1805 : GameAction
{
    public Action1805()
        : base(1805)
    {
        // Combine appends RechargeDec.OnCreateXianStoneOrderWeixin to any handler the base already
        // holds, rather than replacing it.
        base.Callback = (System.Action<ActionResult>)System.Delegate.Combine(base.Callback, new System.Action<ActionResult>(RechargeDec.OnCreateXianStoneOrderWeixin));
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("XianStone", actionParam.Get<int>("xianStone"));
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["PrepayId"] = reader.readString();
        this.actionResult["NonceStr"] = reader.readString();
        this.actionResult["TimeStamp"] = reader.readString();
        this.actionResult["Sign"] = reader.readString();
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
