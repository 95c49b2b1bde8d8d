/*
 * Builds the login request from the account name, password, a 16-bit version, device identifiers
 * and a flag for replacing an existing session, then decodes the reply into an ActionResult
 * holding the account's role list plus account-level fields. The constructor routes the decoded
 * result to the login handler. SendParameter writes the request, DecodePackage fills actionResult,
 * and GetResponseData returns the last decoded result, which stays null until a reply has been
 * decoded.
 */
using ProtoBuf;
using System;
using System.IO;

//登陆游戏
public class Action1002 : GameAction
{
	private ActionResult actionResult;

	public Action1002() : base(1002)
	{
		Callback = UserloginDec.OnLoginFairyServer;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Fields go out through a BinaryWriter in a fixed order with no names, so the server must
		// read them in exactly this sequence; BinaryWriter length-prefixes each string and writes
		// the version as two bytes.
		WriteBinary(writer, (BinaryWriter bw) =>
		{
			bw.Write(actionParam.Get<string>("userName"));

			bw.Write(actionParam.Get<string>("password"));

			bw.Write(actionParam.Get<UInt16>("version"));

			bw.Write(actionParam.GetStringNotNull("mobileImei"));

			bw.Write(actionParam.GetStringNotNull("mobileMacWifi"));

			// Exactly five name slots and then five address slots are written, in index order.
			bw.Write(actionParam.GetStringNotNull("macName0"));
			bw.Write(actionParam.GetStringNotNull("macName1"));
			bw.Write(actionParam.GetStringNotNull("macName2"));
			bw.Write(actionParam.GetStringNotNull("macName3"));
			bw.Write(actionParam.GetStringNotNull("macName4"));

			bw.Write(actionParam.GetStringNotNull("mac0"));
			bw.Write(actionParam.GetStringNotNull("mac1"));
			bw.Write(actionParam.GetStringNotNull("mac2"));
			bw.Write(actionParam.GetStringNotNull("mac3"));
			bw.Write(actionParam.GetStringNotNull("mac4"));

			bw.Write("");
			bw.Write("");

		    bw.Write(actionParam.Get<bool>("KickSameAccount")); // 账号顶替


		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		// The role count arrives first as a 32-bit int and sizes the array; each role is then read
		// as one record.
		int roleCount = reader.getInt();
		ActionResult[] roleList = new ActionResult[roleCount];
		// Captured once so that every role's deletion time is measured from the same moment.
		DateTime now = DateTime.Now;
		for(int i = 0; i < roleCount; i++)
		{
			ActionResult subResult = new ActionResult();
			reader.recordBegin();
			subResult["RoleId"] = reader.getInt();
			subResult["RoleLv"] = reader.getInt();
			subResult["RoleName"] = reader.readString();
			subResult["LastLoginTime"] = reader.getLong();
			subResult["ModeId"] = reader.getShort();
			int seconds = reader.getInt();
			// A negative value maps to DateTime.MinValue; otherwise it becomes an absolute local
			// time, so 3600 read at 10:00 gives 11:00.
			subResult["CanDelRoleTime"] = seconds < 0 ? DateTime.MinValue : now.AddSeconds(seconds);
			reader.recordEnd();
			roleList[i] = subResult;
		}
		actionResult["RoleList"] = roleList;
		// The account-level fields follow the role list, so they can only be read after every role
		// record has been consumed.
		actionResult["sign"] = reader.readString();
        actionResult["UserId"] = reader.getUInt();
        actionResult["ZoneId"] = reader.getInt();
        actionResult["ServerId"] = reader.getInt();
		actionResult["WeChatLogin"] = reader.getInt();
		actionResult["Telephone"] = reader.readString();

		// A single byte becomes a bool, and any non-zero value counts as true.
		actionResult["NeedSetLogonPwd"] = reader.getByte() != 0;
		actionResult["idno"] = reader.readString();
        actionResult["now"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

	[ProtoContract]
    public class StringLists
    {
        [ProtoMember(1)]
        public string procList { get; set; }

        [ProtoMember(2)]
        public string startupList { get; set; }
	}
}
