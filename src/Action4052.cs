/*
 * Sends request 4052 with an empty binary block and decodes the single ushort Capacity from the
 * reply, passing it to WarSpiritDec.OnCapacityPlus as the callback.
 */
using System.IO;
using UnityEngine;

public class Action4052 : GameAction
{
	private ActionResult actionResult;

	public Action4052() : base(ActionIDDefine.Cst_Action4052)
	{
		this.Callback = WarSpiritDec.OnCapacityPlus;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The delegate writes nothing, so no fields are added to the binary block.
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Capacity"] = reader.getUShort();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
