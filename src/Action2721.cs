/// <summary>
/// Action 2721 sends no parameters and decodes a list of user records, each a uint userID, a string
/// userName and a long time, collected as an ActionResult array under "data".
/// </summary>
public class Action2721 : GameAction
{
	private ActionResult actionResult;

	public Action2721()
		: base(2721)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		byte b = reader.getByte();
		// The count is a single byte, so the list holds at most 255 entries; a count of 0 yields
		// an empty array.
		ActionResult[] array = new ActionResult[b];
		for (int i = 0; i < b; i++)
		{
			uint userID = reader.getUInt();
			string userName = reader.readString();
			long time = reader.getLong();
			array[i] = new ActionResult();
			array[i]["userID"] = userID;
			array[i]["userName"] = userName;
			array[i]["time"] = time;
		}
		actionResult["data"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
