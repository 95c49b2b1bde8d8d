/*
 * Sends partner id, equipment type and an IsSave value, one byte each, for Actions.伙伴装备属性洗练_保存. It
 * decodes the partner ID byte, then the equipment info through Action2303.DecodeEquipInfo.
 */
using System.Net.Sockets;


//伙伴洗练保存
public class Action3027 : GameAction
{
    private ActionResult actionResult;

    public Action3027()
        : base((int)Actions.伙伴装备属性洗练_保存)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            bw.Write((byte)actionParam["PattnerId"]);
            bw.Write((byte)actionParam["EquipType"]);
            // IsSave is the third byte and is not part of Action3026's request. Apart from it, the
            // two actions share their request and reply layouts.
            bw.Write((byte)actionParam["IsSave"]);
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["ID"] = reader.getByte();
        Action2303.DecodeEquipInfo(actionResult, reader, false);
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
