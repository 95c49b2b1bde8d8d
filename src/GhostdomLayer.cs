/*
 * Builds a three-tab ghost realm panel: rules with sign-up and entry buttons, a medal shop, and an
 * adventure title section, with labels in English or Chinese. Init hooks the shop scroll view to
 * OnInitShopItem, sends the shop list and detail info requests, binds the buttons and sets the
 * English texts. UpdatePanel and UpdateShopList redraw the panel from values their callers pass
 * in. AddComponentTts builds a spoken gesture menu with one detail menu per tab and stores their
 * ids, which OnToggleClick later jumps to. The scroll view and the spoken shop element read the
 * same shopList, and buying starts in InputNumber.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class GhostdomLayer : GameBase
{
	/// <summary>
	/// Last tab index chosen through OnToggleClick, 0 to 2. Nothing else in the class reads it.
	/// </summary>
	private int nowType;

	/// <summary>
	/// Ids of the three detail menus that AddComponentTts creates and OnToggleClick jumps to. They
	/// hold 0 until AddComponentTts has run.
	/// </summary>
	private int part1DetailMenuId;

	private int part2DetailMenuId;

	private int part3DetailMenuId;

	/// <summary>
	/// Backing data for both the scroll view and the dynamic voice element. UpdateShopList refills
	/// this same instance in place, so the reference handed to CreateDynamicElement keeps seeing
	/// current items.
	/// </summary>
	private List<HomeShopInfoItem> shopList = new List<HomeShopInfoItem>();

	public override void Init()
	{
		// The item callback is set before the shop request goes out, so items built later from the
		// reply use OnInitShopItem.
		base.transform.Find("Bg/Shop/ScrollView/Viewport").GetComponent<UIWarpContent>().onInitializeItem = OnInitShopItem;
		// The 6 here is the same value BuyHomeShopItem passes, so requests and purchases target
		// the same shop.
		HomeLogicEnc.ReqHomeShopInfoList(6);
		GhostdomEnc.GetGhostExploreDetailInfo();
		ButtonAddListener();
		// The intro quotes the score needed for title 161, the id UpdateTitle shows when no title
		// is held yet.
		string text = string.Format("称号介绍：\n每一个冒险者当冒险积分达到{0}分时，可领取冒险称号，领取称号后，当总冒险积分达到对应分数时，可将称号升级，升级后属性加成更多。", ExploreTitleData.GetInstance.GetNeedFraction(161));
		string text2 = string.Format("Title Introduction:\nEvery adventurer can claim an adventure title when their adventure score reaches {0}. After claiming, when the total adventure score reaches the corresponding amount, the title can be upgraded for more attribute bonuses.", ExploreTitleData.GetInstance.GetNeedFraction(161));
		// The title intro picks its language from PlatformAdaptManage, while the block below uses
		// the inherited UseEnglish. When UseEnglish is false, the tab and rule texts stay as they
		// are.
		base.transform.Find("Bg/Title/Text").GetComponent<Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? text2 : text);
		if (UseEnglish)
		{
			base.transform.Find("Bg/Left/0/Text").GetComponent<Text>().text = "Ghost Realm Adventure";
			base.transform.Find("Bg/Left/1/Text").GetComponent<Text>().text = "Medal Shop";
			base.transform.Find("Bg/Left/2/Text").GetComponent<Text>().text = "Claim Title";
			base.transform.Find("Bg/Rule/Viewport/Content/0").GetComponent<Text>().text = "Introduction to Activity Rules:\n1. The Ghost Realm is opened daily from 13:00 to 13:30 and 23:00 to 23:30 Beijing time. Characters reaching level 50 can spend a certain amount of immortal coins to enter the Ghost Realm, which can only be entered once a day.";
			base.transform.Find("Bg/Rule/Viewport/Content/1").GetComponent<Text>().text = "2. The Ghost Realm is divided into 5 levels, and characters of different levels will enter different levels. Level 1: 50 to 69 levels, Level 2: 70 to 89 levels, Level 3: 90 to 109 levels, Level 4: 110 to 129 levels, and Level 5: 130 levels and above.";
			base.transform.Find("Bg/Rule/Viewport/Content/2").GetComponent<Text>().text = "3. There are treasure chests and ghostly creatures scattered in the scene. Talking to a treasure chest can unlock it, earning adventure points. After opening 10 treasure chests, the adventure points earned will decrease. After opening 20 treasure chests, only a small amount of adventure points will be earned. Opening the first 10 treasure chests has a chance to obtain items. Approaching a ghostly creature will initiate a battle. Defeating a ghostly creature can earn a small amount of adventure points.";
			base.transform.Find("Bg/Rule/Viewport/Content/3").GetComponent<Text>().text = "4. Players can also choose to manually initiate challenges with other players. The victorious side will receive 20% of the defeated side's resource points (at least 100 points). In the event of a draw, neither side's resources will change. Each event allows players to earn up to 1500 points by seizing resources from other players.";
			base.transform.Find("Bg/Rule/Viewport/Content/4").GetComponent<Text>().text = "5. After the battle ends, the party who initiated the challenge will enter a 90-second challenge cooldown state, while the defeated party will receive a 150-second protection from challenges.";
			base.transform.Find("Bg/Rule/Viewport/Content/5").GetComponent<Text>().text = "6. Once you leave the Ghost Realm midway, you will not be able to re-enter it.";
			base.transform.Find("Bg/Rule/Viewport/Content/6").GetComponent<Text>().text = "7. After the Ghost Realm is closed, no rewards will be obtained.";
			base.transform.Find("Bg/Rule/Viewport/Content/7").GetComponent<Text>().text = "8. After the event, rewards will be given to each player based on their adventure points: adventure medals, immortal coins, total accumulated adventure points, character experience, etc. Each event can only earn a maximum of 100 adventure medals.";
			base.transform.Find("Bg/Rule/Viewport/Content/8").GetComponent<Text>().text = "9. Adventure medals can be used to purchase items in the medal shop.";
			base.transform.Find("Bg/Rule/Viewport/Content/9").GetComponent<Text>().text = "10. When the total accumulated adventure points reach a certain threshold, you can claim the corresponding title.";
			base.transform.Find("Bg/Rule/Viewport/Content/10").GetComponent<Text>().text = "11. In the event scene, you cannot teleport to other scenes.";
		}
	}

	/// <summary>
	/// Binds close, tab, sign-up, enter and title buttons. Sign-up and enter act only after a
	/// confirmation dialog.
	/// </summary>
	private void ButtonAddListener()
	{
		base.transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			Object.Destroy(base.gameObject);
		});
		for (int i = 0; i < 3; i++)
		{
			// Copies the loop index so each tab's closure keeps its own value rather than the
			// final value of i.
			int type = i;
			base.transform.Find($"Bg/Left/{type}").GetComponent<EXUI>().onClick.AddListener(delegate
			{
				OnToggleClick(type);
			});
		}
		base.transform.Find("Bg/Rule/SignUpBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			// The shown cost is role level times 1000, so level 60 shows 60000. The sign-up
			// request itself carries no amount.
			string msgText = $"本次报名需要花费{Global.GetInstance.Fairyland.RoleLv * 1000}仙币，是否确定报名？";
			string text = $"Registration costs {Global.GetInstance.Fairyland.RoleLv * 1000} immortal coins. Are you sure you want to sign up?";
			GameBase.CreateMakeSure(msgText, delegate
			{
				GhostdomEnc.GetSignUpGhostExplore();
			}, null, text, downNotClose: false);
		});
		base.transform.Find("Bg/Rule/FlyBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			string msgText = $"进入鬼境需要花费{Global.GetInstance.Fairyland.RoleLv * 1000}仙币，是否确定进入？";
			string text = $"Entering the Ghost Realm costs {Global.GetInstance.Fairyland.RoleLv * 1000} immortal coins. Are you sure you want to enter?";
			GameBase.CreateMakeSure(msgText, delegate
			{
				// The transfer request is sent first, then the panel closes itself.
				GhostdomEnc.GetTransferGhostExploreMap();
				Object.Destroy(base.gameObject);
			}, null, text, downNotClose: false);
		});
		base.transform.Find("Bg/Title/Btn").GetComponent<Button>().onClick.AddListener(delegate
		{
			// One request serves both claiming and upgrading. The server decides which one
			// applies.
			GhostdomEnc.GetGhostExploreGetTitleOrUpgrade();
		});
	}

	/// <summary>
	/// Moves gesture focus to the detail menu of the chosen tab. Indexes outside 0 to 2 only update
	/// nowType.
	/// </summary>
	private void OnToggleClick(int type)
	{
		nowType = type;
		switch (type)
		{
		case 0:
			JumpToLayer(part1DetailMenuId, -1, ScreenArea.Screen_PartI);
			break;
		case 1:
			JumpToLayer(part2DetailMenuId, -1, ScreenArea.Screen_PartI);
			break;
		case 2:
			JumpToLayer(part3DetailMenuId, -1, ScreenArea.Screen_PartI);
			break;
		}
	}

	/// <summary>
	/// Refreshes medals, scores and title in that order. activityStatus is accepted but not used.
	/// </summary>
	public void UpdatePanel(byte activityStatus, int score, int totalScore, short titleId)
	{
		UpdateMedal();
		UpdateTotalScorel(totalScore, score);
		UpdateTitle(titleId);
	}

	public void UpdateMedal()
	{
		if (PlatformAdaptManage.GetInstance.UseEnglish)
		{
			base.transform.Find("Bg/Shop/Medal/Text").GetComponent<Text>().text = $"Adventure Medal: {Global.GetInstance.Fairyland.AdventureMedal}";
		}
		else
		{
			base.transform.Find("Bg/Shop/Medal/Text").GetComponent<Text>().text = $"冒险勋章：{Global.GetInstance.Fairyland.AdventureMedal}";
		}
	}

	/// <summary>
	/// Writes both score labels. The spoken menu later reads these label texts back.
	/// </summary>
	public void UpdateTotalScorel(int totalScore, int score)
	{
		if (PlatformAdaptManage.GetInstance.UseEnglish)
		{
			base.transform.Find("Bg/Title/TotalScore/Text").GetComponent<Text>().text = $"Total Adventure Score: {totalScore}";
			base.transform.Find("Bg/Title/Score/Text").GetComponent<Text>().text = $"Current Adventure Score: {score}";
		}
		else
		{
			base.transform.Find("Bg/Title/TotalScore/Text").GetComponent<Text>().text = $"总冒险积分：{totalScore}";
			base.transform.Find("Bg/Title/Score/Text").GetComponent<Text>().text = $"当前冒险积分：{score}";
		}
	}

	/// <summary>
	/// Shows the next title to aim for. For example, 0 becomes 161 with a Claim button, 163 becomes
	/// 164 with Upgrade, and 168 or higher shows the maximum-title text.
	/// </summary>
	public void UpdateTitle(short titleId)
	{
		if (titleId >= 168)
		{
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/Title/Image/Text").GetComponent<Text>().text = "Max level adventure title claimed";
				base.transform.Find("Bg/Title/Btn/Text").GetComponent<Text>().text = "Upgrade";
			}
			else
			{
				base.transform.Find("Bg/Title/Image/Text").GetComponent<Text>().text = "已领取最高级冒险称号";
				base.transform.Find("Bg/Title/Btn/Text").GetComponent<Text>().text = "升级";
			}
		}
		else
		{
			if (titleId == 0)
			{
				titleId = 161;
			}
			else
			{
				titleId = (short)(titleId + 1);
			}
			base.transform.Find("Bg/Title/Image/Text").GetComponent<Text>().text = ExploreTitleData.GetInstance.GetDescribe(titleId);
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/Title/Btn/Text").GetComponent<Text>().text = ((titleId == 161) ? "Claim" : "Upgrade");
			}
			else
			{
				base.transform.Find("Bg/Title/Btn/Text").GetComponent<Text>().text = ((titleId == 161) ? "领取" : "升级");
			}
		}
	}

	/// <summary>
	/// ClearAll runs before Init so old items are dropped, then the view is rebuilt for the new
	/// count. An empty list builds no items.
	/// </summary>
	public void UpdateShopList(List<HomeShopInfoItem> list)
	{
		UIWarpContent component = base.transform.Find("Bg/Shop/ScrollView/Viewport").GetComponent<UIWarpContent>();
		component.ClearAll();
		shopList.Clear();
		shopList.AddRange(list);
		component.Init(shopList.Count);
	}

	/// <summary>
	/// UIWarpContent calls this for each item it lays out. dataIndex must be a valid index into
	/// shopList.
	/// </summary>
	private void OnInitShopItem(GameObject go, int dataIndex)
	{
		HomeShopInfoItem item = shopList[dataIndex];
		go.transform.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(item.ItemID);
		// The icon loads asynchronously, and the sprite is set whenever the load callback fires.
		GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(item.ItemID).ToString(), delegate(Object obj)
		{
			go.transform.Find("IconBg/Icon").GetComponent<Image>().sprite = (Sprite)obj;
		});
		// A CanBuyNum of 255 leaves the count label empty. InputNumber also skips the limit for
		// that value.
		if (item.CanBuyNum == 255)
		{
			go.transform.Find("IconBg/CanBuyNum").GetComponent<Text>().text = "";
		}
		else
		{
			go.transform.Find("IconBg/CanBuyNum").GetComponent<Text>().text = item.CanBuyNum.ToString();
		}
		go.transform.Find("Describe").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(item.ItemID);
		go.transform.Find("BuyPrice").GetComponent<Text>().text = item.MoneyNumber.ToString();
		// Items are reused, so old listeners are removed first. Otherwise one press would start a
		// purchase for every item this object has shown.
		go.transform.Find("BuyBtn").GetComponent<Button>().onClick.RemoveAllListeners();
		go.transform.Find("BuyBtn").GetComponent<Button>().onClick.AddListener(delegate
		{
			InputNumber(item);
		});
	}

	/// <summary>
	/// Opens a quantity dialog and sends the purchase only after the range, medal and password
	/// checks pass.
	/// </summary>
	private void InputNumber(HomeShopInfoItem item)
	{
		GameBase.CreateInputSure(delegate(InputSureLayer obj)
		{
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				obj.Tip = "Please enter the purchase quantity:";
				obj.inputTtsName = "Purchase Quantity";
			}
			else
			{
				obj.Tip = "请输入购买数量：";
				obj.inputTtsName = "购买数量";
			}
			obj.Input.characterLimit = 3;
			obj.Input.contentType = InputField.ContentType.IntegerNumber;
			obj.Input.text = "1";
			// The cap starts at 999 and drops to the item limit and the affordable count. With 50
			// medals, price 20 and limit 3, min(3, 50/20=2) gives 2. With 10 medals the result is
			// 0, which is clamped up to 1.
			int num = 999;
			if (item.CanBuyNum != 255)
			{
				num = Mathf.Min(item.CanBuyNum, num);
			}
			if (item.MoneyNumber > 0)
			{
				int num2 = Global.GetInstance.Fairyland.AdventureMedal / item.MoneyNumber;
				num = Mathf.Min(num2, num);
			}
			num = Mathf.Clamp(num, 1, 999);
			// A cap that ends at exactly 255 is lowered to 254.
			if (num == 255)
			{
				num = 254;
			}
			obj.maxNum = num;
			obj.OnSure = delegate
			{
				int numberClaim;
				// Text that does not parse counts as 0, which triggers the greater-than-zero
				// message below.
				if (!int.TryParse(obj.Input.text.Trim(), out numberClaim))
				{
					numberClaim = 0;
				}
				int totalCost = item.MoneyNumber * numberClaim;
				if (numberClaim <= 0)
				{
					GameBase.Msg("请输入大于0的整数", "Please enter an integer greater than 0");
				}
				else
				{
					GlobalHome fairyland = Global.GetInstance.Fairyland;
					// The cost check runs here because the clamp above can still allow 1 when even
					// one item is unaffordable.
					if (totalCost > Global.GetInstance.Fairyland.AdventureMedal)
					{
						GameBase.Msg($"勋章不足，当前勋章{Global.GetInstance.Fairyland.AdventureMedal}", $"Insufficient medals, current medals: {Global.GetInstance.Fairyland.AdventureMedal}");
					}
					else
					{
						string str = $"购买<color=yellow>{numberClaim}</color>个<color=yellow>{HomeItemData.GetInstance.GetItemName(item.ItemID)}</color>需要<color=yellow>{totalCost}</color>勋章，确定要购买吗？";
						string msgText = $"Buying <color=yellow>{numberClaim}</color> <color=yellow>{HomeItemData.GetInstance.GetItemName(item.ItemID)}</color> costs <color=yellow>{totalCost}</color> medals. Are you sure you want to buy?";
						// The purchase and the local chat note both run inside the password
						// confirmation callback. The callback ignores inputPassword.
						fairyland.UseItemPasswordSure(str, delegate(string inputPassword)
						{
							HomeLogicEnc.BuyHomeShopItem(item.GoodID, numberClaim, 6, 0);
							ChatInfo chatInformation = new ChatInfo
							{
								msg = ((!PlatformAdaptManage.GetInstance.UseEnglish) ? $"花费了{totalCost}勋章，购买{numberClaim}个{HomeItemData.GetInstance.GetItemName(item.ItemID)}" : $"Spent {totalCost} medals to buy {numberClaim} {HomeItemData.GetInstance.GetItemName(item.ItemID)}")
							};
							// The chat note is added right after the request is sent, without
							// waiting for a reply, and only if a ChatJy layer exists.
							ChatJyLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
							chatInformation.dateTime = System.DateTime.Now;
							if (sceneLayerController != null && !string.IsNullOrEmpty(chatInformation.msg))
							{
								sceneLayerController.AddSystemChat(chatInformation);
							}
						}, isSend: false, msgText);
					}
				}
			};
		});
	}

	/// <summary>
	/// Builds the spoken gesture menu: three tab entries, then one detail menu per tab, then focus
	/// on the root.
	/// </summary>
	public override void AddComponentTts()
	{
		for (int i = 0; i < 3; i++)
		{
			int closureInt = i;
			// The spoken label text is read fresh on every callback, so it follows whatever
			// language the tab text currently shows.
			Toggle go = base.transform.Find($"Bg/Left/{closureInt}").GetComponent<Toggle>();
			CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					if (PlatformAdaptManage.GetInstance.UseEnglish)
					{
						cb.SoundString = go.transform.Find("Text").GetComponent<Text>().text + " Button";
					}
					else
					{
						cb.SoundString = go.transform.Find("Text").GetComponent<Text>().text + "按钮";
					}
				}
				else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					// Turns the toggle on, then invokes the EXUI click bound in ButtonAddListener,
					// which calls OnToggleClick.
					go.isOn = true;
					go.GetComponent<EXUI>().onClick.Invoke();
				}
			}, ScreenArea.Screen_PartI, null, go.transform);
		}
		// Each call returns an id, and later CreateMenuElement calls use that id to add entries
		// under its menu.
		part1DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
		part2DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
		part3DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
		CreateMenuElement(part1DetailMenuId, "进入鬼境", "Enter Ghost Realm", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Rule/FlyBtn").GetComponent<Button>());
		// Adds one entry for each child of Content. The children must be named 0 to n-1, since
		// each is found by its index.
		for (int j = 0; j < base.transform.Find("Bg/Rule/Viewport/Content").childCount; j++)
		{
			int closureId = j;
			Text item = base.transform.Find($"Bg/Rule/Viewport/Content/{closureId}").GetComponent<Text>();
			CreateMenuElement(part1DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = GlobalMethod.ReplaceSymbol(item.text);
				}
			}, ScreenArea.Screen_PartI, null, item);
		}
		// param.Index indexes shopList directly, so the element must only request indexes that
		// exist in the current list.
		CreateDynamicElement(part2DetailMenuId, "勋章商店商品", "Medal Shop Items", delegate(DGCallbackParams param)
		{
			HomeShopInfoItem homeShopInfoItem = shopList[param.Index];
			switch (param.Type)
			{
			case ActionCallBackUpdate.Update_cb_SoundText:
			{
				string itemName = HomeItemData.GetInstance.GetItemName(homeShopInfoItem.ItemID);
				string itemDec = HomeItemData.GetInstance.GetItemDec(homeShopInfoItem.ItemID);
				string text15 = "";
				string text16 = "";
				// Mirrors OnInitShopItem: the remaining count is spoken only when CanBuyNum is not
				// 255.
				if (homeShopInfoItem.CanBuyNum != 255)
				{
					text15 = "，今日还可购买数量" + homeShopInfoItem.CanBuyNum;
					text16 = ", remaining daily quantity " + homeShopInfoItem.CanBuyNum;
				}
				string chinese = $"{itemName}，价格{homeShopInfoItem.MoneyNumber}勋章{text15}，{itemDec},点击可进行购买";
				string english = $"{itemName}, Price {homeShopInfoItem.MoneyNumber} medals{text16}, {itemDec}, double tap to buy";
				PlatformAdaptManage.GetInstance.PlayTextSound(chinese, english);
				break;
			}
			case ActionCallBackUpdate.Update_cb_function:
				// Activation opens the same quantity dialog that the shop item's buy button opens.
				InputNumber(homeShopInfoItem);
				break;
			}
		}, shopList, ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, base.transform.Find("Bg/Shop/ScrollView/Viewport").GetComponent<UIWarpContent>());
		// Reads the medal label that UpdateMedal writes.
		CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = base.transform.Find("Bg/Shop/Medal/Text").GetComponent<Text>().text;
			}
		}, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Shop/Medal"));
		CreateMenuElement(part3DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = base.transform.Find("Bg/Title/Text").GetComponent<Text>().text;
			}
		}, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Title/Text"));
		CreateMenuElement(part3DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = base.transform.Find("Bg/Title/Image/Text").GetComponent<Text>().text;
			}
		}, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Title/Image"));
		CreateMenuElement(part3DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = base.transform.Find("Bg/Title/Btn/Text").GetComponent<Text>().text;
			}
			else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
			{
				// Invokes the title button's own click, so voice and touch send the same request.
				base.transform.Find("Bg/Title/Btn").GetComponent<Button>().onClick.Invoke();
			}
		}, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Title/Btn").GetComponent<Button>());
		CreateMenuElement(part3DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = base.transform.Find("Bg/Title/TotalScore/Text").GetComponent<Text>().text;
			}
		}, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Title/TotalScore"));
		CreateMenuElement(part3DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = base.transform.Find("Bg/Title/Score/Text").GetComponent<Text>().text;
			}
		}, ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Title/Score"));
		// Moves focus to the root menu once all entries exist.
		JumpToLayer(0, 0, ScreenArea.Screen_PartI);
	}
}
