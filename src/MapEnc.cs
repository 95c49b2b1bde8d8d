/*
 * Builds and sends the client's map requests: entering or re-entering a world map, listing and
 * switching map lines, activity maps, NPC events and option choices, player collision, teleports
 * and appearance changes. Most methods fill a new ActionParam keyed by field name and pass it to
 * Global.GetInstance.FairylandNet. They use either Send, with a MapDec handler or null, or
 * SendReplyAsync with a null handler. Positions go out as fixed-point integers: the float
 * coordinate is multiplied by 10000 and truncated toward zero, so 12.34567 becomes 123456. The NPC
 * calls read their position from RoleController and their Cert from Global, and EnterWorldMap,
 * ReEnterWorldMap and EnterDuoQi call SynEntityMgr.Confirm(false) before building their request.
 */
using System.Linq;
using Debug = UnityEngine.Debug;
public class MapEnc
{
    //点击进入新地图
    public static void EnterWorldMap(byte mapId, float x, float y)
    {
        // Confirm runs before the request is sent, so it happens before the map change is
        // answered. ReEnterWorldMap and EnterDuoQi follow the same order.
        SynEntityMgr.Confirm(false);

        ActionParam param = new ActionParam();
        // X and Y are unsigned here, while the NPC and line calls send int; a coordinate of 3.5
        // goes out as 35000.
        param["X"] = (uint)(x * 10000f);
        param["Y"] = (uint)(y * 10000f);
        param["VDir"] = (short)0;
        param["MapId"] = mapId;
        // ReEnterWorldMap uses the same command and payload; only the handler differs
        // (OnEnterWorldMap here, OnReEnterWorldMap there).
        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.CS_CMD_ENTERWORLDMAP,
            MapDec.OnEnterWorldMap,
            param);
    }
    //点击重新进入当前服务器地图(同一个地图 变换地图的ID)
    public static void ReEnterWorldMap(byte mapId,float x,float y)
    {
        SynEntityMgr.Confirm(false);
        ActionParam param = new ActionParam();
        param["X"] = (uint)(x * 10000f);
        param["Y"] = (uint)(y * 10000f);
        param["VDir"] = (short)0;
        param["MapId"] = mapId;
        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.CS_CMD_ENTERWORLDMAP,
            MapDec.OnReEnterWorldMap,
            param);
    }

    //获取切换线路的线路列表
    public static void GetMapLineList()
    {  
        // No parameter object is passed, and the list comes back through MapDec.OnGetMapLineList.
        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.CS_CMD_MAPLINELIST,
            MapDec.OnGetMapLineList);
    }

    //发送npc消息
    //dataId是需要向服务器的发送的ID,默认等于npcId
    public static void SendNpcEvent(ushort npcId, byte type,short key,ushort dataId = 0)
    {
        // A dataId of 0 means use the NPC id. The script lookup below uses dataId, but the NpcId
        // field sent is always npcId.
        if (dataId == 0) dataId = npcId;

        //有脚本，则发送消息
        if (!NpcData.GetInstance.GetScript(dataId, type)) return;

        ActionParam param = new ActionParam();
        param["X"] = (int)(RoleController.GetInstance.PosX * 10000f);
        param["Y"] = (int)(RoleController.GetInstance.PosY * 10000f);
        // NpcId is narrowed to short, so ids above 32767 wrap to negative values.
        param["NpcId"] = (short)npcId;
        param["State"] = (byte)type;
        param["Cert"] = Global.GetInstance.Cert;
        param["checkKey"] = key;
        // Type 2 goes out through Send with no handler; every other type goes through
        // SendReplyAsync.
        if (type == 2)
        {
            Global.GetInstance.FairylandNet.Send(
                (int)MainCmd.CS_CMD_NPCEVENT,
                null,
                param);
            // After a type 2 event, if this NPC is the guide's current NpcId and the guide is in
            // the nav process, SetGuideNpcId is called.
            if (npcId == (ushort)MyWorldLayer.GetInstance.NpcId
                && MyWorldLayer.GetInstance.Process == GuideProcess.nav)
            {
                MyWorldLayer.GetInstance.SetGuideNpcId();
            }
        }
        else
        {
            Global.GetInstance.FairylandNet.SendReplyAsync(
                (int)MainCmd.CS_CMD_NPCEVENT,
                null,
                param);
        }
    }

    //发送npc事件到夺旗的服务器
    public static void SendDuoQiNpcEvent(ushort npcId, byte type, short key)
    {
        //有脚本，则发送消息
        if (!NpcData.GetInstance.GetScript(npcId, type)) return;

        // This is the same payload as SendNpcEvent, but the script lookup always uses npcId (there
        // is no separate data id), the command is the DUOQI one, and there is no guide update.
        ActionParam param = new ActionParam();
        param["X"] = (int)(RoleController.GetInstance.PosX * 10000f);
        param["Y"] = (int)(RoleController.GetInstance.PosY * 10000f);
        param["NpcId"] = (short)npcId;
        param["State"] = (byte)type;
        param["Cert"] = Global.GetInstance.Cert;
        param["checkKey"] = key;
        if (type == 2)
        {
            Global.GetInstance.FairylandNet.Send(
                (int)MainCmd.CS_CMD_DUOQI_NPCEVENT,
                null,
                param);
        }
        else
        {
            Global.GetInstance.FairylandNet.SendReplyAsync(
                (int)MainCmd.CS_CMD_DUOQI_NPCEVENT,
                null,
                param);
        }
    }

    //选择选项
    public static void SlectOption(short npcId, ushort cmd, byte state)
    {
        ActionParam param = new ActionParam();
        // The key is "NPCId" here, unlike "NpcId" in the NPC event calls; each command keeps its
        // own spelling.
        param["NPCId"] = npcId;
        param["Cmd"] = (short)cmd;
        // The position is scaled before the int cast, so fractions are kept.
        param["X"] = (int)(RoleController.GetInstance.PosX * 10000f);
        param["Y"] = (int)(RoleController.GetInstance.PosY * 10000f);
        param["state"] = state;
        param["Cert"] = Global.GetInstance.Cert;

        // checkKey depends on the NPC id range. Ids 2001–2080 read the CheckList entry for
        // ConfMap.FairylandMapId. Ids 2501–2640 read the entry for CurMapId + 100 when it exists
        // (map 7 reads key 107). Anything else sends 0. Only the second range checks ContainsKey
        // first.
        if (npcId > 2000 && npcId < 2081)
            param["checkKey"] = (short)Global.GetInstance.Fairyland.CheckList[(byte)ConfMap.FairylandMapId];
        else if (npcId > 2500 && npcId < 2641
            && Global.GetInstance.Fairyland.CheckList.ContainsKey((byte)(Global.GetInstance.Fairyland.CurMapId + 100)))//CONST

            param["checkKey"] = (short)Global.GetInstance.Fairyland.CheckList[(byte)(Global.GetInstance.Fairyland.CurMapId + 100)];//CONST
        else
            param["checkKey"] = (short)0;//CONST

        // On the JJC map the DUOQI option command is used, otherwise the normal one; the payload
        // is the same.
        if (Global.GetInstance.Fairyland.CurMapId == ConfMap.JJCMapId)//CONST
        {
            Global.GetInstance.FairylandNet.SendReplyAsync(
                (int)MainCmd.CS_CMD_DUOQI_SELECTOPTION,
                null,
                param);
        }
        else
        {
            Global.GetInstance.FairylandNet.SendReplyAsync(
                (int)MainCmd.CS_CMD_SELECTOPTION,
                null,
                param);
        }
    }

     //切换地图线路
    public static void ChangeMapLine(byte line)
    {
        // Picking the line already in use returns before any NPC is removed or any request is
        // sent.
        if (line == Global.GetInstance.Fairyland.CurMapLine) return;

        //先清理原来线路的NPC
        var keys = Global.GetInstance.Fairyland.npcList.Keys.ToList<ushort>();
        // The keys are copied first because RemoveNpc takes each NPC out of npcList.
        foreach (ushort npcId in keys)
        {
            // Removes NPCs with ids 2001–2640, a span covering both checkKey ranges in
            // SlectOption; other ids stay.
            if (npcId > 2000
                && npcId < 2641)//CONST
                Global.GetInstance.Fairyland.RemoveNpc(npcId,true,10f);
        }

        //切换地图线路
        ActionParam param = new ActionParam();
        // As in SlectOption, the position is scaled before the int cast, so the fraction is kept.
        param["X"] = (int)(RoleController.GetInstance.PosX * 10000f);
        param["Y"] = (int)(RoleController.GetInstance.PosY * 10000f);
        param["VDir"] = (short)0;
        // The map id is the current one, so only WorldLine changes; the reply goes to
        // MapDec.OnChangeMapLine.
        param["MapId"] = Global.GetInstance.Fairyland.CurMapId;
        param["WorldLine"] = line;
        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.CS_CMD_CHANGEMAPLINE,
            MapDec.OnChangeMapLine,
            param);
    }

    //前往龙吟山庄地图
    public static void EnterFactionLand(float x, float y)
    {
        ActionParam param = new ActionParam();
        // The keys here are lower-case "x", "y" and "vdir", and vdir is a ushort, unlike the
        // world-map calls.
        param["x"] = (int)(x * 10000f);
        param["y"] = (int)(y * 10000f);
        param["vdir"] = (ushort)0;
        // ActivityMap 1 with map 101; EnterDuoQi sends ActivityMap 2 on the same command and
        // handler.
        param["ActivityMap"] = (byte)1;
        param["MapId"] = (int)101;//CONST
        Global.GetInstance.FairylandNet.Send(
                (int)MainCmd.CS_CMD_FACTIONLAND,
                MapDec.OnEnterFactionLand,
                param);
    }

    //进入夺旗
    public static void EnterDuoQi()
    {
        SynEntityMgr.Confirm(false);

        ActionParam param = new ActionParam();
        // The position is sent as zero rather than the role's location.
        param["x"] = (int)0;
        param["y"] = (int)0;
        param["vdir"] = (ushort)0;
        param["ActivityMap"] = (byte)2;
        param["MapId"] = (int)ConfMap.JJCMapId;//CONST
        Global.GetInstance.FairylandNet.Send(
                (int)MainCmd.CS_CMD_FACTIONLAND,
                MapDec.OnEnterFactionLand,
                param);
    }

    public static void CollisionPlayer(int roleId)
    {
        ActionParam param = new ActionParam();
        // Sends only the other role's id; no position is included.
        param["RoleId"] = roleId;
        Global.GetInstance.FairylandNet.SendReplyAsync(
            (int)MainCmd.CS_CMD_CHARCTCOLLISION,
            null,
            param);
    }

    //去师门
    public static void GoShimen()
    {
        // This uses the same command as GoFly but passes no parameter object, which is what tells
        // the two requests apart.
        Global.GetInstance.FairylandNet.SendReplyAsync(
             (int)MainCmd.CS_CMD_GOFLY,
             null,
             null);
    }

    //用飞符传送
    public static void GoFly(int map)
    {
        ActionParam param = new ActionParam();
        // The map id goes out as an int under "MapID".
        param["MapID"] = map;
        Global.GetInstance.FairylandNet.SendReplyAsync(
             (int)MainCmd.CS_CMD_GOFLY,
             null,
             param);
    }

    //更改皮肤
    public static void ChangeType(int roleid, int hometype)
    {
        ActionParam param = new ActionParam();
        param["RoleId"] = roleid;
        // Both ids are ints and the request has no reply handler.
        param["HomeType"] = hometype;
        Global.GetInstance.FairylandNet.SendReplyAsync(
            (int)MainCmd.CS_CMD_CHANGEHOLETYPE,
            null,
            param);
    }
}
