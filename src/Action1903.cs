/*
 * Sends an empty request and decodes three ints, in order, as home level, current experience, and
 * experience needed to level up.
 */
using UnityEngine;

public class Action1903 : GameAction
{
	private ActionResult actionResult=null;

	public Action1903():base(1903)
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
