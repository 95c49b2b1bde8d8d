/*
 * Request 2719 writes one uint id through a BinaryWriter, then reads an int length and that many
 * raw bytes, kept undecoded under "data".
 */
using System.IO;

public class Action2719 : GameAction
{
	private ActionResult actionResult;

	public Action2719()
		: base(2719)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		base.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<uint>("id"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		int num = reader.getInt();
		actionResult["data"] = reader.readBytes(num);
	}

	/// <summary>
	/// Returns null until DecodePackage has run; each decode replaces the previous result.
	/// </summary>
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
