/*
 * Sends an empty request for Actions.查看共享的家 and decodes a single int, ShareHome.
 * MarryDec.OnGetShareHome replaces any earlier Callback because it is assigned with =.
 */
using System.Net.Sockets;


//查看共享的家
public class Action3047 : GameAction
{
    private ActionResult actionResult;

    public Action3047() : base((int)Actions.查看共享的家)
    {
        this.Callback = MarryDec.OnGetShareHome;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        //共享的家
        actionResult["ShareHome"] = reader.getInt();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
