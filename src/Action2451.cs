/*
 * Sends action 2451 with an empty binary body and registers BiwuDec.OnGetBiwu as Callback. It
 * reads Score and Time as 64-bit values around a byte Number, then an unsigned 16-bit JoinNum.
 */
using System.Net.Sockets;
using System.IO;

public class Action2451 : GameAction
{
    private ActionResult actionResult;
    public Action2451():base(2451){Callback = BiwuDec.OnGetBiwu;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		this.WriteBinary(writer, delegate(BinaryWriter bw) {
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Score"] = reader.getLong();
		actionResult["Number"] = reader.getByte();
		actionResult["Time"] = reader.getLong();
		actionResult["JoinNum"] = reader.getUShort();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
