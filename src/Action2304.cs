/// <summary>
/// Sends equipType and IsSave as named bytes and decodes the reply with Action2303.DecodeEquipInfo
/// at its default hasSkill of true, so Skill is read after the seven stats.
/// </summary>
public class Action2304 : GameAction
{
	private ActionResult actionResult;

	public Action2304 ()
		: base (2304)
	{
	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
	{
		writer.writeByte("equipType", actionParam.Get<byte>("equipType"));
		writer.writeByte("IsSave", actionParam.Get<byte>("IsSave"));
	}

	protected override void DecodePackage (NetReader reader)
	{
		actionResult = new ActionResult ();
		Action2303.DecodeEquipInfo(actionResult,reader);
	}

	public override ActionResult GetResponseData ()
	{
		return actionResult;
	}
}
