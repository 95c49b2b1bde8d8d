/*
 * Sends id 1608 through WriteBinary and decodes a black-list reply: a limit int, then a count,
 * then that many user records, each framed by recordBegin and recordEnd. GetResponseData returns
 * the result that DecodePackage built, or null before it runs.
 */
using System;
using System.IO;

public class Action1608 : GameAction
{
    public Action1608()
        : base(1608)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // The delegate writes no fields, so WriteBinary gets nothing to add from this action.
        Action<BinaryWriter> writerAction = bw =>
        {
        };
        base.WriteBinary(writer, writerAction);
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["BlackListLimit"] = reader.getInt();
        // Reads are sequential, so the limit must be read before the count. A count of 0 leaves
        // BlackList an empty array.
        int tmpLen = reader.getInt();
        ActionResult[] tmpActionResuldArray = new ActionResult[tmpLen];
        for (int iCymbal = 0; iCymbal < tmpLen; ++iCymbal)
        {
            ActionResult tmpActionResult = new ActionResult();
            reader.recordBegin();
            tmpActionResult["UserID"] = reader.getInt();
            tmpActionResult["Name"] = reader.readString();
            tmpActionResult["FaceID"] = reader.getInt();
            tmpActionResult["IsOnline"] = reader.getByte() != 0;
            tmpActionResult["AddDateTime"] = reader.getDateTime();
            tmpActionResult["Level"] = reader.getInt();
            reader.recordEnd();
            tmpActionResuldArray[iCymbal] = tmpActionResult;
        }
        this.actionResult["BlackList"] = tmpActionResuldArray;
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
