/// <summary>
/// Action 2903 sends a horse uuid and Times as a single byte, where Action2902 sends Times as an
/// int. It reads back the horse uuid, an int SkillId and an int-counted item list stored under
/// Children_1, for HorseDec.OnGraspSkill.
/// </summary>
public class Action2903 : GameAction
{
	private ActionResult actionResult;

	public Action2903()
		: base(2903)
	{
		Callback = HorseDec.OnGraspSkill;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("HorseUUID", actionParam.Get<string>("horseUUID"));
		writer.writeByte("Times", actionParam.Get<byte>("times"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["HorseUUID"] = reader.readString();
		actionResult["SkillId"] = reader.getInt();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			// ItemUUID is spelled in capitals here, as in Action2902, while Action2901 uses
			// ItemUUid.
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
