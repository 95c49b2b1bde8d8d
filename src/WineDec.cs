/*
 * Turns a wine reply into a five-value enemy selection for wuxiacheng and a deferred reward step.
 * The selection is applied at once, while the bag counts, coin gain and reward messages are stored
 * in wuxiacheng.action. That action runs only when other code invokes it.
 */
using UnityEngine;

public class WineDec {
    public static void GetWineInfo(ActionResult actionresult) {
        if(actionresult == null)	{
            return;
        }
        // The five Num fields fill the array in order, Num0 at index 0 to Num4 at index 4.
        int[] level = new int[5];
        int idx = 0;
        level[idx++] = (int)actionresult["Num0"];
        level[idx++] = (int)actionresult["Num1"];
        level[idx++] = (int)actionresult["Num2"];
        level[idx++] = (int)actionresult["Num3"];
        level[idx++] = (int)actionresult["Num4"];

        // XianBi and the item values are read now for the messages, while the closure keeps
        // actionresult for the bag updates.
        int XianBi = (int)actionresult["XianBi"];

        string LeftItemUuid =(string)actionresult["LeftItemUuid"];
        int LeftItemCountFree = (int)actionresult["LeftItemCountFree"];
        int LeftItemCountLimit = (int)actionresult["LeftItemCountLimit"];
        int ItemId = (int)actionresult["ItemId"];
        int ItemNum = (int)actionresult["ItemNum"];
        string ItemUuid = (string)actionresult["ItemUuid"];
        int ItemCountFree = (int)actionresult["ItemCountFree"];
        int ItemCountLimit = (int)actionresult["ItemCountLimit"];

        Global.GetInstance.Fairyland.wuxiacheng.SetEnemySelect(level);
        // The assignment replaces any earlier pending action, so only the newest reply's reward is
        // applied.
        Global.GetInstance.Fairyland.wuxiacheng.action = ()=>
        {
            // The left item call passes an empty id key, unlike the second call, which passes
            // "ItemId".
            Global.GetInstance.Fairyland.SetBagItemNum(actionresult, "LeftItemUuid", "", "LeftItemCountFree", "LeftItemCountLimit");
            Global.GetInstance.Fairyland.SetBagItemNum(actionresult, "ItemUuid", "ItemId", "ItemCountFree", "ItemCountLimit");

            // The coin gain is added when the action runs, not when the reply arrives.
            Global.GetInstance.Fairyland.HomeCoin += (int)actionresult["XianBi"];

            if(XianBi > 0)
            {
                GameBase.Msg(string.Format("获得{0}仙币",XianBi), string.Format("Get {0} Immortal Coin", XianBi));
            }
            // The item message shows when there is an item uuid or a nonzero item id; with
            // neither, only the coin message can appear.
            if(ItemUuid != "" || ItemId != 0)
            {
                string itemname = HomeItemData.GetInstance.GetItemName(ItemId);
                GameBase.Msg(string.Format("获得{0}个{1}",ItemNum,itemname), string.Format("Get {0} {1}", ItemNum, itemname));
            }
        };
    }
}
