/// <summary>
/// Action 2943 sends nothing and decodes an int-counted list of pet entries, each a uuid string, an
/// int duration and an int Exp, under Children_1.
/// </summary>
public class Action2943 : GameAction
{
	private ActionResult actionResult;

	public Action2943()
		: base(2943)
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
			// This loop local shadows the field; Children_1 is set on the field after the loop.
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["PetUUid"] = reader.readString();
			actionResult["duration"] = reader.getInt();
			actionResult["Exp"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["Children_1"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
