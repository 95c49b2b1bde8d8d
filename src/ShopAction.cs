/*
 * Handles shop listing and purchase requests. Both write their parameters as raw BinaryWriter
 * bytes, and both decode into a fresh ActionResult that GetResponseData returns. The listing
 * reply's layout depends on the shop type byte it carries. The purchase reply carries currency
 * totals followed by a counted list of new item records.
 */
using System.IO;

public class Action1201 : GameAction
{
	public Action1201() : base(0x4b1)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		this.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// Get<byte> keeps the shop type to one raw byte on the wire.
			bw.Write(actionParam.Get<byte>("shopType"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		// shopType is held in a local because it decides, after the list, whether one more int is
		// read. With 10, Money is read; with any other value nothing more is read and the Money
		// key is never set.
		byte shopType = reader.getByte();
		this.actionResult["ShopType"] = shopType;
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["GoodID"] = reader.getInt();
			actionResult["ItemID"] = reader.getInt();
			// LimitValue and BuyCurrency are single bytes between int fields; reading either as an
			// int would shift MoneyNumber and every later record.
			actionResult["LimitValue"] = reader.getByte();
			actionResult["BuyCurrency"] = reader.getByte();
			actionResult["MoneyNumber"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["ShopItemList"] = array;
		if (shopType == 10)
		{
			this.actionResult["Money"] = reader.getInt();
		}
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1202 : GameAction
{
	public Action1202() : base(0x4b2)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		this.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<int>("goodID"));
			bw.Write(actionParam.Get<int>("buyNum"));
			// Writes 4 + 4 + 1 + 4 = 13 bytes in this order: goodID, buyNum, shopType as one byte
			// as in Action1201's request, and friendID.
			bw.Write(actionParam.Get<byte>("shopType"));
			bw.Write(actionParam.Get<int>("friendID"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["LingStone"] = reader.getInt();
		this.actionResult["XianStone"] = reader.getInt();
		this.actionResult["HomeCoin"] = reader.getInt();
		// ShopType is a byte between int fields, so the following AdventureMedal read starts one
		// byte later.
		this.actionResult["ShopType"] = reader.getByte();
		this.actionResult["AdventureMedal"] = reader.getInt();
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			// Each purchased-item record is the same as the land pick item records in HomeAction
			// minus Quality, and here ItemType and Currency are bytes.
			actionResult["NewItemUUID"] = reader.readString();
			actionResult["NewItemId"] = reader.getInt();
			actionResult["FreePropNum"] = reader.getInt();
			actionResult["LimitPropNum"] = reader.getInt();
			actionResult["ItemType"] = reader.getByte();
			actionResult["Currency"] = reader.getByte();
			actionResult["MoneyNumber"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["Children_1"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}
