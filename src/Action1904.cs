/*
 * Sends an empty request and decodes the same three ints as Action1903, in the same order, under
 * the same keys.
 */
using UnityEngine;

public class Action1904 : GameAction
{
	private ActionResult actionResult=null;

	public Action1904():base(1904)
	{
	}
	
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult=new ActionResult();
		actionResult["HomeLevel"]=reader.getInt();
		actionResult["HomeExp"]= reader.getInt();
		actionResult["HomeLevelUpExp"]=reader.getInt();
	}
	
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
