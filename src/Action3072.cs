/*
 * Sends a TalentId byte for Actions.启用天赋 and decodes the TalentId byte from the reply. The
 * constructor attaches no Callback.
 */
using System.Net.Sockets;


//启用天赋
public class Action3072 : GameAction
{
    private ActionResult actionResult;

    public Action3072() : base((int)Actions.启用天赋)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            // The value is cast to byte, so only ids 0 to 255 can be sent.
            bw.Write((byte)actionParam["TalentId"]);
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["TalentId"] = reader.getByte();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
