/*
 * Sends action 1304 with no parameters and decodes a pupil id, a pupil name and two flags, for
 * TeacherDec.OnWantTeacherBreak.
 */
using System;

public class Action1304 : GameAction {
    private ActionResult actionResult;

    public Action1304() : base(1304) {
        // Delegate.Combine appends the handler, so a callback already set stays and runs before
        // it.
        this.Callback = (Action<ActionResult>)Delegate.Combine(this.Callback, new Action<ActionResult>(TeacherDec.OnWantTeacherBreak));
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {}

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["PupilId"] = reader.getUInt();
        this.actionResult["PupilName"] = reader.readString();
        // Each flag arrives as one byte, and any nonzero value reads as true.
        this.actionResult["Reward"] = reader.getByte() != 0;
        this.actionResult["Luxury"] = reader.getByte() != 0;
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
