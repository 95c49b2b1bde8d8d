/*
 * Uses the same wire format as Action3020 but under Actions.普通伙伴查看. It sends the int PattnerID and
 * decodes one full partner record through Action3022.DecodePackageOnePattner.
 */
using System.Net.Sockets;


//2.普通伙伴查看
public class Action3021 : GameAction
{
    private ActionResult actionResult;

    public Action3021() : base((int)Actions.普通伙伴查看)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("PattnerID", actionParam.Get<int>("PattnerID"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        // order is local and discarded, so the decoder's increment of it has no effect outside
        // this call.
        byte order = 0;
        Action3022.DecodePackageOnePattner(actionResult, reader, ref order);
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
