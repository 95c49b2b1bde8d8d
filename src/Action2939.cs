/*
 * Action 2939 sends the faction ids as one string and decodes an int-counted list of faction
 * summaries under GangList for GangDec.OnGetGangList.
 */
using System.IO;

public class Action2939 : GameAction
{
	private ActionResult actionResult;

	public Action2939()
		: base(2939)
	{
		Callback = GangDec.OnGetGangList;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		base.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// The ids go as a single string, which BinaryWriter prefixes with its length; how the
			// ids are separated within it is up to the caller.
			bw.Write(actionParam.Get<string>("factionIdList"));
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
			actionResult["FactionId"] = reader.readString();
			actionResult["FactionName"] = reader.readString();
			actionResult["Level"] = reader.getUShort();
			actionResult["MemberCount"] = reader.getUShort();
			// LeaderId is read as an unsigned int, while FactionId is a string.
			actionResult["LeaderId"] = reader.getUInt();
			actionResult["LeaderName"] = reader.readString();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["GangList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
