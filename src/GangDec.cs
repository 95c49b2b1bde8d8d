/*
 * Handles the server's replies for gang features and a few related screens: the member list,
 * shops, activities, buildings, practice rooms, gang battles, gift codes and news. Each static
 * handler receives one ActionResult and most return at once when it is null, sometimes logging
 * first. A handler unboxes fields by key and builds model objects such as GangInfo, GangMember or
 * GangBattle. It writes lasting values into the shared Global.GetInstance.Fairyland object, then
 * passes the rest to whichever scene layer is looked up by name, doing nothing further when that
 * layer isn't open. Some handlers send a follow-up request through GangEnc, for example after a
 * gang is created or a join is approved.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// Keeps no fields of its own, so everything that outlives a call is stored in
/// Global.GetInstance.Fairyland or in an open layer.
/// </summary>
public class GangDec
{
	/// <summary>
	/// Copies the player's own gang record into a GangInfo, stores the name, id and level in the
	/// global Fairyland state, and refreshes the GangJy layer if it is open.
	/// </summary>
	public static void OnGangInfo(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取帮派信息失败");
			return;
		}
		GangInfo gang = new GangInfo();
		// Direct casts such as (byte) or (uint) unbox the value, so they throw
		// InvalidCastException unless the boxed value has exactly that type; each key's cast must
		// match the type the server encodes.
		gang.name = (string)actionResult["FactionName"];
		gang.id = (string)actionResult["FactionId"];
		gang.level = (byte)actionResult["FactionLevel"];
		gang.money = (uint)actionResult["FactionFounds"];
		gang.notice = (string)actionResult["FactionNotice"];
		gang.disbandNum = (byte)actionResult["FactionDisbandNum"];
		// FromBinary decodes the 64-bit form produced by DateTime.ToBinary, which holds both the
		// ticks and the DateTimeKind.
		gang.disbandGangTime = DateTime.FromBinary((long)actionResult["FactionDestroyTime"]);
		gang.sendMailNum = (ushort)actionResult["SendMailAvailableCount"];
		// An empty or null notice is replaced by a fixed placeholder, so the layer never receives
		// a blank notice.
		if(string.IsNullOrEmpty(gang.notice))gang.notice="无";
		// The gang name goes into both GangName and factionName; other handlers check factionName
		// to decide whether the player belongs to a gang.
		Global.GetInstance.Fairyland.GangName = gang.name;
		Global.GetInstance.Fairyland.BangpaiLv = gang.level;
		Global.GetInstance.Fairyland.factionName = gang.name;
		Global.GetInstance.Fairyland.factionId = gang.id;
		// GetSceneLayerController gives null when the GangJy screen isn't loaded; the global
		// fields above are still written in that case.
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			gangJyLayer.UpdateGangInfo(gang);
		}
        // Runs whether or not the layer was found, so whatever UserloginDec queued is always
        // continued after gang info arrives.
        UserloginDec.CallBackMessageAction();
    }

	public static void OnGetMemberIDList(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取帮派成员ID列表信息失败");
			return;
		}
		// The member ids arrive as nested ActionResult entries holding only RoleId; an empty array
		// yields an empty list, which is still sent to the layer.
		ActionResult[] list = (ActionResult[])actionResult["MemberIdList"];
		List<int> res = new List<int>();
		foreach (ActionResult idInt in list)
		{
			int id = (int)idInt["RoleId"];
			res.Add(id);
		}
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			gangJyLayer.UpdateMemberIdList(res);
		}
	}

	public static void OnGetMemberList(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取帮派成员列表信息失败");
			return;
		}
		ActionResult[] list = (ActionResult[])actionResult["MemberList"];
		List<GangMember> res = new List<GangMember>();
		foreach (ActionResult gangMemberActionResult in list)
		{
			GangMember member = new GangMember();
			member.name = (string)gangMemberActionResult["RoleName"];
			member.id = (int)gangMemberActionResult["RoleId"];
			// RoleLv is unboxed as ushort and then narrowed to short; values above 32767 would
			// wrap negative.
			member.level = (short)(ushort)gangMemberActionResult["RoleLv"];
			member.arenaCup = (ushort)gangMemberActionResult["ArenaCup"];
			member.nowContribution = (int)gangMemberActionResult["Contribution"];
			member.maxContribution = (uint)gangMemberActionResult["TotalContribution"];
			member.weekContribution = (int)gangMemberActionResult["WeekContribution"];
			member.isOnline = (uint)gangMemberActionResult["Online"];
			// The current time is taken as UTC shifted by a fixed 8 hours, not the device's local
			// zone, so every client agrees on the week boundary.
			DateTime _Now = DateTime.UtcNow.AddHours(8);
			DateTime _GetSourcesTime = (DateTime)gangMemberActionResult["GetSourcesTime"];
			// Subtracting DayOfWeek (Sunday = 0) and taking Date gives the Sunday at midnight of
			// that week. For example, a Wednesday (3) at 15:00 gives the Sunday three days earlier
			// at 00:00.
			DateTime start_now = _Now.AddDays(-(int)_Now.DayOfWeek).Date;
			DateTime start_share = _GetSourcesTime.AddDays(-(int)_GetSourcesTime.DayOfWeek).Date;
			// isShare is true only when the member's GetSourcesTime falls in the same
			// Sunday-started week as now; a time from last Saturday counts as a different week.
			member.isShare = start_now == start_share;
			member.job = (byte)gangMemberActionResult["FactionJob"];
			member.EnterTime = (DateTime)gangMemberActionResult["EnterTime"];
			res.Add(member);
		}
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			gangJyLayer.UpdateMemberList(res);
		}
	}

	public static void OnGetActivityList(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取活动列表信息失败");
			return;
		}
		// Contribution is stored before the layer check, so it updates even when the gang hall
		// isn't open, while the activity list is then dropped.
		Global.GetInstance.Fairyland.BangGong = (int)actionResult["Contribution"];
		ActionResult[] list = (ActionResult[])actionResult["ActivityList"];
		BangPai bangpaiLayer = Global.GetInstance.Fairyland.bangpaiLayer;
		if (!(bangpaiLayer != null))
		{
			return;
		}
		foreach (ActionResult gangActivityActionResult in list)
		{
			GangActivity activity = new GangActivity();
			// ActivityId is unboxed as ushort and narrowed to short, matching the short key that
			// GuildActivityData.GetDuration expects.
			activity.id = (short)(ushort)gangActivityActionResult["ActivityId"];
			activity.openTime = (DateTime)gangActivityActionResult["EffectTime"];
			// stopTime is worked out on the client: the opening time plus the table duration in
			// hours. For example, 20:00 plus a 2-hour duration gives 22:00.
			activity.stopTime = activity.openTime.AddHours(GuildActivityData.GetInstance.GetDuration(activity.id));
			bangpaiLayer.SaveActivityInfo(activity);
			// Logs each saved activity's window, which helps compare server times with the
			// durations in the table.
			Debug.Log($"{activity.id} openTime {activity.openTime} ;stopTime {activity.stopTime} ");
		}
	}

	public static void OnGetGoodsList(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取帮派商店商品列表信息失败");
			return;
		}
		ActionResult[] list = (ActionResult[])actionResult["GoodsList"];
		List<HomeShopInfoItem> res = new List<HomeShopInfoItem>();
		foreach (ActionResult gangShopActionResult in list)
		{
			HomeShopInfoItem item = new HomeShopInfoItem();
			item.ItemID = (int)gangShopActionResult["ItemId"];
			item.ItemNum = (ushort)gangShopActionResult["ItemCount"];
			item.MoneyNumber = (int)gangShopActionResult["Price"];
			res.Add(item);
		}
		JYShopLayer4 shopLayer = GameEnvironment.GetInstance.GetSceneLayerController<JYShopLayer4>("ShopJy4");
		if (shopLayer != null)
		{
			shopLayer.UpdateShopList(res);
		}
	}

	/// <summary>
	/// Purchase result for the gang goods shop; it updates contribution and bag contents, then
	/// plays feedback and tells the ShopJy4 layer.
	/// </summary>
	public static void OnGetBuy(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		GlobalHome homeData = Global.GetInstance.Fairyland;
		_ = (int)actionResult["ItemId"];
		_ = (int)actionResult["ItemNum"];
		// This key is lowercase "contribution", unlike the "Contribution" keys in other handlers,
		// and must match the server exactly.
		int num = (int)actionResult["contribution"];
		// BangGong is replaced by the server's total rather than reduced by the price, so the
		// client value follows the server after each purchase.
		homeData.BangGong = num;
		ActionResult[] actionResultAddList = (ActionResult[])actionResult["BagAddList"];
		for (int i = 0; i < actionResultAddList.Length; i++)
		{
			// Each added bag entry carries its uuid and count keys; the item id key name is passed
			// as an empty string here, while OnBuyDrug passes "ItemId".
			homeData.SetBagItemNum(actionResultAddList[i], "BagItemUuid", "", "FreePropNum", "LimitPropNum");
		}
		GameBase.Msg(739, false);
		AudioManager.PlayAudio("Voice/Wine/goumaichenggong");
		JYShopLayer4 shopLayer = GameEnvironment.GetInstance.GetSceneLayerController<JYShopLayer4>("ShopJy4");
		if (shopLayer != null)
		{
			shopLayer.OnBuyItemSuccess();
		}
	}

	/// <summary>
	/// After creation the remaining immortal stones are stored and GangEnc.GetGangInfo is sent to
	/// ask for the new gang's full details.
	/// </summary>
	public static void OnGetCreateGang(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取创建帮派信息失败");
			return;
		}
		Global.GetInstance.Fairyland.Xianshi = (int)actionResult["XianStone"];
		int XianStone = (int)actionResult["XianStone"];
		Global.GetInstance.Fairyland.Xianshi = XianStone;
		GameBase.Msg("创建帮派成功", "Successfully created a gang", true);
		GangEnc.GetGangInfo();
	}

	public static void OnGetApplyJoin(ActionResult actionResult)
	{
		if (actionResult != null)
		{
			GameBase.Msg("已发出入帮申请", "The application to join the gang has been sent out", true);
		}
	}

	public static void OnGetGangIdList(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取帮派ID列表信息失败");
			return;
		}
		// Collects gang ids for the join screen; ToString accepts whatever type the FactionId
		// value is boxed as.
		ActionResult[] list = (ActionResult[])actionResult["ArrFactionInfo"];
		List<string> res = new List<string>();
		foreach (ActionResult idResult in list)
		{
			string gangId = idResult["FactionId"].ToString();
			res.Add(gangId);
		}
		GangJoinLayer gangJoinLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJoinLayer>("GangJoin");
		if (gangJoinLayer != null)
		{
			gangJoinLayer.GetGangIdListSuccess(res);
		}
	}

	/// <summary>
	/// Builds short GangInfo entries for the join list: id, name, level, member count and leader
	/// name only.
	/// </summary>
	public static void OnGetGangList(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取帮派列表信息失败");
			return;
		}
		ActionResult[] list = (ActionResult[])actionResult["GangList"];
		List<GangInfo> res = new List<GangInfo>();
		foreach (ActionResult gangResult in list)
		{
			GangInfo gangInfo = new GangInfo();
			gangInfo.id = (string)gangResult["FactionId"];
			gangInfo.name = (string)gangResult["FactionName"];
			// Level is unboxed as ushort and cut to byte, so a level above 255 would wrap.
			gangInfo.level = (byte)(ushort)gangResult["Level"];
			gangInfo.nowMemberNum = (ushort)gangResult["MemberCount"];
			gangInfo.masterName = (string)gangResult["LeaderName"];
			res.Add(gangInfo);
		}
		GangJoinLayer gangJoinLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJoinLayer>("GangJoin");
		if (gangJoinLayer != null)
		{
			gangJoinLayer.GetGangListSuccess(res);
		}
	}

	/// <summary>
	/// Turns the pending join applications into GangApply entries for the GangJy layer.
	/// </summary>
	public static void OnGetApplyList(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取帮派申请人列表信息失败");
			return;
		}
		ActionResult[] list = (ActionResult[])actionResult["ApplyList"];
		List<GangApply> res = new List<GangApply>();
		foreach (ActionResult gangResult in list)
		{
			GangApply info = new GangApply();
			// UserId is unboxed as uint and then converted to int; ids above int.MaxValue would
			// wrap negative.
			info.id = (int)(uint)gangResult["UserId"];
			info.name = (string)gangResult["Name"];
			info.level = (byte)(ushort)gangResult["Level"];
			info.arenaCup = (ushort)gangResult["ArenaCup"];
			// Maps GroupId to a sect by pairs through integer division: GroupId 1 or 2 gives 1, 3
			// or 4 gives 2, 5 or 6 gives 3.
			info.sectType = (byte)((((ushort)gangResult["GroupId"] + 1) / 2));
			// Any nonzero Gender byte sets isMan to true; only 0 gives false.
			info.isMan = (((byte)gangResult["Gender"] != 0) ? 1 : 0) != 0;
			info.applyTime = DateTime.FromBinary((long)gangResult["ApplyTime"]);
			res.Add(info);
		}
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			gangJyLayer.UpdateApplyList(res);
		}
	}

	/// <summary>
	/// Builds one GangBuild per entry in Children_1, keeping only its ID apart from the fourth
	/// building.
	/// </summary>
	public static void OnGetBuild(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取帮派建筑信息失败");
			return;
		}
		List<GangBuild> res = new List<GangBuild>();
		ActionResult[] buildings = (ActionResult[])actionResult["Children_1"];
		for (int i = 0; i < buildings.Length; i++)
		{
			GangBuild build = new GangBuild();
			build.id = (short)(ushort)buildings[i]["ID"];
			// Only the building at index 3 receives the top-level Resources value as otherValue;
			// the others keep the default. A list shorter than four entries skips this assignment.
			if (i == 3)
			{
				build.otherValue = (ushort)actionResult["Resources"];
			}
			res.Add(build);
		}
		BangPai bangpaiLayer = Global.GetInstance.Fairyland.bangpaiLayer;
		if (bangpaiLayer != null)
		{
			bangpaiLayer.OnGetBuilding(res);
		}
	}

	/// <summary>
	/// Confirms an activity was opened and updates the activity already held by the gang hall layer
	/// in place, rather than creating a new object.
	/// </summary>
	public static void OnGetOpenActivity(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取活动开启信息失败");
			return;
		}
		// The ushort value is widened to int here and narrowed back to short for the duration
		// lookup below.
		int id = (ushort)actionResult["ActivityId"];
		byte openNum = (byte)actionResult["LastNum"];
		DateTime openTime = (DateTime)actionResult["EffectTime"];
		_ = (int)actionResult["Founds"];
		GameBase.Msg("开启活动成功", "Successfully started the activity", true);
		BangPai bangpaiLayer = Global.GetInstance.Fairyland.bangpaiLayer;
		if (bangpaiLayer != null)
		{
			GangActivity activity = bangpaiLayer.GetActivity(id);
			activity.openNum = openNum;
			activity.openTime = openTime;
			// The end time is worked out the same way as in OnGetActivityList, so both paths give
			// matching windows.
			activity.stopTime = openTime.AddHours(GuildActivityData.GetInstance.GetDuration((short)id));
		}
	}

	public static void OnGetEnterActivity(ActionResult actionResult)
	{
	}

	/// <summary>
	/// Stores the new contribution and LingShi totals, then shows a dialog describing the granted
	/// buff.
	/// </summary>
	public static void OnGetPray(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		short buffId = (short)actionResult["BuffId"];
		Global.GetInstance.Fairyland.BangGong = (int)actionResult["Contribution"];
		Global.GetInstance.Fairyland.Lingshi = (int)actionResult["LingShi"];
		GameBase.CreateDialog(delegate(DialogLayer obj)
		{
			// buffId is captured by the delegate, so the description is looked up when the dialog
			// is built, not when the reply is parsed.
			string describe = GuildBuffData.GetInstance.GetDescribe(buffId);
			obj.SetContent("帮派图腾", $"恭喜你获得增益效果：\n<color=green>{describe}</color>", true, null, "Gang Totem", $"Congratulations on obtaining the gain effect: \n<color=green>{describe}</color>");
			obj.AddOption("我知道了", null, "I see");
		});
	}

	public static void OnGetWages(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		// Adds the wage coins and experience to the local totals and shows both amounts in one
		// message.
		int xianBi = (int)actionResult["XianBi"];
		int roleExp = (int)actionResult["RoleExp"];
		GameBase.Msg($"获得{roleExp}经验，{xianBi}仙币", $"Gain {roleExp} EXP, {xianBi} Immortal Coins", true);
		Global.GetInstance.Fairyland.HomeCoin += xianBi;
		Global.GetInstance.Fairyland.CurExp += roleExp;
		// Contribution is reduced locally by a fixed 100 instead of being read from the reply.
		Global.GetInstance.Fairyland.BangGong -= 100;
	}

	/// <summary>
	/// Shows the money tree dialog; which shake option appears depends on how many times the player
	/// has shaken today.
	/// </summary>
	public static void OnGetShakeNum(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		ushort shakenTimes = (ushort)actionResult["ShakenTimes"];
		_ = (int)actionResult["XianBi2nd"];
		int diamond2nd = (int)actionResult["Diamond2nd"];
		GameBase.CreateDialog(delegate(DialogLayer obj)
		{
			obj.SetContent("摇钱树", $"帮派成员可以在此摇一摇获得一定数量仙币，每天最多可以摇2次，首次免费，第二次需要花费<color=yellow>{diamond2nd}</color>仙石并额外获得20帮贡。\n今日已摇<color=yellow>{shakenTimes}</color>次。", true, null, "Money tree", $"Gang members can earn a certain amount of immortal coins by shaking here. You can shake up to 2 times a day, the first time is free, and the second time requires spending <color=yellow>{diamond2nd}</color> immortal stones and receiving an additional 20 Contribution Points. \nToday, it has been shaken <color=yellow>{shakenTimes}</color> times.");
			// With 0 shakes the free option calls GangEnc.GetShake directly; with 1 the paid
			// option goes through a confirmation first; with 2 or more only the close option is
			// added.
			if (shakenTimes == 0)
			{
				obj.AddOption("摇一摇(免费)", GangEnc.GetShake, "Shake it (free)");
			}
			else if (shakenTimes == 1)
			{
				obj.AddOption($"摇一摇({diamond2nd}仙石)", delegate
				{
					// The paid shake asks for confirmation through UseItemPasswordSure and sends
					// GetShake only from its confirm callback.
					Global.GetInstance.Fairyland.UseItemPasswordSure($"你确定要花费<color=yellow>{diamond2nd}</color>仙石摇一摇吗?", delegate
					{
						GangEnc.GetShake();
					}, false, $"Are you sure you want to spend <color=yellow>{diamond2nd}</color> immortal stones to shake the money tree?");
				}, $"Shake it ({diamond2nd} immortal stones)");
			}
			obj.AddOption("我知道了", null, "I see");
		});
	}

	/// <summary>
	/// Applies a shake's result to the local currency totals.
	/// </summary>
	public static void OnGetShake(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		AudioManager.PlayAudio("Sound/Game/yaoqianshu");
		int xianBi = (int)actionResult["XianBi"];
		int xianStone = (int)actionResult["XianStone"];
		GameBase.Msg($"恭喜你摇到{xianBi}仙币", $"Congratulations on shaking to {xianBi} immortal coins", true);
		Global.GetInstance.Fairyland.HomeCoin += xianBi;
		// Stones are deducted and contribution rises by twice the stones spent. For example, 50
		// stones gives Xianshi -50 and BangGong +100, while a free shake reporting 0 changes
		// neither.
		Global.GetInstance.Fairyland.Xianshi -= xianStone;
		Global.GetInstance.Fairyland.BangGong += xianStone * 2;
	}

	public static void OnGetAppoint(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取职务任免信息失败");
			return;
		}
		// Passes the member id and new job byte to the GangJy layer; nothing in the global state
		// changes here.
		int roleId = (int)actionResult["UserId"];
		byte job = (byte)actionResult["Job"];
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			gangJyLayer.AppointSuccess(roleId, job);
		}
	}

	public static void OnGetIsAccept(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		int roleId = (int)actionResult["UserId"];
		// Agree is forwarded as a raw byte, and the layer decides how to read it.
		byte isAccept = (byte)actionResult["Agree"];
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			gangJyLayer.AcceptSuccess(roleId, isAccept);
		}
	}

	public static void OnGetDismiss(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		int roleId = (int)actionResult["UserId"];
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			gangJyLayer.DismissSuccess(roleId);
		}
	}

	public static void OnGetGangNotice(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取帮派公告信息失败");
			return;
		}
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			gangJyLayer.ChangeNoticeSuccess();
		}
	}

	public static void OnGetSendMail(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取群发邮件信息失败");
			return;
		}
		// The server returns the remaining mass-mail count, which the layer shows in place of any
		// local count.
		ushort sendMailAvailableCount = (ushort)actionResult["SendMailAvailableCount"];
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			gangJyLayer.SendMailSuccess(sendMailAvailableCount);
		}
	}

	public static void OnGetDisbandGang(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取解散帮派信息失败");
			return;
		}
		DateTime.FromBinary((long)actionResult["DestroyTime"]);
	}

	public static void OnGetReplaceMaster(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取禅让帮主信息失败");
			return;
		}
		int newLeaderId = (int)actionResult["NewLeaderId"];
		int oldLeaderId = (int)actionResult["OldLeaderId"];
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			gangJyLayer.ReplaceMasterSuccess(newLeaderId, oldLeaderId);
		}
	}

	public static void OnGetResignJob(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取辞去职务信息失败");
			return;
		}
		byte oldJob = (byte)actionResult["OldJob"];
		byte newJob = (byte)actionResult["NewJob"];
		// The player's own job is stored globally before the layer is told, so it is current even
		// if GangJy is closed.
		Global.GetInstance.Fairyland.MyJob = newJob;
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			gangJyLayer.ResignJobSuccess(oldJob, newJob);
		}
	}

	/// <summary>
	/// Leaving the gang clears factionName and resets MyJob to 0, closes the GangJy screen, and
	/// moves the player to the world map if the gang hall layer is still referenced.
	/// </summary>
	public static void OnGetQuitGang(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		GameBase.Msg("你退出了帮派", "You quit the gang", true);
		Global.GetInstance.Fairyland.factionName = null;
		Global.GetInstance.Fairyland.MyJob = 0;
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			// Destroying the GameObject removes the whole screen; a later lookup by "GangJy" then
			// gives null.
			UnityEngine.Object.Destroy(gangJyLayer.gameObject);
		}
		if (Global.GetInstance.Fairyland.bangpaiLayer != null)
		{
			MapEnc.EnterWorldMap(6, 300f, 300f);
		}
	}

	public static void OnGetUpLvBuild(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取升级建筑信息失败");
			return;
		}
		// ID is unboxed as ushort and narrowed to short; the layer receives it together with the
		// gang's new funds total.
		short buildId = (short)(ushort)actionResult["ID"];
		int foundsTotal = (int)actionResult["FactionFounds"];
		_ = (byte)actionResult["BuildingType"];
		BangPai bangpaiLayer = Global.GetInstance.Fairyland.bangpaiLayer;
		if (bangpaiLayer != null)
		{
			bangpaiLayer.UpLvBuildSuccess(buildId, foundsTotal);
		}
	}

	public static void OnGetShare(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取分配资源包信息失败");
			return;
		}
		// The three fields are still unboxed, so a reply with the wrong types throws before the
		// success message appears.
		_ = (uint)actionResult["RoleId"];
		_ = (byte)actionResult["State"];
		_ = (ushort)actionResult["ResourceNum"];
		GameBase.Msg("分配成功", "Allocation successful", true);
	}

	public static void OnGetResource(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取资源包信息失败");
			return;
		}
		// ResourceNum is unboxed as short and reinterpreted as ushort; values 0 to 32767 pass
		// through unchanged.
		ushort resource = (ushort)((short)actionResult["ResourceNum"]);
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			gangJyLayer.OnGetResourceNum(resource);
		}
	}

	/// <summary>
	/// Gathers every role id that received a share and passes them with the remaining resource
	/// count to the layer in one call.
	/// </summary>
	public static void OnGetOnceShare(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取一键分配资源包信息失败");
			return;
		}
		ushort resource = (ushort)((short)actionResult["ResourceNum"]);
		ActionResult[] list = (ActionResult[])actionResult["RoleIdList"];
		List<uint> roleIdList = new List<uint>();
		foreach (ActionResult item in list)
		{
			uint roleId = (uint)item["RoleId"];
			roleIdList.Add(roleId);
		}
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			gangJyLayer.OnceShareSuccess(roleIdList, resource);
		}
	}

	public static void OnGetClearAllApply(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取一键删除帮派申请表失败");
			return;
		}
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			gangJyLayer.ClearAllApplySuccess();
		}
	}

	/// <summary>
	/// Builds the gang medicine shop list; the server supplies id and stock, but the price comes
	/// from the local GuildFoodData table.
	/// </summary>
	public static void OnGetDrugShop(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		ActionResult[] actionResultDrugList = (ActionResult[])actionResult["Children_1"];
		List<HomeShopInfoItem> list = new List<HomeShopInfoItem>();
		for (int i = 0; i < actionResultDrugList.Length; i++)
		{
			HomeShopInfoItem homeShopInfoItem = new HomeShopInfoItem();
			homeShopInfoItem.ItemID = (short)actionResultDrugList[i]["MedicineId"];
			homeShopInfoItem.ItemNum = (byte)actionResultDrugList[i]["MedicineNum"];
			// ItemID was stored from a short, so narrowing it back to short for the price lookup
			// loses nothing.
			homeShopInfoItem.MoneyNumber = GuildFoodData.GetInstance.GetGuildMoney((short)homeShopInfoItem.ItemID);
			list.Add(homeShopInfoItem);
		}
		JYShopLayer3 sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<JYShopLayer3>("ShopJy3");
		if (sceneLayerController != null)
		{
			sceneLayerController.UpdateShopList(list);
		}
	}

	public static void OnBuyDrug(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		// Contribution arrives as uint and is stored as the new int total, replacing the local
		// value.
		uint contribution = (uint)actionResult["Contribution"];
		GlobalHome fairyland = Global.GetInstance.Fairyland;
		fairyland.BangGong = (int)contribution;
		// The whole reply is passed to SetBagItemNum with its field names, since this reply holds
		// a single item instead of a BagAddList.
		fairyland.SetBagItemNum(actionResult, "ItemUUid", "ItemId", "FreePropNum", "LimitPropNum");
		GameBase.Msg(739, true);
		AudioManager.PlayAudio("Sound/Game/goumaichenggong");
		JYShopLayer3 sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<JYShopLayer3>("ShopJy3");
		if (sceneLayerController != null)
		{
			sceneLayerController.OnBuyItemSuccess();
		}
	}

	/// <summary>
	/// Builds the pet practice room list for the gang hall layer.
	/// </summary>
	public static void OnGetPracticeInfo(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取练功房信息失败");
			return;
		}
		ActionResult[] practiceRoom = (ActionResult[])actionResult["Children_1"];
		List<GangPracticeRoom> list = new List<GangPracticeRoom>();
		for (int i = 0; i < practiceRoom.Length; i++)
		{
			GangPracticeRoom room = new GangPracticeRoom();
			room.petUUID = (string)practiceRoom[i]["PetUUid"];
			// The server sends elapsed minutes, so the start time is rebuilt as the local clock
			// minus that duration. For example, 90 minutes at 12:00 gives 10:30.
			room.starTime = DateTime.Now.AddMinutes(-(int)practiceRoom[i]["duration"]);
			room.exp = (int)practiceRoom[i]["Exp"];
			list.Add(room);
		}
		BangPai bangpaiLayer = Global.GetInstance.Fairyland.bangpaiLayer;
		if (bangpaiLayer != null)
		{
			bangpaiLayer.OnGetLiangongListInfo(list);
		}
	}

	public static void OnGetStartPractice(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取开始练功信息失败");
			return;
		}
		string petUUID = (string)actionResult["PetUUid"];
		BangPai bangpaiLayer = Global.GetInstance.Fairyland.bangpaiLayer;
		if (bangpaiLayer != null)
		{
			bangpaiLayer.StartLiangong(petUUID);
		}
	}

	/// <summary>
	/// Ends a pet's practice: updates the local pet's exp and level, shows a result dialog, and
	/// refreshes the Pet layer.
	/// </summary>
	public static void OnGetStopPractice(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取开始练功信息失败");
			return;
		}
		string petUUID = (string)actionResult["PetUUid"];
		int exp = (int)actionResult["Exp"];
		ushort level = (ushort)((int)actionResult["Level"]);
		HomePet pet = Global.GetInstance.Fairyland.FindPet(petUUID);
		string add = null;
		pet.isPratice = false;
		// The level-up phrase is built only when the new level is higher than the stored one, and
		// that comparison must happen before pet.level is overwritten two lines down.
		if(level>pet.level)add = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? ", promoted to level {0}" : "，升到了{0}级", level);
		pet.exp = exp;
		pet.level = level;
		GameBase.CreateDialog(delegate(DialogLayer obj)
		{
			// AddExp is read from actionResult inside the delegate, so it is unboxed when the
			// dialog is built.
			obj.SetContent("练功房总管", $"你的宠物<color=yellow>{pet.name}</color>结束了修炼，获得{(int)actionResult["AddExp"]}经验{add}。", true, null, "Practice Room Manager", $"Your pet <color=yellow>{pet.name}</color> has completed its cultivation and gained {(int)actionResult["AddExp"]} EXP{add}.");
			obj.AddOption("我知道了", null, "I see");
		});
		PetLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
		// The Pet layer is refreshed with the pet's current battle flag so its view reflects the
		// changed practice state.
		if(gangJyLayer != null)gangJyLayer.ChangeBattleSuccess(pet.isBattle);
	}

	public static void OnGetCalmHeart(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取静心殿信息失败");
			return;
		}
		// UseTime is unboxed as ushort and widened to int before it goes to the layer.
		int useTime = (ushort)actionResult["UseTime"];
		int exp = (int)actionResult["Exp"];
		BangPai bangpaiLayer = Global.GetInstance.Fairyland.bangpaiLayer;
		if (bangpaiLayer != null)
		{
			bangpaiLayer.OnJingxindian(useTime, exp);
		}
	}

	public static void OnGetHangUp(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		// On a hang-up reply the world layer, if present, is asked to quit.
		MyWorldLayer world = MyWorldLayer.GetInstance;
		if (world != null)
		{
			world.OnQuit();
		}
	}

	public static void OnEnrollMirror(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("镜中缘活动报名失败");
			return;
		}
		// The gang funds field is unboxed and discarded; only the success message results.
		_ = (uint)actionResult["FactionFounds"];
		GameBase.Msg("报名成功", "Registration successful", true);
	}

	public static void OnEnrollDuoqi(ActionResult actionResult)
	{
		if (actionResult != null)
		{
			_ = (uint)actionResult["FactionFounds"];
			GameBase.Msg("报名成功", "Registration successful", true);
		}
	}

	/// <summary>
	/// Collects each opposing gang's score summary and the event window for the MirrorFate screen.
	/// </summary>
	public static void OnGetGangBattle(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("请求对战信息失败");
			return;
		}
		ActionResult[] gangList = (ActionResult[])actionResult["Children_1"];
		List<GangBattle> list = new List<GangBattle>();
		for (int i = 0; i < gangList.Length; i++)
		{
			GangBattle battle = new GangBattle();
			battle.gangID = (string)gangList[i]["FactionId"];
			battle.gangName = (string)gangList[i]["FactionName"];
			battle.totalScore = (uint)gangList[i]["TotalScore"];
			battle.totalNum = (uint)gangList[i]["TotalNum"];
			battle.gangLv = (ushort)gangList[i]["FactionLv"];
			list.Add(battle);
		}
		ulong beginTime = (ulong)actionResult["BeginTime"];
		ulong endTime = (ulong)actionResult["EndTime"];
		byte challengeRemainNum = (byte)actionResult["Times"];
		short challengeRemainScore = (short)actionResult["Score"];
		MirrorFateLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<MirrorFateLayer>("MirrorFate");
		if (sceneLayerController != null)
		{
			sceneLayerController.OnGetBattleInfo(beginTime, endTime, challengeRemainNum, challengeRemainScore, list);
		}else GameEnvironment.GetInstance.LoadScene("MirrorFate", false, false, null, false);
	}

	/// <summary>
	/// Flattens each gang's member list into MirrorLvInfo entries that carry the gang id.
	/// </summary>
	public static void OnGetBattleList(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取请求对战ID列表失败");
			return;
		}
		ActionResult[] gangInfoList = (ActionResult[])actionResult["GangList"];
		List<MirrorLvInfo> list = new List<MirrorLvInfo>();
		List<MirrorLvInfo> list2 = new List<MirrorLvInfo>();
		for (int i = 0; i < gangInfoList.Length; i++)
		{
			ActionResult[] gangMemberInfoList = (ActionResult[])gangInfoList[i]["GangMemberList"];
			for (int j = 0; j < gangMemberInfoList.Length; j++)
			{
				MirrorLvInfo mirrorInfo = new MirrorLvInfo();
				mirrorInfo.gangId = (string)gangInfoList[i]["FactionId"];
				mirrorInfo.battleID = (byte)gangMemberInfoList[j]["BattleId"];
				mirrorInfo.RoleName = (string)gangMemberInfoList[j]["RoleName"];
				mirrorInfo.Rolelv = (ushort)gangMemberInfoList[j]["RoleLv"];
				mirrorInfo.job = (byte)gangMemberInfoList[j]["Job"];
				mirrorInfo.times = (byte)gangMemberInfoList[j]["Times"];
				mirrorInfo.score = (ushort)gangMemberInfoList[j]["Score"];
				// Members of the first gang (index 0) go to the first list and those of all later
				// gangs to the second, so the layer receives two sides.
				if (i < 1)
				{
					list.Add(mirrorInfo);
				}
				else
				{
					list2.Add(mirrorInfo);
				}
			}
		}
		MirrorFateLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<MirrorFateLayer>("MirrorFate");
		if (sceneLayerController != null)
		{
			sceneLayerController.OnGetBattleId(list, list2);
		}
	}

	public static void OnGetEnterBattle(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("进入挑战界面失败");
			return;
		}
		MirrorFateLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<MirrorFateLayer>("MirrorFate");
		if (sceneLayerController != null)
		{
			sceneLayerController.EnterBattle();
		}
	}

	/// <summary>
	/// Builds a fixed five-slot array of monster counts for the layer.
	/// </summary>
	public static void OnGetFengmoDong(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取封魔洞信息失败");
			return;
		}
		ActionResult[] allMonster = (ActionResult[])actionResult["FengmoDongList"];
		int[] actionResultList = new int[5];
		for (int i = 0; i < allMonster.Length; i++)
		{
			// MonseterId is used directly as the array index, so ids must fall in 0 to 4; any
			// other id throws IndexOutOfRangeException.
			int index = (short)allMonster[i]["MonseterId"];
			int num = (int)(uint)allMonster[i]["Num"];
			actionResultList[index] = num;
		}
		// Slot 0 is overwritten last with LastNum, so any count stored there for id 0 is replaced.
		actionResultList[0] = (int)actionResult["LastNum"];
		BangPai bangpaiLayer = Global.GetInstance.Fairyland.bangpaiLayer;
		if (bangpaiLayer != null)
		{
			bangpaiLayer.OnQiangDao(actionResultList);
		}
	}

	public static void OnGetFengmoDongBattle(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取封魔洞战斗信息失败");
		}
	}

	/// <summary>
	/// Shows or hides an activity in the gang hall according to whether the server reports it as in
	/// effect.
	/// </summary>
	public static void OnGetExitDongTianFuDi(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("实时活动生效失效失败");
			return;
		}
		ushort activity = (ushort)actionResult["AcivityID"];
		// A nonzero IsEffect byte means true.
		bool isEffect = (((byte)actionResult["IsEffect"] != 0) ? 1 : 0) != 0;
		Debug.Log(activity.ToString() + isEffect);
		BangPai bangpaiLayer = Global.GetInstance.Fairyland.bangpaiLayer;
		if (bangpaiLayer != null)
		{
			bangpaiLayer.HideOrShow(activity, isEffect);
		}
	}

	public static void OnGetExitFuDiExp(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取洞天福地结算经验信息失败");
			return;
		}
		GlobalHome fairyland = Global.GetInstance.Fairyland;
		int exp = (int)actionResult["Exp"];
		int level = (int)actionResult["Level"];
		int varyExp = (int)actionResult["VaryExp"];
		BangPai layer = Global.GetInstance.Fairyland.bangpaiLayer;
		// The summary message appears only when the gang hall layer exists, the player isn't in
		// FuDi and the current map id is 101; the totals below are stored in every case.
		if (layer != null && !layer.IsInFuDi && Global.GetInstance.Fairyland.CurMapId == 101)
		{
			GameBase.Msg($"累积获得了经验{varyExp},目前等级为{level}，经验{exp}", $"Accumulated {varyExp} EXP, currently at {level} level, {exp} EXP", true);
		}
		// Exp and level are replaced with the server's values, not added to the local ones.
		fairyland.CurExp = exp;
		fairyland.RoleLv = (ushort)level;
	}

	public static void OnGetFuDiExp(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("查看洞天福地经验失败");
			return;
		}
		int exp = (int)actionResult["Exp"];
		// Time is the remaining practice minutes; it is only shown in the message and not stored.
		short time = (short)actionResult["Time"];
		GameBase.Msg($"累计经验{exp}，剩余修炼分钟数{time}", $"Accumulated {exp} EXP, remaining {time} practice minutes", true);
	}

	public static void OnGetzhenyaoXingBattle(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取镇妖星开始对战信息失败");
		}
	}

	/// <summary>
	/// Handles gang changes the server pushes to the player; Type 1 is approval of a join request,
	/// Type 2 is removal, and other types do nothing.
	/// </summary>
	internal static void OnFactionInfoChange(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("OnFactionInfoChange err");
			return;
		}
		// Convert.ToInt16 accepts any boxed numeric type, unlike the unboxing casts used
		// elsewhere, so Type may arrive as byte, short or int.
		short type = Convert.ToInt16(actionResult["Type"]);
		string gangId = actionResult["FactionId"].ToString();
		switch (type)
		{
		case 1:
			GameBase.Msg("帮主已同意您加入帮派", "The gang leader has agreed for you to join the gang", true);
			// After approval, fresh gang info is requested so the globals and screens pick up the
			// new membership.
			GangEnc.GetGangInfo();
			break;
		case 2:
		{
			// The removal steps are wrapped in a delegate so they can be delayed until a running
			// battle has finished.
			Action toDo = delegate
			{
				Global.GetInstance.Fairyland.factionName = null;
				// Clearing both factionName and bangpaiLayer makes later handlers treat the player
				// as having no gang.
				Global.GetInstance.Fairyland.bangpaiLayer = null;
				GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
				if (gangJyLayer != null)
				{
					UnityEngine.Object.Destroy(gangJyLayer.gameObject);
				}
				// Only a player on map 101 or 102 is moved to the world map.
				if (Global.GetInstance.Fairyland.CurMapId == 101 || Global.GetInstance.Fairyland.CurMapId == 102)
				{
					MapEnc.EnterWorldMap(6, 300f, 300f);
				}
				GameBase.Msg("您已被请离帮派", "You have been asked to leave the gang", true);
			};
			// When a Battle layer is open the removal is queued to run at its end; otherwise it
			// runs right away.
			Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
			if (battle != null)
			{
				battle.AddCallbackAtEnd(toDo);
			}
			else
			{
				toDo();
			}
			break;
		}
		}
	}

	/// <summary>
	/// Converts each battle table row, the two gang names, levels and scores, and sends them to the
	/// GangBattleTable layer.
	/// </summary>
	public static void OnGetBattleTable(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取对阵表信息失败");
			return;
		}
		List<GangBattleTable> list = new List<GangBattleTable>();
		ActionResult[] tableList = (ActionResult[])actionResult["BattleTable"];
		for (int i = 0; i < tableList.Length; i++)
		{
			GangBattleTable workLog = new GangBattleTable();
			workLog.aName = (string)tableList[i]["AFaciton"];
			workLog.aLv = (ushort)tableList[i]["ALv"];
			workLog.bName = (string)tableList[i]["BFaction"];
			workLog.bLv = (ushort)tableList[i]["BLv"];
			workLog.aScore = (ushort)tableList[i]["AScore"];
			workLog.bScore = (ushort)tableList[i]["BScore"];
			list.Add(workLog);
		}
		GangBattleTableLayer task = GameEnvironment.GetInstance.GetSceneLayerController<GangBattleTableLayer>("GangBattleTable");
		if (task != null)
		{
			task.UpdateMemberIdList(list);
		}
	}

	/// <summary>
	/// Builds the capture-the-flag gang list with id, name and level only, and passes it with the
	/// event window to the gang hall layer.
	/// </summary>
	public static void OnGetDuoQiBattle(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取夺旗对战简略信息失败");
			return;
		}
		ActionResult[] gangInfoList = (ActionResult[])actionResult["GangInfoList"];
		List<GangBattle> list = new List<GangBattle>();
		for (int i = 0; i < gangInfoList.Length; i++)
		{
			GangBattle battle = new GangBattle();
			battle.gangID = (string)gangInfoList[i]["FactionId"];
			battle.gangName = (string)gangInfoList[i]["FactionName"];
			battle.gangLv = (ushort)gangInfoList[i]["FactionLv"];
			list.Add(battle);
		}
		ulong beginTime = (ulong)actionResult["BeginTime"];
		ulong endTime = (ulong)actionResult["EndTime"];
		BangPai bangpaiLayer = Global.GetInstance.Fairyland.bangpaiLayer;
		if (bangpaiLayer != null)
		{
			bangpaiLayer.Duoqi(list, beginTime, endTime);
		}
	}

	public static void OnGetStartDuoQiBattle(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取开始夺旗对战信息失败");
		}
	}

	public static void OnGetDuoQiTower(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取开始夺旗阵法信息失败");
			return;
		}
		// Six slots hold tower scores: slots 0 to 2 for the player's own gang and 3 to 5 for the
		// others.
		short[] res = new short[6];
		ActionResult[] gangList = (ActionResult[])actionResult["FactionList"];
		for (int i = 0; i < gangList.Length; i++)
		{
			// A gang counts as the player's own when its FactionName equals the stored
			// factionName.
			bool self = Global.GetInstance.Fairyland.factionName == gangList[i]["FactionName"].ToString();
			ActionResult[] towerList = (ActionResult[])gangList[i]["TowerList"];
			for (int j = 0; j < towerList.Length; j++)
			{
				byte key = (byte)towerList[j]["TowerId"];
				short value = (short)towerList[j]["CurrentScore"];
				if (self)
				{
					// Own towers with ids 1 to 3 map to slots 0 to 2 through key - 1; other gangs'
					// towers 1 to 3 map to slots 3 to 5 through key + 2.
					res[key - 1] = value;
				}
				else
				{
					res[key + 2] = value;
				}
			}
		}
	}

	public static void OnGetGiftCodeList(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		// Reuses the GiftCode layer when it is open; otherwise it loads the scene and hands over
		// the raw reply once the GameObject exists.
		GiftCodeLayer giftCodeLayer = GameEnvironment.GetInstance.GetSceneLayerController<GiftCodeLayer>("GiftCode");
		if (giftCodeLayer == null)
		{
			GameEnvironment.GetInstance.LoadScene("GiftCode", false, false, delegate(GameObject go)
			{
				go.GetComponent<GiftCodeLayer>().SetCodeList(actionResult);
			}, false);
		}
		else
		{
			giftCodeLayer.SetCodeList(actionResult);
		}
	}

	public static void OnSetGiftCodeFlag(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		GiftCodeLayer giftCodeLayer = GameEnvironment.GetInstance.GetSceneLayerController<GiftCodeLayer>("GiftCode");
		if (giftCodeLayer != null)
		{
			// The flag is read only when the layer is open, so nothing is unboxed when the screen
			// is closed.
			byte flag = (byte)actionResult["Flag"];
			giftCodeLayer.UpdateCodeFlag(flag);
		}
	}

	public static void OnGangRename(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		// Renaming charges immortal stones; the server's remaining total replaces the local value.
		Global.GetInstance.Fairyland.Xianshi = (int)actionResult["XianStone"];
		GangJyLayer gangJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangJyLayer>("GangJy");
		if (gangJyLayer != null)
		{
			gangJyLayer.UpdateNameInfo((string)actionResult["Name"]);
		}
	}

	public static void OnDonate(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		Global.GetInstance.Fairyland.Xianshi = (int)actionResult["XianStone"];
		// AddCon is a byte, so a single donation adds at most 255 contribution, while AddFounds is
		// read as short only for the message.
		byte num = (byte)actionResult["AddCon"];
		Global.GetInstance.Fairyland.BangGong += num;
		GameBase.Msg($"捐献成功，获得{num}帮贡，帮派增加{(short)actionResult["AddFounds"]}资金", $"Donation successful, received {num} gang contribution, increased {(short)actionResult["AddFounds"]} funds for the gang", true);
	}

	public static void OnGetNews(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		// Same load-or-reuse pattern as the gift code list: the raw reply goes to UpdateNewsList
		// either at once or after GangNews loads.
		GangNewsLayer gangNewsLayer = GameEnvironment.GetInstance.GetSceneLayerController<GangNewsLayer>("GangNews");
		if (gangNewsLayer == null)
		{
			GameEnvironment.GetInstance.LoadScene("GangNews", false, false, delegate(GameObject go)
			{
				go.GetComponent<GangNewsLayer>().UpdateNewsList(actionResult);
			}, false);
		}
		else
		{
			gangNewsLayer.UpdateNewsList(actionResult);
		}
	}

	public static void OnGetLingdi(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		GameBase.Msg("安排成功", "Successfully arranged", true);
	}

	public static void OnViewLingdi(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		// The placeholder for an unassigned territory follows the English setting.
		string none = PlatformAdaptManage.GetInstance.UseEnglish ? "None" : "无";
		string name1 = (string)actionResult["Luoxue"];
		string name2 = (string)actionResult["Jinghong"];
		string name3 = (string)actionResult["Lieyan"];
		string name4 = (string)actionResult["Wangyue"];
		// An empty name means no one is assigned, so it is shown as the placeholder.
		if (name1 == "")name1 = none;
		if (name2 == "")name2 = none;
		if (name3 == "")name3 = none;
		if (name4 == "")name4 = none;
		// The four names are paired in order with the map names for ids 7 through 10.
		string mapName1 = MapData.GetInstance.GetMapName(7);
		string mapName2 = MapData.GetInstance.GetMapName(8);
		string mapName3 = MapData.GetInstance.GetMapName(9);
		string mapName4 = MapData.GetInstance.GetMapName(10);
		GameBase.CreateDialog(delegate(DialogLayer obj)
		{
			// The built text holds the names and map names, so the same string serves as both the
			// Chinese and English content.
			string content = $"{mapName1}：{name1}\n{mapName2}：{name2}\n{mapName3}：{name3}\n{mapName4}：{name4}";
			obj.SetContent("帮派师爷", content, true, null, "Gang Master", content);
		});
	}
}
