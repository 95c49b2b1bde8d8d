/*
 * Drives a Unity panel for a duel activity with five sub-panels: a main info view, rules, rewards,
 * the current-season ranking and last season's ranking. Init wires the buttons, fills both ranking
 * lists from the cached `Global.GetInstance.Fairyland` data and requests fresh data through
 * `BiwuEnc`. `UpdatePanel`, `UpdateNewRank` and `UpdateOldRank` are public, so they can be called
 * again to refresh the labels and lists. `SetPanel` switches the visible sub-panel through the
 * shared `nowType` index, and a second close on the main view destroys the layer.
 * `AddComponentTts` builds a gesture and speech menu over the same labels, buttons and lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class BiwuLayer : GameBase
{
	/// <summary>
	/// Index of the visible sub-panel, in the order `SetPanel` builds its list (0 main, 1 rule, 2
	/// reward, 3 new rank, 4 old rank). It starts at 0, so the first close from the main view
	/// destroys the layer.
	/// </summary>
	private byte nowType;

	public override void Init()
	{
		// The warp list calls this with a row index for each visible row. The index is looked up
		// in the shared rank list, so the list must still hold at least the `Count` that
		// `UpdateNewRank` passed to `Init`.
		transform.Find("Bg/NewRank/ScrollView/Viewport").GetComponent<UIWarpContent>().onInitializeItem = delegate(GameObject go, int dataIndex)
		{
			onInitRanktem(go, Global.GetInstance.Fairyland.newRankList[dataIndex]);
		};
		transform.Find("Bg/OldRank/ScrollView/Viewport").GetComponent<UIWarpContent>().onInitializeItem = delegate(GameObject go, int dataIndex)
		{
			onInitRanktem(go, Global.GetInstance.Fairyland.oldRankList[dataIndex]);
		};
		// Closing from a sub-panel returns to the main view, while closing from the main view
		// destroys the layer (see `SetPanel`).
		transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			SetPanel(0);
		});
		transform.Find("Bg/Main/RuleBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			SetPanel(1);
		});
		transform.Find("Bg/Main/RewardBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			SetPanel(2);
		});
		transform.Find("Bg/Main/NewRankBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			SetPanel(3);
			// The current ranking is requested on every open, because it can change during a
			// season.
			BiwuEnc.GetNewRank();
		});
		transform.Find("Bg/Main/OldRankBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			SetPanel(4);
			// Last season's list is requested only while the cached list is empty. Once it is
			// filled, reopening the panel shows the cached rows without a new request.
			if (Global.GetInstance.Fairyland.oldRankList.Count == 0)
			{
				BiwuEnc.GetOldRank();
			}
		});
		// Both lists are first built from whatever is already cached, before the requests below
		// return.
		UpdateNewRank();
		UpdateOldRank();
		BiwuEnc.GetBiwu();
		// In English mode the rule and reward labels are overwritten by child name "0", "1", and
		// so on. Otherwise the labels keep the text already set in the scene.
		if (UseEnglish)
		{
			transform.Find("Bg/Rule/0").GetComponent<UnityEngine.UI.Text>().text = "Introduction to Righteousness Duel Rules:";
			transform.Find("Bg/Rule/1").GetComponent<UnityEngine.UI.Text>().text = "Participation Time: From 4:10 PM to 4:50 PM and from 9:10 PM to 9:50 PM Beijing time every day. Players can enter 10 minutes in advance.";
			transform.Find("Bg/Rule/2").GetComponent<UnityEngine.UI.Text>().text = "Number of participants: Solo participation only, no teaming allowed.";
			transform.Find("Bg/Rule/3").GetComponent<UnityEngine.UI.Text>().text = "Level Requirement: Roles must be level 40 or above to enter the activity area and participate in matchmaking.";
			transform.Find("Bg/Rule/4").GetComponent<UnityEngine.UI.Text>().text = "Participation Method: After the activity starts, enter the Competition Venue through Luo Haoran. Matches will be automatically generated every two minutes within the venue.";
			transform.Find("Bg/Rule/5").GetComponent<UnityEngine.UI.Text>().text = "Number of participations: 5 match battles per day.";
			transform.Find("Bg/Rule/6").GetComponent<UnityEngine.UI.Text>().text = "Point rules: Points can be earned for winning, losing, or drawing a battle. If a player skips two consecutive rounds, it is also considered a draw, and points are awarded accordingly.";
			transform.Find("Bg/Rule/7").GetComponent<UnityEngine.UI.Text>().text = "Activity Season Duration: Each two weeks constitutes one season. A complete season runs from 0:00 on Thursday of the first week to 0:00 on Thursday of the third week. The points from the previous season are reset at 14:00 on Thursday of the third week.";
			transform.Find("Bg/Rule/8").GetComponent<UnityEngine.UI.Text>().text = "Ranking: Displays a player's score ranking throughout a season, updated in real-time. Rewards are distributed based on the ranking at the end of the season.";
			transform.Find("Bg/Rule/9").GetComponent<UnityEngine.UI.Text>().text = "Win streak bonus points (win streak is only counted after 2 consecutive victories) = Number of win streaks * 5.";
			transform.Find("Bg/Rule/10").GetComponent<UnityEngine.UI.Text>().text = "Break the consecutive win bonus (the bonus is applied only if the loser has had 2 or more consecutive wins) = Number of consecutive wins broken by the loser * 5.";
			transform.Find("Bg/Rule/11").GetComponent<UnityEngine.UI.Text>().text = "Bonus points for defeating a stronger opponent when the loser had fewer points before the battle = (Loser's points before the match – Winner's points before the match) * 0.05, with a maximum bonus of 50 points.";
			transform.Find("Bg/Rule/12").GetComponent<UnityEngine.UI.Text>().text = "A regular win earns 50 points, a draw earns 35 points, and a loss earns 20 points.";
			transform.Find("Bg/Reward/0").GetComponent<UnityEngine.UI.Text>().text = "Introduction to Righteousness Duel Rewards:";
			transform.Find("Bg/Reward/1").GetComponent<UnityEngine.UI.Text>().text = "After the season ends, all participating players will receive a basic experience reward (10 Role Experience Insights) and 2000 Spirit Stones.";
			transform.Find("Bg/Reward/2").GetComponent<UnityEngine.UI.Text>().text = "At the end of the season, the player with the highest faction points for each faction will be awarded the title of \"Faction Chief Disciple\" for a period of 2 weeks. Players holding this title will receive a 30% bonus on task rewards upon completing faction missions.";
			transform.Find("Bg/Reward/3").GetComponent<UnityEngine.UI.Text>().text = "The top three in the points ranking will receive additional rewards of 60,000 Spirit Stones, 40,000 Spirit Stones, and 20,000 Spirit Stones respectively, along with the titles of Champion, Runner-up, and Third-place Winner in the competition.";
			transform.Find("Bg/Reward/4").GetComponent<UnityEngine.UI.Text>().text = "Those ranked 3rd to 10th in the points system will receive an additional reward of 10,000 Spirit Stones.";
			transform.Find("Bg/Reward/5").GetComponent<UnityEngine.UI.Text>().text = "Those ranked 11th to 50th in the points system will receive an additional reward of 4,000 Spirit Stones.";
			transform.Find("Bg/Reward/6").GetComponent<UnityEngine.UI.Text>().text = "Those who participate in 5 battles daily can earn 500 Spirit Stones.";
		}
	}

	/// <summary>
	/// `time` is decoded with `DateTime.FromBinary`. The English format prints the hour followed by
	/// a literal ":00", so an end time of 14:35 shows as "14:00". The Chinese format also shows the
	/// hour and no minutes.
	/// </summary>
	public void UpdatePanel(byte number, long score, long time, ushort joinNum)
	{
		Transform other = transform.Find("Bg/Main/Other");
		bool useEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
		transform.Find("Bg/Main/PlayerNumber").GetComponent<UnityEngine.UI.Text>().text = (useEnglish ? string.Format("Current players in Righteousness Duel: {0}", joinNum) : string.Format("当前正气决场景玩家人数：{0}", joinNum));
		other.Find("Number").GetComponent<UnityEngine.UI.Text>().text = (useEnglish ? string.Format("Remaining attempts: {0}", number) : string.Format("剩余参与次数：{0}", number));
		other.Find("Score").GetComponent<UnityEngine.UI.Text>().text = (useEnglish ? string.Format("My Score: {0}", score) : string.Format("我的积分：{0}", score));
		// The English branch is the second operand, because the condition tests `!useEnglish`.
		string text = ((!useEnglish) ? DateTime.FromBinary(time).ToString("yyyy年MM月dd日HH点") : DateTime.FromBinary(time).ToString("MM/dd/yyyy HH:00"));
		other.Find("Time").GetComponent<UnityEngine.UI.Text>().text = (useEnglish ? string.Format("Season End Time: {0}", text) : string.Format("本赛季结束时间：{0}", text));
	}

	/// <summary>
	/// Indices must match the order of the list built below. For example, `SetPanel(3)` activates
	/// Bg/NewRank and hides the other four, and a value of 5 or more hides all five.
	/// </summary>
	private void SetPanel(byte type)
	{
		// Only a request for 0 while 0 is already showing destroys the layer. A request for 0 from
		// any other panel switches back to the main view.
		if (nowType == 0 && type == 0)
		{
			Object.Destroy(gameObject);
			return;
		}
		// `nowType` is stored before the loop, because the loop compares each index against it.
		nowType = type;
		List<GameObject> list = new List<GameObject>();
		list.Add(transform.Find("Bg/Main").gameObject);
		list.Add(transform.Find("Bg/Rule").gameObject);
		list.Add(transform.Find("Bg/Reward").gameObject);
		list.Add(transform.Find("Bg/NewRank").gameObject);
		list.Add(transform.Find("Bg/OldRank").gameObject);
		for (int i = 0; i < list.Count; i++)
		{
			if (i == nowType)
			{
				list[i].SetActive(true);
			}
			else
			{
				list[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Sets the shared `isLookBattle` flag, opens a type-2 select dialog whose one option sends a
	/// cancel-match request, and then destroys this panel.
	/// </summary>
	public void StartMatchSuccess()
	{
		Global.GetInstance.Fairyland.isLookBattle = true;
		GameBase.CreateMakeSelect((Action<MakeSelectLayer>)delegate(MakeSelectLayer obj)
		{
			obj.SetType((byte)2);
			obj.SetContent("正在匹配中，正在为你匹配战斗对手，点击取消匹配可退出匹配队列！", "Matching... Looking for an opponent. Click Cancel Match to exit the queue!");
			obj.AddOption("取消匹配", delegate
			{
				BiwuEnc.GetCancelMatch();
			}, 0, "Cancel Match");
		});
		Object.Destroy(gameObject);
	}

	/// <summary>
	/// Rebuilds the current-season list: `ClearAll` drops the old rows, then `Init` sizes the list
	/// to the cached count. A `newRank` of -1 is shown as "not participated" instead of as a
	/// number.
	/// </summary>
	public void UpdateNewRank()
	{
		GlobalHome fairyland = Global.GetInstance.Fairyland;
		// Clearing before `Init` keeps rows from an earlier, longer list from surviving a refresh.
		transform.Find("Bg/NewRank/ScrollView/Viewport").GetComponent<UIWarpContent>().ClearAll();
		transform.Find("Bg/NewRank/ScrollView/Viewport").GetComponent<UIWarpContent>().Init(fairyland.newRankList.Count, 0);
		bool useEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
		string text;
		if (fairyland.newRank == -1)
		{
			text = (useEnglish ? "Not participated" : "没有参活动");
		}
		else
		{
			int num = fairyland.newRank;
			text = num.ToString();
		}
		string rankText = text;
		transform.Find("Bg/NewRank/Rank/Text").GetComponent<UnityEngine.UI.Text>().text = (useEnglish ? string.Format("Current Rank: {0}", rankText) : string.Format("当前排名：{0}", rankText));
	}

	/// <summary>
	/// Same steps as `UpdateNewRank`, applied to the previous-season list, `oldRank` and the
	/// last-season label.
	/// </summary>
	public void UpdateOldRank()
	{
		GlobalHome fairyland = Global.GetInstance.Fairyland;
		transform.Find("Bg/OldRank/ScrollView/Viewport").GetComponent<UIWarpContent>().ClearAll();
		transform.Find("Bg/OldRank/ScrollView/Viewport").GetComponent<UIWarpContent>().Init(fairyland.oldRankList.Count, 0);
		bool useEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
		string text;
		if (fairyland.oldRank == -1)
		{
			text = (useEnglish ? "Not participated" : "没有参活动");
		}
		else
		{
			int num = fairyland.oldRank;
			text = num.ToString();
		}
		string rankText = text;
		transform.Find("Bg/OldRank/Rank/Text").GetComponent<UnityEngine.UI.Text>().text = (useEnglish ? string.Format("Last Season Rank: {0}", rankText) : string.Format("上赛季排名：{0}", rankText));
	}

	/// <summary>
	/// Fills one reused list row from a `BiwuInfo` entry. The sect id is turned into a name through
	/// `EstablishData`, and a click on the row requests that role's info by `item.id`.
	/// </summary>
	public void onInitRanktem(GameObject go, BiwuInfo item)
	{
		go.transform.Find("Rank").GetComponent<UnityEngine.UI.Text>().text = item.rank.ToString();
		go.transform.Find("Name").GetComponent<UnityEngine.UI.Text>().text = item.name;
		go.transform.Find("Level").GetComponent<UnityEngine.UI.Text>().text = item.level.ToString();
		go.transform.Find("Score").GetComponent<UnityEngine.UI.Text>().text = item.score.ToString();
		go.transform.Find("Sect").GetComponent<UnityEngine.UI.Text>().text = EstablishData.GetInstance.GetSchoolNameBySchoolId(item.sect);
		// Warp-content rows are reused, so older listeners are cleared on each init before the
		// current item's listener is added.
		go.GetComponent<EXUI>().onClick.RemoveAllListeners();
		go.GetComponent<EXUI>().onClick.AddListener(delegate
		{
			ChatEnc.RankRoleInfo(item.id);
		});
	}

	/// <summary>
	/// Four placeholder main-menu entries are created first, so their ids can act as the parents of
	/// the rule, reward and ranking entries and as jump targets for the button entries. After that
	/// come spoken entries for the player count and the personal stats, then one child entry per
	/// rule or reward label, and finally the ranking lists.
	/// </summary>
	public override void AddComponentTts()
	{
		int ruleMenu = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
		int rewardMenu = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
		int newRankMenu = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
		int oldRankMenu = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
		MainButtonTTS("正气决规则", "Bg/Main/RuleBtn", ruleMenu, 0f, "Righteousness Duel Rules");
		MainButtonTTS("正气决奖励", "Bg/Main/RewardBtn", rewardMenu, 0f, "Righteousness Duel Rewards");
		// The two rank buttons wait 0.2 seconds before jumping to their menu, while the rule and
		// reward buttons jump with no delay.
		MainButtonTTS("正气榜", "Bg/Main/NewRankBtn", newRankMenu, 0.2f, "Righteousness Ranking");
		MainButtonTTS("上赛季正气榜", "Bg/Main/OldRankBtn", oldRankMenu, 0.2f, "Last Season Ranking");
		CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = transform.Find("Bg/Main/PlayerNumber").GetComponent<UnityEngine.UI.Text>().text;
			}
		}, ScreenArea.Screen_PartI, null, transform.Find("Bg/Main/PlayerNumber"));
		// Speaks the three stats labels in one string, joined with a comma in English and with the
		// Chinese enumeration comma otherwise. Each label is read at speak time, so values set by
		// `UpdatePanel` are picked up.
		CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				Transform other = transform.Find("Bg/Main/Other");
				if (PlatformAdaptManage.GetInstance.UseEnglish)
				{
					cb.SoundString = string.Format("{0}, {1}, {2}", other.Find("Number").GetComponent<UnityEngine.UI.Text>().text, other.Find("Score").GetComponent<UnityEngine.UI.Text>().text, other.Find("Time").GetComponent<UnityEngine.UI.Text>().text);
				}
				else
				{
					cb.SoundString = string.Format("{0}、{1}、{2}", other.Find("Number").GetComponent<UnityEngine.UI.Text>().text, other.Find("Score").GetComponent<UnityEngine.UI.Text>().text, other.Find("Time").GetComponent<UnityEngine.UI.Text>().text);
				}
			}
		}, ScreenArea.Screen_PartI, null, transform.Find("Bg/Main/Other"));
		// Each child index is looked up by name, so the children of Bg/Rule must be named "0" to
		// childCount-1. If a name is missing, `Find` returns null and `GetComponent` throws.
		for (int i = 0; i < transform.Find("Bg/Rule").childCount; i++)
		{
			// The loop variable is copied into a local because the interpolated path is built with
			// it.
			int ruleIndex = i;
			NTextTTS(ruleMenu, $"Bg/Rule/{ruleIndex}");
		}
		for (int j = 0; j < transform.Find("Bg/Reward").childCount; j++)
		{
			int rewardIndex = j;
			NTextTTS(rewardMenu, $"Bg/Reward/{rewardIndex}");
		}
		NDynamicTTS(newRankMenu, "正气榜", "Bg/NewRank/ScrollView/Viewport", Global.GetInstance.Fairyland.newRankList, "Righteousness Ranking");
		NTextTTS(newRankMenu, "Bg/NewRank/Rank/Text", isParent: true);
		NDynamicTTS(oldRankMenu, "上赛季正气榜", "Bg/OldRank/ScrollView/Viewport", Global.GetInstance.Fairyland.oldRankList, "Last Season Ranking");
		NTextTTS(oldRankMenu, "Bg/OldRank/Rank/Text", isParent: true);
		JumpToLayer(0, 4, ScreenArea.Screen_PartI);
	}

	/// <summary>
	/// On a function action the entry presses the real button, so the same panel switch and data
	/// request run as for a tap. It then jumps to the menu `JumpID` after `time` seconds, unless
	/// `JumpID` is -1.
	/// </summary>
	private void MainButtonTTS(string Name, string Path, int JumpID = -1, float time = 0f, string EnName = "")
	{
		Button btn = transform.Find(Path).GetComponent<Button>();
		CreateMainMenuElement(Name, EnName, GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
			{
				btn.onClick.Invoke();
				if (JumpID != -1)
				{
					AnimationMethod.GetInstance.DoInTime(delegate
					{
						JumpToLayer(JumpID, -1, ScreenArea.Screen_PartI);
					}, time);
				}
			}
		}, ScreenArea.Screen_PartI, null, btn);
	}

	/// <summary>
	/// The label is read when the speech callback runs, not when the entry is created, so later
	/// text changes are spoken. A down action behaves like the close button: it goes back to the
	/// main view, or destroys the layer if the main view is already showing. With `isParent`, the
	/// element is bound to the label's parent transform instead of the label itself.
	/// </summary>
	private void NTextTTS(int parentMenuId, string Path, bool isParent = false)
	{
		UnityEngine.UI.Text text = transform.Find(Path).GetComponent<UnityEngine.UI.Text>();
		CreateMenuElement(parentMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = GlobalMethod.ReplaceSymbol(text.text);
			}
			else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
			{
				SetPanel(0);
			}
		}, ScreenArea.Screen_PartI, null, (isParent ? text.transform.parent : text.transform));
	}

	/// <summary>
	/// Adds a dynamic entry that walks the given rank list by index. It speaks a bilingual summary
	/// of each row and, on a function action, requests the role's info just like a row click. A
	/// down action returns through `SetPanel(0)`.
	/// </summary>
	private void NDynamicTTS(int parentMenuId, string Name, string Path, List<BiwuInfo> list, string EnName = "")
	{
		CreateDynamicElement(parentMenuId, Name, EnName, delegate(DGCallbackParams param)
		{
			// The row is read before the callback type is checked, so every callback type needs
			// `param.Index` to be inside the list.
			BiwuInfo biwuInfo = list[param.Index];
			if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
			{
				string text = $"排名第{biwuInfo.rank}、姓名{biwuInfo.name}、等级{biwuInfo.level}、积分{biwuInfo.score}、门派{EstablishData.GetInstance.GetSchoolNameBySchoolId(biwuInfo.sect)}";
				string text2 = $"Rank {biwuInfo.rank}, Name {biwuInfo.name}, Level {biwuInfo.level}, Score {biwuInfo.score}, Sect {EstablishData.GetInstance.GetSchoolNameBySchoolId(biwuInfo.sect)}";
				PlatformAdaptManage.GetInstance.PlayTextSound(text, text2);
			}
			else if (param.Type == ActionCallBackUpdate.Update_cb_function)
			{
				ChatEnc.RankRoleInfo(biwuInfo.id);
			}
		}, list, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
			{
				SetPanel(0);
			}
		}, null, transform.Find(Path).GetComponent<UIWarpContent>());
	}
}
