

/// <summary>
/// Sends a 64-bit begin time and end time as named fields. Decodes a 32-bit count followed by that
/// many records, each holding one raw byte block under Detail, into the OpList array. No callback
/// is set, so callers read the result through GetResponseData.
/// </summary>
public class Action1013 : GameAction
{
	private ActionResult actionResult;

	public Action1013() : base(1013)
	{

	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt64("TimeBegin", actionParam.Get<long>("timeBegin"));

		writer.writeInt64("TimeEnd", actionParam.Get<long>("timeEnd"));

	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		int OpList_count = reader.getInt();
		ActionResult[] OpList_list = new ActionResult[OpList_count];
		for(int i = 0; i < OpList_count; i++)
		{
			ActionResult subResult = new ActionResult();
			reader.recordBegin();

			subResult["Detail"] = reader.readBytes();

			reader.recordEnd();
			OpList_list[i] = subResult;
		}
		actionResult["OpList"] = OpList_list;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
