/// <summary>
/// Decodes a single string from action 2953 and shows it through GameBase.Msg in both message
/// texts; the response is always an empty result.
/// </summary>
public class Action2953 : GameAction
{
	public Action2953()
		: base(2953)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		string arg = reader.readString();
		GameBase.Msg(string.Format("{0}申请加入帮派", arg), string.Format("{0} applies to join the gang", arg), true);
	}

	public override ActionResult GetResponseData()
	{
		return new ActionResult();
	}
}
