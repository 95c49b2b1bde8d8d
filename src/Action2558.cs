/*
 * Sends the invited user's id for action 2558 and uses TeamDec.OnGetTeamInvite as Callback. From
 * the reply it decodes two strings, UserName and then TeamId, and after them the four-byte
 * InviteUserId.
 */
using System.IO;

public class Action2558 : GameAction
{
	private ActionResult actionResult;

	public Action2558()
		: base(2558)
	{
		Callback = TeamDec.OnGetTeamInvite;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<int>("inviteUserId"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["UserName"] = reader.readString();
		actionResult["TeamId"] = reader.readString();
		actionResult["InviteUserId"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
