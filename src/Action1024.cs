
//请求会员信息
public class Action1024 : GameAction
{
	private ActionResult actionResult;

	public Action1024() : base(1024)
	{

	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		// The count is one byte, so there are at most 255 entries; each entry is a record of a
		// type byte, a 16-bit duration and a 64-bit time.
		int Children_1_count = reader.getByte();
		ActionResult[] Children_1_list = new ActionResult[Children_1_count];
		for(int i = 0; i < Children_1_count; i++)
		{
			ActionResult subResult = new ActionResult();
			reader.recordBegin();
			subResult["VipType"] = reader.getByte();

			subResult["ValidTime"] = reader.getShort();

			subResult["Dt"] = reader.getLong();

			reader.recordEnd();
			Children_1_list[i] = subResult;
		}
		// Stored under Children_1 even when the count is zero, as an empty array.
		actionResult["Children_1"] = Children_1_list;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
