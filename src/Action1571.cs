/*
 * Sends a one-byte plan index as action 1571, and DecodePackage reads nothing from the reply.
 */
using System.IO;

public class Action1571 : GameAction {
    private ActionResult actionResult;

    public Action1571() : base(1571) {}

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }

    protected override void DecodePackage(NetReader reader) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {
            // A single byte limits the index to 0 through 255.
            bw.Write(actionParam.Get<byte>("planIndex"));
        });
    }
}
