/*
 * Sends a single byte Num as action 1559 and decodes a training id, Xianbi, exp and a short
 * TraingTimes.
 */
using System.IO;

public class Action1559 : GameAction {
    private ActionResult actionResult;

    public Action1559() : base(1559) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {
            // The count goes out as exactly one byte, so it is limited to 0 through 255.
            bw.Write(actionParam.Get<byte>("Num"));
        });
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["TrainingId"] = reader.getInt();
        this.actionResult["Xianbi"] = reader.getInt();
        this.actionResult["exp"] = reader.getInt();
        this.actionResult["TraingTimes"] = reader.getShort();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
