/*
 * Sends action 2505 with NPC id, command, position, cert and check key as raw binary. It registers
 * no Callback, and DecodePackage reads nothing.
 */
using System.Net.Sockets;
using System.IO;

public class Action2505 : GameAction
{
    private ActionResult actionResult;
    public Action2505():base(2505){}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		    this.WriteBinary(writer, delegate(BinaryWriter bw) {
			        // Casting short to ushort keeps the same two bytes, so -2 is written as 65534
			        // with identical bits.
			        bw.Write((ushort)actionParam.Get<short>("nPCId"));
			        bw.Write((ushort)actionParam.Get<short>("cmd"));
			        bw.Write(actionParam.Get<int>("x"));
			        bw.Write(actionParam.Get<int>("y"));
			        bw.Write(actionParam.Get<int>("cert"));
			        bw.Write(actionParam.Get<short>("checkKey"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
