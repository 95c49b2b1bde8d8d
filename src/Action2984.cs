/// <summary>
/// Sends action 2984 through WriteBinary with a delegate that writes no bytes, uses
/// GangDec.OnGetGangIdList as Callback, and decodes a counted list of FactionId strings into
/// ArrFactionInfo.
/// </summary>
public class Action2984 : GameAction
{
	private ActionResult actionResult;

	public Action2984()
		: base(2984)
	{
		Callback = GangDec.OnGetGangIdList;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate	{
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			// Per-record local that shadows the field; after the loop the name is the field again,
			// which receives ArrFactionInfo.
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["FactionId"] = reader.readString();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["ArrFactionInfo"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
