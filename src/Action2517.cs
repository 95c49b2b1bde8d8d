/*
 * Decodes NPC states and a check list for an instance and registers FubenDec.OnSetNpc as the
 * callback. The decoding matches Action2522 and Action2536, which send the same layout to
 * MapDec.OnChangeNpc instead.
 */
using System;

public class Action2517 : GameAction
{
	private ActionResult actionResult = null;

	public Action2517() : base(2517)
	{
		this.Callback = new Action<ActionResult>(FubenDec.OnSetNpc);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		// NpcList uses an unsigned short count, allowing up to 65535 entries, while CheckList
		// below uses a one-byte count.
		ushort num = reader.getUShort();
		ActionResult[] array = new ActionResult[(int)num];
		for (int i = 0; i < (int)num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["NpcId"] = reader.getShort();
			actionResult["NpcState"] = reader.getByte();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["NpcList"] = array;
		// num is reused for the second count, and widening the byte to ushort keeps every value
		// from 0 to 255 unchanged.
		num = (ushort)reader.getByte();
		ActionResult[] array2 = new ActionResult[(int)num];
		for (int j = 0; j < (int)num; j++)
		{
			ActionResult actionResult2 = new ActionResult();
			reader.recordBegin();
			actionResult2["NpcType"] = reader.getByte();
			actionResult2["key"] = reader.getUShort();
			reader.recordEnd();
			array2[j] = actionResult2;
		}
		this.actionResult["CheckList"] = array2;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
