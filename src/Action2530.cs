/*
 * Enters a world map and decodes the server time, map id, coordinates and the map's NPCs for
 * MapDec.OnEnterWorldMap.
 */
using System;
using System.IO;

public class Action2530 : GameAction
{
	private ActionResult actionResult = null;

	public Action2530() : base(2530)
	{
		this.Callback = new Action<ActionResult>(MapDec.OnEnterWorldMap);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		base.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// x and y are held as uint and cast to int before writing; in an unchecked context the
			// four bytes are unchanged, so a value such as 3000000000 is sent with the same bits.
			bw.Write((int)actionParam.Get<uint>("x"));
			bw.Write((int)actionParam.Get<uint>("y"));
			bw.Write(actionParam.Get<short>("vDir"));
			bw.Write(actionParam.Get<byte>("mapId"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["serverTime"] = reader.getLong();
		this.actionResult["MapId"] = reader.getByte();
		this.actionResult["X"] = reader.getUInt();
		this.actionResult["Y"] = reader.getUInt();
		// The NPC count byte is read inline, and unlike Action2515 there is no direction check, so
		// NpcList is set on every decode.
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

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
