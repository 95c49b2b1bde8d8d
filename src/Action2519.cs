/*
 * Requests an NPC dialog at a position and decodes its text, a list of choices and some trailing
 * ids, with MapDec.OnCreateDialog registered as the callback.
 */
using System;
using System.IO;

public class Action2519 : GameAction
{
	private ActionResult actionResult = null;

	public Action2519() : base(2519)
	{
		this.Callback = new Action<ActionResult>(MapDec.OnCreateDialog);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		this.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<int>("x"));
			bw.Write(actionParam.Get<int>("y"));
			bw.Write(actionParam.Get<short>("nPCId"));
			bw.Write(actionParam.Get<byte>("state"));
			bw.Write(actionParam.Get<int>("cert"));
			// checkKey is taken as a short but widened to int, so it goes out as four bytes with
			// its sign kept; for example, -5 is sent as the int -5.
			bw.Write((int)actionParam.Get<short>("checkKey"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["NpcId"] = reader.getShort();
		this.actionResult["NpcTempId"] = reader.getShort();
		this.actionResult["Content"] = reader.readString();
		this.actionResult["State"] = reader.getByte();
		int num = (int)reader.getByte();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["ActionTalk"] = reader.readString();
			// The key is spelled AcitonId, and code reading these entries must use that exact
			// spelling.
			actionResult["AcitonId"] = reader.getUShort();
			actionResult["Music"] = reader.readString();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["ActionContent"] = array;
		// TallType, TallId and Cert follow the list, so a wrong count byte would make all three
		// read from the wrong place.
		this.actionResult["TallType"] = reader.getByte();
		this.actionResult["TallId"] = reader.getUShort();
		this.actionResult["Cert"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
