using UnityEngine;
using System.IO;
using System;

/// <summary>
/// Reads exploration status, medals, scores and title; the reply goes to
/// GhostdomDec.OnGetGhostExploreDetailInfo.
/// </summary>
public class Action2051 : GameAction
{
	private ActionResult actionResult = null;
	
    public Action2051() : base(2051)
	{
		Callback = new Action<ActionResult>( GhostdomDec.OnGetGhostExploreDetailInfo );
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
		// The status is one byte; the medal count and both scores are ints and the title ID is a
		// short.
		actionResult[ "ActivityStatus" ] = reader.getByte();
		actionResult[ "AdventureMedal" ] = (int)reader.getInt();
		actionResult[ "Score" ] = (int)reader.getInt();
		actionResult[ "TotalScore" ] = (int)reader.getInt();
		actionResult[ "TitleId" ] = reader.getShort();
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
