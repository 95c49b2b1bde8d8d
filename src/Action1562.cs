/*
 * Sends a one-byte num as action 1562. It decodes an Xianbi amount, a counted list of items with
 * two counts each, and a final GetItemId.
 */
using System.IO;

public class Action1562 : GameAction {
    private ActionResult actionResult;

    public Action1562() : base(1562) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {
            bw.Write(actionParam.Get<byte>("num"));
        });
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["Xianbi"] = reader.getInt();
        // Item records use the same three-int layout as action 1555, and a zero count gives an
        // empty array.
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
        // GetItemId follows the item list, so it is read only after every record has been read.
        this.actionResult["GetItemId"] = reader.getInt();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
