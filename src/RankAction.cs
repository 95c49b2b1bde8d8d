/// <summary>
/// Decodes paged leaderboard replies. Every class in this file sends onePageRowCount and pageIdx as
/// the named ints OnePageRowCount and PageIdx. Each reads back those two values, TotalPageCount and
/// a counted list stored under RankList. Only the fields inside each list record differ between
/// classes, and each record is bracketed by recordBegin and recordEnd. DecodePackage builds a fresh
/// ActionResult that GetResponseData returns, the base value is the hex form of each class's
/// numeric suffix, and none of these classes sets a Callback.
/// </summary>
public class Action1113 : GameAction
{
	public Action1113()
		: base(0x459)
	{

	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Both values come from actionParam under lower-camel keys and go out as named ints, the
		// same pair in the same order for every rank request here.
		writer.writeInt32("OnePageRowCount",actionParam.Get<int>("onePageRowCount"));
		writer.writeInt32("PageIdx",actionParam.Get<int>("pageIdx"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		// The page size and index stored in the result are read from the reply, not copied from
		// actionParam, so they hold what came back.
		this.actionResult["OnePageRowCount"] = reader.getInt();
		this.actionResult["PageIdx"] = reader.getInt();
		this.actionResult["TotalPageCount"] = reader.getInt();
		// A count of zero leaves RankList as an empty array rather than an absent key.
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			// Each row holds a RoleId int, a RoleName string, then two weekly ints, ScoreWeek and
			// BingoCountWeek.
			actionResult["RoleId"] = reader.getInt();
			actionResult["RoleName"] = reader.readString();
			actionResult["ScoreWeek"] = reader.getInt();
			actionResult["BingoCountWeek"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["RankList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

/// <summary>
/// Same paging request and header as Action1113. Each row holds RoleId, RoleName, then two ints,
/// TotalTrainingLv followed by TotalTrainingExp.
/// </summary>
public class Action1114 : GameAction
{
	public Action1114()
		: base(0x45a)
	{

	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("OnePageRowCount",actionParam.Get<int>("onePageRowCount"));
		writer.writeInt32("PageIdx",actionParam.Get<int>("pageIdx"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["OnePageRowCount"] = reader.getInt();
		this.actionResult["PageIdx"] = reader.getInt();
		this.actionResult["TotalPageCount"] = reader.getInt();
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["RoleId"] = reader.getInt();
			actionResult["RoleName"] = reader.readString();
			actionResult["TotalTrainingLv"] = reader.getInt();
			actionResult["TotalTrainingExp"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["RankList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

/// <summary>
/// Rows carry a single int after the name, TotalRefineLv, so each record is one field shorter than
/// Action1113's.
/// </summary>
public class Action1115 : GameAction
{
	public Action1115()
		: base(0x45b)
	{

	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("OnePageRowCount",actionParam.Get<int>("onePageRowCount"));
		writer.writeInt32("PageIdx",actionParam.Get<int>("pageIdx"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["OnePageRowCount"] = reader.getInt();
		this.actionResult["PageIdx"] = reader.getInt();
		this.actionResult["TotalPageCount"] = reader.getInt();
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["RoleId"] = reader.getInt();
			actionResult["RoleName"] = reader.readString();
			actionResult["TotalRefineLv"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["RankList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

/// <summary>
/// Laid out like Action1115, except the single int after the name is stored as TotalInlayLv.
/// </summary>
public class Action1116 : GameAction
{
	public Action1116()
		: base(0x45c)
	{

	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("OnePageRowCount",actionParam.Get<int>("onePageRowCount"));
		writer.writeInt32("PageIdx",actionParam.Get<int>("pageIdx"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["OnePageRowCount"] = reader.getInt();
		this.actionResult["PageIdx"] = reader.getInt();
		this.actionResult["TotalPageCount"] = reader.getInt();
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["RoleId"] = reader.getInt();
			actionResult["RoleName"] = reader.readString();
			actionResult["TotalInlayLv"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["RankList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

/// <summary>
/// Rows read two strings in a row, RoleName then FactionName, before the TotalContribute int.
/// Because both are strings, swapping those two reads would mislabel the names without shifting
/// later fields.
/// </summary>
public class Action1117 : GameAction
{
	public Action1117()
		: base(0x45d)
	{

	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("OnePageRowCount",actionParam.Get<int>("onePageRowCount"));
		writer.writeInt32("PageIdx",actionParam.Get<int>("pageIdx"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["OnePageRowCount"] = reader.getInt();
		this.actionResult["PageIdx"] = reader.getInt();
		this.actionResult["TotalPageCount"] = reader.getInt();
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["RoleId"] = reader.getInt();
			actionResult["RoleName"] = reader.readString();
			// This second string sits between RoleName and TotalContribute.
			actionResult["FactionName"] = reader.readString();
			actionResult["TotalContribute"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["RankList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1118 : GameAction
{
	public Action1118()
		: base(0x45e)
	{

	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("OnePageRowCount",actionParam.Get<int>("onePageRowCount"));
		writer.writeInt32("PageIdx",actionParam.Get<int>("pageIdx"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["OnePageRowCount"] = reader.getInt();
		this.actionResult["PageIdx"] = reader.getInt();
		this.actionResult["TotalPageCount"] = reader.getInt();
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["RoleId"] = reader.getInt();
			actionResult["RoleName"] = reader.readString();
			// Part is read as an unsigned short, the only ushort among the rank rows in this file,
			// so its stored value is a ushort rather than an int.
			actionResult["Part"] = reader.getUShort();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["RankList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1119 : GameAction
{
	public Action1119()
		: base(0x45f)
	{

	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("OnePageRowCount",actionParam.Get<int>("onePageRowCount"));
		writer.writeInt32("PageIdx",actionParam.Get<int>("pageIdx"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["OnePageRowCount"] = reader.getInt();
		this.actionResult["PageIdx"] = reader.getInt();
		this.actionResult["TotalPageCount"] = reader.getInt();
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["RoleId"] = reader.getInt();
			actionResult["RoleName"] = reader.readString();
			// HomeLevel is read as a single byte here, while the HomeAction replies read HomeLevel
			// as an int, so consumers see different stored types under the same key.
			actionResult["HomeLevel"] = reader.getByte();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["RankList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

/// <summary>
/// Rows have no RoleId. Each holds two strings, HusbandName first and WifeName second, then the
/// Honey int.
/// </summary>
public class Action1120 : GameAction
{
	public Action1120()
		: base(0x460)
	{

	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("OnePageRowCount",actionParam.Get<int>("onePageRowCount"));
		writer.writeInt32("PageIdx",actionParam.Get<int>("pageIdx"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["OnePageRowCount"] = reader.getInt();
		this.actionResult["PageIdx"] = reader.getInt();
		this.actionResult["TotalPageCount"] = reader.getInt();
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["HusbandName"] = reader.readString();
			actionResult["WifeName"] = reader.readString();
			actionResult["Honey"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["RankList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

/// <summary>
/// Rows start with a UserName string instead of RoleId and RoleName, followed by two byte-sized
/// values, BossSche then TotalSche.
/// </summary>
public class Action1121 : GameAction
{
	public Action1121()
		: base(0x461)
	{

	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("OnePageRowCount",actionParam.Get<int>("onePageRowCount"));
		writer.writeInt32("PageIdx",actionParam.Get<int>("pageIdx"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["OnePageRowCount"] = reader.getInt();
		this.actionResult["PageIdx"] = reader.getInt();
		this.actionResult["TotalPageCount"] = reader.getInt();
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["UserName"] = reader.readString();
			// Both values are single bytes, so each stored value is a byte rather than an int.
			actionResult["BossSche"] = reader.getByte();
			actionResult["TotalSche"] = reader.getByte();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["RankList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

/// <summary>
/// Rows hold RoleId, RoleName, then RoleLv and Power, both read as ints.
/// </summary>
public class Action1122 : GameAction
{
	public Action1122()
		: base(0x462)
	{

	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("OnePageRowCount",actionParam.Get<int>("onePageRowCount"));
		writer.writeInt32("PageIdx",actionParam.Get<int>("pageIdx"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["OnePageRowCount"] = reader.getInt();
		this.actionResult["PageIdx"] = reader.getInt();
		this.actionResult["TotalPageCount"] = reader.getInt();
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["RoleId"] = reader.getInt();
			actionResult["RoleName"] = reader.readString();
			actionResult["RoleLv"] = reader.getInt();
			actionResult["Power"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["RankList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}
