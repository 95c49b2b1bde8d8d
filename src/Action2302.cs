/// <summary>
/// Sends EquipType as a named Int32 and Password as a string. It then decodes HomeCoin,
/// EquipRefineLv, an int-counted Children_1 list of prop records (PropUUID, FreePropNum,
/// LimitPropNum), and finally EquipID. EquipID comes last here, after the list, so the reads must
/// keep this order to stay aligned.
/// </summary>
public class Action2302 : GameAction
{
	private ActionResult actionResult;

	public Action2302 ()
		: base (2302)
	{
	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("EquipType", actionParam.Get<int>("equipType"));
		writer.writeString("Password", actionParam.Get<string>("password"));
	}

	protected override void DecodePackage (NetReader reader)
	{
		actionResult = new ActionResult ();
		actionResult ["HomeCoin"] = (int)reader.getInt ();
		actionResult["EquipRefineLv"] = (byte)reader.getByte();
		int Children_1Length = reader.getInt ();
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
		actionResult ["EquipID"] = (int)reader.getInt ();
	}

	public override ActionResult GetResponseData ()
	{
		return actionResult;
	}
}
