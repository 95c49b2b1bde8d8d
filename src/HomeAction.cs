/*
 * Defines GameAction subclasses, each pairing a request encoder with a response decoder for land,
 * seed and home-experience operations. SendParameter copies values out of ActionParam into the
 * outgoing writer. It writes them either as named int or string fields through the NetWriter, or
 * as raw bytes through WriteBinary and a BinaryWriter. DecodePackage then reads the reply strictly
 * in order into a fresh ActionResult held in the actionResult field, and GetResponseData returns
 * that same object. Several classes decode the same four-int land block and four-int experience
 * block, and some constructors also set Callback to a HomeLogicDec handler that takes an
 * ActionResult.
 */
using System;
using System.IO;

public class Action1208 : GameAction
{
	/// <summary>
	/// 0x4b8 is 1208 in decimal. Every class in this file passes the hex form of its own numeric
	/// suffix to the GameAction base, so 0x4b9 goes with Action1209 and so on up to 0x4c2 for
	/// Action1218.
	/// </summary>
	public Action1208() : base(0x4b8)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The BinaryWriter delegate is empty, so no request fields are taken from actionParam for
		// this action.
		this.WriteBinary(writer, delegate(BinaryWriter bw)
		{
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		// Reads must follow the reply's layout exactly: three ints, a counted list, then two ints.
		// Moving any read shifts every later value onto the wrong key.
		this.actionResult = new ActionResult();
		this.actionResult["TotalLandNum"] = reader.getInt();
		this.actionResult["NextNewLandOpenLV"] = reader.getInt();
		this.actionResult["NextNewLandOpenHomeCoin"] = reader.getInt();
		// The count sizes the array. With a count of zero the loop is skipped and Children_1 holds
		// an empty array, and HomeLevel and HomeExp are still read after it.
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			// recordBegin and recordEnd bracket each element's four ints, so each list entry is
			// read as one record between them.
			reader.recordBegin();
			actionResult["LandID"] = reader.getInt();
			actionResult["Status"] = reader.getInt();
			actionResult["SeedID"] = reader.getInt();
			actionResult["MatureLeftTime"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["Children_1"] = array;
		this.actionResult["HomeLevel"] = reader.getInt();
		this.actionResult["HomeExp"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	/// <summary>
	/// Replaced by a new instance on each DecodePackage call; until the first call it keeps the
	/// default null, which is what GetResponseData would return.
	/// </summary>
	private ActionResult actionResult;
}

public class Action1209 : GameAction
{
	public Action1209() : base(0x4b9)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The ActionParam key is lower-camel landID while the wire field name is LandID; the two
		// spellings must not be swapped.
		writer.writeInt32("LandID", actionParam.Get<int>("landID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		// The reply opens with HomeCoin and the three land-count fields, then carries a single
		// land's LandID, Status, SeedID and MatureLeftTime as flat ints instead of a counted list
		// as in Action1208.
		this.actionResult = new ActionResult();
		this.actionResult["HomeCoin"] = reader.getInt();
		this.actionResult["TotalLandNum"] = reader.getInt();
		this.actionResult["NextNewLandOpenLV"] = reader.getInt();
		this.actionResult["NextNewLandOpenHomeCoin"] = reader.getInt();
		this.actionResult["LandID"] = reader.getInt();
		this.actionResult["Status"] = reader.getInt();
		this.actionResult["SeedID"] = reader.getInt();
		this.actionResult["MatureLeftTime"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1210 : GameAction
{
	public Action1210() : base(0x4ba)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Writes raw bytes, not named fields. BinaryWriter.Write(string) emits a length-prefixed
		// UTF-8 string, then Write(int) emits four little-endian bytes, so this order fixes the
		// layout as UUID first, then land id.
		this.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<string>("itemUUID"));
			bw.Write(actionParam.Get<int>("landID"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		// The reply echoes the item UUID with its two counts, then the four land ints, then four
		// experience ints: HomeLevel, HomeExp, HomeLevelUpExp and GetHomeExp.
		this.actionResult = new ActionResult();
		this.actionResult["ItemUUID"] = reader.readString();
		this.actionResult["FreePropNum"] = reader.getInt();
		this.actionResult["LimitPropNum"] = reader.getInt();
		this.actionResult["LandID"] = reader.getInt();
		this.actionResult["Status"] = reader.getInt();
		this.actionResult["SeedID"] = reader.getInt();
		this.actionResult["MatureLeftTime"] = reader.getInt();
		this.actionResult["HomeLevel"] = reader.getInt();
		this.actionResult["HomeExp"] = reader.getInt();
		this.actionResult["HomeLevelUpExp"] = reader.getInt();
		this.actionResult["GetHomeExp"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1211 : GameAction
{
	public Action1211() : base(0x4bb)
	{
		// OnLandWater is also the handler of Action1215. Both classes decode the same four
		// experience ints, so the handler receives the same keys from either.
		this.Callback = new System.Action<ActionResult>(HomeLogicDec.OnLandWater);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		this.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// Write(int) puts the land id out as four raw bytes with no field name, unlike the
			// writeInt32 calls in the other classes.
			bw.Write(actionParam.Get<int>("landID"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["HomeLevel"] = reader.getInt();
		this.actionResult["HomeExp"] = reader.getInt();
		this.actionResult["HomeLevelUpExp"] = reader.getInt();
		this.actionResult["GetHomeExp"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1212 : GameAction
{
	public Action1212() : base(0x4bc)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends the same UUID and land id as Action1210, but as named fields through the NetWriter
		// instead of raw BinaryWriter bytes.
		writer.writeString("ItemUUID", actionParam.Get<string>("itemUUID"));
		writer.writeInt32("LandID", actionParam.Get<int>("landID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		// Same layout as Action1210's reply, with one more trailing int, ReduceTime, read last.
		this.actionResult = new ActionResult();
		this.actionResult["ItemUUID"] = reader.readString();
		this.actionResult["FreePropNum"] = reader.getInt();
		this.actionResult["LimitPropNum"] = reader.getInt();
		this.actionResult["LandID"] = reader.getInt();
		this.actionResult["Status"] = reader.getInt();
		this.actionResult["SeedID"] = reader.getInt();
		this.actionResult["MatureLeftTime"] = reader.getInt();
		this.actionResult["HomeLevel"] = reader.getInt();
		this.actionResult["HomeExp"] = reader.getInt();
		this.actionResult["HomeLevelUpExp"] = reader.getInt();
		this.actionResult["GetHomeExp"] = reader.getInt();
		this.actionResult["ReduceTime"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1213 : GameAction
{
	public Action1213() : base(0x4bd)
	{
		// OnLandPick is shared with Action1216, whose reply is read field for field the same way
		// as this one.
		this.Callback = new System.Action<ActionResult>(HomeLogicDec.OnLandPick);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("LandID", actionParam.Get<int>("landID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["LandID"] = reader.getInt();
		this.actionResult["Status"] = reader.getInt();
		this.actionResult["SeedID"] = reader.getInt();
		this.actionResult["MatureLeftTime"] = reader.getInt();
		this.actionResult["HomeLevel"] = reader.getInt();
		this.actionResult["HomeExp"] = reader.getInt();
		this.actionResult["HomeLevelUpExp"] = reader.getInt();
		this.actionResult["GetHomeExp"] = reader.getInt();
		// After the eight land and experience ints, this count sizes AddItemList. Each element is
		// a string followed by seven ints, bracketed by recordBegin and recordEnd.
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["NewItemUUID"] = reader.readString();
			actionResult["NewItemId"] = reader.getInt();
			actionResult["FreePropNum"] = reader.getInt();
			actionResult["LimitPropNum"] = reader.getInt();
			actionResult["ItemType"] = reader.getInt();
			actionResult["Currency"] = reader.getInt();
			actionResult["MoneyNumber"] = reader.getInt();
			actionResult["Quality"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["AddItemList"] = array;
		// These four ints come after the last list element, so every element must be read in full
		// before them.
		this.actionResult["RealAddItemID"] = reader.getInt();
		this.actionResult["RealAddItemNum"] = reader.getInt();
		this.actionResult["RealAddRandomItemID"] = reader.getInt();
		this.actionResult["RealAddRandomItemNum"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1214 : GameAction
{
	public Action1214() : base(0x4be)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("LandID", actionParam.Get<int>("landID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		// Decodes only the land block and the experience block, with no item list, and sets no
		// Callback.
		this.actionResult["LandID"] = reader.getInt();
		this.actionResult["Status"] = reader.getInt();
		this.actionResult["SeedID"] = reader.getInt();
		this.actionResult["MatureLeftTime"] = reader.getInt();
		this.actionResult["HomeLevel"] = reader.getInt();
		this.actionResult["HomeExp"] = reader.getInt();
		this.actionResult["HomeLevelUpExp"] = reader.getInt();
		this.actionResult["GetHomeExp"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1215 : GameAction
{
	public Action1215() : base(0x4bf)
	{
		// Uses the same OnLandWater handler as Action1211, and its reply has the same four
		// experience ints.
		this.Callback = new System.Action<ActionResult>(HomeLogicDec.OnLandWater);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends the same LandID as Action1211 plus a RoleId from actionParam's roleId, both as
		// named int fields.
		writer.writeInt32("LandID", actionParam.Get<int>("landID"));
		writer.writeInt32("RoleId", actionParam.Get<int>("roleId"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["HomeLevel"] = reader.getInt();
		this.actionResult["HomeExp"] = reader.getInt();
		this.actionResult["HomeLevelUpExp"] = reader.getInt();
		this.actionResult["GetHomeExp"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1216 : GameAction
{
	public Action1216() : base(0x4c0)
	{
		this.Callback = new System.Action<ActionResult>(HomeLogicDec.OnLandPick);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("LandID", actionParam.Get<int>("landID"));
		// Sends the land id plus friendRoleId as named ints. The reply is decoded exactly as in
		// Action1213, list and trailing ints included.
		writer.writeInt32("FriendRoleId", actionParam.Get<int>("friendRoleId"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["LandID"] = reader.getInt();
		this.actionResult["Status"] = reader.getInt();
		this.actionResult["SeedID"] = reader.getInt();
		this.actionResult["MatureLeftTime"] = reader.getInt();
		this.actionResult["HomeLevel"] = reader.getInt();
		this.actionResult["HomeExp"] = reader.getInt();
		this.actionResult["HomeLevelUpExp"] = reader.getInt();
		this.actionResult["GetHomeExp"] = reader.getInt();
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["NewItemUUID"] = reader.readString();
			actionResult["NewItemId"] = reader.getInt();
			actionResult["FreePropNum"] = reader.getInt();
			actionResult["LimitPropNum"] = reader.getInt();
			actionResult["ItemType"] = reader.getInt();
			actionResult["Currency"] = reader.getInt();
			actionResult["MoneyNumber"] = reader.getInt();
			actionResult["Quality"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["AddItemList"] = array;
		this.actionResult["RealAddItemID"] = reader.getInt();
		this.actionResult["RealAddItemNum"] = reader.getInt();
		this.actionResult["RealAddRandomItemID"] = reader.getInt();
		this.actionResult["RealAddRandomItemNum"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1217 : GameAction
{
	public Action1217() : base(0x4c1)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends homeName as a named string. The reply echoes HomeName as a string and then one int
		// stored as CurLingshi.
		writer.writeString("HomeName", actionParam.Get<string>("homeName"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["HomeName"] = reader.readString();
		this.actionResult["CurLingshi"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1218 : GameAction
{
	public Action1218() : base(0x4c2)
	{
		// The reply holds only the four experience ints, and the OnGetHomeExp handler is given a
		// delegate taking the decoded ActionResult.
		this.Callback = new System.Action<ActionResult>(HomeLogicDec.OnGetHomeExp);
	}

	/// <summary>
	/// Writes nothing, so this request carries no parameters from actionParam.
	/// </summary>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["HomeLevel"] = reader.getInt();
		this.actionResult["HomeExp"] = reader.getInt();
		this.actionResult["HomeLevelUpExp"] = reader.getInt();
		this.actionResult["GetHomeExp"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}
