/*
 * Turns server replies about the player's pets into client state and screen updates. OnGetPetList
 * is the bulk loader: it rebuilds or merges the pet list held by Global.GetInstance.Fairyland,
 * attaches equipment and skill rows to pets by UUID, and then replays a stored battle packet. The
 * other handlers read a few fields from their ActionResult and, in most cases, write counts,
 * currency or pet fields back into that shared home object. They then notify whichever of the Pet,
 * Kid or MyWorld scene layers is open, skipping any layer that comes back null. Bag counts are
 * changed through SetBagItemNum, which is given the key names each reply uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetDec
{
    /// <summary>
    /// 获得玩家的宠物列表
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetPetList(ActionResult actionResult)
    {
        // A null reply is only logged and leaves the home list, the follow pet and any stored
        // battle packet untouched.
        if (actionResult == null)
        {
            Debug.Log("获取道具id列表失败");
            return;
        }
        UserloginDec.CallBackMessageAction();//发送消息

        GlobalHome home = Global.GetInstance.Fairyland;
        // Append selects the mode. 0 clears the list and takes a new capacity before loading, 3
        // loads pet rows but skips the equipment and skill arrays, and any other value merges into
        // the existing list.
        var append = (byte)actionResult["Append"];
        if (append == 0)
        {
            home.PetClear();
            // Capacity is only taken on a full reload, so merging replies leave OwnPetMaxNum as it
            // was.
            home.OwnPetMaxNum = (ushort)actionResult["OwnPetMaxNum"];
        }

        var actions = (ActionResult[])actionResult["Children_1"];
        // Holds only pets that existed before this reply. Pets created by this reply stay out of
        // it, so their equipment and skill rows are still attached below.
        var knownPets = new HashSet<string>();
        for (int i = 0; i < actions.Length; i++)
        {
            // Matching is by UUID. A pet already held is overwritten field by field on the same
            // object rather than replaced.
            var pet = home.FindPet((string)actions[i]["UUID"]);
            if (pet != null)
            {
                // Recording the UUID marks this pet as already known; its equipment and skill
                // rows below are then skipped, because adding them again would duplicate entries
                // on pets that already hold them.
                knownPets.Add(pet.uuid);
                pet.uuid = (string)actions[i]["UUID"];
                pet.id = (int)actions[i]["ID"];
                pet.level = (ushort)actions[i]["Level"];
                pet.exp = (int)actions[i]["Exp"];
                pet.lingli = (ushort)actions[i]["Lingli"];
                pet.xueqi = (int)actions[i]["Xueqi"];
                pet.zhenqi = (int)actions[i]["Zhenqi"];
                pet.speed = (ushort)actions[i]["Speed"];
                pet.atk = (ushort)actions[i]["Atk"];
                pet.def = (ushort)actions[i]["Def"];
                pet.life = (ushort)actions[i]["Life"];
                pet.lingliGift = (ushort)actions[i]["LingliGift"];
                pet.lingliGiftMax = (ushort)actions[i]["LingliGiftMax"];
                pet.xueqiGift = (ushort)actions[i]["XueqiGift"];
                pet.xueqiGiftMax = (ushort)actions[i]["XueqiGiftMax"];
                pet.speedGift = (ushort)actions[i]["SpeedGift"];
                pet.speedGiftMax = (ushort)actions[i]["SpeedGiftMax"];
                pet.isBattle = (bool)actions[i]["IsBattle"];
                pet.petType = (short)actions[i]["PetType"];
                pet.name = (string)actions[i]["Name"];
                // Only a byte of 1 counts as true, here and for IsActiveAlchemy on the next line;
                // 0 or any other value gives false.
                pet.isPratice = (byte)actions[i]["IsPratice"] == 1;
                pet.isActiveAlchemy = (byte)actions[i]["IsActiveAlchemy"] == 1;
                pet.InnerAlchemy = (int)actions[i]["InnerAlchemy"];
                pet.InnerAlchemySkillId = (int)actions[i]["InnerAlchemySkillId"];
                pet.InnerAlchemySkillIdNew = (int)actions[i]["InnerAlchemySkillIdNew"];
                pet.molin = (int)actions[i]["Molin"];
                pet.star = (byte)actions[i]["Star"];
                pet.speedDown = (bool)actions[i]["SpeedDown"];
                pet.huantong = (ushort)actions[i]["HuanTong"];
                pet.power = (int)actions[i]["Power"];
            }
            else
            {
                HomePet homePet = new HomePet();
                homePet.uuid = (string)actions[i]["UUID"];
                homePet.id = (int)actions[i]["ID"];
                homePet.level = (ushort)actions[i]["Level"];
                homePet.exp = (int)actions[i]["Exp"];
                homePet.lingli = (ushort)actions[i]["Lingli"];
                homePet.xueqi = (int)actions[i]["Xueqi"];
                homePet.zhenqi = (int)actions[i]["Zhenqi"];
                homePet.speed = (ushort)actions[i]["Speed"];
                homePet.atk = (ushort)actions[i]["Atk"];
                homePet.def = (ushort)actions[i]["Def"];
                homePet.life = (ushort)actions[i]["Life"];
                homePet.lingliGift = (ushort)actions[i]["LingliGift"];
                homePet.xueqiGift = (ushort)actions[i]["XueqiGift"];
                homePet.speedGift = (ushort)actions[i]["SpeedGift"];
                homePet.lingliGiftMax = (ushort)actions[i]["LingliGiftMax"];
                homePet.xueqiGiftMax = (ushort)actions[i]["XueqiGiftMax"];
                homePet.speedGiftMax = (ushort)actions[i]["SpeedGiftMax"];
                homePet.isBattle = (bool)actions[i]["IsBattle"];
                homePet.petType = (short)actions[i]["PetType"];
                homePet.name = (string)actions[i]["Name"];
                homePet.isPratice = (byte)actions[i]["IsPratice"] == 1;
                homePet.isActiveAlchemy = (byte)actions[i]["IsActiveAlchemy"] == 1;
                homePet.InnerAlchemy = (int)actions[i]["InnerAlchemy"];
                homePet.InnerAlchemySkillId = (int)actions[i]["InnerAlchemySkillId"];
                homePet.InnerAlchemySkillIdNew = (int)actions[i]["InnerAlchemySkillIdNew"];
                homePet.molin = (int)actions[i]["Molin"];
                homePet.star = (byte)actions[i]["Star"];
                homePet.speedDown = (bool)actions[i]["SpeedDown"];
                homePet.huantong = (ushort)actions[i]["HuanTong"];
                homePet.power = (int)actions[i]["Power"];
                // The pet is added before the follow-pet check, so it is already in the home list
                // when CreateFollowPet runs.
                home.AddPet(homePet);
                // A follow pet is created only for a newly added pet marked for battle, and only
                // while RoleController has none. Pets updated in place never trigger it.
                if (homePet.isBattle && RoleController.GetInstance.followPet == null)
                {
                    RoleController.GetInstance.CreateFollowPet(homePet.id);
                }
            }
        }

        // Equipment and skills are read in every mode except 3, including the full reload of mode
        // 0.
        if (append != 3)
        {
            var equips = (ActionResult[])actionResult["Children_2"];
            for (int i = 0; i < equips.Length; i++)
            {
                EquipmentInfo equip = new EquipmentInfo();
                // The ID is read as int and narrowed to short, so a value outside the short range
                // wraps.
                equip.id = (short)(int)equips[i]["equipID"];
                var petUUID = (string)equips[i]["ePetUUID"];
                equip.type = (byte)equips[i]["PetEquipType"];
                equip.petSkill[0] = (int)equips[i]["PetEquipSkill1"];
                equip.petSkill[1] = (int)equips[i]["PetEquipSkill2"];
                equip.petTempSkill[0] = (int)equips[i]["PetEquipTempSkill1"];
                equip.petTempSkill[1] = (int)equips[i]["PetEquipTempSkill2"];
                // A row is dropped when its UUID matches no pet, or matches a pet recorded in
                // knownPets.
                var pet = home.FindPet(petUUID);
                if (pet != null && !knownPets.Contains(petUUID))
                {
                    pet.equipList.Add(equip);
                }
            }
            var skills = (ActionResult[])actionResult["Children_3"];
            for (int i = 0; i < skills.Length; i++)
            {
                var skillID = (int)skills[i]["PetSkillID"];
                // Skill IDs 120000 through 120005 are never added to any skillList. For example,
                // 120005 is skipped while 120006 is kept.
                if (skillID >= 120000 && skillID < 120006)
                {
                    continue;
                }
                PetSkill skill = new PetSkill();
                var uuid = (string)skills[i]["sPetUUID"];
                skill.id = skillID;
                var pet = home.FindPet(uuid);
                if (pet != null && !knownPets.Contains(uuid))
                {
                    pet.skillList.Add(skill);
                }
            }
        }

        // Runs only after pets, equipment and skills are all in place, so it sees the complete
        // list.
        home.RefreshPetListInfo();

        //伙伴战斗回归
        BattleEnc.IsPullbackIntoBattle = false;
        // A stored battle packet is replayed only once the pet list is loaded. While the scene is
        // still loading, the start is queued with AddLoadEndAction, and that lambda reads
        // BattleDec.battlePack when it runs rather than the value checked here.
        if (BattleDec.battlePack != null)
        {
            if (!GameEnvironment.GetInstance.isLoadend)
            {
                GameEnvironment.GetInstance.AddLoadEndAction(() =>
                {
                    BattleDec.OnBattleStart(BattleDec.battlePack);
                });
            }
            else
            {
                BattleDec.OnBattleStart(BattleDec.battlePack);
            }
        }
    }
    /// <summary>
    /// 宠物改名称
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetChangeName(ActionResult actionResult)
    {
        // Only the Pet layer is told; the pet's name stored in the home list is not written here.
        string name = (string)actionResult["NewName"];
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.ChangeNameSuccess(name);
    }
    /// <summary>
    /// 宠物喂食
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetFeed(ActionResult actionResult)
    {
        // Life and the feed type go straight to the Pet layer; the pet's own life field is not
        // written here.
        int life = (int)actionResult["Life"];
        byte feedType = (byte)actionResult["Type"];
        GlobalHome home = Global.GetInstance.Fairyland;
        home.SetBagItemNum(actionResult, "ItemUUID", "", "FreePropNum", "LimitPropNum");
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
        {
            _petLayer.FeedSuccess(feedType, life);
        }
    }
    /// <summary>
    /// 宠物还童
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnTurnYoungPet(ActionResult actionResult)
    {
        int itemID = (int)actionResult["ItemID"];
        // The item count is sampled before and after the bag update, so the difference is how many
        // the update removed: 5 before and 3 after gives overNum 2. Reading beginNum after
        // SetBagItemNum would lose the earlier count.
        int beginNum = Global.GetInstance.Fairyland.GetBagItemNum(itemID);

        GlobalHome home = Global.GetInstance.Fairyland;
        home.SetBagItemNum(actionResult, "", "ItemID", "ItemNum", "ItemLimitNum");

        int endNum = Global.GetInstance.Fairyland.GetBagItemNum(itemID);
        int overNum = beginNum - endNum;

        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
        {
            // The byte cast keeps only the low 8 bits, so a difference above 255 or below 0 wraps.
            _petLayer.TurnBackLifeSuccess(actionResult, (byte)overNum);
        }
    }
    /// <summary>
    /// 增加提生兑换上限
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnIncreaseGift(ActionResult actionResult)
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        home.SetBagItemNum(actionResult, "", "ItemID", "ItemNum", "ItemLimitNum");
        // potentialNum arrives as int and is narrowed to ushort before it reaches the layer.
        ushort world = (ushort)(int)actionResult["potentialNum"];
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
        {
            _petLayer.IncreaseGiftSuccess(world);
        }
    }
    /// <summary>
    /// An AddValue of -1 skips the bag update and the reward message, but the Pet and MyWorld
    /// layers are still refreshed.
    /// </summary>
    public static void OnGetExpReleasePet(ActionResult actionResult)
    {
        int aval = (int)actionResult["AddValue"];
        if (aval != -1)
        {
            GlobalHome home = Global.GetInstance.Fairyland;
            home.SetBagItemNum(actionResult, "ItemUUID", "ItemID", "FreePropNum", "LimitPropNum");
            GameBase.Msg(string.Format("放生成功,获得一个宠物经验丹包含{0}经验", aval),
                string.Format("Release successfully, obtain a pet experience pill containing {0} EXP", aval), true);
        }

        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.RestPetSuccess();

        var _myWorldLayer = GameEnvironment.GetInstance.GetSceneLayerController<MyWorldLayer>("MyWorld");
        if (_myWorldLayer != null)
            _myWorldLayer.UpdatePetInfo();
    }
    public static void OnGetLingShiReleasePet(ActionResult actionResult)
    {
        int slst = (int)actionResult["LingStone"];
        // The reward shown is the reply's new LingStone total minus the stored Lingshi, so both
        // messages must be built before Lingshi is overwritten. For example, stored 1000 and reply
        // 1250 show 250, while assigning first would show 0.
        GameBase.Msg(string.Format("放生成功，获得{0}灵石", (slst - Global.GetInstance.Fairyland.Lingshi)),
            string.Format("Release successfully, obtain {0} Spirit Stone", (slst - Global.GetInstance.Fairyland.Lingshi)), true);

        Global.GetInstance.Fairyland.Lingshi = slst;

        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.RestPetSuccess();

        var _myWorldLayer = GameEnvironment.GetInstance.GetSceneLayerController<MyWorldLayer>("MyWorld");
        if (_myWorldLayer != null)
            _myWorldLayer.UpdatePetInfo();
    }
    /// <summary>
    /// 宠物出战
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnIsBattle(ActionResult actionResult)
    {
        // The battle state is forwarded as sent; no pet in the home list is changed here.
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.ChangeBattleSuccess((bool)actionResult["state"]);

        var _myWorldLayer = GameEnvironment.GetInstance.GetSceneLayerController<MyWorldLayer>("MyWorld");
        if (_myWorldLayer != null)
            _myWorldLayer.UpdatePetInfo();
    }
    /// <summary>
    /// 增加历练经验
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnAddExp(ActionResult actionResult)
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        home.SetBagItemNum(actionResult, "ItemUUID", "", "ItemNum", "ItemLimitNum");
        // Level and Exp only reach the layers; the level is narrowed from int to ushort.
        ushort lv = (ushort)(int)actionResult["Level"];
        int exp = (int)actionResult["Exp"];
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.AddExpSuccess(lv, exp);
        var _myWorldLayer = GameEnvironment.GetInstance.GetSceneLayerController<MyWorldLayer>("MyWorld");
        if (_myWorldLayer != null)
            _myWorldLayer.UpdatePetInfo();
    }
    /// <summary>
    /// 增加魔灵等级
    /// </summary>
    /// <param name="actionResult"></param>
    internal static void OnAddMolinLv(ActionResult actionResult)
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        home.SetBagItemNum(actionResult, "ItemUUID", "", "ItemNum", "ItemLimitNum");
        // The new level is read as int, narrowed to ushort and only passed to the layers.
        ushort lv = (ushort)(int)actionResult["MolinLv"];
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.AddMolinLvSuccess(lv);
        var _myWorldLayer = GameEnvironment.GetInstance.GetSceneLayerController<MyWorldLayer>("MyWorld");
        if (_myWorldLayer != null)
            _myWorldLayer.UpdatePetInfo();
    }
    /// <summary>
    /// 重置魔灵等级
    /// </summary>
    /// <param name="actionResult"></param>
    internal static void OnResetMolinLv(ActionResult actionResult)
    {
        string UUID = (string)actionResult["ItemUUID"];
        int resetItemNum = (int)actionResult["ItemNum"] + (int)actionResult["ItemLimitNum"];
        GlobalHome home = Global.GetInstance.Fairyland;
        int reachBackNum = 0;
        // The returned amount is the reply's total minus what the bag held before. For example, 3
        // held and 8 in the reply returns 5, and an item not yet in the bag counts as 0 held, so
        // all 8 are returned. This must run before SetBagItemNum changes the bag.
        var item = home.FindItemByUUID(UUID);
        if (item == null)
        {
            reachBackNum = resetItemNum;
        }
        else
        {
            reachBackNum = resetItemNum - (item.ItemNum + item.ItemLimitNum);
        }
        home.SetBagItemNum(actionResult, "ItemUUID", "", "ItemNum", "ItemLimitNum");
        GameBase.Msg(string.Format("重置魔灵等级成功,返还{0}瓶魔灵药水", reachBackNum),
            string.Format("Reset demon level successfully, return {0} bottles of demon potion", reachBackNum), true);
        
        ushort lv = (ushort)(int)actionResult["MolinLv"];
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.ResetMolinLvSuccess(lv, reachBackNum);
        var _myWorldLayer = GameEnvironment.GetInstance.GetSceneLayerController<MyWorldLayer>("MyWorld");
        if (_myWorldLayer != null)
            _myWorldLayer.UpdatePetInfo();
    }
    /// <summary>
    /// 宠物扩容
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnExtendPet(ActionResult actionResult)
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        // Capacity and Xianshi are replaced with the reply's totals, not incremented. The success
        // message shows even when the Pet layer is closed.
        home.OwnPetMaxNum = (int)actionResult["LimitNum"];
        home.Xianshi = (int)actionResult["XianStone"];
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.ExtendPetSuccess();

        GameBase.Msg("扩容成功", "Expansion successful", true);
    }
    /// <summary>
    /// 获取宠物或者伙伴装备信息
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnPetEquip(ActionResult actionResult)
    {
        // A fresh list is built per reply, and the same instance goes to both the Pet and Kid
        // layers, so a change made through one is visible through the other.
        List<EquipmentInfo> equips = new List<EquipmentInfo>();
        var actions = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < actions.Length; i++)
        {
            EquipmentInfo equip = new EquipmentInfo();
            equip.id = (short)(int)actions[i]["EquipID"];
            equip.mana = (short)actions[i]["Dexterity"];
            equip.hp = (short)actions[i]["HP"];
            equip.mp = (short)actions[i]["MP"];
            equip.attack = (short)actions[i]["Attack"];
            equip.defence = (short)actions[i]["Defense"];
            equip.speed = (short)actions[i]["Speed"];
            equip.refineLv = (byte)actions[i]["EquipRefineLv"];
            equip.setLevel = (byte)actions[i]["EquipInLaylv"];
            // Each equipment row carries its own SengokuList array; an empty array attaches no
            // SengokuInfo.
            var sengokus = (ActionResult[])actions[i]["SengokuList"];
            for (int j = 0; j < sengokus.Length; j++)
            {
                SengokuInfo sengoku = new SengokuInfo();
                sengoku.uuid = (string)sengokus[j]["ItemUUID"];
                sengoku.id = (int)sengokus[j]["ItemId"];
                sengoku.setLevelAndValue((byte)sengokus[j]["Level"],false);
                equip.AddSengoku(sengoku);
            }
            equip.petSkill[0] = (int)actions[i]["skill1"];
            equip.petSkill[1] = (int)actions[i]["skill2"];
            equip.petTempSkill[0] = (int)actions[i]["tempSkill1"];
            equip.petTempSkill[1] = (int)actions[i]["tempSkill2"];
            equip.petWishSkill[0] = (int)actions[i]["wishSkill1"];
            equip.petWishSkill[1] = (int)actions[i]["wishSkill2"];
            equip.singleSkillTimes = (byte)actions[i]["singleSkillTimes"];
            equip.notWishSkillTimes = (byte)actions[i]["notWishSkillTimes"];
            // The type is looked up from EquipData by ID rather than read from the reply, unlike
            // OnGetPetList, which reads PetEquipType.
            equip.type = EquipData.GetInstance.GetEquipType(equip.id);
            equips.Add(equip);
        }
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.GetEquipListInfo(equips);

        var _kidLayer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer>("Kid");
        if (_kidLayer != null)
            _kidLayer.GetEquipListInfo(equips);
    }
    /// <summary>
    /// 宠物装备锻造
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnPetEquipForge(ActionResult actionResult)
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        // EquipID is read as int and narrowed to short for both layers.
        int equipID = (int)actionResult["EquipID"];
        home.HomeCoin = (int)actionResult["HomeCoin"];
        var actions = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < actions.Length; i++)
        {
            // Each Children_1 row updates one bag item. These rows use PropNum for the first
            // count, while the refine, change and inlay replies use FreePropNum.
            home.SetBagItemNum(actions[i], "PropUUID", "", "PropNum", "LimitPropNum");
        }
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.OnForgeSuccess((short)equipID);

        var _kidLayer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer>("Kid");
        if (_kidLayer != null)
            _kidLayer.OnForgeSuccess((short)equipID);
    }
    /// <summary>
    /// 宠物装备精炼
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnPetEquipRefine(ActionResult actionResult)
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        int equipID = (int)actionResult["EquipID"];
        // The refine level arrives as a byte and is widened to int.
        int refineLv = (byte)actionResult["EquipRefineLv"];
        home.HomeCoin = (int)actionResult["HomeCoin"];
        var actions = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < actions.Length; i++)
        {
            home.SetBagItemNum(actions[i], "PropUUID", "", "FreePropNum", "LimitPropNum");
        }
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.OnRefineSuccess((short)equipID, refineLv);

        var _kidLayer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer>("Kid");
        if (_kidLayer != null)
            _kidLayer.OnRefineSuccess((short)equipID, refineLv);
    }
    /// <summary>
    /// Only the Pet layer handles a transfer; the Kid layer is not notified and no home state
    /// changes.
    /// </summary>
    public static void OnPetEquipTransfer(ActionResult actionResult)
    {
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
        {
            _petLayer.OnTransferSuccess((string)actionResult["To"]);
        }
    }
    public static void OnPetEquipChange(ActionResult actionResult)
    {
        // Every value read here is passed unchanged to both layers. Home state changes only
        // through the item rows in Children_1.
        byte action = (byte)actionResult["Action"];
        int skillId1 = (int)actionResult["SkillID1"];
        int skillId2 = (int)actionResult["SkillID2"];
        int wishskillId1 = (int)actionResult["WishSkill1"];
        int wishskillId2 = (int)actionResult["WishSkill2"];
        byte singleSkillTimes = (byte)actionResult["SingleSkillTimes"];
        byte notWishSkillTimes = (byte)actionResult["NotWishSkillTimes"];
        GlobalHome home = Global.GetInstance.Fairyland;
        var actions = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < actions.Length; i++)
        {
            home.SetBagItemNum(actions[i], "PropUUID", "", "FreePropNum", "LimitPropNum");
        }

        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.OnChangeSuccess(action, skillId1, skillId2, wishskillId1, wishskillId2, singleSkillTimes, notWishSkillTimes);

        var _kidLayer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer>("Kid");
        if (_kidLayer != null)
            _kidLayer.OnChangeSuccess(action, skillId1, skillId2, wishskillId1, wishskillId2, singleSkillTimes, notWishSkillTimes);
    }
    public static void OnPetEquipWish(ActionResult actionResult)
    {
        // These keys are wishSkill1 and wishSkill2, while OnPetEquipChange reads WishSkill1 and
        // WishSkill2; each must match its own reply.
        int wishSkill1 = (int)actionResult["wishSkill1"];
        int wishSkill2 = (int)actionResult["wishSkill2"];

        PetLayer _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.OnWishSuccess(wishSkill1, wishSkill2);

        var _kidLayer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer>("Kid");
        if (_kidLayer != null)
            _kidLayer.OnWishSuccess(wishSkill1, wishSkill2);
    }
    /// <summary>
    /// 宠物存精
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetLife(ActionResult actionResult)
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        var actions = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < actions.Length; i++)
        {
            var petUUID = (string)actions[i]["PetUUID"];
            // Life arrives as int and is narrowed to ushort. Rows whose UUID matches no pet are
            // ignored.
            var life = (ushort)(int)actions[i]["Life"];
            var inchemy = (int)actions[i]["InnerAlchemy"];
            var pet = home.FindPet(petUUID);
            if (pet != null)
            {
                pet.life = life;
                pet.InnerAlchemy = inchemy;
            }
        }
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.UpatePetList(true);
    }
    /// <summary>
    /// 宠物特质
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetPetProperty(ActionResult actionResult)
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        // Only Xueqi and Speed are updated. RefreshPetListInfo is then called instead of notifying
        // any layer.
        var actions = (ActionResult[])actionResult["PetList"];
        for (int i = 0; i < actions.Length; i++)
        {
            var uuid = (string)actions[i]["PetUUID"];
            var xueqi = (int)actions[i]["Xueqi"];
            var speed= (ushort)(int)actions[i]["Speed"]; 
            var pet = home.FindPet(uuid);
            if (pet != null)
            {
                pet.xueqi = xueqi;
                pet.speed = speed;
            }
        }
        home.RefreshPetListInfo();
    }
    /// <summary>
    /// 宠物领悟
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnComprehensingSkill(ActionResult actionResult)
    {
        var petUUID = (string)actionResult["PetUUID"];
        var pet = Global.GetInstance.Fairyland.FindPet(petUUID);
        var type = (byte)actionResult["Type"];
        var skillId = (int)actionResult["SkillId"];
        // A type above 0 makes skillId the current InnerAlchemySkillId and clears
        // InnerAlchemySkillIdNew, so type 1 with 5 leaves (5, 0). Type 0 only sets
        // InnerAlchemySkillIdNew to 5 and keeps the current ID.
        if (type > 0)
        {
            pet.InnerAlchemySkillId = skillId;
            pet.InnerAlchemySkillIdNew = 0;
        }
        else
        {
            pet.InnerAlchemySkillIdNew = skillId;
        }
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.UpdateInchemy(type, skillId);
    }
    /// <summary>
    /// 宠物领悟
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnActiveSkill(ActionResult actionResult)
    {
        var petUUID = (string)actionResult["PetUUID"];
        var pet = Global.GetInstance.Fairyland.FindPet(petUUID);
        // Only a byte of 1 activates it, and the stored flag is what the layer receives.
        pet.isActiveAlchemy = (byte)actionResult["IsActiveAlchemy"] == 1;
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.OnActiveInchemy(pet.isActiveAlchemy);
    }
    public static void OnPetEquipInlay(ActionResult actionResult)
    {
        GlobalHome home = Global.GetInstance.Fairyland;
        // HomeCoin is replaced with the reply's total, and item rows update the bag before either
        // layer is notified.
        home.HomeCoin = (int)actionResult["HomeCoin"];
        var actions = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < actions.Length; i++)
        {
            home.SetBagItemNum(actions[i], "PropUUID", "", "FreePropNum", "LimitPropNum");
        }
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.OnInlaySuccess(actionResult);

        var _kidLayer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer>("Kid");
        if (_kidLayer != null)
            _kidLayer.OnInlaySuccess(actionResult);

        // The sound plays whether or not any layer is open.
        AudioManager.PlayAudio("Sound/Game/xiangqian");
    }
    public static void OnPetEquipStoneTransfer(ActionResult actionResult)
    {
        // Both layers receive the whole reply and read their own fields from it. The sound below
        // plays regardless of which layers are open.
        var _petLayer = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
        if (_petLayer != null)
            _petLayer.OnStoneTransferSuccess(actionResult);

        var _kidLayer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer>("Kid");
        if (_kidLayer != null)
            _kidLayer.OnStoneTransferSuccess(actionResult);

        AudioManager.PlayAudio("Sound/Game/chaixie");
    }
}
