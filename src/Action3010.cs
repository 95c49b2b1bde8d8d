/*
 * Sends a gift code string and a flag byte for Actions.帮会礼包 and reads back a single Flag byte. The
 * constructor attaches no Callback, so the result is reached only through GetResponseData.
 */
using System.Net.Sockets;


//------------------------------------------------------------------------
//功能：帮会礼包
//------------------------------------------------------------------------
public class Action3010 : GameAction
{
    private ActionResult actionResult;

    public Action3010() : base((int)Actions.帮会礼包)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            // The write order fixes the packet layout: the code string comes before the flag byte.
            bw.Write(actionParam.Get<string>("Code"));
            bw.Write(actionParam.Get<byte>("Flag"));
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["Flag"] = reader.getByte();//0为成功
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
