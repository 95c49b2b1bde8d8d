/// <summary>
/// Sends a mail UUID as the named field EmailUUID under action 1503 and decodes a single UUID
/// string from the reply.
/// </summary>
public class Action1503 : GameAction {
    private ActionResult actionResult;

    public Action1503() : base(1503) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        // This goes through the named writeString call rather than the binary body that actions
        // 1502 and 1511 use.
        writer.writeString("EmailUUID", actionParam.Get<string>("emailUUID"));
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["EmailUUID"] = reader.readString();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
