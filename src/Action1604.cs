/// <summary>
/// Sends request 1604 with no fields and decodes a limit int, then a counted list of user records,
/// each read between recordBegin and recordEnd. GetResponseData returns null until DecodePackage
/// has run.
/// </summary>
public class Action1604 : GameAction
{
    public Action1604()
        : base(1604)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {

    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["ApplyFriendLimit"] = reader.getInt();
        // The count comes before the records. A count of zero gives an empty ApplyFriendList
        // array, and each loop pass reads exactly one record.
        int i = reader.getInt();
        ActionResult[] tmpActionResuldArray = new ActionResult[i];
        for (int iCymbal = 0; iCymbal < i; ++iCymbal)
        {
            ActionResult tmpActionResult = new ActionResult();
            reader.recordBegin();
            tmpActionResult["UserID"] = reader.getInt();
            tmpActionResult["Name"] = reader.readString();
            tmpActionResult["FaceID"] = reader.getInt();
            // The byte becomes a bool: 0 gives false, and any other value, such as 1, gives true.
            tmpActionResult["IsOnline"] = !(reader.getByte() == 0);
            tmpActionResult["AddDateTime"] = reader.getDateTime();
            tmpActionResult["Level"] = reader.getInt();
            reader.recordEnd();
            tmpActionResuldArray[iCymbal] = tmpActionResult;
        }
        this.actionResult["ApplyFriendList"] = tmpActionResuldArray;
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
