/// <summary>
/// Action 2941 sends nothing and decodes an int-counted list of unsigned short ids under
/// Children_1, then one unsigned short Resources read after the list.
/// </summary>
public class Action2941 : GameAction
{
	private ActionResult actionResult;

	public Action2941()
		: base(2941)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["Id"] = reader.getUShort();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["Children_1"] = array;
		// Resources comes after the last entry, so it is read correctly only when every entry was
		// fully consumed.
		actionResult["Resources"] = reader.getUShort();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
