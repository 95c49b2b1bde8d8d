/*
 * Sends pet requests: listing, renaming, feeding, rejuvenating, raising gifts, two kinds of
 * release, battle selection, experience items, slot extension, and the pet equipment and skill
 * operations. Each method builds a new ActionParam, usually keyed by the pet's UUID string, and
 * passes it to FairylandNet.Send with the matching PetDec handler. Key spelling and value width
 * vary between commands, for example "UUID", "PetUUID" and "petUUID", or an equipment type sent as
 * int or as byte, and each call keeps its own.
 */
using System;

//宠物处理
public class PetEnc
{
    //获得宠物列表
    public static void GetPetList(string uuid = "")
    {
        // With the default empty uuid the key is still sent, holding an empty string.
        ActionParam param = new ActionParam();
        param["uuid"] = uuid;

        Global.GetInstance.FairylandNet.Send(
                (int)MainCmd.CS_CMD_PET_PETLIST,
                PetDec.OnGetPetList,
                param);
    }

    //改宠物的名字
    public static void ChangePetName(string uuid, string name)
    {
        ActionParam param = new ActionParam();
        param["UUID"] = uuid;
        param["newName"] = name;

        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.CS_CMD_PET_CHANGE_NAME,
                        PetDec.OnGetChangeName,
                        param);
    }

    //喂宠物(type:0:物品，1：钱币)
    public static void FeedPet(string uuid, int itemID, byte type, int num = 1)
    {
        ActionParam param = new ActionParam();
        param["UUID"] = uuid;
        param["ItemId"] = itemID;
        // Type 0 feeds an item and 1 feeds coins, as noted above; Num defaults to 1.
        param["Type"] = type;
        param["Num"] = num;
        Global.GetInstance.FairylandNet.Send(
                (int)MainCmd.CS_CMD_PET_FEED,         
                PetDec.OnGetFeed,
                param);
    }

    //化成幼年(type-- 0:道具 1：晶晶)
    public static void TurnYoungPet(string uuid, byte type = 0)
    {
        ActionParam param = new ActionParam();
        param["UUID"] = uuid;
        // Type defaults to 0, the item path.
        param["Type"] = type;
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.CS_CMD_PET_TURN_YOUNGPET,
                        PetDec.OnTurnYoungPet,
                        param);
    }

    //增加后天资质
    public static void IncreaseGift(string uuid, int type)
    {
        ActionParam param = new ActionParam();
        param["UUID"] = uuid;
        // giftType is an int, while most type flags in this class are bytes.
        param["giftType"] = type;

        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.CS_CMD_PET_INCREASE_LATTER_GIFT,
                        PetDec.OnIncreaseGift,
                        param);
    }

    //经验池放生
    public static void GetExpReleasePet(string uuid,string pw)
    {
        ActionParam param = new ActionParam();
        param["UUID"] = uuid;
        // The password string goes out under the key "bankCode"; GetLingShiReleasePet sends it the
        // same way on a different command.
        param["bankCode"] = pw;

        Global.GetInstance.FairylandNet.Send(
                               (int)MainCmd.CS_CMD_PET_EXP_RELEASE,
                               PetDec.OnGetExpReleasePet,
                               param);
    }

    //灵石放生
    public static void GetLingShiReleasePet(string uuid, string pw)
    {
        ActionParam param = new ActionParam();
        param["UUID"] = uuid;
        param["bankCode"] = pw;

        Global.GetInstance.FairylandNet.Send(
                               (int)MainCmd.CS_CMD_PET_ITEM_RELEASE,
                               PetDec.OnGetLingShiReleasePet,
                               param);
    }

    //选择宠物出战
    public static void SelectBattle(string uuid)
    {
        ActionParam param = new ActionParam();
        param["UUID"] = uuid;

        // Only the UUID is sent, and the handler is PetDec.OnIsBattle.
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.CS_CMD_PET_SELECT_BATTLE,
                        PetDec.OnIsBattle,
                        param);
    }

    //喂宠物经验丹
    public static void AddExp(string uuid, string itemUUID)
    {
        ActionParam param = new ActionParam();
        param["UUID"] = uuid;
        // Both the pet and the consumed item are identified by UUID strings.
        param["ItemUUID"] = itemUUID;

        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.CS_CMD_PET_EAT_EXP,
                        PetDec.OnAddExp,
                        param);
    }

    //宠物扩展
    public static void ExtendPet()
    {
        ActionParam param = new ActionParam();

        // Sends an empty ActionParam, since extension takes no client arguments.
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.CS_CMD_PET_EXTENT,
                        PetDec.OnExtendPet,
                        param);
    }


    //宠物装备装备(出征宠物)
    public static void PetEquip(string petUUID)
    {
        ActionParam param = new ActionParam();
        // The key is lower-case "petUUID" here.
        param["petUUID"] = petUUID;

        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_PET_EQUIP,
                        PetDec.OnPetEquip,
                        param);
    }

    //宠物装备锻造
    public static void PetEquipForge(byte type, string uuid)
    {
        ActionParam param = new ActionParam();
        // The byte type is widened to int, whereas PetEquipTransfer and PetEquipInlay send it as a
        // byte.
        param["EquipType"] = (int)type;
        param["PetUUID"] = uuid;

        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_PET_FORGING,
                        PetDec.OnPetEquipForge,
                        param);
    }

    //宠物装备提炼
    public static void PetEquipRefine(byte type, string uuid)
    {
        ActionParam param = new ActionParam();
        param["EquipType"] = (int)type;
        param["PetUUID"] = uuid;

        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_PET_REFINE,
                        PetDec.OnPetEquipRefine,
                        param);
    }

    //宠物装备蕴灵
    public static void PetEquipTransfer(byte type, string from, string to)
    {
        ActionParam param = new ActionParam();
        param["EquipType"] = (byte)type;
        // From and To are two UUID strings naming the source and the target.
        param["From"] = from;
        param["To"] = to;
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_PET_TRANSFER,
                        PetDec.OnPetEquipTransfer,
                        param);
    }

    //宠物装备的所有操作
    public static void PetEquipChange(byte type, string uuid, byte action)
    {
        ActionParam param = new ActionParam();
        param["PetUUID"] = uuid;
        // As in forging and refining, the equipment type is widened to int.
        param["EquipType"] = (int)type;
        param["Action"] = action;//该值的定义：0---卸下 1：装上

        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_PET_CHANGE,
                        PetDec.OnPetEquipChange,
                        param);
    }

    //宠物装备祝福
    public static void PetEquipWish(byte type, string uuid, int wishSkill1, int wishSkill2)
    {
        ActionParam param = new ActionParam();
        param["petUUID"] = uuid;
        // Keys here start lower-case ("petUUID", "equipType") and the type stays a byte.
        param["equipType"] = type;
        param["wishSkill1"] = wishSkill1;
        param["wishSkill2"] = wishSkill2;

        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_PET_EQUIP_WISH,
                        PetDec.OnPetEquipWish,
                        param);
    }


    //宠物--悟技能
    public static void PetCompreSkill(string uuid, byte type)
    {
        ActionParam param = new ActionParam();
        param["PetUUID"] = uuid;
        param["Type"] = type;

        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_PET_COMPRE_SKILL,
                        PetDec.OnComprehensingSkill,
                        param);
    }

    //宠物技能激活
    public static void PetActiveSkill(string uuid, bool active)
    {
        ActionParam param = new ActionParam();
        param["PetUUID"] = uuid;
        // The bool becomes a byte: 1 for true, 0 for false.
        param["Active"] = (byte)(active ? 1 : 0);
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_PET_ACTIVE_SKILL,
                        PetDec.OnActiveSkill,
                        param);
    }

    //磨砺等级加1
    internal static void AddMolinLv(string uuid)
    {
        ActionParam param = new ActionParam();
        // AddMolinLv and ResetMolinLv share one command: TYPE 1 adds a level, TYPE 2 resets, and
        // each has its own handler.
        param["TYPE"] = (byte)1;
        param["UUID"] = uuid;
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_PET_MOLIN,
                        PetDec.OnAddMolinLv,
                        param);
    }

    //磨砺 清空等级
    internal static void ResetMolinLv(string uuid)
    {
        ActionParam param = new ActionParam();
        param["TYPE"] = (byte)2;
        param["UUID"] = uuid;
        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_PET_MOLIN,
                        PetDec.OnResetMolinLv,
                        param);
    }


    //宠物装备镶嵌
    public static void PetEquipInlay(byte type, string uuid, int propID)
    {
        ActionParam param = new ActionParam();
        param["EquipType"] = type;
        param["PetUUID"] = uuid;
        // PropID is sent as an int with the byte equipment type and the pet UUID.
        param["PropID"] = propID;

        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_PET_INLAY,
                        PetDec.OnPetEquipInlay,
                        param);
    }


    //宠物装备灵石转移
    public static void PetEquipStoneTransfer(int propId, int targetId, byte equipType, string uuid)
    {
        ActionParam param = new ActionParam();
        // PropID and TargetID are ints, the equipment type is a byte, and the pet is named by its
        // UUID.
        param["PropID"] = propId;
        param["TargetID"] = targetId;
        param["EquipType"] = equipType;
        param["PetUUID"] = uuid;

        Global.GetInstance.FairylandNet.Send(
                        (int)MainCmd.C2S_CMD_PET_STONE_TRANSFER,
                        PetDec.OnPetEquipStoneTransfer,
                        param);
    }
}
