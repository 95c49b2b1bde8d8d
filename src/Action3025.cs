/*
 * Requests an attribute recast for a partner's equipment, sending partner id, equipment type and
 * recastNum as one byte each. The reply starts with the partner ID byte.
 * Action2303.DecodePackageEquipRecast decodes the rest, with false passed as its third argument.
 */
using System.Net.Sockets;

//-----------------------------------------------------------------
//功能：强化属性重洗
//-----------------------------------------------------------------
public class Action3025 : GameAction
{
    private ActionResult actionResult;

    public Action3025() : base((int)Actions.伙伴装备属性洗练_重洗)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            bw.Write((byte)actionParam["PattnerId"]);
            bw.Write((byte)actionParam["EquipType"]);
            bw.Write((byte)actionParam["recastNum"]);
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        //伙伴编号
        actionResult["ID"] = reader.getByte();
        // The ID byte has to be read before the reader is handed on, because the shared decoder
        // continues from the current position.
        Action2303.DecodePackageEquipRecast(actionResult, reader, false);
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
