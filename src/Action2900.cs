/// <summary>
/// Action 2900 requests the horse list and decodes an int count of horse records, each with twenty
/// fields read in a fixed order, followed by one LimitNum byte after the list;
/// HorseDec.OnGethorseList is the callback.
/// </summary>
public class Action2900 : GameAction
{
	private ActionResult actionResult;

	public Action2900()
		: base(2900)
	{
		Callback = HorseDec.OnGethorseList;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The delegate writes nothing, so the request carries no fields of its own.
		base.WriteBinary(writer, delegate
		{
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["HorseUUID"] = reader.readString();
			actionResult["HorseId"] = reader.getInt();
			// Model is a byte read between HorseId and Lv; the horse records in Action2906 have no
			// such field, so the two layouts cannot share a reader.
			actionResult["Model"] = reader.getByte();
			actionResult["Lv"] = reader.getUShort();
			actionResult["Star"] = reader.getByte();
			actionResult["Exp"] = reader.getInt();
			actionResult["Damage"] = reader.getUShort();
			actionResult["HP"] = reader.getUShort();
			actionResult["MP"] = reader.getUShort();
			actionResult["Speed"] = reader.getUShort();
			actionResult["Dodge"] = reader.getUShort();
			actionResult["ResistanceSeal"] = reader.getUShort();
			actionResult["Crit"] = reader.getUShort();
			actionResult["IsBattle"] = reader.getByte();
			// Skills arrives as one string and is stored as is, without splitting.
			actionResult["Skills"] = reader.readString();
			actionResult["JinPower"] = reader.getShort();
			actionResult["MuPower"] = reader.getShort();
			actionResult["ShuiPower"] = reader.getShort();
			actionResult["HuoPower"] = reader.getShort();
			actionResult["TuPower"] = reader.getShort();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["Children_1"] = array;
		// LimitNum is read only after every record, so any change to a record's fields shifts this
		// byte too.
		actionResult["LimitNum"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
