/// <summary>
/// Requests team data for action 2550 with an empty binary body and uses TeamDec.OnGetTeamList as
/// Callback. The reply is decoded into three counted lists, ApplyList, TeamList and FollowList,
/// followed by a TeamId string. Each list is a four-byte count followed by that many records, and
/// each record's reads sit between recordBegin and recordEnd.
/// </summary>
public class Action2550 : GameAction
{
	private ActionResult actionResult;

	public Action2550()
		: base(2550)
	{
		Callback = TeamDec.OnGetTeamList;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate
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
			// This local shadows the field, so the finished list is stored through
			// this.actionResult.
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["userId"] = reader.getInt();
			actionResult["Name"] = reader.readString();
			actionResult["Level"] = reader.getShort();
			actionResult["IsOnline"] = reader.getByte();
			actionResult["ModeId"] = reader.getByte();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["ApplyList"] = array;
		int num1 = reader.getInt();
		ActionResult[] array1 = new ActionResult[num1];
		for (int i = 0; i < num1; i++)
		{
			ActionResult actionResult1 = new ActionResult();
			reader.recordBegin();
			actionResult1["userId"] = reader.getInt();
			// Level comes before Name in this list, the reverse of the apply list. These reads
			// must keep this order to stay aligned with the stream.
			actionResult1["Level"] = reader.getShort();
			actionResult1["Name"] = reader.readString();
			actionResult1["IsOnline"] = reader.getByte();
			actionResult1["ModeId"] = reader.getByte();
			actionResult1["MapType"] = reader.getByte();
			actionResult1["MapId"] = reader.getInt();
			reader.recordEnd();
			array1[i] = actionResult1;
		}
		this.actionResult["TeamList"] = array1;
		int num2 = reader.getInt();
		ActionResult[] array2 = new ActionResult[num2];
		for (int i = 0; i < num2; i++)
		{
			ActionResult actionResult2 = new ActionResult();
			reader.recordBegin();
			actionResult2["UserId"] = reader.getInt();
			reader.recordEnd();
			array2[i] = actionResult2;
		}
		this.actionResult["FollowList"] = array2;
		this.actionResult["TeamId"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
