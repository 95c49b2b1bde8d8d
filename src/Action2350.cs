/*
 * Sends action 2350 with one group-type byte. It decodes a header of counters, then a byte-counted
 * list of practice entries, each stored as an ActionResult under PracticeItemList.
 */
using System.Net.Sockets;
using System.IO;

public class Action2350 : GameAction
{
    private ActionResult actionResult;
    public Action2350():base(2350){Callback = LangyaFudiDec.OnGetQueryPracticeGroup;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		    this.WriteBinary(writer, delegate(BinaryWriter bw) {
			        bw.Write(actionParam.Get<byte>("groupType"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["EveryDayNum"] = reader.getByte();
		actionResult["BuyNum"] = reader.getShort();
		actionResult["Energy"] = reader.getInt();
		actionResult["TotalMintues"] = reader.getInt();
		actionResult["Status"] = reader.getByte();
		actionResult["EveryDayBuyNum"] = reader.getShort();
		// The count is a single byte, so there are at most 255 entries, and zero gives an empty
		// array rather than null.
		int count = reader.getByte();
		ActionResult[] values = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
		 ActionResult item = new ActionResult();
		   // Each record's four fields must be read in exactly this order and width between the
		   // paired recordBegin and recordEnd calls.
		   reader.recordBegin();
		   item["UserId"] = reader.getUInt();
		   item["RoleLv"] = reader.getShort();
		   item["Group"] = reader.getByte();
		   item["Name"] = reader.readString();
		   reader.recordEnd();
		   values[i] = item;
		}
		actionResult["PracticeItemList"] = values;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
