/*
 * Sends the friend-list, blacklist, sworn-relation and friend-interaction requests. Each method
 * fills an ActionParam, or passes null or an empty one when no fields are needed, and hands it to
 * FairylandNet with an eNetCmd command. Most calls go through Send with a FriendJyDec handler. The
 * two PK requests pass a null handler, and the last four methods use SendReplyAsync with a null
 * handler. GoFriendHome is the one method that touches other state: it returns early on roleId 0
 * and otherwise calls SynEntityMgr.Confirm(false) before sending.
 */
using UnityEngine;
using Protocol;

public class FriendJyEnc
{
	#region 聚义
	/// <summary>
	/// 请求好友列表
	/// </summary>
	public static void GetFriendList()
	{
		// Passes null instead of an ActionParam, as IgnoreAllFriendApply, GetBlackList and
		// CancelAllBlack also do. GetFriendApplyList sends an empty ActionParam instead.
		Global.GetInstance.FairylandNet.Send((int)eNetCmd.FriendGetList, FriendJyDec.OnGetFriendList, null, true);
        
    }
	/// <summary>
	/// 搜索按ID搜索
	/// </summary>
	public static void AddFriendById(int userId)
	{
		ActionParam ap = new ActionParam();
		ap["UserID"] = userId;
		// The eNetCmd constant is spelled FiendAddById and has to be referenced as written.
		Global.GetInstance.FairylandNet.Send((int)eNetCmd.FiendAddById, FriendJyDec.OnAddFriendById, ap, true);
	}

	//按名称查找
	/// <summary>
	/// 按名称查找
	/// </summary>
	/// <param name="nickName">昵称</param>
	public static void AddFriendByName(string nickName)
	{
		ActionParam ap = new ActionParam();
		ap["NickName"] = nickName;
		Global.GetInstance.FairylandNet.Send((int)eNetCmd.FriendAddByName, FriendJyDec.OnAddFriendByName, ap, true);
	}

	//添加好友申请列表
	/// <summary>
	/// 添加好友申请列表
	/// </summary>
	public static void GetFriendApplyList()
	{
		Global.GetInstance.FairylandNet.Send((int)eNetCmd.FriendGetApplyList, FriendJyDec.OnGetFriendApplyList, new ActionParam(), true);
	}

	//同意好友申请
	/// <summary>
	/// 同意好友申请
	/// </summary>
	public static void AgreeFriendApply(int userId)
	{
		ActionParam ap = new ActionParam();
		ap["UserID"] = userId;
		Global.GetInstance.FairylandNet.Send((int)eNetCmd.FriendAgreeApply, FriendJyDec.OnAgreeFriendApply, ap, true);
	}

	//一键忽略
	/// <summary>
	/// 一键忽略
	/// </summary>
	public static void IgnoreAllFriendApply()
	{
		Global.GetInstance.FairylandNet.Send((int)eNetCmd.FriendIgnoreAllApply, FriendJyDec.OnIgnoreAllFriendApply, null, true);
	}

	//请求黑名单
	public static void GetBlackList()
	{
		Global.GetInstance.FairylandNet.Send((int)eNetCmd.FriendGetBlackList, FriendJyDec.OnGetBlackList, null, true);
	}

	//点击"解除"
	public static void CancelBlack(int userId)
	{
		ActionParam ap = new ActionParam();
		ap["UserID"] = userId;
		Global.GetInstance.FairylandNet.Send((int)eNetCmd.FriendCancelBlack, FriendJyDec.OnCancelBlack, ap, true);
	}

	//点击"一键解除"
	public static void CancelAllBlack()
	{
		Global.GetInstance.FairylandNet.Send((int)eNetCmd.FriendCancelAllBlack, FriendJyDec.OnCancelAllBlack, null, true);
	}

