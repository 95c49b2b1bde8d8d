/// <summary>
/// Id 1810 sends no fields and decodes four daily totals, alternating int counts and float amounts,
/// followed by a counted list of reward records. Each record is read between recordBegin and
/// recordEnd, and RechargeDec.OnGetDailyRechargeAwardInfo is appended to the existing Callback.
/// </summary>
public class Action1810 : GameAction
{
    public Action1810()
        : base(1810)
    {
        base.Callback = (System.Action<ActionResult>)System.Delegate.Combine(base.Callback, new System.Action<ActionResult>(RechargeDec.OnGetDailyRechargeAwardInfo));
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["DailyTotalRechargeCountZoneSvr"] = reader.getInt();
        this.actionResult["DailyTotalRechargeRmbYuanZoneSvr"] = reader.getFloat();
        this.actionResult["DailyTotalRechargeCount"] = reader.getInt();
        this.actionResult["DailyTotalRechargeRmbYuan"] = reader.getFloat();
        // The count is a full int. Zero yields an empty RewardList, while a negative value makes
        // the array allocation throw.
        int i = reader.getInt();
        ActionResult[] tmpActionResuldArray = new ActionResult[i];
        // Each pass reads three ints and then a date, so a count of 2 consumes that four-read
        // sequence twice, in order.
        for (int iCymbal = 0; iCymbal < i; ++iCymbal)
        {
            ActionResult tmpActionResult = new ActionResult();
            reader.recordBegin();
            tmpActionResult["RewardRoleId"] = reader.getInt();
            tmpActionResult["RechargeActivityId"] = reader.getInt();
            tmpActionResult["RewardMailId"] = reader.getInt();
            tmpActionResult["RewardDatetime"] = reader.getDateTime();
            reader.recordEnd();
            tmpActionResuldArray[iCymbal] = tmpActionResult;
        }
        this.actionResult["RewardList"] = tmpActionResuldArray;
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
