/*
 * Decodes the same NPC state and check list layout as Action2522 and sends it to the same
 * MapDec.OnChangeNpc callback, but under action 2536.
 */
using System;

public class Action2536 : GameAction
{
	private ActionResult actionResult = null;

	public Action2536() : base(2536)
	{
		this.Callback = new Action<ActionResult>(MapDec.OnChangeNpc);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		// Up to 65535 NPC entries follow, each a short id and a byte state, and this count width
		// must match what the server writes.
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
		// The check list reuses num with a one-byte count, so it is capped at 255 entries.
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
