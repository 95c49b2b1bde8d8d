/*
 * Sends a one-byte Type as action 1572 and decodes a training id, exp and an end time.
 */
using System;
using System.IO;

public class Action1572 : GameAction {
    private ActionResult actionResult;

    public Action1572() : base(1572) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {
            bw.Write(actionParam.Get<byte>("Type"));
        });
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["TrainingId"] = reader.getInt();
        this.actionResult["exp"] = reader.getInt();
        // EndTime is read with getDateTime, the same call the 1551 research records use for their
        // end time.
        this.actionResult["EndTime"] = reader.getDateTime();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
