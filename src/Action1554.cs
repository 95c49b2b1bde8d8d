/// <summary>
/// Sends action 1554 with no parameters and decodes two ints, XinfaId then Xianbi, the same reply
/// layout as action 1553.
/// </summary>
public class Action1554 : GameAction {
    private ActionResult actionResult;

    public Action1554() : base(1554) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {}

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["XinfaId"] = reader.getInt();
        this.actionResult["Xianbi"] = reader.getInt();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
