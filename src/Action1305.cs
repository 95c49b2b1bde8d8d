/*
 * Sends a pupil role id and an agree flag as action 1305. It decodes a reply of teacher and pupil
 * ids and names, a reward flag and a title, and TeacherDec.OnResponseBreak, appended to the
 * callback, receives it.
 */
using System;
using System.IO;

public class Action1305 : GameAction {
    private ActionResult actionResult;

    public Action1305() : base(1305) {
        this.Callback = (Action<ActionResult>)Delegate.Combine(this.Callback, new Action<ActionResult>(TeacherDec.OnResponseBreak));
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {
            // BinaryWriter writes the uint as four little-endian bytes and the bool as one byte,
            // so the other side must read them in this order.
            bw.Write(actionParam.Get<uint>("pupilRoleId"));
            bw.Write(actionParam.Get<bool>("agree"));
        });
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["TeacherId"] = reader.getUInt();
        this.actionResult["TeacherName"] = reader.readString();
        this.actionResult["PupilId"] = reader.getUInt();
        this.actionResult["PupilName"] = reader.readString();
        this.actionResult["Reward"] = reader.getByte() != 0;
        this.actionResult["TeacherPupilTitle"] = reader.readString();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
