/*
 * Sends a signed change taken from the "deltaNum" parameter and stores the single int reply as
 * CurXianBi.
 */
using UnityEngine;

public class Action1902 : GameAction
{
	private ActionResult actionResult=null;

	public Action1902():base(1902)
	{
	}
	
	//deltaNum
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The caller must supply the lowercase "deltaNum" key; the written field name is
		// "DeltaNum".
		writer.writeInt32("DeltaNum",actionParam.Get<int>("deltaNum"));
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		actionResult=new ActionResult();
		actionResult["CurXianBi"]=reader.getInt();
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
