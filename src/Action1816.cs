/// <summary>
/// Id 1816 sends no fields and decodes the same three header values as id 1814. A byte-counted list
/// of ranking entries follows, each a name string, a uint total and a uint user id.
/// RechargeDec.OnGetRechargeRank replaces any earlier Callback.
/// </summary>
public class Action1816 : GameAction
{
    public Action1816()
        : base(1816)
    {
        base.Callback = new System.Action<ActionResult>(RechargeDec.OnGetRechargeRank);
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["DateEnd"] = reader.getLong();
        this.actionResult["TotalPayMoney"] = reader.getUInt();
        this.actionResult["PayMoneyNum"] = reader.getInt();
        // The count is one byte, read and cast to int. Zero gives an empty RewardList.
        int i = (int)reader.getByte();
        ActionResult[] tmpActionResuldArray = new ActionResult[i];
        for (int iCymbal = 0; iCymbal < i; ++iCymbal)
        {
            ActionResult tmpActionResult = new ActionResult();
            reader.recordBegin();
            // Inside each record the order is name, total, user id, and recordEnd closes the
            // record before the next one begins.
            tmpActionResult["RoleName"] = reader.readString();
            tmpActionResult["TotalPayMoney"] = reader.getUInt();
            tmpActionResult["UserId"] = reader.getUInt();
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
