/*
 * Decodes the reply to action 2400, which sends no parameters and registers
 * JYTaskItemDec.OnTaskReward as Callback. The reply is a flat block of role, coin, skill and
 * xianStore values, followed by two byte-counted lists of items and pets. Each list element is
 * bracketed by recordBegin and recordEnd. The reads consume the stream strictly in sequence, so
 * adding or reordering a field shifts every later value.
 */
using System.Net.Sockets;

public class Action2400 : GameAction
{
    private ActionResult actionResult;
    public Action2400():base(2400){Callback = JYTaskItemDec.OnTaskReward;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["RoleExp"] = reader.getInt();
		actionResult["varRoleExp"] = reader.getInt();
		actionResult["RoleLv"] = reader.getInt();
		actionResult["HomeCoin"] = reader.getInt();
		actionResult["varHomeCoin"] = reader.getInt();
		actionResult["SkilId"] = reader.getInt();
		actionResult["SkillExp"] = reader.getInt();
		// SkillType is a single byte between 32-bit values, and valXianStore below is a short, so
		// field widths matter as much as their order.
		actionResult["SkillType"] = reader.getByte();
		actionResult["varSkillExp"] = reader.getInt();
		actionResult["xianStore"] = reader.getInt();
		actionResult["valXianStore"] = reader.getShort();
		int count = reader.getByte();
		ActionResult[] values = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
		   ActionResult item = new ActionResult();
		   reader.recordBegin();
		   item["PropUUID"] = reader.readString();
		   item["PropId"] = reader.getInt();
		   item["FreePropNum"] = reader.getInt();
		   item["LimitPropNum"] = reader.getInt();
		   reader.recordEnd();
		   values[i] = item;
		}
		actionResult["ItemList"] = values;
		// The count and values locals are reused for the second list.
		count = reader.getByte();
		values = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
		   ActionResult item = new ActionResult();
		   reader.recordBegin();
		   item["petId"] = reader.getInt();
		   item["PetUUID"] = reader.readString();
		   item["PetLevel"] = reader.getInt();
		   item["PetExp"] = reader.getInt();
		   item["varPetExp"] = reader.getInt();
		   reader.recordEnd();
		   values[i] = item;
		}
		actionResult["PetList"] = values;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
