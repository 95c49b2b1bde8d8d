/*
 * Sends action 2453 with no parameters. It decodes a RankList of entries with user id, name,
 * 64-bit score and LevelSchool, followed by a signed short Rank.
 */
using System.Net.Sockets;

public class Action2453 : GameAction
{
    private ActionResult actionResult;
    public Action2453():base(2453){Callback = BiwuDec.OnGetNewRank;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The count is an unsigned 16-bit value, allowing up to 65535 entries instead of the 255
		// of a byte count.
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
		actionResult["Rank"] = reader.getShort();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
