/*
 * Action 2806 sends one byte goodType through a BinaryWriter and decodes an exchange list: an int
 * count, then per entry a sell uuid string, an int item id, an unsigned short count, an int price
 * and a byte exchange type.
 */
using System.IO;

public class Action2806 : GameAction
{
	private ActionResult actionResult;

	public Action2806()
		: base(2806)
	{
		Callback = HomeExchangeDec.OnGetExchangeList;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		base.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<byte>("goodType"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			// This local shadows the field within the loop, so the list reaches the field only at
			// the assignment after the loop.
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["SellUUID"] = reader.readString();
			actionResult["ItemId"] = reader.getInt();
			actionResult["ItemNum"] = reader.getUShort();
			actionResult["Price"] = reader.getInt();
			actionResult["ExchangeType"] = reader.getByte();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["ExchangeList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
