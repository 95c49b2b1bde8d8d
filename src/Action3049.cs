/*
 * Decodes a server-pushed Actions.求问他人 notice with the asker's uint RoleId and RoleName, the same
 * layout as Action3041. QuestionDec.OnWantQuestionMe is added to Callback.
 */
using System.Net.Sockets;
using UnityEngine;

//求问他人
public class Action3049 : GameAction
{
    private ActionResult actionResult;

    public Action3049() : base((int)Actions.求问他人)
    {
        this.Callback += QuestionDec.OnWantQuestionMe;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // Nothing is written; SendParameter only fires Debug.Assert.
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
