/// <summary>
/// Sends EquipType as a byte and Password as a string, both as named fields, and decodes the reply
/// in a fixed order. The order is: EquipID and HomeCoin ints, an int-counted Children_1 list of
/// PropUUID, FreePropNum and LimitPropNum records, then EquipInlayLv, StoneUUID and stoneLv. With a
/// Children_1 count of 0 the key holds an empty array, and the next read is EquipInlayLv.
/// </summary>
public class Action2301 : GameAction
{
	private ActionResult actionResult;

	public Action2301 ()
		: base (2301)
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
		actionResult ["EquipID"] = (int)reader.getInt ();
		actionResult ["HomeCoin"] = (int)reader.getInt ();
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
		actionResult["EquipInlayLv"] = (byte)reader.getByte();
		actionResult ["StoneUUID"] = reader.readString ();
		actionResult["stoneLv"] = (byte)reader.getByte();
	}

	public override ActionResult GetResponseData ()
	{
		return actionResult;
	}
}
