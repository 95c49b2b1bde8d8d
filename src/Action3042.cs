/*
 * Replies to Actions.求婚回复 by sending the target's uint role id and a bool agreement. The reply
 * carries no fields, so DecodePackage creates only an empty ActionResult.
 */
using System.Net.Sockets;


//对求婚回复
public class Action3042 : GameAction
{
    private ActionResult actionResult;

    public Action3042()
        : base((int)Actions.求婚回复)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            bw.Write(actionParam.Get<uint>("TargetRoleId"));
            // This TargetRoleId then Agree pair is the same request layout that Action3044 and
            // Action3050 send.
            bw.Write(actionParam.Get<bool>("Agree"));
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
