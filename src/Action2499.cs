/*
 * Sends action 2499 with a map id as a raw 32-bit int and registers MapDec.OnGoShimen as Callback.
 * The reply is not decoded, so the result stays empty.
 */
using System.Net.Sockets;
using System.IO;

public class Action2499 : GameAction
{
    private ActionResult actionResult;
    public Action2499():base(2499){Callback = MapDec.OnGoShimen;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		    this.WriteBinary(writer, delegate(BinaryWriter bw) {
			        bw.Write(actionParam.Get<int>("mapID"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
