/*
 * Builds and runs a tabbed rewards panel with one tab per offer: recharge events, sign-in,
 * lottery, growth fund, level gifts, festivals, gift codes and experience retrieval.
 * OnGetActivityList loads the server's activity snapshot into fields and texts. The Init* methods,
 * which Init calls in turn, read that state to decide which tabs to wire and show. AddComponentTts
 * builds a matching gesture and speech menu, and the tab clicks pass its menu ids to JumpToLayer.
 * A tab click sets newType and sends a request through RechargeEnc. UpdatePanel,
 * GetRechargeReward, UpdateDayRecharge, UpdateTotalRecharge and the FindExp handlers then redraw
 * the tab that newType names, and newRewardBtnPath carries the pressed claim button from its click
 * to GetRechargeReward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A screen layer derived from GameBase, with all its state held in the fields at the end of the
/// class. The menu-id fields are 0 until AddComponentTts assigns them. The click closures wired in
/// Init read those fields only when a click happens, so they still pass the assigned id even if
/// AddComponentTts runs after Init.
/// </summary>
public class FuliLayer : GameBase
{
	/// <summary>
	/// Plays the Sound/UI/Award clip through AudioManager when the base class asks for the finish
	/// sound.
	/// </summary>
	public override void PlayFinishSound()
	{
		AudioManager.PlayAudio("Sound/UI/Award", false, null, 0, null, null, false);
	}

	/// <summary>
	/// Wires the close button, runs every tab initializer, then selects the first active tab. Most
	/// initializers are gated on activityList, luckStar, limitSignDays, growthFund or on texts that
	/// OnGetActivityList writes. With the field defaults (empty list, luckStar 0, limitSignDays
	/// 255), those gated tabs stay unwired. Growth fund still passes, because growthFund 0 is below
	/// 2.
	/// </summary>
	public override void Init()
	{
		// Destroying the layer's GameObject also destroys every child component, so all listeners
		// added below go with it.
		base.transform.Find("Bg/CloseBtn").GetComponent<global::UnityEngine.UI.Button>().onClick.AddListener(delegate()
		{
			global::UnityEngine.Object.Destroy(base.gameObject);

		});
		this.InitLuckStar();
		this.InitLimitSign();
		this.InitActivityDegree();
		this.InitNewLv();
		this.InitLimitLuck();
		this.InitLimitSingle();
		this.InitLimitDaily();
		this.InitLimitTotal();
		this.InitFestival();
		this.InitLimitDouble();
		this.InitLimitFirst();
		this.InitGrowthFund();
		this.InitLevelAward();
		this.InitLimitDiscount();
		this.InitDayChong();
		this.InitAllChong();
		this.InitGift();
		this.InitFindExp();
		// GetComponentsInChildren without includeInactive skips inactive objects, so index 0 is
		// the first tab toggle that is active at this point. That is why each initializer's
		// SetActive(true) decides which tab opens first. If no toggle is active, indexing the
		// empty array throws.
		Toggle component = base.transform.Find("Bg/Title/Viewport/Content").GetComponentsInChildren<Toggle>()[0];
		component.isOn = true;
		// Setting isOn does not run the tab's EXUI handler. The handler is invoked directly so the
		// first tab sets newType, sends its request and jumps to its menu just as a tap would.
		component.GetComponent<EXUI>().onClick.Invoke();
	}

	/// <summary>
	/// Wires the experience-retrieval tab, which is shown unconditionally, and its two paid
	/// retrieval buttons. The dialogs compute amounts and prices from lastdayexp and lastdaylv.
	/// OnGetFindExpInfo stores those and disables both buttons whenever nothing is retrievable, so
	/// the dialogs are only reachable with a positive lastdayexp and a non-zero daily maximum.
	/// </summary>
	private void InitFindExp()
	{
		global::EXUI component = base.transform.Find("Bg/Title/Viewport/Content/FindExp").GetComponent<EXUI>();
		component.onClick.AddListener(delegate()
		{
			// Asks RechargeEnc for retrieval data before jumping to the tab's speech menu. The tab
			// then marks newType as Other, so UpdatePanel and GetRechargeReward treat it
			// generically.
			global::RechargeEnc.FindExpInfo();
			this.JumpToLayer(this.findExpMenuId, -1, ScreenArea.Screen_PartI, false);
			this.newType = FuliLayer.eNewType.Other;

		});
		component.gameObject.SetActive(true);
		// The Xianshi option retrieves all of lastdayexp, gives the active pet 55% of it, and
		// prices at 50 times the missed share of the daily maximum. Example with lastdayexp 10000
		// and a daily maximum of 40000: 10000 exp, 5500 pet exp, and 50 × 0.25 = 12.5, which the
		// int cast truncates to 12.
		base.transform.Find("Bg/FindExp/XianShi").GetComponent<global::UnityEngine.UI.Button>().onClick.AddListener(delegate()
		{
			string str = string.Format("找回{0}经验和{1}出战宠物经验需要花费{2}仙石（找回时如没有出战宠物则不会获得宠物经验），确定要找回经验吗", new object[]
			{
				this.lastdayexp,
				(int)((float)this.lastdayexp * 0.55f),
				(int)(50f * ((float)this.lastdayexp / (float)global::PlayerLevelData.GetInstance.GetDailyExpMax((int)this.lastdaylv)))
			});
			string str2 = string.Format("Retrieving {0} Exp and {1} active pet Exp requires {2} Xianshi (Pet Exp will not be gained if no active pet). Are you sure?", new object[]
			{
				this.lastdayexp,
				(int)((float)this.lastdayexp * 0.55f),
				(int)(50f * ((float)this.lastdayexp / (float)global::PlayerLevelData.GetInstance.GetDailyExpMax((int)this.lastdaylv)))
			});
			// The English or Chinese text goes into the password-confirm dialog. FindExp(0) is
			// sent only from its confirm callback, and that callback does not pass the entered
			// password on.
			global::Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? str2 : str, delegate(string inputPassword)
			{
				global::RechargeEnc.FindExp(0);
			}, false, null);

		});
		// The Lingshi option retrieves 75% of lastdayexp, the pet gets 55% of that 75%, and the
		// price is 3750 times the missed share. With 10000 of 40000 missed: 7500 exp, 4125 pet
		// exp, and 3750 × 0.25 = 937.5, shown as 937.
		base.transform.Find("Bg/FindExp/LingShi").GetComponent<global::UnityEngine.UI.Button>().onClick.AddListener(delegate()
		{
			string str = string.Format("找回{0}经验和{1}出战宠物经验需要花费{2}灵石（找回时如没有出战宠物则不会获得宠物经验），确定要找回经验吗", new object[]
			{
				(int)((float)this.lastdayexp * 0.75f),
				(int)((float)this.lastdayexp * 0.75f * 0.55f),
				(int)(3750f * ((float)this.lastdayexp / (float)global::PlayerLevelData.GetInstance.GetDailyExpMax((int)this.lastdaylv)))
			});
			string str2 = string.Format("Retrieving {0} Exp and {1} active pet Exp requires {2} Lingshi (Pet Exp will not be gained if no active pet). Are you sure?", new object[]
			{
				(int)((float)this.lastdayexp * 0.75f),
				(int)((float)this.lastdayexp * 0.75f * 0.55f),
				(int)(3750f * ((float)this.lastdayexp / (float)global::PlayerLevelData.GetInstance.GetDailyExpMax((int)this.lastdaylv)))
			});
			global::Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? str2 : str, delegate(string inputPassword)
			{
				// Mode 1 selects the Lingshi retrieval and mode 0 (in the Xianshi handler) the
				// Xianshi one. Both are sent only after confirmation.
				global::RechargeEnc.FindExp(1);
			}, false, null);

		});
	}

	/// <summary>
	/// Shown only when luckStar is non-zero. OnGetActivityList sets luckStar from the server's
	/// LuckStar byte. AddComponentTts builds the matching speech menu only when luckStar is exactly
	/// 1.
	/// </summary>
	private void InitLuckStar()
	{
		if (this.luckStar == 0)
		{
			return;
		}
		global::EXUI component = base.transform.Find("Bg/Title/Viewport/Content/LuckStar").GetComponent<EXUI>();
		component.onClick.AddListener(delegate()
		{
			this.JumpToLayer(this.luckStarMenuId, -1, ScreenArea.Screen_PartI, false);
			this.newType = FuliLayer.eNewType.Other;

		});
		component.gameObject.SetActive(true);
		// In English mode this fixed text replaces whatever Bg/LuckStar/Content holds at this
		// point.
		if (UseEnglish)
		{
			base.transform.Find("Bg/LuckStar/Content").GetComponent<global::UnityEngine.UI.Text>().text = "During the activity, players who recharge 30 yuan per day will automatically be eligible for the Daily Lucky Star lottery. The draw takes place at 10 p.m. Beijing time on the same day, and one winner will be randomly selected from all players who have recharged 30 yuan that day to receive the following reward.";
		}
	}

	/// <summary>
	/// limitSignDays 255 marks that no sign-in event exists. Any other value is the number of days
	/// already signed, and a row counts as claimed when its day number is at most that count.
	/// </summary>
	private void InitLimitSign()
	{
		if (this.limitSignDays == 255)
		{
			return;
		}
		global::EXUI component = base.transform.Find("Bg/Title/Viewport/Content/LimitSign").GetComponent<EXUI>();
		component.onClick.AddListener(delegate()
		{
			this.JumpToLayer(this.limitSignMenuId, -1, ScreenArea.Screen_PartI, false);
			this.newType = FuliLayer.eNewType.Other;

		});
		component.gameObject.SetActive(true);
		// The sign button sends message 3203 with an empty parameter set. In the reply callback
		// the layer counts one more signed day and rebuilds the list so the claimed marks move
		// forward by one.
		base.transform.Find("Bg/LimitSign/Button").GetComponent<global::UnityEngine.UI.Button>().onClick.AddListener(delegate()
		{
			global::Global.GetInstance.FairylandNet.Send(3203, delegate(global::ActionResult actionResult)
			{
				this.limitSignDays = (byte)((int)this.limitSignDays + 1);
				global::UIWarpContent component2 = base.transform.Find("Bg/LimitSign/Other/Viewport").GetComponent<global::UIWarpContent>();
				// ClearAll followed by Init re-runs onInitializeItem for the rows, and that is
				// where each claimed suffix is recomputed from the new limitSignDays.
				component2.ClearAll();
				component2.Init(this.limitSignIdList.Count, 0);
			}, new global::ActionParam(), true);

		});
		// Must be filled before warpContent.Init below and before AddComponentTts, because both
		// index this list by row. The ids are those SignInData lists for sign-in type 3.
		this.limitSignIdList = global::SignInData.GetInstance.GetIDListByType(3);
		global::UIWarpContent warpContent = base.transform.Find("Bg/LimitSign/Other/Viewport").GetComponent<global::UIWarpContent>();
		// Runs once per row the warp content initializes, with that row's data index. The reward
		// description is split on '-': part 0 is parsed as an item id for the icon and name, and
		// part 1 is shown as the count. A description shaped as id-count therefore reads as
		// "name×count". int.Parse throws if part 0 is not a number.
		warpContent.onInitializeItem = delegate(global::UnityEngine.GameObject go, int dataIndex)
		{
			string[] array = global::SignInData.GetInstance.GetRewardDes(this.limitSignIdList[dataIndex]).Split(new char[]
			{
				'-'
			});
			// The icon arrives asynchronously through a callback, so the row text below is filled
			// before the sprite is.
			global::GameEnvironment.GetInstance.LoadAsset<global::UnityEngine.Sprite>("Icon/JyItem", global::HomeItemData.GetInstance.GetItemIcon(int.Parse(array[0])).ToString(), delegate(global::UnityEngine.Object obj)
			{
				// Unity's == null is also true for a destroyed object, so a row destroyed before
				// the load finishes is skipped instead of throwing.
				if (go != null)
				{
					go.transform.Find("icon").GetComponent<global::UnityEngine.UI.Image>().sprite = (global::UnityEngine.Sprite)obj;
				}

			});
			go.transform.Find("name").GetComponent<global::UnityEngine.UI.Text>().text = global::HomeItemData.GetInstance.GetItemName(int.Parse(array[0])) + (PlatformAdaptManage.GetInstance.UseEnglish ? "x" : "×") + array[1];
			short signInDays = global::SignInData.GetInstance.GetSignInDays(this.limitSignIdList[dataIndex]);
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				// The null branch of the conditional adds nothing to the string. Example with
				// limitSignDays 3: day 3 reads "Day 3 Claimed" and day 4 reads "Day 4".
				go.transform.Find("number").GetComponent<global::UnityEngine.UI.Text>().text = "Day " + signInDays.ToString() + (((int)signInDays <= (int)this.limitSignDays) ? " Claimed" : null);
			}
			else
			{
				go.transform.Find("number").GetComponent<global::UnityEngine.UI.Text>().text = "第" + signInDays.ToString() + "天" + (((int)signInDays <= (int)this.limitSignDays) ? " 已领取" : null);
			}
		};
		warpContent.Init(this.limitSignIdList.Count, 0);
		if (UseEnglish)
		{
			base.transform.Find("Bg/LimitSign/Content").GetComponent<global::UnityEngine.UI.Text>().text = "During the activity period, log in and sign in on this page to receive rewards.";
		}
	}

	/// <summary>
	/// Requires activity id 6 in activityList. Writes the two running totals and sets each
	/// threshold row's button. UpdateActivityDegree calls this again after the claim masks change,
	/// so the loop resets every button to disabled before deciding its state.
	/// </summary>
	private void InitActivityDegree()
	{
		if (!this.activityList.Contains(6))
		{
			return;
		}
		global::EXUI component = base.transform.Find("Bg/Title/Viewport/Content/ActivityDegree").GetComponent<EXUI>();
		component.onClick.AddListener(delegate()
		{
			this.JumpToLayer(this.activityDegreeMenuId, -1, ScreenArea.Screen_PartI, false);
			this.newType = FuliLayer.eNewType.Other;

		});
		component.gameObject.SetActive(true);
		if (PlatformAdaptManage.GetInstance.UseEnglish)
		{
			// ActivityDegree and CumulativeXianShi come from the ActivityDegree block in
			// OnGetActivityList. Before that runs, both show 0.
			base.transform.Find("Bg/ActivityDegree/TotalAD").GetComponent<global::UnityEngine.UI.Text>().text = string.Format("Total Activity Value:{0}", this.ActivityDegree);
			base.transform.Find("Bg/ActivityDegree/TotalXianshi").GetComponent<global::UnityEngine.UI.Text>().text = string.Format("Total Recharged Immortal Stone:{0}", this.CumulativeXianShi);
		}
		else
		{
			base.transform.Find("Bg/ActivityDegree/TotalAD").GetComponent<global::UnityEngine.UI.Text>().text = string.Format("累计活跃度:{0}", this.ActivityDegree);
			base.transform.Find("Bg/ActivityDegree/TotalXianshi").GetComponent<global::UnityEngine.UI.Text>().text = string.Format("累计充值仙石:{0}", this.CumulativeXianShi);
		}
		global::UnityEngine.UI.Toggle component2 = base.transform.Find("Bg/Title/Viewport/Content/ActivityDegree").GetComponent<global::UnityEngine.UI.Toggle>();
		// Row i has an activity threshold rewardArray[i] and a recharge threshold mRewardArray[i].
		// Its claim state is bit i of ActivityDegreeReward and bit i of ActivityDegreeMReward, and
		// isGetReward takes i + 1. If the activity threshold is not met, the row reads Not
		// Reached. If it is met and the first bit is clear, Claim is enabled. If the first bit is
		// set, Claim stays enabled only while the recharge threshold is met and the second bit is
		// clear; otherwise the row reads Claimed.
		for (int i = 0; i < this.rewardArray.Length; i++)
		{
			global::UnityEngine.UI.Button component3 = base.transform.Find("Bg/ActivityDegree/Other/" + i.ToString() + "/Btn").GetComponent<global::UnityEngine.UI.Button>();
			component3.interactable = false;
			// Example with ActivityDegree 320, ActivityDegreeReward 1, CumulativeXianShi 600 and
			// ActivityDegreeMReward 0. Row 0 has bit 0 set, and 600 ≥ 500 with its second bit
			// clear, so it shows Claim. Row 1 reaches 300 with bit 1 clear, so it shows Claim. Row
			// 2 needs 450, so it shows Not Reached.
			if ((int)this.ActivityDegree >= this.rewardArray[i])
			{
				if (this.isGetReward((int)this.ActivityDegreeReward, i + 1))
				{
					if ((int)this.CumulativeXianShi >= this.mRewardArray[i] && !this.isGetReward((int)this.ActivityDegreeMReward, i + 1))
					{
						component3.interactable = true;
						component3.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Claim" : "领取";
					}
					else
					{
						component3.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Claimed" : "已领取";
					}
				}
				else
				{
					component3.interactable = true;
					component3.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Claim" : "领取";
				}
			}
			else
			{
				component3.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text = PlatformAdaptManage.GetInstance.UseEnglish ? "Not Reached" : "未达成";
			}
		}
		if (UseEnglish)
		{
			// The loop runs over rewardArray.Length (six), so it needs rows 0..5 under
			// Bg/ActivityDegree/Other.
			for (int j = 0; j < this.rewardArray.Length; j++)
			{
				// Row j's bubble reward is j*10+10, so rows 0..5 read 10 to 60 next to thresholds
				// 150/500 up to 900/3000.
				base.transform.Find("Bg/ActivityDegree/Other/" + j.ToString() + "/Text").GetComponent<global::UnityEngine.UI.Text>().text = string.Format("{0} activity value, {1} Immortal Stone, Reward {2} Bubble", this.rewardArray[j], this.mRewardArray[j], j * 10 + 10);
			}
			base.transform.Find("Bg/ActivityDegree/Content").GetComponent<global::UnityEngine.UI.Text>().text = "During the activity period, if the cumulative activity value meets the specified conditions, you can receive the Bubble item. Additionally, if the cumulative recharge amount meets the corresponding conditions, you can get another Bubble item.";
		}
	}

	/// <summary>
	/// Requires activity id 3. Six fixed rows take their texts from activity ids 81 to 86 (row
	/// index + 81), and the tab description comes from id 81. UpdatePanel's NewLevel case later
	/// sets each row's button from newRewardList.
	/// </summary>
	private void InitNewLv()
	{
		if (this.activityList.Contains(3))
		{
			global::EXUI component = base.transform.Find("Bg/Title/Viewport/Content/NewLv").GetComponent<EXUI>();
			component.onClick.AddListener(delegate()
			{
				// Requests type-3 recharge info. newType is set to NewLevel so that UpdatePanel
				// draws into this tab.
				global::RechargeEnc.GetRechargeInfo(3);
				this.JumpToLayer(this.newLvMenuId, -1, ScreenArea.Screen_PartI, false);
				this.newType = FuliLayer.eNewType.NewLevel;

			});
			component.gameObject.SetActive(true);
			for (int i = 0; i < 6; i++)
			{
				// index and btnPath are fresh per iteration, so each button closure keeps its own
				// row instead of the loop's final value.
				int index = i;
				base.transform.Find(string.Format("Bg/NewLv/Other/{0}/Text", index)).GetComponent<global::UnityEngine.UI.Text>().text = global::LimitTimeActivityData.GetInstance.GetAloneDescribe((short)(index + 81));
				string btnPath = string.Format("Bg/NewLv/Other/{0}/Btn", index);
				// Records the row's button path so GetRechargeReward can disable it, then requests
				// the reward by the id at the same index in newRewardList. Until UpdatePanel has
				// filled that list, the count check makes the click do nothing.
				base.transform.Find(btnPath).GetComponent<global::UnityEngine.UI.Button>().onClick.AddListener(delegate()
				{
					this.newRewardBtnPath = btnPath;
					if (this.newRewardList.Count > index)
					{
						global::RechargeEnc.GetRechargeReward(this.newRewardList[index].id);
					}

				});
			}
			base.transform.Find("Bg/NewLv/Content").GetComponent<global::UnityEngine.UI.Text>().text = global::LimitTimeActivityData.GetInstance.GetActivityDescribe(81);
		}
	}

	/// <summary>
	/// Requires activity id 4 and at least one type-4 activity in LimitTimeActivityData. The first
	/// such id supplies the description and is the id the draw button requests. The remaining draw
	/// count and end time are written by OnGetActivityList.
	/// </summary>
	private void InitLimitLuck()
	{
		if (this.activityList.Contains(4))
		{
			List<short> idListByType = global::LimitTimeActivityData.GetInstance.GetIdListByType(4);
			if (idListByType.Count == 0)
			{
				return;
			}
			base.transform.Find("Bg/LimitLuck/Content").GetComponent<global::UnityEngine.UI.Text>().text = global::LimitTimeActivityData.GetInstance.GetActivityDescribe(idListByType[0]);
			base.transform.Find("Bg/LimitLuck/Button").GetComponent<global::UnityEngine.UI.Button>().onClick.AddListener(delegate()
			{
				// idListByType is captured, so each click requests element 0 of the list as it
				// stood when the tab was initialized.
				global::RechargeEnc.GetRechargeReward(idListByType[0]);

			});
			global::EXUI component = base.transform.Find("Bg/Title/Viewport/Content/LimitLuck").GetComponent<EXUI>();
			component.onClick.AddListener(delegate()
			{
				// newType is set before the jump here. GetRechargeReward depends on LimitLuck to
				// treat a reward reply as a draw and decrement cjCount.
				this.newType = FuliLayer.eNewType.LimitLuck;
				this.JumpToLayer(this.limitLuckMenuId, -1, ScreenArea.Screen_PartI, false);

			});
			component.gameObject.SetActive(true);
			// limitLuckIdList and limitLuckNumList are parallel. Both hold 32 entries, and entry i
			// of the count array is shown beside item i of the id list. The warp list and the
			// spoken preview in AddComponentTts index both with the same data index, so an edit
			// must keep their lengths equal.
			this.limitLuckIdList = new ushort[]
			{
				22,
				22,
				23,
				23,
				12237,
				10101,
				10111,
				10121,
				12235,
				12236,
				12240,
				12301,
				12302,
				12303,
				12304,
				12201,
				12001,
				10002,
				10003,
				10004,
				10005,
				10006,
				10007,
				10008,
				10009,
				10010,
				10011,
				10012,
				10013,
				10014,
				12223,
				13389
			}.ToList<ushort>();
			this.limitLuckNumList = new uint[]
			{
				40000u,
				80000u,
				500u,
				1000u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u,
				3u,
				3u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u,
				1u
			};
			global::UIWarpContent component2 = base.transform.Find("Bg/LimitLuck/Other/Viewport").GetComponent<global::UIWarpContent>();
			// Each preview row shows the item's icon, loaded asynchronously with the same
			// destroyed-row guard as the sign-in list, its name, and the count from
			// limitLuckNumList.
			component2.onInitializeItem = delegate(global::UnityEngine.GameObject go, int dataIndex)
			{
				global::GameEnvironment.GetInstance.LoadAsset<global::UnityEngine.Sprite>("Icon/JyItem", global::HomeItemData.GetInstance.GetItemIcon((int)this.limitLuckIdList[dataIndex]).ToString(), delegate(global::UnityEngine.Object obj)
				{
					if (go != null)
					{
						go.transform.Find("icon").GetComponent<global::UnityEngine.UI.Image>().sprite = (global::UnityEngine.Sprite)obj;
					}

				});
				go.transform.Find("name").GetComponent<global::UnityEngine.UI.Text>().text = global::HomeItemData.GetInstance.GetItemName((int)this.limitLuckIdList[dataIndex]);
				go.transform.Find("number").GetComponent<global::UnityEngine.UI.Text>().text = this.limitLuckNumList[dataIndex].ToString();
			};
			// The row count comes from the id list, so limitLuckNumList must be at least as long.
			component2.Init(this.limitLuckIdList.Count, 0);
			if (UseEnglish)
			{
				base.transform.Find("Bg/LimitLuck/Button/Text").GetComponent<global::UnityEngine.UI.Text>().text = "Start lottery";
			}
		}
	}

	/// <summary>
	/// Requires activity id 0. Writes the first type-0 activity's description, then gives child i
	/// of Bg/LimitSingle/Other the row text of the i-th type-0 id. Children beyond the id count
	/// keep the text they already had. The end time is added later by UpdatePanel.
	/// </summary>
	private void InitLimitSingle()
	{
		if (this.activityList.Contains(0))
		{
			List<short> idListByType = global::LimitTimeActivityData.GetInstance.GetIdListByType(0);
			if (idListByType.Count > 0)
			{
				base.transform.Find("Bg/LimitSingle/Content").GetComponent<global::UnityEngine.UI.Text>().text = global::LimitTimeActivityData.GetInstance.GetActivityDescribe(idListByType[0]);
			}
			Transform transform = base.transform.Find("Bg/LimitSingle/Other");
			// The loop is bounded by the children under Other, not by the id list, and the Count
			// check skips rows that have no id.
			for (int i = 0; i < transform.childCount; i++)
			{
				int index = i;
				if (idListByType.Count > index)
				{
					base.transform.Find(string.Format("Bg/LimitSingle/Other/{0}", index)).GetComponent<global::UnityEngine.UI.Text>().text = global::LimitTimeActivityData.GetInstance.GetAloneDescribe(idListByType[index]);
				}
			}
			global::EXUI component = base.transform.Find("Bg/Title/Viewport/Content/LimitSingle").GetComponent<EXUI>();
			component.onClick.AddListener(delegate()
			{
				// Requests type-0 info and sets newType LimitSingle, so UpdatePanel writes this
				// tab's end time.
				global::RechargeEnc.GetRechargeInfo(0);
				this.JumpToLayer(this.limitSingleMenuId, -1, ScreenArea.Screen_PartI, false);
				this.newType = FuliLayer.eNewType.LimitSingle;

			});
			component.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Requires activity id 5. Only the description and the tab are set here. UpdatePanel's
	/// LimitDaily case fills the rows, buttons and today's total after the type-5 request.
	/// </summary>
	private void InitLimitDaily()
	{
		if (this.activityList.Contains(5))
		{
			List<short> idListByType = global::LimitTimeActivityData.GetInstance.GetIdListByType(5);
			if (idListByType.Count > 0)
			{
				base.transform.Find("Bg/LimitDaily/Content").GetComponent<global::UnityEngine.UI.Text>().text = global::LimitTimeActivityData.GetInstance.GetActivityDescribe(idListByType[0]);
			}
			global::EXUI component = base.transform.Find("Bg/Title/Viewport/Content/LimitDaily").GetComponent<EXUI>();
			component.onClick.AddListener(delegate()
			{
				global::RechargeEnc.GetRechargeInfo(5);
				this.newType = FuliLayer.eNewType.LimitDaily;
				this.JumpToLayer(this.limitDailyMenuId, -1, ScreenArea.Screen_PartI, false);

			});
			component.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Requires activity id 2. Works like the daily tab: UpdatePanel's LimitTotal case draws the
	/// rows after the type-2 request.
	/// </summary>
	private void InitLimitTotal()
	{
		if (this.activityList.Contains(2))
		{
			List<short> idListByType = global::LimitTimeActivityData.GetInstance.GetIdListByType(2);
			if (idListByType.Count > 0)
			{
				base.transform.Find("Bg/LimitTotal/Content").GetComponent<global::UnityEngine.UI.Text>().text = global::LimitTimeActivityData.GetInstance.GetActivityDescribe(idListByType[0]);
			}
			global::EXUI component = base.transform.Find("Bg/Title/Viewport/Content/LimitTotal").GetComponent<EXUI>();
			component.onClick.AddListener(delegate()
			{
				global::RechargeEnc.GetRechargeInfo(2);
				this.newType = FuliLayer.eNewType.LimitTotal;
				this.JumpToLayer(this.limitTotalMenuId, -1, ScreenArea.Screen_PartI, false);

			});
			component.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Adds the festival tab's click handler only when Name0 has text, which OnGetActivityList
	/// writes from the first festival it receives. This method does not activate the tab object.
	/// The next-festival line is written either way.
	/// </summary>
	private void InitFestival()
	{
		if (!string.IsNullOrEmpty(base.transform.Find("Bg/Festival/Name0").GetComponent<global::UnityEngine.UI.Text>().text))
		{
			base.transform.Find("Bg/Title/Viewport/Content/Festival").GetComponent<EXUI>().onClick.AddListener(delegate()
			{
				this.newType = FuliLayer.eNewType.Other;
				this.JumpToLayer(this.festivalMenuId, -1, ScreenArea.Screen_PartI, false);

			});
		}
		var nextFestivalDate = global::FuliData.GetInstance.GetNextFestivalDate();
		// The line is shown when either the date differs from default(DateTime) or the name is
		// non-null. Example: a date of 5 February prints "02/05 " followed by the name in English,
		// and "2月5日" followed by the name otherwise.
		if (nextFestivalDate.Item1 != default(global::System.DateTime) || nextFestivalDate.Item2 != null)
		{
			base.transform.Find("Bg/Festival/Next").GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? ("Next Festival: " + nextFestivalDate.Item1.ToString("MM/dd ") + nextFestivalDate.Item2) : ("下次节日：" + nextFestivalDate.Item1.ToString("M月d日") + nextFestivalDate.Item2));
		}
	}

	/// <summary>
	/// The tab becomes active only when Bg/LimitDouble/Content has text. OnGetActivityList builds
	/// that text by appending one block per NewActivityList entry, so it has to run first for this
	/// tab to appear.
	/// </summary>
	private void InitLimitDouble()
	{
		if (!string.IsNullOrEmpty(base.transform.Find("Bg/LimitDouble/Content").GetComponent<global::UnityEngine.UI.Text>().text))
		{
			global::EXUI component = base.transform.Find("Bg/Title/Viewport/Content/LimitDouble").GetComponent<EXUI>();
			component.onClick.AddListener(delegate()
			{
				this.newType = FuliLayer.eNewType.Other;
				this.JumpToLayer(this.limitDoubleMenuId, -1, ScreenArea.Screen_PartI, false);

			});
			component.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Requires activity id 1. The button first loads the Recharge scene. After the type-1 request,
	/// UpdatePanel's LimitFirst case removes that listener and turns the button into a claim
	/// button, or disables it once the reward is claimed.
	/// </summary>
	private void InitLimitFirst()
	{
		if (this.activityList.Contains(1))
		{
			base.transform.Find("Bg/First/Content").GetComponent<global::UnityEngine.UI.Text>().text = global::LimitTimeActivityData.GetInstance.GetActivityDescribe(1);
			global::EXUI component = base.transform.Find("Bg/Title/Viewport/Content/First").GetComponent<EXUI>();
			component.onClick.AddListener(delegate()
			{
				global::RechargeEnc.GetRechargeInfo(1);
				this.JumpToLayer(this.firstMenuId, -1, ScreenArea.Screen_PartI, false);
				this.newType = FuliLayer.eNewType.LimitFirst;

			});
			component.gameObject.SetActive(true);
			base.transform.Find("Bg/First/Button").GetComponent<global::UnityEngine.UI.Button>().onClick.AddListener(delegate()
			{
				global::GameEnvironment.GetInstance.LoadScene("Recharge", false, false, null, false);

			});
			if (UseEnglish)
			{
				base.transform.Find("Bg/First/Button/Text").GetComponent<global::UnityEngine.UI.Text>().text = "Recharge";
			}
		}
	}

	/// <summary>
	/// growthFund 0 means not bought, 1 means bought, and 2 or more leaves the tab unwired. Bought
	/// shows the purchased text and hides Buy. Not bought wires Buy with a level-based price. Both
	/// states wire the ten tier buttons. OnGetActivityList and GetRechargeReward enable the tiers.
	/// </summary>
	private void InitGrowthFund()
	{
		if ((int)this.growthFund < 2)
		{
			global::EXUI component = base.transform.Find("Bg/Title/Viewport/Content/GrowthFund").GetComponent<EXUI>();
			component.onClick.AddListener(delegate()
			{
				this.newType = FuliLayer.eNewType.GrowthFund;
				this.JumpToLayer(this.growthFundMenuId, -1, ScreenArea.Screen_PartI, false);

			});
			component.gameObject.SetActive(true);
			if (this.growthFund == 1)
			{
				base.transform.Find("Bg/GrowthFund/Info").GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Growth Fund Purchased" : "您已购买成长基金");
				base.transform.Find("Bg/GrowthFund/Buy").gameObject.SetActive(false);
			}
			else
			{
				// The price is 1000, plus 25 for each level above 60. Level 60 or below pays 1000,
				// and level 70 pays 1000 + 10 × 25 = 1250. buyCost is computed once and captured
				// by the listener, so a level-up while the panel stays open does not change the
				// asked price.
				int buyCost = 1000;
				if (global::Global.GetInstance.Fairyland.RoleLv > 60)
				{
					buyCost += (global::Global.GetInstance.Fairyland.RoleLv - 60) * 25;
				}
				base.transform.Find("Bg/GrowthFund/Buy").GetComponent<global::UnityEngine.UI.Button>().onClick.AddListener(delegate()
				{
					string str = "你确定要花费" + buyCost.ToString() + "仙石购买成长基金吗？";
					string str2 = "Are you sure you want to spend " + buyCost.ToString() + " Immortal Stones to buy the Growth Fund?";
					global::Global.GetInstance.Fairyland.UseItemPasswordSure(PlatformAdaptManage.GetInstance.UseEnglish ? str2 : str, delegate(string inputPassword)
					{
						// The empty newRewardBtnPath is what GetRechargeReward uses to tell this
						// purchase (reward id 300) from a tier claim, since tier clicks store
						// their button path.
						this.newRewardBtnPath = string.Empty;
						global::RechargeEnc.GetRechargeReward(300);
					}, false, null);

				});
				if (UseEnglish)
				{
					base.transform.Find("Bg/GrowthFund/Info").GetComponent<global::UnityEngine.UI.Text>().text = "You have not purchased the growth fund yet. You can spend " + buyCost.ToString() + " immortal stones to buy it.";
				}
				else
				{
					base.transform.Find("Bg/GrowthFund/Info").GetComponent<global::UnityEngine.UI.Text>().text = "您还未购买成长基金，您可以花费" + buyCost.ToString() + "仙石购买。";
				}
			}
			for (int i = 0; i < 10; i++)
			{
				// idx and btnPath are per-iteration copies, so tier i requests reward id 301 + i
				// (301 to 310) and records its own button for GetRechargeReward to disable.
				int idx = i;
				string btnPath = "Bg/GrowthFund/Other/" + i.ToString() + "/Btn";
				base.transform.Find(btnPath).GetComponent<global::UnityEngine.UI.Button>().onClick.AddListener(delegate()
				{
					this.newRewardBtnPath = btnPath;
					global::RechargeEnc.GetRechargeReward(301 + idx);

				});
			}
			if (UseEnglish)
			{
				base.transform.Find("Bg/GrowthFund/Buy/Text").GetComponent<global::UnityEngine.UI.Text>().text = "Buy";
				for (int j = 0; j < 10; j++)
				{
					// Tier j unlocks at level j*10+40 and pays j*10000+30000. That runs from level
					// 40 → 30000 up to level 130 → 120000, and the ten payouts sum to 750000, the
					// total the content text states.
					base.transform.Find("Bg/GrowthFund/Other/" + j.ToString() + "/Text").GetComponent<global::UnityEngine.UI.Text>().text = "Roles who reach level " + (j * 10 + 40).ToString() + " can receive " + (j * 10000 + 30000).ToString() + " spirit stones";
				}
				base.transform.Find("Bg/Title/Viewport/Content/GrowthFund/Text").GetComponent<global::UnityEngine.UI.Text>().text = "Growth Fund";
				base.transform.Find("Bg/GrowthFund/Content").GetComponent<global::UnityEngine.UI.Text>().text = "At level 60 and below, you can spend 1000 immortal stones to purchase a growth fund. For every level exceeded, an additional 25 immortal stones will be spent. After reaching level 40, you will receive a certain amount of spirit stones for every 10 levels gained. Upon reaching level 130, you will receive a total of 750000 spirit stones (a ten-fold rebate).";
			}
		}
	}

	/// <summary>
	/// Wired only when Global's ServerId is at least 13. Ten rows request reward ids 311 to 320 and
	/// store their button path. OnGetActivityList sets their states from the LevelAward bitmask,
	/// using thresholds l*10+35.
	/// </summary>
	private void InitLevelAward()
	{
		if (global::Global.GetInstance.ServerId >= 13)
		{
			global::EXUI component = base.transform.Find("Bg/Title/Viewport/Content/LevelAward").GetComponent<EXUI>();
			component.onClick.AddListener(delegate()
			{
				this.newType = FuliLayer.eNewType.LevelAward;
				this.JumpToLayer(this.levelAwardMenuId, -1, ScreenArea.Screen_PartI, false);

			});
			component.gameObject.SetActive(true);
			for (int i = 0; i < 10; i++)
			{
				int idx = i;
				string btnPath = "Bg/LevelAward/Other/" + i.ToString() + "/Btn";
				base.transform.Find(btnPath).GetComponent<global::UnityEngine.UI.Button>().onClick.AddListener(delegate()
				{
					this.newRewardBtnPath = btnPath;
					global::RechargeEnc.GetRechargeReward(311 + idx);

				});
			}
			if (UseEnglish)
			{
				// The three arrays are read together by row: item id, item count and coin amount
				// for the level-award line. Row 0, for example, reads "level 35, 5 of the item
				// named by array[0], 200000 Immortal Coins". They only feed the English text.
				int[] array = new int[]
				{
					10121,
					20104,
					13227,
					10121,
					13209,
					20113,
					13236,
					10101,
					13201,
					12304
				};
				int[] array2 = new int[]
				{
					5,
					8,
					4,
					8,
					8,
					18,
					40,
					10,
					15,
					5
				};
				int[] array3 = new int[]
				{
					200000,
					400000,
					600000,
					800000,
					800000,
					1200000,
					1400000,
					1600000,
					1800000,
					2000000
				};
				for (int k = 0; k < 10; k++)
				{
					base.transform.Find("Bg/LevelAward/Other/" + k.ToString() + "/Text").GetComponent<global::UnityEngine.UI.Text>().text = string.Format("When your level reaches {0}, you can obtain {1} {2} and {3} Immortal Coins", new object[]
					{
						k * 10 + 35,
						array2[k],
						HomeItemData.GetInstance.GetItemName(array[k]),
						array3[k]
					});
				}
			}
		}
	}

	/// <summary>
	/// Wired unconditionally. The state line depends on whether MyWorldLayer's player buff list
	/// holds a buff with id 100009. That check runs once here, so the line does not change while
	/// the panel stays open.
	/// </summary>
	private void InitLimitDiscount()
	{
		base.transform.Find("Bg/Title/Viewport/Content/LimitDiscount").GetComponent<EXUI>().onClick.AddListener(delegate()
		{
			this.newType = FuliLayer.eNewType.Other;
			this.JumpToLayer(this.limitDiscountMenuId, -1, ScreenArea.Screen_PartI, false);

		});
		if (MyWorldLayer.GetInstance.playerBuffList.Exists((Buff x) => x.id == 100009))
		{
			base.transform.Find("Bg/LimitDiscount/State").GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "You have obtained the limited time discount status" : "你已获得限时优惠状态");
		}
		else
		{
			base.transform.Find("Bg/LimitDiscount/State").GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "You have not obtained the limited time discount status" : "你未获得限时优惠状态");
		}
		if (UseEnglish)
		{
			base.transform.Find("Bg/LimitDiscount/Des1").GetComponent<global::UnityEngine.UI.Text>().text = "Daily sign-ins offer a chance to obtain a 10-hour limited-time discount. During this period, any recharge will come with an additional 25% bonus in Spirit Stones. If the recharge amount exceeds 2500 yuan, a 25% rebate will be applied based on 2500 yuan, with a maximum rebate of 468,750 Spirit Stones.";
			base.transform.Find("Bg/LimitDiscount/Des2").GetComponent<global::UnityEngine.UI.Text>().text = "The longer it has been since the last time the limited-time discount was available, the higher the probability of obtaining the limited-time discount again.";
			base.transform.Find("Bg/LimitDiscount/Des3").GetComponent<global::UnityEngine.UI.Text>().text = "During each recharge activity, the first sign-in will definitely grant a limited-time discount.";
			base.transform.Find("Bg/LimitDiscount/Des4").GetComponent<global::UnityEngine.UI.Text>().text = "Whether there is a limited-time discount or not, whenever a single recharge reaches 4,000 yuan, a rebate of 468,750 Spirit Stones will be granted, and the limited-time discount status will not be affected.";
			base.transform.Find("Bg/Title/Viewport/Content/LimitDiscount/Text").GetComponent<global::UnityEngine.UI.Text>().text = "Limited Discount";
		}
	}

	/// <summary>
	/// Three fixed rows: row i shows FuliData content i+1, and its button confirms daily-recharge
	/// reward i+1. UpdateDayRecharge uses the same mapping (row i to id i+1) to set claimed,
	/// not-reached or claimable states.
	/// </summary>
	private void InitDayChong()
	{
		base.transform.Find("Bg/Title/Viewport/Content/DayChong").GetComponent<EXUI>().onClick.AddListener(delegate()
		{
			global::RechargeEnc.GetDailyRechargeAwardInfo();
			this.newType = FuliLayer.eNewType.Other;
			this.JumpToLayer(this.dayChongMenuId, -1, ScreenArea.Screen_PartI, false);

		});
		base.transform.Find("Bg/DayChong/Other/0/Text").GetComponent<global::UnityEngine.UI.Text>().text = global::FuliData.GetInstance.GetContent(1);
		base.transform.Find("Bg/DayChong/Other/1/Text").GetComponent<global::UnityEngine.UI.Text>().text = global::FuliData.GetInstance.GetContent(2);
		base.transform.Find("Bg/DayChong/Other/2/Text").GetComponent<global::UnityEngine.UI.Text>().text = global::FuliData.GetInstance.GetContent(3);
		base.transform.Find("Bg/DayChong/Other/0/Button").GetComponent<global::UnityEngine.UI.Button>().onClick.AddListener(delegate()
		{
			global::RechargeEnc.ConfirmDailyRechargeReward(1);

		});
		base.transform.Find("Bg/DayChong/Other/1/Button").GetComponent<global::UnityEngine.UI.Button>().onClick.AddListener(delegate()
		{
			global::RechargeEnc.ConfirmDailyRechargeReward(2);

		});
		base.transform.Find("Bg/DayChong/Other/2/Button").GetComponent<global::UnityEngine.UI.Button>().onClick.AddListener(delegate()
		{
			global::RechargeEnc.ConfirmDailyRechargeReward(3);

		});
		if (UseEnglish)
		{
			base.transform.Find("Bg/DayChong/Text").GetComponent<global::UnityEngine.UI.Text>().text = "If the daily cumulative recharge reaches the specified amount, an additional Spirit Stone reward will be given.";
			base.transform.Find("Bg/DayChong/ContentText").GetComponent<global::UnityEngine.UI.Text>().text = "The daily cumulative recharge amount is reset at 0:00 Beijing time every day. Rewards are sent via email.";
			base.transform.Find("Bg/Title/Viewport/Content/DayChong/Text").GetComponent<global::UnityEngine.UI.Text>().text = "Daily Recharge Reward";
		}
	}

	/// <summary>
	/// The tab click asks RechargeEnc for the total-recharge award info before jumping.
	/// UpdateTotalRecharge then fills the 15 rows under Bg/AllChong.
	/// </summary>
	private void InitAllChong()
	{
		base.transform.Find("Bg/Title/Viewport/Content/AllChong").GetComponent<EXUI>().onClick.AddListener(delegate()
		{
			global::RechargeEnc.GetTotalRechargeAwardInfo();
			this.newType = FuliLayer.eNewType.Other;
			this.JumpToLayer(this.allChongMenuId, -1, ScreenArea.Screen_PartI, false);

		});
		if (UseEnglish)
		{
			base.transform.Find("Bg/AllChong/ContentText").GetComponent<global::UnityEngine.UI.Text>().text = "If the total cumulative recharge reaches the specified amount, an additional reward will be given via mail after received.";
			base.transform.Find("Bg/Title/Viewport/Content/AllChong/Text").GetComponent<global::UnityEngine.UI.Text>().text = "Total Recharge Reward";
		}
	}

	/// <summary>
	/// Gift-code exchange. Codes of any length other than exactly 10 characters get a bilingual
	/// message and no request. Only the length is checked, so spaces count toward the 10.
	/// </summary>
	private void InitGift()
	{
		base.transform.Find("Bg/Title/Viewport/Content/Gift").GetComponent<EXUI>().onClick.AddListener(delegate()
		{
			this.newType = FuliLayer.eNewType.Other;
			this.JumpToLayer(this.giftMenuId, -1, ScreenArea.Screen_PartI, false);

		});
		base.transform.Find("Bg/Gift/Exchange").GetComponent<global::UnityEngine.UI.Button>().onClick.AddListener(delegate()
		{
			string text = base.transform.Find("Bg/Gift/Input").GetComponent<global::UnityEngine.UI.InputField>().text;
			if (text.Length != 10)
			{
				GameBase.Msg("请输入10位正确的礼包码", "Please enter a valid 10-digit gift code", true);
				return;
			}
			global::RechargeEnc.ExchangeGiftCode(text);

		});
		if (UseEnglish)
		{
			base.transform.Find("Bg/Gift/TipText").GetComponent<global::UnityEngine.UI.Text>().text = "By participating in officially organized activities, you can obtain gift code. Use the gift code to exchange for gifts. Each gift code can only be used once. Please do not share the gift code with others.";
			base.transform.Find("Bg/Title/Viewport/Content/Gift/Text").GetComponent<global::UnityEngine.UI.Text>().text = "Gift Code Exchange";
		}
	}

	/// <summary>
	/// Loads the server's activity snapshot into fields and writes the texts the tabs show. Init's
	/// gates (activityList, luckStar, limitSignDays, growthFund, the LimitDouble content and the
	/// Festival name) and AddComponentTts read what this writes, so it has to run before them for
	/// those tabs to exist.
	/// </summary>
	public void OnGetActivityList(global::ActionResult actionResult)
	{
		// The list is rebuilt from ActivityList on each call, and the ActivityDegree block further
		// down appends one more id when present.
		this.activityList.Clear();
		foreach (global::ActionResult actionResult2 in (global::ActionResult[])actionResult["ActivityList"])
		{
			this.activityList.Add((byte)actionResult2["ID"]);
		}
		global::ActionResult[] array = (global::ActionResult[])actionResult["NewActivityList"];
		// Each NewActivityList entry appends its description and end time to the text already in
		// the component. InitLimitDouble and AddComponentTts treat any non-empty text as "tab
		// exists".
		global::UnityEngine.UI.Text component = base.transform.Find("Bg/LimitDouble/Content").GetComponent<global::UnityEngine.UI.Text>();
		foreach (global::ActionResult actionResult3 in array)
		{
			component.text = component.text + global::FuliData.GetInstance.GetDoubleAwardDes((byte)actionResult3["ID"]) + "\n\n";
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				component.text = component.text + "Activity End Time: " + global::System.DateTime.FromBinary((long)actionResult3["DateEnd"]).ToString("MM/dd HH:mm") + "\n\n\n";
			}
			else
			{
				component.text = component.text + "活动结束时间：" + global::System.DateTime.FromBinary((long)actionResult3["DateEnd"]).ToString("yyyy年MM月dd日HH点mm分") + "\n\n\n";
			}
		}
		global::ActionResult[] array3 = (global::ActionResult[])actionResult["FestivalList"];
		// Only festivals 0 and 1 are drawn, into the Name/Des/GetBtn slots with those suffixes.
		// Any later entries are skipped.
		for (int j = 0; j < array3.Length; j++)
		{
			if (j > 1)
			{
				break;
			}
			byte id = (byte)array3[j]["ID"];
			// Got == 1 means the festival reward was claimed. In that case the button is shown but
			// gets no listener and no label change here. Otherwise it is labelled as claimable,
			// enabled, and requests the festival id as a reward id.
			bool flag = (byte)array3[j]["Got"] == 1;
			global::UnityEngine.UI.Text component2 = base.transform.Find("Bg/Festival/Name" + j.ToString()).GetComponent<global::UnityEngine.UI.Text>();
			global::UnityEngine.UI.Text component3 = base.transform.Find("Bg/Festival/Des" + j.ToString()).GetComponent<global::UnityEngine.UI.Text>();
			global::UnityEngine.UI.Button component4 = base.transform.Find("Bg/Festival/GetBtn" + j.ToString()).GetComponent<global::UnityEngine.UI.Button>();
			component2.gameObject.SetActive(true);
			component3.gameObject.SetActive(true);
			component4.gameObject.SetActive(true);
			component2.text = global::FuliData.GetInstance.GetFestivalName(id);
			// The description is appended with +=, not assigned, so text already in Des0 or Des1
			// stays in front.
			component3.text += global::FuliData.GetInstance.GetFestivalDes(id);
			if (!flag)
			{
				component4.interactable = true;
				component4.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claim Reward" : "领取奖励");
				// idx copies j so that each closure stores its own slot's button path for
				// GetRechargeReward to disable.
				byte idx = (byte)j;
				component4.onClick.AddListener(delegate()
				{
					this.newRewardBtnPath = "Bg/Festival/GetBtn" + idx.ToString();
					global::RechargeEnc.GetRechargeReward((int)id);

				});
			}
		}
		// Lottery data is read only when CjDateEnd is present. Here the end time is cast straight
		// to DateTime, while the other end times are longs passed through DateTime.FromBinary.
		if (actionResult["CjDateEnd"] != null)
		{
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/LimitLuck/Time").GetComponent<global::UnityEngine.UI.Text>().text = "Activity End Time: " + ((global::System.DateTime)actionResult["CjDateEnd"]).ToString("MM/dd HH:mm");
			}
			else
			{
				base.transform.Find("Bg/LimitLuck/Time").GetComponent<global::UnityEngine.UI.Text>().text = "活动结束时间：" + ((global::System.DateTime)actionResult["CjDateEnd"]).ToString("yyyy年MM月dd日HH点mm分");
			}
			// cjCount is the number of draws left today. The draw button is enabled only while it
			// is above 0, and GetRechargeReward counts it down after each draw.
			this.cjCount = (short)actionResult["CjCount"];
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/LimitLuck/Num").GetComponent<global::UnityEngine.UI.Text>().text = "Draws left today: " + this.cjCount.ToString();
			}
			else
			{
				base.transform.Find("Bg/LimitLuck/Num").GetComponent<global::UnityEngine.UI.Text>().text = "今日剩余抽奖次数：" + this.cjCount.ToString();
			}
			base.transform.Find("Bg/LimitLuck/Button").GetComponent<global::UnityEngine.UI.Button>().interactable = ((int)this.cjCount > 0);
		}
		// When this block is present, its ID joins activityList; that is how the activity-degree
		// tab can pass its check in Init and AddComponentTts. The two reward fields are bitmasks
		// that isGetReward decodes.
		global::ActionResult actionResult4 = (global::ActionResult)actionResult["ActivityDegree"];
		if (actionResult4 != null)
		{
			this.activityList.Add((byte)actionResult4["ID"]);
			this.ActivityDegree = (int)actionResult4["ActivityDegree"];
			this.CumulativeXianShi = (int)actionResult4["CumulativeXianShi"];
			this.ActivityDegreeReward = (int)actionResult4["ActivityDegreeReward"];
			this.ActivityDegreeMReward = (int)actionResult4["ActivityDegreeMReward"];
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/ActivityDegree/Time").GetComponent<global::UnityEngine.UI.Text>().text = "Activity End Time: " + global::System.DateTime.FromBinary((long)actionResult4["DateEnd"]).ToString("MM/dd HH:mm");
			}
			else
			{
				base.transform.Find("Bg/ActivityDegree/Time").GetComponent<global::UnityEngine.UI.Text>().text = "活动结束时间：" + global::System.DateTime.FromBinary((long)actionResult4["DateEnd"]).ToString("yyyy年MM月dd日HH点mm分");
			}
		}
		// Read unconditionally. 255 leaves the sign-in tab off, and any other value is the count
		// of days already signed.
		this.limitSignDays = (byte)actionResult["SignDays"];
		if (this.limitSignDays != 255)
		{
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/LimitSign/Time").GetComponent<global::UnityEngine.UI.Text>().text = "Activity End Time: " + global::System.DateTime.FromBinary((long)actionResult["SignDateEnd"]).ToString("MM/dd HH:mm");
			}
			else
			{
				base.transform.Find("Bg/LimitSign/Time").GetComponent<global::UnityEngine.UI.Text>().text = "活动结束时间：" + global::System.DateTime.FromBinary((long)actionResult["SignDateEnd"]).ToString("yyyy年MM月dd日HH点mm分");
			}
		}
		// luckStar 1 fills every Lucky Star text; other values leave the texts as they are.
		this.luckStar = (byte)actionResult["LuckStar"];
		if (this.luckStar == 1)
		{
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/LuckStar/Content").GetComponent<global::UnityEngine.UI.Text>().text = string.Format("During the activity, players who recharge {0} Immortal Stone daily will automatically participate in the Lucky Star draw of the day. The draw takes place at 10 PM. {1} players will be randomly selected from all participants to receive the following rewards.", (ushort)actionResult["LuckMoney"], (byte)actionResult["LuckPlayerNum"]);
			}
			else
			{
				// LuckMoney fills both {0} slots of the Chinese text and LuckPlayerNum fills {1}.
				base.transform.Find("Bg/LuckStar/Content").GetComponent<global::UnityEngine.UI.Text>().text = string.Format("活动期间，每日充值满{0}仙石的玩家会自动参与当日的幸运之星抽奖活动，在当天晚上10点开奖，从当日所有充值满{0}仙石的玩家中随机抽取{1}名获得以下奖励", (ushort)actionResult["LuckMoney"], (byte)actionResult["LuckPlayerNum"]);
			}
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/LuckStar/Time").GetComponent<global::UnityEngine.UI.Text>().text = "Activity End Time: " + global::System.DateTime.FromBinary((long)actionResult["LuckDateEnd"]).ToString("MM/dd HH:mm");
			}
			else
			{
				base.transform.Find("Bg/LuckStar/Time").GetComponent<global::UnityEngine.UI.Text>().text = "活动结束时间：" + global::System.DateTime.FromBinary((long)actionResult["LuckDateEnd"]).ToString("yyyy年MM月dd日HH点mm分");
			}
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/LuckStar/Info").GetComponent<global::UnityEngine.UI.Text>().text = "Recharged today: " + ((uint)actionResult["LuckTodayRecharge"]).ToString();
			}
			else
			{
				base.transform.Find("Bg/LuckStar/Info").GetComponent<global::UnityEngine.UI.Text>().text = "今日充值仙石：" + ((uint)actionResult["LuckTodayRecharge"]).ToString();
			}
			string text = string.Empty;
			// Names are joined with "、". Example: ["A", "B"] gives "A、B", and an empty array falls
			// through to None.
			foreach (string text2 in (string[])actionResult["LuckPlayerList"])
			{
				if (text != string.Empty)
				{
					text += "、";
				}
				text += text2;
			}
			if (text == string.Empty)
			{
				text = (PlatformAdaptManage.GetInstance.UseEnglish ? "None" : "无");
			}
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/LuckStar/Luck").GetComponent<global::UnityEngine.UI.Text>().text = "Current Lucky Star: " + text;
			}
			else
			{
				base.transform.Find("Bg/LuckStar/Luck").GetComponent<global::UnityEngine.UI.Text>().text = "当前幸运之星：" + text;
			}
			ushort num = (ushort)actionResult["LuckItemId"];
			// The sprite is assigned when the asset load calls back, so the name, description and
			// count below appear before the icon does.
			global::GameEnvironment.GetInstance.LoadAsset<global::UnityEngine.Sprite>("Icon/JyItem", global::HomeItemData.GetInstance.GetItemIcon(num).ToString(), delegate(global::UnityEngine.Object obj)
			{
				base.transform.Find("Bg/LuckStar/Item/icon").GetComponent<global::UnityEngine.UI.Image>().sprite = (global::UnityEngine.Sprite)obj;

			});
			base.transform.Find("Bg/LuckStar/Item/name").GetComponent<global::UnityEngine.UI.Text>().text = global::HomeItemData.GetInstance.GetItemName(num);
			base.transform.Find("Bg/LuckStar/Item/des").GetComponent<global::UnityEngine.UI.Text>().text = global::HomeItemData.GetInstance.GetItemDec(num);
			base.transform.Find("Bg/LuckStar/Item/number").GetComponent<global::UnityEngine.UI.Text>().text = ((byte)actionResult["LuckItemNum"]).ToString();
		}
		// growthFund is stored for Init and AddComponentTts. Only a bought fund (1) has its tiers
		// drawn from the GrowthFundAward bitmask.
		this.growthFund = (byte)actionResult["GrowthFund"];
		if (this.growthFund == 1)
		{
			ushort num2 = (ushort)actionResult["GrowthFundAward"];
			for (int k = 0; k < 10; k++)
			{
				// Bit k set means tier k is claimed. A clear bit enables the tier once the role
				// level reaches k*10+40. Example with mask 1 at level 55: tier 0 reads Claimed,
				// tier 1 (level 50) is enabled, and tier 2 (level 60) reads Not achieved, but only
				// in English.
				if (((int)num2 & 1 << k) > 0)
				{
					base.transform.Find("Bg/GrowthFund/Other/" + k.ToString() + "/Btn/Text").GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claimed" : "已领取");
				}
				else if ((int)global::Global.GetInstance.Fairyland.RoleLv >= k * 10 + 40)
				{
					base.transform.Find("Bg/GrowthFund/Other/" + k.ToString() + "/Btn/Text").GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claim" : "可领取");
					base.transform.Find("Bg/GrowthFund/Other/" + k.ToString() + "/Btn").GetComponent<global::UnityEngine.UI.Button>().interactable = true;
				}
				else if (UseEnglish)
				{
					base.transform.Find("Bg/GrowthFund/Other/" + k.ToString() + "/Btn/Text").GetComponent<global::UnityEngine.UI.Text>().text = "Not achieved";
				}
			}
		}
		// Level awards are decoded even when ServerId is below 13, with the same bitmask rule as
		// the fund but thresholds l*10+35. Example with mask 3 at level 48: rows 0 and 1 read
		// Claimed, and row 2 needs 55, so it reads Not Reached.
		ushort num3 = (ushort)actionResult["LevelAward"];
		for (int l = 0; l < 10; l++)
		{
			if (((int)num3 & 1 << l) > 0)
			{
				base.transform.Find("Bg/LevelAward/Other/" + l.ToString() + "/Btn/Text").GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claimed" : "已领取");
			}
			else if ((int)global::Global.GetInstance.Fairyland.RoleLv >= l * 10 + 35)
			{
				base.transform.Find("Bg/LevelAward/Other/" + l.ToString() + "/Btn/Text").GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claim" : "可领取");
				base.transform.Find("Bg/LevelAward/Other/" + l.ToString() + "/Btn").GetComponent<global::UnityEngine.UI.Button>().interactable = true;
			}
			else
			{
				base.transform.Find("Bg/LevelAward/Other/" + l.ToString() + "/Btn/Text").GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Not Reached" : "未达成");
			}
		}
	}

	/// <summary>
	/// Handles a successful retrieval. It reports the exp and pet exp the server returned, disables
	/// both retrieval buttons, replaces the tip text, and posts the report as a system chat line if
	/// the ChatJy layer controller is found. lastdayexp is not changed here.
	/// </summary>
	public void OnFindExpSuccess(global::ActionResult actionResult)
	{
		int num = (int)actionResult["FindExp"];
		int num2 = (int)actionResult["FindPetExp"];
		string text = "成功找回" + num.ToString() + "经验和" + num2.ToString() + "出战宠物经验";
		string msg = "Successfully retrieved " + num.ToString() + " Exp and " + num2.ToString() + " active pet Exp";
		GameBase.Msg(text, msg, true);
		this.HideFindExpBtn();
		System.Text.StringBuilder stringBuilder = new global::System.Text.StringBuilder();
		if (PlatformAdaptManage.GetInstance.UseEnglish)
		{
			stringBuilder.AppendFormat("Retrieved {0} Exp today\n\n", num);
		}
		else
		{
			stringBuilder.AppendFormat("今日已找回经验{0}\n\n", num);
		}
		base.transform.Find("Bg/FindExp/TipText").GetComponent<global::UnityEngine.UI.Text>().text = stringBuilder.ToString();
		global::ChatInfo chatInfo = new global::ChatInfo();
		chatInfo.msg = (PlatformAdaptManage.GetInstance.UseEnglish ? msg : text);
		// GetSceneLayerController can return null when that layer is not loaded. The chat line is
		// then skipped, while the popup and tip text still show.
		global::ChatJyLayer sceneLayerController = global::GameEnvironment.GetInstance.GetSceneLayerController<global::ChatJyLayer>("ChatJy");
		chatInfo.dateTime = global::System.DateTime.Now;
		if (sceneLayerController != null)
		{
			sceneLayerController.AddSystemChat(chatInfo);
		}
	}

	/// <summary>
	/// Computes what can be retrieved from yesterday and writes the tip text. A null result returns
	/// at once and leaves the previous text. Level 0, a daily maximum of 0, an earlier retrieval
	/// today, and nothing left each disable both buttons with a short message. Otherwise the text
	/// lists amounts and both prices.
	/// </summary>
	public void OnGetFindExpInfo(global::ActionResult actionResult)
	{
		if (actionResult == null)
		{
			return;
		}
		// lastDayGetExp is the exp the server says was earned yesterday. In the already-retrieved
		// branch it is printed as the amount retrieved today.
		this.lastDayGetExp = (int)actionResult["LastDayExp"];
		System.Text.StringBuilder stringBuilder = new global::System.Text.StringBuilder();
		// A level of 0 means no data for yesterday, so the retrieval options are turned off.
		if ((ushort)actionResult["LastDayRoleLv"] == 0)
		{
			this.HideFindExpBtn();
			stringBuilder.Append(PlatformAdaptManage.GetInstance.UseEnglish ? "No Exp to retrieve" : "无可找回的经验");
		}
		else if (global::PlayerLevelData.GetInstance.GetDailyExpMax((int)((ushort)actionResult["LastDayRoleLv"])) == 0)
		{
			// A daily maximum of 0 is handled the same way. This also means the cost formulas
			// below, which divide by that maximum, are never reached with a zero divisor.
			this.HideFindExpBtn();
			stringBuilder.Append(PlatformAdaptManage.GetInstance.UseEnglish ? "No Exp to retrieve" : "无可找回的经验");
		}
		else
		{
			// lastdaylv is stored only on this path, and the retrieval dialogs in InitFindExp read
			// it to recompute the prices.
			this.lastdaylv = (ushort)actionResult["LastDayRoleLv"];
			// An IsCanFindExp value of 1 is reported as exp already retrieved today, so the
			// buttons go off.
			if ((byte)actionResult["IsCanFindExp"] == 1)
			{
				this.HideFindExpBtn();
				stringBuilder.Append(PlatformAdaptManage.GetInstance.UseEnglish ? ("Retrieved " + this.lastDayGetExp.ToString() + " Exp today") : ("今日已找回经验" + this.lastDayGetExp.ToString()));
			}
			else
			{
				// Retrievable exp is the daily maximum minus what was earned. Example: maximum
				// 40000 and earned 30000 gives 10000, with pet exp 5500, Xianshi 50 × 10000 /
				// 40000 = 12 (12.5 truncated), and Lingshi 937 for 7500 exp (75%).
				this.lastdayexp = global::PlayerLevelData.GetInstance.GetDailyExpMax((int)((ushort)actionResult["LastDayRoleLv"])) - this.lastDayGetExp;
				if (this.lastdayexp <= 0)
				{
					this.HideFindExpBtn();
					stringBuilder.Append(PlatformAdaptManage.GetInstance.UseEnglish ? "Reached max daily exp yesterday, no exp to retrieve" : "昨天活动已达到最大经验值，无可找回的经验");
				}
				else if (PlatformAdaptManage.GetInstance.UseEnglish)
				{
					stringBuilder.AppendFormat("Total exp gained yesterday from daily activities: {0}\n", this.lastDayGetExp);
					stringBuilder.AppendFormat("Retrievable Exp: {0}\n", this.lastdayexp);
					stringBuilder.AppendFormat("Retrievable active pet Exp: {0}\n", (int)((float)this.lastdayexp * 0.55f));
					stringBuilder.AppendFormat("Spend {0} Xianshi to retrieve {1}(100%) Exp\n", (int)(50f * (float)this.lastdayexp / (float)global::PlayerLevelData.GetInstance.GetDailyExpMax((int)((ushort)actionResult["LastDayRoleLv"]))), this.lastdayexp);
					stringBuilder.AppendFormat("Spend {0} Lingshi to retrieve {1}(75%) Exp", (int)(3750f * (float)this.lastdayexp / (float)global::PlayerLevelData.GetInstance.GetDailyExpMax((int)((ushort)actionResult["LastDayRoleLv"]))), (int)((double)this.lastdayexp * 0.75));
				}
				else
				{
					stringBuilder.AppendFormat("昨日通过（驱魔、封妖、虚空恶魔、虚空之主、师门任务、副本、科举答题）获得的总经验：{0}\n", this.lastDayGetExp);
					stringBuilder.AppendFormat("可找回的经验：{0}\n", this.lastdayexp);
					stringBuilder.AppendFormat("可找回的出战宠物经验：{0}\n", (int)((float)this.lastdayexp * 0.55f));
					stringBuilder.AppendFormat("可花费{0}仙石找回{1}(100%)经验\n", (int)(50f * (float)this.lastdayexp / (float)global::PlayerLevelData.GetInstance.GetDailyExpMax((int)((ushort)actionResult["LastDayRoleLv"]))), this.lastdayexp);
					stringBuilder.AppendFormat("可花费{0}灵石找回{1}(75%)经验", (int)(3750f * (float)this.lastdayexp / (float)global::PlayerLevelData.GetInstance.GetDailyExpMax((int)((ushort)actionResult["LastDayRoleLv"]))), (int)((double)this.lastdayexp * 0.75));
				}
			}
		}
		base.transform.Find("Bg/FindExp/TipText").GetComponent<global::UnityEngine.UI.Text>().text = stringBuilder.ToString();
		// The trailing arguments are 0 and true here, while the tab click passes -1 and false.
		// AddComponentTts uses the same pair for its final jump.
		this.JumpToLayer(this.findExpMenuId, 0, ScreenArea.Screen_PartI, true);
	}

	/// <summary>
	/// Stores the two claim bitmasks and redraws the activity-degree rows by running
	/// InitActivityDegree again. That method re-checks activity id 6 and recomputes every button
	/// from the new masks.
	/// </summary>
	internal void UpdateActivityDegree(int reward, int mReward)
	{
		this.ActivityDegreeReward = reward;
		this.ActivityDegreeMReward = mReward;
		this.InitActivityDegree();
	}

	/// <summary>
	/// Replaces newRewardList with the server's rows and draws them into the tab that newType
	/// names. If newType names none of the cases below, only the list is replaced. The tab clicks
	/// set newType next to their GetRechargeInfo call, and the NewLv buttons and the LimitFirst
	/// claim read newRewardList later by index.
	/// </summary>
	public void UpdatePanel(List<global::RechargeInfo> info, global::System.DateTime dateEnd, uint totalPayMoney, int payMoneyNum)
	{
		this.newRewardList.Clear();
		this.newRewardList.AddRange(info);
		switch (this.newType)
		{
		case FuliLayer.eNewType.LimitSingle:
			// The single-recharge tab shows only the end time. In English the date is formatted as
			// MM/dd HH:mm, and in Chinese with year, month, day, hour and minute markers.
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/LimitSingle/Time").GetComponent<global::UnityEngine.UI.Text>().text = "Activity End Time: " + dateEnd.ToString("MM/dd HH:mm");
			}
			else
			{
				base.transform.Find("Bg/LimitSingle/Time").GetComponent<global::UnityEngine.UI.Text>().text = "活动结束时间：" + dateEnd.ToString("yyyy年MM月dd日HH点mm分");
			}
			break;
		case FuliLayer.eNewType.LimitFirst:
			// For the first-recharge reward, type 1 is shown as claimable and type 2 as claimed.
			// Any other type keeps the Recharge-scene button from InitLimitFirst.
			if (this.newRewardList.Count > 0)
			{
				if (this.newRewardList[0].type == 1)
				{
					base.transform.Find("Bg/First/Button/Text").GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claim Reward" : "领取奖励");
					global::UnityEngine.UI.Button component = base.transform.Find("Bg/First/Button").GetComponent<global::UnityEngine.UI.Button>();
					// Clears the scene-loading listener from InitLimitFirst, and any earlier claim
					// listener, so a tap sends exactly one request.
					component.onClick.RemoveAllListeners();
					component.onClick.AddListener(delegate()
					{
						this.newRewardBtnPath = "Bg/First/Button";
						// The closure reads newRewardList[0] at tap time, so a newer UpdatePanel
						// call changes which id is requested.
						global::RechargeEnc.GetRechargeReward((int)this.newRewardList[0].id);

					});
				}
				else if (this.newRewardList[0].type == 2)
				{
					base.transform.Find("Bg/First/Button/Text").GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claimed" : "已领取");
					global::UnityEngine.UI.Button component2 = base.transform.Find("Bg/First/Button").GetComponent<global::UnityEngine.UI.Button>();
					component2.onClick.RemoveAllListeners();
					component2.interactable = false;
				}
			}
			break;
		case FuliLayer.eNewType.LimitDaily:
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/LimitDaily/Time").GetComponent<global::UnityEngine.UI.Text>().text = "Activity End Time: " + dateEnd.ToString("MM/dd HH:mm");
				base.transform.Find("Bg/LimitDaily/Num").GetComponent<global::UnityEngine.UI.Text>().text = string.Format("Recharged today: {0}", totalPayMoney);
			}
			else
			{
				base.transform.Find("Bg/LimitDaily/Time").GetComponent<global::UnityEngine.UI.Text>().text = "活动结束时间：" + dateEnd.ToString("yyyy年MM月dd日HH点mm分");
				base.transform.Find("Bg/LimitDaily/Num").GetComponent<global::UnityEngine.UI.Text>().text = string.Format("今日已累计充值：{0}", totalPayMoney);
			}
			// Row b is drawn into Item(b+1), so the list's order sets the row order. A list longer
			// than the Item children under Bg/LimitDaily makes Find return null and GetComponent
			// throw.
			for (byte b = 0; (int)b < this.newRewardList.Count; b += 1)
			{
				// item and idx are declared inside the loop, so each claim closure keeps its own
				// row's id and path.
				global::RechargeInfo item = this.newRewardList[(int)b];
				global::UnityEngine.UI.Button component3 = base.transform.Find("Bg/LimitDaily/Item" + (b + 1).ToString() + "/Button").GetComponent<global::UnityEngine.UI.Button>();
				global::UnityEngine.UI.Text component4 = base.transform.Find("Bg/LimitDaily/Item" + (b + 1).ToString() + "/Button/Text").GetComponent<global::UnityEngine.UI.Text>();
				// Old listeners are removed on every redraw so repeated calls don't stack claim
				// requests on one button.
				component3.onClick.RemoveAllListeners();
				base.transform.Find("Bg/LimitDaily/Item" + (b + 1).ToString() + "/Text").GetComponent<global::UnityEngine.UI.Text>().text = global::LimitTimeActivityData.GetInstance.GetAloneDescribe((short)item.id);
				byte idx = b;
				if (item.type != 2)
				{
					// Unclaimed rows compare the row's minimum recharge with today's total.
					// Example: a minimum of 100 with totalPayMoney 60 shows Not Reached, and with
					// 120 it shows Claim and wires the request.
					if (global::LimitTimeActivityData.GetInstance.GetRechargeMin((short)item.id) > totalPayMoney)
					{
						component4.text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Not Reached" : "未达成");
						component3.interactable = false;
					}
					else
					{
						component4.text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claim" : "领取");
						component3.interactable = true;
						component3.onClick.AddListener(delegate()
						{
							this.newRewardBtnPath = "Bg/LimitDaily/Item" + (idx + 1).ToString() + "/Button";
							global::RechargeEnc.GetRechargeReward((int)item.id);

						});
					}
				}
				else
				{
					component4.text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claimed" : "已领取");
					component3.interactable = false;
				}
			}
			break;
		case FuliLayer.eNewType.LimitTotal:
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/LimitTotal/Time").GetComponent<global::UnityEngine.UI.Text>().text = "Activity End Time: " + dateEnd.ToString("MM/dd HH:mm");
				base.transform.Find("Bg/LimitTotal/Num").GetComponent<global::UnityEngine.UI.Text>().text = string.Format("Total recharged: {0}", totalPayMoney);
			}
			else
			{
				base.transform.Find("Bg/LimitTotal/Time").GetComponent<global::UnityEngine.UI.Text>().text = "活动结束时间：" + dateEnd.ToString("yyyy年MM月dd日HH点mm分");
				base.transform.Find("Bg/LimitTotal/Num").GetComponent<global::UnityEngine.UI.Text>().text = string.Format("当前已累计充值：{0}", totalPayMoney);
			}
			for (byte b2 = 0; (int)b2 < this.newRewardList.Count; b2 += 1)
			{
				global::RechargeInfo item2 = this.newRewardList[(int)b2];
				global::UnityEngine.UI.Button component5 = base.transform.Find("Bg/LimitTotal/Item" + (b2 + 1).ToString() + "/Button").GetComponent<global::UnityEngine.UI.Button>();
				global::UnityEngine.UI.Text component6 = base.transform.Find("Bg/LimitTotal/Item" + (b2 + 1).ToString() + "/Button/Text").GetComponent<global::UnityEngine.UI.Text>();
				component5.onClick.RemoveAllListeners();
				string text;
				// Global ServerId 17 takes its row texts from GetAloneDescribeNew, and every other
				// server uses GetAloneDescribe. The claim logic matches the daily case, but is
				// compared against the cumulative total.
				if (global::Global.GetInstance.ServerId == 17)
				{
					text = global::LimitTimeActivityData.GetInstance.GetAloneDescribeNew((short)item2.id);
				}
				else
				{
					text = global::LimitTimeActivityData.GetInstance.GetAloneDescribe((short)item2.id);
				}
				base.transform.Find("Bg/LimitTotal/Item" + (b2 + 1).ToString() + "/Text").GetComponent<global::UnityEngine.UI.Text>().text = text;
				byte idx2 = b2;
				if (item2.type != 2)
				{
					if (global::LimitTimeActivityData.GetInstance.GetRechargeMin((short)item2.id) > totalPayMoney)
					{
						component6.text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Not Reached" : "未达成");
						component5.interactable = false;
					}
					else
					{
						component6.text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claim" : "领取");
						component5.interactable = true;
						component5.onClick.AddListener(delegate()
						{
							this.newRewardBtnPath = "Bg/LimitTotal/Item" + (idx2 + 1).ToString() + "/Button";
							global::RechargeEnc.GetRechargeReward((int)item2.id);

						});
					}
				}
				else
				{
					component6.text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claimed" : "已领取");
					component5.interactable = false;
				}
			}
			break;
		case FuliLayer.eNewType.NewLevel:
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/NewLv/Time").GetComponent<global::UnityEngine.UI.Text>().text = "Activity End Time: " + dateEnd.ToString("MM/dd HH:mm");
			}
			else
			{
				base.transform.Find("Bg/NewLv/Time").GetComponent<global::UnityEngine.UI.Text>().text = "活动结束时间：" + dateEnd.ToString("yyyy年MM月dd日HH点mm分");
			}
			// Only rows with a matching newRewardList entry change. The rest keep their current
			// button state.
			for (int i = 0; i < 6; i++)
			{
				int index = i;
				if (this.newRewardList.Count > index)
				{
					string btnPath = string.Format("Bg/NewLv/Other/{0}/Btn", index);
					if (this.newRewardList[index].type != 2)
					{
						// GetRanking's value for the row's id is compared with the role level.
						// Example: 50 against level 45 shows Not Reached and disables the button,
						// and level 50 or above enables Claim. Clicks go through the listeners
						// InitNewLv added.
						if (global::LimitTimeActivityData.GetInstance.GetRanking((short)this.newRewardList[index].id) > global::Global.GetInstance.Fairyland.RoleLv)
						{
							base.transform.Find(btnPath).GetComponent<global::UnityEngine.UI.Button>().interactable = false;
							base.transform.Find(string.Format("{0}/Text", btnPath)).GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Not Reached" : "未达成");
						}
						else
						{
							base.transform.Find(btnPath).GetComponent<global::UnityEngine.UI.Button>().interactable = true;
							base.transform.Find(string.Format("{0}/Text", btnPath)).GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claim" : "领取");
						}
					}
					else
					{
						base.transform.Find(btnPath).GetComponent<global::UnityEngine.UI.Button>().interactable = false;
						base.transform.Find(string.Format("{0}/Text", btnPath)).GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claimed" : "已领取");
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// Reacts to a successful reward reply according to newType and newRewardBtnPath. A LimitLuck
	/// draw lowers the remaining count. A GrowthFund reply with an empty path is the fund purchase.
	/// Anything else is a claim: the recorded button is disabled, and the total and daily tabs
	/// re-request their info so UpdatePanel redraws them.
	/// </summary>
	public void GetRechargeReward()
	{
		if (this.newType == FuliLayer.eNewType.LimitLuck)
		{
			GameBase.Msg("抽奖成功", "Draw successful", true);
			// The count is clamped at 0 and the draw button disabled once it reaches 0. Example:
			// one draw left becomes 0 and the button turns off.
			this.cjCount -= 1;
			if ((int)this.cjCount <= 0)
			{
				this.cjCount = 0;
				base.transform.Find("Bg/LimitLuck/Button").GetComponent<global::UnityEngine.UI.Button>().interactable = false;
			}
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/LimitLuck/Num").GetComponent<global::UnityEngine.UI.Text>().text = "Draws left today: " + this.cjCount.ToString();
				return;
			}
			base.transform.Find("Bg/LimitLuck/Num").GetComponent<global::UnityEngine.UI.Text>().text = "今日剩余抽奖次数：" + this.cjCount.ToString();
			return;
		}
		else if (this.newType == FuliLayer.eNewType.GrowthFund && this.newRewardBtnPath == string.Empty)
		{
			this.growthFund = 1;
			GameBase.Msg("购买成功", "Purchase successful", true);
			base.transform.Find("Bg/GrowthFund/Info").GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Growth Fund Purchased" : "您已购买成长基金");
			base.transform.Find("Bg/GrowthFund/Buy").gameObject.SetActive(false);
			// Enables the tiers the current level has reached: level/10 - 3, capped at 10. Level
			// 65 gives 6 - 3 = 3, so tiers 0 to 2 (levels 40, 50, 60) open. Level 39 gives 0, and
			// below 30 the count is negative and the loop does not run.
			int num = global::Global.GetInstance.Fairyland.RoleLv / 10 - 3;
			if (num > 10)
			{
				num = 10;
			}
			for (int i = 0; i < num; i++)
			{
				base.transform.Find("Bg/GrowthFund/Other/" + i.ToString() + "/Btn/Text").GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claim" : "可领取");
				base.transform.Find("Bg/GrowthFund/Other/" + i.ToString() + "/Btn").GetComponent<global::UnityEngine.UI.Button>().interactable = true;
			}
			return;
		}
		else
		{
			GameBase.Msg("领取成功", "Claim successful", true);
			// newRewardBtnPath must hold the pressed button's path, set by its click. Find
			// resolves the button and its Text child from that path.
			base.transform.Find(this.newRewardBtnPath).GetComponent<global::UnityEngine.UI.Button>().interactable = false;
			base.transform.Find(string.Format("{0}/Text", this.newRewardBtnPath)).GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claimed" : "已领取");
			if (this.newType == FuliLayer.eNewType.LimitTotal)
			{
				// Re-requesting type 2 (or type 5 below) makes UpdatePanel redraw every row
				// against the new totals, not just the pressed button.
				global::RechargeEnc.GetRechargeInfo(2);
				return;
			}
			if (this.newType == FuliLayer.eNewType.LimitDaily)
			{
				global::RechargeEnc.GetRechargeInfo(5);
				return;
			}
			return;
		}
	}

	/// <summary>
	/// Sets the three daily-recharge rows against the zone-server total RechargeRmbYuanZoneSvr,
	/// which is also printed in the tip. Row i reads state idStateArray[i] and minimum
	/// FuliData.GetRechargeMin(i + 1). idStateArray needs at least as many entries as
	/// Bg/DayChong/Other has children.
	/// </summary>
	internal void UpdateDayRecharge(int[] idStateArray, float RechargeRmbYuanZoneSvr, int RechargeCountZoneSvr, float RechargeRmbYuan, int RechargeCount)
	{
		base.transform.Find("Bg/DayChong/TipText").GetComponent<global::UnityEngine.UI.Text>().text = (PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Recharged {0} yuan today", RechargeRmbYuanZoneSvr) : string.Format("今日已累计充值{0}元", RechargeRmbYuanZoneSvr));
		Transform transform = base.transform.Find("Bg/DayChong/Other");
		for (int i = 0; i < transform.childCount; i++)
		{
			int i3 = i;
			global::UnityEngine.UI.Button component = transform.Find(string.Format("{0}/Button", i3)).GetComponent<global::UnityEngine.UI.Button>();
			string text = string.Empty;
			// A non-zero state means the row is claimed. Otherwise the minimum is compared with
			// the total. Example: a minimum of 30 with 25 yuan recharged shows Not Reached, and
			// with 30 yuan it shows Claimable.
			if (idStateArray[i3] != 0)
			{
				component.interactable = false;
				text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claimed" : "已领取");
			}
			else if (FuliData.GetInstance.GetRechargeMin(i3 + 1) > RechargeRmbYuanZoneSvr)
			{
				component.interactable = false;
				text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Not Reached" : "未达成");
			}
			else
			{
				component.interactable = true;
				text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claimable" : "可以领取");
			}
			transform.Find(string.Format("{0}/Button/Text", i3)).GetComponent<global::UnityEngine.UI.Text>().text = text;
		}
	}

	/// <summary>
	/// Draws the 15 total-recharge rows against fAvailableRmbYuan. The drawing runs inside the
	/// callback given to UseItemPasswordSure with a null message, so nothing changes until that
	/// callback fires. Rows map to ids 4 to 18. Rows below id count as claimed, and only the lowest
	/// claimable row accepts a claim.
	/// </summary>
	internal void UpdateTotalRecharge(int id, float fTotalRechargeRmbYuanZoneSvrRole, int nTotalRechargeCountZoneSvrRole, float RechargeRmbYuanZoneSvr, int RechargeCountZoneSvr, float RechargeRmbYuanZoneSvr61, int RechargeCountZoneSvr61, float RechargeRmbYuan, int RechargeCount, float RechargeRmbYuanTransIn, int RechargeCountTransIn, float fAvailableRmbYuan, int nAvailableCount)
	{
		global::Global.GetInstance.Fairyland.UseItemPasswordSure(null, delegate(string text)
		{
			if (PlatformAdaptManage.GetInstance.UseEnglish)
			{
				base.transform.Find("Bg/AllChong/TipText").GetComponent<global::UnityEngine.UI.Text>().text = "Accumulated recharge " + fAvailableRmbYuan.ToString() + " yuan";
			}
			else
			{
				base.transform.Find("Bg/AllChong/TipText").GetComponent<global::UnityEngine.UI.Text>().text = "已累计充值" + fAvailableRmbYuan.ToString() + "元";
			}
			// The value 100 is above every row id (4 to 18), so a minGetableId still at 100 after
			// the loop means no row is claimable.
			int minGetableId = 100;
			for (int i = 0; i < 15; i++)
			{
				global::UnityEngine.UI.Text component = base.transform.Find("Bg/AllChong/ItemList/Viewport/Content/Item" + i.ToString() + "/Text").GetComponent<global::UnityEngine.UI.Text>();
				global::UnityEngine.UI.Button component2 = base.transform.Find("Bg/AllChong/ItemList/Viewport/Content/Item" + i.ToString() + "/Button").GetComponent<global::UnityEngine.UI.Button>();
				global::UnityEngine.UI.Text component3 = base.transform.Find("Bg/AllChong/ItemList/Viewport/Content/Item" + i.ToString() + "/Button/Text").GetComponent<global::UnityEngine.UI.Text>();
				component2.onClick.RemoveAllListeners();
				// curId is a per-iteration local, so each row's closure keeps its own id. Example
				// with id 6: rows for ids 4 and 5 read Claimed, and rows from 6 up are judged by
				// their minimum recharge.
				int curId = i + 4;
				if (id > curId)
				{
					component2.interactable = false;
					component3.text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claimed" : "已领取");
				}
				else if (FuliData.GetInstance.GetRechargeMin(curId) > fAvailableRmbYuan)
				{
					component2.interactable = false;
					component3.text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Not Reached" : "未达成");
				}
				else
				{
					component2.interactable = true;
					component3.text = (PlatformAdaptManage.GetInstance.UseEnglish ? "Claimable" : "可领取");
					if (curId < minGetableId)
					{
						minGetableId = curId;
					}
				}
				// The closure captures the single minGetableId variable, so a tap sees the minimum
				// after the whole loop has run. Example: if ids 6, 7 and 8 are all claimable,
				// tapping 7 or 8 shows the claim-previous message and only 6 sends
				// ConfirmTotalRechargeReward.
				component2.onClick.AddListener(delegate()
				{
					if (curId != minGetableId)
					{
						GameBase.Msg("请先领取上一级奖励", "Please claim the previous reward first", true);
						return;
					}
					global::RechargeEnc.ConfirmTotalRechargeReward(curId);

				});
				component.text = FuliData.GetInstance.GetContent(curId);
			}

		}, false, null);
	}

	/// <summary>
	/// Disables both retrieval buttons. They stay visible, and OnGetFindExpInfo and
	/// OnFindExpSuccess decide when they are turned off.
	/// </summary>
	private void HideFindExpBtn()
	{
		base.transform.Find("Bg/FindExp/XianShi").GetComponent<global::UnityEngine.UI.Button>().interactable = false;
		base.transform.Find("Bg/FindExp/LingShi").GetComponent<global::UnityEngine.UI.Button>().interactable = false;
	}

	/// <summary>
	/// Tests bit rewardId - 1 of the mask, so id 1 is the lowest bit. Subtraction binds tighter
	/// than the shift, and the shift tighter than &amp;. Example: a mask of 6 (binary 110) gives
	/// false for id 1, true for id 2, and true for id 3.
	/// </summary>
	private bool isGetReward(int reward, int rewardId)
	{
		global::UnityEngine.Debug.Log(reward);
		return ((reward >> rewardId - 1 & 1) == 1) ? true : false;
	}

	/// <summary>
	/// Passes awardId straight to RechargeEnc.CumulativeActivityDegreeAward. Nothing in this layer
	/// changes until a later UpdateActivityDegree call.
	/// </summary>
	public void CumulativeActivityDegreeAward(int awardId)
	{
		global::RechargeEnc.CumulativeActivityDegreeAward(awardId);
	}

	/// <summary>
	/// Builds the gesture and speech menus, one main element per tab, using the same gates as Init.
	/// Each main element's id is stored for the tab clicks. Callback elements read their Text when
	/// asked, so they speak live values. AT_SOUNDTEXT elements given a string speak the text as it
	/// was when this method ran. The method ends by jumping to menu 0.
	/// </summary>
	public override void AddComponentTts()
	{
		if (this.luckStar == 1)
		{
			global::UnityEngine.UI.Toggle go = base.transform.Find("Bg/Title/Viewport/Content/LuckStar").GetComponent<global::UnityEngine.UI.Toggle>();
			// CreateMainMenuElement returns the id that the tab click passes to JumpToLayer. Its
			// function callback turns the toggle on and invokes its EXUI handler, exactly as a tap
			// would.
			this.luckStarMenuId = base.CreateMainMenuElement(go.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text, "Lucky Star", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					go.isOn = true;
					go.GetComponent<EXUI>().onClick.Invoke();
				}

			}), global::ScreenArea.Screen_PartI, null, go.transform, global::GesturesElementControl.GEC_NONE, null, null);
			// Child elements under luckStarMenuId answer Update_cb_SoundText by reading the
			// on-screen Text, so updates from OnGetActivityList are spoken.
			base.CreateMenuElement(this.luckStarMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/LuckStar/Content").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LuckStar/Content"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.luckStarMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					string text = base.transform.Find("Bg/LuckStar/Item/name").GetComponent<global::UnityEngine.UI.Text>().text;
					string text2 = base.transform.Find("Bg/LuckStar/Item/number").GetComponent<global::UnityEngine.UI.Text>().text;
					string text3 = base.transform.Find("Bg/LuckStar/Item/des").GetComponent<global::UnityEngine.UI.Text>().text;
					if (PlatformAdaptManage.GetInstance.UseEnglish)
					{
						cb.SoundString = text + text2 + ", " + text3;
						return;
					}
					// The item line is spoken as name, count and description. The Chinese form
					// puts the counter character after the count.
					cb.SoundString = text + text2 + "个，" + text3;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LuckStar/Item"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.luckStarMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/LuckStar/Time").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LuckStar/Time"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.luckStarMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/LuckStar/Info").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LuckStar/Info"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.luckStarMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/LuckStar/Luck").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LuckStar/Luck"), global::GesturesElementControl.GEC_NONE, null, null);
		}
		if (this.limitSignDays != 255)
		{
			global::UnityEngine.UI.Toggle go2 = base.transform.Find("Bg/Title/Viewport/Content/LimitSign").GetComponent<global::UnityEngine.UI.Toggle>();
			this.limitSignMenuId = base.CreateMainMenuElement(go2.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text, "Limited Time Sign-in", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					go2.isOn = true;
					go2.GetComponent<EXUI>().onClick.Invoke();
				}

			}), global::ScreenArea.Screen_PartI, null, go2.transform, global::GesturesElementControl.GEC_NONE, null, null);
			// The sign-in description is captured as a string here, so later changes to that Text
			// are not spoken.
			string text = base.transform.Find("Bg/LimitSign/Content").GetComponent<global::UnityEngine.UI.Text>().text;
			base.CreateMenuElement(this.limitSignMenuId, text, string.Empty, GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitSign/Content"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.limitSignMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/LimitSign/Time").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitSign/Time"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.limitSignMenuId, "签到", "Sign in", GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitSign/Button").GetComponent<global::UnityEngine.UI.Button>(), global::GesturesElementControl.GEC_NONE, null, null);
			// The dynamic element pairs the UIWarpContent rows with limitSignIdList. param.Index
			// selects the sign-in id, and the reward string is split the same way as the on-screen
			// row. The claimed suffix is recomputed from limitSignDays each time it is spoken.
			base.CreateDynamicElement(this.limitSignMenuId, "奖励预览", "Reward Preview", delegate(DGCallbackParams param)
			{
				if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
				{
					byte key = this.limitSignIdList[param.Index];
					string[] array = SignInData.GetInstance.GetRewardDes(key).Split(new char[]
					{
						'-'
					});
					short signInDays = SignInData.GetInstance.GetSignInDays(key);
					PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("第{0}天奖励{1}个{2}{3}", new object[]
					{
						signInDays,
						array[1],
						HomeItemData.GetInstance.GetItemName(int.Parse(array[0])),
						((int)signInDays <= (int)this.limitSignDays) ? "，已领取" : null
					}), string.Format("Day {0} reward {1} {2}{3}", new object[]
					{
						signInDays,
						array[1],
						HomeItemData.GetInstance.GetItemName(int.Parse(array[0])),
						((int)signInDays <= (int)this.limitSignDays) ? ", Claimed" : null
					}));
				}

			}, this.limitSignIdList, global::ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, base.transform.Find("Bg/LimitSign/Other/Viewport").GetComponent<global::UIWarpContent>(), global::GesturesElementControl.GEC_NONE, null, null);
		}
		if (this.activityList.Contains(6))
		{
			global::UnityEngine.UI.Toggle go3 = base.transform.Find("Bg/Title/Viewport/Content/ActivityDegree").GetComponent<global::UnityEngine.UI.Toggle>();
			this.activityDegreeMenuId = base.CreateMainMenuElement(go3.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text, "Activity Rewards", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					go3.isOn = true;
					go3.GetComponent<EXUI>().onClick.Invoke();
				}

			}), global::ScreenArea.Screen_PartI, null, go3.transform, global::GesturesElementControl.GEC_NONE, null, null);
			string text = base.transform.Find("Bg/ActivityDegree/Content").GetComponent<global::UnityEngine.UI.Text>().text;
			base.CreateMenuElement(this.activityDegreeMenuId, text, string.Empty, GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/ActivityDegree/Content"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.activityDegreeMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/ActivityDegree/Time").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/ActivityDegree/Time"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.activityDegreeMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/ActivityDegree/TotalAD").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/ActivityDegree/TotalAD"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.activityDegreeMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/ActivityDegree/TotalXianshi").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/ActivityDegree/TotalXianshi"), global::GesturesElementControl.GEC_NONE, null, null);
			// Six spoken rows, matching rewardArray's length. Each reads the row text and its
			// button label. A function update taps the button only when it is interactable, so
			// locked rows cannot be claimed by gesture.
			for (int i = 0; i < 6; i++)
			{
				int id = i;
				base.CreateMenuElement(this.activityDegreeMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
				{
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
					{
						cb.SoundString = base.transform.Find("Bg/ActivityDegree/Other/" + id.ToString() + "/Text").GetComponent<global::UnityEngine.UI.Text>().text + (PlatformAdaptManage.GetInstance.UseEnglish ? ", " : "，") + base.transform.Find("Bg/ActivityDegree/Other/" + id.ToString() + "/Btn/Text").GetComponent<global::UnityEngine.UI.Text>().text;
					}
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
					{
						global::UnityEngine.UI.Button component = base.transform.Find("Bg/ActivityDegree/Other/" + id.ToString() + "/Btn").GetComponent<global::UnityEngine.UI.Button>();
						if (component.interactable)
						{
							component.onClick.Invoke();
						}
					}

				}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/ActivityDegree/Other/" + id.ToString() + "/Text"), global::GesturesElementControl.GEC_NONE, null, null);
			}
		}
		if (this.activityList.Contains(3))
		{
			global::UnityEngine.UI.Toggle go4 = base.transform.Find("Bg/Title/Viewport/Content/NewLv").GetComponent<global::UnityEngine.UI.Toggle>();
			this.newLvMenuId = base.CreateMainMenuElement(go4.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text, "New Server Rush", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					go4.isOn = true;
					go4.GetComponent<EXUI>().onClick.Invoke();
				}

			}), global::ScreenArea.Screen_PartI, null, go4.transform, global::GesturesElementControl.GEC_NONE, null, null);
			string text = base.transform.Find("Bg/NewLv/Content").GetComponent<global::UnityEngine.UI.Text>().text;
			base.CreateMenuElement(this.newLvMenuId, text, string.Empty, GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/NewLv/Content"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.newLvMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/NewLv/Time").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/NewLv/Time"), global::GesturesElementControl.GEC_NONE, null, null);
			// Six rows, the same count InitNewLv wires.
			for (int i = 0; i < 6; i++)
			{
				int id = i;
				base.CreateMenuElement(this.newLvMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
				{
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
					{
						cb.SoundString = base.transform.Find("Bg/NewLv/Other/" + id.ToString() + "/Text").GetComponent<global::UnityEngine.UI.Text>().text + (PlatformAdaptManage.GetInstance.UseEnglish ? ", " : "，") + base.transform.Find("Bg/NewLv/Other/" + id.ToString() + "/Btn/Text").GetComponent<global::UnityEngine.UI.Text>().text;
					}
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
					{
						global::UnityEngine.UI.Button component = base.transform.Find("Bg/NewLv/Other/" + id.ToString() + "/Btn").GetComponent<global::UnityEngine.UI.Button>();
						if (component.interactable)
						{
							component.onClick.Invoke();
						}
					}

				}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/NewLv/Other/" + id.ToString() + "/Text"), global::GesturesElementControl.GEC_NONE, null, null);
			}
		}
		if (this.activityList.Contains(4))
		{
			global::UnityEngine.UI.Toggle go5 = base.transform.Find("Bg/Title/Viewport/Content/LimitLuck").GetComponent<global::UnityEngine.UI.Toggle>();
			this.limitLuckMenuId = base.CreateMainMenuElement(go5.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text, "Limited Time Draw", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					go5.isOn = true;
					go5.GetComponent<EXUI>().onClick.Invoke();
				}

			}), global::ScreenArea.Screen_PartI, null, go5.transform, global::GesturesElementControl.GEC_NONE, null, null);
			string text = base.transform.Find("Bg/LimitLuck/Content").GetComponent<global::UnityEngine.UI.Text>().text;
			base.CreateMenuElement(this.limitLuckMenuId, text, string.Empty, GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitLuck/Content"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.limitLuckMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/LimitLuck/Time").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitLuck/Time"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.limitLuckMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/LimitLuck/Button/Text").GetComponent<global::UnityEngine.UI.Text>().text;
					return;
				}
				// Any update type other than Update_cb_SoundText reaches here. It presses the draw
				// button only while it is interactable, which OnGetActivityList and
				// GetRechargeReward keep at cjCount > 0.
				global::UnityEngine.UI.Button component = base.transform.Find("Bg/LimitLuck/Button").GetComponent<global::UnityEngine.UI.Button>();
				if (component.interactable)
				{
					component.onClick.Invoke();
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitLuck/Button").GetComponent<global::UnityEngine.UI.Button>(), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.limitLuckMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/LimitLuck/Num").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitLuck/Num"), global::GesturesElementControl.GEC_NONE, null, null);
			// The preview reads limitLuckIdList and limitLuckNumList at param.Index and speaks
			// "name x count" through PlayTextSound with ETT_FIRST.
			base.CreateDynamicElement(this.limitLuckMenuId, "奖励预览", "Reward Preview", delegate(DGCallbackParams param)
			{
				if (param.Type == ActionCallBackUpdate.Update_cb_SoundText)
				{
					if (PlatformAdaptManage.GetInstance.UseEnglish)
					{
						PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}x{1}", HomeItemData.GetInstance.GetItemName((int)this.limitLuckIdList[param.Index]), this.limitLuckNumList[param.Index]), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
						return;
					}
					PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}×{1}", HomeItemData.GetInstance.GetItemName((int)this.limitLuckIdList[param.Index]), this.limitLuckNumList[param.Index]), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
				}

			}, this.limitLuckIdList, global::ScreenArea.Screen_PartI, GesturesActionType.AT_CALLBACKTEXT, null, null, base.transform.Find("Bg/LimitLuck/Other/Viewport").GetComponent<global::UIWarpContent>(), global::GesturesElementControl.GEC_NONE, null, null);
		}
		if (this.activityList.Contains(0))
		{
			global::UnityEngine.UI.Toggle go6 = base.transform.Find("Bg/Title/Viewport/Content/LimitSingle").GetComponent<global::UnityEngine.UI.Toggle>();
			this.limitSingleMenuId = base.CreateMainMenuElement(go6.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text, "Limited-Time Single Recharge", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					go6.isOn = true;
					go6.GetComponent<EXUI>().onClick.Invoke();
				}

			}), global::ScreenArea.Screen_PartI, null, go6.transform, global::GesturesElementControl.GEC_NONE, null, null);
			string text = base.transform.Find("Bg/LimitSingle/Content").GetComponent<global::UnityEngine.UI.Text>().text;
			base.CreateMenuElement(this.limitSingleMenuId, text, string.Empty, GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitSingle/Content"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.limitSingleMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/LimitSingle/Time").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitSingle/Time"), global::GesturesElementControl.GEC_NONE, null, null);
			Transform transform = base.transform.Find("Bg/LimitSingle/Other");
			// One spoken element per child of Bg/LimitSingle/Other, matching the rows
			// InitLimitSingle fills. Each reads its Text when asked.
			for (int i = 0; i < transform.childCount; i++)
			{
				int id = i;
				base.CreateMenuElement(this.limitSingleMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
				{
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
					{
						cb.SoundString = base.transform.Find("Bg/LimitSingle/Other/" + id.ToString()).GetComponent<global::UnityEngine.UI.Text>().text;
					}

				}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitSingle/Other/" + id.ToString()), global::GesturesElementControl.GEC_NONE, null, null);
			}
		}
		if (this.activityList.Contains(5))
		{
			global::UnityEngine.UI.Toggle go7 = base.transform.Find("Bg/Title/Viewport/Content/LimitDaily").GetComponent<global::UnityEngine.UI.Toggle>();
			this.limitDailyMenuId = base.CreateMainMenuElement(go7.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text, "Limited-Time Daily Recharge", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					go7.isOn = true;
					go7.GetComponent<EXUI>().onClick.Invoke();
				}

			}), global::ScreenArea.Screen_PartI, null, go7.transform, global::GesturesElementControl.GEC_NONE, null, null);
			string text = base.transform.Find("Bg/LimitDaily/Content").GetComponent<global::UnityEngine.UI.Text>().text;
			base.CreateMenuElement(this.limitDailyMenuId, text, string.Empty, GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitDaily/Content"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.limitDailyMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/LimitDaily/Time").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitDaily/Time"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.limitDailyMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/LimitDaily/Num").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitDaily/Num"), global::GesturesElementControl.GEC_NONE, null, null);
			// Rows Item1 to Item6 are addressed by their 1-based suffix, the same naming
			// UpdatePanel uses when it draws row b as Item(b+1).
			for (byte idx = 1; idx <= 6; idx += 1)
			{
				byte itemIdx = idx;
				base.CreateMenuElement(this.limitDailyMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
				{
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
					{
						cb.SoundString = base.transform.Find("Bg/LimitDaily/Item" + itemIdx.ToString() + "/Text").GetComponent<global::UnityEngine.UI.Text>().text + (PlatformAdaptManage.GetInstance.UseEnglish ? ", " : "，") + base.transform.Find("Bg/LimitDaily/Item" + itemIdx.ToString() + "/Button/Text").GetComponent<global::UnityEngine.UI.Text>().text;
					}
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
					{
						global::UnityEngine.UI.Button component = base.transform.Find("Bg/LimitDaily/Item" + itemIdx.ToString() + "/Button").GetComponent<global::UnityEngine.UI.Button>();
						if (component.interactable)
						{
							component.onClick.Invoke();
						}
					}

				}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitDaily/Item" + itemIdx.ToString() + "/Button"), global::GesturesElementControl.GEC_NONE, null, null);
			}
		}
		if (this.activityList.Contains(2))
		{
			global::UnityEngine.UI.Toggle go8 = base.transform.Find("Bg/Title/Viewport/Content/LimitTotal").GetComponent<global::UnityEngine.UI.Toggle>();
			this.limitTotalMenuId = base.CreateMainMenuElement(go8.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text, "Limited-Time Total Recharge", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					go8.isOn = true;
					go8.GetComponent<EXUI>().onClick.Invoke();
				}

			}), global::ScreenArea.Screen_PartI, null, go8.transform, global::GesturesElementControl.GEC_NONE, null, null);
			string text = base.transform.Find("Bg/LimitTotal/Content").GetComponent<global::UnityEngine.UI.Text>().text;
			base.CreateMenuElement(this.limitTotalMenuId, text, string.Empty, GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitTotal/Content"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.limitTotalMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/LimitTotal/Time").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitTotal/Time"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.limitTotalMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/LimitTotal/Num").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitTotal/Num"), global::GesturesElementControl.GEC_NONE, null, null);
			// The total tab gets seven spoken rows, Item1 to Item7, one more than the daily tab.
			for (byte idx = 1; idx <= 7; idx += 1)
			{
				byte itemIdx = idx;
				base.CreateMenuElement(this.limitTotalMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
				{
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
					{
						cb.SoundString = base.transform.Find("Bg/LimitTotal/Item" + itemIdx.ToString() + "/Text").GetComponent<global::UnityEngine.UI.Text>().text + (PlatformAdaptManage.GetInstance.UseEnglish ? ", " : "，") + base.transform.Find("Bg/LimitTotal/Item" + itemIdx.ToString() + "/Button/Text").GetComponent<global::UnityEngine.UI.Text>().text;
					}
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
					{
						global::UnityEngine.UI.Button component = base.transform.Find("Bg/LimitTotal/Item" + itemIdx.ToString() + "/Button").GetComponent<global::UnityEngine.UI.Button>();
						if (component.interactable)
						{
							component.onClick.Invoke();
						}
					}

				}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitTotal/Item" + itemIdx.ToString() + "/Button"), global::GesturesElementControl.GEC_NONE, null, null);
			}
		}
		// Uses the same non-empty test on Bg/LimitDouble/Content as InitLimitDouble, so the menu
		// exists exactly when the tab was wired.
		if (!string.IsNullOrEmpty(base.transform.Find("Bg/LimitDouble/Content").GetComponent<global::UnityEngine.UI.Text>().text))
		{
			global::UnityEngine.UI.Toggle go9 = base.transform.Find("Bg/Title/Viewport/Content/LimitDouble").GetComponent<global::UnityEngine.UI.Toggle>();
			this.limitDoubleMenuId = base.CreateMainMenuElement(go9.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text, "Limited Double", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					go9.isOn = true;
					go9.GetComponent<EXUI>().onClick.Invoke();
				}

			}), global::ScreenArea.Screen_PartI, null, go9.transform, global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.limitDoubleMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/LimitDouble/Content").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitDouble/Content"), global::GesturesElementControl.GEC_NONE, null, null);
		}
		if (this.activityList.Contains(1))
		{
			global::UnityEngine.UI.Toggle go10 = base.transform.Find("Bg/Title/Viewport/Content/First").GetComponent<global::UnityEngine.UI.Toggle>();
			this.firstMenuId = base.CreateMainMenuElement(go10.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text, "First Recharge", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					go10.isOn = true;
					go10.GetComponent<EXUI>().onClick.Invoke();
				}

			}), global::ScreenArea.Screen_PartI, null, go10.transform, global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.firstMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/First/Content").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/First/Content"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.firstMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/First/Button/Text").GetComponent<global::UnityEngine.UI.Text>().text;
				}
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					global::UnityEngine.UI.Button component = base.transform.Find("Bg/First/Button").GetComponent<global::UnityEngine.UI.Button>();
					if (component.interactable)
					{
						component.onClick.Invoke();
					}
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/First/Button"), global::GesturesElementControl.GEC_NONE, null, null);
		}
		if ((int)this.growthFund < 2)
		{
			global::UnityEngine.UI.Toggle go11 = base.transform.Find("Bg/Title/Viewport/Content/GrowthFund").GetComponent<global::UnityEngine.UI.Toggle>();
			this.growthFundMenuId = base.CreateMainMenuElement(go11.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text, "Growth Fund", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					go11.isOn = true;
					go11.GetComponent<EXUI>().onClick.Invoke();
				}

			}), global::ScreenArea.Screen_PartI, null, go11.transform, global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.growthFundMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/GrowthFund/Content").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/GrowthFund/Content"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.growthFundMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					// While the fund is unbought (0), the spoken info adds a buy prompt. The
					// function branch presses Buy only in that state.
					cb.SoundString = base.transform.Find("Bg/GrowthFund/Info").GetComponent<global::UnityEngine.UI.Text>().text + ((this.growthFund == 0) ? (PlatformAdaptManage.GetInstance.UseEnglish ? ", Click to buy" : "，点击购买") : null);
					return;
				}
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function && this.growthFund == 0)
				{
					base.transform.Find("Bg/GrowthFund/Buy").GetComponent<global::UnityEngine.UI.Button>().onClick.Invoke();
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/GrowthFund/Info"), global::GesturesElementControl.GEC_NONE, null, null);
			for (int i = 0; i < 10; i++)
			{
				int idx = i;
				base.CreateMenuElement(this.growthFundMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
				{
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
					{
						cb.SoundString = base.transform.Find("Bg/GrowthFund/Other/" + idx.ToString() + "/Btn/Text").GetComponent<global::UnityEngine.UI.Text>().text + (PlatformAdaptManage.GetInstance.UseEnglish ? ", " : "，") + base.transform.Find("Bg/GrowthFund/Other/" + idx.ToString() + "/Text").GetComponent<global::UnityEngine.UI.Text>().text;
					}
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
					{
						global::UnityEngine.UI.Button component = base.transform.Find("Bg/GrowthFund/Other/" + idx.ToString() + "/Btn").GetComponent<global::UnityEngine.UI.Button>();
						if (component.interactable)
						{
							component.onClick.Invoke();
						}
					}

				}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/GrowthFund/Other/" + idx.ToString()), global::GesturesElementControl.GEC_NONE, null, null);
			}
		}
		if (global::Global.GetInstance.ServerId >= 13)
		{
			global::UnityEngine.UI.Toggle go12 = base.transform.Find("Bg/Title/Viewport/Content/LevelAward").GetComponent<global::UnityEngine.UI.Toggle>();
			this.levelAwardMenuId = base.CreateMainMenuElement(go12.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text, "Level Gift", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					go12.isOn = true;
					go12.GetComponent<EXUI>().onClick.Invoke();
				}

			}), global::ScreenArea.Screen_PartI, null, go12.transform, global::GesturesElementControl.GEC_NONE, null, null);
			// Ten rows per level award, mirroring InitLevelAward. Each speaks the button label
			// first, then the row text.
			for (int i = 0; i < 10; i++)
			{
				int idx = i;
				base.CreateMenuElement(this.levelAwardMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
				{
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
					{
						cb.SoundString = base.transform.Find("Bg/LevelAward/Other/" + idx.ToString() + "/Btn/Text").GetComponent<global::UnityEngine.UI.Text>().text + (PlatformAdaptManage.GetInstance.UseEnglish ? ", " : "，") + base.transform.Find("Bg/LevelAward/Other/" + idx.ToString() + "/Text").GetComponent<global::UnityEngine.UI.Text>().text;
					}
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
					{
						global::UnityEngine.UI.Button component = base.transform.Find("Bg/LevelAward/Other/" + idx.ToString() + "/Btn").GetComponent<global::UnityEngine.UI.Button>();
						if (component.interactable)
						{
							component.onClick.Invoke();
						}
					}

				}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LevelAward/Other/" + idx.ToString()), global::GesturesElementControl.GEC_NONE, null, null);
			}
		}
		// The festival main menu is created unconditionally. When Name0 was empty, InitFestival
		// added no click handler, so invoking EXUI here only turns the toggle on.
		global::UnityEngine.UI.Toggle go13 = base.transform.Find("Bg/Title/Viewport/Content/Festival").GetComponent<global::UnityEngine.UI.Toggle>();
		this.festivalMenuId = base.CreateMainMenuElement(go13.transform.Find("Text").GetComponent<global::UnityEngine.UI.Text>().text, "Festival Gift", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
			{
				go13.isOn = true;
				go13.GetComponent<EXUI>().onClick.Invoke();
			}

		}), global::ScreenArea.Screen_PartI, null, go13.transform, global::GesturesElementControl.GEC_NONE, null, null);
		// Per-festival elements exist only for named slots. Slot 1 is added only when Name1 has
		// text too.
		if (!string.IsNullOrEmpty(base.transform.Find("Bg/Festival/Name0").GetComponent<global::UnityEngine.UI.Text>().text))
		{
			base.CreateMenuElement(this.festivalMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/Festival/Name0").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Festival/Name0"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.festivalMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/Festival/Des0").GetComponent<global::UnityEngine.UI.Text>().text;
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Festival/Des0"), global::GesturesElementControl.GEC_NONE, null, null);
			base.CreateMenuElement(this.festivalMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/Festival/GetBtn0/Text").GetComponent<global::UnityEngine.UI.Text>().text;
					return;
				}
				global::UnityEngine.UI.Button component = base.transform.Find("Bg/Festival/GetBtn0").GetComponent<global::UnityEngine.UI.Button>();
				if (component.interactable)
				{
					component.onClick.Invoke();
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Festival/GetBtn0"), global::GesturesElementControl.GEC_NONE, null, null);
			if (!string.IsNullOrEmpty(base.transform.Find("Bg/Festival/Name1").GetComponent<global::UnityEngine.UI.Text>().text))
			{
				base.CreateMenuElement(this.festivalMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
				{
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
					{
						cb.SoundString = base.transform.Find("Bg/Festival/Name1").GetComponent<global::UnityEngine.UI.Text>().text;
					}

				}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Festival/Name1"), global::GesturesElementControl.GEC_NONE, null, null);
				base.CreateMenuElement(this.festivalMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
				{
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
					{
						cb.SoundString = base.transform.Find("Bg/Festival/Des1").GetComponent<global::UnityEngine.UI.Text>().text;
					}

				}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Festival/Des1"), global::GesturesElementControl.GEC_NONE, null, null);
				base.CreateMenuElement(this.festivalMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
				{
					if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
					{
						cb.SoundString = base.transform.Find("Bg/Festival/GetBtn1/Text").GetComponent<global::UnityEngine.UI.Text>().text;
						return;
					}
					global::UnityEngine.UI.Button component = base.transform.Find("Bg/Festival/GetBtn1").GetComponent<global::UnityEngine.UI.Button>();
					if (component.interactable)
					{
						component.onClick.Invoke();
					}

				}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Festival/GetBtn1"), global::GesturesElementControl.GEC_NONE, null, null);
			}
		}
		// The next-festival line gets an element even when no festival slots do.
		base.CreateMenuElement(this.festivalMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = base.transform.Find("Bg/Festival/Next").GetComponent<global::UnityEngine.UI.Text>().text;
			}

		}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Festival/Next"), global::GesturesElementControl.GEC_NONE, null, null);
		// The labels here are fixed strings rather than read from the tab's Text. The function
		// callback still selects the tab and runs its handler.
		this.limitDiscountMenuId = base.CreateMainMenuElement("限时优惠", "Limited Discount", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
			{
				global::UnityEngine.UI.Toggle component2 = base.transform.Find("Bg/Title/Viewport/Content/LimitDiscount").GetComponent<global::UnityEngine.UI.Toggle>();
				component2.isOn = true;
				component2.GetComponent<EXUI>().onClick.Invoke();
			}

		}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Title/Viewport/Content/LimitDiscount"), global::GesturesElementControl.GEC_NONE, null, null);
		base.CreateMenuElement(this.limitDiscountMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = base.transform.Find("Bg/LimitDiscount/State").GetComponent<global::UnityEngine.UI.Text>().text;
			}

		}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitDiscount/State"), global::GesturesElementControl.GEC_NONE, null, null);
		base.CreateMenuElement(this.limitDiscountMenuId, base.transform.Find("Bg/LimitDiscount/Des1").GetComponent<global::UnityEngine.UI.Text>().text, string.Empty, GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitDiscount/Des1"), global::GesturesElementControl.GEC_NONE, null, null);
		base.CreateMenuElement(this.limitDiscountMenuId, base.transform.Find("Bg/LimitDiscount/Des2").GetComponent<global::UnityEngine.UI.Text>().text, string.Empty, GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitDiscount/Des2"), global::GesturesElementControl.GEC_NONE, null, null);
		base.CreateMenuElement(this.limitDiscountMenuId, base.transform.Find("Bg/LimitDiscount/Des3").GetComponent<global::UnityEngine.UI.Text>().text, string.Empty, GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitDiscount/Des3"), global::GesturesElementControl.GEC_NONE, null, null);
		base.CreateMenuElement(this.limitDiscountMenuId, base.transform.Find("Bg/LimitDiscount/Des4").GetComponent<global::UnityEngine.UI.Text>().text, string.Empty, GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/LimitDiscount/Des4"), global::GesturesElementControl.GEC_NONE, null, null);
		this.dayChongMenuId = base.CreateMainMenuElement("每日充值奖励", "Daily Recharge Reward", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
			{
				global::UnityEngine.UI.Toggle component2 = base.transform.Find("Bg/Title/Viewport/Content/DayChong").GetComponent<global::UnityEngine.UI.Toggle>();
				component2.isOn = true;
				component2.GetComponent<EXUI>().onClick.Invoke();
			}

		}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Title/Viewport/Content/DayChong"), global::GesturesElementControl.GEC_NONE, null, null);
		base.CreateMenuElement(this.dayChongMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = base.transform.Find("Bg/DayChong/Text").GetComponent<global::UnityEngine.UI.Text>().text;
			}

		}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/DayChong/Text"), global::GesturesElementControl.GEC_NONE, null, null);
		base.CreateMenuElement(this.dayChongMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = base.transform.Find("Bg/DayChong/ContentText").GetComponent<global::UnityEngine.UI.Text>().text;
			}

		}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/DayChong/ContentText"), global::GesturesElementControl.GEC_NONE, null, null);
		// dayChong is captured by every closure below, and each row is found by index relative to
		// it.
		Transform dayChong = base.transform.Find("Bg/DayChong/Other");
		for (int i = 0; i < dayChong.childCount; i++)
		{
			int index = i;
			base.CreateMenuElement(this.dayChongMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = dayChong.Find(string.Format("{0}/Text", index)).GetComponent<global::UnityEngine.UI.Text>().text + (PlatformAdaptManage.GetInstance.UseEnglish ? ", " : "，") + dayChong.Find(string.Format("{0}/Button/Text", index)).GetComponent<global::UnityEngine.UI.Text>().text;
				}
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					global::UnityEngine.UI.Button component2 = dayChong.Find(string.Format("{0}/Button", index)).GetComponent<global::UnityEngine.UI.Button>();
					if (component2.interactable)
					{
						component2.onClick.Invoke();
					}
				}

			}), global::ScreenArea.Screen_PartI, null, dayChong.Find(string.Format("{0}/Text", index)), global::GesturesElementControl.GEC_NONE, null, null);
		}
		base.CreateMenuElement(this.dayChongMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = base.transform.Find("Bg/DayChong/TipText").GetComponent<global::UnityEngine.UI.Text>().text;
			}

		}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/DayChong/TipText"), global::GesturesElementControl.GEC_NONE, null, null);
		this.allChongMenuId = base.CreateMainMenuElement("累计充值奖励", "Total Recharge Reward", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
			{
				global::UnityEngine.UI.Toggle component2 = base.transform.Find("Bg/Title/Viewport/Content/AllChong").GetComponent<global::UnityEngine.UI.Toggle>();
				component2.isOn = true;
				component2.GetComponent<EXUI>().onClick.Invoke();
			}

		}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Title/Viewport/Content/AllChong"), global::GesturesElementControl.GEC_NONE, null, null);
		base.CreateMenuElement(this.allChongMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = base.transform.Find("Bg/AllChong/ContentText").GetComponent<global::UnityEngine.UI.Text>().text;
			}

		}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/AllChong/ContentText"), global::GesturesElementControl.GEC_NONE, null, null);
		base.CreateMenuElement(this.allChongMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = base.transform.Find("Bg/AllChong/TipText").GetComponent<global::UnityEngine.UI.Text>().text;
			}

		}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/AllChong/TipText"), global::GesturesElementControl.GEC_NONE, null, null);
		// Fifteen rows, matching the 15 that UpdateTotalRecharge draws.
		for (int i = 0; i < 15; i++)
		{
			int id = i;
			base.CreateMenuElement(this.allChongMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
			{
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
				{
					cb.SoundString = base.transform.Find("Bg/AllChong/ItemList/Viewport/Content/Item" + id.ToString() + "/Text").GetComponent<global::UnityEngine.UI.Text>().text + (PlatformAdaptManage.GetInstance.UseEnglish ? ", " : "，") + base.transform.Find("Bg/AllChong/ItemList/Viewport/Content/Item" + id.ToString() + "/Button/Text").GetComponent<global::UnityEngine.UI.Text>().text;
				}
				if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
				{
					global::UnityEngine.UI.Button component2 = base.transform.Find("Bg/AllChong/ItemList/Viewport/Content/Item" + id.ToString() + "/Button").GetComponent<global::UnityEngine.UI.Button>();
					if (component2.interactable)
					{
						component2.onClick.Invoke();
					}
				}

			}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/AllChong/ItemList/Viewport/Content/Item" + id.ToString() + "/Text").GetComponent<global::UnityEngine.UI.Text>(), global::GesturesElementControl.GEC_NONE, null, null);
		}
		// The function callback only sets the Gift toggle on and does not invoke its EXUI handler,
		// unlike the other tabs.
		this.giftMenuId = base.CreateMainMenuElement("礼包码兑换", "Gift Code Exchange", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
			{
				base.transform.Find("Bg/Title/Viewport/Content/Gift").GetComponent<global::UnityEngine.UI.Toggle>().isOn = true;
			}

		}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Title/Viewport/Content/Gift"), global::GesturesElementControl.GEC_NONE, null, null);
		base.CreateMenuElement(this.giftMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = base.transform.Find("Bg/Gift/TipText").GetComponent<global::UnityEngine.UI.Text>().text;
			}

		}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Gift/TipText"), global::GesturesElementControl.GEC_NONE, null, null);
		base.CreateMenuElement(this.giftMenuId, "礼包码", "Gift Code", GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Gift/Input").GetComponent<global::UnityEngine.UI.InputField>(), global::GesturesElementControl.GEC_NONE, null, null);
		base.CreateMenuElement(this.giftMenuId, "兑换", "Exchange", GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Gift/Exchange").GetComponent<global::UnityEngine.UI.Button>(), global::GesturesElementControl.GEC_NONE, null, null);
		// findExpMenuId is also the target of OnGetFindExpInfo's jump after it rewrites the tip
		// text.
		this.findExpMenuId = base.CreateMainMenuElement("找回经验", "Retrieve Exp", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
			{
				base.transform.Find("Bg/Title/Viewport/Content/FindExp").GetComponent<global::UnityEngine.UI.Toggle>().isOn = true;
				base.transform.Find("Bg/Title/Viewport/Content/FindExp").GetComponent<EXUI>().onClick.Invoke();
			}

		}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/Title/Viewport/Content/FindExp"), global::GesturesElementControl.GEC_NONE, null, null);
		base.CreateMenuElement(this.findExpMenuId, string.Empty, "", GesturesActionType.AT_CALLBACKTEXT, new ScreenElement.GesturesCallBack(delegate(ref GesturesCb cb)
		{
			if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
			{
				cb.SoundString = base.transform.Find("Bg/FindExp/TipText").GetComponent<global::UnityEngine.UI.Text>().text;
			}

		}), global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/FindExp/TipText"), global::GesturesElementControl.GEC_NONE, null, null);
		base.CreateMenuElement(this.findExpMenuId, "仙石找回", "Immortal Stone Retrieve", GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/FindExp/XianShi").GetComponent<global::UnityEngine.UI.Button>(), global::GesturesElementControl.GEC_NONE, null, null);
		base.CreateMenuElement(this.findExpMenuId, "灵石找回", "Spirit Stone Retrieve", GesturesActionType.AT_SOUNDTEXT, null, global::ScreenArea.Screen_PartI, null, base.transform.Find("Bg/FindExp/LingShi").GetComponent<global::UnityEngine.UI.Button>(), global::GesturesElementControl.GEC_NONE, null, null);
		// Jumps to menu 0 at index 0 once every menu exists.
		this.JumpToLayer(0, 0, ScreenArea.Screen_PartI, true);
	}

	/// <summary>
	/// Holds the rows from the last UpdatePanel call. NewLv buttons and the LimitFirst claim index
	/// into it at tap time.
	/// </summary>
	private List<global::RechargeInfo> newRewardList = new List<global::RechargeInfo>();

	/// <summary>
	/// Activity ids from OnGetActivityList. Contains checks on it gate the NewLv, LimitLuck,
	/// LimitSingle, LimitDaily, LimitTotal, First and ActivityDegree tabs in Init and
	/// AddComponentTts.
	/// </summary>
	private List<byte> activityList = new List<byte>();

	/// <summary>
	/// The path of the last pressed claim button, so GetRechargeReward can disable it and mark it
	/// Claimed. The growth fund purchase sets it to empty to mark a purchase.
	/// </summary>
	private string newRewardBtnPath = string.Empty;

	/// <summary>
	/// Starts at 255, meaning no sign-in event, until OnGetActivityList reads SignDays.
	/// </summary>
	private byte limitSignDays = 255;

	/// <summary>
	/// Activity-value thresholds for the six activity-degree rows, in row order.
	/// </summary>
	private int[] rewardArray = new int[]
	{
		150,
		300,
		450,
		600,
		750,
		900
	};

	/// <summary>
	/// Recharge thresholds for the same six rows. mRewardArray[i] pairs with rewardArray[i].
	/// </summary>
	private int[] mRewardArray = new int[]
	{
		500,
		1000,
		1500,
		2000,
		2500,
		3000
	};

	/// <summary>
	/// The menu ids from here to levelAwardMenuId are returned by CreateMainMenuElement in
	/// AddComponentTts. The tab clicks pass them to JumpToLayer, and each stays 0 until
	/// AddComponentTts assigns it.
	/// </summary>
	private int newLvMenuId;

	private int limitLuckMenuId;

	private int limitSingleMenuId;

	private int limitDailyMenuId;

	private int limitTotalMenuId;

	private int festivalMenuId;

	private int limitDoubleMenuId;

	private int firstMenuId;

	private int limitDiscountMenuId;

	private int dayChongMenuId;

	private int allChongMenuId;

	private int giftMenuId;

	private int findExpMenuId;

	private int activityDegreeMenuId;

	private int limitSignMenuId;

	private int luckStarMenuId;

	private int growthFundMenuId;

	private int levelAwardMenuId;

	/// <summary>
	/// The exp that can be retrieved for yesterday, set by OnGetFindExpInfo and read by both
	/// retrieval dialogs.
	/// </summary>
	private int lastdayexp;

	/// <summary>
	/// Yesterday's role level, used to look up the daily exp maximum for the prices.
	/// </summary>
	private ushort lastdaylv;

	/// <summary>
	/// Set by each tab click. Before any click it holds the default value 0, which is LimitSingle.
	/// </summary>
	private FuliLayer.eNewType newType;

	/// <summary>
	/// Draws left today. OnGetActivityList sets it and GetRechargeReward lowers it, clamping at 0.
	/// </summary>
	private short cjCount;

	private int lastDayGetExp;

	/// <summary>
	/// The running activity value and recharge total for the activity-degree rows, set by
	/// OnGetActivityList.
	/// </summary>
	private int ActivityDegree;

	private int CumulativeXianShi;

	/// <summary>
	/// Bitmasks of claimed activity-degree rewards: bit i covers row i. UpdateActivityDegree
	/// replaces them.
	/// </summary>
	private int ActivityDegreeReward;

	private int ActivityDegreeMReward;

	/// <summary>
	/// 0 keeps the Lucky Star tab off. 1 fills its texts and builds its menu.
	/// </summary>
	private byte luckStar;

	/// <summary>
	/// Filled by InitLimitSign. AddComponentTts reads it under the same limitSignDays gate.
	/// </summary>
	private List<byte> limitSignIdList;

	private List<ushort> limitLuckIdList;

	private uint[] limitLuckNumList;

	/// <summary>
	/// 0 means not bought and 1 means bought. Values of 2 or more keep the growth fund tab and menu
	/// off.
	/// </summary>
	private byte growthFund;

	/// <summary>
	/// Names which tab's data UpdatePanel and GetRechargeReward are handling. Tabs without their
	/// own value use Other, which is set to 10.
	/// </summary>
	private enum eNewType
	{
		LimitSingle,
		LimitFirst,
		LimitTotal,
		NewLevel,
		LimitLuck,
		GrowthFund,
		LevelAward,
		LimitDaily,
		Other = 10
	}
}
