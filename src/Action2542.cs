using System;

/// <summary>
/// Decodes four ints, LingStone, ShareHome, HomeLevel and HomeExp, in that order, for
/// HomeLogicDec.OnChangeHome.
/// </summary>
public class Action2542 : GameAction
{
	private ActionResult actionResult = null;

	public Action2542() : base(2542)
	{
		this.Callback = new Action<ActionResult>(HomeLogicDec.OnChangeHome);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		// Each field is a 32-bit read in a fixed order, so adding or moving one field shifts every
		// value read after it.
		this.actionResult["LingStone"] = reader.getInt();
		this.actionResult["ShareHome"] = reader.getInt();
		this.actionResult["HomeLevel"] = reader.getInt();
		this.actionResult["HomeExp"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
