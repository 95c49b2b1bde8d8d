/*
 * Sends partner id and equipment type as bytes, then propId and targetId as ints, for
 * Actions.伙伴装备打孔.
 */
using System.Net.Sockets;


//伙伴宝石打孔
public class Action3028 : GameAction
{
    private ActionResult actionResult;

    public Action3028()
        : base((int)Actions.伙伴装备打孔)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            bw.Write((byte)actionParam["PattnerId"]);
            bw.Write((byte)actionParam["EquipType"]);
            // propId and targetId go out as four-byte ints after the two one-byte fields, in this
            // order.
            bw.Write(actionParam.Get<int>("propId"));
            bw.Write(actionParam.Get<int>("targetId"));
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
