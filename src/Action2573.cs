/// <summary>
/// Decodes a position for action 2573 and uses MapDec.OnChangeRolePos as Callback. The position is
/// two four-byte integers followed by a short direction, and no request fields are written.
/// </summary>
public class Action2573 : GameAction
{
	private ActionResult actionResult;

	public Action2573()
		: base(2573)
	{
		Callback = MapDec.OnChangeRolePos;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["PosX"] = reader.getInt();
		actionResult["PosY"] = reader.getInt();
		short value = reader.getShort();
		actionResult["Dir"] = value;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
