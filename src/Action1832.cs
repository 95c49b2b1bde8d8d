/*
 * Decodes a reply (the request sends no body) into one ActionResult, reading fields strictly in
 * wire order. Three byte-counted lists come first, and scanning the first list decides whether two
 * player-festival fields appear later. After that, each optional block depends on a leading byte
 * read just before it.
 */
using UnityEngine;

public class Action1832 : GameAction
{
	private ActionResult actionResult = null;
	
    public Action1832() : base(1832)
	{
    }
	
	///<summary>
	///函数功能 : 根据发送到服务器的参数封面数据包
	///参数     : NetWriter writer   数据包
	///参数     : ActionParam actionParam    发送服务器的属性
	///返回值   : void
	///</summary> 
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	
	
	///<summary>
	///函数功能 : 根据服务器返回的值，处理解析数据包
	///参数     : NetReader reader  数据包
	///返回值   : void
	///</summary> 
	protected override void DecodePackage(NetReader reader)
	{
		// A new result is built on every decode, so GetResponseData returns null until the first
		// reply has been decoded.
		actionResult = new ActionResult();
		
		// This is set while scanning ActivityList and is read only after FestivalList, where it
		// decides whether two extra fields are on the wire.
		bool hasPlayerFestivalState = false;
		// The count is a single byte, so there are at most 255 entries; a zero count gives an
		// empty array and sets no flag.
		byte byActivityListLen = reader.getByte();
		ActionResult[] tActivityList = new ActionResult[byActivityListLen];
		for (int i = 0; i < byActivityListLen; ++i)
		{
			ActionResult tValue = new ActionResult();
			reader.recordBegin();
			byte activityID = reader.getByte(); // 节日活动ID
			tValue["ID"] = activityID;
			if (activityID == (byte)FestivalActivityType.PLAYER_FESTIVAL)
			{
				hasPlayerFestivalState = true;
			}
			reader.recordEnd();
			tActivityList[i] = tValue;
		}
		actionResult["ActivityList"] = tActivityList;
		
		byte newActivityListLen = reader.getByte();
		ActionResult[] tNewActivityList = new ActionResult[newActivityListLen];
		for (int i = 0; i < newActivityListLen; ++i)
		{
			ActionResult tValue = new ActionResult();
			reader.recordBegin();
			tValue["ID"] = reader.getByte();			// 新节日活动ID
			tValue["DateEnd"] = reader.getLong();		// 结束时间
			reader.recordEnd();
			tNewActivityList[i] = tValue;
		}
		actionResult["NewActivityList"] = tNewActivityList;
		
		byte festivalListLen = reader.getByte();	// 节日活动数量
		ActionResult[] tFestivalList = new ActionResult[festivalListLen];
		for (int i = 0; i < festivalListLen; ++i)
		{
			ActionResult tFestivalValue = new ActionResult();
			reader.recordBegin();
			tFestivalValue["ID"] = reader.getByte();
			tFestivalValue["Got"] = reader.getByte();
			reader.recordEnd();
			tFestivalList[i] = tFestivalValue;
		}
		actionResult["FestivalList"] = tFestivalList;
		
		// These reads must stay right after FestivalList. For example, if ActivityList holds IDs 3
		// and PLAYER_FESTIVAL, a date-time and a short are consumed here before the degree byte is
		// read.
		if (hasPlayerFestivalState) 
		{
			actionResult["CjDateEnd"] = reader.getDateTime();	// 活动截止时间
			actionResult["CjCount"] = reader.getShort();		// 升级次数
		}
		//富豪排行领取状态
		byte byActivityDegeeId = reader.getByte();
		// An ID equal to None means none of the five degree fields follow, and the ActivityDegree
		// key is left unset.
		if (byActivityDegeeId != (byte)FestivalActivityType.None)
		{
			ActionResult tActivityDegree = new ActionResult();
			tActivityDegree["ID"] = byActivityDegeeId;
			tActivityDegree["ActivityDegree"] = reader.getInt();  			// 活跃值总数
			tActivityDegree["CumulativeXianShi"] = reader.getInt(); 		// 累计消费仙石
			tActivityDegree["ActivityDegreeReward"] = reader.getInt();		// 活跃值奖励
			tActivityDegree["ActivityDegreeMReward"] = reader.getInt(); 	// 消费仙石排行奖励
			tActivityDegree["DateEnd"] = reader.getLong();					// 活动时间
			
			actionResult["ActivityDegree"] = tActivityDegree;
		}
		
		byte bySignDays = reader.getByte();
		actionResult["SignDays"] = bySignDays;
		// 0xFF means no end date follows; SignDays is stored either way.
		if (bySignDays != 0xFF)
		{
			actionResult["SignDateEnd"] = reader.getLong();
		}
		
		byte byLuckStar = reader.getByte();
		actionResult["LuckStar"] = byLuckStar;
		// Only the value 1 brings the luck block; any other value skips all of it.
		if (byLuckStar == 1)
		{
			actionResult["LuckDateEnd"] = reader.getLong();			// 福星高照结束时间
			actionResult["LuckMoney"] = reader.getUShort();			// 福星高照奖励仙石数
			actionResult["LuckPlayerNum"] = reader.getByte();		// 福星高照榜单人数
			actionResult["LuckItemId"] = reader.getUShort();	    // 福星高照其他奖励物品ID
			actionResult["LuckItemNum"] = reader.getByte();			// 福星高照其他奖励物品数量
			actionResult["LuckTodayRecharge"] = reader.getUInt();	// 福星高照额度

			// The names array is stored before the loop and filled in place, so the result ends up
			// holding all the names.
			byte byLuckCount = reader.getByte();
			string[] tLuckPlayerList = new string[byLuckCount];
			actionResult["LuckPlayerList"] = tLuckPlayerList;
			for (int i = 0; i < byLuckCount; ++i)
			{
				tLuckPlayerList[i] = reader.readString();
			}
		}

		// 判断成长基金数据是否存在
		byte byIsGrowthFundExist = reader.getByte();
		actionResult["GrowthFund"] = byIsGrowthFundExist;		// 成长基金是否存在 0-不存在 1-存在
		// GrowthFundAward is present only when this byte is 1.
		if (byIsGrowthFundExist == 1)
		{
			actionResult["GrowthFundAward"] = reader.getUShort();	// 成长基金免费奖励
		}
		// LevelAward is always read last, whatever the earlier flags were.
		actionResult["LevelAward"] = reader.getUShort();			// 等级奖励
	}
	
	///<summary> 
	///函数功能 : 返回处理数据结果
	///返回值   : ActionResult 返回脚本自定义的数据结果 
	///</summary> 
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
