/*
 * Fetches one mail by UUID as action 1502. It decodes the title, send time, content, a counted
 * list of reward items and five trailing values.
 */
using System.IO;

public class Action1502 : GameAction {
    private ActionResult actionResult;

    public Action1502() : base(1502) {}

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {
            // BinaryWriter.Write(string) puts the string's length before it, so the UUID goes out
            // length-prefixed.
            bw.Write(actionParam.Get<string>("emailUUID"));
        });
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["EmailUUID"] = reader.readString();
        this.actionResult["Title"] = reader.readString();
        this.actionResult["SendDateTime"] = reader.getDateTime();
        this.actionResult["Content"] = reader.readString();
        int ArrayCount = reader.getInt();
        ActionResult[] rewardItemArray = new ActionResult[ArrayCount];
        for (int i = 0; i < ArrayCount; i++) {
            ActionResult rewardItem = new ActionResult();
            reader.recordBegin();
            rewardItem["ItemID"] = reader.getInt();
            rewardItem["ItemNum"] = reader.getInt();
            reader.recordEnd();
            rewardItemArray[i] = rewardItem;
        }
        this.actionResult["RewardItem"] = rewardItemArray;
        // These five values follow the reward list, so any change in the item record layout shifts
        // every read after it.
        this.actionResult["Currency"] = reader.getInt();
        this.actionResult["Ingot"] = reader.getInt();
        // Status is kept as the raw byte, not turned into a bool as the flags in other actions
        // are.
        this.actionResult["Status"] = reader.getByte();
        this.actionResult["Diamond"] = reader.getInt();
        this.actionResult["AdventureMedal"] = reader.getInt();
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }
}
