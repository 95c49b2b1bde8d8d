/*
 * Requests action 1557 with an empty body and decodes an unsigned short dressNum followed by an
 * int XianStone, with no lists.
 */
using System.IO;

public class Action1557 : GameAction {
    private ActionResult actionResult;

    public Action1557() : base(1557) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {});
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        // dressNum keeps a lowercase key, unlike most keys in these results.
        this.actionResult["dressNum"] = reader.getUShort();
        this.actionResult["XianStone"] = reader.getInt();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
