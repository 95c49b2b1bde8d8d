/// <summary>
/// Sends an activity id, hour and weekday under action 2961, with GangDec.OnGetOpenActivity as
/// Callback, and decodes one activity record plus a Founds value.
/// </summary>
public class Action2961 : GameAction
{
	private ActionResult actionResult;

	public Action2961()
		: base(2961)
	{
		Callback = GangDec.OnGetOpenActivity;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("ActivityId", actionParam.Get<int>("activityId"));
		writer.writeByte("Hour", actionParam.Get<byte>("hour"));
		writer.writeByte("Weekday", actionParam.Get<byte>("weekday"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// Uses the same ActivityId, LastNum and EffectTime layout as each ActivityList entry of
		// action 2960.
		actionResult["ActivityId"] = reader.getUShort();
		actionResult["LastNum"] = reader.getByte();
		actionResult["EffectTime"] = reader.getDateTime();
		actionResult["Founds"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
