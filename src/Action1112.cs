
//排行榜更多所有角色的队伍信息
public class Action1112 : GameAction
{
    private ActionResult actionResult;

    public Action1112() : base(1112)
    {
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // Requests one page by size and index. The reply echoes both and adds the total page count
        // before the rows.
        writer.writeInt32("OnePageRowCount", actionParam.Get<int>("onePageRowCount"));
        writer.writeInt32("PageIdx", actionParam.Get<int>("pageIdx"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        
        actionResult["OnePageRowCount"] = reader.getInt();
        
        actionResult["PageIdx"] = reader.getInt();
        
        actionResult["TotalPageCount"] = reader.getInt();
        // A 32-bit row count sizes the array; each row is a record of role id, name, pet id and a
        // 32-bit total.
        int cnt1 = reader.getInt();
        ActionResult[] list1 = new ActionResult[cnt1];
        for (int i = 0; i < cnt1; i++)
        {
            ActionResult subResult = new ActionResult();
            reader.recordBegin();
            subResult["RoleId"] = reader.getInt();
            subResult["RoleName"] = reader.readString();
            subResult["PetId"] = reader.getInt();
            subResult["TotalProtetial"] = reader.getInt();
            reader.recordEnd();
            list1[i] = subResult;
        }
        // Stored under RankList even when the page has no rows, as an empty array.
        actionResult["RankList"] = list1;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
