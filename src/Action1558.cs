/*
 * Requests action 1558 with an empty body and decodes a training id, exp, an Xianbi amount and a
 * short stored under the key TraingTimes.
 */
using System.IO;

public class Action1558 : GameAction {
    private ActionResult actionResult;

    public Action1558() : base(1558) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {});
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["TrainingId"] = reader.getInt();
        // Exp comes before Xianbi here, the reverse of the action 1559 reply, so the two decoders
        // can't share one read order.
        this.actionResult["exp"] = reader.getInt();
        this.actionResult["Xianbi"] = reader.getInt();
        this.actionResult["TraingTimes"] = reader.getShort();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
