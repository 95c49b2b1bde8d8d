/*
 * Defines the client side of numbered message and player-info exchanges, using the same GameAction
 * pattern. SendParameter writes the request, DecodePackage reads the reply into a new ActionResult
 * in wire order, and GetResponseData returns it. Several requests use WriteBinary with a
 * BinaryWriter, so their layout follows BinaryWriter encoding: length-prefixed strings, one-byte
 * bytes and bools, and four-byte ints. Actions whose SendParameter writes nothing register a
 * ChatDec handler as the base Callback.
 */
using System;

/// <summary>
/// Sends a comment string followed by a type byte. The reply carries no fields.
/// </summary>
public class Action2700 : GameAction
{
	private ActionResult actionResult;

	public Action2700()
		: base(2700u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(System.IO.BinaryWriter bw)
		{
			bw.Write(actionParam.Get<string>("comment"));
			bw.Write(actionParam.Get<byte>("type"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

public class Action2701 : GameAction
{
	private ActionResult actionResult;

	public Action2701()
		: base(2701u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(System.IO.BinaryWriter bw)
		{
			// The target user id is written first, as a four-byte int, ahead of the comment and
			// type.
			bw.Write(actionParam.Get<int>("toUserID"));
			bw.Write(actionParam.Get<string>("comment"));
			bw.Write(actionParam.Get<byte>("type"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The only reply field is a time value read as a string.
		actionResult["time"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2703 : GameAction
{
	private ActionResult actionResult;

	public Action2703()
		: base(2703u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// UserList is sent as one string rather than a counted list.
		writer.writeString("UserList", actionParam.Get<string>("userList"));
		writer.writeString("comment", actionParam.Get<string>("comment"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2704 : GameAction
{
	private ActionResult actionResult;

	public Action2704()
		: base(2704u)
	{
		// Registers ChatDec.OnReqGetVoice as the callback. The request body is empty.
		base.Callback = ChatDec.OnReqGetVoice;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// In this reply FromUserID is read as a string, whereas the later message replies read it
		// as an int.
		actionResult["FromUserID"] = reader.readString();
		actionResult["comment"] = reader.readString();
		actionResult["time"] = reader.readString();
		actionResult["time"] = reader.readString();
		actionResult["time"] = reader.readString();
		actionResult["time"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2705 : GameAction
{
	private ActionResult actionResult;

	public Action2705()
		: base(2705u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The user id goes out as a 32-bit int, and the reply echoes it as its first field.
		writer.writeInt32("UserID", actionParam.Get<int>("userID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// This reply is a flat record that mixes ints, a string and a byte. Each read must keep
		// its width: Gender is one byte, while the level and id fields are four-byte ints.
		actionResult["UserID"] = reader.getInt();
		actionResult["NickName"] = reader.readString();
		actionResult["QipaiLv"] = reader.getInt();
		actionResult["Gender"] = reader.getByte();
		actionResult["VipLv"] = reader.getInt();
		actionResult["FaceId"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2706 : GameAction
{
	private ActionResult actionResult;

	public Action2706()
		: base(2706u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(System.IO.BinaryWriter bw)
		{
			bw.Write(actionParam.Get<int>("userID"));
			// BinaryWriter.Write(bool) emits one byte after the four-byte user id.
			bw.Write(actionParam.Get<bool>("crossServer"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["UserID"] = reader.getInt();
		actionResult["NickName"] = reader.readString();
		actionResult["RoleLv"] = reader.getInt();
		actionResult["ModelId"] = reader.getInt();
		actionResult["Team"] = reader.getByte();
		// FactionName is a string between two bytes. Shifting it breaks TitleId and every field
		// after it.
		actionResult["FactionName"] = reader.readString();
		actionResult["TitleId"] = reader.getByte();
		actionResult["MeritsUpLv"] = reader.getByte();
		actionResult["Forbid"] = reader.getByte();
		actionResult["SpouseName"] = reader.readString();
		actionResult["MarryTitleStyle"] = reader.getByte();
		actionResult["Honey"] = reader.getInt();
		actionResult["TeacherPupilTitle"] = reader.readString();
		actionResult["JieyiTitle"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2707 : GameAction
{
	private ActionResult actionResult;

	public Action2707()
		: base(2707u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("userList", actionParam.Get<string>("userList"));
		// Sends the user list string and an emotion id int. The reply carries no fields.
		writer.writeInt32("emotionID", actionParam.Get<int>("emotionID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2709 : GameAction
{
	private ActionResult actionResult;

	public Action2709()
		: base(2709u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(System.IO.BinaryWriter bw)
		{
			bw.Write(actionParam.Get<string>("comment"));
			bw.Write(actionParam.Get<byte>("type"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2710 : GameAction
{
	private ActionResult actionResult;

	public Action2710()
		: base(2710u)
	{
		// Registers ChatDec.OnReceiveTeamMessage as the callback. The request body is empty.
		base.Callback = ChatDec.OnReceiveTeamMessage;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["FromUserId"] = reader.getInt();
		actionResult["Comment"] = reader.readString();
		actionResult["Time"] = reader.readString();
		// FaceId is a four-byte int in this reply, while Action2712, 2713, 2715 and 2717 read it
		// as a short.
		actionResult["FaceId"] = reader.getInt();
		actionResult["NickName"] = reader.readString();
		actionResult["Type"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}

public class Action2711 : GameAction
{
	private ActionResult actionResult;

	public Action2711()
		: base(2711u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("UserId", actionParam.Get<int>("userId"));
		writer.writeString("Comment", actionParam.Get<string>("comment"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2712 : GameAction
{
	private ActionResult actionResult;

	public Action2712()
		: base(2712u)
	{
		// Registers ChatDec.OnGetJyPersonalMessage as the callback. Its reply layout matches one
		// entry of Action2713's list.
		base.Callback = ChatDec.OnGetJyPersonalMessage;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["FromUserID"] = reader.getInt();
		actionResult["Comment"] = reader.readString();
		actionResult["time"] = reader.readString();
		// FaceId is two bytes here, so NickName starts two bytes after the time string ends.
		actionResult["FaceId"] = reader.getShort();
		actionResult["NickName"] = reader.readString();
		actionResult["Type"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2713 : GameAction
{
	private ActionResult actionResult;

	public Action2713()
		: base(2713u)
	{
		base.Callback = ChatDec.OnGetJyPersonalMessageOffLine;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The binary body delegate writes nothing, so the request carries no parameters.
		WriteBinary(writer, delegate
		{
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The message count is a 32-bit int. Zero stores an empty ChatInfo array, and a negative
		// value makes the array allocation throw OverflowException.
		int count = reader.getInt();
		ActionResult[] entries = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult entry = new ActionResult();
			// Each message is bracketed by recordBegin and recordEnd, and its fields are read in
			// the same order as Action2712's single message.
			reader.recordBegin();
			entry["FromUserID"] = reader.getInt();
			entry["Comment"] = reader.readString();
			entry["time"] = reader.readString();
			entry["FaceId"] = reader.getShort();
			entry["NickName"] = reader.readString();
			entry["Type"] = reader.getByte();
			reader.recordEnd();
			entries[i] = entry;
		}
		actionResult["ChatInfo"] = entries;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2714 : GameAction
{
	private ActionResult actionResult;

	public Action2714()
		: base(2714u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(System.IO.BinaryWriter bw)
		{
			bw.Write(actionParam.Get<string>("comment"));
			bw.Write(actionParam.Get<byte>("type"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2715 : GameAction
{
	private ActionResult actionResult;

	public Action2715()
		: base(2715u)
	{
		// Registers ChatDec.OnGetJyFactionMessage as the callback. The reply layout is the same as
		// Action2712's.
		base.Callback = ChatDec.OnGetJyFactionMessage;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["FromUserID"] = reader.getInt();
		actionResult["Comment"] = reader.readString();
		actionResult["time"] = reader.readString();
		actionResult["FaceId"] = reader.getShort();
		actionResult["NickName"] = reader.readString();
		actionResult["Type"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2716 : GameAction
{
	private ActionResult actionResult;

	public Action2716()
		: base(2716u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("Comment", actionParam.Get<string>("comment"));
		writer.writeByte("Type", actionParam.Get<byte>("type"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2717 : GameAction
{
	private ActionResult actionResult;

	public Action2717()
		: base(2717u)
	{
		// Registers ChatDec.OnReceiveLangyaFudiMessage as the callback. This action also sends a
		// comment and type, so it both posts and decodes messages.
		base.Callback = ChatDec.OnReceiveLangyaFudiMessage;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("Comment", actionParam.Get<string>("comment"));
		writer.writeByte("Type", actionParam.Get<byte>("type"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["FromUserID"] = reader.getInt();
		actionResult["Comment"] = reader.readString();
		// Here time is read with getLong rather than as a string. This changes its width on the
		// wire and the type stored under "time".
		actionResult["time"] = reader.getLong();
		actionResult["FaceId"] = reader.getShort();
		actionResult["NickName"] = reader.readString();
		actionResult["Type"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
public class Action2718 : GameAction
{
	private ActionResult actionResult;

	public Action2718()
		: base(2718u)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(System.IO.BinaryWriter bw)
		{
			bw.Write(actionParam.Get<byte>("channel"));
			// The byte array must be non-null, because its Length is read on the next line.
			byte[] data = actionParam.Get<byte[]>("data");
			// The length goes out as a four-byte int ahead of the raw bytes. For 3 data bytes, the
			// body is 1 channel byte, 4 length bytes and 3 data bytes, 8 bytes in all.
			bw.Write(data.Length);
			bw.Write(data);
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
