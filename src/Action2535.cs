/*
 * Reads an NPC id and a prompt string, then shows a confirmation box built from them.
 */
using UnityEngine.Events;

public class Action2535 : GameAction
{
	private ActionResult actionResult = null;

	public Action2535() : base(2535)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		int npcId = reader.getInt();
		GameBase.CreateMakeSure(reader.readString(), delegate()
		{
			// The captured npcId is cast to short, which keeps only its low 16 bits; for example,
			// 70000 would become 4464.
			FubenEnc.SlectOption((short)npcId, 0);
		}, null, null, false);
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
