/// <summary>
/// Sends action 1565 with no parameters and decodes a single buff, an id and a LastMinute value,
/// for CreateRoleDec.OnGetAddBuff. The layout matches one 1564 record without the record markers.
/// </summary>
public class Action1565 : GameAction {
    private ActionResult actionResult;

    public Action1565() : base(1565) {
        Callback = CreateRoleDec.OnGetAddBuff;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {}

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["ID"] = reader.getInt();
        this.actionResult["LastMinute"] = reader.getInt();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
