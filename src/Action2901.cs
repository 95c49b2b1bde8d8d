/// <summary>
/// Action 2901 sends a horse uuid and reads a short Star, then an int-counted list of item entries,
/// then the horse uuid string after the list.
/// </summary>
public class Action2901 : GameAction
{
	private ActionResult actionResult;

	public Action2901()
		: base(2901)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("HorseUUID", actionParam.Get<string>("horseUUID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// Star comes before the count; reading it after the count would misalign every following
		// field.
		actionResult["Star"] = reader.getShort();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["ItemUUid"] = reader.readString();
			actionResult["FreePropNum"] = reader.getInt();
			actionResult["LimitPropNum"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["Children_1"] = array;
		actionResult["HorseUUID"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
