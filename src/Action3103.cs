/*
 * Submits five answers for an activity and decodes the results. The request is the int ActivityId
 * followed by five answer bytes. The reply carries a Left-prefixed item UUID with free and limited
 * counts, five per-question int counts, an int XianBi, a regular item id and count, and a second
 * item UUID with its own free and limited counts.
 */
using System.Net.Sockets;


//提交答卷
public class Action3103 : GameAction
{
    private ActionResult actionResult;

    public Action3103() : base((int)Actions.提交答卷)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // The input keys are lowercase (activityId, num0 to num4), while the written field names
        // are capitalized.
        writer.writeInt32("ActivityId", actionParam.Get<int>("activityId"));//	活动ID
        writer.writeByte("Num0", actionParam.Get<byte>("num0"));//第一题答案
        writer.writeByte("Num1", actionParam.Get<byte>("num1"));//第二题答案
        writer.writeByte("Num2", actionParam.Get<byte>("num2"));//第三题答案
        writer.writeByte("Num3", actionParam.Get<byte>("num3"));//第四题答案
        writer.writeByte("Num4", actionParam.Get<byte>("num4"));//第五题答案
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        actionResult["LeftItemUuid"] = reader.readString();// 奖励道具
        actionResult["LeftItemCountFree"] = reader.getInt();//自由交易物品个数
        actionResult["LeftItemCountLimit"] = reader.getInt();//限制交易物品个数
        // These keys match the request names Num0 to Num4, but they hold ints read from the reply,
        // not the answer bytes that were sent.
        actionResult["Num0"] = reader.getInt();//第一题对的人数
        actionResult["Num1"] = reader.getInt();//第二题对的人数
        actionResult["Num2"] = reader.getInt();//第三题对的人数
        actionResult["Num3"] = reader.getInt();//第四题对的人数
        actionResult["Num4"] = reader.getInt();//第五题对的人数
        actionResult["XianBi"] = reader.getInt();//仙币奖励

        actionResult["ItemId"] = reader.getInt();// 常规奖励物品
        actionResult["ItemNum"] = reader.getInt();// 常规奖励物品

        // This item block has the same shape as the Left-prefixed one read earlier. Only the
        // reading order keeps the two apart.
        actionResult["ItemUuid"] = reader.readString();//	物品UUID
        actionResult["ItemCountFree"] = reader.getInt();//自由交易物品个数
        actionResult["ItemCountLimit"] = reader.getInt();//限制交易物品个数
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
