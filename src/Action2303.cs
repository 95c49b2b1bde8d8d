/// <summary>
/// Sends equipType, password and recastNum as named fields and decodes the recast result through
/// DecodePackageEquipRecast, with EquipDec.OnGetRecast as the Callback. DecodePackageEquipRecast
/// reads HomeCoin and a Children_1 prop list counted with getByte rather than getInt, then hands
/// the rest to DecodeEquipInfo. DecodeEquipInfo reads EquipID and seven short stats, plus a short
/// Skill only when hasSkill is true; with false, one fewer short is consumed and no Skill key is
/// set. Both helpers are internal static and fill the caller's result, and Action2304 reuses
/// DecodeEquipInfo.
/// </summary>
public class Action2303 : GameAction
{
	private ActionResult actionResult;

	public Action2303 ()
		: base (2303)
	{
		Callback = EquipDec.OnGetRecast;
	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
	{
		writer.writeByte("equipType", actionParam.Get<byte>("equipType"));
		writer.writeString("password", actionParam.Get<string>("password"));
		writer.writeByte("recastNum", actionParam.Get<byte>("recastNum"));
	}

	protected override void DecodePackage (NetReader reader)
	{
		actionResult = new ActionResult ();
		DecodePackageEquipRecast(actionResult,reader);
	}
	internal static void DecodePackageEquipRecast(ActionResult actionResult,NetReader reader,bool hasSkill = true){
		actionResult ["HomeCoin"] = (int)reader.getInt ();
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

		DecodeEquipInfo(actionResult,reader,hasSkill);
	}
	internal static void DecodeEquipInfo(ActionResult actionResult,NetReader reader,bool hasSkill = true){
		actionResult ["EquipID"] = (int)reader.getInt ();
		actionResult ["Dexterity"] = (short)reader.getShort ();
		actionResult ["HP"] = (short)reader.getShort ();
		actionResult ["MP"] = (short)reader.getShort ();
		actionResult ["Attack"] = (short)reader.getShort ();
		actionResult ["Defense"] = (short)reader.getShort ();
		actionResult ["Speed"] = (short)reader.getShort ();
		actionResult ["Qipo"] = (short)reader.getShort ();
		if (hasSkill) {
			actionResult ["Skill"] = (short)reader.getShort ();
		}
	}
	public override ActionResult GetResponseData ()
	{
		return actionResult;
	}
}
