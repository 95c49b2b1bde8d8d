/*
 * Defines client request and reply actions, one class per numeric action id passed to the
 * GameAction base constructor. Each SendParameter builds the outgoing request from values in an
 * ActionParam: as named writer fields, as a BinaryWriter block handed to WriteBinary, as both, or
 * as nothing. Each DecodePackage reads the reply from a NetReader into a new string-keyed
 * ActionResult, storing repeated records as ActionResult arrays, and GetResponseData returns that
 * object. Several constructors also set Callback to a static handler. The reads take no field
 * names, so the order of the calls alone decides which value lands under which key.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
///  Action1219_婚礼现场_领取红包
/// </summary>
public class Action1219 : GameAction
{
	/// <summary>
	/// Holds the reply built by the latest DecodePackage. It stays null until a reply has been
	/// decoded, and GetResponseData returns whatever it holds at that moment.
	/// </summary>
	private ActionResult actionResult;

	/// <summary>
	///  Action1219_婚礼现场_领取红包
	/// </summary>
	public Action1219() : base(1219)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Two named fields are sent: the string under "ID", then the byte under "Type". The keys
		// looked up in actionParam must match the ones the caller stored.
		writer.writeString("ID", actionParam.Get<string>("ID"));
		writer.writeByte("Type", actionParam.Get<Byte>("Type"));
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		// Each decode builds a new result object, so an earlier reply is replaced rather than
		// merged.
		actionResult = new ActionResult();
		// Eight scalar fields come first, in this order: a string, an unsigned 32-bit amount, two
		// bytes, two unsigned 16-bit counts, another unsigned 32-bit amount and a byte.
		actionResult["hongBaoID"] = reader.readString();
		actionResult["money"] = reader.getUInt();
		actionResult["action"] = reader.getByte();
		actionResult["moneyType"] = reader.getByte();
		actionResult["totalNum"] = reader.getUShort();
		actionResult["getNum"] = reader.getUShort();
		actionResult["meGetMoney"] = reader.getUInt();
		actionResult["meType"] = reader.getByte();
		// A 32-bit count comes before the per-entry records. A count of 0 gives an empty array,
		// and a negative count makes the array allocation throw OverflowException before any
		// record is read.
		int length_4 = reader.getInt();
		ActionResult[] chr_4 = new ActionResult[length_4];
		for (int j = 0; j < length_4; j ++)
		{
			ActionResult it_4 = new ActionResult();
			// Each entry is bracketed by recordBegin and recordEnd, and inside it money, type and
			// name are read in that order.
			reader.recordBegin();
			it_4["money"] = reader.getUInt();
			it_4["type"] = reader.getByte();
			it_4["name"] = reader.readString();
			reader.recordEnd();
			chr_4[j] = it_4;
		}
		// The entry array goes under the generic key "Children_1", and code that reads this result
		// must use that key to reach the list.
		actionResult["Children_1"] = chr_4;
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1220_家园_领取永久浇水
/// </summary>
public class Action1220 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1220_家园_领取永久浇水
	/// </summary>
	public Action1220() : base(1220)
	{
		// Callback is assigned with = here, so HomeLogicDec.OnLandWater replaces any delegate
		// Callback held before.
		Callback = HomeLogicDec.OnLandWater;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		// The reply is four 32-bit integers and no list. The same level and experience quartet
		// also appears in the replies of Action1225, Action1226, Action1235 and Action1240.
		actionResult = new ActionResult();
		actionResult["HomeLevel"] = reader.getInt();
		actionResult["HomeExp"] = reader.getInt();
		actionResult["HomeLevelUpExp"] = reader.getInt();
		actionResult["GetHomeExp"] = reader.getInt();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1221_背包_获取战斗道具列表
/// </summary>
public class Action1221 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1221_背包_获取战斗道具列表
	/// </summary>
	public Action1221() : base(1221)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The reply is only a 32-bit count followed by that many one-field records, each holding a
		// 32-bit ItemID, with no scalar fields before it.
		int length_1 = reader.getInt();
		ActionResult[] chr_1 = new ActionResult[length_1];
		for (int j = 0; j < length_1; j ++)
		{
			ActionResult it_1 = new ActionResult();
			reader.recordBegin();
			it_1["ItemID"] = reader.getInt();
			reader.recordEnd();
			chr_1[j] = it_1;
		}
		actionResult["Children_1"] = chr_1;
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1222_背包_获取守护道具列表
/// </summary>
public class Action1222 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1222_背包_获取守护道具列表
	/// </summary>
	public Action1222() : base(1222)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// This uses the same layout as Action1221, a count and then one ItemID per record. The
		// request is empty in both classes, so only the action id tells them apart.
		int length_1 = reader.getInt();
		ActionResult[] chr_1 = new ActionResult[length_1];
		for (int j = 0; j < length_1; j ++)
		{
			ActionResult it_1 = new ActionResult();
			reader.recordBegin();
			it_1["ItemID"] = reader.getInt();
			reader.recordEnd();
			chr_1[j] = it_1;
		}
		actionResult["Children_1"] = chr_1;
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1223_背包_使用资源卡
/// </summary>
public class Action1223 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1223_背包_使用资源卡
	/// </summary>
	public Action1223() : base(1223)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The item id is sent twice: once as the named 32-bit field "ItemId", and again as the
		// first value inside the binary block below.
		writer.writeInt32("ItemId", actionParam.Get<int>("itemId"));
		// BinaryWriter writes an int as 4 little-endian bytes and a byte as 1. For itemId 5 and
		// num 3 the delegate emits 05 00 00 00 03.
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<int>("itemId"));
			// num is taken as a Byte, so a request can carry at most 255.
			bw.Write(actionParam.Get<Byte>("num"));
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// Two single-byte counts open the reply, followed by seven 32-bit integers and then the
		// int-counted item list.
		actionResult["SucessCount"] = reader.getByte();
		actionResult["FailCount"] = reader.getByte();
		actionResult["ResultId"] = reader.getInt();
		actionResult["FailId"] = reader.getInt();
		actionResult["Xianbi"] = reader.getInt();
		actionResult["FreePropNum"] = reader.getInt();
		actionResult["LimitPropNum"] = reader.getInt();
		actionResult["FailFreePropNum"] = reader.getInt();
		actionResult["FailLimitPropNum"] = reader.getInt();
		// Each item record holds three 32-bit integers in order: ItemID, FreePropNum and
		// LimitPropNum.
		int length_6 = reader.getInt();
		ActionResult[] chr_6 = new ActionResult[length_6];
		for (int j = 0; j < length_6; j ++)
		{
			ActionResult it_6 = new ActionResult();
			reader.recordBegin();
			it_6["ItemID"] = reader.getInt();
			it_6["FreePropNum"] = reader.getInt();
			it_6["LimitPropNum"] = reader.getInt();
			reader.recordEnd();
			chr_6[j] = it_6;
		}
		actionResult["Children_1"] = chr_6;
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1224_背包_分解道具
/// </summary>
public class Action1224 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1224_背包_分解道具
	/// </summary>
	public Action1224() : base(1224)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Unlike Action1223, no named field is written. The request is only the binary block of a
		// 4-byte itemId and a 1-byte num.
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<int>("itemId"));
			bw.Write(actionParam.Get<Byte>("num"));
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["ResultId"] = reader.getInt();
		// Num is a single byte between two 32-bit fields. Reading it with getInt would shift every
		// later field, including the list count, by three bytes.
		actionResult["Num"] = reader.getByte();
		actionResult["Xianbi"] = reader.getInt();
		actionResult["FreePropNum"] = reader.getInt();
		actionResult["LimitPropNum"] = reader.getInt();
		int length_5 = reader.getInt();
		ActionResult[] chr_5 = new ActionResult[length_5];
		for (int j = 0; j < length_5; j ++)
		{
			ActionResult it_5 = new ActionResult();
			reader.recordBegin();
			it_5["ItemID"] = reader.getInt();
			it_5["FreePropNum"] = reader.getInt();
			it_5["LimitPropNum"] = reader.getInt();
			reader.recordEnd();
			chr_5[j] = it_5;
		}
		actionResult["Children_1"] = chr_5;
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1225_背包_丢弃道具
/// </summary>
public class Action1225 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1225_背包_丢弃道具
	/// </summary>
	public Action1225() : base(1225)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The item is named by a UUID string sent as a named field, not through WriteBinary.
		writer.writeString("ItemUUID", actionParam.Get<string>("itemUUID"));
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["ItemUUID"] = reader.readString();
		actionResult["FreePropNum"] = reader.getInt();
		actionResult["LimitPropNum"] = reader.getInt();
		// This list's length prefix is a single byte, so it holds 0 to 255 entries. Its records
		// are read without recordBegin or recordEnd, unlike the int-counted lists in the other
		// actions here.
		ActionResult[] resArray = new ActionResult[reader.getByte()];
		for (int i = 0; i < resArray.Length; i++)
		{
			resArray[i] = new ActionResult();
			resArray[i]["LandID"] = reader.getInt();
			resArray[i]["Status"] = reader.getInt();
			resArray[i]["SeedID"] = reader.getInt();
			resArray[i]["MatureLeftTime"] = reader.getInt();
		}
		actionResult["LandList"] = resArray;
		// The four home-level integers come after the land list, so every land record must be
		// consumed before them or they would be read from the wrong place.
		actionResult["HomeLevel"] = reader.getInt();
		actionResult["HomeExp"] = reader.getInt();
		actionResult["HomeLevelUpExp"] = reader.getInt();
		actionResult["GetHomeExp"] = reader.getInt();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1226_背包_扩充包裹
/// </summary>
public class Action1226 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1226_背包_扩充包裹
	/// </summary>
	public Action1226() : base(1226)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// This reply has the same byte-counted land list and home-level tail that end Action1225's
		// reply, without the leading UUID and item counts.
		ActionResult[] resArray = new ActionResult[reader.getByte()];
		for (int i = 0; i < resArray.Length; i++)
		{
			resArray[i] = new ActionResult();
			resArray[i]["LandID"] = reader.getInt();
			resArray[i]["Status"] = reader.getInt();
			resArray[i]["SeedID"] = reader.getInt();
			resArray[i]["MatureLeftTime"] = reader.getInt();
		}
		actionResult["LandList"] = resArray;
		actionResult["HomeLevel"] = reader.getInt();
		actionResult["HomeExp"] = reader.getInt();
		actionResult["HomeLevelUpExp"] = reader.getInt();
		actionResult["GetHomeExp"] = reader.getInt();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1230_扩展包裹
/// </summary>
public class Action1230 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1230_扩展包裹
	/// </summary>
	public Action1230() : base(1230)
	{
		// BagDec.OnGetExpand is assigned as Callback, replacing anything set before.
		Callback = BagDec.OnGetExpand;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// BagCellNum is read with getShort, a signed 16-bit read, before XianStone as a 32-bit
		// int.
		actionResult["BagCellNum"] = reader.getShort();
		actionResult["XianStone"] = reader.getInt();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1231_出售
/// </summary>
public class Action1231 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1231_出售
	/// </summary>
	public Action1231() : base(1231)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// BinaryWriter puts a length prefix before each string, so propUUID and password take
			// variable space while propNum always takes 4 bytes between them.
			bw.Write(actionParam.Get<string>("propUUID"));
			bw.Write(actionParam.Get<int>("propNum"));
			bw.Write(actionParam.Get<string>("password"));
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The reply repeats the UUID, then gives three 32-bit integers: the two remaining counts
		// and LingStone.
		actionResult["PropUUID"] = reader.readString();
		actionResult["FreePropNum"] = reader.getInt();
		actionResult["LimitPropNum"] = reader.getInt();
		actionResult["LingStone"] = reader.getInt();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1232_使用道具卡
/// </summary>
public class Action1232 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1232_使用道具卡
	/// </summary>
	public Action1232() : base(1232)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// Three values go in this order: the item UUID string, a 32-bit use count and a 32-bit
			// role id. The lookup keys must match the casing written here, "itemUUid" included.
			bw.Write(actionParam.Get<string>("itemUUid"));
			bw.Write(actionParam.Get<int>("useNum"));
			bw.Write(actionParam.Get<int>("otherUserId"));
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["ItemUUid"] = reader.readString();
		actionResult["FreePropNum"] = reader.getInt();
		actionResult["LimitPropNum"] = reader.getInt();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1233_完成魔方升级任务，获取奖励
/// </summary>
public class Action1233 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1233_完成魔方升级任务，获取奖励
	/// </summary>
	public Action1233() : base(1233)
	{
		// BagDec.OnGetCurrencyReward is assigned as Callback.
		Callback = BagDec.OnGetCurrencyReward;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// RewardId is read as 16-bit. PetUUID is a string placed between RoleLv and PetExp, and
		// the other role, pet, training and HomeCoin fields are 32-bit integers.
		actionResult["RewardId"] = reader.getShort();
		actionResult["RoleExp"] = reader.getInt();
		actionResult["RoleLv"] = reader.getInt();
		actionResult["PetUUID"] = reader.readString();
		actionResult["PetExp"] = reader.getInt();
		actionResult["PetLv"] = reader.getInt();
		actionResult["TrainingID"] = reader.getInt();
		actionResult["TrainingExp"] = reader.getInt();
		actionResult["TrainingLv"] = reader.getInt();
		actionResult["HomeCoin"] = reader.getInt();
		// Five single-byte values follow HomeCoin, then ItemRandId as a 32-bit integer, before the
		// item list begins.
		actionResult["BagFull"] = reader.getByte();
		actionResult["Item1Rand"] = reader.getByte();
		actionResult["Item2Rand"] = reader.getByte();
		actionResult["Item3Rand"] = reader.getByte();
		actionResult["ItemCollectionRand"] = reader.getByte();
		actionResult["ItemRandId"] = reader.getInt();
		// Each record in this list holds a UUID string, an item id and two 32-bit counts.
		int length_15 = reader.getInt();
		ActionResult[] chr_15 = new ActionResult[length_15];
		for (int j = 0; j < length_15; j ++)
		{
			ActionResult it_15 = new ActionResult();
			reader.recordBegin();
			it_15["ItemUUID"] = reader.readString();
			it_15["ItemId"] = reader.getInt();
			it_15["FreePropNum"] = reader.getInt();
			it_15["LimitPropNum"] = reader.getInt();
			reader.recordEnd();
			chr_15[j] = it_15;
		}
		actionResult["Children_1"] = chr_15;
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1234_[坐骑装备_穿上坐骑]
/// </summary>
public class Action1234 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1234_[坐骑装备_穿上坐骑]
	/// </summary>
	public Action1234() : base(1234)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The delegate writes no values, so this request carries only what WriteBinary itself
		// adds, if anything.
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The list of PropUUID strings comes first, and BagItemNum, a 16-bit value, is read only
		// after the last record.
		int length_3 = reader.getInt();
		ActionResult[] chr_3 = new ActionResult[length_3];
		for (int j = 0; j < length_3; j ++)
		{
			ActionResult it_3 = new ActionResult();
			reader.recordBegin();
			it_3["PropUUID"] = reader.readString();
			reader.recordEnd();
			chr_3[j] = it_3;
		}
		actionResult["Children_1"] = chr_3;
		// This read must follow the loop. Moving it earlier would take its two bytes from the
		// first record.
		actionResult["BagItemNum"] = reader.getShort();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1235_[坐骑装备_飞行坐骑开洞]
/// </summary>
public class Action1235 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1235_[坐骑装备_飞行坐骑开洞]
	/// </summary>
	public Action1235() : base(1235)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The reply holds three int-counted lists, with the four home-level integers between the
		// first and the second. Each count is read as soon as the section before it ends.
		int length_3 = reader.getInt();
		ActionResult[] chr_3 = new ActionResult[length_3];
		for (int j = 0; j < length_3; j ++)
		{
			ActionResult it_3 = new ActionResult();
			reader.recordBegin();
			it_3["LandID"] = reader.getInt();
			it_3["Status"] = reader.getInt();
			it_3["SeedID"] = reader.getInt();
			it_3["MatureLeftTime"] = reader.getInt();
			reader.recordEnd();
			chr_3[j] = it_3;
		}
		actionResult["LandList"] = chr_3;
		actionResult["HomeLevel"] = reader.getInt();
		actionResult["HomeExp"] = reader.getInt();
		actionResult["HomeLevelUpExp"] = reader.getInt();
		actionResult["GetHomeExp"] = reader.getInt();
		// The second list's count is read right after GetHomeExp.
		int length_16 = reader.getInt();
		ActionResult[] chr_16 = new ActionResult[length_16];
		for (int j = 0; j < length_16; j ++)
		{
			ActionResult it_16 = new ActionResult();
			reader.recordBegin();
			// Each added-item record is one string followed by seven 32-bit integers, read in
			// exactly this order.
			it_16["NewItemUUID"] = reader.readString();
			it_16["NewItemId"] = reader.getInt();
			it_16["FreePropNum"] = reader.getInt();
			it_16["LimitPropNum"] = reader.getInt();
			it_16["ItemType"] = reader.getInt();
			it_16["Currency"] = reader.getInt();
			it_16["MoneyNumber"] = reader.getInt();
			it_16["Quality"] = reader.getInt();
			reader.recordEnd();
			chr_16[j] = it_16;
		}
		actionResult["AddItemList"] = chr_16;
		// The third list comes last. Each record pairs an item id with an amount as two 32-bit
		// integers.
		int length_26 = reader.getInt();
		ActionResult[] chr_26 = new ActionResult[length_26];
		for (int j = 0; j < length_26; j ++)
		{
			ActionResult it_26 = new ActionResult();
			reader.recordBegin();
			it_26["RealAddItemID"] = reader.getInt();
			it_26["RealAddItemNum"] = reader.getInt();
			reader.recordEnd();
			chr_26[j] = it_26;
		}
		actionResult["PropList"] = chr_26;
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1236_[坐骑装备_免费飞行次数]
/// </summary>
public class Action1236 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1236_[坐骑装备_免费飞行次数]
	/// </summary>
	public Action1236() : base(1236)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The whole reply is one 16-bit value.
		actionResult["FlyTimes"] = reader.getShort();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1239_婚礼现场_语音索要礼花
/// </summary>
public class Action1239 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1239_婚礼现场_语音索要礼花
	/// </summary>
	public Action1239() : base(1239)
	{
		// MarryDec.OnVoiceLihua is assigned as Callback for this action.
		Callback = MarryDec.OnVoiceLihua;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		int roleId = reader.getInt();
		actionResult = new ActionResult();
		// After the first 32-bit value, four more are stored: MapId, TypeValue, X and Y.
		actionResult["MapId"] = reader.getInt();
		actionResult["TypeValue"] = reader.getInt();
		actionResult["X"] = reader.getInt();
		actionResult["Y"] = reader.getInt();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1240_使用一粒土壤
/// </summary>
public class Action1240 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1240_使用一粒土壤
	/// </summary>
	public Action1240() : base(1240)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The request is only the item UUID string, which BinaryWriter writes with a length
		// prefix.
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<string>("itemUUID"));
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["ItemUUID"] = reader.readString();
		actionResult["FreePropNum"] = reader.getInt();
		actionResult["LimitPropNum"] = reader.getInt();
		// SeedID sits between the item counts and the land list. The land records here are
		// int-counted and bracketed by recordBegin and recordEnd, unlike the byte-counted land
		// list of Action1225.
		actionResult["SeedID"] = reader.getInt();
		int length_5 = reader.getInt();
		ActionResult[] chr_5 = new ActionResult[length_5];
		for (int j = 0; j < length_5; j ++)
		{
			ActionResult it_5 = new ActionResult();
			reader.recordBegin();
			it_5["LandID"] = reader.getInt();
			it_5["Status"] = reader.getInt();
			it_5["SeedID"] = reader.getInt();
			it_5["MatureLeftTime"] = reader.getInt();
			reader.recordEnd();
			chr_5[j] = it_5;
		}
		actionResult["LandList"] = chr_5;
		actionResult["HomeLevel"] = reader.getInt();
		actionResult["HomeExp"] = reader.getInt();
		actionResult["HomeLevelUpExp"] = reader.getInt();
		actionResult["GetHomeExp"] = reader.getInt();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1241_邀请对弈
/// </summary>
public class Action1241 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1241_邀请对弈
	/// </summary>
	public Action1241() : base(1241)
	{
		// ChessDec.OnRecInviteChess is assigned as Callback.
		Callback = ChessDec.OnRecInviteChess;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// The invited role id is written as an unsigned 32-bit value, taking 4 bytes.
			bw.Write(actionParam.Get<uint>("roleId"));
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// RoleId is decoded as unsigned, the same type the request sends, and the name string
		// follows it.
		actionResult["RoleId"] = reader.getUInt();
		actionResult["RoleName"] = reader.readString();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1242_邀请对弈-回应
/// </summary>
public class Action1242 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1242_邀请对弈-回应
	/// </summary>
	public Action1242() : base(1242)
	{
		// ChessDec.OnRefused is assigned as Callback.
		Callback = ChessDec.OnRefused;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<uint>("roleId"));
			// agree is one byte after the 4-byte role id, so the block's values always total 5
			// bytes.
			bw.Write(actionParam.Get<Byte>("agree"));
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		// DecodePackage reads nothing for this action, so actionResult is never assigned and this
		// returns null.
		return actionResult;
	}
}

/// <summary>
///  Action1243_开始对弈(双方)
/// </summary>
public class Action1243 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1243_开始对弈(双方)
	/// </summary>
	public Action1243() : base(1243)
	{
		// ChessDec.OnStartChess is assigned as Callback, and the request sends nothing.
		Callback = ChessDec.OnStartChess;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The two names are read in order: the red side first, then the black side.
		actionResult["RedName"] = reader.readString();
		actionResult["BlackName"] = reader.readString();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1244_移动棋子
/// </summary>
public class Action1244 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1244_移动棋子
	/// </summary>
	public Action1244() : base(1244)
	{
		Callback = ChessDec.OnMoveChess;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// A move is sent as four bytes in order: source x, source y, destination x,
			// destination y. The byte type limits each coordinate to 0 through 255.
			bw.Write(actionParam.Get<Byte>("sx"));
			bw.Write(actionParam.Get<Byte>("sy"));
			bw.Write(actionParam.Get<Byte>("dx"));
			bw.Write(actionParam.Get<Byte>("dy"));
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The reply returns the four coordinates in the same order the request writes them.
		actionResult["sx"] = reader.getByte();
		actionResult["sy"] = reader.getByte();
		actionResult["dx"] = reader.getByte();
		actionResult["dy"] = reader.getByte();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1245_对弈结束
/// </summary>
public class Action1245 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1245_对弈结束
	/// </summary>
	public Action1245() : base(1245)
	{
		// ChessDec.OnChessGameOver is assigned as Callback.
		Callback = ChessDec.OnChessGameOver;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// IsRedWin is stored as the raw byte, not turned into a bool as Agree is in Action1302.
		actionResult["IsRedWin"] = reader.getByte();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1246_宝石镶嵌
/// </summary>
public class Action1246 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1246_宝石镶嵌
	/// </summary>
	public Action1246() : base(1246)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The named fields ID, Type and Cipher are always written. Ccount and Clength follow only
		// when Type is not 2.
		writer.writeInt32("ID", actionParam.Get<int>("ID"));
		byte bytes = actionParam.Get<Byte>("Type");
		writer.writeByte("Type", bytes);
		writer.writeString("Cipher", actionParam.Get<string>("Cipher"));
		// With Type 1 the request sends ID, Type, Cipher, Ccount and Clength. With Type 2 it
		// returns here after Cipher, so Ccount and Clength are never looked up in actionParam.
		if (bytes == 2)
		{
			return;
		}
		// Ccount goes before Clength, and each is one byte.
		writer.writeByte("Ccount", actionParam.Get<Byte>("Ccount"));
		writer.writeByte("Clength", actionParam.Get<Byte>("Clength"));
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The reply is three 32-bit integers: an item id and two remaining counts.
		actionResult["ItemID"] = reader.getInt();
		actionResult["FreePropNum"] = reader.getInt();
		actionResult["LimitPropNum"] = reader.getInt();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1247_装备铭刻
/// </summary>
public class Action1247 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1247_装备铭刻
	/// </summary>
	public Action1247() : base(1247)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The item id is sent as a named 32-bit field and the text as a named string.
		writer.writeInt32("ID", actionParam.Get<int>("ID"));
		writer.writeString("Content", actionParam.Get<string>("Content"));
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// Unlike Action1246, this reply names the item by a UUID string rather than an integer id.
		actionResult["ItemUUID"] = reader.readString();
		actionResult["FreePropNum"] = reader.getInt();
		actionResult["LimitPropNum"] = reader.getInt();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1248_对弈阶段
/// </summary>
public class Action1248 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1248_对弈阶段
	/// </summary>
	public Action1248() : base(1248)
	{
		// ChessDec.OnPhaseChess is assigned as Callback.
		Callback = ChessDec.OnPhaseChess;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["RedName"] = reader.readString();
		actionResult["BlackName"] = reader.readString();
		// IsRedRound and Time are single bytes, read after the two names and before the board.
		actionResult["IsRedRound"] = reader.getByte();
		actionResult["Time"] = reader.getByte();
		// The board is 32 bytes read row by row: the outer loop n runs over 4 rows and the inner
		// loop m over 8 columns.
		for (int n = 0; n < 4; n ++)
		{
			for (int m = 0; m < 8; m ++)
			{
				// The int + string + int expression builds a string key. The 9th byte read (n = 1,
				// m = 0) goes under "0_1", and the last one (n = 3, m = 7) under "7_3".
				actionResult[m + "_" + n] = reader.getByte();
			}
		}
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1251_获取下注服务器
/// </summary>
public class Action1251 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1251_获取下注服务器
	/// </summary>
	public Action1251() : base(1251)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// As in Action1234, the delegate writes no values.
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The reply is a host string and a port read as an unsigned 16-bit value, 0 through 65535.
		actionResult["Ip"] = reader.readString();
		actionResult["Port"] = reader.getUShort();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1252_获取云出轿车游戏服务器
/// </summary>
public class Action1252 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1252_获取云出轿车游戏服务器
	/// </summary>
	public Action1252() : base(1252)
	{
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// This uses the same request and reply layout as Action1251, with no callback. Only the
		// action id tells them apart.
		actionResult["Ip"] = reader.readString();
		actionResult["Port"] = reader.getUShort();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1261_邀请摇色子
/// </summary>
public class Action1261 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1261_邀请摇色子
	/// </summary>
	public Action1261() : base(1261)
	{
		// DiceDec.OnRecInviteDice is assigned as Callback. The request and reply match the chess
		// invite of Action1241.
		Callback = DiceDec.OnRecInviteDice;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// The invited role id is written as 4 bytes, as unsigned.
			bw.Write(actionParam.Get<uint>("roleId"));
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The id is read as unsigned, then the name.
		actionResult["RoleId"] = reader.getUInt();
		actionResult["RoleName"] = reader.readString();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1262_邀请摇色子-回应
/// </summary>
public class Action1262 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1262_邀请摇色子-回应
	/// </summary>
	public Action1262() : base(1262)
	{
		// DiceDec.OnRefused is assigned as Callback.
		Callback = DiceDec.OnRefused;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<uint>("roleId"));
			// agree follows the role id as one byte.
			bw.Write(actionParam.Get<Byte>("agree"));
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		// DecodePackage reads nothing here, so actionResult stays null and this returns null.
		return actionResult;
	}
}

/// <summary>
///  Action1263_开始摇色子(双方)
/// </summary>
public class Action1263 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1263_开始摇色子(双方)
	/// </summary>
	public Action1263() : base(1263)
	{
		Callback = DiceDec.OnStartDice;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// TargetName comes before TargetId, which is read as a signed 32-bit value, unlike the
		// unsigned ids of the invite replies. Then imRed and n1 to n3 follow, one byte each.
		actionResult["TargetName"] = reader.readString();
		actionResult["TargetId"] = reader.getInt();
		actionResult["imRed"] = reader.getByte();
		actionResult["n1"] = reader.getByte();
		actionResult["n2"] = reader.getByte();
		actionResult["n3"] = reader.getByte();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1264_选择方向
/// </summary>
public class Action1264 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1264_选择方向
	/// </summary>
	public Action1264() : base(1264)
	{
		// DiceDec.OnSelect is assigned as Callback.
		Callback = DiceDec.OnSelect;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// n is written before m, each as one byte.
			bw.Write(actionParam.Get<Byte>("n"));
			bw.Write(actionParam.Get<Byte>("m"));
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		// The reply puts isRed first, then n and m in the same order the request sends them.
		actionResult = new ActionResult();
		actionResult["isRed"] = reader.getByte();
		actionResult["n"] = reader.getByte();
		actionResult["m"] = reader.getByte();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1265_摇色子结束
/// </summary>
public class Action1265 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1265_摇色子结束
	/// </summary>
	public Action1265() : base(1265)
	{
		// DiceDec.OnDiceGameOver is assigned as Callback.
		Callback = DiceDec.OnDiceGameOver;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// win is one byte followed by the three bytes n1 to n3, the same trio Action1263 carries.
		actionResult["win"] = reader.getByte();
		actionResult["n1"] = reader.getByte();
		actionResult["n2"] = reader.getByte();
		actionResult["n3"] = reader.getByte();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1301_想要当学徒
/// </summary>
public class Action1301 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1301_想要当学徒
	/// </summary>
	public Action1301() : base(1301)
	{
		// += combines OnWantTeacher with any delegate Callback already holds instead of replacing
		// it, unlike the = assignments in the other constructors here.
		Callback += TeacherDec.OnWantTeacher;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// PupilId is an unsigned 32-bit value followed by the pupil's name string.
		actionResult["PupilId"] = reader.getUInt();
		actionResult["PupilName"] = reader.readString();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

/// <summary>
///  Action1302_师傅确认请求
/// </summary>
public class Action1302 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	///  Action1302_师傅确认请求
	/// </summary>
	public Action1302() : base(1302)
	{
		// This is also added with +=, so an earlier handler on Callback stays attached.
		Callback += TeacherDec.OnResponse;
	}

	/// <summary>
	///  发包参数
	/// </summary>
	/// <param name="writer"></param>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// BinaryWriter writes the bool as one byte, 1 for true and 0 for false, after the
			// 4-byte pupil id.
			bw.Write(actionParam.Get<uint>("pupilRoleId"));
			bw.Write(actionParam.Get<bool>("agree"));
		});
	}

	/// <summary>
	///  解析返回包
	/// </summary>
	/// <param name="reader"></param>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The reply names both sides, teacher id and name and then pupil id and name, with each id
		// unsigned 32-bit.
		actionResult["TeacherId"] = reader.getUInt();
		actionResult["TeacherName"] = reader.readString();
		actionResult["PupilId"] = reader.getUInt();
		actionResult["PupilName"] = reader.readString();
		// Any nonzero byte becomes true and only 0 becomes false. A byte of 2, for example, is
		// stored as true.
		actionResult["Agree"] = reader.getByte() == 0 ? false : true;
		actionResult["TeacherPupilTitle"] = reader.readString();
	}

	/// <summary>
	///  获取动作请求返回数据
	/// </summary>
	/// <returns>动作请求返回数据</returns>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
