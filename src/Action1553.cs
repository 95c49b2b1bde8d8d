/*
 * Sends a xinfa id and a one-click flag as action 1553 and decodes the returned xinfa id and an
 * Xianbi amount.
 */
using System.IO;

public class Action1553 : GameAction {
    private ActionResult actionResult;

    public Action1553() : base(1553) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {
            bw.Write(actionParam.Get<int>("xinfaId"));
            // BinaryWriter writes the int as four bytes and then the bool as a single byte.
            bw.Write(actionParam.Get<bool>("isOneClick"));
        });
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["XinfaId"] = reader.getInt();
        this.actionResult["Xianbi"] = reader.getInt();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
