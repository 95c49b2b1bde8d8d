/*
 * Sends an empty binary body and decodes a question: five scoring fields, the question text, then
 * a byte-counted list of answer option strings.
 */
using UnityEngine;
using System.IO;

public class Action2032 : GameAction
{
	private ActionResult actionResult=null;

	public Action2032():base(2032)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw){
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["ID"]=reader.getByte();
		actionResult["Time"]=reader.getByte();
		actionResult["RightCount"]=reader.getByte();
		actionResult["TotalRightCount"]=reader.getByte();
		actionResult["TotalScore"]=reader.getUShort();
		actionResult["Question"] = reader.readString();
		// The option count is one byte, so there are at most 255 options; zero yields an empty
		// AnswerOptArray.
		int ans_len=(int)reader.getByte();
		ActionResult[] out_list=new ActionResult[ans_len];
		for(int j=0;j<ans_len;++j){
			ActionResult tmp=new ActionResult();
			reader.recordBegin();
			// Each option becomes its own ActionResult with a single AnswerOpt key, read inside a
			// record pair.
			tmp["AnswerOpt"] = reader.readString();
			reader.recordEnd();
			out_list[j]=tmp;
		}
		actionResult["AnswerOptArray"]= out_list;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
