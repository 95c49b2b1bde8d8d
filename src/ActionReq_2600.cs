/*
 * Builds the client side of a block of numbered request/reply exchanges. Each class passes its
 * number to GameAction and writes its request fields in SendParameter. Its DecodePackage rebuilds
 * the reply as an ActionResult keyed by field name, and GetResponseData returns that result.
 * Requests go out either field by field through the NetWriter or as one body built with a
 * BinaryWriter inside WriteBinary. Replies are read positionally, so each DecodePackage must read
 * values in exactly the order and width the server sends them. Some constructors also register a
 * PetDec handler as the base Callback.
 */
using System;

/// <summary>
/// Sends an identifier string and a type byte. Decodes a flat reply of fourteen ints, then an
/// identifier string, then one more int.
/// </summary>
public class Action2603 : GameAction
{
	/// <summary>
	/// Holds null until DecodePackage runs. Each decode assigns a new ActionResult, so a caller
	/// holding an earlier result keeps the old values.
	/// </summary>
	private ActionResult actionResult;

	public Action2603()
		: base(2603u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The ActionParam key is spelled "uUID" while the written field name is "UUID". Callers
		// must fill the key exactly as spelled here.
		writer.writeString("UUID", actionParam.Get<string>("uUID"));
		writer.writeByte("Type", actionParam.Get<byte>("Type"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// Reads are positional, so the key names only label the values. Swapping two reads
		// silently swaps their values, and inserting one shifts every later field.
		actionResult["Power"] = reader.getInt();
		actionResult["Lingli"] = reader.getInt();
		actionResult["Xueqi"] = reader.getInt();
		actionResult["Zhenqi"] = reader.getInt();
		actionResult["Speed"] = reader.getInt();
		actionResult["LingliGift"] = reader.getInt();
		actionResult["LingliGiftMax"] = reader.getInt();
		actionResult["XueqiGift"] = reader.getInt();
		actionResult["XueqiGiftMax"] = reader.getInt();
		actionResult["SpeedGift"] = reader.getInt();
		actionResult["SpeedGiftMax"] = reader.getInt();
		actionResult["PetId"] = reader.getInt();
		actionResult["ItemLimitNum"] = reader.getInt();
		actionResult["ItemNum"] = reader.getInt();
		// This string sits between int fields. Moving or dropping this read misaligns ItemID and
		// anything the server appends after it.
		actionResult["UUID"] = reader.readString();
		actionResult["ItemID"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2604 : GameAction
{
	private ActionResult actionResult;

	public Action2604()
		: base(2604u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("UUID", actionParam.Get<string>("uUID"));
		// Unlike Action2603's Type byte, giftType is written as a 32-bit int.
		writer.writeInt32("giftType", actionParam.Get<int>("giftType"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["ItemLimitNum"] = reader.getInt();
		actionResult["ItemNum"] = reader.getInt();
		actionResult["potentialNum"] = reader.getInt();
		actionResult["ItemID"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2605 : GameAction
{
	private ActionResult actionResult;

	public Action2605()
		: base(2605u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("UUID", actionParam.Get<string>("uUID"));
		writer.writeString("bankCode", actionParam.Get<string>("bankCode"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// In this reply the item identifier string comes first and is followed by four ints.
		actionResult["ItemUUID"] = reader.readString();
		actionResult["ItemID"] = reader.getInt();
		actionResult["AddValue"] = reader.getInt();
		actionResult["FreePropNum"] = reader.getInt();
		actionResult["LimitPropNum"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2606 : GameAction
{
	private ActionResult actionResult;

	public Action2606()
		: base(2606u)
	{
		// Registers PetDec.OnIsBattle as this action's base Callback. The only decoded value it
		// can see is the boolean "state".
		base.Callback = PetDec.OnIsBattle;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("UUID", actionParam.Get<string>("uUID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// Any nonzero byte becomes true: 1 or 255 give true, and only 0 gives false.
		actionResult["state"] = ((reader.getByte() != 0) ? true : false);
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2607 : GameAction
{
	private ActionResult actionResult;

	public Action2607()
		: base(2607u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// BinaryWriter.Write(string) emits a length prefix before the characters. The two
		// identifiers therefore follow each other in the body, and each carries its own prefix.
		WriteBinary(writer, delegate(System.IO.BinaryWriter bw)
		{
			bw.Write(actionParam.Get<string>("uUID"));
			bw.Write(actionParam.Get<string>("itemUUID"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Level"] = reader.getInt();
		actionResult["Exp"] = reader.getInt();
		actionResult["ItemUUID"] = reader.readString();
		actionResult["ItemNum"] = reader.getInt();
		actionResult["ItemLimitNum"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2608 : GameAction
{
	private ActionResult actionResult;

	public Action2608()
		: base(2608u)
	{
		base.Callback = PetDec.OnExtendPet;
	}

	/// <summary>
	/// Writes nothing, so the request consists of the action number alone.
	/// </summary>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["LimitNum"] = reader.getInt();
		actionResult["XianStone"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

public class Action2609 : GameAction
{
	private ActionResult actionResult;

	public Action2609()
		: base(2609u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("petUUID", actionParam.Get<string>("petUUID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The entry count is a 32-bit int. A negative value makes the array allocation throw
		// OverflowException. Zero leaves an empty array under Children_1.
		int count = reader.getInt();
		ActionResult[] entries = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult entry = new ActionResult();
			// Each entry is bracketed by recordBegin and recordEnd. Inner items open and close
			// their own pair inside it, and every inner pair closes before the outer recordEnd.
			reader.recordBegin();
			entry["EquipID"] = reader.getInt();
			// The six stats are read as shorts and the two levels as single bytes. These widths
			// must match the server's, or every later read in the entry drifts.
			entry["Dexterity"] = reader.getShort();
			entry["HP"] = reader.getShort();
			entry["MP"] = reader.getShort();
			entry["Attack"] = reader.getShort();
			entry["Defense"] = reader.getShort();
			entry["Speed"] = reader.getShort();
			entry["EquipRefineLv"] = reader.getByte();
			entry["EquipInLaylv"] = reader.getByte();
			// The inner count is one byte, so it ranges from 0 to 255. With a count of 2, two
			// nested item records are read before skill1.
			byte sengokuCount = reader.getByte();
			ActionResult[] sengokuList = new ActionResult[sengokuCount];
			for (int j = 0; j < sengokuCount; j++)
			{
				ActionResult sengoku = new ActionResult();
				reader.recordBegin();
				sengoku["ItemUUID"] = reader.readString();
				sengoku["ItemId"] = reader.getInt();
				sengoku["Level"] = reader.getByte();
				reader.recordEnd();
				sengokuList[j] = sengoku;
			}
			// The inner list is stored before the skill ints are read because those ints follow
			// the nested records in the data.
			entry["SengokuList"] = sengokuList;
			entry["skill1"] = reader.getInt();
			entry["skill2"] = reader.getInt();
			entry["tempSkill1"] = reader.getInt();
			entry["tempSkill2"] = reader.getInt();
			entry["wishSkill1"] = reader.getInt();
			entry["wishSkill2"] = reader.getInt();
			entry["singleSkillTimes"] = reader.getByte();
			entry["notWishSkillTimes"] = reader.getByte();
			reader.recordEnd();
			entries[i] = entry;
		}
		actionResult["Children_1"] = entries;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

public class Action2610 : GameAction
{
	private ActionResult actionResult;

	public Action2610()
		: base(2610u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("EquipType", actionParam.Get<int>("equipType"));
		writer.writeString("PetUUID", actionParam.Get<string>("petUUID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["EquipID"] = reader.getInt();
		actionResult["HomeCoin"] = reader.getInt();
		// This entry count is a 32-bit int, read after the two leading ints.
		int count = reader.getInt();
		ActionResult[] entries = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult entry = new ActionResult();
			reader.recordBegin();
			entry["PropUUID"] = reader.readString();
			entry["PropNum"] = reader.getInt();
			entry["LimitPropNum"] = reader.getInt();
			reader.recordEnd();
			entries[i] = entry;
		}
		actionResult["Children_1"] = entries;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

public class Action2611 : GameAction
{
	private ActionResult actionResult;

	public Action2611()
		: base(2611u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("EquipType", actionParam.Get<int>("equipType"));
		writer.writeString("PetUUID", actionParam.Get<string>("petUUID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["HomeCoin"] = reader.getInt();
		actionResult["EquipRefineLv"] = reader.getByte();
		// Here the count is a single byte (0–255), unlike the int counts in Action2609 and
		// Action2610.
		int count = reader.getByte();
		ActionResult[] entries = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult entry = new ActionResult();
			reader.recordBegin();
			entry["PropUUID"] = reader.readString();
			entry["FreePropNum"] = reader.getInt();
			entry["LimitPropNum"] = reader.getInt();
			reader.recordEnd();
			entries[i] = entry;
		}
		actionResult["Children_1"] = entries;
		// EquipID follows the whole list, so it can only be read after every entry has been
		// consumed.
		actionResult["EquipID"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

public class Action2612 : GameAction
{
	private ActionResult actionResult;

	public Action2612()
		: base(2612u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("PetUUID", actionParam.Get<string>("petUUID"));
		writer.writeInt32("EquipType", actionParam.Get<int>("equipType"));
		// The action byte is sent last. The reply echoes an Action byte as its first field.
		writer.writeByte("Action", actionParam.Get<byte>("action"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Action"] = reader.getByte();
		actionResult["SkillID1"] = reader.getInt();
		actionResult["SkillID2"] = reader.getInt();
		actionResult["WishSkill1"] = reader.getInt();
		actionResult["WishSkill2"] = reader.getInt();
		actionResult["SingleSkillTimes"] = reader.getByte();
		actionResult["NotWishSkillTimes"] = reader.getByte();
		// This is another one-byte count. An empty list still stores a zero-length array under
		// Children_1.
		int count = reader.getByte();
		ActionResult[] entries = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult entry = new ActionResult();
			reader.recordBegin();
			entry["PropUUID"] = reader.readString();
			entry["FreePropNum"] = reader.getInt();
			entry["LimitPropNum"] = reader.getInt();
			reader.recordEnd();
			entries[i] = entry;
		}
		actionResult["Children_1"] = entries;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

public class Action2613 : GameAction
{
	private ActionResult actionResult;

	public Action2613()
		: base(2613u)
	{
		// Registers PetDec.OnGetLife as the callback. The request body is empty.
		base.Callback = PetDec.OnGetLife;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The count byte limits the reply to at most 255 entries.
		int count = reader.getByte();
		ActionResult[] entries = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult entry = new ActionResult();
			reader.recordBegin();
			entry["PetUUID"] = reader.readString();
			entry["Life"] = reader.getInt();
			entry["InnerAlchemy"] = reader.getInt();
			reader.recordEnd();
			entries[i] = entry;
		}
		actionResult["Children_1"] = entries;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2614 : GameAction
{
	private ActionResult actionResult;

	public Action2614()
		: base(2614u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("UUID", actionParam.Get<string>("uUID"));
		writer.writeString("bankCode", actionParam.Get<string>("bankCode"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["LingStone"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

public class Action2615 : GameAction
{
	private ActionResult actionResult;

	public Action2615()
		: base(2615u)
	{
		// Registers PetDec.OnGetPetProperty as the callback. The request body is empty.
		base.Callback = PetDec.OnGetPetProperty;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		int count = reader.getByte();
		ActionResult[] entries = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult entry = new ActionResult();
			reader.recordBegin();
			entry["PetUUID"] = reader.readString();
			entry["Xueqi"] = reader.getInt();
			entry["Speed"] = reader.getInt();
			reader.recordEnd();
			entries[i] = entry;
		}
		// These entries are stored under "PetList" rather than the "Children_1" key used by the
		// other list replies.
		actionResult["PetList"] = entries;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

public class Action2616 : GameAction
{
	private ActionResult actionResult;

	public Action2616()
		: base(2616u)
	{
		// Registers PetDec.OnComprehensingSkill as the callback. The request carries a pet
		// identifier and a type byte.
		base.Callback = PetDec.OnComprehensingSkill;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("PetUUID", actionParam.Get<string>("petUUID"));
		writer.writeByte("Type", actionParam.Get<byte>("type"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["PetUUID"] = reader.readString();
		actionResult["Type"] = reader.getByte();
		// SkillId is read as a 32-bit int after the echoed identifier and type.
		actionResult["SkillId"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2617 : GameAction
{
	private ActionResult actionResult;

	public Action2617()
		: base(2617u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("PetUUID", actionParam.Get<string>("petUUID"));
		writer.writeByte("Active", actionParam.Get<byte>("active"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["PetUUID"] = reader.readString();
		// The active flag comes back as the raw byte and is not converted to a bool, unlike
		// Action2606.
		actionResult["IsActiveAlchemy"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

public class Action2618 : GameAction
{
	private ActionResult actionResult;

	public Action2618()
		: base(2618u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(System.IO.BinaryWriter bw)
		{
			// The TYPE byte is written before the UUID string. With BinaryWriter this is one byte
			// followed by a length-prefixed string.
			bw.Write(actionParam.Get<byte>("TYPE"));
			bw.Write(actionParam.Get<string>("UUID"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["MolinLv"] = reader.getInt();
		actionResult["ItemUUID"] = reader.readString();
		actionResult["ItemNum"] = reader.getInt();
		actionResult["ItemLimitNum"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2619 : GameAction
{
	private ActionResult actionResult;

	public Action2619()
		: base(2619u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(System.IO.BinaryWriter bw)
		{
			// The body holds only the length-prefixed UUID string.
			bw.Write(actionParam.Get<string>("UUID"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The reply is one byte, so Star ranges from 0 to 255.
		actionResult["Star"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2620 : GameAction
{
	private ActionResult actionResult;

	public Action2620()
		: base(2620u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(System.IO.BinaryWriter bw)
		{
			// Field order is one byte, then two length-prefixed strings.
			bw.Write(actionParam.Get<byte>("EquipType"));
			bw.Write(actionParam.Get<string>("From"));
			bw.Write(actionParam.Get<string>("To"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The reply echoes only the "To" string.
		actionResult["To"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

public class Action2621 : GameAction
{
	private ActionResult actionResult;

	public Action2621()
		: base(2621u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(System.IO.BinaryWriter bw)
		{
			bw.Write(actionParam.Get<byte>("EquipType"));
			bw.Write(actionParam.Get<string>("PetUUID"));
			// Write(int) adds PropID as four little-endian bytes after the string.
			bw.Write(actionParam.Get<int>("PropID"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["HomeCoin"] = reader.getInt();
		int count = reader.getByte();
		ActionResult[] entries = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult entry = new ActionResult();
			reader.recordBegin();
			entry["PropUUID"] = reader.readString();
			entry["FreePropNum"] = reader.getInt();
			entry["LimitPropNum"] = reader.getInt();
			reader.recordEnd();
			entries[i] = entry;
		}
		actionResult["Children_1"] = entries;
		// EquipInlayLv trails the list and must be read after all entries.
		actionResult["EquipInlayLv"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

public class Action2622 : GameAction
{
	private ActionResult actionResult;

	public Action2622()
		: base(2622u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(System.IO.BinaryWriter bw)
		{
			bw.Write(actionParam.Get<byte>("EquipType"));
			bw.Write(actionParam.Get<string>("PetUUID"));
			bw.Write(actionParam.Get<int>("PropID"));
			bw.Write(actionParam.Get<int>("TargetID"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		// The reply carries no fields. After decoding, the result is an empty ActionResult rather
		// than null.
		actionResult = new ActionResult();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

public class Action2623 : GameAction
{
	private ActionResult actionResult;

	public Action2623()
		: base(2623u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(System.IO.BinaryWriter bw)
		{
			// Unlike Action2620–2622, this body starts with the petUUID string and puts the
			// equipType byte second.
			bw.Write(actionParam.Get<string>("petUUID"));
			bw.Write(actionParam.Get<byte>("equipType"));
			bw.Write(actionParam.Get<int>("wishSkill1"));
			bw.Write(actionParam.Get<int>("wishSkill2"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The reply returns the two wish skill ints in the same order they were sent.
		actionResult["wishSkill1"] = reader.getInt();
		actionResult["wishSkill2"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
