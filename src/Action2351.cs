/*
 * Sends action 2351 with no parameters and stores the daily count byte and purchase count short.
 * It also stores the reader's Description after GlobalMethod.ParseServerString converts it.
 */
using System.Net.Sockets;

public class Action2351 : GameAction
{
    private ActionResult actionResult;
    public Action2351():base(2351){Callback = LangyaFudiDec.OnGetBeginPractice;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The byte is read before the short, matching the order of the payload.
		actionResult["EveryDayNum"] = reader.getByte();
		actionResult["BuyNum"] = reader.getShort();
		actionResult["Description"] = GlobalMethod.ParseServerString(reader.Description);
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
