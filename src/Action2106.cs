/*
 * Sends request 2106 with a single pause byte written by BinaryWriter. DecodePackage reads nothing
 * and leaves actionResult unassigned, so GetResponseData returns null.
 */
using System.IO;

public class Action2106 : GameAction
{
	private ActionResult actionResult;

	public Action2106 ()
		: base (2106)
	{
	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer,(System.IO.BinaryWriter bw)=>{
			bw.Write(actionParam.Get<byte>("pause"));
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
