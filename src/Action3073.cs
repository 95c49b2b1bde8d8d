/*
 * Sends a TalentId byte for Actions.重置天赋, the same request layout as Action3072. It decodes two
 * bytes from the reply: TalentId, then RemoveTalentId.
 */
using System.Net.Sockets;


//重置天赋
public class Action3073 : GameAction
{
    private ActionResult actionResult;

    public Action3073() : base((int)Actions.重置天赋)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            bw.Write((byte)actionParam["TalentId"]);
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["TalentId"] = reader.getByte();
        // RemoveTalentId is the second byte and follows TalentId directly.
        actionResult["RemoveTalentId"] = reader.getByte();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
