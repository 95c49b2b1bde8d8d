using UnityEngine;

/// <summary>
/// Reads the previous day's level and experience and whether recovery is currently allowed.
/// </summary>
public class Action1834 : GameAction
{
	private ActionResult actionResult = null;
	
    public Action1834() : base(1834)
	{
    }
	
	///<summary>
	///函数功能 : 根据发送到服务器的参数封面数据包
	///参数     : NetWriter writer   数据包
	///参数     : ActionParam actionParam    发送服务器的属性
	///返回值   : void
	///</summary> 
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	
	
	///<summary>
	///函数功能 : 根据服务器返回的值，处理解析数据包
	///参数     : NetReader reader  数据包
	///返回值   : void
	///</summary> 
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		
		actionResult["LastDayRoleLv"] = reader.getUShort();
		actionResult["LastDayExp"] = reader.getInt();
		// Whether recovery is allowed is a byte flag, not a bool.
		actionResult["IsCanFindExp"] = reader.getByte();
	}
	
	///<summary>
	///函数功能 : 返回处理数据结果
	///返回值   : ActionResult 返回脚本自定义的数据结果 
	///</summary> 
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
