/*
 * Sends one reward id byte as request 5006 and decodes two int amounts, Reward then MReward, from
 * the reply, passing them to RechargeDec.OnGetPaoPao.
 */
using System.IO;
using UnityEngine;

public class Action5006 : GameAction
{
	private ActionResult actionResult;

	public Action5006() : base(ActionIDDefine.Cst_Action5006)
	{
		this.Callback = RechargeDec.OnGetPaoPao;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// The rewardId parameter is read as a byte, so the id must fit 0 to 255.
			bw.Write(actionParam.Get<byte>("rewardId"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Reward"] = reader.getInt();
		actionResult["MReward"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
