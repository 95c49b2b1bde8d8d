/// <summary>
/// Writes NPC id, command, position, state, cert and check key as named fields for action 2569.
/// Nothing is read back, which leaves an empty result.
/// </summary>
public class Action2569 : GameAction
{
	private ActionResult actionResult;

	public Action2569()
		: base(2569)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Short values go out as ushort words with the same bits; for example, -2 is written as
		// 65534.
		writer.writeWord("NPCId", (ushort)actionParam.Get<short>("nPCId"));
		writer.writeWord("Cmd", (ushort)actionParam.Get<short>("cmd"));
		writer.writeInt32("X", actionParam.Get<int>("x"));
		writer.writeInt32("Y", actionParam.Get<int>("y"));
		writer.writeByte("state", actionParam.Get<byte>("state"));
		writer.writeInt32("Cert", actionParam.Get<int>("cert"));
		writer.writeWord("CheckKey", (ushort)actionParam.Get<short>("checkKey"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
