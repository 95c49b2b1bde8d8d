/*
 * Requests one page of gift codes and decodes the reply. The reply starts with header bytes for
 * Month, Page and three flag values, then gives a list of codes, each with its own Flag byte. The
 * constructor adds GangDec.OnGetGiftCodeList to Callback with +=, so any handler attached earlier
 * stays attached.
 */
using System.Net.Sockets;

//礼包期号
public class Action3009 : GameAction
{
    private ActionResult actionResult;

    public Action3009() : base((int)Actions.礼包期号)
    {
        this.Callback += GangDec.OnGetGiftCodeList;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        this.WriteBinary(writer, bw =>
        {
            // Page goes out as one byte, so only pages 0 to 255 can be requested.
            bw.Write(actionParam.Get<byte>("Page"));   //查询页数
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        actionResult["Month"] = reader.getByte();       //月
        actionResult["Page"] = reader.getByte();        //当前页数
        actionResult["NotFlag"] = reader.getByte();     //没有礼包的枚举
        actionResult["Flag"] = reader.getByte();        //已经有礼包的枚举
        actionResult["Got"] = reader.getByte();         //已经领取枚举
        // Unlike the one-byte header fields, the code count is an unsigned short, so a page can
        // list more than 255 codes.
        int lengthCode = (int)reader.getUShort();
        ActionResult[] arCode = new ActionResult[lengthCode];
        for (int i = 0; i < lengthCode; i++)
        {
            ActionResult subRecord = new ActionResult();
            reader.recordBegin();
            {
                subRecord["Code"] = reader.readString();
                subRecord["Flag"] = reader.getByte();
            }
            reader.recordEnd();
            arCode[i] = subRecord;
        }
        actionResult["CodeList"] = arCode;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
