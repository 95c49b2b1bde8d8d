/*
 * Shows the daily sign-in panel, with cumulative rewards and a seven-day consecutive track, and
 * sends sign-in requests through DailySignEnc. Init builds reward entries 1 to 10 from SignInData
 * and HomeItemData, fills their labels, then requests the current sign-in state. RefreshUI
 * receives the cumulative and consecutive counts, updates the texts and the spoken strings, and
 * masks the signed consecutive days. The gesture menu reads the RewardList built by Init and the
 * spoken strings set by RefreshUI.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DailySignLayer : GameBase
{
	Button SignInBtn;
	Text amass_text;
	Text serial_text;
	/// <summary>
	/// Filled by InitUI; AddComponentTts iterates it, so it must exist before the gesture menu is
	/// built.
	/// </summary>
	List<DailyReward> RewardList;

	ushort amassDays = 0;
	byte serialDays = 0;

    /// <summary>
    /// Spoken summaries set in RefreshUI and read by the two sound callbacks; they stay empty until
    /// the first refresh.
    /// </summary>
    public string amasssoundtxt = "";
    public string serialsoundtxt = "";

    /// <summary>
    /// InitUI runs before the info request, so RewardList and labels are ready whatever the order
    /// in which the reply arrives.
    /// </summary>
    public override void Init()
	{
		transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() => Destroy(gameObject));
		amass_text = transform.Find("Bg/Amassment/Text").GetComponent<Text>();
		serial_text = transform.Find("Bg/Succession/Text").GetComponent<Text>();
		SignInBtn = transform.Find("Bg/SignIn").GetComponent<Button>();
		SignInBtn.onClick.AddListener(OnSignInBtnClick);

		InitUI();
		DailySignEnc.ReqdailySignInfoList();
	}

	/// <summary>
	/// Type-1 rewards become children of the consecutive entry and all others children of the
	/// cumulative entry, each spoken with its day count and reward text.
	/// </summary>
	public override void AddComponentTts()
	{
        CreateMainMenuElement("签到", "Sign in",GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI,null, SignInBtn);
        int amasscId = CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT,amasscallBack, ScreenArea.Screen_PartI, null, transform.Find("Bg/Amassment"));
        int seriescId = CreateMainMenuElement("", "", GesturesActionType.AT_CALLBACKTEXT, seriescallBack, ScreenArea.Screen_PartI, null, transform.Find("Bg/Succession"));
        string amasssuDes = "";
        string serialsuDes = "";
        bool isSignInDays = false;
        for (int i = 0; i < RewardList.Count; i++)
        {
            DailyReward dr = RewardList[i];
            isSignInDays = dr.type == 1;
			amasssuDes = string.Format(isSignInDays ? "连续签到{0}天奖励{1}" : "累计签到{0}天奖励{1}", dr.signInDays, dr.rewardDes);
			serialsuDes = string.Format(isSignInDays ? "Reward for signing in for {0} consecutive days: {1}" : "Reward for signing in for {0} cumulative days: {1}", dr.signInDays, dr.enRewardDes);
			CreateMenuElement(isSignInDays ? seriescId : amasscId, amasssuDes,serialsuDes,GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI
				, null, transform.Find(string.Format("Bg/Succession/Item{0}", dr.id)));
        }
    }

	/// <summary>
	/// Builds reward ids 1 to 10 in order; each id must exist in SignInData and have a matching
	/// DayReward label path.
	/// </summary>
	void InitUI()
	{
		int length = 10;
		RewardList = new List<DailyReward>();
		DailyReward dr;
		for (short i = 1;i <= length;i++)
		{
			dr = GetReward(i);
			RewardList.Add(dr);
			SetUI(dr);
		}
	}

    /// <summary>
    /// Type 1 labels live under Succession/ItemGroup and others under Amassment, addressed by
    /// reward id; only the language of the text differs.
    /// </summary>
    void SetUI(DailyReward dr)
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            string typeStr = dr.type == 1 ? "Succession/ItemGroup" : "Amassment";
            transform.Find(string.Format("Bg/{0}/DayReward{1}/Text", typeStr, dr.id)).GetComponent<Text>().text = string.Format("Day {0}\n{1}", dr.signInDays, dr.enRewardDes);

        }
        else
        {

            string typeStr = dr.type == 1 ? "Succession/ItemGroup" : "Amassment";
            transform.Find(string.Format("Bg/{0}/DayReward{1}/Text", typeStr, dr.id)).GetComponent<Text>().text = string.Format("第{0}天\n{1}", dr.signInDays, dr.rewardDes);
        }
    }

	/// <summary>
	/// The reward string is parsed as "itemId-count"; for example, "12-3" gives count "3" and item
	/// 12's name. A value without '-' or with a non-numeric id throws.
	/// </summary>
	DailyReward GetReward(short i)
	{
		DailyReward dr = new DailyReward();

		SignInData sid = SignInData.GetInstance;
		dr.id = i;
		dr.type = sid.GetType(i);
		dr.signInDays = sid.GetSignInDays(i);
		string[] arr = sid.GetRewardDes(i).Split('-');
		string itemName = HomeItemData.GetInstance.GetItemName(int.Parse(arr[0]));
		dr.rewardDes = arr[1] + "个" + itemName;
		dr.enRewardDes = arr[1] + " " + itemName;
        return dr;
	}

	class DailyReward
	{
		public short id;
		public short type;
		public short signInDays;
		public string rewardDes;
        public string enRewardDes;
    }

    void OnSignInBtnClick()
    {
        DailySignEnc.SignIn();
    }

    public void OnSignSucess()
    {
    }

	/// <summary>
	/// Stores the counts, rebuilds the spoken strings and visible texts in the active language,
	/// then updates the masks for the seven consecutive days.
	/// </summary>
	public void RefreshUI(ushort amassDays,byte serialDays)
	{
		this.amassDays = amassDays;
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            amasssoundtxt = string.Format("Cumulatively signed in for {0} days this month", amassDays);
        }
        else
        {
            amasssoundtxt = string.Format("本月已累计签到{0}天", amassDays);
        }
        // Keeps only the low 7 bits of the consecutive count; for example, 131 becomes 3.
        this.serialDays = (byte)(serialDays & 127);
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            serialsoundtxt = string.Format("Consecutively signed in for {0} days", this.serialDays);
        }
        else
        {
            serialsoundtxt = string.Format("已连续签到{0}天", this.serialDays);
        }
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            amass_text.text = string.Format("Cumulatively signed in for <color=green>{0}</color> days this month", amassDays);
            serial_text.text = string.Format("Consecutively signed in for <color=green>{0}</color> days", this.serialDays);
        }
        else
        {
            amass_text.text = string.Format("本月已累计签到<color=green>{0}</color>天", amassDays);
            serial_text.text = string.Format("已连续签到<color=green>{0}</color>天", this.serialDays);
        }
        bool isSigned;
		// Day i counts as signed when i is at most the consecutive count; its Mask image is shown
		// and its own background image is hidden, so a count of 3 marks days 1–3.
		for(int i = 1;i <= 7;i++)
		{
			isSigned = i <= this.serialDays; 
			string timePath = string.Format("Bg/Succession/ItemGroup/DayReward{0}", i);
			transform.Find(string.Format("{0}/Mask", timePath)).GetComponent<Image>().enabled = isSigned;
			transform.Find(timePath).GetComponent<Image>().enabled = !isSigned;
		}

	}

    /// <summary>
    /// Answers only sound-text requests, wrapping the latest cumulative summary; other request
    /// types are ignored.
    /// </summary>
    void amasscallBack(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                cb.SoundString = string.Format("Cumulative check-in rewards, {0}, resets on the 1st of each month", amasssoundtxt);
            }
            else
            {
                cb.SoundString = string.Format("累计签到奖励，{0}，每月1日重置", amasssoundtxt);
            }
        }
    }

    /// <summary>
    /// Same as amasscallBack for the consecutive summary.
    /// </summary>
    void seriescallBack(ref GesturesCb cb)
    {
        if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
        {
            if (PlatformAdaptManage.GetInstance.UseEnglish)
            {
                cb.SoundString = string.Format("Consecutive check-in rewards, {0}, resets on the 8th consecutive day or after interruption", serialsoundtxt);
            }
            else
            {
                cb.SoundString = string.Format("连续签到奖励，{0}，连续签到第8天或者签到中断后重置", serialsoundtxt);
            }
        }
    }
}
