/*
 * Requests pet data for action 2600 by writing a uuid string and uses PetDec.OnGetPetList as
 * Callback. The reply decodes into a header and then three counted lists, Children_1, Children_2
 * and Children_3. Each list starts with a four-byte count and reads its records between
 * recordBegin and recordEnd. Every read in a record must match the server layout field for field,
 * or all later fields shift.
 */
using System.IO;

public class Action2600 : GameAction
{
	private ActionResult actionResult;

	public Action2600()
		: base(2600)
	{
		Callback = PetDec.OnGetPetList;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// BinaryWriter prefixes the string with its UTF-8 byte length, encoded at 7 bits per
			// byte, so a 36-byte uuid gets a single length byte.
			bw.Write(actionParam.Get<string>("uuid"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The header is an unsigned short OwnPetMaxNum followed by an Append byte, and both are
		// read before any list count.
		actionResult["OwnPetMaxNum"] = reader.getUShort();
		actionResult["Append"] = reader.getByte();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["UUID"] = reader.readString();
			actionResult["ID"] = reader.getInt();
			actionResult["Level"] = reader.getUShort();
			actionResult["Exp"] = reader.getInt();
			actionResult["Lingli"] = reader.getUShort();
			actionResult["Xueqi"] = reader.getInt();
			actionResult["Speed"] = reader.getUShort();
			actionResult["Atk"] = reader.getUShort();
			actionResult["Def"] = reader.getUShort();
			actionResult["Life"] = reader.getUShort();
			actionResult["LingliGift"] = reader.getUShort();
			actionResult["LingliGiftMax"] = reader.getUShort();
			actionResult["XueqiGift"] = reader.getUShort();
			actionResult["XueqiGiftMax"] = reader.getUShort();
			actionResult["SpeedGift"] = reader.getUShort();
			actionResult["SpeedGiftMax"] = reader.getUShort();
			// IsBattle becomes a bool, and any nonzero byte counts as true.
			actionResult["IsBattle"] = reader.getByte() != 0;
			actionResult["PetType"] = reader.getShort();
			actionResult["Zhenqi"] = reader.getInt();
			actionResult["Name"] = reader.readString();
			actionResult["IsPratice"] = reader.getByte();
			actionResult["IsActiveAlchemy"] = reader.getByte();
			actionResult["InnerAlchemy"] = reader.getInt();
			actionResult["InnerAlchemySkillId"] = reader.getInt();
			actionResult["InnerAlchemySkillIdNew"] = reader.getInt();
			actionResult["Molin"] = reader.getInt();
			actionResult["Star"] = reader.getByte();
			// SpeedDown is true only for the byte value 1, so a value of 2 reads as false, unlike
			// IsBattle.
			actionResult["SpeedDown"] = reader.getByte() == 1;
			actionResult["HuanTong"] = reader.getUShort();
			actionResult["Power"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["Children_1"] = array;
		int num2 = reader.getInt();
		ActionResult[] array2 = new ActionResult[num2];
		for (int i = 0; i < num2; i++)
		{
			ActionResult actionResult2 = new ActionResult();
			reader.recordBegin();
			actionResult2["equipID"] = reader.getInt();
			// Equipment records and skill records each name their pet by a uuid string, not by
			// position in Children_1.
			actionResult2["ePetUUID"] = reader.readString();
			actionResult2["PetEquipType"] = reader.getByte();
			actionResult2["PetEquipSkill1"] = reader.getInt();
			actionResult2["PetEquipSkill2"] = reader.getInt();
			actionResult2["PetEquipTempSkill1"] = reader.getInt();
			actionResult2["PetEquipTempSkill2"] = reader.getInt();
			reader.recordEnd();
			array2[i] = actionResult2;
		}
		this.actionResult["Children_2"] = array2;
		int num3 = reader.getInt();
		ActionResult[] array3 = new ActionResult[num3];
		for (int i = 0; i < num3; i++)
		{
			ActionResult actionResult3 = new ActionResult();
			reader.recordBegin();
			actionResult3["sPetUUID"] = reader.readString();
			actionResult3["PetSkillID"] = reader.getInt();
			reader.recordEnd();
			array3[i] = actionResult3;
		}
		this.actionResult["Children_3"] = array3;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
