//伙伴处理
internal static class PattnerEnc
{
    //诛仙战魂
    //伙伴列表
    public static void ReqGetList()
    {
        // Requests the whole partner list with an empty ActionParam; the reply goes to
        // PattnerDec.OnGetList.
        Global.GetInstance.FairylandNet.Send(
                (int)MainCmd.CS_CMD_PARTNER_LIST,
                PattnerDec.OnGetList,
                new ActionParam());
    }

    //一个伙伴数据
    public static void ReqGetOnePartner(int nPattnerId)
    {
        ActionParam param = new ActionParam();
        // This key is spelled "pattnerID", while the equipment calls below use "PattnerId"; each
        // command keeps its own spelling.
        param["pattnerID"] = (int)nPattnerId;
        Global.GetInstance.FairylandNet.Send(
                (int)MainCmd.CS_CMD_PARTNER_INFO,
                PattnerDec.OnGetOnePartner,
                param);
    }

    //购买伙伴解锁
    public static void ReqBuyUnlock(int nPattnerId)
    {
        ActionParam param = new ActionParam();
        param["pattnerID"] = (int)nPattnerId;
        Global.GetInstance.FairylandNet.Send(
                (int)MainCmd.CS_CMD_PARTNER_BUY_UNLOCK,
                PattnerDec.OnBuyUnlock,
                param);
    }

    //伙伴出战 
    public static void ReqFight(int nPattnerId, bool bActive = true)
    {
        ActionParam param = new ActionParam();
        param["pattnerID"] = (int)nPattnerId;
        // Active true asks the partner to fight; ReqRest reuses this command with false.
        param["Active"] = bActive;
        Global.GetInstance.FairylandNet.Send(
                (int)MainCmd.CS_CMD_PARTNER_FIGHT,
                PattnerDec.OnFight,
                param);
    }

    //伙伴休息(指定ID)
    public static void ReqRest(int nPattnerId)
    {
        // Resting is not a separate command: it is a fight request with Active false, answered by
        // PattnerDec.OnFight.
        PattnerEnc.ReqFight(nPattnerId, false);
    }

    //锻造需求
    public static void GetForging(byte pattnerId, byte equipType, string password)
    {
        ActionParam param = new ActionParam();
        // The partner id is a byte here, unlike the int ids sent by ReqGetOnePartner, ReqBuyUnlock
        // and ReqFight.
        param["PattnerId"] = (byte)pattnerId;
        param["EquipType"] = (byte)equipType;
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_DITIAN_FORGING,
                        PattnerDec.OnGetForging,
                        param);
    }

    //重铸
    public static void GetRecast(byte bytePattnerId, byte equipType,byte recastNum)
    {
        ActionParam param = new ActionParam();
        param["EquipType"] = (byte)equipType;
        param["PattnerId"] = (byte)bytePattnerId;
        // recastNum goes out as a byte beside the partner and equipment type, and the result comes
        // back through PattnerDec.OnGetRecast.
        param["recastNum"] = (byte)recastNum;
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_DITIAN_RECAST,
                        PattnerDec.OnGetRecast,
                        param);
    }

    //保存数据
    public static void GetSaveRecast(byte bytePattnerId, byte equipType)
    {
        ActionParam param = new ActionParam();
        param["PattnerId"] = (byte)bytePattnerId;
        param["EquipType"] = (byte)equipType;
        // GetSaveRecast and GetRecastSave are separate commands: this one sends only partner and
        // equipment type, while GetRecastSave adds the IsSave byte.
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_DITIAN_SAVERECAST,
                        PattnerDec.OnGetSaveRecast,
                        param);


    }

    //用户是否选择保存
    public static void GetRecastSave(byte bytePattnerId, byte equipType, byte isSave)
    {
        ActionParam param = new ActionParam();
        param["PattnerId"] = (byte)bytePattnerId;
        param["EquipType"] = (byte)equipType;
        // IsSave is a raw byte chosen by the caller and sent unchanged.
        param["IsSave"] = (byte)isSave;
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_DITIAN_RECASTSAVE,
                        PattnerDec.OnGetRecastSave,
                        param);
    }

    //分解
    public static void GetDisassemble(byte bytePattnerId, int propId, int targetId, byte equipType, string password)
    {
        ActionParam param = new ActionParam();
        param["PattnerId"] = (byte)bytePattnerId;
        param["PropId"] = (int)propId;//传UUID 服务器会判断该UUID对应的物品.
        // PropId and TargetId are both sent as ints next to the byte partner and equipment type.
        param["TargetId"] = (int)targetId;
        param["EquipType"] = (byte)equipType;
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_DITIAN_DISASSEMBLE,
                        PattnerDec.OnGetDisassemble,
                        param);
    }


    //点化
    public static void GetSet(byte bytePattnerId, byte equipType, int propID)
    {
        ActionParam param = new ActionParam();
        param["PattnerId"] = (byte)bytePattnerId;
        param["EquipType"] = (byte)equipType;
        param["PropID"] = (int)propID;//传UUID 服务器会判断该UUID对应的物品.
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_DITIAN_PROMOTION,
                        PattnerDec.OnGetSet,
                        param);
    }

    //提炼
    public static void GetRefine(byte bytePattnerId, byte equipType)
    {
        ActionParam param = new ActionParam();
        // Refine uses a CS_CMD_PARTNER command but sends the same two fields as the C2S_CMD_DITIAN
        // equipment calls.
        param["EquipType"] = (byte)equipType;
        param["PattnerId"] = (byte)bytePattnerId;
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.CS_CMD_PARTNER_REFINE,
                        PattnerDec.OnGetRefine,
                        param);
    }

    //改名字
    public static void ReqChangeName(byte nPattnerId, string name)
    {
        ActionParam param = new ActionParam();
        // The name string is sent as given; no length or content check happens here.
        param["PattnerId"] = nPattnerId;
        param["Name"] = name;
        Global.GetInstance.FairylandNet.Send(
                (int)MainCmd.CS_CMD_PARTNER_RENAME,
                PattnerDec.OnChangeName,
                param);
    }

}
