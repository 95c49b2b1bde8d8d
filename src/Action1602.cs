/// <summary>
/// Sends a user id as the named Int32 field UserID under action 1602. The reply carries no fields,
/// so the result is an empty ActionResult.
/// </summary>
public class Action1602 : GameAction {
    private ActionResult actionResult;

    public Action1602() : base(1602) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        writer.writeInt32("UserID", actionParam.Get<int>("userID"));
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
