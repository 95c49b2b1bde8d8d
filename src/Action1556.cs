/// <summary>
/// Sends a zhaoshi id as action 1556 and decodes the id with its dress flag, where any nonzero byte
/// means true.
/// </summary>
public class Action1556 : GameAction {
    private ActionResult actionResult;

    public Action1556() : base(1556) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        // This is the same named-field request as action 1555; only the action id and the reply
        // differ.
        writer.writeInt32("ZhaoshiId", actionParam.Get<int>("zhaoshiId"));
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["ZhaoshiId"] = reader.getInt();
        this.actionResult["IsDress"] = reader.getByte() != 0;
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
