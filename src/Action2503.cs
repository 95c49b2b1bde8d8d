/*
 * Sends action 2503 with position, NPC id, cert and check key as raw binary. It decodes Content
 * text and a byte-counted list of options, each with talk text, action id and music. TalkType,
 * TalkId, Cert and NpcId follow the list.
 */
using System.Net.Sockets;
using System.IO;

public class Action2503 : GameAction
{
    private ActionResult actionResult;
    public Action2503():base(2503){Callback = FubenDec.OnClickNpc;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		    this.WriteBinary(writer, delegate(BinaryWriter bw) {
			        // Order and widths are int, int, short, int, short, sixteen bytes in all.
			        bw.Write(actionParam.Get<int>("x"));
			        bw.Write(actionParam.Get<int>("y"));
			        bw.Write(actionParam.Get<short>("nPCId"));
			        bw.Write(actionParam.Get<int>("cert"));
			        bw.Write(actionParam.Get<short>("checkKey"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Content"] = reader.readString();
		int count = reader.getByte();
		ActionResult[] values = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
		 ActionResult item = new ActionResult();
		   reader.recordBegin();
		   item["ActionTalk"] = reader.readString();
		   item["ActionId"] = reader.getUShort();
		   item["Music"] = reader.readString();
		   reader.recordEnd();
		   values[i] = item;
		}
		actionResult["ActionContent"] = values;
		// These trailing fields can only be read once every option record has been consumed.
		actionResult["TalkType"] = reader.getByte();
		actionResult["TalkId"] = reader.getUShort();
		actionResult["Cert"] = reader.getInt();
		actionResult["NpcId"] = reader.getUShort();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
