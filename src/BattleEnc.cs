/// <summary>
/// Sends battle messages, all over SendReplyAsync: start, watching and leaving a watched battle,
/// per-round commands, pull-back, pause, logout and heartbeat. Round commands pack the player and
/// pet actions into one CMD byte and turn each target position into a camp-and-slot byte through
/// GetCampPos, which reads the open Battle scene layer.
/// </summary>
public class BattleEnc {
    /// <summary>
    /// 观看战斗
    /// </summary>
    public static void BattleLook(int roleId) {
        ActionParam param = new ActionParam();
        param["WitnessUserId"] = roleId;
        Global.GetInstance.FairylandNet.SendReplyAsync(2103, BattleDec.OnBattleStart, param);
        // The watching flag is set right after sending, without waiting for the reply.
        Global.GetInstance.Fairyland.isLookBattle = true;
    }

    /// <summary>
    /// 退出观看战斗
    /// </summary>
    public static void BattleQuitLook() {
        Global.GetInstance.FairylandNet.SendReplyAsync(2104);
    }

    public static void BattleStart() {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.SendReplyAsync(2100, BattleDec.OnBattleStart, param);
    }

    /// <summary>
    /// 战斗回合命令 2101
    /// </summary>
    /// <param name="destPosId">目标位置ID</param>
    public static void BattleRound(string uuid
        , byte cmd
        , string param
        , ushort destPosId
        , byte petCmd
        , int petParam
        , ushort petDestPosId
    ) {
        ActionParam actionParam = new ActionParam();
        actionParam["BattleUUID"] = uuid;
        // The low three bits hold cmd and the higher bits hold petCmd; e.g. petCmd 2 and cmd 1
        // give 2<<3|1 = 17, and a cmd above 7 would spill into the pet bits.
        actionParam["CMD"] = (byte)(petCmd << 3 | cmd);      // (决策, 攻击)
        actionParam["Param"] = param;
        actionParam["battlePosCamp"] = GetCampPos(destPosId);
        actionParam["PetParam"] = petParam;
        actionParam["PetBattlePosCamp"] = GetCampPos(petDestPosId);

        Global.GetInstance.FairylandNet.SendReplyAsync(2101, BattleDec.OnBattleRound, actionParam);
    }

    public static byte GetCampPos(ushort posId) {
        Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
        // Without an open Battle layer every target encodes as 0.
        if (battle == null) return 0;

        // Positions below 12 and from 12 up lie on different sides; when the target and myPos fall
        // on different sides the camp is flipped in its low two bits, e.g. myCamp 1, myPos 3,
        // posId 15 give camp 2, slot 3 and result 2<<4|3 = 35.
        byte camp = (posId < 12) ^ (battle.myPos < 12) ? (byte)(~battle.myCamp & 3) : battle.myCamp;
        byte pos = posId < 12 ? (byte)posId : (byte)(posId - 12);
        return (byte)(camp << 4 | pos);
    }

    public static bool IsPullbackIntoBattle;

    /// <summary>
    /// 拉回战斗
    /// </summary>
    public static void PullbackIntoBattle() {
        Global.GetInstance.FairylandNet.SendReplyAsync(2102);    /*MsgID_BATTLE_ONE_PLAYER_AUTO_Q*/
    }

    public static void ApplicationPause(bool pause) {
        ActionParam actionParam = new ActionParam();
        actionParam["pause"] = (byte)(pause ? 1 : 0);
        Global.GetInstance.FairylandNet.SendReplyAsync(2106, null, actionParam);
    }

    /// <summary>
    /// 战斗准备时掉线
    /// </summary>
    public static void LogOut() {
        Global.GetInstance.FairylandNet.SendReplyAsync(2107, null, null);
    }

    /// <summary>
    /// 战斗心跳
    /// </summary>
    public static void BattleHeartBeat() {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.SendReplyAsync(2109, null, actionParam);
    }
}
