/*
 * Sends action 2450 with an empty binary body. It decodes a byte-counted list of task type and
 * number pairs as unsigned shorts, then a fixed tail of activity values and per-map boss counts.
 */
using System.Net.Sockets;
using System.IO;

public class Action2450 : GameAction
{
    private ActionResult actionResult;
    public Action2450():base(2450){}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		this.WriteBinary(writer, delegate(BinaryWriter bw) {
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		int count = reader.getByte();
		ActionResult[] values = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
		   ActionResult item = new ActionResult();
		   reader.recordBegin();
		   item["TaskType"] = reader.getUShort();
		   item["TaskNum"] = reader.getUShort();
		   reader.recordEnd();
		   values[i] = item;
		}
		actionResult["TaskItemInfo"] = values;
		// The tail follows the list directly, so it can only be read after every list record has
		// been consumed. Each tail field is one byte, holding 0 to 255.
		actionResult["ActValue"] = reader.getByte();
		actionResult["ActReward"] = reader.getByte();
		actionResult["map7BossNum"] = reader.getByte();
		actionResult["map8BossNum"] = reader.getByte();
		actionResult["map9BossNum"] = reader.getByte();
		actionResult["map10BossNum"] = reader.getByte();
		actionResult["xukongBossNum"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
