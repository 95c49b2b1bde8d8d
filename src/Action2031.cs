/*
 * Sends a question id and the chosen answer as two bytes, and reads back four bytes and a ushort
 * of scoring state.
 */
using UnityEngine;
using System.IO;

public class Action2031 : GameAction
{
	private ActionResult actionResult=null;

	public Action2031():base(2031)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw){
			// Both values are fetched as byte, so the caller must store them as byte in the
			// parameters.
			bw.Write(actionParam.Get<byte>("id"));
			bw.Write(actionParam.Get<byte>("answer"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["LastAnswerScore"]=reader.getByte();
		actionResult["LastCorrectAnswer"]=reader.getByte();
		actionResult["RightCount"]=reader.getByte();
		actionResult["TotalRightCount"]=reader.getByte();
		// TotalScore is the only two-byte field and comes after the four single-byte fields.
		actionResult["TotalScore"]=reader.getUShort();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
