/*
 * Sends action 2452 with an empty binary body and stores the single byte of the reply as Number;
 * BiwuDec.OnGetMatch is registered as Callback.
 */
using System.Net.Sockets;
using System.IO;

public class Action2452 : GameAction
{
    private ActionResult actionResult;
    public Action2452():base(2452){Callback = BiwuDec.OnGetMatch;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		    this.WriteBinary(writer, delegate(BinaryWriter bw) {
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Number"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
