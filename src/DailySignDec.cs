/*
 * Parses daily sign-in replies. OnGetSignInfoCB counts signed days from a bit field and refreshes
 * the DailySign layer if it is loaded. OnSignInBtnCilckCB runs it on the same result, then updates
 * coin, spirit stone, practice and bag counts locally and shows a reward summary as a popup and a
 * system chat line.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DailySignDec
{
    /// <summary>
    /// 签到
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnSignInBtnCilckCB(ActionResult actionResult)
    {
        if (actionResult == null)
            return;
        bool useEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
        // This runs first on the same result, so a sign-in reply must also carry SerialDays and
        // SignInfo.
        OnGetSignInfoCB(actionResult);
        StringBuilder tips = new StringBuilder();
        int money = (int)actionResult["Money"];
        int xianshi = (int)actionResult["Lingshi"];
        int exp = (int)actionResult["Exp"];
        int petExp = (int)actionResult["PetExp"];
        short activity = (short)actionResult["ActivityDegree"];
        int merit = (int)actionResult["MeritsUpExp"];
        int researchId = (int)actionResult["TrainingID"];
        int researchExp = (int)actionResult["TrainingExp"];
        // Only Money and Lingshi change local totals; EXP, pet EXP, activity and merit appear in
        // the text only. Each English part starts with ", ", and each Chinese part starts with ","
        // except the coin part.
        if (money > 0)
        {
            tips.Append(useEnglish ? ", " + money.ToString() + " Immortal Coin" : "仙币" + money.ToString());
            Global.GetInstance.Fairyland.HomeCoin += money;
        }
        if (xianshi > 0)
        {
            tips.Append(useEnglish ? ", " + xianshi.ToString() + " Spirit Stone" : ",灵石" + xianshi.ToString());
            Global.GetInstance.Fairyland.Lingshi += xianshi;
        }
        if (exp > 0)
        {
            tips.Append(useEnglish ? ", " + exp.ToString() + " EXP" : ",经验" + exp.ToString());
        }
        if (petExp > 0)
        {
            tips.Append(useEnglish ? ", " + petExp.ToString() + " Pet EXP" : ",宠物经验" + petExp.ToString());
        }
        if (activity > 0)
        {
            tips.Append(useEnglish ? ", " + activity.ToString() + " Activity Value" : ",活跃度" + activity.ToString());
        }
        if (merit > 0)
        {
            tips.Append(useEnglish ? ", " + merit.ToString() + " Merit" : ",功德值" + merit.ToString());
        }
        //修炼
        if (researchId > 0)
        {
            HomeSkill research = Global.GetInstance.Fairyland.FindPracticeByType(ResearchData.GetInstance.GetType(researchId));
            if (research != null)
            {
                int oldId = research.id;
                int oldExp = research.practiceExp;
                research.id = researchId;
                research.practiceExp = researchExp;
                int expAdd = 0;
                // A higher id means the practice levelled up. For example, old id 5 with exp 80,
                // GetUpExp(5) of 100 and new exp 30 gives 100 - 80 + 30 = 50. Otherwise the gain
                // is simply new exp minus old exp.
                if (oldId < research.id)
                {
                    expAdd = ResearchData.GetInstance.GetUpExp(oldId) - oldExp + research.practiceExp;
                }
                else
                {
                    expAdd = research.practiceExp - oldExp;
                }
                string name = ResearchData.GetInstance.GetName(researchId);
                tips.Append(useEnglish ? ", " + expAdd.ToString() + " " + name + " experience" : "," + name + "经验" + expAdd.ToString());
            }
        }
        // RewardList must be a List<ActionResult>. Each item's counts are read before and after
        // SetBagItemNum so that the difference can be reported.
        List<ActionResult> rewardList = (List<ActionResult>)actionResult["RewardList"];
        for (int i = 0; i < rewardList.Count; i++)
        {
            ActionResult ar = rewardList[i];
            //记录之前的物品数量
            int itemNum = 0;
            int itemLimitNum = 0;
            HomeBagInfoItem homeBagInfoItem = Global.GetInstance.Fairyland.FindItemByUUID((string)ar["ItemUUID"]);
            if (homeBagInfoItem != null)
            {
                itemNum = homeBagInfoItem.ItemNum;
                itemLimitNum = homeBagInfoItem.ItemLimitNum;
            }
            Global.GetInstance.Fairyland.SetBagItemNum(ar, "ItemUUID", "", "FreePropNum", "LimitPropNum");
            homeBagInfoItem = Global.GetInstance.Fairyland.FindItemByUUID((string)ar["ItemUUID"]);
            //增加的总数量=新的数量-之前的数量
            int rewardNum = homeBagInfoItem.ItemNum + homeBagInfoItem.ItemLimitNum - itemNum - itemLimitNum;
            int itemId = homeBagInfoItem.ItemID;
            string itemName = HomeItemData.GetInstance.GetItemName(itemId);
            tips.Append(useEnglish ? string.Format(", {1} {0}",itemName,rewardNum) : string.Format(",{0}{1}个", itemName, rewardNum));
        }
        // If nothing was gained, a plain success message is shown instead of the reward list.
        if (tips.Length > 0)
        {
            string msg = (useEnglish ? "Sign in successful! You got" : "签到成功！你获得了") + tips.ToString();
            GameBase.Msg(msg, null, true);
            GameBase.AddSystemChat(msg);
        }
        else
        {
            GameBase.Msg("签到成功", "Sign in successful", true);
        }

        DailySignLayer dailySignLayer = GameEnvironment.GetInstance.GetSceneLayerController<DailySignLayer>("DailySign");
        if (dailySignLayer != null)
        {
            dailySignLayer.OnSignSucess();
        }
    }
        /// <summary>
        /// 获取签到信息
        /// </summary>
        /// <param name="actionResult"></param>
        public static void OnGetSignInfoCB(ActionResult actionResult)
    {
        byte serialDays = (byte)actionResult["SerialDays"];
        ushort signCount = 0;
        int index = 0;
        // SignInfo is turned into its binary digits and each '1' counts as a signed day. For
        // example, 11 becomes "1011", giving signCount 3.
        string signInfo = System.Convert.ToString((int)actionResult["SignInfo"], 2);
        for (int i = 0; i < signInfo.Length; i++)
        {
            char c = signInfo[i];
            index++;
            if (c == '1')
            {
                signCount++;
            }
            if (index > 31)
            {
                break;
            }
        }
        DailySignLayer dailySignLayer = GameEnvironment.GetInstance.GetSceneLayerController<DailySignLayer>("DailySign");
        if (dailySignLayer != null)
        {
            dailySignLayer.RefreshUI(signCount, serialDays);
        }
    }
}
