/*
 * Sends partner id and equipment type as bytes for Actions.伙伴装备属性洗练_锁定. It then reads the partner
 * ID byte and passes the rest of the reply to Action2303.DecodeEquipInfo with false.
 */
using System.Net.Sockets;


//伙伴洗练锁定
public class Action3026 : GameAction
{
    private ActionResult actionResult;

    public Action3026()
        : base((int)Actions.伙伴装备属性洗练_锁定)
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
        // Action3027 makes the same decoder call, so both replies share one layout after the ID
        // byte.
        Action2303.DecodeEquipInfo(actionResult, reader, false);
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
