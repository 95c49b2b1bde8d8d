/*
 * Sends the partner id as a byte, then the new name string. It decodes the partner ID byte and the
 * Name string from the reply.
 */
using System.Net.Sockets;


//伙伴改名
public class Action3031 : GameAction
{
    private ActionResult actionResult;

    public Action3031()
        : base((int)Actions.伙伴改名)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            // The keys are lowercase pattnerId and name. The id is read as a byte, so only ids 0
            // to 255 can be sent.
            bw.Write(actionParam.Get<byte>("pattnerId"));
            bw.Write(actionParam.Get<string>("name"));
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["ID"] = reader.getByte();
        actionResult["Name"] = reader.readString();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
