/*
 * Builds faction requests: info and member queries, shop and drug purchases, joining, appointments
 * and leaving. It also covers buildings, practice rooms, mock battles, the fief, the territory war
 * and gift-code review. Almost every method creates an ActionParam, fills a few named fields and
 * calls FairylandNet.Send with an eNetCmd command and a GangDec reply handler. A few pass a null
 * handler or an inline lambda, or use SendReplyAsync. The class holds no state of its own, so each
 * call is independent.
 */
using System.Collections.Generic;
using Protocol;
using UnityEngine;

/// <summary>
/// 帮派
/// </summary>
public class GangEnc
{

    /// <summary>
    /// 获取帮派信息
    /// </summary>
    public static void GetGangInfo()
    {
        ActionParam actionParam = new ActionParam();
        // An empty ActionParam is still created and sent; the request does not name a faction.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetFactionInfo, GangDec.OnGangInfo, actionParam, true);
    }

    /// <summary>
    /// 发送帮派成员ID列表
    /// </summary>
    public static void GetMemberIDList()
    {
        ActionParam actionParam = new ActionParam();
        // Asks only for the member id list and sends no fields.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetReqMemberIdList, GangDec.OnGetMemberIDList, actionParam, true);
    }

    /// <summary>
    /// 发送指定的成员信息
    /// </summary>
    public static void GetMemberList(List<int> roleIdList)
    {
        ActionParam actionParam = new ActionParam();
        // The List<int> itself is stored under RoleIdList. GetGangList and BattleIdList, by
        // contrast, take their id lists as strings.
        actionParam["RoleIdList"] = roleIdList;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetRefMembers, GangDec.OnGetMemberList, actionParam, true);
    }

    /// <summary>
    /// 发送指定的成员信息
    /// </summary>
    public static void GetMember(int roleId)
    {
        // Wraps one id in a one-element list, so a single member goes through the same
        // GetRefMembers request as a batch.
        var id = new List<int>();
        id.Add(roleId);
        GetMemberList(id);
    }

    /// <summary>
    /// 发送帮派活动列表
    /// </summary>
    public static void GetActivityList()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetActivityList, GangDec.OnGetActivityList, actionParam, true);
    }

    /// <summary>
    /// 获取商品列表
    /// </summary>
    public static void GetGoodsList()
    {
        ActionParam actionParam = new ActionParam();
        // The goods list uses the GetEquipB1 command, and buying uses GetEquipB2.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetEquipB1, GangDec.OnGetGoodsList, actionParam, true);
    }

    /// <summary>
    /// 购买商品
    /// </summary>
    /// <param name="itemId">位置</param>
    /// <param name="itemNum">数量</param>
    public static void GetBuy(int itemId, int itemNum)
    {
        ActionParam actionParam = new ActionParam();
        // ItemId carries what the doc comment calls the position, and ItemNum the count; both are
        // sent as int.
        actionParam["ItemId"] = itemId;
        actionParam["ItemNum"] = itemNum;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetEquipB2, GangDec.OnGetBuy, actionParam, true);
    }

    /// <summary>
    /// 创建帮派
    /// </summary>
    /// <param name="factionName">帮派名称</param>
    public static void GetCreateGang(string factionName)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["FactionName"] = factionName;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.CreateFaction, GangDec.OnGetCreateGang, actionParam, true);
    }

    /// <summary>
    /// 申请加入帮派
    /// </summary>
    /// <param name="factionId">帮派ID</param>
    public static void GetApplyJoin(string factionId)
    {
        ActionParam actionParam = new ActionParam();
        // The faction id is sent as a string here. An int argument binds to the int overload of
        // GetApplyJoin instead.
        actionParam["FactionId"] = factionId;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.JoinFaction, GangDec.OnGetApplyJoin, actionParam, true);
    }

    /// <summary>
    /// 是否同意加入帮派
    /// </summary>
    /// <param name="userId">申请人ID</param>
    /// <param name="agree">0:不同意，1:同意</param>
    public static void GetIsAccept(int userId, byte agree)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["UserId"] = userId;
        actionParam["Agree"] = agree;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.AcceptInvite, GangDec.OnGetIsAccept, actionParam, true);
    }

    public static void GetGangIdList()
    {
        // Sends an empty ActionParam with no reply handler. GetGangList below is the method that
        // takes a faction id list, as a string.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.MoreFactionInfo1, null, new ActionParam(), true);
    }

    /// <summary>
    /// 获取帮派列表
    /// </summary>
    public static void GetGangList(string strIdList)
    {
        ActionParam actionParam = new ActionParam();
        // strIdList is forwarded exactly as given; its format is not built or checked here.
        actionParam["factionIdList"] = strIdList;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.MoreFactionInfo, GangDec.OnGetGangList, actionParam, true);
    }

    /// <summary>
    /// 获取帮派申请列表
    /// </summary>
    public static void GetApplyList()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetJoinList, GangDec.OnGetApplyList, actionParam, true);
    }

    /// <summary>
    /// 获取帮派建筑
    /// </summary>
    public static void Getbuild()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetBuildInfo, GangDec.OnGetBuild, actionParam, true);
    }

    /// <summary>
    /// 开启活动
    /// </summary>
    public static void GetOpenActivity(int activityId, byte hour, byte weekday)
    {
        ActionParam actionParam = new ActionParam();
        // Hour and Weekday are bytes forwarded without any range check in this method, so callers
        // must supply valid values.
        actionParam["ActivityId"] = activityId;
        actionParam["Hour"] = hour;
        actionParam["Weekday"] = weekday;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetOpenActivity, GangDec.OnGetOpenActivity, actionParam, true);
    }

    /// <summary>
    /// 进入活动
    /// </summary>
    public static void GetEnterActivity(byte type)
    {
        GangDec.OnGetEnterActivity(null);
    }

    /// <summary>
    /// 祈愿
    /// </summary>
    public static void GetPray(byte payType)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["PayType"] = payType;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetPray, GangDec.OnGetPray, actionParam, true);
    }

    /// <summary>
    /// 获取薪资
    /// </summary>
    public static void GetWages()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetSalary, GangDec.OnGetWages, actionParam, true);
    }

    /// <summary>
    /// 摇一摇剩余次数
    /// </summary>
    public static void GetShakeNum()
    {
        ActionParam actionParam = new ActionParam();
        // GetShakeNum and GetShake both send no fields and differ only in command and handler.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetShakeNum, GangDec.OnGetShakeNum, actionParam, true);
    }

    /// <summary>
    /// 摇一摇
    /// </summary>
    public static void GetShake()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetShake, GangDec.OnGetShake, actionParam, true);
    }

    /// <summary>
    /// 任命
    /// </summary>
    public static void GetAppoint(int userId, byte job)
    {
        ActionParam actionParam = new ActionParam();
        // Job is a byte rank value sent together with the target's int UserId.
        actionParam["UserId"] = userId;
        actionParam["Job"] = job;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetAppoint, GangDec.OnGetAppoint, actionParam, true);
    }

    /// <summary>
    /// 踢出帮派
    /// </summary>
    public static void GetDismiss(int userId)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["UserId"] = userId;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetDismiss, GangDec.OnGetDismiss, actionParam, true);
    }

    /// <summary>
    /// 编辑公告
    /// </summary>
    public static void GetGangNotice(string notice)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["Notice"] = notice;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetNotice, GangDec.OnGetGangNotice, actionParam, true);
    }

    /// <summary>
    /// 发送内部邮件
    /// </summary>
    public static void GetSendMail(string mailContent)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["MailContent"] = mailContent;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetSendMail, GangDec.OnGetSendMail, actionParam, true);
    }

    /// <summary>
    /// 解散帮派
    /// </summary>
    public static void GetDisbandGang(string bankPwd)
    {
        ActionParam actionParam = new ActionParam();
        // Disband, leader exchange, resign and quit all send the bank password under the same
        // BankPwd key.
        actionParam["BankPwd"] = bankPwd;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetDismissGang, GangDec.OnGetDisbandGang, actionParam, true);
    }

    /// <summary>
    /// 取消解散
    /// </summary>
    public static void GetCancelDisbandGang()
    {
        ActionParam actionParam = new ActionParam();
        // Cancel sends no fields and shares OnGetDisbandGang with GetDisbandGang, so that handler
        // receives the replies to both commands.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetCanDismissGang, GangDec.OnGetDisbandGang, actionParam, true);
    }

    public static void GetReplaceMaster(string bankPwd)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["BankPwd"] = bankPwd;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetExchangeLeader, GangDec.OnGetReplaceMaster, actionParam, true);
    }

    public static void GetResignJob(string bankPwd)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["BankPwd"] = bankPwd;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetQuitRank, GangDec.OnGetResignJob, actionParam, true);
    }

    public static void GetQuitGang(string bankPwd)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["BankPwd"] = bankPwd;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetQuitFaction, GangDec.OnGetQuitGang, actionParam, true);
    }

    /// <summary>
    /// 学习心法
    /// </summary>
    public static void GetUpLvBuild(byte type)
    {
        ActionParam actionParam = new ActionParam();
        // type is sent under BuildingType with the GetUpgradeBuilding command.
        actionParam["BuildingType"] = type;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetUpgradeBuilding, GangDec.OnGetUpLvBuild, actionParam, true);
    }

    /// <summary>
    /// 请求分享
    /// </summary>
    public static void GetShare(uint roleId)
    {
        // 请求分享
        ActionParam actionParam = new ActionParam();
        // roleId is a uint here, while most ids in this class are int.
        actionParam["RoleId"] = roleId;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.FactionShareInfo, GangDec.OnGetShare, actionParam, true);
    }

    /// <summary>
    /// 获得资源
    /// </summary>
    public static void GetResource()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetFactionResInfo, GangDec.OnGetResource, actionParam, true);
    }

    /// <summary>
    /// 请求分享一次
    /// </summary>
    public static void GetOnceShare()
    {
        // 请求分享
        ActionParam actionParam = new ActionParam();
        // Sends no fields, unlike GetShare, which names a RoleId.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetShareOnce, GangDec.OnGetOnceShare, actionParam, true);
    }

    public static void GetClearAllApply()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetClearAllApply, GangDec.OnGetClearAllApply, actionParam, true);
    }

    public static void GetApplyJoin(int id)
    {
        // 申请加入帮派
        GangDec.OnGetApplyJoin(null);
    }
    /// <summary>
    /// 获取丹药商店列表
    /// </summary>
    public static void GetDrugShop()
    {
        ActionParam actionParam = new ActionParam();
        // The drug shop list is requested with the FactionInfo command.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.FactionInfo, GangDec.OnGetDrugShop, actionParam, true);
    }
    /// <summary>
    /// 购买丹药
    /// </summary>
    public static void BuyDrug(short drugid, byte num)
    {
        Debug.Log(num);
        ActionParam actionParam = new ActionParam();
        // MedicineId is a short and Num a byte, so one request can ask for at most 255.
        actionParam["MedicineId"] = drugid;
        actionParam["Num"] = num;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.BuyFactionMed, GangDec.OnBuyDrug, actionParam, true);
    }

    /// <summary>
    /// 帮派练功数据
    /// </summary>
    public static void GetPractiseInfo()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.PrcInfo, GangDec.OnGetPracticeInfo, actionParam, true);
    }

    /// <summary>
    /// 开始练功
    /// </summary>
    public static void GetStartPractice(string uuid, byte roomIdx)
    {
        ActionParam actionParam = new ActionParam();
        // Practice is keyed by the pet's string UUID under PetUUid. Starting also sends the room
        // index; stopping sends only the UUID.
        actionParam["PetUUid"] = uuid;
        actionParam["RoomIdx"] = roomIdx;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.PrcRoomReq, GangDec.OnGetStartPractice, actionParam, true);
    }


    /// <summary>
    /// 取消练功
    /// </summary>
    public static void GetStopPractice(string uuid)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["PetUUid"] = uuid;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.PrcDownPet, GangDec.OnGetStopPractice, actionParam, true);
    }

    /// <summary>
    /// 帮派静心
    /// </summary>
    public static void GetCalmHeart()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.PrcCalm, GangDec.OnGetCalmHeart, actionParam, true);
    }


    /// <summary>
    /// 帮派挂机
    /// </summary>
    public static void GetHangUp()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.PrcHook, GangDec.OnGetHangUp, actionParam, true);
    }


    //帮派模拟战
    /// <summary>
    /// 报名参加帮派模拟战
    /// </summary>
    public static void EnrollMirror()
    {
        ActionParam actionParam = new ActionParam();
        // EnrollMirror and EnrollDuoqi each send an empty parameter set and differ only in command
        // and handler.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.SimJoin, GangDec.OnEnrollMirror, actionParam, true);
    }

    //帮派模拟战   多骑乱风
    public static void EnrollDuoqi()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.Duoqi_Join, GangDec.OnEnrollDuoqi, actionParam, true);
    }

    /// <summary>
    /// 帮派战信息
    /// </summary>
    public static void GetGangBattle()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.SimActList, GangDec.OnGetGangBattle, actionParam, true);
    }

    /// <summary>
    /// 战场信息
    /// </summary>
    public static void BattleIdList(string battleIdList)
    {
        ActionParam actionParam = new ActionParam();
        // BattleIdList is a string, like GetGangList's id list, whereas GetEnterBattle takes a
        // single byte id.
        actionParam["BattleIdList"] = battleIdList;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.SimSceneRank, GangDec.OnGetBattleList, actionParam, true);
    }

    /// <summary>
    /// 获取进入战场信息
    /// </summary>
    public static void GetEnterBattle(byte battleId)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["BattleId"] = battleId;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.SimMySceneRank, GangDec.OnGetEnterBattle, actionParam, true);
    }

    /// <summary>
    /// 请求封魔洞信息
    /// </summary>
    public static void GetFengMoDong()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.PrcFMD, GangDec.OnGetFengmoDong, actionParam, true);
    }
    /// <summary>
    /// 请求封魔洞战斗信息
    /// </summary>
    public static void GetFengMoDongBattle( short monseterId)
    {
        ActionParam actionParam = new ActionParam();
        // The key keeps the spelling MonseterId, and the short id is forwarded as is.
        actionParam["MonseterId"] = monseterId;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.PrcFMDPK, GangDec.OnGetFengmoDongBattle, actionParam, true);
    }
    /// <summary>
    /// 封地经验兑换
    /// </summary>
    public static void GetExitFuDiExp()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.DigExp, GangDec.OnGetExitFuDiExp, actionParam, true);
    }
    /// <summary>
    /// 请求进入封地
    /// </summary>
    public static void GetEnterFuDi()
    {
        ActionParam actionParam = new ActionParam();
        // The request to enter the fief passes no reply handler, while the fief exp query and
        // exchange pass GangDec handlers.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.ReqDigSpace, null, actionParam, true);
    }
    /// <summary>
    /// 请求封地经验
    /// </summary>
    public static void GetFuDiExp()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.DigInfo, GangDec.OnGetFuDiExp, actionParam, true);
    }
    /// <summary>
    /// 请求诛妖星战斗信息
    /// </summary>
    public static void GetzhenyaoXingBattle()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.PrcZYX, GangDec.OnGetzhenyaoXingBattle, actionParam, true);
    }

    /// <summary>
    /// 请求战场榜单
    /// </summary>
    public static void GetBattleTable(byte activityType)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["ActivityType"] = activityType;
        // activityType is a byte forwarded under ActivityType with the SimProgress command.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.SimProgress, GangDec.OnGetBattleTable, actionParam, true);
    }

    /// <summary>
    /// 激战乱风 信息
    /// </summary>
    public static void GetDuoQiBattle()
    {
        ActionParam actionParam = new ActionParam();
        // The Duoqi info and building queries both send no fields.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.ReqDuoqiInfo, GangDec.OnGetDuoQiBattle, actionParam, true);
    }



    /// <summary>
    ///激战乱风城主信息
    /// </summary>
    public static void GetDuoQiTower()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.ReqDuoqiBuildingInfo, GangDec.OnGetDuoQiTower, actionParam, true);
    }

    /// <summary>
    ///    礼品码信息 
    /// </summary>
    public static void GetGiftCodeList( byte  page)
    {
        ActionParam actionParam = new ActionParam();
        // page is a byte, so only values 0 to 255 can be requested; the key here is capitalised
        // Page.
        actionParam["Page"] = page;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetReviewInfo, GangDec.OnGetGiftCodeList, actionParam, true);
    }


    /// <summary>
    // 修改审核状态
    /// </summary>
    public static void SetGiftCodeFlag(string code, byte flag)
    {
        ActionParam actionParam = new ActionParam();
        // Code names the gift code, and Flag carries its new review state as a byte.
        actionParam["Code"] = code;
        actionParam["Flag"] = flag;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GiftCodeCheck, GangDec.OnSetGiftCodeFlag, actionParam, true);
    }



    /// <summary>
    // 帮派改名   
    /// </summary>
    public static void GangRename(string gangName)
    {
        ActionParam actionParam = new ActionParam();
        // The new name goes under Name, not under FactionName as in GetCreateGang.
        actionParam["Name"] = gangName;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.RenameFaction, GangDec.OnGangRename, actionParam, true);
    }


    /// <summary>
    // 捐赠灵石
    /// </summary>
    public static void GangDonate()
    {
        // Passes null instead of an ActionParam because no fields are needed.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.DonateGangMoney, GangDec.OnDonate, null, true);
    }

    /// <summary>
    /// 获取帮派战绩
    /// </summary>
    /// <param name="page"></param>
    public static void GetNews(byte page)
    {
        ActionParam actionParam = new ActionParam();
        // The key is lower-case page here, while GetGiftCodeList uses Page.
        actionParam["page"] = page;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetGangWarInfo, GangDec.OnGetNews, actionParam, true);
    }

    public static void Tanhe()
    {
        // The inline handler does not read result; whenever it is invoked, it shows the success
        // message, passing null and true as Msg's further arguments.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.Impeachment, (result)=>{
            GameBase.Msg("弹劾成功，你成为帮主",null,true);
        }, null, true);
    }

    /// <summary>
    /// 选择令牌
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="lingdi"></param>
    public static void SetLingdi(int userId, byte lingdi)
    {
        ActionParam actionParam = new ActionParam();
        // UserId is cast to uint; a negative int would wrap to a large value in the default
        // unchecked context.
        actionParam["UserId"] = (uint)userId;
        actionParam["Lingdi"] = lingdi;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.SelLingDi, GangDec.OnGetLingdi, actionParam, true);
    }
    /// <summary>
    /// 领地战报名
    /// </summary>
    /// <param name="type"></param>
    public static void ViewLingdi(byte type)
    {
        ActionParam actionParam = new ActionParam();
        // The byte Type is sent with the LDZSignup command.
        actionParam["Type"] = type;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.LDZSignup, GangDec.OnViewLingdi, actionParam, true);
    }
    /// <summary>
    /// 进入领地地图
    /// </summary>
    /// <param name="lingdi"></param>
    public static void EnterLingdi(byte lingdi)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["Lingdi"] = lingdi;
        // Entering the territory map uses SendReplyAsync with a null handler, unlike the Send
        // calls above it.
        Global.GetInstance.FairylandNet.SendReplyAsync((int)eNetCmd.LDZEnter, null, actionParam);
    }

    /// <summary>
    /// 禁言帮派成员
    /// </summary>
    /// <param name="forbid"></param>
    /// <param name="userId"></param>
    public static void ForbidFactionChat(bool forbid, int userId = 0)
    {
        ActionParam actionParam = new ActionParam();
        // forbid is sent as a bool, and userId defaults to 0, so a call that passes only forbid
        // sends userId 0.
        actionParam["forbid"] = forbid;
        actionParam["userId"] = userId;
        Global.GetInstance.FairylandNet.SendReplyAsync((int)eNetCmd.ForbidFactionChat, null, actionParam);
    }
}
