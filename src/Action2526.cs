/// <summary>
/// Decodes up to 255 record strings and stores them under RecordList as a plain string array rather
/// than an ActionResult array, so readers must treat the value as string[].
/// </summary>
public class Action2526 : GameAction
{
	private ActionResult actionResult = null;

	public Action2526() : base(2526)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		byte b = reader.getByte();
		string[] array = new string[(int)b];
		for (int i = 0; i < (int)b; i++)
		{
			array[i] = reader.readString();
		}
		this.actionResult["RecordList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
