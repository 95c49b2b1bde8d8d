/*
 * Reads reply 6000 as a byte block, deserializes it as a protobuf Rev6000 message and returns that
 * object from GetResponseDataProto.
 */
using UnityEngine;
using ZyGames.Framework.Common.Serialization;
using netpackage;

public class Action6000 : GameAction
{
	private netpackage.Rev6000 actionResult;

	public Action6000() : base(6000)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		// The whole payload is one byte block; the protobuf layout inside it must match Rev6000.
		actionResult = ProtoBufUtils.Deserialize<netpackage.Rev6000>(reader.readBytes());
	}

	public override object GetResponseDataProto()
	{
		return actionResult;
	}
}
