/*
 * Sends a group byte for Actions.转职. It decodes CostXianShi as an unsigned short, XianShi as an
 * int and Group as a byte. CreateRoleDec.OnZhuanZhi is set as the sole Callback.
 */
using System.Net.Sockets;


//转职
public class Action3048 : GameAction
{
    private ActionResult actionResult;

    public Action3048() : base((int)Actions.转职)
    {
        this.Callback = CreateRoleDec.OnZhuanZhi;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            // The input key is lowercase group, while the reply field is Group.
            bw.Write((byte)actionParam["group"]);
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["CostXianShi"] = reader.getUShort();
        actionResult["XianShi"] = reader.getInt();
        actionResult["Group"] = reader.getByte();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
