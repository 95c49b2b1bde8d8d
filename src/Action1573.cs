/// <summary>
/// Sends action 1573 with no parameters and decodes a ushort count, an added amount and an energy
/// total for SkillDec.UseEnegy.
/// </summary>
public class Action1573 : GameAction {
    private ActionResult actionResult;

    public Action1573() : base(1573) {
        Callback = SkillDec.UseEnegy;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {}

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        // Num is the only unsigned short; the other two values are ints.
        this.actionResult["Num"] = reader.getUShort();
        this.actionResult["Add"] = reader.getInt();
        this.actionResult["Energy"] = reader.getInt();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
