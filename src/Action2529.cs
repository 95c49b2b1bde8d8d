/*
 * Requests the world line list with an empty binary body and decodes each line's WorldId and Num.
 */
using System.IO;

public class Action2529 : GameAction
{
	private ActionResult actionResult = null;

	public Action2529() : base(2529)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		this.WriteBinary(writer, delegate(BinaryWriter bw)
		{
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		// The count here is a full int, unlike the byte counts used elsewhere, and a negative
		// value makes the array allocation throw OverflowException.
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["WorldId"] = reader.getByte();
			actionResult["Num"] = reader.getUShort();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["WorldLineList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
