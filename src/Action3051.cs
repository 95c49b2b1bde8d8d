/*
 * Sends an empty request and decodes six bytes in a fixed order: NoQuestion, QuestionID,
 * HusbandAnswer, WifeAnswer, BingoCount and lastTime. QuestionDec.OnGetCoupleQuestion is added to
 * Callback with +=, keeping any earlier handler.
 */
using System.Net.Sockets;

//领取协议题库内容（每天一共五题）
public class Action3051 : GameAction
{
    private ActionResult actionResult;

    public Action3051() : base((int)Actions.领取协议包答题题库内容)
    {
        this.Callback += QuestionDec.OnGetCoupleQuestion;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {

    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        actionResult["NoQuestion"] = reader.getByte();
        actionResult["QuestionID"] = reader.getByte();
        actionResult["HusbandAnswer"] = reader.getByte();
        actionResult["WifeAnswer"] = reader.getByte();
        actionResult["BingoCount"] = reader.getByte();
        // lastTime is a single byte, so it can only hold values from 0 to 255.
        actionResult["lastTime"] = reader.getByte();

    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
