/*
 * Sends request 2102 with an empty WriteBinary body and decodes no fields, so GetResponseData
 * returns an empty ActionResult after a decode.
 */
using System.IO;

public class Action2102 : GameAction
{
	private ActionResult actionResult;

	public Action2102 ()
		: base (2102)
	{
	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer,(System.IO.BinaryWriter bw)=>{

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
