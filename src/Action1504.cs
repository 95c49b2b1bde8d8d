/// <summary>
/// Sends action 1504 with no parameters and reads no fields back, so its result is an empty
/// ActionResult.
/// </summary>
public class Action1504 : GameAction {
    private ActionResult actionResult;

    public Action1504() : base(1504) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {}

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
