
//加解锁
public class Action1008 : GameAction
{
	private ActionResult actionResult;

	public Action1008() : base(1008)
	{
		// += adds the lock handler to whatever Callback already holds instead of replacing it.
		Callback += CreateRoleDec.OnLockLogin;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// A single byte is sent, and the reply returns one byte stored as LockState.
		writer.writeByte("LockState", actionParam.Get<byte>("lockState"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		actionResult["LockState"] = reader.getByte();

	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
