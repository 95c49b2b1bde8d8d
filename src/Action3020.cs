/*
 * Requests one partner by its int PattnerID. The reply is decoded with
 * Action3022.DecodePackageOnePattner in full mode, so it yields ID, State, seven stat ints and the
 * equipment block.
 */
using System.Net.Sockets;


//1.伙伴查看(包括强化数据)
public class Action3020 : GameAction
{
    private ActionResult actionResult;

    public Action3020() : base((int)Actions.伙伴查看)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("PattnerID", actionParam.Get<int>("PattnerID"));
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        // order starts at 0, so if the decoded partner has activation byte 2, its State is 0.
        byte order = 0;
        Action3022.DecodePackageOnePattner(actionResult, reader, ref order);
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
