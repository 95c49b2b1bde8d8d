/*
 * Requests action 1551 with an empty body and decodes one large reply made of three counted lists
 * and some single values. Inner entries hold an id each, sect entries an id and a dress flag, and
 * research entries an id, exp, a flag and an end time. A ushort limit and several trailing values
 * come with them. Every read advances the same reader, so the sections must be read in exactly
 * this order.
 */
using System.IO;

public class Action1551 : GameAction {
    private ActionResult actionResult;

    public Action1551() : base(1551) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {});
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        int ArrayCount = reader.getInt();
        ActionResult[] innerListArray = new ActionResult[ArrayCount];
        for (int i = 0; i < ArrayCount; i++) {
            ActionResult innerList = new ActionResult();
            reader.recordBegin();
            innerList["XinfaId"] = reader.getInt();
            reader.recordEnd();
            innerListArray[i] = innerList;
        }
        this.actionResult["InnerList"] = innerListArray;
        // This limit sits between the first and second lists, not at the end, so it must be read
        // before the next count.
        this.actionResult["ZhaoshiLimit"] = reader.getUShort();
        // ArrayCount is reused for each list, and each count is read just before its own records.
        ArrayCount = reader.getInt();
        ActionResult[] sectListArray = new ActionResult[ArrayCount];
        for (int i = 0; i < ArrayCount; i++) {
            ActionResult sectList = new ActionResult();
            reader.recordBegin();
            sectList["ZhaoshiId"] = reader.getInt();
            sectList["IsDress"] = reader.getByte() != 0;
            reader.recordEnd();
            sectListArray[i] = sectList;
        }
        this.actionResult["SectList"] = sectListArray;
        ArrayCount = reader.getInt();
        ActionResult[] researchListArray = new ActionResult[ArrayCount];
        for (int i = 0; i < ArrayCount; i++) {
            ActionResult researchList = new ActionResult();
            reader.recordBegin();
            researchList["TrainingId"] = reader.getInt();
            researchList["Exp"] = reader.getInt();
            researchList["IsTraining"] = reader.getByte() != 0;
            researchList["EndTime"] = reader.getDateTime();
            reader.recordEnd();
            researchListArray[i] = researchList;
        }
        this.actionResult["ResearchList"] = researchListArray;
        // These trailing values follow the research list. TrainingTimes is a signed short, and
        // SpeedDown is a byte turned into a bool.
        this.actionResult["TrainingTimes"] = reader.getShort();
        this.actionResult["SpeedDown"] = (reader.getByte() != 0);
        this.actionResult["LiandanId"] = reader.getInt();
        this.actionResult["CookId"] = reader.getInt();
        this.actionResult["DrawId"] = reader.getInt();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
