/*
 * Decodes incoming chat and social replies into ChatInfo records and routes them to the chat
 * layer, speech bubbles, the profile screen or battle replays. Most handlers return on a null
 * reply, fetch the ChatJy layer and fill a ChatInfo from the reply fields. They fall back to the
 * current UTC+8 time when the timestamp does not parse, apply special handling for some message
 * kinds, and pass the record to a channel-specific Add method. Messages are dropped when the
 * ChatJy layer is not loaded; LangyaFudi chat is the exception, because it is also stored in
 * Fairyland.langyaFudiChatList. The replay handlers check battle, map and team state before
 * deserializing a protobuf battle record.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class ChatDec {
	/// <summary>
	/// Each broadcast entry goes to the chat layer one by one. No time field is read, so every
	/// entry gets the receive time as UTC+8.
	/// </summary>
	public static void OnReceiveBroadMessage(ActionResult actionResult)
	{
        if (actionResult == null)
        {
            Debug.Log("OnReceiveBroadMessage no info");
            return;
        }

        ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        ActionResult[] infoList = (ActionResult[])actionResult["MsgList"];
        foreach (ActionResult info in infoList)
        {

            ChatInfo chatInfo = new ChatInfo();
            string str_Message = (string)info["Message"];
            // A '★' separates language variants: English mode takes the last part and other modes
            // take the first. "A★B" becomes "B" in English mode and "A" otherwise; a message
            // without '★' is used whole.
            if (str_Message.IndexOf('★') >= 0)
            {
                var msgs = str_Message.Split('★');
                if (PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    str_Message = msgs[msgs.Length - 1];
                }
                else
                {
                    str_Message = msgs[0];
                }
            }
            // Both the message and the sender name go through ParseServerString before display.
            chatInfo.msg = GlobalMethod.ParseServerString(str_Message); 
            chatInfo.dateTime = DateTime.UtcNow.AddHours(8);
            chatInfo.senderId = (int)info["UserID"];
            chatInfo.senderName = GlobalMethod.ParseServerString((string)info["Name"]);
            chatInfo.faceId =(ushort)info["Icon"];
            chatInfo.type = (byte)info["Type"];

            if (chatJyLayer != null)
                chatJyLayer.AddBroadcastChat(chatInfo);
        }

    }

    /// <summary>
    /// On a successful send reply this only plays the outgoing private-message sound.
    /// </summary>
    public static void OnReqPersonalMessage(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        AudioManager.PlayAudio("Sound/Game/siliaofachu", false);
    }

    /// <summary>
    /// A live private message, added only when the chat layer is loaded.
    /// </summary>
    public static void OnGetJyPersonalMessage(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        if (chatJyLayer != null)
        {

            ChatInfo chatInfo = new ChatInfo();
            chatInfo.msg = (string)actionResult["Comment"];
            // When parsing fails, TryParse leaves DateTime.MinValue (year 1). The next check
            // replaces that with the current UTC time plus eight hours.
            DateTime.TryParse((string)actionResult["time"], out chatInfo.dateTime);
            if (chatInfo.dateTime.Year == 1)
                chatInfo.dateTime = DateTime.UtcNow.AddHours(8);
            chatInfo.senderId = (int)actionResult["FromUserID"];
            chatInfo.senderName = (string)actionResult["NickName"];
            // FaceId is read as a short and then reinterpreted as ushort, so -1 would become
            // 65535.
            chatInfo.faceId = (ushort)(short)actionResult["FaceId"];
            chatInfo.type = (byte)actionResult["Type"];

            chatJyLayer.AddPrivateChat(chatInfo);
        }
    }

    /// <summary>
    /// Offline private messages are collected first and sorted, so they reach the chat layer oldest
    /// first.
    /// </summary>
    public static void OnGetJyPersonalMessageOffLine(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        if (chatJyLayer != null)
        {
            ActionResult[] infoList = (ActionResult[])actionResult["ChatInfo"];
            if (infoList.Length > 0)
            {
                List<ChatInfo> listChatTemp = new List<ChatInfo>();
                foreach (ActionResult info in infoList)
                {
                    ChatInfo chatInfo = new ChatInfo();
                    chatInfo.msg = (string)info["Comment"];
                    DateTime.TryParse((string)info["time"], out chatInfo.dateTime);

                    if (chatInfo.dateTime.Year == 1)
                        chatInfo.dateTime = DateTime.UtcNow.AddHours(8);
                    chatInfo.senderId = (int)info["FromUserID"];
                    chatInfo.senderName = (string)info["NickName"];
                    chatInfo.faceId = (ushort)(short)info["FaceId"];
                    chatInfo.type = (byte)info["Type"];
                    listChatTemp.Add(chatInfo);
                }
                // Sorts ascending by time and is stable, so messages with equal timestamps keep
                // their server order.
                listChatTemp = listChatTemp.OrderBy(x => x.dateTime).ToList();
                foreach (ChatInfo chatInfo in listChatTemp)
                {
                    chatJyLayer.AddPrivateChat(chatInfo);
                }
            }
        }
        // Runs whether or not the chat layer is loaded and whether or not any offline messages
        // arrived; only a null reply skips it.
        UserloginDec.CallBackMessageAction();
    }
    /// <summary>
    /// Rewrites an interaction message of the form "id:target" into localized text. The template
    /// for id gets %s replaced by the sender and %t replaced by the target. For example, sender
    /// "Ann" and msg "12:Bob" give template 12 with %s set to Ann and %t set to Bob. A message
    /// without ':' is left unchanged.
    /// </summary>
    static private void HandleHudong(string sender, ref string msg)
    {
        int index = msg.IndexOf(":");
        if (index < 0)
            return;

        UInt16 id = 0;
        // A non-numeric prefix leaves id at 0, so template 0 is used.
        UInt16.TryParse(msg.Substring(0, index), out id);

        string name = msg.Substring(index + 1, msg.Length - index - 1);

        msg = LanguageData.GetInstance.GetHudong(id).Replace("%s", sender).Replace("%t", name);
    }

    /// <summary>
    /// World-channel batch. Entries whose raw type is above 99 are routed to map chat one at a
    /// time. All the others are collected and handed to the world channel in one call.
    /// </summary>
    public static void OnReceiveWorldMessage(ActionResult actionResult)
	{
        if (actionResult == null)
        {
            Debug.Log("OnReceiveWorldMessage no info");
            return;
        }
        ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        if (chatJyLayer != null)
        {
            ActionResult[] infoList = (ActionResult[])actionResult["ContentList"];
            List<ChatInfo> listChatTemp = new List<ChatInfo>();
            foreach (ActionResult info in infoList)
            {
                

                ChatInfo chatInfo = new ChatInfo();
                // These fields go through Convert rather than direct casts, so any convertible
                // value type in the reply is accepted.
                chatInfo.msg = Convert.ToString(info["Message"]);
                DateTime.TryParse((string)info["time"], out chatInfo.dateTime);
                if (chatInfo.dateTime.Year == 1)
                    chatInfo.dateTime = DateTime.UtcNow.AddHours(8);
                chatInfo.senderId = Convert.ToInt32(info["RoleID"]);
                chatInfo.senderName = Convert.ToString(info["Name"]);
                chatInfo.faceId = Convert.ToUInt16(info["Icon"]);
                byte type = (byte)info["Type"];
                // Types from 100 upward are stored without the 100 offset: for example, raw type
                // 103 is stored as 3 and later sent to map chat.
                if (type > 99)
                    chatInfo.type = (byte)(type - 100);
                else
                    chatInfo.type = type;

                if (chatInfo.bIsHudong)
                    HandleHudong(chatInfo.senderName, ref chatInfo.msg);

                if (chatInfo.bIsRedPaper || chatInfo.bIsChatHongbao)
                {
                    AudioManager.PlayAudio("Sound/Game/Hongbao", false);
                }
                // ParseServerString is applied only when the sender id is 0 with type 0, or when
                // the entry is a team message.
                if ((chatInfo.senderId == 0 && chatInfo.type == 0) || chatInfo.bIsTeam)
                {
                    chatInfo.senderName = GlobalMethod.ParseServerString(chatInfo.senderName);
                    chatInfo.msg = GlobalMethod.ParseServerString(chatInfo.msg);
                }
                // The decision uses the raw type, not the reduced chatInfo.type, so 103 goes to
                // map chat even though the stored type is 3.
                if (type > 99)
                {
                    chatJyLayer.AddMapChat(chatInfo);
                }
                else
                {
                    listChatTemp.Add(chatInfo);
                }
            }
            // Called even when every entry went to map chat, in which case the list is empty.
            chatJyLayer.AddWorldChat(listChatTemp);
        }
    }

    public static void OnReqSendVoice(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        Debug.Log("语音消息发送成功");
    }

    public static void OnReqGetVoice(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnReqGetVoice no info");
            return;
        }
        string id = (string)actionResult["FromUserID"];
        string comment = (string)actionResult["comment"];
        string time = (string)actionResult["time"];
    }

    /// <summary>
    /// Opens the PlayerInfoJy screen for the requested role. An empty name leads to a reduced
    /// screen; otherwise every profile field is read and passed on.
    /// </summary>
    public static void OnReqLYJRoleInfo(ActionResult actionResult)
	{
        if (actionResult == null)
        {
            Debug.Log("OnReqLYJRoleInfo no info");
            return;
        }

        int roleId = (int)actionResult["UserID"];
        string name = (string)actionResult["NickName"];
        // With an empty nickname, only the role id and the name cached in ChatEnc.reqRoleName are
        // shown.
        if (name == string.Empty)
        {
            GameEnvironment.GetInstance.LoadScene("PlayerInfoJy", false, false, (GameObject uiLayer) =>
            {
                uiLayer.GetComponent<UserDetailJyLayer>().InitInfo(roleId, ChatEnc.reqRoleName);
                // The cached name is cleared inside the load callback, after InitInfo has read it,
                // so it is used for this one screen only.
                ChatEnc.reqRoleName = null;
            });
            return;
        }        
        byte level = (byte)(int)actionResult["RoleLv"];
        byte team = (byte)actionResult["Team"];
        byte faceId = (byte)(int)actionResult["ModelId"];
        string faction = (string)actionResult["FactionName"];
        if (string.IsNullOrEmpty(faction))
        {
            // An empty or null faction name is replaced by localized description 1407.
            faction = LanguageData.GetInstance.GetDes(1407);
        }
        // TitleId is read as a byte and widened to short.
        short titleId = (byte)actionResult["TitleId"];
        byte upLv = 0;
        // MeritsUpLv is read only when IsFly is set; otherwise upLv stays 0.
        if (GameEnvironment.GetInstance.IsFly)
        {
            upLv = (byte)actionResult["MeritsUpLv"];
        }
        byte forbid = (byte)actionResult["Forbid"];
        string strSpouseName = (string)actionResult["SpouseName"];
        byte byteMarryTitleStyle = (byte)actionResult["MarryTitleStyle"];
        int honey = (int)actionResult["Honey"];
        string strTeacherPupilTitle = GlobalMethod.ParseServerString((string)actionResult["TeacherPupilTitle"]);
        string strJieyiTitle = GlobalMethod.ParseServerString((string)actionResult["JieyiTitle"]);
        GameEnvironment.GetInstance.LoadScene("PlayerInfoJy", false, false, (GameObject uiLayer) => {
            uiLayer.GetComponent<UserDetailJyLayer>().InitInfo(roleId, name, level, upLv, faceId, faction, team, false, forbid, titleId, strSpouseName, byteMarryTitleStyle, honey, strTeacherPupilTitle, strJieyiTitle);
        });
    }

    /// <summary>
    /// A team message is added to the team channel. It is also shown as a bubble above the sender
    /// when that sender's player object is known and active.
    /// </summary>
    public static void OnReceiveTeamMessage(ActionResult actionResult)
	{
        if (actionResult == null)
        {
            Debug.Log("OnReceiveTeamMessage no info");
            return;
        }
        ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        if (chatJyLayer != null)
        {
            ChatInfo chatInfo = new ChatInfo();
            chatInfo.msg = (string)actionResult["Comment"];
            DateTime.TryParse((string)actionResult["Time"], out chatInfo.dateTime);
            if (chatInfo.dateTime.Year == 1)
                chatInfo.dateTime = DateTime.UtcNow.AddHours(8);
            chatInfo.senderId = (int)actionResult["FromUserID"];
            chatInfo.senderName = (string)actionResult["NickName"];
            chatInfo.faceId = (ushort)(int)actionResult["FaceId"];
            chatInfo.type = (byte)actionResult["Type"];
            if (chatInfo.bIsHudong)
                HandleHudong(chatInfo.senderName, ref chatInfo.msg);
            if (chatInfo.senderId == 0 && chatInfo.type == 0)
            {
                chatInfo.senderName = GlobalMethod.ParseServerString(chatInfo.senderName);
                chatInfo.msg = GlobalMethod.ParseServerString(chatInfo.msg);
            }

            chatJyLayer.AddTeamChat(chatInfo);

            Transform player = null;
            // Senders not in playerList, or whose object is inactive, get no bubble; the chat
            // entry is still added.
            if (Global.GetInstance.Fairyland.playerList.TryGetValue(chatInfo.senderId, out player))
            {
                if (player != null && player.gameObject.activeInHierarchy)
                {
                    if (chatInfo.bIsVoice)
                    {
                        // Voice messages show ")))" instead of their content.
                        player.GetComponent<OtherPlayer>().ShowChat(")))");
                    }
                    else
                    {
                        player.GetComponent<OtherPlayer>().ShowChat(chatInfo.msg);
                    }
                }
            }
        }
    }

    /// <summary>
    /// For faction chat, ParseServerString is also applied to chat red packets, not only to
    /// messages with sender id 0 and type 0.
    /// </summary>
    public static void OnGetJyFactionMessage(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        if (chatJyLayer != null)
        {
            ChatInfo chatInfo = new ChatInfo();
            chatInfo.msg = (string)actionResult["Comment"];
            DateTime.TryParse((string)actionResult["time"], out chatInfo.dateTime);
            if (chatInfo.dateTime.Year == 1)
                chatInfo.dateTime = DateTime.UtcNow.AddHours(8);
            chatInfo.senderId = (int)actionResult["FromUserID"];
            chatInfo.senderName = (string)actionResult["NickName"];
            chatInfo.faceId = (ushort)(short)actionResult["FaceId"];
            chatInfo.type = (byte)actionResult["Type"];
            if (chatInfo.bIsHudong)
                HandleHudong(chatInfo.senderName, ref chatInfo.msg);
            if (chatInfo.bIsRedPaper || chatInfo.bIsChatHongbao)
            {
                AudioManager.PlayAudio("Sound/Game/Hongbao", false);
            }
            if ((chatInfo.senderId == 0 && chatInfo.type == 0) || chatInfo.bIsChatHongbao)
            {
                chatInfo.senderName = GlobalMethod.ParseServerString(chatInfo.senderName);
                chatInfo.msg = GlobalMethod.ParseServerString(chatInfo.msg);
            }
            chatJyLayer.AddFactionChat(chatInfo);
        }
    }

    /// <summary>
    /// Nearby messages go to map chat without interaction rewriting or text parsing.
    /// </summary>
    public static void OnGetJyNearbyMessage(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        if (chatJyLayer != null)
        {
            ChatInfo chatInfo = new ChatInfo();
            chatInfo.msg = (string)actionResult["Comment"];
            DateTime.TryParse((string)actionResult["time"], out chatInfo.dateTime);
            if (chatInfo.dateTime.Year == 1)
                chatInfo.dateTime = DateTime.UtcNow.AddHours(8);
            chatInfo.senderId = (int)actionResult["FromUserID"];
            chatInfo.senderName = (string)actionResult["NickName"];
            chatInfo.faceId = (ushort)(short)actionResult["FaceId"];
            chatInfo.type = (byte)actionResult["Type"];

            chatJyLayer.AddMapChat(chatInfo);
        }
    }

    /// <summary>
    /// Unlike the other channels, LangyaFudi chat is handled whether or not the ChatJy layer is
    /// loaded: it is stored on Fairyland, shown as a bubble, and then the LangyaFudi layer is
    /// refreshed.
    /// </summary>
    public static void OnReceiveLangyaFudiMessage(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnReceiveLangyaFudiMessage no info");
            return;
        }

        ChatInfo chatInfo = new ChatInfo();
        chatInfo.msg = (string)actionResult["Comment"];
        // Time arrives as a DateTime binary value, so FromBinary is used instead of string
        // parsing.
        chatInfo.dateTime = DateTime.FromBinary((long)actionResult["Time"]);
        if (chatInfo.dateTime.Year == 1)
            chatInfo.dateTime = DateTime.UtcNow.AddHours(8);
        chatInfo.senderId = (int)actionResult["FromUserID"];
        chatInfo.senderName = (string)actionResult["NickName"];
        chatInfo.faceId = (ushort)(short)actionResult["FaceId"];
        chatInfo.type = (byte)actionResult["Type"];

        if (chatInfo.bIsVoice)
        {
            AudioManager.PlayAudio("Sound/Game/youxixiaoxi", false);
            // For voice messages the message text is passed to VoiceDownloadRecord.
            GameEnvironment.GetInstance.VoiceDownloadRecord(chatInfo.msg);
        }

        if (Global.GetInstance.Fairyland.langyaFudiChatList != null)
        {
            // New messages are inserted at the front, so the list runs newest first; nothing is
            // stored when the list is null.
            Global.GetInstance.Fairyland.langyaFudiChatList.Insert(0, chatInfo);
        }
        Transform player = null;
        if (Global.GetInstance.Fairyland.playerList.TryGetValue(chatInfo.senderId, out player))
        {
            if (player != null && player.gameObject.activeInHierarchy)
            {
                if (chatInfo.bIsVoice)
                {
                    player.GetComponent<OtherPlayer>().ShowChat(")))");
                }
                else
                {
                    player.GetComponent<OtherPlayer>().ShowChat(chatInfo.msg);
                }
            }
        }

        LangyaFudiLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<LangyaFudiLayer>("LangyaFudi");
        if (layer != null)
        {
            // The refresh takes no arguments; the layer is called only after the message has been
            // added to the shared list.
            layer.AddLangyaFudiChat();
        }
    }

    /// <summary>
    /// Before replaying a shared battle record, three guards are checked in order: not already in a
    /// battle, on map 255 (the message says replays are only allowed within the home), and either
    /// not in a team or team captain. The first failing guard shows its message and stops.
    /// </summary>
    public static void OnViewShareBattle(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        if(GameEnvironment.GetInstance.isInBattle)
        {
            GameBase.Msg(250);
            return;
        }
        if(Global.GetInstance.Fairyland.CurMapId!=255)
        {
            GameBase.Msg("只能在家园内进行战斗回放","Can only replay battles within the home");
            return;
        }
        if(Global.GetInstance.Fairyland.IsInTeam&&!Global.GetInstance.Fairyland.IsCaptain)
        {
            GameBase.Msg(186);
            return;
        }
        byte[] battleBlob = (byte[])actionResult["data"];
        // The data field holds a protobuf-serialized BattleRemItem whose start pack and round
        // packs drive the replay.
        GlobalHome.BattleRemItem battleRem = ProtoBuf.Serializer.Deserialize<GlobalHome.BattleRemItem>(new System.IO.MemoryStream(battleBlob));
        GameEnvironment.GetInstance.LoadBattle((Battle battleLayer) => {
            battleLayer.Replay(battleRem.startPack, battleRem.roundPackList, 1);
        });
    }
    /// <summary>
    /// Same guards and replay as OnViewShareBattle. In addition, once the battle has loaded, it
    /// closes the BattleRem and BattleShareRem layers.
    /// </summary>
    public static void OnViewBattleShare(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        if (GameEnvironment.GetInstance.isInBattle)
        {
            GameBase.Msg(250);
            return;
        }
        if (Global.GetInstance.Fairyland.CurMapId != 255)
        {
            GameBase.Msg("只能在家园内进行战斗回放", "Can only replay battles within the home");
            return;
        }
        if (Global.GetInstance.Fairyland.IsInTeam && !Global.GetInstance.Fairyland.IsCaptain)
        {
            GameBase.Msg(186);
            return;
        }
        byte[] battleBlob = (byte[])actionResult["data"];
        GlobalHome.BattleRemItem battleRem = ProtoBuf.Serializer.Deserialize<GlobalHome.BattleRemItem>(new System.IO.MemoryStream(battleBlob));
        GameEnvironment.GetInstance.LoadBattle((Battle battleLayer) => {
            battleLayer.Replay(battleRem.startPack, battleRem.roundPackList, 1);
            // These layers are looked up and destroyed inside the load callback, after Replay has
            // been called.
            BattleRemLayer battleResultLayer = GameEnvironment.GetInstance.GetSceneLayerController<BattleRemLayer>("BattleRem");
            if (battleResultLayer != null)
                UnityEngine.Object.Destroy(battleResultLayer.gameObject);
            BattleShareRemLayer battleShareRemLayer = GameEnvironment.GetInstance.GetSceneLayerController<BattleShareRemLayer>("BattleShareRem");
            if (battleShareRemLayer != null)
                UnityEngine.Object.Destroy(battleShareRemLayer.gameObject);
        });
    }

    public static void OnGetBattleShareList(ActionResult actionResult)
    {
        // A failed request (null result) returns quietly.
        if (actionResult == null)
        {
            return;
        }
        ActionResult[] battleRems = (ActionResult[])actionResult["data"];
        // An empty record list shows a notice instead of opening the screen.
        if (battleRems.Length == 0)
        {
            GameBase.Msg("暂无战斗记录", "No battle records available at the moment");
            return;
        }
        // The raw record array is handed to the screen unchanged; each entry is decoded there.
        GameEnvironment.GetInstance.LoadScene("BattleShareRem", false, false, (GameObject uiLayer) => {
            uiLayer.GetComponent<BattleShareRemLayer>().SetData(battleRems);
        });
    }
}
