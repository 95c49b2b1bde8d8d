/*
 * Decodes a server notice, shows it in a message box, deferred until a running battle ends, and
 * also copies it into system chat when a flag byte says so; no result fields are stored.
 */
using System;
using UnityEngine;

public class Action5002 : GameAction
{
	private ActionResult actionResult;

	public Action5002() : base(5002)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		var msg = GlobalMethod.ParseServerString(reader.readString());
		// The flag byte follows the string in the packet, so it is read after the string in every
		// case.
		if (reader.getByte() == 1)
		{
			ChatInfo info = new ChatInfo();
			info.msg = msg;
			var ChatController = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
			// Stamped with the client's local time.
			info.dateTime = DateTime.Now;
			if(ChatController != null)
			{
				ChatController.AddSystemChat(info);
			}
		}
		
		var instance = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
		if (instance != null)
		{
			// With a Battle layer present, the message box waits for that layer's end callbacks;
			// msg is captured by the lambda.
			instance.AddCallbackAtEnd(() =>
			{
			GameBase.Msg(msg, null, true);
			});
		}
		else
		{
			GameBase.Msg(msg, null, true);
		}
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
