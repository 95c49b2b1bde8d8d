/// <summary>
/// Sends nothing under action 2960 and decodes a Contribution value, then a counted ActivityList of
/// activity id, LastNum and EffectTime records.
/// </summary>
public class Action2960 : GameAction
{
	private ActionResult actionResult;

	public Action2960()
		: base(2960)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Contribution"] = reader.getInt();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			// Loop-local result per record; the name refers back to the field once the loop ends,
			// so ActivityList lands at the top level.
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["ActivityId"] = reader.getUShort();
			actionResult["LastNum"] = reader.getByte();
			actionResult["EffectTime"] = reader.getDateTime();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["ActivityList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
