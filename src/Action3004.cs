/// <summary>
/// Sends an activity type byte under action 3004, with GangDec.OnGetBattleTable as Callback, and
/// decodes a counted BattleTable of pairings.
/// </summary>
public class Action3004 : GameAction
{
	private ActionResult actionResult;

	public Action3004()
		: base(3004)
	{
		Callback = GangDec.OnGetBattleTable;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeByte("ActivityType", actionParam.Get<byte>("activityType"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			// Per-record local; after the loop the name is the field again, which receives
			// BattleTable.
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			// Each pairing reads the A faction and level, then the B faction and level, then both
			// scores, A before B.
			actionResult["AFaciton"] = reader.readString();
			actionResult["ALv"] = reader.getUShort();
			actionResult["BFaction"] = reader.readString();
			actionResult["BLv"] = reader.getUShort();
			actionResult["AScore"] = reader.getUShort();
			actionResult["BScore"] = reader.getUShort();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["BattleTable"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
