/*
 * Sends a partner id and an equipment type, each narrowed to one byte, for Actions.伙伴装备属性提升. The
 * reply is decoded as three ints: PattnerID, EquipID and HomeCoin. The constructor attaches no
 * Callback.
 */
using System.Net.Sockets;


//---------------------------------------------------------------------
	    //功能：伙伴装备属性提升
	    //---------------------------------------------------------------------
public class Action3023 : GameAction
{
    private ActionResult actionResult;

    public Action3023() : base((int)Actions.伙伴装备属性提升)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            // The partner id is written first and the equipment type second, one byte each. The
            // reply calls the second value EquipID and reads it as an int.
            bw.Write((byte)actionParam["PattnerId"]);
            bw.Write((byte)actionParam["EquipType"]);
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        //伙伴ID
        actionResult["PattnerID"] = reader.getInt();
        //装备类型（1-5）  5个部位
        actionResult["EquipID"] = reader.getInt();
        //装备属性提升消耗银两
        actionResult["HomeCoin"] = reader.getInt();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
