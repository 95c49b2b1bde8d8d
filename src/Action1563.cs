/// <summary>
/// Sends action 1563 with no parameters and decodes a training id, exp, a type byte, an added exp
/// and a ushort use count for SkillDec.UseTrainingProp.
/// </summary>
public class Action1563 : GameAction {
    private ActionResult actionResult;

    public Action1563() : base(1563) {
        Callback = SkillDec.UseTrainingProp;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {}

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["TrainingID"] = reader.getInt();
        this.actionResult["Exp"] = reader.getInt();
        // Type stays a raw byte rather than being turned into a bool.
        this.actionResult["Type"] = reader.getByte();
        this.actionResult["AddExp"] = reader.getInt();
        this.actionResult["UseNum"] = reader.getUShort();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
