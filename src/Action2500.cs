/*
 * Sends action 2500 with x and y as 32-bit ints and vdir as a 16-bit short, ten bytes in all.
 * SynEntityMgr.SynFrame is registered as Callback, and the reply is not decoded.
 */
using System.Net.Sockets;
using System.IO;

public class Action2500 : GameAction
{
    private ActionResult actionResult;
    public Action2500():base(2500){Callback = SynEntityMgr.SynFrame;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		    this.WriteBinary(writer, delegate(BinaryWriter bw) {
			        bw.Write(actionParam.Get<int>("x"));
			        bw.Write(actionParam.Get<int>("y"));
			        bw.Write(actionParam.Get<short>("vdir"));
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
