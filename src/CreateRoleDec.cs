/*
 * Handles server results about the player's role. Each method takes an ActionResult and, except
 * OnDeathLostExp, returns early when it is null. The values are copied into the shared
 * Global.GetInstance.Fairyland object and GameEnvironment flags, and then any UI layers that are
 * loaded, found by name through GetSceneLayerController, are refreshed. OnCreateRole handles first
 * entry: it spawns the role model, loads the MyWorld scene, sends follow-up requests for
 * equipment, skills, role detail, buffs and more, and plays the StartAudio story before entering
 * the world map. When a Battle layer exists, OnCallRoleInfoChange and OnDeathLostExp defer their
 * UI work with AddCallbackAtEnd.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


//  存放所有关于角色的返回值解析
public class CreateRoleDec
{
    /// <summary>
    /// 创建角色
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnCreateRole(ActionResult actionResult)
    {
        // A null result means the request failed, so nothing in Global or GameEnvironment is
        // changed and VoiceLogin is not called.
        if (actionResult == null)
        {
            Debug.Log("创建角色失败");
            return;
        }

        //显示银币和仙石

        Global.GetInstance.Cert = (int)actionResult["Cert"];
        GlobalHome home = Global.GetInstance.Fairyland;
        home.HomeCoin = (int)actionResult["HomeCoin"];
        home.Xianshi = (int)actionResult["XianStone"];
        home.HomeLevel = (int)actionResult["HomeLevel"];//角色等级
        home.HomeExp = (int)actionResult["HomeExp"];//角色经验
        home.HomeLevelUpExp = (int)actionResult["LevelUpExp"];//升级需要经验
        // ModeId arrives boxed as int and is narrowed to byte, so values above 255 keep only their
        // low eight bits.
        home.MyRole = (byte)(int)actionResult["ModeId"];
        // A boxed value can only be unboxed to its exact type, so RoleLv is unboxed as short first
        // and then narrowed. Casting straight to byte would throw InvalidCastException.
        home.RoleLv = (byte)(short)actionResult["RoleLv"];
        home.RoleId = (int)actionResult["RoleId"];
        home.RoleName = (string)actionResult["RoleName"];//角色名字
        home.MoveSpeed = (byte)actionResult["MoveSpeed"];//角色移动速度
        short clientUI = (short)actionResult["ClientUI"];
        // ClientUI packs flags into bits. For example, 13 (binary 1101) gives OpnTranferRoleBit 13
        // & 3 = 1, IsFly true from bit value 4 and IsTimeLimitRecharge true from bit value 8.
        GameEnvironment.GetInstance.OpnTranferRoleBit = (byte)(clientUI & 3);
        GameEnvironment.GetInstance.IsFly = (clientUI & 4) != 0;
        GameEnvironment.GetInstance.IsTimeLimitRecharge = (clientUI & 8) != 0;

        // If the MyWorld layer already exists under NormalLayer, the whole spawn-and-load chain is
        // skipped and only the values above are refreshed.
        if(GameEnvironment.GetInstance.transform.Find("NormalLayer/MyWorld")==null)
        {
            //只请求大世界UI， 短线重连情况下不重新进入大世界
            int x = 0;
            int y = 0;
            // Integer division pairs role values: MyRole 0 or 1 takes case 0, 2 or 3 takes case 1,
            // and so on up to 8 or 9 for case 4. Any larger value matches no case and leaves the
            // spawn point at (0, 0). The int overload of UnityEngine.Random.Range excludes its
            // maximum, so case 0 gives x in 65..94 and y in 299..318.
            switch (home.MyRole / 2)
            {
                case 0://飘渺山庄
                    x = UnityEngine.Random.Range(65, 95);
                    y = UnityEngine.Random.Range(299, 319);
                    break;
                case 1://天机宫
                    x = UnityEngine.Random.Range(499, 529);
                    y = UnityEngine.Random.Range(293, 312);
                    break;
                case 2://神武门
                    x = UnityEngine.Random.Range(287, 308);
                    y = UnityEngine.Random.Range(500, 530);
                    break;
                case 3://明玉宫
                    x = UnityEngine.Random.Range(286, 311);
                    y = UnityEngine.Random.Range(73, 110);
                    break;
                case 4://皓月殿
                    x = UnityEngine.Random.Range(355, 395);
                    y = UnityEngine.Random.Range(351, 381);
                    break;
            }
            // LoadLayer is shown here and hidden only after the StartAudio scene has loaded, so it
            // covers both the model load and the MyWorld scene load.
            GameEnvironment.GetInstance.transform.Find("LoadLayer").gameObject.SetActive(true);
            // The prefab name comes from EstablishData.GetModel for the role value in the
            // Roles/MyRole group. The callback runs once the asset is ready, so everything inside
            // it happens after VoiceLogin below.
            GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles/MyRole", EstablishData.GetInstance.GetModel(home.MyRole).ToString(), delegate (UnityEngine.Object obj)
            {
                // x and y are captured by this closure and by overAction, so the model spawns at
                // the ground point (x, 0, y) that is later passed to EnterWorldMap.
                GameObject go = UnityEngine.Object.Instantiate(obj, new Vector3(x, 0, y), Quaternion.identity) as GameObject;
                go.AddComponent<RoleController>();
                // DontDestroyOnLoad keeps the role object alive through the MyWorld and StartAudio
                // scene loads that follow.
                UnityEngine.Object.DontDestroyOnLoad(go);
                RoleController.GetInstance.CreateSelfEntity(ScreenMapType.SMT_World);
                GameEnvironment.GetInstance.LoadScene("MyWorld", false, true, delegate (GameObject worldLayer)
                {
							//获取凌云仙旅装备信息
							EquipEnc.GetEquipInfo();
                    //获取仓库信息
                    HomeLogicEnc.ReqHomeItemIdList();
                    //获取技能信息
                    SkillEnc.GetSkillList();
                    //获取凌云仙旅角色详细
                    CreateRoleEnc.RequestRoleInfo();
                    //获取凌云仙旅玩家Buff信息
                    CreateRoleEnc.GetPlayerBuff();
					//获取离线聊天信息
					CreateRoleEnc.GetChatInfoOffLine();
					//获取宠物列表
					PetEnc.GetPetList("");
                    //获取战灵信息
                    WarSpiritEnc.GetWarSpiriInfo();


                    BattleEnc.IsPullbackIntoBattle = true;
                    //弹出凌云仙旅故事
                    GameEnvironment.GetInstance.LoadScene("StartAudio",false, false, delegate (GameObject uiLayer)
                    {
                        GameEnvironment.GetInstance.transform.Find("LoadLayer").gameObject.SetActive(false);
                        // overAction runs only when the story layer invokes it, so the world-map
                        // entry and the task-item request wait for the story to end. LoadLayer is
                        // shown again to cover the map entry.
                        uiLayer.GetComponent<StartAudioLayer>().overAction = () =>
                        {
                            GameEnvironment.GetInstance.transform.Find("LoadLayer").gameObject.SetActive(true);
                            MapEnc.EnterWorldMap(6, x, y);
                            JYTaskItemEnc.GetTaskItemList();
                        };
                    });

                });
            });
        }

        // This runs on every non-null result, on first entry and on reconnect alike, and before
        // any of the asynchronous loads above finish.
        GameEnvironment.GetInstance.VoiceLogin();
    }

    /// <summary>
    /// 获取凌云仙旅角色详细
    /// </summary>
    public static void OnRequestRoleInfo(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取信息失败");
            return;
        }
        //显示信息
        GlobalHome home = Global.GetInstance.Fairyland;
        home.CurHp = (int)actionResult["HP"];//当前血量
        home.MaxHp = (int)actionResult["HPLimit"];//上限血量
        home.CurMp = (int)actionResult["MP"];//当前法力
        home.MaxMp = (int)actionResult["MPLimit"];//上限法力
        home.CurExp = (int)actionResult["RoleExp"];
        // Like RoleLv in OnCreateRole, this must be unboxed as short before being narrowed.
        home.RoleLv = (byte)(short)actionResult["RoleLv"];
        home.RoleName = (string)actionResult["RoleName"];
        home.GangName = (string)actionResult["FactionName"];
        int dexterity = (int)actionResult["Dexterity"];
        int speed = (int)actionResult["Speed"];
        int attack = (int)actionResult["Attack"];
        int defense = (int)actionResult["Defense"];
        // The short fields are unboxed as short and then widened to int, while the int fields
        // above are unboxed directly. Each cast must match the type the server sent, or the unbox
        // throws.
        int jinStr = (short)actionResult["JinStrengthen"];
        int muStr = (short)actionResult["MuStrengthen"];
        int shuiStr = (short)actionResult["ShuiStrengthen"];
        int huoStr = (short)actionResult["HuoStrengthen"];
        int tuStr = (short)actionResult["TuStrengthen"];
        int jinRes = (short)actionResult["JinResistance"];
        int muRes = (short)actionResult["MuResistance"];
        int shuiRes = (short)actionResult["ShuiResistance"];
        int huoRes = (short)actionResult["HuoResistance"];
        int tuRes = (short)actionResult["TuResistance"];
        int qipo = (short)actionResult["QiPo"];
        int hit = (short)actionResult["Hit"];
        int dodge = (short)actionResult["Dodge"];
        int crit = (short)actionResult["Crit"];
        int toughness = (short)actionResult["Toughness"];
        int fengQiang = (short)actionResult["FengQiang"];
        int fengKang = (short)actionResult["FengKang"];
        int vitality = (int)actionResult["VitalityValue"];
        int power = (int)actionResult["Power"];
        string skillZpy = (string)actionResult["FactionName"];
        home.EvilValue = (int)actionResult["EvilValue"];
        //服务器相同开服时间，用于显示仙缘宝箱时间同步
        DateTime openServerDateTime = DateTime.FromBinary((long)actionResult["ServerOpenDateTime"]);
    
        // RoleLayer.GetText reads this array by position. It holds 23 values: dexterity, speed,
        // attack, defense, five strengths, five resistances, QiPo through FengKang, then vitality
        // and power. Adding or reordering an entry shifts every later one.
        int[] buff = new int[] { dexterity, speed, attack, defense, jinStr, muStr, shuiStr, huoStr, tuStr, jinRes, muRes, shuiRes, huoRes, tuRes, qipo, hit, dodge, crit, toughness, fengQiang, fengKang, vitality, power };
        //角色界面已显示
        RoleLayer roleLayer = GameEnvironment.GetInstance.GetSceneLayerController<RoleLayer>("Role");
        // The attribute array and the server open time are used only when the role layer is open.
        // Otherwise they are dropped and a fly-up info request is sent instead.
        if (roleLayer != null)
        {
            roleLayer.GetText(skillZpy, buff, openServerDateTime);
        }
        else
        {
            //获取飞升状态信息
            SoulEnc.GetFlyUpInfo();
            
        }
        //通知大世界界面刷新
        MyWorldLayer myWorldLayer = GameEnvironment.GetInstance.GetSceneLayerController<MyWorldLayer>("MyWorld");
        if (myWorldLayer != null)
        {
            myWorldLayer.UpdateRoleInfo();
        }
        // This is reached only on a non-null result, after the home data and any open layers have
        // been updated.
        UserloginDec.CallBackMessageAction();
    }


    /// <summary>
    /// 客户端使用普通协议请求角色的数据
    /// (HP=>玩家当前血量+MP=>玩家当前法力+HPLimit=>玩家最大血量+MPLimit=>玩家最大法力)
    /// </summary>
    public static void OnCallRoleInfoChange(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取信息失败");
            return;
        }
        //显示信息
        GlobalHome home = Global.GetInstance.Fairyland;
        home.CurHp = (int)actionResult["HP"];//当前血量
        home.MaxHp = (int)actionResult["HPLimit"];//上限血量
        home.CurMp = (int)actionResult["MP"];//当前法力
        home.MaxMp = (int)actionResult["MPLimit"];//上限法力
        home.RoleLv = (byte)(short)actionResult["RoleLv"];
        home.CurExp = (int)actionResult["RoleExp"];
        // The home values are stored at once; only the UI refresh is wrapped so that it can be
        // deferred.
        Action a = () =>
            {
                //角色界面已显示
                RoleLayer roleLayer = GameEnvironment.GetInstance.GetSceneLayerController<RoleLayer>("Role");
                if (roleLayer != null)
                {
                    roleLayer.CallBackRefreshInfo();
                }

                //通知大世界界面刷新
                MyWorldLayer myWorldLayer = GameEnvironment.GetInstance.GetSceneLayerController<MyWorldLayer>("MyWorld");
                if (myWorldLayer != null)
                {
                    myWorldLayer.UpdateRoleInfo();
                }
            };
        // While a Battle layer is loaded, the refresh is queued to run when the battle ends;
        // otherwise it runs immediately.
        Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
        if (battle != null)
        {
            battle.AddCallbackAtEnd(a);
        }
        else
        {
            a();
        }
    }
    /// <summary>
    /// 凌云仙旅角色改名
    /// </summary>
    public static void RoleRename(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取凌云仙旅角色改名失败");
            return;
        }
        // ToString is used instead of a cast, so the stored name is the text form of whatever
        // value the server sent.
        Global.GetInstance.Fairyland.RoleName = actionResult["NewRoleName"].ToString();
        RoleLayer roleLayer = GameEnvironment.GetInstance.GetSceneLayerController<RoleLayer>("Role");
        // Each layer is refreshed only if it is currently loaded.
        if (roleLayer != null)
        {
            roleLayer.RenameSuccess();
        }

        //通知大世界界面刷新
        MyWorldLayer myWorldLayer = GameEnvironment.GetInstance.GetSceneLayerController<MyWorldLayer>("MyWorld");
        if (myWorldLayer != null)
        {
            myWorldLayer.UpdateRoleInfo();
        }
    }

    /// <summary>
    /// 凌云仙旅锁定与解锁设备登陆
    /// </summary>
    public static void OnLockLogin(ActionResult actionResult)
    {
        // Unlike most other handlers here, a null result is ignored without any log.
        if (actionResult == null)
        {
            return;
        }
        //设置凌云仙旅已锁定登陆
        Global.GetInstance.Fairyland.LockMachine = (byte)actionResult["LockState"];
        SettingLayer settingLayer = GameEnvironment.GetInstance.GetSceneLayerController<SettingLayer>("Setting");
        if (settingLayer != null)
        {
            settingLayer.LockLoginResult();
        }
    }

    public static void OnGetPlayerBuff(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取玩家Buff信息失败");
            return;
        }
        // The buff list is parsed only while MyWorld is loaded; otherwise the buff data is
        // discarded, but CallBackMessageAction still runs.
        MyWorldLayer myWorldLayer = GameEnvironment.GetInstance.GetSceneLayerController<MyWorldLayer>("MyWorld");
        if (myWorldLayer != null)
        {
            List<Buff> bufflist = new List<Buff>();
            ActionResult[] playbufflist = (ActionResult[])actionResult["PlayerBuffList"];
            for (int i = 0; i < playbufflist.Length; i++)
            {
                // LastMinute is stored in remaindTime as delivered, with no conversion.
                Buff buff = new Buff((int)playbufflist[i]["ID"]);
                buff.remaindTime = (int)playbufflist[i]["LastMinute"];
                bufflist.Add(buff);
            }
            myWorldLayer.UpdatePlayerBuffList(bufflist);
        }
        UserloginDec.CallBackMessageAction();
    }

    public static void OnGetAddBuff(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("添加玩家Buff信息失败");
            return;
        }
        MyWorldLayer myWorldLayer = GameEnvironment.GetInstance.GetSceneLayerController<MyWorldLayer>("MyWorld");
        if (myWorldLayer != null)
        {
            int id = (int)actionResult["ID"];
            int LastMinute = (int)actionResult["LastMinute"];
            // A positive LastMinute adds the buff, while zero or a negative value removes it by
            // id. For example, ID 5 with LastMinute 0 calls RemoveBuff(5).
            if (LastMinute > 0)
            {
                Buff buff = new Buff(id);
                buff.remaindTime = LastMinute;
                myWorldLayer.AddPlayerBuff(buff);

                // This one id also shows a congratulation message after the buff is added.
                if(id==100009)
                {
                    GameBase.Msg("恭喜您获得了限时优惠状态", "Congratulations on obtaining a Limited-Time Discount status", true);
                }
            }
            else
            {
                myWorldLayer.RemoveBuff(id);
            }
        }
    }
    /// <summary>
    /// 查看玩家属性
    /// </summary>
    public static void OnViewPlayerAttr(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        PlayerAttrLayer playerAttrLayer = GameEnvironment.GetInstance.GetSceneLayerController<PlayerAttrLayer>("PlayerAttr");
        // If the attribute layer is not loaded, it is loaded first and receives the result in the
        // load callback. Either way, SetInfo gets the whole ActionResult unparsed.
        if (playerAttrLayer == null)
        {
            GameEnvironment.GetInstance.LoadScene("PlayerAttr", false, false, (GameObject go) =>
            {
                go.GetComponent<PlayerAttrLayer>().SetInfo(actionResult);
            });
        }
        else
        {
            playerAttrLayer.SetInfo(actionResult);
        }
    }
    /// <summary>
    /// 死亡丢经验
    /// </summary>
    public static void OnDeathLostExp(ActionResult actionResult)
    {
        // There is no null check here, so the result is expected to carry Exp and IsNoLost.
        int lostExp = (int)actionResult["Exp"];
        bool isNoLost = (byte)actionResult["IsNoLost"] == 1;
        if (isNoLost)
        {
            // When IsNoLost is 1, the local bag count of item 12003 drops by one but never below
            // zero, matching the message about losing one banner.
            int count = Global.GetInstance.Fairyland.GetBagItemNum(12003);
            if (count > 0)
            {
                count--;
            }
            Global.GetInstance.Fairyland.SetBagItemNum("12003", 12003, 0, count);
        }

        // The message is English or Chinese depending on UseEnglish. IsNoLost is checked first.
        // Otherwise a positive Exp reports the amount, so Exp 150 gives "lost 150 EXP", and Exp of
        // 0 or less reports no loss.
        string msg = PlatformAdaptManage.GetInstance.UseEnglish ? "You were unfortunately defeated, " + (isNoLost ? "The Soul-Summoning Banner on you prevents you from losing EXP, and you lose 1 Soul-Summoning Banner" : lostExp > 0 ? "lost " + lostExp.ToString() + " EXP" : "but no EXP was lost") : "你不幸战败，" + (isNoLost ? "你身上的招魂幡使你免受经验损失，你失去1个招魂幡" : lostExp > 0 ? "损失了" + lostExp.ToString() + "经验" : "但没有损失经验");
        ChatInfo chatInfo = new ChatInfo();
        chatInfo.msg = msg;
        ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        chatInfo.dateTime = DateTime.Now;
        // The system chat line is added right away, while the popup below waits for the battle to
        // end if a Battle layer is loaded.
        if (chatJyLayer != null)
        {
            chatJyLayer.AddSystemChat(chatInfo);
        }
        Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
        if (battle != null)
        {
            battle.AddCallbackAtEnd(()=> 
            {
                GameBase.Msg(msg, null, true);
            });
        }
		else
		{
            GameBase.Msg(msg, null, true);
        }

    }
    /// <summary>
    /// 转换门派
    /// </summary>
    public static void OnZhuanZhi(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        // CostXianShi is unboxed as ushort and Group as byte. Group is the target faction, used
        // both for the names in the dialog and for the new model.
        ushort costXianshi = (ushort)actionResult["CostXianShi"];
        int feedback = (int)actionResult["XianShi"];
        byte group = (byte)actionResult["Group"];
        // An XianShi value of -1 leads to a confirmation dialog. Its first option confirms through
        // UseItemPasswordSure and then sends request 3048 with the group. Any other value is
        // handled as a completed transfer.
        if (feedback == -1)
        {
            GameBase.CreateDialog((DialogLayer dl) =>
            {
                dl.SetContent("门派转换", "你将要转入门派" + EstablishData.GetInstance.GetSchoolNameBySchoolId(group), true, null
                    ,"Faction conversion" ,"You are about to join the faction "+ EstablishData.GetInstance.GetSchoolNameBySchoolId(group));
                dl.AddOption("确定转入", delegate ()
                {
                    Global.GetInstance.Fairyland.UseItemPasswordSure(
                        string.Format("转入到{0}门下需要{1}个门派转换卡，你确定要继续吗？",EstablishData.GetInstance.GetSchoolNameBySchoolId(group),costXianshi), 
                        delegate (string inputPassword)
                        {
                            ActionParam ap  = new ActionParam();
                            ap ["group"] = group;
                            Global.GetInstance.FairylandNet.Send(3048, null, ap);
                        },false, string.Format("To join the {0} faction, you need {1} Faction Change Card. Are you sure you want to continue?", EstablishData.GetInstance.GetSchoolNameBySchoolId(group), costXianshi));

                }
                    ,"Confirm transfer-in");
                // The second option only loads the SkillList layer for the target group; it sends
                // nothing.
                dl.AddOption("查看门派招式", delegate ()
                {
                    GameEnvironment.GetInstance.LoadScene("SkillList", false, false, (GameObject go) => 
                    {
                        go.GetComponent<SkillListLayer>().SetGroup(group);
                    });
                }
                ,"View faction skills");
            });
        }
        else
        {
            // MyRole is set before the model swap, so any later read of the home object sees the
            // new group.
            Global.GetInstance.Fairyland.MyRole = group;
            GameBase.Msg("恭喜你已转入" + EstablishData.GetInstance.GetSchoolNameByModelId(group) + "门下", 
                "Congratulations, you have been transferred to the faction " + EstablishData.GetInstance.GetSchoolNameByModelId(group), true);
            ChatInfo chatInfo = new ChatInfo();
            chatInfo.msg = PlatformAdaptManage.GetInstance.UseEnglish ? "Successfully converted faction, cost " + costXianshi.ToString() + " Immortal Stone" : "转换门派成功，花费" + costXianshi.ToString() + "仙石";
            ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
            chatInfo.dateTime = DateTime.Now;
            if (chatJyLayer != null)
            {
                chatJyLayer.AddSystemChat(chatInfo);
            }
            // Position, rotation and horse are read before DestroyImmediate removes the old role
            // object, so the new model appears in the same spot with the same mount.
            Vector3 samePosition = RoleController.GetInstance.transform.position;
            Quaternion sameRotation= RoleController.GetInstance.transform.rotation;
            byte horse = RoleController.GetInstance.HorseId;
            UnityEngine.Object.DestroyImmediate(RoleController.GetInstance.gameObject);
            // Here the prefab name is the group value itself; OnCreateRole instead passes the role
            // value through EstablishData.GetModel.
            GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles/MyRole", group.ToString(), (UnityEngine.Object obj) =>
            {
                GameObject go = UnityEngine.Object.Instantiate(obj, samePosition, sameRotation) as GameObject;
                go.AddComponent<RoleController>();
                UnityEngine.Object.DontDestroyOnLoad(go);
                MyWorldLayer.GetInstance.UpdateRoleModel();
                RoleController.GetInstance.SetHorse(horse);
            });

            //重新请求技能招式
            SkillEnc.GetSkillList();
            // The skill and equipment requests go out immediately, without waiting for the new
            // model to finish loading.
            EquipEnc.GetEquipInfo();
        }
    }
}
