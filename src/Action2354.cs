/*
 * Sends action 2354 with no parameters and reads four fields in fixed order into one flat
 * ActionResult: a byte, a short, an int stored as xianStone, and another short.
 */
using System.Net.Sockets;

public class Action2354 : GameAction
{
    private ActionResult actionResult;
    public Action2354():base(2354){Callback = LangyaFudiDec.OnGetPracticeBuyNum;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["EveryDayNum"] = reader.getByte();
		actionResult["BuyNum"] = reader.getShort();
		actionResult["xianStone"] = reader.getInt();
		actionResult["EveryDayBuyNum"] = reader.getShort();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
