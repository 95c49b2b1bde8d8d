/*
 * Builds a report form for one player, voiced through GameBase's gesture and text-to-speech menu,
 * and posts the report to a web service. SetInfo wires everything. It fills in the target's name
 * and ID and hooks four reason toggles that write the shared reason field. It also collects the
 * target's own chat lines from the chat layer as evidence and registers a submit handler. Submit
 * gathers the ticked evidence and starts SubmitReport, which posts JSON, shows a message picked by
 * the returned code and then destroys the layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class ReportLayer : GameBase
{
	/// <summary>
	/// JsonUtility serializes this into the POST body, so the field names are the JSON keys the
	/// service receives; game keeps its default of 3, as nothing in this file sets it.
	/// </summary>
	[System.Serializable]
	private class JsReportRequest
	{
        public uint userid;
        public string username;
        public uint targetid;
        public string targetname;
        public int serverId;
        public byte reason;
        public string explain;
        public string[] evidence;
        public byte game = 3;
	}

	/// <summary>
	/// Only code is read from the response; the values 0, 1 and 2 each pick a message in
	/// SubmitReport.
	/// </summary>
	[System.Serializable]
	private class JsReportResult
	{
		public byte code;
	}

	/// <summary>
	/// Index of the selected reason toggle, 0 to 3; the toggle listeners write it, and
	/// GetReasonDescription and the submit handler read it.
	/// </summary>
	private byte reason;

	public void SetInfo(uint userId, string userName)
	{
		transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() =>
		{
			Destroy(gameObject);
		});

		transform.Find("Bg/Name").GetComponent<Text>().text = userName;
		CreateMainMenuElement(string.Format("举报对象名称：{0}", userName), string.Format("Reported Name: {0}", userName), GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/Name"));

		transform.Find("Bg/ID").GetComponent<Text>().text = userId.ToString();
		CreateMainMenuElement(string.Format("举报对象ID：{0}", userId.ToString()), string.Format("Reported ID: {0}", userId.ToString()), GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/ID"));

		// Starts at 0 so the spoken description and a submit made without touching any toggle both
		// use the first reason.
		reason = 0;
		// The reason group is a callback element whose spoken text comes from
		// GetReasonDescription; its returned id is the parent of the four toggle entries created
		// in the loop.
		int reasonElement = CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, GetReasonDescription, ScreenArea.Screen_PartI, null, transform.Find("Bg/Reason"));
		for (byte i = 0; i < 4; i++)
		{
			// Each listener captures its own copy, because a lambda capturing i would see its
			// final value of 4.
			byte idx = i;
			transform.Find("Bg/Reason/" + idx.ToString()).GetComponent<Toggle>().onValueChanged.AddListener(isOn =>
			{
				// Only a toggle turning on writes reason, so a toggle switching off leaves the
				// current choice unchanged.
				if (isOn)
				{
					reason = idx;
				}
			});
			CreateMenuElement(reasonElement, transform.Find("Bg/Reason/" + idx.ToString() + "/Label").GetComponent<Text>().text, "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, transform.Find("Bg/Reason/" + idx.ToString()).GetComponent<Toggle>());
		}

		var explainInput = transform.Find("Bg/Explain").GetComponent<InputField>();
		CreateMainMenuElement("附加说明", "Additional Description", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, explainInput);

		// Only messages whose senderId is the reported user and whose type is 0 are kept, each
		// prefixed with its channel in the active language; the order of team, faction, world, map
		// (labelled cross-server) and private chats fixes the index used by the scroll view, the
		// voice callback and submit.
		var chatEvidenceList = new List<string>();
		// If no chat layer is found the list stays empty, so only reason 3 can then be submitted.
		var chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
		if (null != chatJyLayer)
		{
			foreach (var info in chatJyLayer.teamChatList)
			{
				if (info.senderId == userId && 0 == info.type)
				{
					chatEvidenceList.Add((PlatformAdaptManage.GetInstance.UseEnglish ? "Team: " : "队伍：") + info.msg);
				}
			}
			foreach (var info in chatJyLayer.factionChatList)
			{
				if (info.senderId == userId && 0 == info.type)
				{
					chatEvidenceList.Add((PlatformAdaptManage.GetInstance.UseEnglish ? "Faction: " : "帮派：") + info.msg);
				}
			}
			foreach (var info in chatJyLayer.worldChatList)
			{
				if (info.senderId == userId && 0 == info.type)
				{
					chatEvidenceList.Add((PlatformAdaptManage.GetInstance.UseEnglish ? "World: " : "世界：") + info.msg);
				}
			}
			foreach (var info in chatJyLayer.mapChatList)
			{
				if (info.senderId == userId && 0 == info.type)
				{
					chatEvidenceList.Add((PlatformAdaptManage.GetInstance.UseEnglish ? "Cross-server: " : "跨服：") + info.msg);
				}
			}
			// Private chat is one list per conversation, so every conversation's messages are
			// scanned.
			foreach (var pinfo in chatJyLayer.privateChatList)
			{
				foreach (var info in pinfo.chatList)
				{
					if (info.senderId == userId && 0 == info.type)
					{
						chatEvidenceList.Add((PlatformAdaptManage.GetInstance.UseEnglish ? "Private: " : "私聊：") + info.msg);
					}
				}
			}
		}

		var warpContent = transform.Find("Bg/Evidence/Viewport").GetComponent<UIWarpContent>();
		// Each row shows the evidence entry at its data index, and Init sizes the view to the
		// evidence count.
		warpContent.onInitializeItem = (go, dataIndex) =>
		{
			go.transform.Find("Msg").GetComponent<Text>().text = chatEvidenceList[dataIndex];
		};
		warpContent.Init(chatEvidenceList.Count);

		// The sound-text update speaks a row's selection state with its message, and the function
		// update flips the row's Sel toggle and speaks the new state; the toggle is found by the
		// name ScrollItem plus param.Index, so row names must match evidence indices.
		CreateMainDynamicElement("聊天证据", "Chat Evidence", param =>
		{
			var Select = warpContent.transform.Find("Content/ScrollItem" + param.Index + "/Sel").GetComponent<Toggle>();
			if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
			{
				PlatformAdaptManage.GetInstance.PlayTextSound((Select.isOn ? "已选择" : "未选择") + chatEvidenceList[param.Index],
					(Select.isOn ? "Selected " : "Unselected ") + chatEvidenceList[param.Index]);
			}
			else if (param.Type == ActionCallBackUpdate.Update_cb_function)
			{
				Select.isOn = !Select.isOn;
				PlatformAdaptManage.GetInstance.PlayTextSound(Select.isOn ? "已选择" : "未选择",
					Select.isOn ? "Selected" : "Unselected");
			}
		}, chatEvidenceList, ScreenArea.Screen_PartI,
					GesturesActionType.AT_CALLBACKTEXT, null, null, warpContent);

		var submitBtn = transform.Find("Bg/SubmitBtn").GetComponent<Button>();
		submitBtn.onClick.AddListener(() =>
		{
			// Selection is read from each row's Sel toggle at click time, keeping the evidence
			// order.
			List<string> evidenceList = new List<string>();
			for (int i = 0; i < chatEvidenceList.Count; ++i)
			{
				if (warpContent.transform.Find("Content/ScrollItem" + i + "/Sel").GetComponent<Toggle>().isOn)
				{
					evidenceList.Add(chatEvidenceList[i]);
				}
			}
			// Reason 3 is the only one allowed without evidence; any other reason with nothing
			// ticked shows a prompt and sends nothing.
			if (reason != 3 && evidenceList.Count == 0)
			{
				Msg("请选择聊天证据", "Please select chat evidence", true);
				return;
			}
			StartCoroutine(SubmitReport(userId, userName, reason, explainInput.text, evidenceList.ToArray(), submitBtn));
		});
		CreateMainMenuElement("提交", "Submit", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, submitBtn);
	}

	/// <summary>
	/// Supplies the reason group's spoken text from the label of the selected toggle; for example,
	/// reason 2 reads Bg/Reason/2/Label. Other update types leave cb unchanged.
	/// </summary>
	private void GetReasonDescription(ref GesturesCb cb)
	{
		if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
		{
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				cb.SoundString = string.Format("Report Reason: Selected {0}, click to select", transform.Find("Bg/Reason/" + reason + "/Label").GetComponent<Text>().text);
			}
			else
			{
				cb.SoundString = string.Format("举报原因：已选择{0}，点击选择", transform.Find("Bg/Reason/" + reason + "/Label").GetComponent<Text>().text);
			}
		}
	}

	private IEnumerator SubmitReport(uint targetId,string targetName, byte reason, string explain,string[] evidence, Button submit)
	{
		// The button stays disabled until the request completes, so repeated clicks cannot send
		// overlapping reports.
		submit.interactable = false;
		var submitData = new JsReportRequest();
		// The reporter comes from the current role in Global; the target comes from SetInfo's
		// arguments.
		submitData.userid = (uint)Global.GetInstance.Fairyland.RoleId;
		submitData.username = Global.GetInstance.Fairyland.RoleName;
		submitData.targetid = targetId;
		submitData.targetname = targetName;
		submitData.serverId = Global.GetInstance.ServerId;
		submitData.reason = reason;
		submitData.explain = explain;
		submitData.evidence = evidence;

		var webreq = new UnityWebRequest(Global.official_website + "game/Report/SubmitReport", "POST");
		webreq.uploadHandler = new UploadHandlerRaw(System.Text.Encoding.UTF8.GetBytes(JsonUtility.ToJson(submitData)));
		webreq.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
		// The explicit host header is added only when the web proxy setting is off.
		if (!GamePrefs.IsUseWebProxy)
		{
			webreq.SetRequestHeader("host", "api.gameservice.example");
		}
		webreq.downloadHandler = new DownloadHandlerBuffer();

		yield return webreq.SendWebRequest();
		submit.interactable = true;
		// After a network failure the layer stays open for another try; any response that arrives,
		// whatever its code, ends with the layer destroyed.
		if (webreq.result != UnityWebRequest.Result.Success)
		{
			Msg("网络连接失败", "Network connection failed", true);
			yield break;
		}
		var jsResult = JsonUtility.FromJson<JsReportResult>(webreq.downloadHandler.text);
		// A code other than 0, 1 or 2 shows no message.
		if (jsResult.code == 0)
		{
			Msg("举报成功，感谢您的反馈", "Report successful, thank you for your feedback", true);
		}
		else if (jsResult.code == 1)
		{
			Msg("刚刚有人举报过此人，感谢您的反馈", "Someone just reported this user, thank you for your feedback", true);
		}
		else if (jsResult.code == 2)
		{
			Msg("今日举报次数过多", "Too many reports today", true);
		}

        Destroy(gameObject);
	}
}
