/*
 * Asks to switch world line at a position and decodes the new map, coordinates and line for
 * MapDec.OnChangeMapLine.
 */
using System;

public class Action2532 : GameAction
{
	private ActionResult actionResult = null;

	public Action2532() : base(2532)
	{
		this.Callback = new Action<ActionResult>(MapDec.OnChangeMapLine);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("X", actionParam.Get<int>("x"));
		writer.writeInt32("Y", actionParam.Get<int>("y"));
		// vDir is a short passed to writeWord as a ushort, which keeps its bits; for example, -90
		// becomes 65446.
		writer.writeWord("VDir", (ushort)actionParam.Get<short>("vDir"));
		writer.writeByte("MapId", actionParam.Get<byte>("mapId"));
		writer.writeByte("WorldLine", actionParam.Get<byte>("worldLine"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["serverTime"] = reader.getLong();
		this.actionResult["MapId"] = reader.getByte();
		this.actionResult["X"] = reader.getUInt();
		this.actionResult["Y"] = reader.getUInt();
		// The reply has the same layout as Action2521's reply, with a WorldLine byte added at the
		// end.
		this.actionResult["WorldLine"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
