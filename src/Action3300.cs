/*
 * Sends the value of parameter key pkUserId as a named int field PkUserId, reads nothing from the
 * reply and returns an empty ActionResult.
 */
using System.Net.Sockets;
using UnityEngine;

public class Action3300 : GameAction
{
    public Action3300() : base(3300) { }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("PkUserId", (int)actionParam.Get<int>("pkUserId"));
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
    }

    public override ActionResult GetResponseData()
    {
        return this.actionResult;
    }

    private ActionResult actionResult;
}
