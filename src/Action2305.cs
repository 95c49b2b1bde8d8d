/// <summary>
/// Sends EquipType as a byte and Password as a string. It then decodes HomeCoin, EquipID, a
/// Children_1 list of prop records counted with getByte, and finally EquipOpeningTime as a long and
/// EquipOpeningSkillID as an int. A count of 0 leaves an empty array, and the next read is
/// EquipOpeningTime.
/// </summary>
public class Action2305 : GameAction
{
	private ActionResult actionResult;

	public Action2305 ()
		: base (2305)
	{
	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
	{
		writer.writeByte("EquipType", actionParam.Get<byte>("equipType"));
		writer.writeString("Password", actionParam.Get<string>("password"));
	}

	protected override void DecodePackage (NetReader reader)
	{
		actionResult = new ActionResult ();
		actionResult ["HomeCoin"] = (int)reader.getInt ();
		actionResult ["EquipID"] = (int)reader.getInt ();
		int Children_1Length = reader.getByte ();
		ActionResult[] Children_1 = new ActionResult[Children_1Length];
		for (int i = 0; i < Children_1Length; ++i) {
			ActionResult t_actionResult = new ActionResult ();
			reader.recordBegin();
			t_actionResult ["PropUUID"] = reader.readString ();
			t_actionResult ["FreePropNum"] = (int)reader.getInt ();
			t_actionResult ["LimitPropNum"] = (int)reader.getInt ();
			reader.recordEnd();
			Children_1 [i] = t_actionResult;
		}
		actionResult ["Children_1"] = Children_1;
		actionResult ["EquipOpeningTime"] = (long)reader.getLong ();
		actionResult ["EquipOpeningSkillID"] = (int)reader.getInt ();
	}

	public override ActionResult GetResponseData ()
	{
		return actionResult;
	}
}
