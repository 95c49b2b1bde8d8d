/*
 * Sends a screen byte and a map type byte for action 2599, two bytes in total, and uses
 * SynEntityMgr.OnGetIsHidePlayer as Callback. Nothing is decoded from the reply.
 */
using System.IO;

public class Action2599 : GameAction
{
	private ActionResult actionResult;

	public Action2599()
		: base(2599)
	{
		Callback = SynEntityMgr.OnGetIsHidePlayer;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<byte>("screen"));
			bw.Write(actionParam.Get<byte>("mapType"));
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