	//点击"加入黑名单"
	public static void AddToBlack(int userId)
	{
		ActionParam ap = new ActionParam();
		ap["UserID"] = userId;
		Global.GetInstance.FairylandNet.Send((int)eNetCmd.FriendAddToBlack, FriendJyDec.OnAddToBlack, ap, true);
	}
    //删除好友
    public static void DelFriend(int userId)
	{
		ActionParam ap = new ActionParam();
		ap["UserID"] = userId;
		Global.GetInstance.FairylandNet.Send((int)eNetCmd.FriendDelFriend, FriendJyDec.OnDelFriend, ap, true);
	}
    /// <summary>
    /// 添加关注或取消关注好友
    /// </summary>
    public static void AttentionFriend(int userId, byte action)
    {
        ActionParam ap = new ActionParam();
        // UserID is cast to uint here, while the other friend requests send it as an int. In the
        // default unchecked context a negative id such as -1 becomes 4294967295.
        ap["UserID"] = (uint)userId;
        // The byte action is passed through unchanged, so one command serves both adding and
        // removing attention.
        ap["action"] = action;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.FriendGuanZhu, FriendJyDec.OnAttentionFriend, ap, true);
    }
    #endregion

    #region 聚义界面操作协议
    /// <summary>
    /// 去好友家的转移点请求
    /// </summary>
    public static void GoFriendHome(int roleId, float x = 50, float y = 50, bool force = false)
    {
        // A roleId of 0 returns before Confirm is called, so nothing is confirmed or sent.
        if (roleId == 0) return;
        SynEntityMgr.Confirm(false);
        // 去好友家的转移点
        ActionParam ap = new ActionParam();
        ap["FriendUserId"] = roleId;
        // Coordinates are scaled by 10000 and truncated toward zero by the int cast. The default
        // 50 becomes 500000, and 12.5 becomes 125000.
        ap["x"] = (int)(x * 10000);
        ap["y"] = (int)(y * 10000);
        // force is sent as a bool and defaults to false.
        ap["force"] = force;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.AnotherHomeLinkSvr, FriendJyDec.OnGoFriendHome, ap, true);
    }

    /// <summary>
    /// 赠送道具给好友
    /// </summary>
    public static void GiveFriendItem(int roleId, string itemUUid, int num)
    {
        ActionParam ap = new ActionParam();
        ap["FriendID"] = roleId;
        ap["ItemUUID"] = itemUUid;
        ap["ItemNum"] = num;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.FriendGiveItem, FriendJyDec.OnGiveFriendItem, ap, true);
    }

    /// <summary>
    /// 请求提升好友上限
    /// </summary>
    public static void AddFriendUpperLimit()
    {
        ActionParam ap = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.FriendUpperLimit, FriendJyDec.OnAddFriendUpperLimit, ap, true);
    }

    ///好友pk消息
    public static void GetBattle(int otherUserId, byte partner = 0)
    {
        ActionParam ap = new ActionParam();
        ap["OtherUserId"] = otherUserId;
        ap["Partner"] = partner;
        // No reply handler is passed for this PK request; GetAtk below does the same.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.FriendReqPK, null, ap, true);
    }

    //剑仙搏仙
    public static void GetAtk(int pkUserId)
    {
        ActionParam ap = new ActionParam();
        ap["PkUserId"] = pkUserId;
        Global.GetInstance.FairylandNet.Send( (int)eNetCmd.WXGoAndBackPK, null, ap, true);
    }

    #endregion

    /// <summary>
    /// 备注好友
    /// </summary>
    public static void MarkFriend(int userId, string mark)
    {
        ActionParam ap = new ActionParam();
        ap["UserID"] = userId;
        ap["Mark"] = mark;
        // MarkFriend and the three methods after it use SendReplyAsync instead of Send and pass a
        // null handler.
        Global.GetInstance.FairylandNet.SendReplyAsync((int)eNetCmd.FriendMark, null, ap);
    }
    /// <summary>
    /// 向对方发起结义申请
    /// </summary>
    public static void SetJieyiTitle(byte type, string title)
    {
        ActionParam ap = new ActionParam();
        ap["Type"] = type;
        ap["Title"] = title;
        Global.GetInstance.FairylandNet.SendReplyAsync((int)eNetCmd.FriendSetTitle, null, ap);
    }
    /// <summary>
    /// 同意或拒绝
    /// </summary>
    public static void ReplyJieyi(uint userid, byte agree)
    {
        ActionParam ap = new ActionParam();
        // The user id arrives as a uint already, so unlike AttentionFriend no cast is needed.
        // agree is a byte sent under Agree.
        ap["UserID"] = userid;
        ap["Agree"] = agree;
        Global.GetInstance.FairylandNet.SendReplyAsync((int)eNetCmd.FriendReply, null, ap);
    }
    /// <summary>
    /// 同意或拒绝超师徒关系
    /// </summary>
    public static void ReplyDengji(uint userid, byte agree)
    {
        ActionParam ap = new ActionParam();
        ap["UserID"] = userid;
        ap["Agree"] = agree;
        // Same keys and value types as ReplyJieyi, but sent with the FriendAgree command.
        Global.GetInstance.FairylandNet.SendReplyAsync((int)eNetCmd.FriendAgree, null, ap);
    }
}
