/// <summary>
/// Writes position, NPC id, state, cert and check key as named fields for action 2568 and uses
/// MapDec.OnCreateDialog as Callback. The reply decodes into two NPC ids, Content, State, a
/// byte-counted list of option records, and then the TallType, TallId and Cert values.
/// </summary>
public class Action2568 : GameAction
{
	private ActionResult actionResult;

	public Action2568()
		: base(2568)
	{
		Callback = MapDec.OnCreateDialog;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("X", actionParam.Get<int>("x"));
		writer.writeInt32("Y", actionParam.Get<int>("y"));
		// Casting the short to ushort keeps its 16 bits, so -1 is written as 65535.
		writer.writeWord("NPCId", (ushort)actionParam.Get<short>("nPCId"));
		writer.writeByte("State", actionParam.Get<byte>("state"));
		writer.writeInt32("Cert", actionParam.Get<int>("cert"));
		writer.writeWord("checkKey", (ushort)actionParam.Get<short>("checkKey"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["NpcId"] = reader.getShort();
		actionResult["NpcTempId"] = reader.getShort();
		actionResult["Content"] = reader.readString();
		actionResult["State"] = reader.getByte();
		// A one-byte count limits the option list to 255 entries.
		byte b = reader.getByte();
		ActionResult[] array = new ActionResult[b];
		for (int i = 0; i < b; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["ActionTalk"] = reader.readString();
			actionResult["AcitonId"] = reader.getUShort();
			actionResult["Music"] = reader.readString();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["ActionContent"] = array;
		this.actionResult["TallType"] = reader.getByte();
		this.actionResult["TallId"] = reader.getUShort();
		this.actionResult["Cert"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
