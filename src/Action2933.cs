/*
 * Action 2933 asks for the details of specific members. It writes a short count and then each role
 * id as an int, and decodes an int-counted list of member records under MemberList for
 * GangDec.OnGetMemberList.
 */
using System.Collections.Generic;
using System.IO;

public class Action2933 : GameAction
{
	private ActionResult actionResult;

	public Action2933()
		: base(2933)
	{
		Callback = GangDec.OnGetMemberList;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		base.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			List<int> list = actionParam.Get<List<int>>("roleIdList");
			// The count is cast to short, so a list longer than 32767 wraps: 40000 ids send -25536
			// as the count while all 40000 ints are still written.
			bw.Write((short)list.Count);
			foreach (int item in list)
			{
				bw.Write(item);
			}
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
			actionResult["RoleName"] = reader.readString();
			actionResult["RoleId"] = reader.getInt();
			actionResult["RoleLv"] = reader.getUShort();
			actionResult["ArenaCup"] = reader.getUShort();
			actionResult["Contribution"] = reader.getInt();
			actionResult["TotalContribution"] = reader.getUInt();
			actionResult["Online"] = reader.getUInt();
			actionResult["FactionJob"] = reader.getByte();
			// GetSourcesTime and EnterTime are read with getDateTime, while other actions read
			// times as long or string.
			actionResult["GetSourcesTime"] = reader.getDateTime();
			actionResult["WeekContribution"] = reader.getInt();
			actionResult["EnterTime"] = reader.getDateTime();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["MemberList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
