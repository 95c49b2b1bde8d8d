/*
 * Sends action 2309 with one equipment-type byte and decodes the reply through
 * Action2303.DecodeEquipInfo, passing true as its third argument.
 */
using System.Net.Sockets;
using System.IO;

public class Action2309 : GameAction
{
    private ActionResult actionResult;
    public Action2309():base(2309){Callback = EquipDec.OnGetSaveRecast;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		    this.WriteBinary(writer, delegate(BinaryWriter bw) {
			        // Get<byte> makes BinaryWriter write exactly one byte.
			        bw.Write(actionParam.Get<byte>("equipType"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		Action2303.DecodeEquipInfo(actionResult, reader, true);
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
