/// <summary>
/// Sends id 1615 with seven fields in a fixed order: an int user id, an invite byte, three 16-bit
/// words, a reason string and a byte flag.
/// </summary>
public class Action1615 : GameAction
{
    public Action1615()
        : base(1615)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("UserId", actionParam.Get<int>("userId"));
        writer.writeByte("Invite", actionParam.Get<byte>("invite"));
        // Each word comes from Get<ushort>, so its value must fit in 0 to 65535.
        writer.writeWord("QpGameKindId", actionParam.Get<ushort>("qpGameKindId"));
        writer.writeWord("QpRoomId", actionParam.Get<ushort>("qpRoomId"));
        writer.writeWord("TableId", actionParam.Get<ushort>("tableId"));
        writer.writeString("Reason", actionParam.Get<string>("reason"));
        writer.writeByte("TraceOk", actionParam.Get<byte>("traceOk"));
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        // The reply body is not parsed. Instead, the reader's Description text is shown through
        // GameBase.Msg.
        GameBase.Msg(reader.Description, null, true);
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
