/*
 * Sends a uuid string and a SpeedDown flag as action 1574 and decodes a uuid and a flag back under
 * the same keys.
 */
using System.IO;

public class Action1574 : GameAction {
    private ActionResult actionResult;

    public Action1574() : base(1574) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {
            bw.Write(actionParam.Get<string>("uuid"));
            // The uuid goes out length-prefixed and the flag as one byte. The reply's flag is read
            // as a byte, where nonzero means true.
            bw.Write(actionParam.Get<bool>("SpeedDown"));
        });
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["uuid"] = reader.readString();
        this.actionResult["SpeedDown"] = (reader.getByte() != 0);
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
