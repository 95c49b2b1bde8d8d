/*
 * Requests action 1303 with no parameters and decodes a reply of two strings, into a result that
 * goes to TeacherDec.OnGetInfo.
 */
using System;
using System.IO;

public class Action1303 : GameAction {
    private ActionResult actionResult;

    public Action1303() : base(1303) {
        // This assigns rather than combines, so this handler replaces any callback set before it.
        Callback = new Action<ActionResult>(TeacherDec.OnGetInfo);
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {});
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["TeacherPupilTitle"] = reader.readString();
        this.actionResult["JieyiTitle"] = reader.readString();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
