/*
 * Requests the spouse relationship with an empty body. It decodes SpouseName, SpouseRoleId as a
 * uint and MarryTitleStyle as a byte. MarryDec.OnGetMarryInfo is assigned with =, replacing any
 * earlier Callback handler.
 */
using System.Net.Sockets;
using UnityEngine;


//查看夫妻关系
public class Action3045 : GameAction
{
    private ActionResult actionResult;

    public Action3045()
        : base((int)Actions.查看夫妻关系)
    {
        this.Callback = MarryDec.OnGetMarryInfo;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // The lambda writes nothing, so the request carries no parameters.
        this.WriteBinary(writer, bw =>
        {

        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        actionResult["SpouseName"] = reader.readString();

        actionResult["SpouseRoleId"] = reader.getUInt();

        actionResult["MarryTitleStyle"] = reader.getByte();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
