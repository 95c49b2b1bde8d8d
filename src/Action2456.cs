/*
 * Turns the outcome of a round into a localized message, leaving the ActionResult empty.
 * DecodePackage reads a result code and a score byte, plus two streak bytes for codes 3 and 4. It
 * then chooses English or Chinese text by PlatformAdaptManage.UseEnglish. The message is added to
 * the ChatJy layer when that layer exists. It is then shown with GameBase.Msg, queued through the
 * Battle layer when that layer exists.
 */
using System;
using System.Net.Sockets;

public class Action2456 : GameAction
{
    private ActionResult actionResult;
    public Action2456():base(2456){}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
            // The branches below map result codes 0 to 4; any other code leaves sMsg null, and
            // that null is still passed to the chat entry and to GameBase.Msg.
            byte result = reader.getByte(); //result
            byte score = reader.getByte(); //score
            //   0   --    轮空
            //   1   --    战平
            //   2   --    失败
            //   3   --    胜利
            //   4   --    以弱胜强
            bool isEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
            string sMsg = null;
            // A score of 0 drops the points clause. For example, result 0 with score 5 gives the
            // no-match text ending "You have earned 5 points".
            if (result == 0)
            {
                if (score == 0)
                {
                    sMsg = isEnglish ? "No match was made with the opponent in this round" : "本轮轮空";
                }
                else {
                    sMsg = isEnglish ? "No match was made with the opponent in this round. You have earned " + score.ToString() + " points" : "本轮轮空，获得" + score.ToString() + "积分";
                }
            }
            else if (result == 1)
            {
                sMsg = isEnglish ? "Draw with opponents. You have earned " + score.ToString() + " points" : "战平对手，获得" + score.ToString() + "积分";
            }
            else if (result == 2)
            {
                sMsg = isEnglish ? "Battle failure. You have earned " + score.ToString() + " points" : "战斗失败，获得" + score.ToString() + "积分";
            }
            else if (result == 3)
            {
                // The two streak bytes are read only in this branch and the next, so the length of
                // the payload depends on the result code.
                byte winStreak = reader.getByte();
                byte brokenStreak = reader.getByte();
                // A streak below 2 counts as no streak, which gives four texts. For example,
                // winStreak 3 with brokenStreak 1 reads "3 consecutive victories. You have earned
                // N points". With winStreak 1 and brokenStreak 4, the text mentions breaking a
                // streak of 4.
                if (winStreak < 2)
                {
                    if (brokenStreak < 2)
                    {
                        sMsg = isEnglish ? "Victory in battle. You have earned " + score.ToString() + " points" : "战斗胜利，获得" + score.ToString() + "积分";
                    }
                    else
                    {
                        sMsg = isEnglish ? "Breaking the opponent's winning streak of " + brokenStreak.ToString() + ". You have earned " + score.ToString() + " points" : "打破对方" + brokenStreak.ToString() + "连胜，获得" + score.ToString() + "积分";
                    }
                }
                else
                {
                    if (brokenStreak < 2)
                    {
                        sMsg = isEnglish ? winStreak.ToString() + " consecutive victories. You have earned " + score.ToString() + " points" : winStreak.ToString() + "连胜，获得" + score.ToString() + "积分";
                    }
                    else
                    {
                        sMsg = isEnglish ? winStreak.ToString() + " consecutive victories. Breaking the opponent's winning streak of " + brokenStreak.ToString() + ". You have earned " + score.ToString() + " points" : winStreak.ToString() + "连胜，并打破对方" + brokenStreak.ToString() + "连胜，获得" + score.ToString() + "积分";
                    }
                }
            }
            else if (result == 4)
            {
                byte winStreak = reader.getByte();
                byte brokenStreak = reader.getByte();
                // The same streak thresholds as code 3 apply, with the defeating-the-superior
                // phrase added to each variant.
                if (winStreak < 2)
                {
                    if (brokenStreak < 2)
                    {
                        sMsg = isEnglish ? "Defeating the superior with the inferior. You have earned " + score.ToString() + " points" : "以弱胜强，获得" + score.ToString() + "积分";
                    }
                    else {
                        sMsg = isEnglish ? "Defeating the superior with the inferior. Breaking the opponent's winning streak of " + brokenStreak.ToString() + ". You have earned " + score.ToString() + " points" : "以弱胜强，并打破对方" + brokenStreak.ToString() + "连胜，获得" + score.ToString() + "积分";
                    }
                }
                else
                {
                    if (brokenStreak < 2)
                    {
                        sMsg = isEnglish ? winStreak.ToString() + " consecutive victories. Defeating the superior with the inferior. You have earned " + score.ToString() + " points" : winStreak.ToString() + "连胜，以弱胜强，获得" + score.ToString() + "积分";
                    }
                    else
                    {
                        sMsg = isEnglish ? winStreak.ToString() + " consecutive victories. Defeating the superior with the inferior. Breaking the opponent's winning streak of " + brokenStreak.ToString() + ". You have earned " + score.ToString() + " points" : winStreak.ToString() + "连胜，以弱胜强，并打破对方" + brokenStreak.ToString() + "连胜，获得" + score.ToString() + "积分";
                    }
                }
            }
            ChatInfo chat = new ChatInfo();
            chat.msg = sMsg;
            // Either layer lookup may return null; a missing ChatJy layer only skips the chat
            // entry.
            ChatJyLayer jy = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
            // The timestamp is local time at the moment the packet is decoded.
            chat.dateTime = System.DateTime.Now;
            if (jy != null)
            {
                jy.AddSystemChat(chat);
            }
            // With a Battle layer present, the popup is handed to AddCallbackAtEnd instead of
            // being shown at once. The lambda captures the already chosen sMsg.
            Battle bt = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
            if (bt != null)
            {
                bt.AddCallbackAtEnd(() =>
                {
                    GameBase.Msg(sMsg, null, true);
                });
            }
            else {
                GameBase.Msg(sMsg, null, true);
            }           
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
