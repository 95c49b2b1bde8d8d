/*
 * Static handlers that process server responses passed in as an ActionResult. Each handler logs or
 * returns early when the response is null. Otherwise it reads keyed values from the response,
 * writes them into the shared Global.GetInstance.Fairyland state, and then notifies the scene
 * layer named "Bag" if that layer is currently open. The currency reward handler is different: it
 * waits until any open battle has ended before it shows the reward and updates state.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class BagDec
{
    /// <summary>
    /// Copies the new bag capacity and Xianshi from the response into the shared state. The casts
    /// expect "BagCellNum" to hold a short and "XianStone" to hold an int.
    /// </summary>
    public static void OnGetExpand(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            UnityEngine.Debug.Log("获取扩容信息失败");
            return;
        }
        GlobalHome fairyland = Global.GetInstance.Fairyland;
        fairyland.BagCapacity = (short) actionResult["BagCellNum"];
        fairyland.Xianshi = (int) actionResult["XianStone"];
        bool flag = GameEnvironment.GetInstance.GetSceneLayerController<BagLayer>("Bag") != null;
    }

    public static void OnGetThrow(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            UnityEngine.Debug.Log("获取丢弃道具信息失败");
            return;
        }
        // Updates bag counts using "PropUUID" as the item key and no item id key.
        Global.GetInstance.Fairyland.SetBagItemNum(actionResult, "PropUUID", string.Empty, "FreePropNum", "LimitPropNum");
        // moneyCount must be computed before the Lingshi field is overwritten below, or the
        // difference would always be 0. For example, if LingStone is 150 and Lingshi is 100,
        // moneyCount is 50. If LingStone is 0, moneyCount is 0 and Lingshi is left unchanged.
        int moneyCount = (int) actionResult["LingStone"] == 0 ? 0 : (int) actionResult["LingStone"] - Global.GetInstance.Fairyland.Lingshi;
        if ((int) actionResult["LingStone"] != 0)
        {
            Global.GetInstance.Fairyland.Lingshi = (int) actionResult["LingStone"];
        }
        BagLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<BagLayer>("Bag");
        if (sceneLayerController != null)
        {
            // The open bag layer receives the change in Lingshi rather than the new total.
            sceneLayerController.ThrowSuccess(moneyCount);
        }
    }

    public static void OnGetBatchUse(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            UnityEngine.Debug.Log("获取批量使用信息失败");
            return;
        }
        GlobalHome fairyland = Global.GetInstance.Fairyland;
        fairyland.SetBagItemNum(actionResult, "ItemUUid", string.Empty, "FreePropNum", "LimitPropNum");
        BagLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<BagLayer>("Bag");
        if (sceneLayerController != null)
        {
            sceneLayerController.BatchUseSuccess();
        }
        else if (fairyland.CurMapId == 201 || fairyland.CurMapId == 202 || fairyland.CurMapId == 203)
        {
            GameBase.Msg(738);
            AudioManager.PlayAudio("Voice/Wine/shiyongchenggong");
        }
        // int.Parse throws a FormatException if "ItemUUid" is not a numeric string, and this
        // happens after the bag counts have already been updated.
        int itemType = HomeItemData.GetInstance.GetItemType(int.Parse((string) actionResult["ItemUUid"]));
        if (itemType == 19)
        {
            // SetNewTreasure runs one second later. The instance is checked at that point because
            // the world layer may no longer exist.
            AnimationMethod.GetInstance.DoInTime(() =>
            {
                if (MyWorldLayer.GetInstance != null)
                {
                    MyWorldLayer.GetInstance.SetNewTreasure();
                }
            }, 1f);
        }
    }

    public static void OnGetCurrencyReward(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        // The work is wrapped in a delegate that captures actionResult, so it can run either
        // immediately or after the battle ends.
        Action action = delegate ()
        {
            CurrencyRewardData instance = CurrencyRewardData.GetInstance;
            short num = (short) actionResult["RewardId"];
            // A RewardId of 0 shows the limit message and returns before any state is changed.
            if (num == 0)
            {
                GameBase.Msg("超过获得奖励的次数，没有奖励", "The reward limit has been reached, so there are no rewards", true);
                return;
            }
            StringBuilder stringBuilder = new StringBuilder();
            bool useEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
            stringBuilder.AppendFormat(useEnglish ? "Role EXP {0}\n" : "角色经验{0} \n", instance.VaryPlayerExp(num));
            stringBuilder.AppendFormat(useEnglish ? "Pet EXP {0}\n" : "宠物经验{0} \n", instance.VaryPetExp(num));
            stringBuilder.AppendFormat(useEnglish ? "Cultivation experience {0}\n" : "修炼经验{0} \n", instance.VaryResearchtExp(num));
            stringBuilder.AppendFormat(useEnglish ? "Immortal Coin {0}\n" : "仙币{0} \n", instance.VaryMoney(num));
            if (instance.GetPetID(num) != 0)
            {
                stringBuilder.AppendFormat(useEnglish ? "Pet {0}\n" : "宠物{0} \n", PetData.GetInstance.GetName(instance.GetPetID(num)));
            }
            if (instance.GetMountID(num) != 0)
            {
                stringBuilder.AppendFormat(useEnglish ? "Mount {0}\n" : "坐骑{0} \n", HorseData.GetInstance.GetName(instance.GetMountID(num)));
            }
            // Each reward slot is listed only when its flag byte equals 1. The English format puts
            // the count before the item name.
            if ((byte) actionResult["Item1Rand"] == 1)
            {
                int rewardItemIDOne = instance.GetRewardItemIDOne(num);
                int itemOneNumber = instance.GetItemOneNumber(num);
                stringBuilder.AppendFormat(useEnglish ? "{1} {0}\n" : "{0} {1}个\n", HomeItemData.GetInstance.GetItemName(rewardItemIDOne), itemOneNumber);
            }
            if ((byte) actionResult["Item2Rand"] == 1)
            {
                int rewardItemIDTwo = instance.GetRewardItemIDTwo(num);
                int num2 = instance.GetItemTwoNumber(num);
                stringBuilder.AppendFormat(useEnglish ? "{1} {0}\n" : "{0} {1}个\n", HomeItemData.GetInstance.GetItemName(rewardItemIDTwo), num2);
            }
            if ((byte) actionResult["Item3Rand"] == 1)
            {
                int rewardItemIDThree = instance.GetRewardItemIDThree(num);
                int itemThreeNumber = instance.GetItemThreeNumber(num);
                stringBuilder.AppendFormat(useEnglish ? "{1} {0}\n" : "{0} {1}个\n", HomeItemData.GetInstance.GetItemName(rewardItemIDThree), itemThreeNumber);
            }
            if ((byte) actionResult["ItemCollectionRand"] == 1)
            {
                int itemID = (int) actionResult["ItemRandId"];
                // A random collection item is always reported as a count of 1.
                int value = 1;
                stringBuilder.AppendFormat(useEnglish ? "Random item {1} {0}\n" : "随机道具{0} {1}个\n", HomeItemData.GetInstance.GetItemName(itemID), value);
            }
            if ((byte) actionResult["BagFull"] == 1)
            {
                stringBuilder.Append(useEnglish ? "Due to backpack restrictions, the remaining items will be sent via email." : "因为背包限制，剩余道具转为邮件发送。");
            }
            GameBase.Msg(stringBuilder.ToString(), null, true);
            GlobalHome fairyland = Global.GetInstance.Fairyland;
            fairyland.CurExp = (int) actionResult["RoleExp"];
            fairyland.RoleLv = (ushort) ((int) actionResult["RoleLv"]);
            // Pet experience and level are only applied if the pet with "PetUUID" is found.
            HomePet homePet = fairyland.FindPet((string) actionResult["PetUUID"]);
            if (homePet != null)
            {
                homePet.exp = (int) actionResult["PetExp"];
                homePet.level = (ushort) ((int) actionResult["PetLv"]);
            }
            int num3 = (int) actionResult["TrainingID"];
            // The practice skill is found by the type of the new TrainingID, and then its id is
            // replaced with that TrainingID.
            HomeSkill homeSkill = fairyland.FindPracticeByType(ResearchData.GetInstance.GetType(num3));
            homeSkill.id = num3;
            homeSkill.practiceExp = (int) actionResult["TrainingExp"];
            fairyland.HomeCoin = (int) actionResult["HomeCoin"];
            // Each child result updates one bag entry, using the "ItemUUID" and "ItemId" keys.
            foreach (ActionResult actionResult2 in (ActionResult[]) actionResult["Children_1"])
            {
                fairyland.SetBagItemNum(actionResult2, "ItemUUID", "ItemId", "FreePropNum", "LimitPropNum");
            }
        };
        // If a battle layer is open, the action is queued to run at the end of the battle and is
        // not run here.
        Battle sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
        if (sceneLayerController != null)
        {
            sceneLayerController.AddCallbackAtEnd(action);
            return;
        }
        action.Invoke();
    }

    public static void OnGetRecycle(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            UnityEngine.Debug.Log("获取回收站信息失败");
            return;
        }
        // Works on a cloned list, so the shared bag is not changed. RemoveRange drops the first
        // half, rounded down: with 10 items it removes 5 and keeps 5; with 7 items it removes 3
        // and keeps 4.
        List<HomeBagInfoItem> list = Global.GetInstance.Fairyland.CloneBagItem();
        list.RemoveRange(0, list.Count / 2);
        BagLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<BagLayer>("Bag");
        if (sceneLayerController != null)
        {
            // The remaining items are passed to UpdateBag with false as the second argument.
            sceneLayerController.UpdateBag(list, false);
        }
    }

    /// <summary>
    /// Only logs when the response is null; a non-null response changes no state here.
    /// </summary>
    public static void OnGetRecycleProp(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            UnityEngine.Debug.Log("取回回收站道具信息失败");
            return;
        }
        bool flag = GameEnvironment.GetInstance.GetSceneLayerController<BagLayer>("Bag") != null;
    }
}
