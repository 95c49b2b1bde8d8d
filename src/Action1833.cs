using UnityEngine;

/// <summary>
/// Sends a code string and reads back the gained amount and the resulting total.
/// </summary>
public class Action1833 : GameAction
{
	private ActionResult actionResult = null;
	
    public Action1833() : base(1833)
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
		WriteBinary(writer, delegate(System.IO.BinaryWriter bw){
			// BinaryWriter writes the string with a length prefix, so the server must read it the
			// same way.
			bw.Write(actionParam.Get<string>("Code"));
		});
	}
	
	
	///<summary> 
	///函数功能 : 根据服务器返回的值，处理解析数据包
	///参数     : NetReader reader  数据包
	///返回值   : void
	///</summary> 
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		
		actionResult["AddLingStone"] = reader.getInt();
		actionResult["FinalLingStone"] = reader.getInt();
	}
	
	///<summary> 
	/// 函数功能 : 返回处理数据结果
	/// 返回值   : ActionResult 返回脚本自定义的数据结果 
	///</summary> 
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
