/*
 * Requests the world boss damage ranking with no parameters. It decodes an int-counted RankList of
 * role names with double Contri values, then the player's own OwnContri.
 * BiwuDec.OnGetWorldBossRankRank replaces any earlier Callback.
 */
using System.Net.Sockets;

//查看世界boss伤害排行
public class Action3110 : GameAction
{
    private ActionResult actionResult;

    public Action3110()
        : base((int)Actions.世界Boss角色排名)
    {
        this.Callback = BiwuDec.OnGetWorldBossRankRank;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        // The count is a four-byte int. A count of zero gives an empty RankList, and OwnContri is
        // still read afterwards.
        int lengthRank = (int)reader.getInt();
        ActionResult[] arRank = new ActionResult[lengthRank];
        for (int i = 0; i < lengthRank; i++)
        {
            ActionResult subRecord = new ActionResult();
            reader.recordBegin();
            {
                subRecord["RoleName"] = reader.readString();
                subRecord["Contri"] = reader.getDouble();
            }
            reader.recordEnd();
            arRank[i] = subRecord;
        }
        actionResult["RankList"] = arRank;

        // OwnContri comes after the whole list, so every rank record must be read before it.
        actionResult["OwnContri"] = reader.getDouble();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
