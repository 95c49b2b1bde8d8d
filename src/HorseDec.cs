/*
 * Applies server replies about mounts to the shared GlobalHome store from
 * Global.GetInstance.Fairyland, to RoleController and to the HorseRiding layer. The list reply
 * clears the store and rebuilds each horse, including eight skill slots looked up from HorseData
 * by horse id, with acquired ones flagged. Experience, star and skill replies write consumed item
 * counts back to the bag. These replies, and the release and ride replies, then reach the
 * HorseRiding layer only if it is open. Numeric fields are read by unboxing, so each boxed type
 * must match its cast exactly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HorseDec
{
    public static void OnGethorseList(ActionResult actionResult) {
        if (actionResult == null) {
            Debug.Log("获取坐骑列表失败");
            return;
        }

        GlobalHome _home = Global.GetInstance.Fairyland;
        // The store is emptied first so the reply fully replaces the local horse list rather than
        // adding to it.
        _home.HorseClear();

        // Children_1 holds one result per horse; an empty array leaves the store empty but still
        // refreshes it and fires the login callback.
        ActionResult[] _horseList = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < _horseList.Length; i++) {
            HomeHorse _mHorse = new HomeHorse();
            _mHorse.uuid = (string)_horseList[i]["HorseUUID"];
            _mHorse.id = (int)_horseList[i]["HorseId"];
            _mHorse.model = (byte)_horseList[i]["Model"];
            _mHorse.level = (ushort)_horseList[i]["Lv"];
            _mHorse.StarLevel = (byte)_horseList[i]["Star"];
            _mHorse.exp = (int)_horseList[i]["Exp"];
            _mHorse.lingli = (ushort)_horseList[i]["Damage"];
            _mHorse.xueqi = (ushort)_horseList[i]["Hp"];
            _mHorse.zhenqi = (ushort)_horseList[i]["Mp"];
            _mHorse.speed = (ushort)_horseList[i]["Speed"];
            // An IsBattle of 1 marks the ridden horse; any other value means not ridden.
            _mHorse.isRide = (byte)_horseList[i]["IsBattle"] == 1 ? true : false;
            // The role is put on this horse's model only when it is not already riding, so a mount
            // already shown is not replaced.
            if(_mHorse.isRide && !RoleController.GetInstance.IsRide) {
                RoleController.GetInstance.SetHorse(_mHorse.model);
            }
            _mHorse.horseDodge = (ushort)_horseList[i]["Dodge"];
            _mHorse.horseCrit = (ushort)_horseList[i]["Crit"];

            _mHorse.jinStregthen = (short)_horseList[i]["JinPower"];
            _mHorse.muStrengthen = (short)_horseList[i]["MuPower"];
            _mHorse.shuiStrengthen = (short)_horseList[i]["ShuiPower"];
            _mHorse.huoStrengthen = (short)_horseList[i]["HuoPower"];
            _mHorse.tuStrengthen = (short)_horseList[i]["TuPower"];


            // Skills is a semicolon-separated list of acquired skill ids, for example "12;40".
            string _skillList = (string)_horseList[i]["Skills"];
            // All eight slots are built from the horse's table data in slot order 1 to 8, whatever
            // the reply lists; the reply only decides which slots are flagged.
            _mHorse.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID1((short)_mHorse.id)));
            _mHorse.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID2((short)_mHorse.id)));
            _mHorse.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID3((short)_mHorse.id)));
            _mHorse.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID4((short)_mHorse.id)));
            _mHorse.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID5((short)_mHorse.id)));
            _mHorse.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID6((short)_mHorse.id)));
            _mHorse.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID7((short)_mHorse.id)));
            _mHorse.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID8((short)_mHorse.id)));

            // An empty string means no skills are acquired and skips parsing. For "12;40", entries
            // whose id is 12 or 40 get isGet set, and a non-numeric piece makes int.Parse throw.
            if (_skillList != string.Empty)
            {
                string[] list = _skillList.Split(';');
                foreach (var item in list)
                {
                    int id = int.Parse(item);
                    foreach (var item2 in _mHorse.skillList)
                    {
                        if (item2.id == id)
                        {
                            item2.isGet = true;
                        }
                    }
                 }
            }
            _home.AddHorse(_mHorse);
        }

        // Refresh and the login callback run once, after all horses are added, not once per horse.
        _home.RefreshHorseListInfo();
        UserloginDec.CallBackMessageAction();
    }


    public static void OnAddExp(ActionResult actionResult) {

        // Each child carries one consumed item's new free and limited counts, which are written
        // back to the bag before the UI is told.
        ActionResult[] _propList = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < _propList.Length; i++)
        {
            Global.GetInstance.Fairyland.SetBagItemNum(_propList[i], "ItemUUID", "", "FreePropNum", "LimitPropNum");
        }

        HorseLayer horEvolveLayer = GameEnvironment.GetInstance.GetSceneLayerController<HorseLayer>("HorseRiding");
        if (horEvolveLayer != null)
        {
            string horseUuid = (string)actionResult["HorseUUID"];
            // Level arrives boxed as int and is narrowed to ushort after unboxing, so a value of
            // 65536 would become 0.
            horEvolveLayer.AddExpSuccess((ushort)(int)actionResult["Level"], (int)actionResult["Exp"], horseUuid);
        }
    }
    public static void OnAddStar(ActionResult actionResult) {

        ActionResult[] _propList = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < _propList.Length; i++)
        {
            Global.GetInstance.Fairyland.SetBagItemNum(_propList[i], "ItemUUid", "", "FreePropNum", "LimitPropNum");
        }

        // The UI is updated only if HorseRiding is open; otherwise the bag update is the only
        // effect.
        HorseLayer horEvolveLayer = GameEnvironment.GetInstance.GetSceneLayerController<HorseLayer>("HorseRiding");
        if (horEvolveLayer != null) {
            string horseUuid = (string)actionResult["HorseUUID"];
            horEvolveLayer.OnUpStarSuccess((short)actionResult["Star"], horseUuid);
        }
    }

    public static void OnUncompensatedRestHorse(ActionResult actionResult) {
        string s = (string)actionResult["HorseUUID"];
        // The message is shown whether or not the HorseRiding layer is open.
        GameBase.Msg("放生成功", "Release successfully", true);
        HorseLayer horEvolveLayer = GameEnvironment.GetInstance.GetSceneLayerController<HorseLayer>("HorseRiding");
        if (horEvolveLayer != null) {
            horEvolveLayer.RestHorseSuccess();
        }
    }

    public static void OnGetLingShiReleaseHorse(ActionResult actionResult) {
        int lingshi = (int)actionResult["LingStone"];
        // The gain is the new total minus the stored total, so it must be computed before Lingshi
        // is overwritten below; a stored 100 and a LingStone of 250 report 150.
        GameBase.Msg(string.Format("放生成功，获得{0}灵石", lingshi - Global.GetInstance.Fairyland.Lingshi), string.Format("Release successfully, obtain {0} Spirit Stone", lingshi - Global.GetInstance.Fairyland.Lingshi), true);
        Global.GetInstance.Fairyland.Lingshi = lingshi;
        HorseLayer horEvolveLayer = GameEnvironment.GetInstance.GetSceneLayerController<HorseLayer>("HorseRiding");
        if (horEvolveLayer != null) {
            horEvolveLayer.RestHorseSuccess();
        }

    }

    /// <summary>
    /// Only the open HorseRiding layer reacts; the stored horse's isRide is not changed here.
    /// </summary>
    public static void OnIsRide(ActionResult actionResult) {
        HorseLayer horEvolveLayer = GameEnvironment.GetInstance.GetSceneLayerController<HorseLayer>("HorseRiding");
        if (horEvolveLayer != null) {
            horEvolveLayer.ChangeHorseSuccess((byte)actionResult["State"]);
        }
    }


    public static void OnGraspSkill(ActionResult actionResult) {

        ActionResult[] _propList = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < _propList.Length; i++)
        {
            Global.GetInstance.Fairyland.SetBagItemNum(_propList[i], "ItemUUID", "", "FreePropNum", "LimitPropNum");
        }

        HorseLayer horEvolveLayer = GameEnvironment.GetInstance.GetSceneLayerController<HorseLayer>("HorseRiding");
        if (horEvolveLayer != null) {
            string horseUuid = (string)actionResult["HorseUUID"];
            horEvolveLayer.OnGraspSuccess((int)actionResult["SkillId"], horseUuid);
        }
    }


    public static void OnExchangeHorse(ActionResult actionResult) {
        // Exchange replies carry their consumed items under Children_2, not Children_1.
        ActionResult[] _propList = (ActionResult[])actionResult["Children_2"];
        for (int i = 0; i < _propList.Length; i++)
        {
            Global.GetInstance.Fairyland.SetBagItemNum(_propList[i], "ItemUUID", "", "FreePropNum", "LimitPropNum");
        }
        // Rather than editing the store locally, the full horse list is requested again.
        HorseEnc.GetHorseList();
    }

    public static void OnChangeMoveSpeed(ActionResult actionResult) {
        // Both a null result and a missing RoleController are ignored.
        if (actionResult != null && RoleController.GetInstance != null){
            RoleController.GetInstance.MoveSpeed = (float)actionResult["MoveSpeed"];
        }
    }

    internal static void OnSwitchModel(ActionResult actionResult) {
        string l_horse = (string)actionResult["HorseUuid"];
        byte l_horseModel = (byte)actionResult["NewModelId"];
        byte l_horseId = (byte)actionResult["HorseId"];

        // The horse is looked up by uuid in the shared store and edited in place.
        HomeHorse home = Global.GetInstance.Fairyland.FindHorse(l_horse);
        home.model = l_horseModel;
        // A ridden horse gets its new model applied to the role straight away.
        if (home.isRide) {
            RoleController.GetInstance.SetHorse(home.model);
        }

        // A nonzero HorseId means the horse itself changes, so its skills and stats are rebuilt;
        // zero means only the model changes.
        if(l_horseId != 0) {
            home.id = l_horseId;
            // Acquired skills are remembered by slot index, not by id, because the ids change with
            // the horse id; slots 0 and 3 flagged before stay flagged after.
            List<int> l_skills = new List<int>();
            for(int i = 0;i< home.skillList.Count;i++) {
                if(home.skillList[i].isGet) {
                    l_skills.Add(i);
                }
            }
            home.skillList.Clear();
            home.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID1(l_horseId)));
            home.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID2(l_horseId)));
            home.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID3(l_horseId)));
            home.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID4(l_horseId)));
            home.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID5(l_horseId)));
            home.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID6(l_horseId)));
            home.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID7(l_horseId)));
            home.skillList.Add(new HorseSkill(HorseData.GetInstance.GetSkillID8(l_horseId)));

            for (int i = 0; i < home.skillList.Count; i++) {
                if (l_skills.Contains(i)) {
                    home.skillList[i].isGet = true;
                }
            }

            // Stats come from this reply and replace the old ones only when the horse changes.
            home.lingli = (ushort)actionResult["Damage"];
            home.xueqi = (ushort)actionResult["Hp"];
            home.zhenqi = (ushort)actionResult["Mp"];
            home.speed = (ushort)actionResult["Speed"];

             home.horseDodge = (ushort)actionResult["Dodge"];
             home.horseCrit = (ushort)actionResult["Crit"];

             home.jinStregthen = (short)actionResult["JinPower"];
             home.muStrengthen = (short)actionResult["MuPower"];
             home.shuiStrengthen = (short)actionResult["ShuiPower"];
             home.huoStrengthen = (short)actionResult["HuoPower"];
             home.tuStrengthen = (short)actionResult["TuPower"];
            GameBase.Msg("变魂成功", "Successfully transformed soul", true);
        } else {
            GameBase.Msg("变身成功", "Successfully transformed body", true);
        }

        HorseLayer horEvolveLayer = GameEnvironment.GetInstance.GetSceneLayerController<HorseLayer>("HorseRiding");
        if (horEvolveLayer != null) {
            horEvolveLayer.SwitchModelSuccess();
        }
    }
}
