/*
 * Runs a player-to-player exchange screen. It shows other players' listings in three category
 * lists, buys from them, and manages the player's own consignment stalls: listing, retrieving and
 * adding stalls. Requests go out through HomeExchangeEnc, and public methods such as
 * RefreshExchangeRespone, updateExchangeUIWarpContent, updateMySellPanel, TakeBackSuccess,
 * ExpandSuccess and SellSuccess take in results, fill the data lists and rebuild the scrolling
 * views. Every view is rebuilt through UpdateUIWarpContent with one shared row callback,
 * onInitializeItem, which picks its lists from objectTypeIndex, so callers set that index around
 * each rebuild. selectIndex carries a clicked row into the later confirm and success steps, and
 * AddComponentTts builds a spoken gesture menu that drives the same buttons and lists.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;


public class HomeExchangeLayer : GameBase
{

	/// <summary>
	/// Listings in the props category; any ExchangeType other than 1 or 2 lands here. The gesture
	/// menu reads this list and propToggleList with the same index.
	/// </summary>
	List<HomeShopInfoItem> propList;//物品的列表
	/// <summary>
	/// Row components, appended by onInitializeItem as rows are built and emptied by
	/// UpdateUIWarpContent before each rebuild.
	/// </summary>
	List <EXUI> propToggleList;//物品列表实例引用列表

	/// <summary>
	/// Listings with ExchangeType 2, shown under tab index 1.
	/// </summary>
	List<HomeShopInfoItem> drugList;//药品的列表
	List <EXUI> drugToggleList;//药品列表实例引用列表

	/// <summary>
	/// Listings with ExchangeType 1, shown under tab index 2, so the server type and the tab index
	/// differ for drugs and food.
	/// </summary>
	List<HomeShopInfoItem> foodList;//食品的列表
	List <EXUI> foodToggleList;//食品列表实例引用列表

	/// <summary>
	/// The player's own listings; replaced wholesale by updateMySellPanel and shrunk one row at a
	/// time by TakeBackSuccess.
	/// </summary>
	List<HomeShopInfoItem> mySellList;//我正在寄售的物品的列表
	List <EXUI> mySellToggleList;//我正在寄售物品列表实例引用列表


	/// <summary>
	/// Besides the visible tab, this index tells onInitializeItem which list pair to fill and
	/// OnBuySureButtonClick which list to buy from; 3 is the my-listings view, which the
	/// three-entry toggle and list-name lookups cannot index.
	/// </summary>
	public int objectTypeIndex=0;//当前显示的是0物品，1药品，2食品,3我的寄售物品

	/// <summary>
	/// Data index of the last clicked row, set in OnItemButtoClick and read later by the buy,
	/// retrieve and TakeBackSuccess steps, so it must still name the same row when those run.
	/// </summary>
	int selectIndex=0; //当前选中按钮索引

	float startTime=0;//计时开始时间(弃用)

	/// <summary>
	/// "0" marks that no bag item has been picked; OnINeedSellButtonClick resets it to that and
	/// OnINeedSureButtonClick refuses to list while it holds it.
	/// </summary>
	string selectUUID="0";//当前选中的物品的UUID
	/// <summary>
	/// Highest allowed unit price for the picked item, taken from HomeItemData; 0 until an item is
	/// picked.
	/// </summary>
	int priceLimit=0;//当前选中的物品的价格上限

	/// <summary>
	/// Minutes until the next free refresh, kept as a fraction and counted down each frame; while
	/// above zero a refresh goes through the paid confirmation.
	/// </summary>
	double refreshTime=0;//刷新时间


	/// <summary>
	/// Free stalls, not the total: the total shown and checked elsewhere is this plus
	/// mySellList.Count.
	/// </summary>
	byte remainSellNum=0;//剩余的寄售摊位数
	/// <summary>
	/// Listings made today, compared against the fixed daily cap of 10.
	/// </summary>
	byte selNum=0;//今日已寄售数量
	/// <summary>
	/// Gesture-menu layer id of the stall-management page, assigned in AddComponentTts; it is 0
	/// until then, and SellSuccess jumps to it.
	/// </summary>
	int part2MainMenuId=0;


    /// <summary>
    /// The lists are created before the two requests go out, because the result handlers clear them
    /// and append to them.
    /// </summary>
    public override void Init()
    {		
		propList=new List<HomeShopInfoItem>();//物品的列表

		propToggleList=new List <EXUI>();//物品列表实例引用列表

		drugList=new List<HomeShopInfoItem>();//药品的列表

		drugToggleList=new List <EXUI>();//药品列表实例引用列表

		foodList=new List<HomeShopInfoItem>();//食品的列表

		foodToggleList=new List <EXUI>();//食品列表实例引用列表

		mySellList=new List<HomeShopInfoItem>();//我正在售物品的列表

		mySellToggleList=new List <EXUI>();//我正在售物品列表实例引用列表

		//请求交易所物品列表
		HomeExchangeEnc.RefreshExchangeList(0);

		//请求我寄售的物品列表
		HomeExchangeEnc.GetMySellList();
		ButtonAddListener();

	}

	//注册物品购买界面的按钮监听事件
	void ButtonAddListener()
	{

		// The three category toggles only switch which list is visible; they send no request,
		// since all three lists are filled together.
		transform.Find("Bg/ButtonManager/Bg1/propToggle").GetComponent<EXUI>().onClick.AddListener(()=>
			{

			OnExchangeToggleClick(0);


			}
		);

		transform.Find("Bg/ButtonManager/Bg1/drugToggle").GetComponent<EXUI>().onClick.AddListener(()=>
			{

			OnExchangeToggleClick(1);
			}
		);

		transform.Find("Bg/ButtonManager/Bg1/foodToggle").GetComponent<EXUI>().onClick.AddListener(()=>
		{

			OnExchangeToggleClick(2);

		}
	    );

		// The choice between a paid and a free refresh is made inside OnRefreshButtonClick.
		transform.Find("Bg/ButtonManager/refreshTime/refreshBtn").GetComponent<Button>().onClick.AddListener(OnRefreshButtonClick);

		transform.Find("Bg/ButtonManager/xianbiPanel/rechargeBtn").GetComponent<Button>().onClick.AddListener(()=>
			{


			OnRechargeButtonClick();


			});


        // Closing destroys the whole layer object instead of hiding it, so its lists and listeners
        // go with it.
        transform.Find("Bg/closeBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });


		transform.Find("MyExchangePanel/ButtonManager/ExchangeTip/expandBtn").GetComponent<Button>().onClick.AddListener(OnExpandButtonClick);

		transform.Find("MyExchangePanel/ButtonManager/iNeedExchangeBtn").GetComponent<Button>().onClick.AddListener(OnINeedSellButtonClick);

		transform.Find("MyExchangePanel/closeBtn").GetComponent<Button>().onClick.AddListener(OnCloseMySellButtonClick);

		// Both this button and the gesture menu's Confirm Buy element end in OnBuySureButtonClick,
		// which reads the count from the BuyPanel input field.
		transform.Find("Bg/BuyPanel/Bg/sureBtn").GetComponent<Button>().onClick.AddListener(()=>
			{

			OnBuySureButtonClick();
			}
		);

		transform.Find("Bg/BuyPanel/Bg/cancelBtn").GetComponent<Button>().onClick.AddListener(()=>
			{

			transform.Find("Bg/BuyPanel").gameObject.SetActive(false);
			}
		);


		// This button opens the picker over all tradable bag items, whatever their category.
		transform.Find("INeedExchangePanel/Bg/drugItemBtn").GetComponent<Button>().onClick.AddListener(OnINeedPropButtonClick);

		transform.Find("INeedExchangePanel/Bg/sureBtn").GetComponent<Button>().onClick.AddListener(OnINeedSureButtonClick);

		transform.Find("INeedExchangePanel/Bg/closeBtn").GetComponent<Button>().onClick.AddListener(()=>
			{

			transform.Find("INeedExchangePanel").gameObject.SetActive(false);
			}
		);

	}




	public override void UpdateLogic()
	{


		if(refreshTime>0)
		{
			// refreshTime is in minutes, so each frame converts it to seconds, subtracts
			// Time.deltaTime and converts back: 5 with a 0.02 s frame gives (300 - 0.02) / 60 =
			// 4.99967, which the truncating cast shows as 4. Once the value reaches zero the label
			// stops updating and keeps its last text.
			refreshTime=(refreshTime*60-Time.deltaTime)/60;

			if(PlatformAdaptManage.GetInstance.UseEnglish==true)
			{
				transform.Find("Bg/ButtonManager/refreshTime/timeText").GetComponent<Text>().text=
					"Next refresh: "+((int)refreshTime).ToString()+" min";
			}
			else
			{
				transform.Find("Bg/ButtonManager/refreshTime/timeText").GetComponent<Text>().text=
					"距离下次刷新："+((int)refreshTime).ToString()+"分钟";
			}
		}
	}



	public void updateMySellPanel(byte sellLimit, byte selNum,List<HomeShopInfoItem>mySellList)
	{
		// sellLimit is taken as free stalls here, as in RefreshExchangeRespone and ExpandSuccess.
		this.remainSellNum=sellLimit;//剩余的寄售摊位数
		this.selNum =selNum;//今日已寄售数量
		// The passed list is kept by reference, so later RemoveAt calls change that same list
		// object.
		this.mySellList=mySellList;
		updateMySellUIWarpContent();
	}


	public void updateMySellUIWarpContent()
	{
		


		// onInitializeItem picks its lists by objectTypeIndex, so the index is forced to 3 for
		// this rebuild and restored afterwards; the swap only covers rows built during the call.
		int temp=objectTypeIndex;
		objectTypeIndex=3;
		
		UpdateUIWarpContent(transform.Find("MyExchangePanel/MyItemList/Viewport").GetComponent<UIWarpContent>(),mySellList,mySellToggleList);
		
		objectTypeIndex=temp;

		// ShowExchangeNum counts mySellList, so it runs after the list has been replaced and
		// rebuilt.
		ShowExchangeNum();


	}



	public void RefreshExchangeRespone(int sellLimit,double refreshTime)
	{
		remainSellNum=(byte)sellLimit;//剩余的寄售摊位数
		this.refreshTime = refreshTime;

		// All three category lists are emptied first because updateExchangeUIWarpContent appends
		// rows rather than replacing them.
		propList.Clear();
		drugList.Clear();
		foodList.Clear();



		// Each rebuild sets objectTypeIndex to its own category so onInitializeItem reads the
		// matching list; it ends at 0, the props tab.
		objectTypeIndex=0;
		UpdateUIWarpContent(transform.Find("Bg/PropItemList/Viewport").GetComponent<UIWarpContent>(),propList,propToggleList);
		objectTypeIndex=1;
		UpdateUIWarpContent(transform.Find("Bg/DrugItemList/Viewport").GetComponent<UIWarpContent>(),drugList,drugToggleList);
		objectTypeIndex=2;
		UpdateUIWarpContent(transform.Find("Bg/FoodItemList/Viewport").GetComponent<UIWarpContent>(),foodList,foodToggleList);
		objectTypeIndex=0;

		startTime=Time.time;//准备开始计时

		ShowXianbi();//显示仙币数量

		ShowExchangeNum();

		if(PlatformAdaptManage.GetInstance.UseEnglish==true)
		{
			// The label is written here as well, because UpdateLogic never writes it when the new
			// refreshTime is zero or less.
			transform.Find("Bg/ButtonManager/refreshTime/timeText").GetComponent<Text>().text=
				"Next refresh: "+((int)refreshTime).ToString()+" min";
		}
		else
		{
			transform.Find("Bg/ButtonManager/refreshTime/timeText").GetComponent<Text>().text=
				"距离下次刷新："+((int)refreshTime).ToString()+"分钟";

		}


		AudioManager.PlayAudio("Sound/Game/shuaxinwupinchenggong",false);

		// Each category is requested again, one request per category index 0, 1 and 2.
		HomeExchangeEnc.GetExchangeList(0);

		HomeExchangeEnc.GetExchangeList(1);
		HomeExchangeEnc.GetExchangeList(2);


	}

	//请求列表(包括一开始的加载和上下滑动加载)

	public void RequestList()
	{
		
		// Only the current category is cleared before it is requested again, since results are
		// appended. Any index other than 0 or 1, including 3, clears foodList and passes that
		// index on as the category.
		if(objectTypeIndex==0)
		{

			propList.Clear();

		} else if(objectTypeIndex==1)
		{


			drugList.Clear();

		}else
		{

			foodList.Clear();
		}



		HomeExchangeEnc.GetExchangeList((byte)objectTypeIndex);



	}


	//更新交易界面物品列表

	public void updateExchangeUIWarpContent(ActionResult[] exchangeItem)
	{
		// Each result becomes one listing appended to a category list, so the caller must already
		// have cleared the lists for a fresh view.
		for(int i=0;i<exchangeItem.Length;i++)
		{

			HomeShopInfoItem newItem=new HomeShopInfoItem();

			newItem.ItemUUID=(string)exchangeItem[i]["SellUUID"];


			newItem.ItemID=(int)exchangeItem[i]["ItemId"];


			newItem.ItemNum=(ushort)exchangeItem[i]["ItemNum"];



			newItem.MoneyNumber=(int)exchangeItem[i]["Price"];


			byte type=(byte)exchangeItem[i]["ExchangeType"];


			// ExchangeType 1 goes to food (tab 2), 2 to drugs (tab 1), and any other value, 0
			// included, to props; a row with type 2 therefore appears under objectTypeIndex 1.
			switch(type)
			{

				case 1:
				{
					foodList.Add(newItem);
				}break;
				case 2:
				{
					drugList.Add(newItem);
				}break;
				default:
				{
					propList.Add(newItem);
				}break;

			}



		}

		int temp=objectTypeIndex;

		// Index 3 is turned into 0 because the toggle lookup and ListName below have only three
		// entries. Arriving here from the my-listings view therefore leaves objectTypeIndex at 0.
		if(objectTypeIndex==3)
		{
			temp=0;
		}
		objectTypeIndex=0;
		UpdateUIWarpContent(transform.Find("Bg/PropItemList/Viewport").GetComponent<UIWarpContent>(),propList,propToggleList);
		objectTypeIndex=1;
		UpdateUIWarpContent(transform.Find("Bg/DrugItemList/Viewport").GetComponent<UIWarpContent>(),drugList,drugToggleList);
		objectTypeIndex=2;
		UpdateUIWarpContent(transform.Find("Bg/FoodItemList/Viewport").GetComponent<UIWarpContent>(),foodList,foodToggleList);
		objectTypeIndex=temp;

		// GetComponentsInChildren returns the toggles in hierarchy order, so this relies on the
		// props, drugs and food toggles being the first three under Bg1, in that order.
		transform.Find("Bg/ButtonManager/Bg1").GetComponentsInChildren<Toggle>()[objectTypeIndex].isOn=true;

		string[] ListName = { "Bg/PropItemList", "Bg/DrugItemList", "Bg/FoodItemList"};


				// Shows only the list of the current tab and hides the other two, the same as
				// OnExchangeToggleClick.
				for(int i=0;i<ListName.Length;i++)
				{

			if(i==objectTypeIndex)
			{

				transform.Find(ListName[i]).gameObject.SetActive(true);
				
				

			}else
			{
				transform.Find(ListName[i]).gameObject.SetActive(false);


			}


				}
	}



	void UpdateUIWarpContent(UIWarpContent uiwarp,List<HomeShopInfoItem> list,List<EXUI> toggleList)
	{

		// The row list is cleared before rebuilding because onInitializeItem appends each built
		// row to it; without the clear, rows from the previous build would shift every index.
		uiwarp.ClearAll();


		toggleList.Clear();


		uiwarp.onInitializeItem = onInitializeItem; 
		uiwarp.Init(list.Count,0);

	}

	string GetState(HomeShopInfoItem item)
	{

		// Remaining time is measured against UTC plus eight hours, so expireTime must be stored in
		// that same offset.
		System.DateTime now=System.DateTime.UtcNow.AddHours(8);

		bool isEnglish=PlatformAdaptManage.GetInstance.UseEnglish;



		// The returned expired strings are compared literally in AddComponentTts, so changing them
		// here means changing them there too.
		if(item.expireTime<=now)
		{
			if(isEnglish==false)
			{
				return "已过期";
			}
			else
			{
				
				return "Expired";

			}


		}

		int valueSeconds=(int)(item.expireTime-now).TotalSeconds;


		// The largest whole unit is used and truncated: 5400 s gives "1h", 90 s gives "1m", and 59
		// s gives "59s".
		if(valueSeconds>=3600)
		{

			return (valueSeconds/3600).ToString()+(isEnglish==true? "h":"小时");

		}else if(valueSeconds>=60)
		{


			return (valueSeconds/60).ToString()+(isEnglish==true? "m":"分钟");
		}else
		{

			return (valueSeconds).ToString()+(isEnglish==true? "s":"秒");

		}


	}


	void onInitializeItem(GameObject go, int dataIndex)
	{
		// Binds row go to entry dataIndex of the list chosen by objectTypeIndex and records the
		// row's EXUI in the matching row list. If objectTypeIndex is outside 0 to 3, both lists
		// stay null and the first use throws.
		EXUI temp=go.GetComponent<EXUI>();

		Image icon=go.transform.Find("icon").GetComponent<Image>();

		Text name=go.transform.Find("name").GetComponent<Text>();

		Text num=go.transform.Find("number").GetComponent<Text>();

		Text price=go.transform.Find("price").GetComponent<Text>();

		GameObject stateParent = go.transform.Find("state").gameObject;

		Button retrieveBtn = go.transform.Find("retrieveBtn").GetComponent<Button>();

		Text retrieveText=go.transform.Find("retrieveBtn/Text").GetComponent<Text>();

		List<HomeShopInfoItem> currentList=null;

		List<EXUI> currentUIList=null;
		switch (objectTypeIndex)
		{

			case 0:
			{
				currentList=propList;
				currentUIList=propToggleList;
			}break;

			case 1:
			{
				currentList=drugList;
				currentUIList=drugToggleList;
			}break;

			case 2:
			{
				currentList=foodList;
				currentUIList=foodToggleList;
			}break;

			// Only the my-listings view shows the expiry state and relabels the row button as a
			// retrieve button.
			case 3:
			{
				currentList=mySellList;
				currentUIList=mySellToggleList;

				retrieveText.text=PlatformAdaptManage.GetInstance.UseEnglish==true? "Retrieve":"取回";

				stateParent.SetActive(true);
				stateParent.transform.Find("Text").GetComponent<Text>().text=GetState(currentList[dataIndex]);
			}break;		

		}
		// Appending in build order keeps this row list aligned with the data list only while rows
		// are built in data order, which the gesture menu depends on.
		currentUIList.Add(temp);
		// The sprite arrives through a callback, so the icon is set whenever loading finishes; its
		// asset name is the item's icon value turned into text.
		GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem",HomeItemData.GetInstance.GetItemIcon(currentList[dataIndex].ItemID).ToString(),(Object obj)=>
			{

			icon.sprite=(Sprite)obj;

			});


		name .text=HomeItemData.GetInstance.GetItemName(currentList[dataIndex].ItemID);
		if(PlatformAdaptManage.GetInstance.UseEnglish)
		{
			num.text="Quantity: "+ currentList[dataIndex].ItemNum;
			price.text= "Price: "+currentList[dataIndex].MoneyNumber;
		}
		else
		{
			num.text="数量：" + currentList[dataIndex].ItemNum;
			price.text="单价：" + currentList[dataIndex].MoneyNumber;


		}




		// Each call adds one more listener to the row button; the click passes the row component
		// so the handler can read its current Index.
		retrieveBtn.onClick.AddListener(()=>
			{

			OnItemButtoClick(temp);

			});

	}

	private void OnItemButtoClick(EXUI go)
	{
		// The data index comes from the row's UIWarpContentItem, not from the row's position in a
		// row list.
		int index = (go.GetComponent<UIWarpContentItem>()).Index;

		selectIndex=index;

		// With the stall panel open the click starts a retrieve on mySellList; otherwise it opens
		// a quantity prompt for the current category.
		if(transform.Find("MyExchangePanel").gameObject.activeInHierarchy)
		{
			string itemName="";
			if(PlatformAdaptManage.GetInstance.UseEnglish)
			{

				itemName= string.Format("Are you sure to retrieve <color=yellow>{0}</color> <color=yellow>{1}</color>?",
					mySellList[selectIndex].ItemNum,HomeItemData.GetInstance.GetItemName(mySellList[selectIndex].ItemID));
			}
			else
			{
				itemName= string.Format("是否确定取回<color=yellow>{0}</color>个<color=yellow>{1}</color>？",
					mySellList[selectIndex].ItemNum, HomeItemData.GetInstance.GetItemName(mySellList[selectIndex].ItemID));

			}
			
			// The confirmation callback reads mySellList[selectIndex] when it runs, so selectIndex
			// must not change in between; TakeBackSuccess later removes that same index.
			Global.GetInstance.Fairyland.UseItemPasswordSure(itemName,(string inputPassword)=>
				{

				//点击取回按钮
				HomeExchangeEnc.GetTakeBack(mySellList[selectIndex].ItemUUID);
				//显示取回成功，传消息到聊天面板
				ChatInfo chatInfo = new ChatInfo();
				// The chat line is posted as soon as the request is sent, before any success
				// result arrives.
				if(PlatformAdaptManage.GetInstance.UseEnglish)
				{
					chatInfo.msg = string.Format("Retrieved {0} {1} from exchange.",
						mySellList[selectIndex].ItemNum,HomeItemData.GetInstance.GetItemName(mySellList[selectIndex].ItemID));

				}
				else
				{
					chatInfo.msg = string.Format("从交易行取回{0}个{1}",
						mySellList[selectIndex].ItemNum,HomeItemData.GetInstance.GetItemName(mySellList[selectIndex].ItemID));


				}
					
				ChatJyLayer layer=GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
				chatInfo.dateTime = System.DateTime.Now;
				if (layer != null)
				{
					if (string.IsNullOrEmpty(chatInfo.msg) == false)
						layer.AddSystemChat(chatInfo);
				}




				},false,null);
		}
		else
		{
			//弹出输入数量弹窗
			CreateInputSure((InputSureLayer obj)=>
				{

				// Props, drugs or food by objectTypeIndex; any other value falls into food here.
				List<HomeShopInfoItem> currentList=null;
				if(objectTypeIndex==0)
				{
					currentList=propList;

				}else if(objectTypeIndex==1)
				{

					currentList=drugList;
				}else
				{
					currentList=foodList;

				}

				bool isEnglish=PlatformAdaptManage.GetInstance.UseEnglish;
				obj.Tip = (isEnglish == true? "Please enter purchase quantity:": "请输入购买数量：");
				// Three integer digits cap the entry at 999, and the prompt starts at 1 with
				// maxNum set to the listing's quantity.
				obj.Input.characterLimit = 3;
				obj.Input.contentType = InputField.ContentType.IntegerNumber;
				obj.Input.text = "1";

				obj.inputTtsName=  isEnglish==true? "Purchase Quantity": "购买数量";

				obj.maxNum=currentList[selectIndex].ItemNum;

				obj.OnSure = ()=>
					{

					// int.Parse throws on an empty or non-numeric field. The affordability check
					// multiplies BuyCurrency by the count, so BuyCurrency 200 and a count of 3
					// need 600 Gold, while OnBuySureButtonClick prices the order with MoneyNumber.
					int buyNumber = int.Parse(obj.Input.text.Trim());
					int buyNum=currentList[selectIndex].BuyCurrency*buyNumber;
					if (buyNumber <= 0)
					{

						Msg("请输入大于0的整数", "Please enter an integer greater than 0",true);


						return;

					}

					GlobalHome global = Global.GetInstance.Fairyland;
					if (buyNum>global.Gold)
					{
						Msg(string.Format("仙币不足{1}，当前仙币{0}",global.Gold,buyNum),
							string.Format("Immortal Coin is less than {1}, currently have {0}",global.Gold,buyNum),true);
						return;

					}else
					{
							// The count is handed over by writing it into the hidden BuyPanel
							// field, which OnBuySureButtonClick parses again.
							transform.Find("Bg/BuyPanel/Bg/buyNumber/InputField").GetComponent<InputField>().text=obj.Input.text;
							OnBuySureButtonClick();

					}


					};
				},false,false);

		}



	}

	//购买按钮
	public void OnBuySureButtonClick()
	{
		int buyNum=0;

		// With objectTypeIndex 3 none of the three checks matches, so currentList stays null.
		List<HomeShopInfoItem> currentList=null;


		if(objectTypeIndex==0)
		{

			currentList=propList;
		}

		if(objectTypeIndex==1)
		{


			currentList=drugList;
		}

		if(objectTypeIndex==2)
		{


			currentList=foodList;
		}



		// The panel is hidden before validation, so it is closed whether or not the count is
		// accepted.
		transform.Find("Bg/BuyPanel").gameObject.SetActive(false);

		// The count must be from 1 up to the listing's quantity: with 5 listed, both 6 and 0 are
		// refused.
		if(currentList[selectIndex].ItemNum<int.Parse(transform.Find("Bg/BuyPanel/Bg/buyNumber/InputField").GetComponent<InputField>().text)
			||int.Parse(transform.Find("Bg/BuyPanel/Bg/buyNumber/InputField").GetComponent<InputField>().text)<=0)
		{
			Msg("该物品数量只有"+currentList[selectIndex].ItemNum+"个,请输入正确的数量",
				"Only "+currentList[selectIndex].ItemNum+" available, please enter valid quantity.",true);

			return;
		}

		// Total cost is count times MoneyNumber: 3 at 150 gives 450, shown in the prompt.
		buyNum=int.Parse(transform.Find("Bg/BuyPanel/Bg/buyNumber/InputField").GetComponent<InputField>().text)
			*currentList[selectIndex].MoneyNumber;

		string itemName="";
		if(PlatformAdaptManage.GetInstance.UseEnglish)
		{

			itemName= string.Format("Buy <color=yellow>{0}</color> <color=yellow>{1}</color> for <color=yellow>{2}</color> coins, confirm?",
				transform.Find("Bg/BuyPanel/Bg/buyNumber/InputField").GetComponent<InputField>().text,HomeItemData.GetInstance.GetItemName(currentList[selectIndex].ItemID),buyNum);
		}
		else
		{
			itemName= string.Format("购买<color=yellow>{0}</color>个<color=yellow>{1}</color>共花费<color=yellow>{2}</color>仙币，确定购买吗？",
				transform.Find("Bg/BuyPanel/Bg/buyNumber/InputField").GetComponent<InputField>().text,HomeItemData.GetInstance.GetItemName(currentList[selectIndex].ItemID),buyNum);

		}
		// GetBuy runs only after the password prompt confirms, and it parses the field again at
		// that moment, so the count sent is whatever the field holds then.
		Global.GetInstance.Fairyland.UseItemPasswordSure(itemName,(string inputPassword)=>
			{

			HomeExchangeEnc.GetBuy(currentList[selectIndex].ItemUUID,int.Parse(transform.Find("Bg/BuyPanel/Bg/buyNumber/InputField").GetComponent<InputField>().text));


			ChatInfo chatInfo = new ChatInfo();


			if(PlatformAdaptManage.GetInstance.UseEnglish)
			{
				chatInfo.msg=string.Format("Bought {0} {1} from exchange",int.Parse(transform.Find("Bg/BuyPanel/Bg/buyNumber/InputField").GetComponent<InputField>().text),HomeItemData.GetInstance.GetItemName(currentList[selectIndex].ItemID));
			}
			else
			{

				chatInfo.msg=string.Format("从交易行收购{0}个{1}",int.Parse(transform.Find("Bg/BuyPanel/Bg/buyNumber/InputField").GetComponent<InputField>().text),HomeItemData.GetInstance.GetItemName(currentList[selectIndex].ItemID));
			}
			ChatJyLayer layer=GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
			chatInfo.dateTime = System.DateTime.Now;
			if (layer != null)
			{
				layer.AddSystemChat(chatInfo);
			}


			},false,null);


	}

	//取回按钮

	public void TakeBackSuccess()
	{
		// A retrieved listing frees one stall and drops the row at selectIndex, which must still
		// be the row chosen in OnItemButtoClick.
		remainSellNum+=1;

		mySellList.RemoveAt(selectIndex);//删除一条成功销售信息

		// Removal shifts every later row down by one, so the view and its row list are rebuilt at
		// once.
		updateMySellUIWarpContent();
		Msg("取回成功", "Retrieve success",true);

	}


	public void ShowXianbi()
	{
		// Shows HomeCoin, while the buy prompt checks against Gold.
		transform.Find("Bg/ButtonManager/xianbiPanel/Text").GetComponent<Text>().text=Global.GetInstance.Fairyland.HomeCoin.ToString();
	}


	public void ShowExchangeNum()
	{
		// Total stalls are free plus listed, so 3 free with 2 listed reads 2/5. The daily cap of
		// 10 is written into these texts and also checked in OnINeedSellButtonClick, so both
		// places must change together.
		if (PlatformAdaptManage.GetInstance.UseEnglish == true)
		{
			transform.Find("MyExchangePanel/ButtonManager/ExchangeTip/surplusNumber").GetComponent<Text>().text=
				string.Format("Number of consignment items for today: {0} / 10",selNum);
			transform.Find("MyExchangePanel/ButtonManager/ExchangeTip/allNumber").GetComponent<Text>().text=
				string.Format("Number of occupied stalls: {0} / {1}",mySellList.Count,remainSellNum+mySellList.Count);


			transform.Find("INeedExchangePanel/Bg/tip").GetComponent<Text>().text = string.Format("The number of items that can still be consigned for sale today: {0}", 10 - selNum);

			return;
		}

		transform.Find("MyExchangePanel/ButtonManager/ExchangeTip/surplusNumber").GetComponent<Text>().text=
			string.Format("今日已寄售物品数量：{0}/10",selNum);
		transform.Find("MyExchangePanel/ButtonManager/ExchangeTip/allNumber").GetComponent<Text>().text=
			string.Format("摊位占用：{0}/{1}",mySellList.Count,remainSellNum+mySellList.Count);


		transform.Find("INeedExchangePanel/Bg/tip").GetComponent<Text>().text = string.Format("今日还可寄售物品数量：{0}", 10 - selNum);
	}

 //点击物品按钮
    public void OnExchangeToggleClick(int index)
    {

		// Only switches which list is visible; nothing is requested again. An index of 3 hides all
		// three lists.
		objectTypeIndex = index;

		string[] ListName = { "Bg/PropItemList", "Bg/DrugItemList", "Bg/FoodItemList"};


		for(int i=0;i<ListName.Length;i++)
		{

			if(i==objectTypeIndex)
			{

				transform.Find(ListName[i]).gameObject.SetActive(true);



			}else
			{
				transform.Find(ListName[i]).gameObject.SetActive(false);


			}


		}

    }

	//刷新

	public void OnRefreshButtonClick()
	{
		// While the countdown is still running, a refresh goes through the paid confirmation and
		// sends 1; once it has run out, 2 is sent with no prompt. Init sends 0.
		if(refreshTime>0)
		{
			string itemName="";
			if(PlatformAdaptManage.GetInstance.UseEnglish)
			{

				 itemName= "Refresh costs 50 Immortals, confirm?";
			}
			else
			{
				 itemName= "刷新会消耗50仙石，确定刷新吗？";

			}

			Global.GetInstance.Fairyland.UseItemPasswordSure(itemName,(string inputPassword)=>
				{
				HomeExchangeEnc.RefreshExchangeList(1);

				},false,null);



		}else
		{
			HomeExchangeEnc.RefreshExchangeList(2);

		}




	}

	//充值

	public void OnRechargeButtonClick()
	{

		// Recharging leaves this layer for the "Exchange" scene.
		GameEnvironment.GetInstance.LoadScene("Exchange");
	}
	//点击我要出售
	public void OnINeedSellButtonClick()
	{
		// Free stalls are checked first, then the daily cap of 10; either failure leaves the form
		// closed.
		if(remainSellNum==0)
		{

			Msg("寄售物品总数已满", "Sell slots full",true);
			return;
		}
		if(selNum>=10)
		{
			Msg("今日寄售物品数量已达上限", "Today's consignment items limit reached",true);
			return;
		}

		// Form defaults: a count of 1 and a price of 100, the lowest price OnINeedSureButtonClick
		// accepts.
		transform.Find("INeedExchangePanel/Bg/exchageNumber/InputField").GetComponent<InputField>().text="1";
		transform.Find("INeedExchangePanel/Bg/exchagePrice/InputField").GetComponent<InputField>().text="100";

		// Clearing the pick means a listing cannot go out for an item chosen in an earlier visit
		// to the form.
		selectUUID="0";


		Image iNeedPropImage=transform.Find("INeedExchangePanel/Bg/drugItemBtn/icon").GetComponent<Image>();

		//选中值置0

		GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem","petadd",(Object obj1)=>
			{

			iNeedPropImage.sprite=(Sprite)obj1;

			});

		// With no item picked the cap is 0; the sure step checks selectUUID before it ever
		// compares a price against this.
		priceLimit=0;

		transform.Find("INeedExchangePanel/Bg/priceLimit/Bg/Text").GetComponent<Text>().text=priceLimit.ToString();

		transform.Find("INeedExchangePanel").gameObject.SetActive(true);

	}


	//点击逛摊选项卡
	public void OnGuangTanToggleClick(bool value)
	{


		// The panel follows the toggle value directly, and objectTypeIndex returns to props
		// whatever the value.
		transform.Find("MyExchangePanel").gameObject.SetActive(value);

		objectTypeIndex = 0;
	}


	//点击摆摊选项卡
	public void OnMySellButtonClick(bool value)
	{

		// The panel is shown when value is false, and objectTypeIndex becomes 3 regardless of
		// value.
		transform.Find("MyExchangePanel").gameObject.SetActive(!value);
		objectTypeIndex = 3;
	}


	public void OnCloseMySellButtonClick()
	{
		// Closing the stall panel also puts the screen back on the props tab and its list.
		transform.Find("MyExchangePanel").gameObject.SetActive(false);

		transform.Find("Bg/ButtonManager/Bg1/propToggle").GetComponent<Toggle>().isOn=true;

		objectTypeIndex=0;

		OnExchangeToggleClick(objectTypeIndex);
	}


	//点击增加摊位数


	void OnExpandButtonClick()
	{



		// Total stalls may not exceed 30: 5 free with 25 listed already makes 30 and is refused.
		if(remainSellNum+mySellList.Count>=30)
		{
			Msg("最多只能扩展到30个摊位", "Max sell slots is 30",true);
			return;
		}

			string itemName="";
			if(PlatformAdaptManage.GetInstance.UseEnglish)
			{

				 itemName= "Spend 50 Immortals to add 1 slot?";
			}
			else
			{
				 itemName= "是否花费50仙石来增加1个摊位";

			}
			Global.GetInstance.Fairyland.UseItemPasswordSure(itemName,(string text)=>
			{

			// The expand request is sent only after the password prompt confirms.
			HomeExchangeEnc.GetExpandSellLimit();


			},false,null);




	}


	public void ExpandSuccess(int sellLimit)
	{
		// sellLimit is stored as free stalls, and the message adds mySellList.Count for the total:
		// 6 free with 24 listed reports 30.
		this.remainSellNum=(byte)sellLimit;
		ShowExchangeNum();
		Msg("扩展成功，当前寄售摊位上限为"+(sellLimit+mySellList.Count), "Expanded success. Max slots: "+(sellLimit+mySellList.Count),true);
	}

   

	//弹出我要寄售弹窗

    public void OnINeedPropButtonClick()
    {


		// A null result means no tradable bag item exists, so the picker is not opened.
		if(Global.GetInstance.Fairyland.IsExchange()==null)
		{

			Msg("背包中无可寄售物品。注意：只有非绑定状态下的物品才可寄售", "No tradable items in bag. Note: Only unbound items can be sold.",true);
			return;

		}


			CreateSelectTool(Global.GetInstance.Fairyland.TradeBagInfoItems(),(HomeBagInfoItem  selectObj) =>
				{

					// The chosen item's UUID becomes the listing's subject, and its price cap is
					// copied into both the price field and the cap label, so the default price
					// equals the cap.
					selectUUID=selectObj.ItemUUID;

					priceLimit=HomeItemData.GetInstance.GetItemPriceLimit(selectObj.ItemID);

					transform.Find("INeedExchangePanel/Bg/exchagePrice/InputField").GetComponent<InputField>().text=priceLimit.ToString();

					transform.Find("INeedExchangePanel/Bg/priceLimit/Bg/Text").GetComponent<Text>().text=priceLimit.ToString();

					Image iNeedPropImage=transform.Find("INeedExchangePanel/Bg/drugItemBtn/icon").GetComponent<Image>();

					GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem",HomeItemData.GetInstance.GetItemIcon(selectObj.ItemID).ToString(),(Object obj1)=>
						{

						iNeedPropImage.sprite=(Sprite)obj1;

						});


				}
			);


    }



	//发送需求
	public void OnINeedSureButtonClick()
	{

		// Checks run in order: an item must be picked, the count must be from 1 to the bag
		// quantity, and the price must be from 100 up to priceLimit. int.Parse throws if either
		// field is empty or not a number.
		if(selectUUID=="0")
		{


			Msg("请选择物品", "Please select item",true);
			return;
		}

		//当前选中的物品项
		HomeBagInfoItem item=Global.GetInstance.Fairyland.FindItemByUUID(selectUUID);

		//当前输入的卖出的数量
		int inputMun=int.Parse(transform.Find("INeedExchangePanel/Bg/exchageNumber/InputField").GetComponent<InputField>().text);
		//当前输入的卖出单价
		int inputPrice=int.Parse(transform.Find("INeedExchangePanel/Bg/exchagePrice/InputField").GetComponent<InputField>().text);



		//剩余数量不足
		if(item.ItemNum<inputMun||inputMun<=0)
		{

			Msg("数量不足，只有"+item.ItemNum.ToString()+"个，请输入正确的数量", "Not enough quantity. Only "+item.ItemNum.ToString()+" available.",true);

			return;

		}



		if(inputPrice < 100)
		{
			Msg("价格最小为100，请输入正确的价格", "Min price is 100.",true);
			return;

		}



		// If priceLimit is below 100, no price can pass both this check and the minimum above.
		if(inputPrice>priceLimit)
		{

			Msg("寄售单价不能超过单价上限，请输入正确的价格", "Price exceeds limit.",true);
			return;
		}


		string itemName="";
		if(PlatformAdaptManage.GetInstance.UseEnglish)
		{

			itemName= string.Format("Sell <color=yellow>{0}</color> <color=yellow>{1}</color> at <color=yellow>{2}</color> each, confirm?",
				inputMun,HomeItemData.GetInstance.GetItemName(item.ItemID),inputPrice);
		}
		else
		{
			itemName= string.Format("寄售<color=yellow>{0}</color>个<color=yellow>{1}</color>，每个<color=yellow>{2}</color>仙币，确定寄售吗？",
				inputMun,HomeItemData.GetInstance.GetItemName(item.ItemID),inputPrice);

		}
		Global.GetInstance.Fairyland.UseItemPasswordSure(itemName,(string inputPassword)=>
			{


			// Count and price were parsed before the prompt, so the values captured here are the
			// ones that passed the checks, even if the fields change meanwhile.
			HomeExchangeEnc.GetSell(Global.GetInstance.Fairyland.RoleId,selectUUID,item.ItemID,inputMun
				,inputPrice);

			},false,null);

	}


	public void SellSuccess()
	{

		transform.Find("INeedExchangePanel").gameObject.SetActive(false);

		HomeBagInfoItem item=Global.GetInstance.Fairyland.FindItemByUUID(selectUUID);

		// The new listing is not added locally; the whole list is requested again.
		HomeExchangeEnc.GetMySellList();  
		
		// Moves the gesture menu back to the stall page, whose id comes from AddComponentTts.
		JumpToLayer(part2MainMenuId, GetCurrentSound(part2MainMenuId));

		Msg("寄售成功", "Listed successfully",true);

	}

	public override void AddComponentTts()
	{
		// Builds the spoken gesture menu: two main pages for browsing and stall management, plus
		// three main pages with GEC_LR_SKIP that hold the buy dialog, the sell form and a third
		// page that gets no elements here. Many elements invoke the on-screen buttons' onClick, so
		// both paths share one behavior.
		int menuContainerId =0;
		int part2DetailMenuId=0;


		int part1= CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = UseEnglish == true? "Strolling through stalls" : "逛摊";
				// Speaking this page also switches its tab toggle on, so hearing the page selects
				// it.
				transform.Find("Bg/ButtonManager/ExchangeBtn").GetComponent<Toggle>().isOn = true;
			}
		}, ScreenArea.Screen_PartI, null, transform.Find("Bg/ButtonManager/ExchangeBtn/text"), GesturesElementControl.GEC_NONE, "购买各种种类物品，物品是由玩家寄售的","Buy various items listed by players.");


        part2MainMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = UseEnglish == true? "Manage your stalls" : "摆摊";
                transform.Find("Bg/ButtonManager/myExchangeBtn").GetComponent<Toggle>().isOn = true;
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/ButtonManager/myExchangeBtn/text"), GesturesElementControl.GEC_NONE, "你想要寄售的物品寄存在交易所","Items you listed in exchange.");



        // The category header belongs to the browse page; a down gesture returns to layer 0.
        int part2 = CreateMenuElement(part1, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                cb.SoundString = "物品类型列表共三项";
				if(PlatformAdaptManage.GetInstance.UseEnglish)
				{
					cb.SoundString ="Item type list, 3 items.";
				}
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
            {
                //返回上一页
                JumpToLayer(0, -1);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Bg/ButtonManager/Bg1"), GesturesElementControl.GEC_NONE
        );


		// Dynamic items read propList and propToggleList at the same index: speaking reads the
		// listing aloud, and activating clicks the matching row. Entering the element selects the
		// props tab through its sound callback.
		int part1MenuId= CreateDynamicElement(part2, "物品", "Props", (DynamicGestures.DynamicGesturesCallback)(param =>
		{
			if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
			{
				HomeShopInfoItem item = propList[param.Index];
				PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，单价{1}，数量{2}",
					HomeItemData.GetInstance.GetItemName(item.ItemID),item.MoneyNumber,item.ItemNum), string.Format("{0}, Price {1}, Quantity {2}",
						HomeItemData.GetInstance.GetItemName(item.ItemID),item.MoneyNumber,item.ItemNum));
			}
			else if (param.Type == ActionCallBackUpdate.Update_cb_function)
			{
				OnItemButtoClick(propToggleList[param.Index]);
			}
		}), propToggleList,ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                transform.Find("Bg/ButtonManager/Bg1/propToggle").GetComponent<Toggle>().isOn = true;

                OnExchangeToggleClick(0);


            }
        }, null, transform.Find("Bg/PropItemList/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_NONE);



		 
		// Same pairing for drugList and drugToggleList; entering selects the drugs tab.
		int part2MenuId= CreateDynamicElement(part2, "药品", "Drugs", (DynamicGestures.DynamicGesturesCallback)(param => 
			{
				if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
				{

					HomeShopInfoItem item = drugList[param.Index];
					Debug.LogWarning(HomeItemData.GetInstance.GetItemName(item.ItemID));
					PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，单价{1}，数量{2}",
						HomeItemData.GetInstance.GetItemName(item.ItemID),item.MoneyNumber,item.ItemNum), string.Format("{0}, Price {1}, Quantity {2}",
							HomeItemData.GetInstance.GetItemName(item.ItemID),item.MoneyNumber,item.ItemNum));
				}
				else if (param.Type == ActionCallBackUpdate.Update_cb_function)
				{
					OnItemButtoClick(drugToggleList[param.Index]);
				}
			})
			, drugToggleList,ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
				{
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
					{
						transform.Find("Bg/ButtonManager/Bg1/drugToggle").GetComponent<Toggle>().isOn = true;

						OnExchangeToggleClick(1);


					}
				}, null, transform.Find("Bg/DrugItemList/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_NONE);

		// Same pairing for foodList and foodToggleList; entering selects the food tab.
		int part3MenuId= CreateDynamicElement(part2, "食品", "Food", (DynamicGestures.DynamicGesturesCallback)(param => 
		{
			if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
			{

				HomeShopInfoItem item = foodList[param.Index];
				PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，单价{1}，数量{2}",
					HomeItemData.GetInstance.GetItemName(item.ItemID),item.MoneyNumber,item.ItemNum), string.Format("{0}, Price {1}, Quantity {2}",
						HomeItemData.GetInstance.GetItemName(item.ItemID),item.MoneyNumber,item.ItemNum));
			}
			else if (param.Type == ActionCallBackUpdate.Update_cb_function)
			{
				OnItemButtoClick(foodToggleList[param.Index]);
			}
		})
			, foodToggleList,ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
				{
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
					{
						transform.Find("Bg/ButtonManager/Bg1/foodToggle").GetComponent<Toggle>().isOn = true;
						OnExchangeToggleClick(2);


					}
				}, null, transform.Find("Bg/FoodItemList/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_NONE);

		CreateMenuElement(part1, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{


					if(PlatformAdaptManage.GetInstance.UseEnglish)
					{
						cb.SoundString = transform.Find("Bg/ButtonManager/refreshTime/timeText").GetComponent<Text>().text+
							": "+"Refresh Exchange";
						return;
					}
					// The countdown label is read back for speech; the Chinese text drops its
					// full-width colon before the suffix is added.
					cb.SoundString = transform.Find("Bg/ButtonManager/refreshTime/timeText").GetComponent<Text>().text.Replace("：","")+
						":"+"刷新交易所";
				}
				else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{

					// Invoking the real button keeps the paid or free choice of
					// OnRefreshButtonClick.
					transform.Find("Bg/ButtonManager/refreshTime/refreshBtn").GetComponent<Button>().onClick.Invoke();



				}
				else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
				{
					//返回上一页
					JumpToLayer(0, -1);
				}
			}, ScreenArea.Screen_PartI, null, transform.Find("Bg/ButtonManager/refreshTime/refreshBtn").GetComponent<Button>(), GesturesElementControl.GEC_NONE
				,"刷新交易所最新玩家寄售的物品","Refresh to see latest items.");


		CreateMenuElement(part1, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{



					if(PlatformAdaptManage.GetInstance.UseEnglish)
					{
						cb.SoundString = "Current Coins "+ transform.Find("Bg/ButtonManager/xianbiPanel/Text").GetComponent<Text>().text+
							" Swipe up to recharge";
						return;

					}
					// The spoken coin count is the label text written by ShowXianbi.
					cb.SoundString = "当前仙币"+ transform.Find("Bg/ButtonManager/xianbiPanel/Text").GetComponent<Text>().text.Replace("：","")+"如需兑换请上滑";
				}
				else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{

					transform.Find("Bg/ButtonManager/xianbiPanel/rechargeBtn").GetComponent<Button>().onClick.Invoke();
				}
				else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
				{
					//返回上一页
					JumpToLayer(0, -1);
				}
			}, ScreenArea.Screen_PartI, null, transform.Find("Bg/ButtonManager/xianbiPanel/rechargeBtn").GetComponent<Button>(),GesturesElementControl.GEC_NONE
		);

		// The first of these pages receives the buy dialog elements and the second the sell form
		// elements.
		menuContainerId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

		part2DetailMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

		CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);


		CreateMenuElement(menuContainerId, "购买数量", "Buy Quantity",GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
			{
				if(cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
				{
					// Leaving the quantity field cancels the buy panel and returns to the category
					// page that matches objectTypeIndex.
					transform.Find("Bg/BuyPanel/Bg/cancelBtn").GetComponent<Button>().onClick.Invoke();
					//返回到物品列表这一层
					if (objectTypeIndex == 0)
					{
						JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
					}
					else if (objectTypeIndex == 1)
					{
						JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId));
					}
					else if (objectTypeIndex == 2)
					{
						JumpToLayer(part3MenuId, GetCurrentSound(part3MenuId));

					}
				}
			}, ScreenArea.Screen_PartI, null, transform.Find("Bg/BuyPanel/Bg/buyNumber/InputField").GetComponent<InputField>()
			,GesturesElementControl.GEC_NONE);

		CreateMenuElement(menuContainerId, "购买确认","Confirm Buy", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{

					// Jumps back to the category page first, then presses sureBtn, which runs the
					// buy validation.
					if (objectTypeIndex == 0)
					{
						JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
					}
					else if (objectTypeIndex == 1)
					{
						JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId));
					}
					else if (objectTypeIndex == 2)
					{
						JumpToLayer(part3MenuId, GetCurrentSound(part3MenuId));

					}

					transform.Find("Bg/BuyPanel/Bg/sureBtn").GetComponent<Button>().onClick.Invoke();

				}
				else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
				{
					transform.Find("Bg/BuyPanel/Bg/cancelBtn").GetComponent<Button>().onClick.Invoke();
					if (objectTypeIndex == 0)
					{
						JumpToLayer(part1MenuId, GetCurrentSound(part1MenuId));
					}
					else if (objectTypeIndex == 1)
					{
						JumpToLayer(part2MenuId, GetCurrentSound(part2MenuId));
					}
					else if (objectTypeIndex == 2)
					{
						JumpToLayer(part3MenuId, GetCurrentSound(part3MenuId));

					}
				}
			}, ScreenArea.Screen_PartI, null, transform.Find("Bg/BuyPanel/Bg/sureBtn").GetComponent<Button>(),GesturesElementControl.GEC_NONE
		);


		



        CreateMenuElement(part2MainMenuId, "我要寄售", "I want to sell", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                OnINeedSellButtonClick();


                //第二页是弹窗
                if (remainSellNum > 0)
                {
                    JumpToLayer(part2DetailMenuId, -1);
                }
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("MyExchangePanel/ButtonManager/iNeedExchangeBtn").GetComponent<Button>(),GesturesElementControl.GEC_NONE
		,"打开寄售物品面板","Open sell panel.");



        CreateDynamicElement(part2MainMenuId, "正在出售物品", "My selling", (DynamicGestures.DynamicGesturesCallback)(param =>
        {
            if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
            {
                // Same index pairing over mySellList and mySellToggleList; activating a row goes
                // to the retrieve flow because the stall panel is open.
                HomeShopInfoItem item = mySellList[param.Index];

                string state=GetState(item);


				// The "Remaining" prefix is skipped only when GetState returned one of its two
				// literal expired strings.
				if(state !="已过期"&&state !="Expired")
				{
				state=(PlatformAdaptManage.GetInstance.UseEnglish==true? "Remaining ":"剩余")+state;
				}
                PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，单价{1}，数量{2}，{3}",HomeItemData.GetInstance.GetItemName(item.ItemID),
					item.MoneyNumber,item.ItemNum,state),string.Format("{0}, Price {1}, Quantity {2}, {3}",HomeItemData.GetInstance.GetItemName(item.ItemID),
						item.MoneyNumber,item.ItemNum,state));
            }
            else if (param.Type == ActionCallBackUpdate.Update_cb_function)
            {
				OnItemButtoClick(mySellToggleList[param.Index]);
            }
        }), mySellToggleList,  ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT,(ref GesturesCb cb) =>
            {
			}, null, transform.Find("MyExchangePanel/MyItemList/Viewport").GetComponent<UIWarpContent>(), GesturesElementControl.GEC_NONE);



        //增加摊位
        CreateMenuElement(part2MainMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,(ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if(PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    cb.SoundString = transform.Find("MyExchangePanel/ButtonManager/ExchangeTip/surplusNumber").GetComponent<Text>().text+". "+
                        transform.Find("MyExchangePanel/ButtonManager/ExchangeTip/allNumber").GetComponent<Text>().text+". Click to add stalls.";
                    return;
                }
                // The Chinese labels are rewritten for speech: the full-width colon is removed and
                // each slash becomes a spoken phrase, so "摊位占用：2/5" becomes "摊位占用2，总摊位5".
                cb.SoundString = transform.Find("MyExchangePanel/ButtonManager/ExchangeTip/surplusNumber").GetComponent<Text>().text.Replace("：","").Replace("/","，每日可寄售物品数量")+"，"+
                    transform.Find("MyExchangePanel/ButtonManager/ExchangeTip/allNumber").GetComponent<Text>().text.Replace("：","").Replace("/","，总摊位")+"，点击增加摊位";
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                // Invoking the expand button keeps the 30-stall cap and the password prompt.
                transform.Find("MyExchangePanel/ButtonManager/ExchangeTip/expandBtn").GetComponent<Button>().onClick.Invoke();
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("MyExchangePanel/ButtonManager/ExchangeTip/expandBtn").GetComponent<Button>() ,GesturesElementControl.GEC_NONE);




		// Every sell form element closes the panel on a down gesture and returns to the stall
		// page.
		CreateMenuElement(part2DetailMenuId, "选择寄售物品", "Select Item", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					transform.Find("INeedExchangePanel/Bg/drugItemBtn").GetComponent<Button>().onClick.Invoke();
				}
				else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
				{

					transform.Find("INeedExchangePanel/Bg/closeBtn").GetComponent<Button>().onClick.Invoke();
					//返回我寄售弹窗的初始界面
					JumpToLayer(part2MainMenuId, 0);
				}
			}, ScreenArea.Screen_PartI, null, transform.Find("INeedExchangePanel/Bg/drugItemBtn").GetComponent<Button>(),GesturesElementControl.GEC_NONE
		,"选择你想要寄售的物品","Pick item to sell.");

		CreateMenuElement(part2DetailMenuId, "寄售数量", "Sell Quantity",GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
			{
				if(cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
				{
					transform.Find("INeedExchangePanel/Bg/closeBtn").GetComponent<Button>().onClick.Invoke();
				JumpToLayer(part2MainMenuId, 0);
				}
			}, ScreenArea.Screen_PartI, null, transform.Find("INeedExchangePanel/Bg/exchageNumber/InputField").GetComponent<InputField>()
			,GesturesElementControl.GEC_NONE);


		CreateMenuElement(part2DetailMenuId, "物品单价","Unit Price", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
				{
					transform.Find("INeedExchangePanel/Bg/closeBtn").GetComponent<Button>().onClick.Invoke();

					JumpToLayer(part2MainMenuId, 0);

				}
			}, ScreenArea.Screen_PartI, null, transform.Find("INeedExchangePanel/Bg/exchagePrice/InputField").GetComponent<InputField>(),
			GesturesElementControl.GEC_NONE);

		CreateMenuElement(part2DetailMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
				{
					transform.Find("INeedExchangePanel/Bg/closeBtn").GetComponent<Button>().onClick.Invoke();

					JumpToLayer(part2MainMenuId, 0);

				}
			    else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					// The spoken cap is read from priceLimit, so it is 0 until an item is picked.
					PlatformAdaptManage.GetInstance.PlayTextSound("单价上限"+priceLimit.ToString(), "Max Price Limit "+priceLimit.ToString());
				}
			}, ScreenArea.Screen_PartI, null, transform.Find("INeedExchangePanel/Bg/priceLimit/Bg").GetComponent<Image>(),
			GesturesElementControl.GEC_NONE);


		CreateMenuElement(part2DetailMenuId, "", "",GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					// Speaks the daily remaining count that ShowExchangeNum wrote into the tip.
					cb.SoundString = transform.Find("INeedExchangePanel/Bg/tip").GetComponent<Text>().text;
				}
				else 
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
				{
					transform.Find("INeedExchangePanel/Bg/closeBtn").GetComponent<Button>().onClick.Invoke();

					JumpToLayer(part2MainMenuId, 0);

				}
			}, ScreenArea.Screen_PartI, null, transform.Find("INeedExchangePanel/Bg/tip").GetComponent<Text>()
			,GesturesElementControl.GEC_NONE);

		CreateMenuElement(part2DetailMenuId, "确定寄售", "Confirm Sell", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					// Pressing the real sure button runs the full validation in
					// OnINeedSureButtonClick.
					transform.Find("INeedExchangePanel/Bg/sureBtn").GetComponent<Button>().onClick.Invoke();
				}
				else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)
				{

					transform.Find("INeedExchangePanel/Bg/closeBtn").GetComponent<Button>().onClick.Invoke();

					JumpToLayer(part2MainMenuId, 0);

				}
			}, ScreenArea.Screen_PartI, null, transform.Find("INeedExchangePanel/Bg/sureBtn").GetComponent<Button>(),GesturesElementControl.GEC_NONE
		,"确定可将物品寄售于交易所","Confirm to list item.");
        // The menu starts on layer 0, the browse page.
        JumpToLayer(0, -1);
    }
}
