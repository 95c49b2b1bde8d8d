/// <summary>
/// Sends a training id as the named Int32 field TrainingId under action 1560. The reply carries no
/// fields, leaving an empty ActionResult.
/// </summary>
public class Action1560 : GameAction {
    private ActionResult actionResult;

    public Action1560() : base(1560) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        writer.writeInt32("TrainingId", actionParam.Get<int>("trainingId"));
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
