/// <summary>
/// Sends a zhaoshi id as the named Int32 field ZhaoshiId under action 1555. It decodes the id, an
/// Xianbi amount and a counted list of items with two counts each.
/// </summary>
public class Action1555 : GameAction {
    private ActionResult actionResult;

    public Action1555() : base(1555) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        writer.writeInt32("ZhaoshiId", actionParam.Get<int>("zhaoshiId"));
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["ZhaoshiId"] = reader.getInt();
        this.actionResult["Xianbi"] = reader.getInt();
        // Each item record holds three ints between recordBegin and recordEnd, and a zero count
        // gives an empty Children_1 array.
        int ArrayCount = reader.getInt();
        ActionResult[] children_1Array = new ActionResult[ArrayCount];
        for (int i = 0; i < ArrayCount; i++) {
            ActionResult children_1 = new ActionResult();
            reader.recordBegin();
            children_1["ItemId"] = reader.getInt();
            children_1["FreePropNum"] = reader.getInt();
            children_1["LimitPropNum"] = reader.getInt();
            reader.recordEnd();
            children_1Array[i] = children_1;
        }
        this.actionResult["Children_1"] = children_1Array;
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
