using System;
using System.IO;

/// <summary>
/// Signs up for the ghost-realm exploration; the reply holds the immortal coins left after the fee
/// and goes to GhostdomDec.OnGetSignUpGhostExplore.
/// </summary>
public class Action2050 : GameAction
{
	private ActionResult actionResult = null;

	public Action2050() : base(2050)
	{
		Callback = new Action<ActionResult>(GhostdomDec.OnGetSignUpGhostExplore);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw){
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["HomeCoin"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
