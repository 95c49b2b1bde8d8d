/*
 * Requests talent data with an empty body. It decodes two byte arrays, ActiveTalentId and
 * TalentIdArr, then four single bytes: Talent1, Talent1New, Talent2 and Talent2New.
 */
using System.Net.Sockets;


//查看天赋
public class Action3071 : GameAction
{
    private ActionResult actionResult;

    public Action3071() : base((int)Actions.查看天赋)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {

        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        // The two readBytes calls come first in the packet, and the fixed one-byte fields follow
        // them, so this order must be kept.
        actionResult["ActiveTalentId"] = reader.readBytes();
        actionResult["TalentIdArr"] = reader.readBytes();
        actionResult["Talent1"] = reader.getByte();
        actionResult["Talent1New"] = reader.getByte();
        actionResult["Talent2"] = reader.getByte();
        actionResult["Talent2New"] = reader.getByte();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
