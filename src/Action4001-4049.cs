/*
 * Three requests, with 4001 carrying the detail. 4001 sends an operation byte, a food type byte
 * and a UUID, and decodes one large record: a long run of fixed scalar fields, then an equipment
 * list and a skill list, each with an int count. 4002 sends a UUID and reads one Gender int. 4003
 * sends nothing, returns an empty result and registers KidDec.OnDivoice as its callback.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

public class Action4001 : GameAction
{
    private ActionResult actionResult;

    public Action4001() : base(4001) { }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, bw =>
        {
            bw.Write(actionParam.Get<byte>("OperateType"));
            bw.Write(actionParam.Get<byte>("FoodType"));
            bw.Write(actionParam.Get<string>("UUID"));
        });
    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        // Every field is read in fixed sequence and mixes getByte, getUShort, getInt and
        // readString, so changing any width or position shifts all later reads, including both
        // list counts.
        actionResult["Append"] = reader.getByte();
        actionResult["UUID"] = reader.readString();
        actionResult["ID"] = reader.getInt();
        actionResult["Level"] = reader.getUShort();
        actionResult["Power"] = reader.getInt();
        actionResult["Lingli"] = reader.getUShort();
        actionResult["Xueqi"] = reader.getInt();
        actionResult["Zhenqi"] = reader.getInt();
        actionResult["Speed"] = reader.getUShort();
        actionResult["Atk"] = reader.getUShort();
        actionResult["Def"] = reader.getUShort();
        actionResult["Molin"] = reader.getUShort();
        actionResult["Star"] = reader.getByte();
        // SpeedDown is stored as a bool that is true only when the byte equals 1; 0 and 2 both
        // give false.
        actionResult["SpeedDown"] = reader.getByte() == 1;
        actionResult["Life"] = reader.getUShort();

        actionResult["LingliGift"] = reader.getUShort();
        actionResult["XueqiGift"] = reader.getUShort();
        actionResult["SpeedGift"] = reader.getUShort();
        actionResult["huluoboNum"] = reader.getUShort();
        actionResult["xianniunaiNum"] = reader.getUShort();
        actionResult["tanghuluNum"] = reader.getUShort();
        actionResult["BelongName"] = reader.readString();
        actionResult["Name"] = reader.readString();
        actionResult["GroupType"] = reader.getByte();
        actionResult["LastPraticeTime"] = reader.getUShort();
        actionResult["isBattle"] = reader.getByte();

        // A count of 0 yields an empty EquipList array; each entry sits between recordBegin and
        // recordEnd and holds seven reads in the order shown.
        int EquipCount = reader.getInt();
        ActionResult[] EquipList = new ActionResult[EquipCount];
        for (int i = 0; i < EquipCount; i++)
        {
            ActionResult re = new ActionResult();
            reader.recordBegin();
            re["equipID"] = reader.getInt();
            re["ePetUUID"] = reader.readString();
            re["PetEquipType"] = reader.getByte();
            re["PetEquipSkill1"] = reader.getInt();
            re["PetEquipSkill2"] = reader.getInt();
            re["PetEquipTempSkill1"] = reader.getInt();
            re["PetEquipTempSkill2"] = reader.getInt();
            reader.recordEnd();
            EquipList[i] = re;
        }
        actionResult["EquipList"] = EquipList;

        // The skill list follows the last equipment entry directly and stores only an int id per
        // entry.
        int SkillCount = reader.getInt();
        ActionResult[] SkillList = new ActionResult[SkillCount];
        for (int i = 0; i < SkillCount; i++)
        {
            ActionResult re = new ActionResult();
            reader.recordBegin();
            re["id"] = reader.getInt();
            reader.recordEnd();
            SkillList[i] = re;
        }
        actionResult["SkillList"] = SkillList;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}

public class Action4002 : GameAction
{
    private ActionResult actionResult;

    public Action4002() : base(4002) { }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, bw =>
        {
            bw.Write(actionParam.Get<string>("UUID"));
        });
    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        actionResult["Gender"] = reader.getInt();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
public class Action4003 : GameAction
{
	private ActionResult actionResult;

	public Action4003() : base(4003) { this.Callback = new Action<ActionResult>(KidDec.OnDivoice); }
	/// <summary>
	/// No body is written, not even through WriteBinary.
	/// </summary>
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	protected override void DecodePackage(NetReader reader)
	{
		// The reply is not read, so GetResponseData returns an empty ActionResult.
		actionResult = new ActionResult();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
