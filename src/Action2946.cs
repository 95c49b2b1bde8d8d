/// <summary>
/// Sends no parameters under action 2946 and decodes a counted list of medicine id and count
/// records into Children_1 under a fresh top-level result.
/// </summary>
public class Action2946 : GameAction
{
	private ActionResult actionResult;

	public Action2946()
		: base(2946)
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
			// This local shadows the field, so each record gets its own result; after the loop the
			// name means the field again, which receives the array.
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["MedicineId"] = reader.getShort();
			actionResult["MedicineNum"] = reader.getByte();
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
