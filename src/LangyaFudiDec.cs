/*
 * Parses responses for a timed group practice feature and pushes the results to the "LangyaFudi"
 * layer when it is open. Every handler first logs and drops a null response. The shared flag
 * Global.GetInstance.Fairyland.isInLangyaFudiPra is copied from the query status, set true on
 * start and false on end. It therefore tracks practice state even while the layer is closed. The
 * start and end handlers show any server Description, delaying it until the end of a running
 * battle.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class LangyaFudiDec
{
	public static void OnGetQueryPracticeGroup(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("查询分组修炼失败");
			return;
		}

		// The byte and short values are widened to int so the free and bought counts can be summed
		// into the remaining count passed to the layer.
		int EveryDayNum = (byte)actionResult ["EveryDayNum"]; //每日免费次数
		int BuyNum = (short)actionResult ["BuyNum"];//购买次数
		int Energy = (int)actionResult ["Energy"];//能量
		int TotalMintues = (int)actionResult ["TotalMintues"];//剩余时间
		bool Status = (byte)actionResult ["Status"] == 1;//是否在修炼中
		short EveryDayBuyNum = (short)actionResult ["EveryDayBuyNum"];//每日可购买次数
		
		Global.GetInstance.Fairyland.isInLangyaFudiPra = Status;
		
		List<BiwuInfo> list = new List<BiwuInfo> ();

		ActionResult[] PracticeItemList = (ActionResult[])actionResult ["PracticeItemList"];
		for (int i = 0; i < PracticeItemList.Length; i++)
		{
			BiwuInfo info = new BiwuInfo ();
			// UserId is boxed as uint, so it must be unboxed as uint before the int cast; ids
			// above int.MaxValue become negative.
			info.id = (int)(uint)PracticeItemList[i]["UserId"] ;
			info.level = (short)PracticeItemList[i]["RoleLv"] ;
			info.sect = (byte)PracticeItemList[i]["Group"] ;
			info.name = (string)PracticeItemList[i]["Name"] ;
			list.Add (info);
		}

		LangyaFudiLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<LangyaFudiLayer> ("LangyaFudi");
		if (layer != null)
		{
			layer.UpdatePanel (list, Status, EveryDayNum+BuyNum, Energy, TotalMintues, EveryDayBuyNum);
		}
	}
	
	public static void OnGetBeginPractice(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取参加修炼失败");
			return;
		}
		
		int EveryDayNum = (byte)actionResult ["EveryDayNum"]; //每日免费次数
		int BuyNum = (short)actionResult ["BuyNum"];//购买次数 
		string Description = (string)actionResult["Description"];
		// A null or empty description means a plain success message; otherwise the server text is
		// shown and also added as a system chat line.
		if(string.IsNullOrEmpty(Description))
		{
			GameBase.Msg ("参加修炼成功","Successfully participated in the cultivation",true);
		}else{
		  // The lambda captures Description, so it can run later, when the battle finishes,
		  // without needing the response.
		  Action execute = () =>
			{
				 GameBase.Msg (Description);
				 ChatInfo info = new ChatInfo ();
				 info.msg = Description;
				 
				 ChatJyLayer layer2 = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer> ("ChatJy");			
				 info.dateTime = DateTime.Now;
				 
				 if (layer2 != null && !string.IsNullOrEmpty (info.msg))
				 {
					 layer2.AddSystemChat (info);
				 }
			};
			 // If a Battle layer exists, the message is queued to run at battle end; otherwise it
			 // runs at once.
			 Battle battleLayer = GameEnvironment.GetInstance.GetSceneLayerController<Battle> ("Battle");
			if(battleLayer != null)
			{
				battleLayer.AddCallbackAtEnd(execute);
			}else{
				execute();
			}
		}

		// Set after the message is shown or queued, whether or not the layer is open.
		Global.GetInstance.Fairyland.isInLangyaFudiPra = true;
		LangyaFudiLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<LangyaFudiLayer> ("LangyaFudi");
		if (layer != null)
		{
			layer.StartPraticeSuccess();
		}
	}
	
	public static void OnGetEndPractice(ActionResult actionResult)
	{
		 if (actionResult == null)
		{
			Debug.Log("获取取消修炼失败");
			return;
		}
		
		string Description = (string)actionResult["Description"];
		if(string.IsNullOrEmpty(Description))
		{
			GameBase.Msg ("取消修炼成功","Cancel cultivation successfully",true);
		}else{
		  Action execute = () =>
			{
				 GameBase.Msg (Description);
				 ChatInfo info = new ChatInfo ();
				 info.msg = Description;
				 
				 ChatJyLayer layer2 = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer> ("ChatJy");			
				 info.dateTime = DateTime.Now;
				 
				 if (layer2 != null && !string.IsNullOrEmpty (info.msg))
				 {
					 layer2.AddSystemChat (info);
				 }
			};
			 Battle battleLayer = GameEnvironment.GetInstance.GetSceneLayerController<Battle> ("Battle");
			if(battleLayer != null)
			{
				battleLayer.AddCallbackAtEnd(execute);
			}else{
				execute();
			}
		}

		Global.GetInstance.Fairyland.isInLangyaFudiPra = false;
		LangyaFudiLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<LangyaFudiLayer> ("LangyaFudi");
		if (layer != null)
		{
			layer.StartPraticeSuccess();
		}
	}
	
	public static void OnGetPracticeBuyNum(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取购买挑战次数失败");
			return;
		}
		
		int EveryDayNum = (byte)actionResult ["EveryDayNum"]; //每日免费次数
		int BuyNum = (short)actionResult ["BuyNum"];//购买次数
		// Xianshi is overwritten with the server's balance rather than reduced locally.
		Global.GetInstance.Fairyland.Xianshi = (int)actionResult["xianStone"];
		short EveryDayBuyNum = (short)actionResult ["EveryDayBuyNum"];//每日可购买次数
		
		GameBase.Msg (739);
		
		LangyaFudiLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<LangyaFudiLayer> ("LangyaFudi");
		if (layer != null)
		{
			layer.PracticeBuyNumSuccess (EveryDayNum + BuyNum, EveryDayBuyNum);
		}
	}

	public static void OnGetTotalTime(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取修炼时间失败");
			return;
		}

		LangyaFudiLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<LangyaFudiLayer> ("LangyaFudi");
		if (layer != null)
		{
			// Time is unboxed as int and forwarded; nothing is stored here.
			layer.OnGetTotalTime ((int)actionResult["Time"]);
		}
	}
}
