/*
 * Reacts to a join request for action 2560 by reading a role id and name. Depending on
 * GamePrefs.IsTeamApplyAsk, it either prompts with accept, refuse and ignore options or just shows
 * a message.
 */
using UnityEngine.Events;

public class Action2560 : GameAction
{
	private ActionResult actionResult;

	public Action2560()
		: base(2560)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		uint roleID = reader.getUInt();
		string roleName = reader.readString();
		if (GamePrefs.IsTeamApplyAsk)
		{
			GameBase.CreateMakeSelect(delegate(MakeSelectLayer ms)
			{
				ms.SetType(1);
				ms.SetContent($"{roleName}申请加入队伍，是否接受", $"{roleName} applies to join the team, do you accept it?");
				ms.AddOption("接受", delegate
				{
					// The cast keeps the bits in unchecked code, so a role id of 4294967295 is
					// sent as -1.
					TeamEnc.GetAccept((int)roleID);
				}, 0, "Accept");
				ms.AddOption("拒绝", delegate
				{
					TeamEnc.GetRefuse((int)roleID);
				}, 0, "Refuse");
				ms.AddOption("暂不处理", null, 0, "Ignore");
			});
		}
		else
		{
			GameBase.Msg($"{roleName}申请加入队伍", $"{roleName} applies to join the team", isPlayTts: true);
		}
		// The team list is refreshed only while a TeamLayer controller named "Team" exists.
		if (!(GameEnvironment.GetInstance.GetSceneLayerController<TeamLayer>("Team") == null))
		{
			TeamEnc.GetTeamList();
		}
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
