/*
 * Requests action 1512 with an empty body and decodes a count, four currency amounts and a counted
 * list of props with the same record layout as action 1505.
 */
using System.IO;

public class Action1512 : GameAction {
    private ActionResult actionResult;

    public Action1512() : base(1512) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {});
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        // The 1505 reply starts with a UUID string, while this one starts with an int. The four
        // amounts and the prop list after it match.
        this.actionResult["Num"] = reader.getInt();
        this.actionResult["Currency"] = reader.getInt();
        this.actionResult["XianStone"] = reader.getInt();
        this.actionResult["LingStone"] = reader.getInt();
        this.actionResult["AdventureMedal"] = reader.getInt();
        int ArrayCount = reader.getInt();
        ActionResult[] children_1Array = new ActionResult[ArrayCount];
        for (int i = 0; i < ArrayCount; i++) {
            ActionResult children_1 = new ActionResult();
            // Each prop record is four reads bracketed by recordBegin and recordEnd: a string,
            // then three ints.
            reader.recordBegin();
            children_1["PropUUID"] = reader.readString();
            children_1["PropId"] = reader.getInt();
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
