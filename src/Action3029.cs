/*
 * Sends partner id, equipment type and an int propId to inlay a gem. It reads the partner ID byte
 * and hands the rest of the reply to DecodePackageInlayOk. That helper is internal static, so it
 * runs without an instance. It decodes HomeCoin, EquipID, an int-counted list of gem entries and a
 * trailing EquipInlayLv byte.
 */
using System.Net.Sockets;

//伙伴装备宝石镶嵌
public class Action3029 : GameAction
{
    private ActionResult actionResult;

    public Action3029()
        : base((int)Actions.伙伴装备镶嵌)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            bw.Write((byte)actionParam["PattnerId"]);
            bw.Write((byte)actionParam["EquipType"]);
            bw.Write(actionParam.Get<int>("propId"));
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["ID"] = reader.getByte();

        // The ID byte is consumed here, so the helper starts reading at HomeCoin.
        Action3029.DecodePackageInlayOk(actionResult, reader);
    }

    //------------------------------------------------------------------------
    internal static void DecodePackageInlayOk(ActionResult actionResult, NetReader reader)
    {

        //HomeCoin
        actionResult["HomeCoin"] = reader.getInt();

        //EquipID
        actionResult["EquipID"] = reader.getInt();

        // The gem count is a four-byte int. A count of zero gives an empty Children_1 array, and
        // EquipInlayLv is still read afterwards.
        int length = (int)reader.getInt();
        ActionResult[] ar = new ActionResult[length];
        for (int i = 0; i < length; i++)
        {
            ActionResult subRecord = new ActionResult();
            reader.recordBegin();
            {
                // Each entry holds a gem UUID string followed by its free-trade count and
                // limited-trade count, read in that order.
                subRecord["PropUUID"] = reader.readString(); //短字符串，[0,255] 镶嵌的宝石UUID
                subRecord["FreePropNum"] = reader.getInt();
                subRecord["LimitPropNum"] = reader.getInt();
            }
            reader.recordEnd();
            ar[i] = subRecord;
        }
        // The list is stored under the generic key Children_1, and consumers must use that exact
        // key to find it.
        actionResult["Children_1"] = ar;

        //EquipInlayLv
        actionResult["EquipInlayLv"] = reader.getByte();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
