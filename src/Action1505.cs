/// <summary>
/// Sends a mail UUID as action 1505 and decodes the UUID, four currency amounts and a counted list
/// of props, each with a UUID, an id and two counts, for YoujianDec.OnGetRewardHomeMail.
/// </summary>
public class Action1505 : GameAction {
    private ActionResult actionResult;

    public Action1505() : base(1505) {
        // Method-group assignment replaces any existing callback instead of appending to it.
        Callback = YoujianDec.OnGetRewardHomeMail;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        writer.writeString("EmailUUID", actionParam.Get<string>("emailUUID"));
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["EmailUUID"] = reader.readString();
        this.actionResult["Currency"] = reader.getInt();
        this.actionResult["XianStone"] = reader.getInt();
        this.actionResult["LingStone"] = reader.getInt();
        this.actionResult["AdventureMedal"] = reader.getInt();
        // The prop list follows the four amounts. Each record is read between recordBegin and
        // recordEnd, and a count of zero leaves Children_1 as an empty array.
        int ArrayCount = reader.getInt();
        ActionResult[] children_1Array = new ActionResult[ArrayCount];
        for (int i = 0; i < ArrayCount; i++) {
            ActionResult children_1 = new ActionResult();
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
