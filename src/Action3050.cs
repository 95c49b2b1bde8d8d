/*
 * Sends a uint TargetRoleId and a bool Agree for Actions.求问回复, the same request layout as
 * Action3042 and Action3044. The reply has no fields, so DecodePackage creates only an empty
 * ActionResult.
 */
using System.Net.Sockets;

//求问回复
public class Action3050 : GameAction
{
    private ActionResult actionResult;

    public Action3050() : base((int)Actions.求问回复)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            bw.Write(actionParam.Get<uint>("TargetRoleId"));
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
