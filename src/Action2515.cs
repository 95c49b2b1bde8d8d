/*
 * Decodes a map or position change, with an optional NPC list, and registers
 * MapDec.OnChangeMapOrPos as the callback.
 */
using System;

public class Action2515 : GameAction
{
	private ActionResult actionResult = null;

	public Action2515() : base(2515)
	{
		this.Callback = new Action<ActionResult>(MapDec.OnChangeMapOrPos);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["MapId"] = reader.getByte();
		this.actionResult["PosX"] = reader.getInt();
		this.actionResult["PosY"] = reader.getInt();
		short num = reader.getShort();
		this.actionResult["Dir"] = num;
		this.actionResult["MapType"] = reader.getByte();
		// A Dir of 360 means no NPC block follows, so NpcList is left unset rather than empty. Any
		// other value, such as 0 or 90, reads a byte count and then that many NPC entries.
		if (num != 360)
		{
			// The count is taken from a single byte, so at most 255 NPCs can follow.
			ActionResult[] array = new ActionResult[(int)reader.getByte()];
			for (int i = 0; i < array.Length; i++)
			{
				ActionResult actionResult = new ActionResult();
				actionResult["TempId"] = reader.getUShort();
				actionResult["NpcId"] = reader.getUShort();
				actionResult["X"] = reader.getShort();
				actionResult["Y"] = reader.getShort();
				array[i] = actionResult;
			}
			this.actionResult["NpcList"] = array;
		}
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
