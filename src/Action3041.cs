/*
 * Decodes a server-pushed Actions.求婚他人 notice that carries the requester's RoleId as a uint and
 * RoleName as a string. MarryDec.OnWantMarryMe is added to Callback.
 */
using System.Net.Sockets;
using UnityEngine;

//求婚他人
public class Action3041 : GameAction
{
    private ActionResult actionResult;

    public Action3041()
        : base((int)Actions.求婚他人)
    {
        this.Callback += MarryDec.OnWantMarryMe;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // Nothing is written here; SendParameter only fires Debug.Assert.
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
