/*
 * Requests action 1501 with an empty body and decodes a limit plus a counted list of mail entries,
 * each with a UUID, a title and a status.
 */
using System.IO;

public class Action1501 : GameAction {
    private ActionResult actionResult;

    public Action1501() : base(1501) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {});
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["MaxLimit"] = reader.getInt();
        // The count comes before the records. Zero gives an empty array, and a negative count
        // makes the array allocation throw.
        int ArrayCount = reader.getInt();
        ActionResult[] mailItemArray = new ActionResult[ArrayCount];
        for (int i = 0; i < ArrayCount; i++) {
            ActionResult mailItem = new ActionResult();
            // recordBegin and recordEnd bracket each entry, and the three reads between them must
            // follow the sender's field order.
            reader.recordBegin();
            mailItem["EmailUUID"] = reader.readString();
            mailItem["Title"] = reader.readString();
            mailItem["Status"] = reader.getInt();
            reader.recordEnd();
            mailItemArray[i] = mailItem;
        }
        this.actionResult["MailItem"] = mailItemArray;
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
