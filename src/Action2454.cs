/*
 * Decodes action 2454 with exactly the layout of Action2453, a 16-bit counted RankList followed by
 * a short Rank, but registers BiwuDec.OnGetOldRank as Callback.
 */
using System.Net.Sockets;

public class Action2454 : GameAction
{
    private ActionResult actionResult;
    public Action2454():base(2454){Callback = BiwuDec.OnGetOldRank;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		int count = reader.getUShort();
		ActionResult[] values = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
		 ActionResult item = new ActionResult();
		   reader.recordBegin();
		   item["UserId"] = reader.getUInt();
		   item["RoleName"] = reader.readString();
		   item["Score"] = reader.getLong();
		   item["LevelSchool"] = reader.getUShort();
		   reader.recordEnd();
		   values[i] = item;
		}
		actionResult["RankList"] = values;
		// Rank sits after the whole list, so a list read with the wrong count or field widths
		// would misread Rank.
		actionResult["Rank"] = reader.getShort();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
