using System;
using System.IO;

/// <summary>
/// Claims or upgrades the ghost-realm adventure title; the reply holds the title now held and goes
/// to GhostdomDec.OnGetGhostExploreGetTitleOrUpgrade.
/// </summary>
public class Action2054 : GameAction
{
	private ActionResult actionResult = null;

	public Action2054() : base(2054)
	{
		Callback = new Action<ActionResult>(GhostdomDec.OnGetGhostExploreGetTitleOrUpgrade);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw){
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// Read as an int; the handler narrows it to a title id (short).
		actionResult["TitleId"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
