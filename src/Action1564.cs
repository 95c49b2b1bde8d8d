/*
 * Requests action 1564 with an empty body and decodes a counted list of player buffs, each an id
 * and a LastMinute value, for CreateRoleDec.OnGetPlayerBuff.
 */
using System.IO;

public class Action1564 : GameAction {
    private ActionResult actionResult;

    public Action1564() : base(1564) {
        // This replaces any callback set earlier rather than adding to it.
        Callback = CreateRoleDec.OnGetPlayerBuff;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {});
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        int ArrayCount = reader.getInt();
        ActionResult[] playerBuffListArray = new ActionResult[ArrayCount];
        for (int i = 0; i < ArrayCount; i++) {
            ActionResult playerBuffList = new ActionResult();
            // Each buff record is two ints between recordBegin and recordEnd, and zero buffs give
            // an empty array.
            reader.recordBegin();
            playerBuffList["ID"] = reader.getInt();
            playerBuffList["LastMinute"] = reader.getInt();
            reader.recordEnd();
            playerBuffListArray[i] = playerBuffList;
        }
        this.actionResult["PlayerBuffList"] = playerBuffListArray;
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
