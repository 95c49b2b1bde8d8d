/*
 * Handles server replies for the home exchange. Each handler only logs when the reply is null.
 * Otherwise it updates shared Fairyland values such as stone, coin or bag counts, then calls the
 * matching method on the "JiaoYiHang" layer, skipping that call when the layer is not open.
 * Refresh, list, own-sales, sell, take-back, buy and sell-limit replies each have their own
 * handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HomeExchangeDec
{
	public static void OnRefreshExchange(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取交易所列表失败");
		}
		else
		{
			int itemSellLimit = (short)actionResult["SellLimit"];
			DateTime d = DateTime.FromBinary((long)actionResult["RefreshTime"]);
			// The next refresh comes 20 minutes after RefreshTime, and it is measured against UTC
			// shifted by 8 hours. For example, a RefreshTime 5 minutes ago gives 15 minutes left.
			// The clamp turns an overdue time into 0 and caps odd values at 20.
			double a = (d.AddMinutes(20.0) - DateTime.UtcNow.AddHours(8.0)).TotalMinutes;
			double timeToRefresh = Mathf.Clamp((float)a, 0f, 20f);
			Global.GetInstance.Fairyland.Xianshi = (int)actionResult["XianStone"];
			HomeExchangeLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<HomeExchangeLayer>("JiaoYiHang");
			if (sceneLayerController != null)
			{
				sceneLayerController.RefreshExchangeRespone(itemSellLimit, timeToRefresh);
			}
		}
	}

	public static void OnGetExchangeList(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取交易所列表失败");
		}
		else
		{
			ActionResult[] array = (ActionResult[])actionResult["ExchangeList"];
			HomeExchangeLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<HomeExchangeLayer>("JiaoYiHang");
			if (sceneLayerController != null)
			{
				sceneLayerController.updateExchangeUIWarpContent(array);
			}
		}
	}

	public static void OnGetMySellList(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取我的寄售列表失败");
		}
		else
		{
			List<HomeShopInfoItem> list = new List<HomeShopInfoItem>();
			// Each entry becomes a HomeShopInfoItem with its sale UUID, item id, count and price.
			ActionResult[] array = (ActionResult[])actionResult["MySellList"];
			for (int i = 0; i < array.Length; i++)
			{
				HomeShopInfoItem homeShopInfoItem = new HomeShopInfoItem();
				homeShopInfoItem.ItemUUID = (string)array[i]["SellUUID"];
				homeShopInfoItem.ItemID = (int)array[i]["ItemId"];
				homeShopInfoItem.ItemNum = (int)array[i]["Num"];
				homeShopInfoItem.MoneyNumber = (int)array[i]["Price"];
				DateTime result = default(DateTime);
				// A failed parse leaves result at its default of year 1. That case is detected
				// next and replaced by the current UTC+8 time.
				DateTime.TryParse((string)array[i]["Time"], out result);
				if (result.Year == 1)
				{
					result = DateTime.UtcNow.AddHours(8.0);
				}
				// Listings expire three days after their time. For example, an unparseable "Time"
				// gives an expiry three days from now.
				result = result.AddDays(3.0);
				homeShopInfoItem.expireTime = result;
				list.Add(homeShopInfoItem);
			}

			HomeExchangeLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<HomeExchangeLayer>("JiaoYiHang");
			if (sceneLayerController != null)
			{
				// SellTimes and SellNum are only read when the layer is open.
				var sellTimes = (byte)actionResult["SellTimes"];
				var sellNum = (byte)actionResult["SellNum"];
				sceneLayerController.updateMySellPanel(sellTimes, sellNum, list);
			}
		}
	}

	public static void OnGetSell(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取寄售信息失败");
		}
		else
		{
			// Passes the reply and key names to SetBagItemNum so the bag count can be updated; the
			// sell reply passes an empty item-id key, unlike take-back and buy.
			Global.GetInstance.Fairyland.SetBagItemNum(actionResult, "ItemUUID", "", "FreePropNum", "LimitPropNum");
			HomeExchangeLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<HomeExchangeLayer>("JiaoYiHang");
			if (sceneLayerController != null)
			{
				sceneLayerController.SellSuccess();
			}
		}
	}

	public static void OnGetTakeBack(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取取回信息失败");
		}
		else
		{
			Global.GetInstance.Fairyland.SetBagItemNum(actionResult, "ItemUuid", "ItemId", "FreePropNum", "LimitPropNum");
			HomeExchangeLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<HomeExchangeLayer>("JiaoYiHang");
			if (sceneLayerController != null)
			{
				sceneLayerController.TakeBackSuccess();
			}
		}
	}

	public static void OnGetBuy(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取购买信息失败");
		}
		else
		{
			GlobalHome fairyland = Global.GetInstance.Fairyland;
			fairyland.SetBagItemNum(actionResult, "ItemUUid", "ItemId", "FreePropNum", "LimitPropNum");
			// The coin balance is overwritten with the server's value rather than reduced locally.
			fairyland.HomeCoin = (int)actionResult["Xianbi"];
			HomeExchangeLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<HomeExchangeLayer>("JiaoYiHang");
			if (sceneLayerController != null)
			{
				// The popup, the purchase sound and the list reload only happen when the exchange
				// layer is open. RequestList fetches the list again so the bought entry no longer
				// shows.
				GameBase.Msg(739);
				AudioManager.PlayAudio("Voice/Wine/goumaichenggong");
				sceneLayerController.RequestList();
			}
		}
	}

	public static void OnGetExpandSellLimit(ActionResult actionResult)
	{
		if (actionResult == null)
		{
			Debug.Log("获取扩充寄售上限信息失败");
		}
		else
		{
			Global.GetInstance.Fairyland.Xianshi = (int)actionResult["XianStone"];
			HomeExchangeLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<HomeExchangeLayer>("JiaoYiHang");
			if (sceneLayerController != null)
			{
				// The new limit goes straight to the layer; only the stone balance is kept in
				// shared state.
				sceneLayerController.ExpandSuccess((short)actionResult["SellLimit"]);
			}
		}
	}
}
