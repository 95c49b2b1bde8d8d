/*
 * Sends position, view direction, an activity map flag and a map id as named fields, and decodes
 * server time, map id and unsigned coordinates for MapDec.OnEnterFactionLand.
 */
using System;

public class Action2521 : GameAction
{
	private ActionResult actionResult = null;

	public Action2521() : base(2521)
	{
		this.Callback = new Action<ActionResult>(MapDec.OnEnterFactionLand);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("x", actionParam.Get<int>("x"));
		writer.writeInt32("y", actionParam.Get<int>("y"));
		writer.writeWord("vdir", actionParam.Get<ushort>("vdir"));
		writer.writeByte("ActivityMap", actionParam.Get<byte>("activityMap"));
		writer.writeInt32("MapId", actionParam.Get<int>("mapId"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["serverTime"] = reader.getLong();
		// MapId is sent as a 32-bit int but read back as a single byte, so the reply can only
		// carry ids from 0 to 255.
		this.actionResult["MapId"] = reader.getByte();
		this.actionResult["X"] = reader.getUInt();
		this.actionResult["Y"] = reader.getUInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
