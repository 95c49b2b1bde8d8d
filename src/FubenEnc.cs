/*
 * Sends instance-entry, NPC-click and NPC-option requests. The instance methods read FubenId and
 * FubenUUId from Global.GetInstance.Fairyland, so those must be set before AgreeEnterFuben,
 * RefuseEnterFuben or EnterFuben runs. SelectFuben, AgreeEnterFuben and RefuseEnterFuben also
 * clear FubenReLogin before sending. ClickNpc and SlectOption attach Cert and a checkKey chosen by
 * NPC id range from Fairyland.CheckList. SendGameResult and SendAction both route through
 * SlectOption.
 */
using Protocol;
using UnityEngine;

public class FubenEnc
{
    public static void SelectFuben(short fubenId)
    {
        // Cleared before the team map change is sent, the same way as in the accept and refuse
        // methods below.
        Global.GetInstance.Fairyland.FubenReLogin = false;
        ActionParam actionParam = new ActionParam();
        actionParam["MapId"] = (int)fubenId;
        // The short map id is widened to int for MapId, and no reply handler is given.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.TeamChangeMap, null, actionParam, true);
    }

    public static void AgreeEnterFuben()
    {
        Global.GetInstance.Fairyland.FubenReLogin = false;
        ActionParam actionParam = new ActionParam();
        actionParam["MapID"] = (int)Global.GetInstance.Fairyland.FubenId;
        actionParam["MapUUID"] = Global.GetInstance.Fairyland.FubenUUId;
        // Accepting sends Ack 2 and refusing sends Ack 1, both for the same stored map id and
        // UUID.
        actionParam["Ack"] = (byte)2;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.TeamAckChangeMap, null, actionParam, true);
    }

    public static void RefuseEnterFuben()
    {
        Global.GetInstance.Fairyland.FubenReLogin = false;
        ActionParam actionParam = new ActionParam();
        actionParam["MapID"] = (int)Global.GetInstance.Fairyland.FubenId;
        actionParam["MapUUID"] = Global.GetInstance.Fairyland.FubenUUId;
        actionParam["Ack"] = (byte)1;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.TeamAckChangeMap, null, actionParam, true);
    }

    /// <summary>
    /// 进入副本
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public static void EnterFuben(int x, int y)
    {
        //仙魔幻境结束用
        MyWorldLayer.GetInstance.DeleteFenXianTts();

        ActionParam actionParam = new ActionParam();
        // The local named roleId holds the stored FubenId, which is sent as MapId.
        var roleId = Global.GetInstance.Fairyland.FubenId;
        // Integer coordinates are scaled by 10000, so 12 goes out as 120000. teamGroup reuses the
        // stored FubenUUId.
        actionParam["X"] = x * 10000;
        actionParam["Y"] = y * 10000;
        actionParam["vdir"] = (short)0;
        actionParam["teamGroup"] = Global.GetInstance.Fairyland.FubenUUId;
        actionParam["MapId"] = (int)roleId;
        actionParam["key"] = 0;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.Move, null, actionParam, true);

    }

    public static void ClickNpc(string name, int x, int y, short npcId)
    {
        ActionParam actionParam = new ActionParam();
        // ClickNpc sends x and y unscaled, unlike SlectOption and EnterFuben, which multiply by
        // 10000.
        actionParam["X"] = x;
        actionParam["Y"] = y;
        actionParam["NPCId"] = npcId;
        actionParam["Cert"] = Global.GetInstance.Cert;
        // NPC ids 2001 to 2080 use CheckList entry 1. Ids 2501 to 2640 use the entry at CurMapId +
        // 100 (map 5 gives key 105) and send no checkKey if that key is absent. All other ids send
        // checkKey 0.
        if (npcId > 2000 && npcId < 2081)
        {
            actionParam["checkKey"] = (short)Global.GetInstance.Fairyland.CheckList[(byte)1];
        }
        else if (npcId > 2500 && npcId < 2641)
        {
            if (Global.GetInstance.Fairyland.CheckList.ContainsKey((byte)(Global.GetInstance.Fairyland.CurMapId + 100)))
                actionParam["checkKey"] = (short)Global.GetInstance.Fairyland.CheckList[(byte)(Global.GetInstance.Fairyland.CurMapId + 100)];
        }
        else
        {
            actionParam["checkKey"] = (short)0;
        }
        Global.GetInstance.FairylandNet.SendReplyAsync((int)eNetCmd.GetNPCList, null, actionParam);
    }

    public static void SlectOption(short npcId, ushort cmd)
    {
        ActionParam actionParam = new ActionParam();
        // The position is scaled before the int cast, so fractions are kept.
        actionParam["X"] = (int)(RoleController.GetInstance.PosX * 10000f);
        actionParam["Y"] = (int)(RoleController.GetInstance.PosY * 10000f);
        actionParam["NPCId"] = npcId;
        // cmd is cast from ushort to short. In the default unchecked context, values above 32767
        // wrap negative, so 0x9000 is sent as -28672.
        actionParam["Cmd"] = (short)cmd;
        actionParam["Cert"] = Global.GetInstance.Cert;
        if (npcId > 2000 && npcId < 2081)
        {
            actionParam["checkKey"] = (short)Global.GetInstance.Fairyland.CheckList[(byte)1];
        }
        else if (npcId > 2500 && npcId < 2641)
        {
            if (Global.GetInstance.Fairyland.CheckList.ContainsKey((byte)(Global.GetInstance.Fairyland.CurMapId + 100)))
                actionParam["checkKey"] = (short)Global.GetInstance.Fairyland.CheckList[(byte)(Global.GetInstance.Fairyland.CurMapId + 100)];
        }
        else
        {
            actionParam["checkKey"] = (short)0;
        }
        Global.GetInstance.FairylandNet.SendReplyAsync((int)eNetCmd.FubenSelectOption, null, actionParam);


    }

    public static void SendGameResult(ushort gameId, bool isWin)
    {
        // NPC选项
        if (isWin)
        {
            // A win sets bit 0x1000 on the game id, so game 5 goes to NPC 30001 as 0x1005 (4101)
            // and a loss as plain 5. A gameId that already has that bit set produces the same cmd
            // either way.
            SlectOption(30001, (ushort)(0x1000 | gameId));
        }
        else
        {
            SlectOption(30001, gameId);
        }
    }

    public static void SendAction(ushort npcId, ushort action)
    {
        // npcId is narrowed to short first, so ids above 32767 arrive negative and fall outside
        // both checkKey ranges.
        SlectOption((short) npcId, action);
    }

}
