/*
 * Handles server replies for home mail and a currency update. Every handler returns at once on a
 * null result; otherwise it reads ActionResult fields, where relevant writes balances and bag
 * counts into the shared Global.GetInstance.Fairyland state, and updates the mail, chat or
 * exchange layer only when that layer is open. Single and bulk reward claims build a localized
 * summary of what was gained and post it as a system chat line; delete-all and bulk claim then
 * request the mail list again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using System.Text;
using UnityEngine;
public class YoujianDec {
    /// <summary>
    /// Rebuilds the mail list from the MailItem array, keeping each mail's id, parsed title and
    /// status.
    /// </summary>
    public static void OnReqHomeMailInfo(ActionResult actionResult) {
        if (actionResult == null) {
            Debug.Log("OnReqHomeMailInfo no info");
            return;
        }

        // Status 0 counts as unread.
        int unreadNum = 0;
        List<MailInfo_Packet> mailInfoPacketList = new List<MailInfo_Packet>();
        foreach (ActionResult subResult in (ActionResult[])actionResult["MailItem"]) {
            MailInfo_Packet mailInfoPacket = new MailInfo_Packet();
            mailInfoPacket.EmailUUID = (string)subResult["EmailUUID"];
            mailInfoPacket.Title = GlobalMethod.ParseServerString((string)subResult["Title"]);
            mailInfoPacket.Status = (int)subResult["Status"];
            mailInfoPacketList.Add(mailInfoPacket);
            if (mailInfoPacket.Status == 0) {
                unreadNum++;
            }
        }

        // OrderBy is stable, so mails sort by ascending Status with status-0 mails first and
        // server order kept within each status.
        mailInfoPacketList = mailInfoPacketList.OrderBy(a => a.Status).ToList();
        YouJianLayer youJianLayer = GameEnvironment.GetInstance.GetSceneLayerController<YouJianLayer>("Mail");
        if (youJianLayer != null) {
            youJianLayer.RefreshMailList(mailInfoPacketList);
        } else {
            // With the mail window closed, a sound and an unread count are shown only when at
            // least one mail has status 0; with it open, the list is just refreshed.
            if (unreadNum > 0) {
                AudioManager.PlayAudio("Sound/Game/xinyoujian", false, null, 0);
                GameBase.Msg($"未读邮件{unreadNum}", $"Unread emails {unreadNum}");
            }
        }
    }

    /// <summary>
    /// Fills a HomeMailContent_Packet for ShowDetail; nothing is built when the window at
    /// NormalLayer/Mail is not found.
    /// </summary>
    public static void OnReqOpenHomeMail(ActionResult actionResult) {
        if (actionResult == null) {
            Debug.Log("OnReqOpenHomeMail no info");
            return;
        }

        // Find returns null when the path is missing, so GetComponent is called only when the path
        // is found.
        YouJianLayer youJianLayer = GameEnvironment.GetInstance.transform.Find("NormalLayer/Mail")?.GetComponent<YouJianLayer>();
        if (youJianLayer != null) {
            string emailUUID = (string)actionResult["EmailUUID"];
            string title = GlobalMethod.ParseServerString((string)actionResult["Title"]);
            DateTime sendDateTime = (DateTime)actionResult["SendDateTime"];
            string content = GlobalMethod.ParseServerString((string)actionResult["Content"]);

            // The same list object is stored in mailContent.itemList below, so the currency
            // entries appended after that still reach ShowDetail.
            List<MailRewardItem_Packet> rewardItemList = new List<MailRewardItem_Packet>();
            foreach (ActionResult subResult in (ActionResult[])actionResult["RewardItem"]) {
                MailRewardItem_Packet rewardItem = new MailRewardItem_Packet();
                rewardItem.itemId = (int)subResult["ItemID"];
                rewardItem.itemNum = (int)subResult["ItemNum"];
                rewardItemList.Add(rewardItem);
            }

            int currency = (int)actionResult["Currency"];
            int ingot = (int)actionResult["Ingot"];
            int diamond = (int)actionResult["Diamond"];
            byte status = (byte)actionResult["Status"];
            int adventureMedal = (int)actionResult["AdventureMedal"];
            HomeMailContent_Packet mailContent = new HomeMailContent_Packet();
            mailContent.itemList = rewardItemList;
            mailContent.EmailUUID = emailUUID;
            mailContent.Title = title;
            mailContent.SendDateTime = sendDateTime;
            mailContent.Content = content;
            mailContent.Currency = currency;
            mailContent.Ingot = ingot;
            mailContent.Diamond = diamond;
            mailContent.Status = status;
            mailContent.adventureMedal = adventureMedal;
            // Currencies become pseudo-items with negative ids (-1 currency, -2 diamond, -3 ingot,
            // -4 adventure medal), appended after the real items and only for positive amounts;
            // e.g. currency 500 and ingot 3 add (-1, 500) then (-3, 3).
            if (currency > 0) {
                MailRewardItem_Packet coinItem = new MailRewardItem_Packet();
                coinItem.itemId = -1;
                coinItem.itemNum = currency;
                rewardItemList.Add(coinItem);
            }

            if (diamond > 0) {
                MailRewardItem_Packet coinItem = new MailRewardItem_Packet();
                coinItem.itemId = -2;
                coinItem.itemNum = diamond;
                rewardItemList.Add(coinItem);
            }

            if (ingot > 0) {
                MailRewardItem_Packet coinItem = new MailRewardItem_Packet();
                coinItem.itemId = -3;
                coinItem.itemNum = ingot;
                rewardItemList.Add(coinItem);
            }

            if (adventureMedal > 0) {
                var item = new MailRewardItem_Packet();
                item.itemId = -4;
                item.itemNum = adventureMedal;
                rewardItemList.Add(item);
            }

            youJianLayer.ShowDetail(mailContent);
        }
    }

    public static void OnDelOneHomeMailInfo(ActionResult actionResult) {
        if (actionResult == null) {
            Debug.Log("OnDelOneHomeMailInfo no info");
            return;
        }
        string emailUUID = (string)actionResult["EmailUUID"];
        // If the mail window is not open, the deletion is not reflected anywhere here.
        YouJianLayer youJianLayer = GameEnvironment.GetInstance.transform.Find("NormalLayer/Mail")?.GetComponent<YouJianLayer>();
        if (youJianLayer != null) {
            youJianLayer.DelOneMail(emailUUID);
        }
    }

    public static void OnDelAllHomeMailInfo(ActionResult actionResult) {
        if (actionResult == null) {
            Debug.Log("OnDelAllHomeMailInfo no info");
            return;
        }
        PlatformAdaptManage.GetInstance.PlayTextSound("删除全部邮件成功", "Successfully deleted all emails");
        // The list is requested again rather than cleared locally.
        YoujianLogicEnc.ReqHomeYoujian();
    }

    /// <summary>
    /// Handles a single-mail claim: updates balances and bag items, tells the mail window, then
    /// posts a summary to chat.
    /// </summary>
    public static void OnGetRewardHomeMail(ActionResult actionResult) {
        if (actionResult == null) {
            Debug.Log("OnGetRewardHomeMail no info");
            return;
        }

        var curChatInfo = new ChatInfo();
        var emailUUID = (string)actionResult["EmailUUID"];
        var currency = (int)actionResult["Currency"];
        var global = Global.GetInstance;
        // The reply carries new totals, so each gain is the total minus the stored value, taken
        // before the assignments below overwrite it; e.g. HomeCoin 1000 and Currency 1200 give
        // 200.
        var deltaCoin = currency - global.Fairyland.HomeCoin;
        var deltaXianshi = (int)actionResult["XianStone"] - global.Fairyland.Xianshi;
        var deltaLingshi = (int)actionResult["LingStone"] - global.Fairyland.Lingshi;
        var deltaAdventureMedal = (int)actionResult["AdventureMedal"] - global.Fairyland.AdventureMedal;
        global.Fairyland.HomeCoin = currency;
        global.Fairyland.Xianshi = (int)actionResult["XianStone"];
        global.Fairyland.Lingshi = (int)actionResult["LingStone"];
        global.Fairyland.AdventureMedal = (int)actionResult["AdventureMedal"];
        ActionResult[] actionResultArray = ((ActionResult[])actionResult["Children_1"]);
        var isEng = PlatformAdaptManage.GetInstance.UseEnglish;
        curChatInfo.msg = isEng ? "You have obtained the following via email: " : "你通过邮件获得了";
        var showSb = new StringBuilder();
        var dunhao = isEng ? ", " : "，";
        // Only positive gains are listed; each piece starts with the separator, which is stripped
        // once at the end.
        if (deltaCoin > 0) {
            showSb.Append(dunhao + deltaCoin.ToString() + (isEng ? " Immortal Coin" : "仙币"));
        }

        if (deltaXianshi > 0) {
            showSb.Append(dunhao + deltaXianshi.ToString() + (isEng ? " Immortal Stone" : "仙石"));
        }

        if (deltaLingshi > 0) {
            showSb.Append(dunhao + deltaLingshi.ToString() + (isEng ? " Spirit Stone" : "灵石"));
        }

        if (deltaAdventureMedal > 0) {
            showSb.Append(dunhao + deltaAdventureMedal.ToString() + (isEng ? " Adventure Medal" : "冒险勋章"));
        }

        // Each child entry updates one bag item from its PropUUID, PropId, FreePropNum and
        // LimitPropNum fields.
        for (int i = 0; i < actionResultArray.Length; i++) {
            Global.GetInstance.Fairyland.SetBagItemNum(actionResultArray[i], "PropUUID", "PropId", "FreePropNum",
                "LimitPropNum");
        }

        var youJianLayer = GameEnvironment.GetInstance.GetSceneLayerController<YouJianLayer>("Mail");
        if (youJianLayer != null) {
            youJianLayer.AfterGetReward(emailUUID);
            // Items are named only when the mail window is open, from its ItemList after
            // AfterGetReward; entries with ids of 0 or below are skipped, as currencies are
            // already listed from the gains above.
            for (int i = 0; i < youJianLayer.ItemList.Count; i++) {
                var item = youJianLayer.ItemList[i];
                if (item.itemId > 0) {
                    var itemName = HomeItemData.GetInstance.GetItemName(item.itemId);
                    showSb.Append(dunhao + item.itemNum.ToString() + (isEng ? " " : "个") + itemName);
                }
            }
        }

        if (showSb.Length > 0) {
            // Drops the leading separator; e.g. ", 200 Immortal Coin, 3 Immortal Stone" becomes
            // "200 Immortal Coin, 3 Immortal Stone".
            showSb.Remove(0, dunhao.Length);
        }

        curChatInfo.msg += showSb.ToString();
        var chatLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        curChatInfo.dateTime = DateTime.Now;
        // The line is posted only when the chat layer is open; balances and bag counts are already
        // updated either way.
        if (chatLayer != null && !string.IsNullOrEmpty(curChatInfo.msg)) {
            chatLayer.AddSystemChat(curChatInfo);
        }
    }

    /// <summary>
    /// Handles claiming several mails at once.
    /// </summary>
    public static void OnGetRewardHomeMail_PLUS(ActionResult actionResult) {
        if (actionResult == null) {
            Debug.Log("OnGetRewardHomeMail_PLUS no info");
            return;
        }

        var curChatInfo = new ChatInfo();
        // Num is the count of mails claimed; 0 shows a message and returns before any state
        // changes.
        var cnt = (int)actionResult["Num"];
        if (cnt == 0) {
            GameBase.Msg("你没有可领取邮件", "You have no emails to claim");
            return;
        }

        var homeInfo = Global.GetInstance.Fairyland;
        var currency = (int)actionResult["Currency"];
        var xianshi = (int)actionResult["XianStone"];
        var lingshi = (int)actionResult["LingStone"];
        var adventureMedal = (int)actionResult["AdventureMedal"];
        // Unlike the single-mail reply, these fields are increments and are added to the stored
        // balances.
        homeInfo.HomeCoin += currency;
        homeInfo.AdventureMedal += adventureMedal;
        homeInfo.Xianshi += xianshi;
        homeInfo.Lingshi += lingshi;
        var isEng = PlatformAdaptManage.GetInstance.UseEnglish;
        curChatInfo.msg = isEng ? "You have obtained the following via email: " : "你通过邮件获得了";
        var dunhao = isEng ? ", " : "，";
        var showSb = new StringBuilder();
        if (currency > 0) {
            showSb.Append(dunhao + currency.ToString() + (isEng ? " Immortal Coin" : "仙币"));
        }

        if (xianshi > 0) {
            showSb.Append(dunhao + xianshi.ToString() + (isEng ? " Immortal Stone" : "仙石"));
        }

        if (lingshi > 0) {
            showSb.Append(dunhao + lingshi.ToString() + (isEng ? " Spirit Stone" : "灵石"));
        }

        if (adventureMedal > 0) {
            showSb.Append(dunhao + adventureMedal.ToString() + (isEng ? " Adventure Medal" : "冒险勋章"));
        }

        var subResults = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < subResults.Length; i++) {
            var propId = (int)subResults[i]["PropId"];
            // The bag count is read before SetBagItemNum so it can be compared with the received
            // amount, FreePropNum plus LimitPropNum.
            var curNum = Global.GetInstance.Fairyland.GetBagItemNum(propId);
            var receiveNum = (int)subResults[i]["FreePropNum"] + (int)subResults[i]["LimitPropNum"];
            var itemName = HomeItemData.GetInstance.GetItemName((int)subResults[i]["PropId"]);
            // An item not yet in the bag is listed in full; otherwise the difference is listed,
            // e.g. 5 held and 8 received shows 3.
            if (curNum == 0) {
                //显示获取全部
                showSb.Append(dunhao + receiveNum.ToString() + (isEng ? " " : "个") + itemName);
            } else {
                //显示差值
                var deltaNum = receiveNum - curNum;
                // This continue also skips the SetBagItemNum call for that entry.
                if (deltaNum <= 0) continue;
                showSb.Append(dunhao + deltaNum.ToString() + (isEng ? " " : "个") + itemName);
            }

            Global.GetInstance.Fairyland.SetBagItemNum(subResults[i], "PropUUID", "PropId", "FreePropNum", "LimitPropNum");
        }

        GameBase.Msg($"成功领取了{cnt}封邮件", $"Successfully claimed {cnt} emails");
        // The mail list is requested again after the claim.
        YoujianLogicEnc.ReqHomeYoujian();
        var chatLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        curChatInfo.dateTime = System.DateTime.Now;
        // Chat text and speech happen only when the chat layer is open; speech reads the message
        // even when nothing was listed, leaving just the opening phrase.
        if (chatLayer != null) {
            if (showSb.Length > 0) {
                showSb.Remove(0, dunhao.Length);
                curChatInfo.msg += showSb;
                chatLayer.AddSystemChat(curChatInfo);
            }

            PlatformAdaptManage.GetInstance.PlayQuqueTextSound(curChatInfo.msg,
                PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT);
        }
    }

    /// <summary>
    /// Applies a partial currency update to the shared home state.
    /// </summary>
    public static void SetResource(ActionResult actionResult) {
        if (actionResult == null) {
            Debug.Log("SetResource no info");
            return;
        }

        var homeInfo = Global.GetInstance.Fairyland;
        // A value of -1 in any field leaves that balance unchanged; e.g. diamond -1 and ingot 30
        // update only Ingot.
        if ((int)actionResult["diamond"] != -1) {
            homeInfo.Diamond = (int)actionResult["diamond"];
        }

        if ((int)actionResult["ingot"] != -1) {
            homeInfo.Ingot = (int)actionResult["ingot"];
        }

        // Bank and bag gold arrive as long and are narrowed to int.
        if ((long)actionResult["bank"] != -1) {
            homeInfo.BankGold = (int)(long)actionResult["bank"];
        }

        if ((long)actionResult["bag_goldcoin"] != -1) {
            homeInfo.Gold = (int)(long)actionResult["bag_goldcoin"];
        }

        // The exchange window, if open, redraws its currency display.
        var layer = GameEnvironment.GetInstance.GetSceneLayerController<ExchangeLayer>("Exchange");
        if (layer != null) {
            layer.UpdateCurrency();
        }
    }

    public static void OnReceiveMsg(ActionResult actionResult) {
        if (actionResult == null) {
            return;
        }

        byte type = (byte)actionResult["MessType"];
        // Only MessType 1 plays the new-mail sound and message; other types are ignored.
        if (type == 1) {
            AudioManager.PlayAudio("Sound/Game/xinyoujian", false, null, 0);
            GameBase.Msg("收到新邮件", "Received new email");
        }
    }
}
