/// <summary>
/// Action 2902 sends a horse uuid and an int Times, then reads back the horse uuid, an int Exp and
/// an int Level, followed by an int-counted list of item entries, each holding a uuid string and
/// two ints.
/// </summary>
public class Action2902 : GameAction
{
	private ActionResult actionResult;

	public Action2902()
		: base(2902)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("HorseUUID", actionParam.Get<string>("horseUUID"));
		writer.writeInt32("Times", actionParam.Get<int>("times"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["HorseUUID"] = reader.readString();
		actionResult["Exp"] = reader.getInt();
		actionResult["Level"] = reader.getInt();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			// This loop local shadows the field, so Children_1 at the end is set on the field, not
			// on the last entry.
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["ItemUUID"] = reader.readString();
			actionResult["FreePropNum"] = reader.getInt();
			actionResult["LimitPropNum"] = reader.getInt();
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
