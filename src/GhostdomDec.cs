/*
 * Handles server replies for the ghost-exploration activity. Each handler only logs when the reply
 * is null. Otherwise it copies values into the shared Global.GetInstance.Fairyland state and
 * passes them to the "ChatJy" or "Ghost" layer, skipping that layer when it is not open.
 */
using System;
using UnityEngine;

public class GhostdomDec
{
	public static void OnGetSignUpGhostExplore(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("查询报名失败");
		}
		else
		{
			int num = (int)actionResult["HomeCoin"];
			// The old balance minus the new one is the amount spent; for example, 500 before and
			// 300 after gives 200, and Math.Abs keeps the shown number positive whichever way the
			// balance moved.
			int num2 = Global.GetInstance.Fairyland.HomeCoin - num;
			Global.GetInstance.Fairyland.HomeCoin = num;
			ChatInfo chatInfo = new ChatInfo();
			chatInfo.msg = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Registration successful, spent {0} immortal coins" : "鬼境探险报名成功，花费了{0}仙币", Math.Abs(num2));
			ChatJyLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
			chatInfo.dateTime = DateTime.Now;
			if (sceneLayerController != null && !string.IsNullOrEmpty(chatInfo.msg))
			{
				sceneLayerController.AddSystemChat(chatInfo);
			}
			// The message is shown as a popup as well as a system chat line, so it still appears
			// when the chat layer is closed.
			GameBase.Msg(chatInfo.msg, null, true);
		}
	}

	public static void OnGetGhostExploreDetailInfo(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("查询信息失败");
			return;
		}
		byte b = (byte)actionResult["ActivityStatus"];
		Global.GetInstance.Fairyland.AdventureMedal = (int)actionResult["AdventureMedal"];
		int num = (int)actionResult["Score"];
		int num2 = (int)actionResult["TotalScore"];
		// The title id is unboxed straight to short here, while the title handler reads it as int
		// and then narrows it.
		short num3 = (short)actionResult["TitleId"];
		GhostdomLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<GhostdomLayer>("Ghost");
		if (sceneLayerController != null)
		{
			sceneLayerController.UpdatePanel(b, num, num2, num3);
		}
	}

	public static void OnGetGhostExploreGetTitleOrUpgrade(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("领取、升级称号失败");
			return;
		}
		short num = (short)(int)actionResult["TitleId"];
		string titleName = TitleData.GetInstance.GetTitleName(num);
		// Title id 161 gets the "received" wording; every other id gets the "upgraded" wording.
		if (num == 161)
		{
			GameBase.Msg($"领取成功，当前拥有称号<color=yellow>{titleName}</color>", $"Received successfully, currently holding the title <color=yellow>{titleName}</color>", true);
		}
		else
		{
			GameBase.Msg($"升级成功，当前拥有称号<color=yellow>{titleName}</color>", $"Upgrade successfully, currently holding the title <color=yellow>{titleName}</color>", true);
		}
		GhostdomLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<GhostdomLayer>("Ghost");
		if (sceneLayerController != null)
		{
			sceneLayerController.UpdateTitle(num);
		}
	}
}
