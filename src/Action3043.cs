/*
 * Decodes a server-pushed Actions.求休他人 notice that carries the requester's uint RoleId and
 * RoleName, in the same layout as Action3041. MarryDec.OnWantDivorceMe is added to Callback.
 */
using System.Net.Sockets;
using UnityEngine;


//求休他人
public class Action3043 : GameAction
{
    private ActionResult actionResult;

    public Action3043()
        : base((int)Actions.求休他人)
    {
        this.Callback += MarryDec.OnWantDivorceMe;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // SendParameter writes nothing and only fires Debug.Assert.
        Debug.Assert(false, "SendParameter");
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        actionResult["RoleId"] = reader.getUInt();
        actionResult["RoleName"] = reader.readString();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
