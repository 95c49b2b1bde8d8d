/*
 * Sends one 16-bit title id in a binary body. The reply carries no fields, so the title handler
 * receives an empty ActionResult.
 */
using System;
using System.IO;

//设置称号
public class Action1030 : GameAction
{
	private ActionResult actionResult;

	public Action1030() : base(1030)
	{
		Callback = TitleDec.OnGetSetTitle;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, (BinaryWriter bw) =>
		{
			bw.Write(actionParam.Get<Int16>("titleId"));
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
