/*
 * Answers an invitation for action 2559 by writing the team id string, the inviting user id and an
 * agree byte. It decodes a role name and an agree byte from the reply and uses
 * TeamDec.OnGetIsAcceptTeam as Callback.
 */
using System.IO;

public class Action2559 : GameAction
{
	private ActionResult actionResult;

	public Action2559()
		: base(2559)
	{
		Callback = TeamDec.OnGetIsAcceptTeam;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<string>("teamId"));
			bw.Write(actionParam.Get<int>("inviteUserId"));
			bw.Write(actionParam.Get<byte>("agree"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["RoleName"] = reader.readString();
		actionResult["Agree"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
