/*
 * Sends the answer text and reads back a single byte id. The constructor sets
 * QuestionDec.OnGetRiddle as the callback.
 */
using UnityEngine;
using System.IO;
using System;

public class Action2033 : GameAction
{
	private ActionResult actionResult=null;

	public Action2033():base(2033)
	{
		Callback =new Action<ActionResult>(QuestionDec.OnGetRiddle);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw){
			// Unlike the other actions, this reads the parameter through the indexer with a string
			// cast instead of Get<T>.
			bw.Write((string)actionParam ["answer"]);
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["ID"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
