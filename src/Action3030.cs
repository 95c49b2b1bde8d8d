/*
 * Sends partner id and equipment type as bytes for Actions.伙伴装备强化. It decodes the partner ID byte,
 * HomeCoin as an int and EquipRefineLv as a byte. The constructor sets no Callback.
 */
using System.Net.Sockets;


//伙伴装备强化
public class Action3030 : GameAction
{
    private ActionResult actionResult;

    public Action3030()
        : base((int)Actions.伙伴装备强化)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            bw.Write((byte)actionParam["PattnerId"]);
            bw.Write((byte)actionParam["EquipType"]);
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["ID"] = reader.getByte();
        //银两
        actionResult["HomeCoin"] = reader.getInt();
        // EquipRefineLv is a single byte, so it can only hold values from 0 to 255.
        actionResult["EquipRefineLv"] = reader.getByte();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
