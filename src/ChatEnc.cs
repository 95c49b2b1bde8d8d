/*
 * Builds chat and battle-sharing requests. Message senders put a Comment and a Type byte into an
 * ActionParam and send them on a per-channel message id, most without a reply handler. Role
 * lookups store the requested name and type in static fields before sending. Battle sharing
 * serializes a record with protobuf, gzips it and enforces a size limit, while the two replay
 * viewers first check battle, map and team state and show a message instead of sending when a
 * check fails.
 */
using System;
using System.IO.Compression;
using System.IO;
using ProtoBuf;

public class ChatEnc {
    /// <summary>
    /// 发广播消息
    /// </summary>
    public static void SendBroadMessage(int toUserID, string comment, byte type = 0) {
        ActionParam param = new ActionParam();
        param["UserId"] = toUserID;
        param["Comment"] = comment;
        param["Type"] = type;
    }

    //发送家园私人消息

    public static void SendJyPersonalMessage(int toUserID, string comment, byte type = 0) {
        ActionParam param = new ActionParam();
        param["ToUserID"] = toUserID;
        param["Comment"] = comment;
        param["Type"] = type;
        Global.GetInstance.FairylandNet.Send(2701, ChatDec.OnReqPersonalMessage, param);
    }

    //发送世界消息
    /// <param name="type">
    /// 0:文字
    ///1:表情
    ///2:超链接(uttf8字符串开头是"##"的是超链接, 格式是: "##字段1,字段2,字段3,..." 等号中间不能有空格，客户端自己定义字段的格式)
    ///101:装备  物品(家园属性)
    ///102:装备组合(家园属性)
    ///103:封装(英雄卡，宠物，家园英雄卡，家园英雄骰子，家园庆典专属英雄卡，魔尊殿，匠灵殿，家园三伏辩，斗灵橙器，法宝，圣器，专属神器)
    ///104:星星指(无)
    ///105:特殊强化(无)
    /// </param>
    public static void SendWorldMessage(string comment, byte type = 0) {
        ActionParam param = new ActionParam();
        param["Comment"] = comment;
        param["Type"] = type;
        // Sent with no reply handler, as are the team, faction and nearby messages.
        Global.GetInstance.FairylandNet.Send(2700, null, param);
    }

    public static string reqRoleName;
    public static byte reqRoleType;

    /// <summary>
    /// CrossServer is true exactly when a roleName is given. The name and type go into the static
    /// fields before sending, so a second call before the reply overwrites the first call's values.
    /// </summary>
    public static void ReqRoleInfo(int roleId, string roleName = null, byte type = 0) {
        ActionParam param = new ActionParam();
        param["UserID"] = roleId;
        param["CrossServer"] = roleName != null;
        reqRoleName = roleName;
        reqRoleType = type;
        Global.GetInstance.FairylandNet.Send(2706, ChatDec.OnReqLYJRoleInfo, param);
    }

    /// <summary>
    /// Same lookup with CrossServer false and type 0.
    /// </summary>
    public static void RankRoleInfo(int roleId) {
        ReqRoleInfo(roleId, null);
    }

    //发送团队聊天消息
    public static void SendTeamMessage(string msg, byte type = 0) {
        ActionParam param = new ActionParam();
        param["Comment"] = msg;
        param["Type"] = type;
        Global.GetInstance.FairylandNet.Send(2709, null, param);
    }

    public static void SendFactionMessage(string msg, byte type = 0) {
        ActionParam param = new ActionParam();
        param["Comment"] = msg;
        param["Type"] = type;
        Global.GetInstance.FairylandNet.Send(2714, null, param);
    }

    public static void SendNearbyMessage(string msg, byte type = 0) {
        ActionParam param = new ActionParam();
        param["Comment"] = msg;
        param["Type"] = type;
        Global.GetInstance.FairylandNet.Send(2716, null, param);
    }
    public static void SendLangyaFudibyMessage(string msg, byte type = 0)
    {
        ActionParam param = new ActionParam();
        param["Comment"] = msg;
        param["Type"] = type;
        Global.GetInstance.FairylandNet.SendReplyAsync(2717, null, param);
    }

    public static void ShareBattle(byte channel, GlobalHome.BattleRemItem battleRem) {
        ActionParam param = new ActionParam();
        param["channel"] = channel;

        MemoryStream ms = new MemoryStream();
        Serializer.Serialize(ms, battleRem);
        var data = ms.ToArray();
        using (var memStreamIn = new MemoryStream(data)) {
            var memStreamOutCompress = new MemoryStream();
            memStreamIn.Seek(0, SeekOrigin.Begin);
            memStreamOutCompress.Seek(0, SeekOrigin.Begin);
            // The GZipStream is disposed before ToArray so its final block and footer are written;
            // MemoryStream.ToArray still works after the stream itself is disposed.
            using (memStreamOutCompress)
            using (var gZipStream =
                new GZipStream(memStreamOutCompress, CompressionMode.Compress)) {
                var buffer = new byte[1024];
                int count;
                // Copies in 1024-byte chunks until Read returns 0; the last pass writes zero
                // bytes.
                do {
                    count = memStreamIn.Read(buffer, 0, buffer.Length);
                    gZipStream.Write(buffer, 0, count);
                } while (count > 0);
            }

            data = memStreamOutCompress.ToArray();
        }

        // The limit applies to the compressed size: a record that gzips to 30701 bytes or more is
        // refused with a message and nothing is sent.
        if (data.Length > 30700) {
            GameBase.Msg("战斗数据过大，无法分享", "The battle data is too large to share");
            return;
        }

        param["data"] = data;
        Global.GetInstance.FairylandNet.SendReplyAsync(2718, null, param);
    }

    /// <summary>
    /// Replays a shared battle by id. The checks run in order (already in battle, not on map 255,
    /// in a team without being captain) and the first failure shows its message and returns without
    /// sending.
    /// </summary>
    public static void ViewShareBattle(uint id) {
        if (GameEnvironment.GetInstance.isInBattle) {
            GameBase.Msg(250);
            return;
        }

        if (Global.GetInstance.Fairyland.CurMapId != 255) {
            GameBase.Msg("只能在家园内进行战斗回放", "Can only replay battles within the home");
            return;
        }

        if (Global.GetInstance.Fairyland.IsInTeam && !Global.GetInstance.Fairyland.IsCaptain) {
            GameBase.Msg(186);
            return;
        }

        ActionParam param = new ActionParam();
        param["id"] = id;
        Global.GetInstance.FairylandNet.Send(2719, ChatDec.OnViewShareBattle, param);
    }
    
    /// <summary>
    /// Same checks as ViewShareBattle; the time is sent as DateTime.ToBinary, a 64-bit value that
    /// keeps the DateTime's Kind.
    /// </summary>
    public static void ViewBattleShare(uint id, DateTime time) {
        if (GameEnvironment.GetInstance.isInBattle) {
            GameBase.Msg(250);
            return;
        }

        if (Global.GetInstance.Fairyland.CurMapId != 255) {
            GameBase.Msg("只能在家园内进行战斗回放", "Can only replay battles within the home");
            return;
        }

        if (Global.GetInstance.Fairyland.IsInTeam && !Global.GetInstance.Fairyland.IsCaptain) {
            GameBase.Msg(186);
            return;
        }

        ActionParam param = new ActionParam();
        param["id"] = id;
        param["time"] = time.ToBinary();
        Global.GetInstance.FairylandNet.Send(2720, ChatDec.OnViewBattleShare, param);
    }


    public static void GetBattleShareList() {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(2721, ChatDec.OnGetBattleShareList, param);
    }
}
