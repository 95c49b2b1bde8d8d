/*
 * Sends chess requests over SendReplyAsync with no reply handler: inviting a player, answering an
 * invite with agree packed as byte 1 or 0, moving a piece from (sx, sy) to (dx, dy), and
 * resigning.
 */
using ProtoBuf;

public class ChessEnc {
    /// <summary>
    /// 邀请玩家下棋
    /// </summary>
    public static void InvitePlayer(uint roleId) {
        ActionParam param = new ActionParam();
        param["roleId"] = roleId;
        Global.GetInstance.FairylandNet.SendReplyAsync(1241, null, param);
    }

    /// <summary>
    /// 应答玩家下棋邀请
    /// </summary>
    public static void SelectInviteReply(uint roleId, bool agree) {
        ActionParam param = new ActionParam();
        param["roleId"] = roleId;
        param["agree"] = (byte)(agree ? 1 : 0);
        Global.GetInstance.FairylandNet.SendReplyAsync(1242, null, param);
    }

    /// <summary>
    /// 移动棋子
    /// </summary>
    public static void MoveChess(int sx, int sy, int dx, int dy) {
        // Each coordinate is narrowed to a byte, so values outside 0 to 255 wrap; e.g. 256 is sent
        // as 0.
        ActionParam param = new ActionParam();
        param["sx"] = (byte)sx;
        param["sy"] = (byte)sy;
        param["dx"] = (byte)dx;
        param["dy"] = (byte)dy;
        Global.GetInstance.FairylandNet.SendReplyAsync(1244, null, param);
    }

    /// <summary>
    /// 认输
    /// </summary>
    public static void ApplyLose() {
        Global.GetInstance.FairylandNet.SendReplyAsync(1245);
    }
}
