/*
 * Sends action 2352 with an empty body. Its only stored field is the reader's Description,
 * converted by GlobalMethod.ParseServerString.
 */
using System.Net.Sockets;

public class Action2352 : GameAction
{
    private ActionResult actionResult;
    public Action2352():base(2352){Callback = LangyaFudiDec.OnGetEndPractice;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Description"] = GlobalMethod.ParseServerString(reader.Description);
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
