/*
 * Sends request 2105 carrying only battleUUID as a length-prefixed BinaryWriter string.
 * DecodePackage reads nothing and never assigns actionResult, so GetResponseData returns null.
 */
using System.IO;

public class Action2105 : GameAction
{
	private ActionResult actionResult;

	public Action2105 ()
		: base (2105)
	{
	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer,(System.IO.BinaryWriter bw)=>{
			bw.Write(actionParam.Get<string>("battleUUID"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
	
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
