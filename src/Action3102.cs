/*
 * Sends an empty request, then decodes RewardID and the free and limited counts as ints. It
 * updates the bag through Fairyland.SetBagItemNum and shows a message naming the item. These side
 * effects run inside DecodePackage itself, not through a Callback.
 */
using System.Net.Sockets;


//领取答题奖励
public class Action3102 : GameAction
{
    private ActionResult actionResult;

    public Action3102() : base((int)Actions.领取答题奖励)
    {
        
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["RewardID"] = reader.getInt();// 物品奖励ID
        actionResult["FreePropNum"] = reader.getInt();// 自由交易物品个数
        actionResult["LimitPropNum"] = reader.getInt();// 限制交易物品个数

        // The bag is updated before the item name is looked up and the message is shown.
        Global.GetInstance.Fairyland.SetBagItemNum(actionResult, "", "RewardID", "FreePropNum", "LimitPropNum");
        
        // RewardID is cast back to int for the name lookup.
        string name = HomeItemData.GetInstance.GetItemName((int)actionResult["RewardID"]);
        GameBase.Msg(
            string.Format("诗词大会获得奖励：{0}一个", name),
            string.Format("You got 1 {0}", name), 
            true);
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
