/*
 * Writes the single bankPassword string into a binary body and decodes nothing from the reply, so
 * the handler assigned to Callback gets an empty ActionResult.
 */
using System.IO;

//设置仙府密码
public class Action1032 : GameAction
{
	private ActionResult actionResult;

    public Action1032() : base(1032)
	{
		Callback = GlobalHome.PasswordCheck;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, (BinaryWriter bw) =>
		{
			bw.Write(actionParam.Get<string>("bankPassword"));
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
