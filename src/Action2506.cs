/*
 * Sends action 2506 with no parameters and decodes a list of NPCs for FubenDec.OnCreateNpc. Each
 * entry has a short id, 32-bit X and Y, a model id string and a type byte.
 */
using System;
using System.Net.Sockets;

public class Action2506 : GameAction
{
    private ActionResult actionResult;
    public Action2506():base(2506){Callback = FubenDec.OnCreateNpc;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// This list count is a 32-bit int rather than a byte.
		int count = reader.getInt();
		ActionResult[] values = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
		 ActionResult item = new ActionResult();
		   reader.recordBegin();
		   item["NpcId"] = reader.getShort();
		   item["PosX"] = reader.getInt();
		   item["PosY"] = reader.getInt();
		   item["ModelId"] = reader.readString();
		   item["Type"] = reader.getByte();
		   reader.recordEnd();
		   values[i] = item;
		}
		actionResult["NpcList"] = values;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
