/// <summary>
/// Action 2906 sends a byte ExtendWay and an int HorseId, then decodes two lists in turn, each
/// preceded by its own int count: horse records under Children_1 and item entries under Children_2.
/// HorseDec.OnExchangeHorse receives the result.
/// </summary>
public class Action2906 : GameAction
{
	private ActionResult actionResult;

	public Action2906()
		: base(2906)
	{
		Callback = HorseDec.OnExchangeHorse;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeByte("ExtendWay", actionParam.Get<byte>("extendWay"));
		writer.writeInt32("HorseId", actionParam.Get<int>("horseId"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// This count covers only the horse records; the item list has its own count, read after
		// the last horse.
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["HorseUUID"] = reader.readString();
			actionResult["HorseId"] = reader.getInt();
			// Unlike Action2900, no Model byte sits between HorseId and Lv, so the nineteen fields
			// here follow straight on.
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
		// If num2 is 0, the second loop is skipped and Children_2 holds an empty array, not null.
		int num2 = reader.getInt();
		ActionResult[] array2 = new ActionResult[num2];
		for (int j = 0; j < num2; j++)
		{
			ActionResult actionResult2 = new ActionResult();
			reader.recordBegin();
			actionResult2["ItemUUID"] = reader.readString();
			actionResult2["FreePropNum"] = reader.getInt();
			actionResult2["LimitPropNum"] = reader.getInt();
			reader.recordEnd();
			array2[j] = actionResult2;
		}
		actionResult["Children_2"] = array2;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
