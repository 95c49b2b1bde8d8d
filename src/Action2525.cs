/*
 * Sends a score and a message as strings and keeps an empty result.
 */
using System.IO;

public class Action2525 : GameAction
{
	private ActionResult actionResult = null;

	public Action2525() : base(2525)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		this.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// BinaryWriter writes each string with a length prefix, so score travels as text and
			// not as a number.
			bw.Write(actionParam.Get<string>("score"));
			bw.Write(actionParam.Get<string>("msg"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
