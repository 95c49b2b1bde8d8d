/// <summary>
/// Sends a skill id as the named Int32 field SkillId under action 1561 and decodes an Xianbi amount
/// followed by a new skill id.
/// </summary>
public class Action1561 : GameAction {
    private ActionResult actionResult;

    public Action1561() : base(1561) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        writer.writeInt32("SkillId", actionParam.Get<int>("skillId"));
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["Xianbi"] = reader.getInt();
        this.actionResult["newSkillId"] = reader.getInt();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
