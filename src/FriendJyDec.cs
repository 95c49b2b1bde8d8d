/*
 * Handles server replies and pushed notices for friends, friend applications, the blacklist,
 * special attention, visiting a friend's home, home style, gifts, the friend cap, sworn titles and
 * sworn-team or registration requests. Each public static method is bound to one protocol action
 * by its ActionType attribute and receives that action's ActionResult, and a null result means
 * there is nothing to apply. List replies rebuild the shared lists in Global.GetInstance.Fairyland
 * and then redraw FriendJyLayer if that screen is open. Change replies usually send a fresh list
 * request through FriendJyEnc, and that reply comes back through the list handlers here. Several
 * handlers open dialogs whose buttons send the player's answer back through FriendJyEnc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 好友交易协议的返回处理函数
/// </summary>
public class FriendJyDec
{
	/// <summary>
	/// 获取好友列表
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.GetFriendList, SceneType.Normal)]
	public static void OnGetFriendList(ActionResult actionResult)
	{
		// A null result leaves the shared friend list and limit unchanged.
		if (actionResult == null)
		{
			return;
		}
		//清空本地数据
		List<FriendItem> list = Global.GetInstance.Fairyland.FriendList;
		// A negative FriendLimit carries a flag: the sign marks that someone has applied to add
		// this player, and the magnitude is the real limit. For example, -50 gives a limit of 50
		// with oversize true.
		int friendLimit = (int)actionResult["FriendLimit"];
		bool oversize = friendLimit < 0;
		if (oversize)
		{
			friendLimit *= -1;
		}
		Global.GetInstance.Fairyland.FriendLimit = (ushort)friendLimit;
		// The shared list is cleared before any entry is parsed, so if a cast below throws, the
		// list stays empty until the next reply.
		list.Clear();
		// Entries are gathered in a temporary list so they can be sorted before the shared list
		// sees them.
		List<FriendItem> tmplist = new List<FriendItem>();
		ActionResult[] friendListArray = (ActionResult[])actionResult["FriendList"];
		for (int i = 0; i < friendListArray.Length; i++)
		{
			FriendItem item = new FriendItem();
			item.userId = (int)friendListArray[i]["UserID"];
			item.name = (string)friendListArray[i]["Name"];
			// A boxed value can only be unboxed to its exact type, so FaceID is unboxed as int
			// first and then narrowed to ushort.
			item.faceId = (ushort)(int)friendListArray[i]["FaceID"];
			// In this reply IsOnline is a uint rather than a bool as in the other lists, and its
			// size drives the sort buckets below.
			item.isOnline = (uint)friendListArray[i]["IsOnline"];
			item.addDateTime = (DateTime)friendListArray[i]["AddDateTime"];
			item.level = (ushort)(int)friendListArray[i]["Level"];
			// Attention comes as a byte, and only the value 1 counts as attention.
			item.isAttention = (byte)friendListArray[i]["Attention"] == 1;
			tmplist.Add(item);
		}
		// The first key folds isOnline into three buckets: 0 stays 0, 1 to 60 becomes 1, and above
		// 60 becomes 2. For example, values 0, 30 and 100 sort as 0, 1 and 2. Inside a bucket,
		// attention friends come first because descending order puts true before false. Ties then
		// sort by the raw isOnline value ascending.
		tmplist = tmplist.OrderBy(a =>
		{
			uint online = a.isOnline;
			if (online > 60)
			{
				online = 2;
			}
			else if (online > 0)
			{
				online = 1;
			}
			return online;
		}).ThenByDescending(a => a.isAttention).ThenBy(a => a.isOnline).ToList();
		// The shared list takes the sorted order, which FriendJyLayer reads when it redraws.
		list.AddRange(tmplist);
		// The lookup returns null when the friend screen is not open, and only in that case is the
		// application notice shown.
		FriendJyLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<FriendJyLayer>("FriendJy");
		if (layer != null)
		{
			layer.UpdateFriendList();
		}
		else
		{
			if (oversize)
			{
				GameBase.Msg("有玩家申请添加您为好友", "A player has applied to add you as a friend");
			}
		}
		// Runs after the list and any redraw are done, and OnGetBlackList ends the same way.
		UserloginDec.CallBackMessageAction();
	}

	/// <summary>
	/// 直接添加好友
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.AddFriendByID, SceneType.Normal)]
	public static void OnAddFriendById(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		// Adding by ID and adding by name give the same sound and message, and neither reads any
		// field of the result.
		AudioManager.PlayAudio("Sound/Game/shengqingjiahaoyou");
		GameBase.Msg("已向对方发送添加好友申请，请等待对方同意", "We have sent a friend addition request to the other party. Please wait for their approval");
	}

	/// <summary>
	/// 通过角色名字添加好友
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.AddFriendByName, SceneType.Normal)]
	public static void OnAddFriendByName(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
        AudioManager.PlayAudio("Sound/Game/shengqingjiahaoyou");
        GameBase.Msg("已向对方发送添加好友申请，请等待对方同意", "We have sent a friend addition request to the other party. Please wait for their approval");
    }

	/// <summary>
	/// 获取申请列表
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.GetFriendApplyList, SceneType.Normal)]
	public static void OnGetFriendApplyList(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		// The apply list and its limit are not stored globally but passed straight to the layer.
		// If the friend screen is closed, the parsed list is dropped.
		ushort applyFriendLimit = (ushort)((int)actionResult["ApplyFriendLimit"]);
		//将协议里面返回的数据重新转化为从列表数据
		List<FriendApplyItem> applyFriendList = new List<FriendApplyItem>();
		ActionResult[] applyFriendListArray = (ActionResult[])actionResult["ApplyFriendList"];
		for (int i = 0; i < applyFriendListArray.Length; i++)
		{
			FriendApplyItem item = new FriendApplyItem();
			item.userId = (int)applyFriendListArray[i]["UserID"];
			item.name = (string)applyFriendListArray[i]["Name"];
			item.faceId = (ushort)(int)applyFriendListArray[i]["FaceID"];
			// IsOnline is unboxed as bool here, unlike the uint in the friend list reply.
			item.isOnline = (bool)applyFriendListArray[i]["IsOnline"];
			item.addDateTime = (DateTime)applyFriendListArray[i]["AddDateTime"];
			item.level = (ushort)(int)applyFriendListArray[i]["Level"];
			applyFriendList.Add(item);
		}
		FriendJyLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<FriendJyLayer>("FriendJy");
		if (layer != null)
		{
			layer.UpdateFriendApplyList(applyFriendLimit, applyFriendList);
		}
	}

	/// <summary>
	/// 同意别人的好友申请
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.AgreeFriendApply, SceneType.Normal)]
	public static void OnAgreeFriendApply(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		// Both lists are requested again after agreeing. Their replies arrive through
		// OnGetFriendApplyList and OnGetFriendList, which redraw the screen.
		FriendJyEnc.GetFriendApplyList();
		FriendJyEnc.GetFriendList();
		PlatformAdaptManage.GetInstance.PlayTextSound("已同意", "Approved");
	}

	/// <summary>
	/// 忽略所有好友申请
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.IgnoreAllFriendApply, SceneType.Normal)]
	public static void OnIgnoreAllFriendApply(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		// Only the apply list is requested again, because ignoring applications does not change
		// the friend list.
		FriendJyEnc.GetFriendApplyList();
		PlatformAdaptManage.GetInstance.PlayTextSound("已忽略所有好友申请", "All friend requests have been ignored");
	}

	/// <summary>
	/// 获取黑名单列表
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.GetBlackList, SceneType.Normal)]
	public static void OnGetBlackList(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		//清空本地数据
		List<BlackPlayerItem> list = Global.GetInstance.Fairyland.BlackList;
		// Cleared before parsing like the friend list, but here entries keep the server's order
		// and are not sorted.
		list.Clear();
		// BlackListLimit is unboxed as int and narrowed to ushort, the same pattern as the friend
		// limit.
		Global.GetInstance.Fairyland.BlackLimit = (ushort)((int)actionResult["BlackListLimit"]);
		//将协议里面返回的数据重新转化为从列表数据
		ActionResult[] blackPlayerListArray = (ActionResult[])actionResult["BlackList"];
		for (int i = 0; i < blackPlayerListArray.Length; i++)
		{
			BlackPlayerItem item = new BlackPlayerItem();
			item.userId = (int)blackPlayerListArray[i]["UserID"];
			item.name = (string)blackPlayerListArray[i]["Name"];
			item.faceId = (ushort)(int)blackPlayerListArray[i]["FaceID"];
			item.isOnline = (bool)blackPlayerListArray[i]["IsOnline"];
			item.addDateTime = (DateTime)blackPlayerListArray[i]["AddDateTime"];
			item.level = (ushort)(int)blackPlayerListArray[i]["Level"];
            list.Add(item);
		}
		FriendJyLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<FriendJyLayer>("FriendJy");
		if (layer != null)
		{
			layer.UpdateBlackList();
		}
		UserloginDec.CallBackMessageAction();
	}

	/// <summary>
	/// 取消黑名单
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.CancelBlack, SceneType.Normal)]
	public static void OnCancelBlack(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		// Rather than removing the entry locally, the whole blacklist is fetched again and
		// OnGetBlackList rebuilds it.
		FriendJyEnc.GetBlackList();
		PlatformAdaptManage.GetInstance.PlayTextSound("已从黑名单中移除该玩家", "The player has been removed from the blacklist");
	}

	/// <summary>
	/// 取消全部黑名单
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.CancelAllBlack, SceneType.Normal)]
	public static void OnCancelAllBlack(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		FriendJyEnc.GetBlackList();
		PlatformAdaptManage.GetInstance.PlayTextSound("已从黑名单中移除所有玩家", "All players have been removed from the blacklist");
	}

	/// <summary>
	/// 添加到黑名单
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.AddToBlack, SceneType.Normal)]
	public static void OnAddToBlack(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		GameBase.Msg("已将该玩家加入黑名单", "The player has been added to the blacklist");
		// The message is shown first, and the refreshed blacklist arrives later through
		// OnGetBlackList.
		FriendJyEnc.GetBlackList();
	}

	/// <summary>
	/// 删除好友
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.DelFriend, SceneType.Normal)]
	public static void OnDelFriend(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		// The deleted player's ID is captured by the dialog callback so the confirm button can
		// block that player.
		int userid = (int)actionResult["UserID"];
		// Only a confirm action is supplied, and confirming sends AddToBlack, whose reply comes
		// back through OnAddToBlack.
		GameBase.CreateMakeSure("删除成功，是否将其屏蔽？", () =>
		{
			FriendJyEnc.AddToBlack(userid);
		}, null, "Delete successfully, do you want to block it?", false);
		// The friend list is requested at once, not after the dialog is answered, so the removal
		// shows whatever the player chooses.
		FriendJyEnc.GetFriendList();
	}

	/// <summary>
	/// 特别关注好友
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.AttentionFriend, SceneType.Normal)]
	public static void OnAttentionFriend(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		byte action = ((byte)actionResult["action"]);//0，取消关注；1，关注；2，上线通知；3，下线通知；4，托管
		// This reply uses the key UserId and unboxes it as uint, matching the parameter type of
		// FindFriendByID.
		uint userId = (uint)actionResult["UserId"];
		ChatInfo info = null;
		ChatJyLayer chatLayer = null;
		FriendItem item = Global.GetInstance.Fairyland.FindFriendByID(userId);
		// Notices about players missing from the local friend list are dropped, including
		// attention changes.
		if (item == null)
		{
			return;
		}
		FriendJyLayer friendLayer = GameEnvironment.GetInstance.GetSceneLayerController<FriendJyLayer>("FriendJy");
		// Cases 0 and 1 only flip the local attention flag and redraw. The shared list is not
		// sorted again in this method.
		switch (action)
		{
			case 0:
				item.isAttention = false;
				GameBase.Msg("取消关注成功", "Canceld paying special attention");
				if (friendLayer != null)
				{
					friendLayer.UpdateFriendList();
				}
				break;
			case 1:
				item.isAttention = true;
				GameBase.Msg("特别关注成功", "Successfully paid special attention");
				if (friendLayer != null)
				{
					friendLayer.UpdateFriendList();
				}
				break;
			// Cases 2 to 4 build a system chat line stamped with the local time, add it to the
			// chat screen if that is open, and always show it as a message. The friend's stored
			// isOnline value is not changed by these notices.
			case 2:
				info = new ChatInfo();
				info.msg = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Your friend {0} has gone online" : "您的好友{0}已上线", item.name);
				info.dateTime = DateTime.Now;
				chatLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
				if (chatLayer != null)
				{
					chatLayer.AddSystemChat(info);
				}
				GameBase.Msg(info.msg);
				break;
			case 3:
				info = new ChatInfo();
				info.msg = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Your friend {0} has gone offline" : "您的好友{0}已下线", item.name);
				info.dateTime = DateTime.Now;
				chatLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
				if (chatLayer != null)
				{
					chatLayer.AddSystemChat(info);
				}
				GameBase.Msg(info.msg);
				break;
			case 4:
				info = new ChatInfo();
				info.msg = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Your friend {0} has been hosted" : "您的好友{0}已托管", item.name);
				info.dateTime = DateTime.Now;
				chatLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
				if (chatLayer != null)
				{
					chatLayer.AddSystemChat(info);
				}
				GameBase.Msg(info.msg);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// 进入好友凌云仙旅
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.GoFriendHome, SceneType.Normal)]
	public static void OnGoFriendHome(ActionResult actionResult)
	{
		// On a null result only a log line is written, and no scene is loaded.
		if (actionResult == null)
		{
			Debug.Log("进入好友凌云仙旅失败");
			return;
		}
		//存储仙旅信息
		GlobalHome HomeInfo = Global.GetInstance.Fairyland;
		//存储好友信息
		HomeInfo.SetFriend(
			Convert.ToString(actionResult["FriendRoleName"]),
			Convert.ToInt32(actionResult["FriendRoleId"]));
		//存储分地的信息
		ActionResult[] LandInfoArray = (ActionResult[])actionResult["LandInfoItem"];
		// Old plots are cleared before the new ones are added, one per entry, in server order.
		HomeInfo.LandClear();
		for (int i = 0; i < LandInfoArray.Length; i++)
		{
			var item = new LandInfoItem();
			item.LandID = (int)LandInfoArray[i]["LandID"];
			item.Status = (int)LandInfoArray[i]["Status"];
			item.SeedID = (int)LandInfoArray[i]["SeedID"];
			item.MatureLeftTime = (int)LandInfoArray[i]["MatureLeftTime"];
			HomeInfo.AddLand(item);
		}
		// The home style is saved only when the visited home belongs to the local role, that is
		// when RoleId equals FriendRoleId. A friend's style still picks the scene below but does
		// not overwrite the player's own.
		if (Global.GetInstance.Fairyland.RoleId == Convert.ToInt32(actionResult["FriendRoleId"]))
		{
			HomeInfo.HomeType = (byte)actionResult["HomeType"];
		}
		// The scene name is "Home" plus the HomeType byte, so type 1 loads "Home1". The callback
		// runs after loading and reads buildings, kids and zither fields from the captured
		// actionResult.
		GameEnvironment.GetInstance.LoadScene("Home" + ((byte)actionResult["HomeType"]).ToString(), true, false, (GameObject go) =>
		{
			//加载好仙旅主场景后的回调， 进入仙旅界面
			AudioManager.PlayAudio("Sound/Game/chuansong");
			RoleController.GetInstance.SetRolePos(45, 0, 135, true);
			//仙旅部件
			GameObject threeDRoot = GameObject.FindWithTag("3DRoot");
			// Without an object tagged 3DRoot, no buildings or kids are placed, but the team list
			// is still requested.
			if (threeDRoot != null)
			{
				var com = threeDRoot.GetComponent<JiaYuanLayer>();
				com.GuZheng = (string)actionResult["GuZheng"];
				com.GuZheng2 = (string)actionResult["GuZheng2"];
				//放置建筑
				ActionResult[] buildingList = (ActionResult[])actionResult["BuildingList"];
				for (int i = 0; i < buildingList.Length; i++)
				{
					string UUID = (string)buildingList[i]["UUID"];
					byte buildingId = (byte)buildingList[i]["BuildingId"];
					// Positions come as integers scaled by 10000. For example, 12345 becomes
					// 1.2345f.
					float posX = (int)buildingList[i]["PosX"] * 0.0001f;
					float posY = (int)buildingList[i]["PosY"] * 0.0001f;
					int belongId = (int)buildingList[i]["BelongId"];
					com.AddBuilding(UUID, buildingId, posX, posY, belongId);
				}
				//放置孩子
				ActionResult[] kidList = (ActionResult[])actionResult["KidList"];
				for (int i = 0; i < kidList.Length; i++)
				{
					string UUID = (string)kidList[i]["UUID"];
					byte buildingId = (byte)kidList[i]["BuildingId"];
					float posX = (int)kidList[i]["PosX"] * 0.0001f;
					float posY = (int)kidList[i]["PosY"] * 0.0001f;
					string name = (string)kidList[i]["Name"];
					// A kid with no name takes a default from PetData, looked up by its BuildingId
					// plus 395. For example, BuildingId 3 looks up 398.
					if (string.IsNullOrEmpty(name))
					{
						name = PetData.GetInstance.GetName(buildingId + 395);
					}
					com.AddKid(UUID, buildingId, posX, posY, name);
				}
			}
			TeamEnc.GetTeamList();
		}, true);
	}

	/// <summary>
	/// 切换风格
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.ChangeType, SceneType.Normal)]
	public static void OnChangeType(ActionResult actionResult)
	{
		if (actionResult != null)
		{
			// Only the stored style and stone balance change, and no scene is reloaded, which is
			// why the message says the style applies on re-entry.
			Global.GetInstance.Fairyland.HomeType = (byte)actionResult["HomeType"];
			Global.GetInstance.Fairyland.Lingshi = (int)actionResult["LingStone"];
			GameBase.Msg(string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Switch successful, current home style is {0}, re-entry into home will take effect" : "切换成功，当前家园风格为{0}，重新进入家园生效", GetName((byte)actionResult["HomeType"])));
		}
	}

	/// <summary>
	/// Maps style 0, 1 or 2 to a name in the current language. Any other value gives null, which
	/// string.Format renders as an empty string.
	/// </summary>
	private static string GetName(int num)
	{
		if (PlatformAdaptManage.GetInstance.UseEnglish)
		{
			if (num == 0)
			{
				return "Grassland";
			}
			else if (num == 1)
			{
				return "Snowfield";
			}
			else if (num == 2)
			{
				return "Town";
			}
			else
			{
				return null;
			}
		}
		else
		{
			if (num == 0)
			{
				return "草原";
			}
			else if (num == 1)
			{
				return "雪地";
			}
			else if (num == 2)
			{
				return "城镇";
			}
			else
			{
				return null;
			}
		}
	}

	/// <summary>
	/// A玩家同意B玩家的好友申请后，B玩家会收到类型为8的变化通知
	/// 同时调用下面的好友列表的接口来获取A玩家的信息，然后往自己的好友列表中添加A玩家
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.GetFriendListVaryCb, SceneType.Normal)]
	public static void OnGetFriendListVaryCb(ActionResult actionResult)
	{
		// Only a result that carries UserID is used. One friend is added locally without a new
		// list request and without sorting, and isAttention keeps its default.
		if (actionResult != null)
		{
			if (actionResult["UserID"] != null)
			{
				var item = new FriendItem();
				item.userId = (int)actionResult["UserID"];
				item.name = (string)actionResult["Name"];
				item.faceId = (ushort)((int)actionResult["FaceID"]);
				// IsOnline arrives as a byte here and widens to the uint field.
				item.isOnline = ((byte)actionResult["IsOnline"]);
				item.addDateTime = (DateTime)actionResult["AddDateTime"];
				item.level = (ushort)((int)actionResult["Level"]);
				Global.GetInstance.Fairyland.AddFriend(item);
				FriendJyLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<FriendJyLayer>("FriendJy");
				if (layer != null)
				{
					layer.UpdateFriendList();
				}
				GameBase.Msg(string.Format("{0}同意了你的添加好友申请", item.name), string.Format("{0} has agreed to your friend addition request", item.name));
			}
		}
	}

	/// <summary>
	/// 玩家解除好友关系后，另一玩家也会收到这样的通知，此接口返回哪个玩家解除了好友关系
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.GetFriendListReduce, SceneType.Normal)]
	public static void OnGetFriendListReduce(ActionResult actionResult)
	{
		if (actionResult != null)
		{
			if (actionResult["UserID"] != null)
			{
				// The ID arrives as int and is converted to uint for the lookup.
				FriendItem item = Global.GetInstance.Fairyland.FindFriendByID((uint)((int)actionResult["UserID"]));
				if (item != null)
				{
					// The friend is removed only if found locally, and no message is shown.
					Global.GetInstance.Fairyland.RemoveFriend(item);
					FriendJyLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<FriendJyLayer>("FriendJy");
					if (layer != null)
					{
						layer.UpdateFriendList();
					}
				}
			}
		}
	}

	/// <summary>
	/// 有别的玩家申请添加好友后，你会收到这样的通知 变化类型为12
	/// </summary>
	/// <param name="actionResult"></param>
	[ActionType(Protocol.ActionType.GetFriendApply, SceneType.Normal)]
	public static void OnGetFriendApply(ActionResult actionResult)
	{
		if (actionResult != null)
		{
            AudioManager.PlayAudio("Sound/Game/shoudaohaoyoushenqing");
            // The name is read twice, once for each language's text.
            GameBase.Msg(string.Format("{0}申请添加您为好友", ((string)actionResult["Name"])), string.Format("{0} applies to add you as a friend", ((string)actionResult["Name"])));
		}
	}

    /// <summary>
    /// 赠送物品
    /// </summary>
    /// <param name="actionResult"></param>
    [ActionType(Protocol.ActionType.GiveFriendItem, SceneType.Normal)]
    public static void OnGiveFriendItem(ActionResult actionResult)
    {
        if (actionResult != null)
        {
            GameBase.Msg("赠送成功", "Gift sent successfully");
            // The whole result is handed to SetBagItemNum along with the key names for the item ID
            // and its two counts.
            Global.GetInstance.Fairyland.SetBagItemNum(actionResult, "", "ItemID", "FreePropNum", "LimitPropNum");
        }
    }

    /// <summary>
    /// 增加好友上限
    /// </summary>
    /// <param name="actionResult"></param>
    [ActionType(Protocol.ActionType.AddFriendUpperLimit, SceneType.Normal)]
    public static void OnAddFriendUpperLimit(ActionResult actionResult)
    {
        if (actionResult != null)
        {
            GlobalHome info = Global.GetInstance.Fairyland;
            info.Xianshi = (int)actionResult["XianStone"];
            // MaxLimit is unboxed as byte, while OnGetFriendList reads the limit as an int.
            info.FriendLimit = (byte)actionResult["MaxLimit"];
            FriendJyLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<FriendJyLayer>("FriendJy");
            if (layer != null)
            {
                layer.AddUpperLimitSuccess();
            }
        }
    }

    /// <summary>
    /// 设置结义称号
    /// </summary>
    /// <param name="actionResult"></param>
    [ActionType(Protocol.ActionType.SetJieyiTitle, SceneType.Normal)]
    public static void OnSetJieyiTitle(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        // Type chooses the flow. Type 0 sends the title directly, type 1 first shows the cost and
        // goes through the password confirmation, and any other type sends nothing when Sure is
        // pressed.
        byte type = (byte)actionResult["Type"];
        GameBase.CreateInputSure((InputSureLayer obj) =>
        {
            obj.Tip = PlatformAdaptManage.GetInstance.UseEnglish ? "Please set a sworn title with a maximum of 4 characters:" : "请设置结义称号，最多4个汉字：";
            obj.Input.contentType = InputField.ContentType.Standard;
            // Caps the typed title at 4 characters, matching the prompt text.
            obj.Input.characterLimit = 4;
            obj.inputTtsName = PlatformAdaptManage.GetInstance.UseEnglish ? "Sworn title" : "结义称号";
            obj.OnSure = () =>
            {
                // The text is trimmed, so input made only of spaces is rejected with a message and
                // nothing is sent.
                string newName = obj.Input.text.Trim();
                if (newName.Length < 1)
                {
                    GameBase.Msg("请输入称号", "Please enter a title");
                    return;
                }
                if (type == 0)
                {
                    FriendJyEnc.SetJieyiTitle(type, newName);
                }
                else if (type == 1)
                {
                    string str = string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "Changing the sworn title requires 100 immortal stones. Are you sure you want to change it to <color=yellow>{0}</color>?" : "修改结义称号需要花费100仙石，确定修改为<color=yellow>{0}</color>吗？", newName);
                    // Once the password confirmation calls back, the request sent is the same as
                    // for type 0.
                    Global.GetInstance.Fairyland.UseItemPasswordSure(str, (inputPassword) =>
                    {
                        FriendJyEnc.SetJieyiTitle(type, newName);
                    }, false);
                }
            };
        }, false, true);
    }

    /// <summary>
    /// 结义申请
    /// </summary>
    /// <param name="actionResult"></param>
    [ActionType(Protocol.ActionType.JieyiApply, SceneType.Normal)]
    public static void OnJieyiApply(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        // Type chooses the wording of the question, and types 0, 1 and 2 all offer Agree and
        // Refuse, which reply 1 or 0 for ApplyID. Any other type opens no dialog.
        byte type = (byte)actionResult["Type"];
        uint applyId = (uint)actionResult["ApplyID"];
        string applyName = (string)actionResult["ApplyName"];
        string oldName = (string)actionResult["OldName"];
        string newName = (string)actionResult["NewName"];
        if (type == 0)
        {
            GameBase.CreateMakeSelect((MakeSelectLayer obj) =>
            {
                // In the type 0 text, NewName fills the member slot and OldName fills the title
                // slot.
                obj.SetContent(string.Format("{0}请求队伍结义，结义成员有{1}，结义称号为{2}，是否同意？", applyName, newName, oldName), string.Format("{0} requests a sworn team, with {1} members and the sworn title {2}, do you agree? ", applyName, newName, oldName));
                obj.AddOption("同意", () =>
                {
                    FriendJyEnc.ReplyJieyi(applyId, 1);
                }, 0, "Agree");
                obj.AddOption("拒绝", () =>
                {
                    FriendJyEnc.ReplyJieyi(applyId, 0);
                }, 30, "Refuse");
            });
        }
        else if (type == 1)
        {
            GameBase.CreateMakeSelect((MakeSelectLayer obj) =>
            {
                // In the type 1 text, NewName is the player being added and OldName is the player
                // whose team they join.
                obj.SetContent(string.Format("{0}请求将{1}加入{2}的结义队伍，是否同意？", applyName, newName, oldName), string.Format("{0} requests to add {1} to {2}'s sworn team, do you agree? ", applyName, newName, oldName));
                obj.AddOption("同意", () =>
                {
                    FriendJyEnc.ReplyJieyi(applyId, 1);
                }, 0, "Agree");
                obj.AddOption("拒绝", () =>
                {
                    FriendJyEnc.ReplyJieyi(applyId, 0);
                }, 30, "Refuse");
            });
        }
        else if (type == 2)
        {
            GameBase.CreateMakeSelect((MakeSelectLayer obj) =>
            {
                // The type 2 text uses only OldName, as the member to be removed.
                obj.SetContent(string.Format("{0}请求将{1}移出结义队伍，是否同意？", applyName, oldName), string.Format("{0} requests to remove {1} from the sworn team, do you agree? ", applyName, oldName));
                obj.AddOption("同意", () =>
                {
                    FriendJyEnc.ReplyJieyi(applyId, 1);
                }, 0, "Agree");
                obj.AddOption("拒绝", () =>
                {
                    FriendJyEnc.ReplyJieyi(applyId, 0);
                }, 30, "Refuse");
            });
        }
    }

    /// <summary>
    /// Answers a captain's server registration request with a dialog whose Agree and Refuse options
    /// reply 1 or 0 for ApplyID.
    /// </summary>
    [ActionType(Protocol.ActionType.DengjiApply, SceneType.Normal)]
    public static void OnDengjiApply(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        uint applyId = (uint)actionResult["ApplyID"];
        GameBase.CreateMakeSelect((MakeSelectLayer obj) =>
        {
            obj.SetContent("队长请求开服登记，是否同意？", "Captain requests server registration, do you agree?");
            obj.AddOption("同意", () =>
            {
                FriendJyEnc.ReplyDengji(applyId, 1);
            }, 0, "Agree");
            obj.AddOption("拒绝", () =>
            {
                FriendJyEnc.ReplyDengji(applyId, 0);
            }, 30, "Refuse");
        });
    }
}
