/*
 * Handles server replies for the item-making screens: listing makeable items, alchemy and cooking.
 * The two crafting handlers first write the new coin total into Global.GetInstance.Fairyland and
 * update ingredient counts from Children_1. They then add the produced items through
 * SetBagItemNum, show a message in two languages and ask the open Product layer to redraw.
 */
using System.Collections.Generic;
using UnityEngine;
public class ProductDec 
{
    /// <summary>
    /// 获得可炼制道具列表
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetProductItemList(ActionResult actionResult)
    {
        // A null reply is only logged, and the Product layer is not updated.
        if (actionResult == null)
        {
                Debug.Log("获取道具id列表失败");
                return;
        }
            
        var actions = (ActionResult[])actionResult["Children_1"];
        List<int> itemids = new List<int>();
        for (int i = 0; i < actions.Length; i++)
        {
            // IDs keep the reply's order, and duplicates are kept.
            itemids.Add((int)actions[i]["ItemID"]);
        }
        var _productLayer= GameEnvironment.GetInstance.GetSceneLayerController<ProductLayer>("Product");
        if (_productLayer!= null)    _productLayer.updatePanel(itemids);
       }
    /// <summary>
    /// 开始炼丹
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetLianDan(ActionResult actionResult)
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        home.HomeCoin = (int)actionResult["Xianbi"];
        byte succesNum = (byte)actionResult["SucessCount"];
        byte failNum = (byte)actionResult["FailCount"];
        int successID = (int)actionResult["ResultId"];
        int failID = (int)actionResult["FailId"];
        int playerGetfreePropNum = (int)actionResult["FreePropNum"];//玩家获得成品丹可绑定数量
        int playerGetLimitPropNum = (int)actionResult["LimitPropNum"];//玩家获得成品丹不可绑定数量
        int playerGetfailfreePropNum = (int)actionResult["FailFreePropNum"];//玩家获得废料丹可绑定数量
        int playerGetfailLimitPropNum = (int)actionResult["FailLimitPropNum"];//玩家获得废料丹不可绑定数量
        var actions = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < actions.Length; i++)
        {
            // Ingredient rows are applied before any product is added to the bag.
            home.SetBagItemNum(actions[i], "", "ItemID", "FreePropNum", "LimitPropNum");
        }
        // The product is added only when at least one attempt succeeded. The failure item below
        // also needs a failID above 0.
        if (succesNum > 0)
        {
            home.SetBagItemNum(successID.ToString(), successID, playerGetfreePropNum, playerGetLimitPropNum);
            string item_name = HomeItemData.GetInstance.GetItemName(successID);
            // The count suffix appears only when there were several attempts in total. For
            // example, 3 successes and 1 failure give "3次" and " 3 times", while a single success
            // gives no suffix, because a null in an interpolated string prints nothing.
            GameBase.Msg($"炼丹成功{(succesNum + failNum > 1 ? (succesNum.ToString() + "次") : null)}！获得{item_name}{succesNum}个", $"Successfully alchemy{(succesNum + failNum > 1 ? (" " + succesNum.ToString() + " times") : null)}！Obtain {succesNum} {item_name}", true);
        }
        if (failNum > 0&&failID>0)
        {
            home.SetBagItemNum(failID.ToString(), failID, playerGetfailfreePropNum, playerGetfailLimitPropNum);
            string item_name = HomeItemData.GetInstance.GetItemName(failID);
            GameBase.Msg($"炼丹失败{(succesNum + failNum > 1 ? (failNum.ToString() + "次") : null)}！获得{item_name}{failNum}个", $"Alchemy failed{(succesNum + failNum > 1 ? (" " + failNum.ToString() + " times") : null)}！Obtain {failNum} {item_name}", true);
        }

        //炼丹成功音效
        if (succesNum > 0)
        {
            // The success sound plays whenever any attempt succeeded, even with failures mixed in.
            AudioManager.PlayAudio("Sound/Game/liandanchenggong");
        }
        else//炼丹失败音效
        {
            AudioManager.PlayAudio("Sound/Game/liandanshibai");
        }

        var _productLayer = GameEnvironment.GetInstance.GetSceneLayerController<ProductLayer>("Product");
        if (_productLayer != null)
            _productLayer.ShowProperty();
    }
    /// <summary>
    /// 烹饪
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetPengRen(ActionResult actionResult)
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        home.HomeCoin = (int)actionResult["Xianbi"];
        int successID = (int)actionResult["ResultId"];
        byte succesNum = (byte)actionResult["Num"];
        int playerGetfreePropNum = (int)actionResult["FreePropNum"];//玩家获得可绑定数量
        int playerGetLimitPropNum = (int)actionResult["LimitPropNum"];//玩家获得不可绑定数量
        var actions = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < actions.Length; i++)
        {
            home.SetBagItemNum(actions[i], "", "ItemID", "FreePropNum", "LimitPropNum");
        }
        // Cooking has no failure item. The product needs both Num and ResultId above 0, and the
        // count suffix shows only when Num is above 1.
        if (succesNum > 0 && successID > 0)
        {
            home.SetBagItemNum(successID.ToString(), successID, playerGetfreePropNum, playerGetLimitPropNum);
            string _name = HomeItemData.GetInstance.GetItemName(successID);
            GameBase.Msg($"烹饪成功{(succesNum > 1 ? (succesNum.ToString() + "次") : null)}！获得{_name}{succesNum}个", $"Successfully cooked{(succesNum > 1 ? (" " + succesNum.ToString() + " times") : null)}! Obtain {succesNum} {_name}", true);
        }
        var _productLayer = GameEnvironment.GetInstance.GetSceneLayerController<ProductLayer>("Product");
        if (_productLayer != null)
            _productLayer.ShowProperty();
    }
}
