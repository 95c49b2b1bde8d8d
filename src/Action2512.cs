/*
 * Asks to visit a friend's home and decodes the reply into land, building and kid lists plus home
 * settings, registering FriendJyDec.OnGoFriendHome as the callback. SendParameter writes four
 * values in a fixed binary order. DecodePackage reads three byte-counted lists back to back,
 * reusing one count variable and one array variable for all of them.
 */
using System;
using System.IO;

public class Action2512 : GameAction
{
	private ActionResult actionResult = null;

	public Action2512() : base(2512)
	{
		this.Callback = new Action<ActionResult>(FriendJyDec.OnGoFriendHome);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The write order here is the wire order: friend user id, then x, then y, then the force
		// flag as a bool.
		this.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<int>("friendUserId"));
			bw.Write(actionParam.Get<int>("x"));
			bw.Write(actionParam.Get<int>("y"));
			bw.Write(actionParam.Get<bool>("force"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["FriendRoleId"] = reader.getInt();
		this.actionResult["FriendRoleName"] = reader.readString();
		this.actionResult["TotalLandNum"] = reader.getInt();
		byte b = reader.getByte();
		ActionResult[] array = new ActionResult[(int)b];
		for (int i = 0; i < (int)b; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["LandID"] = reader.getInt();
			actionResult["Status"] = reader.getInt();
			actionResult["SeedID"] = reader.getInt();
			actionResult["MatureLeftTime"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["LandInfoItem"] = array;
		// b and array are reassigned here, but the earlier array is already stored under
		// LandInfoItem, so reusing the variables leaves that list intact.
		b = reader.getByte();
		array = new ActionResult[(int)b];
		for (int j = 0; j < (int)b; j++)
		{
			ActionResult actionResult2 = new ActionResult();
			reader.recordBegin();
			actionResult2["UUID"] = reader.readString();
			actionResult2["BuildingId"] = reader.getByte();
			actionResult2["PosX"] = reader.getInt();
			actionResult2["PosY"] = reader.getInt();
			actionResult2["BelongId"] = reader.getInt();
			reader.recordEnd();
			array[j] = actionResult2;
		}
		this.actionResult["BuildingList"] = array;
		b = reader.getByte();
		array = new ActionResult[(int)b];
		for (int k = 0; k < (int)b; k++)
		{
			ActionResult actionResult3 = new ActionResult();
			reader.recordBegin();
			// Kid entries follow the building layout except for the last field, which is a Name
			// string where buildings carry a BelongId int.
			actionResult3["UUID"] = reader.readString();
			actionResult3["BuildingId"] = reader.getByte();
			actionResult3["PosX"] = reader.getInt();
			actionResult3["PosY"] = reader.getInt();
			actionResult3["Name"] = reader.readString();
			reader.recordEnd();
			array[k] = actionResult3;
		}
		this.actionResult["KidList"] = array;
		this.actionResult["HomeType"] = reader.getByte();
		this.actionResult["GuZheng"] = reader.readString();
		this.actionResult["GuZheng2"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
