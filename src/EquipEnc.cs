
/// <summary>
/// Builds and sends equipment requests. Each static method packs its arguments into a new
/// ActionParam under fixed keys and passes it to FairylandNet.Send. The call also carries a command
/// number (2300 to 2309, or 3350 and 3351) and the EquipDec method given as the reply handler for
/// that request. The class keeps no fields, so the methods are independent and can be called in any
/// order.
/// </summary>
public class EquipEnc
{
	public static void GetEquipInfo()
	{
		// No fields are added, so command 2300 goes out with an empty parameter set.
		ActionParam actionParam = new ActionParam();
		Global.GetInstance.FairylandNet.Send(2300, EquipDec.OnGetEquipList, actionParam, true);
    }

    public static void GetForging(byte equipType, string password)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["EquipType"] = equipType;
        actionParam["Password"] = password;
        Global.GetInstance.FairylandNet.Send(2301, EquipDec.OnGetForging, actionParam, true);
    }

    public static void GetRefine(int equipType, string password)
    {
        ActionParam actionParam = new ActionParam();
        // equipType is an int here, while the sibling methods take a byte, so the EquipType value
        // for command 2302 has a different type from the others.
        actionParam["EquipType"] = equipType;
        actionParam["Password"] = password;
        Global.GetInstance.FairylandNet.Send(2302, EquipDec.OnGetRefine, actionParam, true);
    }

    public static void GetRecast(byte equipType, string password, byte recastNum)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["EquipType"] = equipType;
        actionParam["Password"] = password;
        // The recast count uses the lower-case key recastNum, while the keys beside it are
        // capitalised.
        actionParam["recastNum"] = recastNum;
        Global.GetInstance.FairylandNet.Send(2303, EquipDec.OnGetRecast, actionParam, true);
    }

    public static void GetRecastSave(byte equipType, byte isSave)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["EquipType"] = equipType;
        // IsSave is a byte flag sent with the equipment type, and unlike most calls here no
        // password goes with it.
        actionParam["IsSave"] = isSave;
        Global.GetInstance.FairylandNet.Send(2304, EquipDec.OnGetRecastSave, actionParam, true);
    }

    public static void GetBlessed(byte equipType, string password)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["EquipType"] = equipType;
        actionParam["Password"] = password;
        Global.GetInstance.FairylandNet.Send(2305, EquipDec.OnGetBlessed, actionParam, true);
    }

    public static void GetSet(byte equipType, string password, int propID)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["EquipType"] = equipType;
        actionParam["Password"] = password;
        actionParam["PropID"] = propID;
        Global.GetInstance.FairylandNet.Send(2306, EquipDec.OnGetSet, actionParam, true);
    }

    public static void GetEnchant(byte type, string password)
    {
        ActionParam actionParam = new ActionParam();
        // GetEnchant stores its byte under the lower-case key type rather than under EquipType.
        actionParam["type"] = type;
        actionParam["Password"] = password;
        Global.GetInstance.FairylandNet.Send(2307, EquipDec.OnGetEnchant, actionParam, true);
    }

    public static void GetDisassemble(int propId, int targetId, byte equipType, string password)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["PropId"] = propId;
        actionParam["TargetId"] = targetId;
        actionParam["EquipType"] = equipType;
        actionParam["Password"] = password;
        Global.GetInstance.FairylandNet.Send(2308, EquipDec.OnGetDisassemble, actionParam, true);
    }

    public static void GettSaveRecas(byte equipType)
    {
        ActionParam actionParam = new ActionParam();
        // GettSaveRecas sends only the equipment type with command 2309 and OnGetSaveRecast. This
        // is separate from GetRecastSave, which sends 2304 with an extra IsSave flag.
        actionParam["EquipType"] = equipType;
        Global.GetInstance.FairylandNet.Send(2309, EquipDec.OnGetSaveRecast, actionParam, true);
    }

    public static void ZhuanHun(byte equipType, byte attriType, byte targetType, string password)
    {
        ActionParam actionParam = new ActionParam();
        // ZhuanHun and GetZhuanHun use the camel-case keys equipType, attriType and targetType.
        // ZhuanHun (3350) also adds password, while GetZhuanHun (3351) sends the same three values
        // without it.
        actionParam["equipType"] = equipType;
        actionParam["attriType"] = attriType;
        actionParam["targetType"] = targetType;
        actionParam["password"] = password;
        Global.GetInstance.FairylandNet.Send(3350, EquipDec.OnZhuanHun, actionParam, true);
    }

    public static void GetZhuanHun(byte equipType, byte attriType, byte targetType)
    {
        ActionParam actionParam = new ActionParam();
        actionParam["equipType"] = equipType;
        actionParam["attriType"] = attriType;
        actionParam["targetType"] = targetType;
        Global.GetInstance.FairylandNet.Send(3351, EquipDec.OnGetZhuanHun, actionParam, true);
    }
}
