/*
 * Sends the chosen answer as one byte and decodes a Type byte and an Answer byte from the reply.
 * QuestionDec.OnChooseCoupleAnswer is assigned with =, replacing any earlier Callback handler.
 */
using System;
using System.Net.Sockets;


//选择协议包答案
public class Action3052 : GameAction
{
    private ActionResult actionResult;

    public Action3052() : base((int)Actions.选择协议包答案)
    {
        this.Callback = QuestionDec.OnChooseCoupleAnswer;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            // The answer is limited to one byte on the wire.
            bw.Write(actionParam.Get<byte>("Answer"));
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        actionResult["Type"] = reader.getByte();

        actionResult["Answer"] = reader.getByte();

    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
