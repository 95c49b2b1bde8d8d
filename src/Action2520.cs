/*
 * Sends an NPC command with position, state, cert and check key; the reply body is not read and an
 * empty ActionResult is kept.
 */
using System.IO;

public class Action2520 : GameAction
{
	private ActionResult actionResult = null;

	public Action2520() : base(2520)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		this.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<short>("nPCId"));
			// cmd is read as a short and written as a ushort, which keeps its 16 bits; for
			// example, -1 goes out as 65535.
			bw.Write((ushort)actionParam.Get<short>("cmd"));
			bw.Write(actionParam.Get<int>("x"));
			bw.Write(actionParam.Get<int>("y"));
			bw.Write(actionParam.Get<byte>("state"));
			bw.Write(actionParam.Get<int>("cert"));
			bw.Write((int)actionParam.Get<short>("checkKey"));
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
