/*
 * Decodes the reply to Actions.查询守塔战况 into a nested ActionResult. The reply holds a FactionList,
 * and each faction entry carries a FactionName and a TowerList of per-tower scores. The request
 * sends no parameters. The constructor sets GangDec.OnGetDuoQiTower as the Callback with plain
 * assignment, so it replaces any handler set earlier.
 */
using System.Net.Sockets;

//查询守塔战况
public class Action3008 : GameAction
{
    private ActionResult actionResult;

    public Action3008() : base((int)Actions.查询守塔战况)
    {
        this.Callback = GangDec.OnGetDuoQiTower;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        // The faction count is a single byte, so at most 255 factions fit. A count of 0 gives an
        // empty FactionList array, not null.
        int lengthFaction = (int)reader.getByte();
        ActionResult[] arFaction = new ActionResult[lengthFaction];
        for (int i = 0; i < lengthFaction; i++)
        {
            ActionResult subRecord = new ActionResult();
            reader.recordBegin();
            {
                subRecord["FactionName"] = reader.readString();

                // Each faction has its own one-byte tower count, read after the name, so the tower
                // records sit inside the faction record.
                int lengthTower = (int)reader.getByte();
                ActionResult[] arTower = new ActionResult[lengthTower];
                for (int j = 0; j < lengthTower; j++)
                {
                    ActionResult subSubRecord = new ActionResult();
                    reader.recordBegin();
                    {
                        // The reads must follow the packet order: TotalScore (short), TowerId
                        // (byte), CurrentScore (short). Swapping any two would misalign every
                        // later field.
                        subSubRecord["TotalScore"] = reader.getShort();
                        subSubRecord["TowerId"] = reader.getByte();
                        subSubRecord["CurrentScore"] = reader.getShort();
                    }
                    reader.recordEnd();
                    arTower[j] = subSubRecord;
                }
                subRecord["TowerList"] = arTower;
            }
            reader.recordEnd();
            arFaction[i] = subRecord;
        }
        actionResult["FactionList"] = arFaction;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
