using UnityEngine;
using System.IO;

/// <summary>
/// Requests recovery of lost experience in the chosen mode and reads back the recovered amounts.
/// </summary>
public class Action1835 : GameAction
{
	private ActionResult actionResult = null;
	
    public Action1835() : base(1835)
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
		WriteBinary(writer, delegate(BinaryWriter bw){
				// The mode byte is 0 for full recovery and 1 for experience only.
				bw.Write(actionParam.Get<byte>("Type")); // 0-全力寻找,1-只找经验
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
		
		actionResult["FindExp"] = reader.getInt();
		actionResult["FindPetExp"] = reader.getInt();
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
