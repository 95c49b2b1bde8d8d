/// <summary>
/// Sends an int amount and a PayMode string under id 1804. The reply starts with a pay-mode string,
/// and that string decides which fields are read after it.
/// </summary>
public class Action1804 : GameAction
{
    public Action1804()
        : base(1804)
    {
        // Delegate.Combine keeps any handler already in base.Callback and appends
        // RechargeDec.OnCreateXianStoneOrder after it. If base.Callback is null, the result is
        // just the new delegate.
        base.Callback = (System.Action<ActionResult>)System.Delegate.Combine(base.Callback, new System.Action<ActionResult>(RechargeDec.OnCreateXianStoneOrder));
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("XianStone", actionParam.Get<int>("xianStone"));
        writer.writeString("PayMode", actionParam.Get<string>("PayMode"));
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        string payMode = reader.readString();
        this.actionResult["PayMode"] = payMode;
        // For example, wechat_app reads four strings, alipay_app reads one AlipayOrderString, and
        // alipay_web or paypal read one OutTradeNo. Any other mode reads nothing more and leaves
        // only PayMode set.
        if (payMode == "wechat_app")
        {
            this.actionResult["PrepayId"] = reader.readString();
            this.actionResult["NonceStr"] = reader.readString();
            this.actionResult["TimeStamp"] = reader.readString();
            this.actionResult["Sign"] = reader.readString();
        }
        else if (payMode == "alipay_app")
        {
            this.actionResult["AlipayOrderString"] = reader.readString();
        }
        else if (payMode == "alipay_web" || payMode == "paypal")
        {
            this.actionResult["OutTradeNo"] = reader.readString();
        }
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
