/*
 * Sends a new gang name and decodes the Name string and a XianStone int from the reply.
 * GangDec.OnGangRename is added to Callback with +=.
 */
using System.Net.Sockets;


//修改帮会名字
public class Action3011 : GameAction
{
    private ActionResult actionResult;

    public Action3011()
        : base((int)Actions.修改帮会名字)
    {
        this.Callback += GangDec.OnGangRename;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
            {
                bw.Write(actionParam.Get<string>("Name"));
            });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        actionResult["Name"] = reader.readString();
        // XianStone is a four-byte int that follows the variable-length name, so the name has to
        // be read first.
        actionResult["XianStone"] = reader.getInt();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
