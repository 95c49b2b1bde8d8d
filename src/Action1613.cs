/// <summary>
/// Sends UserID under id 1613 and decodes one user record into a flat ActionResult: a name, a
/// level, a VIP level, a face, an online flag, a point count and an add time.
/// </summary>
public class Action1613 : GameAction
{
    public Action1613()
        : base(1613)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["UserID"] = reader.getInt();
        this.actionResult["Name"] = reader.readString();
        this.actionResult["Level"] = reader.getInt();
        this.actionResult["VipLevel"] = reader.getInt();
        this.actionResult["FaceID"] = reader.getInt();
        // Any nonzero byte becomes true. This read must stay at this position because FriendPoint
        // and AddDateTime are read after it.
        this.actionResult["IsOnline"] = !(reader.getByte() == 0);
        this.actionResult["FriendPoint"] = reader.getInt();
        this.actionResult["AddDateTime"] = reader.getDateTime();
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("UserID", actionParam.Get<int>("userID"));
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
