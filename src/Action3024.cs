/*
 * Sends PattnerID as an int and the active flag as byte 1 or 0. Then it decodes ID, Active and
 * Order from the reply.
 */
using System.Net.Sockets;


//修改伙伴出战状态
public class Action3024 : GameAction
{
    private ActionResult actionResult;

    public Action3024() : base((int)Actions.修改伙伴出战状态) { }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // The input keys are lowercase pattnerID and active, unlike the field names written to the
        // packet.
        writer.writeInt32("PattnerID", actionParam.Get<int>("pattnerID"));
        writer.writeByte("Active", (byte)(actionParam.Get<bool>("active") ? 1 : 0));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["ID"] = (byte)reader.getInt();
        // Any nonzero byte is read back as true, mirroring how the request encodes true as 1.
        actionResult["Active"] = reader.getByte() == 0 ? false : true;
        actionResult["Order"] = reader.getInt();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
