/*
 * Sends a signed change taken from the "deltaNum" parameter and stores the single int reply as
 * CurHomeCoin.
 */
using UnityEngine;

public class Action1901 : GameAction
{
	private ActionResult actionResult=null;

	public Action1901():base(1901)
	{
	}

	//deltaNum
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The lookup key is lowercase "deltaNum", while the field written is "DeltaNum".
		writer.writeInt32("DeltaNum",actionParam.Get<int>("deltaNum"));
	}

	
	protected override void DecodePackage(NetReader reader)
	{
		actionResult=new ActionResult();
		actionResult["CurHomeCoin"]=reader.getInt();
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
