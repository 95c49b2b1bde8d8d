/*
 * Sends dice-game requests over SendReplyAsync without reply handlers: inviting a player,
 * answering an invite with agree as byte 1 or 0, sending a selected pair n and m, and resigning.
 * Playing against the AI sends nothing.
 */
using ProtoBuf;
using UnityEngine;

public class DiceEnc {
    /// <summary>
    /// 邀请掷骰子AI
    /// </summary>
    public static void InviteAI() {
        // Calls DiceDec.OnStartDice directly with a built result: a localized robot name, TargetId
        // 0, and imRed, n1, n2 and n3 all 0 as bytes.
        DiceDec.OnStartDice(new ActionResult {
            ["TargetName"] = PlatformAdaptManage.GetInstance.UseEnglish ? "Dopey robot" : "傻傻的机器人",
            ["TargetId"] = 0, ["imRed"] = (byte)0, ["n1"] = (byte)0, ["n2"] = (byte)0, ["n3"] = (byte)0
        });
    }

    /// <summary>
    /// 邀请掷骰子
    /// </summary>
    public static void InvitePlayer(uint roleId) {
        ActionParam param = new ActionParam();
        param["roleId"] = roleId;
        Global.GetInstance.FairylandNet.SendReplyAsync(1261, null, param);
    }

    /// <summary>
    /// 应答掷骰子邀请
    /// </summary>
    public static void SelectInviteReply(uint roleId, bool agree) {
        ActionParam param = new ActionParam();
        param["roleId"] = roleId;
        param["agree"] = (byte)(agree ? 1 : 0);
        Global.GetInstance.FairylandNet.SendReplyAsync(1262, null, param);
    }

    public static void SendSelect(byte n, byte m) {
        ActionParam param = new ActionParam();
        param["n"] = n;
        param["m"] = m;
        Global.GetInstance.FairylandNet.SendReplyAsync(1264, null, param);
    }

    /// <summary>
    /// 认输
    /// </summary>
    public static void ApplyLose() {
        Global.GetInstance.FairylandNet.SendReplyAsync(1265);
    }
}
