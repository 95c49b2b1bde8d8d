/// <summary>
/// Sends a friend id, an item UUID string and an item count under id 1625, reads three ints back,
/// and sets FriendJyDec.OnGiveFriendItem as Callback.
/// </summary>
public class Action1625 : GameAction
{
    public Action1625()
        : base(1625)
    {
        base.Callback = new System.Action<ActionResult>(FriendJyDec.OnGiveFriendItem);
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("FriendID", actionParam.Get<int>("friendID"));
        writer.writeString("ItemUUID", actionParam.Get<string>("itemUUID"));
        writer.writeInt32("ItemNum", actionParam.Get<int>("itemNum"));
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        // The three ints are read in the order ItemID, FreePropNum, LimitPropNum. Swapping two
        // reads would mislabel the counts without any error.
        this.actionResult["ItemID"] = reader.getInt();
        this.actionResult["FreePropNum"] = reader.getInt();
        this.actionResult["LimitPropNum"] = reader.getInt();
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
