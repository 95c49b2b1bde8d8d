
//排行榜向服务器请求数据
public class Action1111 : GameAction
{
    private ActionResult actionResult;

    public Action1111() : base(1111)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // Sends one named byte that selects the list, and the reply repeats that byte first.
        writer.writeByte("RankType", actionParam.Get<byte>("rankType"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["RankType"] = reader.getByte();
        // The count is one byte, so there are at most 255 rows; unlike the other list replies,
        // these rows are read without recordBegin and recordEnd around them.
        int count = reader.getByte();
        ActionResult[] rankList = new ActionResult[count];
        for (int i = 0; i < count; i++)
        {
            ActionResult subResult = new ActionResult();
            // Each row is two strings, two 32-bit values and a role id, read in this order.
            subResult["Name1"] = reader.readString();
            subResult["Name2"] = reader.readString();
            subResult["Data1"] = reader.getInt();
            subResult["Data2"] = reader.getInt();
            subResult["RoleId"] = reader.getInt();
            rankList[i] = subResult;
        }
        actionResult["RankList"] = rankList;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
