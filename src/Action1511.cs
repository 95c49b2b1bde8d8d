/*
 * Sends a mail UUID as a length-prefixed string in a binary body under action 1511. The reply
 * carries no fields, so the result is an empty ActionResult.
 */
using System.IO;

public class Action1511 : GameAction {
    private ActionResult actionResult;

    public Action1511() : base(1511) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {
            bw.Write(actionParam.Get<string>("emailUUID"));
        });
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
