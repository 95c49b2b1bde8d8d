/*
 * Sends an empty request and decodes three values from the reply: AddCon as a byte, AddFounds as a
 * short and XianStone as an int. The constructor sets no Callback.
 */
using System.Net.Sockets;


//活跃度领取每日奖励
public class Action3012 : GameAction
{
    private ActionResult actionResult;

    public Action3012() : base((int)Actions.活跃度领取每日奖励)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        //领取的帮贡
        actionResult["AddCon"] = reader.getByte();
        //领取的活跃度
        actionResult["AddFounds"] = reader.getShort();
        actionResult["XianStone"] = reader.getInt();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
