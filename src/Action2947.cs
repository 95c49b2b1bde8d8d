/// <summary>
/// Sends a medicine id and count as action 2947 and decodes a reply of medicine, item and resource
/// fields, read strictly in wire order.
/// </summary>
public class Action2947 : GameAction
{
	private ActionResult actionResult;

	public Action2947()
		: base(2947)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The short is reinterpreted as an unsigned word, so a negative id such as -1 goes out as
		// 65535.
		writer.writeWord("MedicineId", (ushort)actionParam.Get<short>("medicineId"));
		writer.writeByte("Num", actionParam.Get<byte>("num"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["MedicineId"] = reader.getShort();
		actionResult["MedicineNum"] = reader.getByte();
		actionResult["ItemId"] = reader.getInt();
		actionResult["ItemUUid"] = reader.readString();
		actionResult["FreePropNum"] = reader.getInt();
		actionResult["LimitPropNum"] = reader.getInt();
		actionResult["Contribution"] = reader.getUInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
