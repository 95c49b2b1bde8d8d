/*
 * Handles the server replies of the login flow and turns them into client state and scene changes.
 * An account login reply sets the signing key and the zone and server ids. On reconnect it logs
 * the role in again; otherwise it records account data and loads the SelectRole scene with the
 * returned roles. A role login reply either redirects to another socket address and logs in again,
 * or fills the shared Global.GetInstance.Fairyland state. It then hands a deferred batch of
 * requests to SwithMap, which runs it once the MyWorld scene exists and enters the map the reply
 * names. The other handlers route password, role deletion, transfer and error replies to whichever
 * layer is open.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using System.Collections.Generic;

// login邏輯處理(dec:disscuss 通訊層以下的邏輯處理)
// 收到服務器的回應後,作出處理
public class UserloginDec {

    // 登錄服務器成功返回
    public static void OnLoginFairyServer(ActionResult actionResult) {
        // A null reply ends the handler before any sound, key or id is set.
        if (actionResult == null) {
            return;
        }

        // 播放音效
        PlatformAdaptManage.GetInstance.PlayTextSound("登录成功", "Login successful");

        // ** 设置自动重连次数为0 **
        Global.GetInstance.AutoReconnectFairylandTimes = 0;

        // 设置签名
        Global.GetInstance.FairylandNet.netWriter.SetMd5Key(GlobalMethod.GetDecryptSignKey((string)actionResult["Sign"]));

        // 保存原来的区号，服务器号
        int oldZoneId = Global.GetInstance.ZoneId;
        // Both old ids are read before the reply overwrites them, so the check below can tell
        // whether a reconnect landed on a different zone and server.
        int oldServerId = Global.GetInstance.ServerId;

        // 设置区id  大区等可能在其它方法中，已经保存了大区和UserId，这里重复确认下
        Global.GetInstance.ZoneId = (int)actionResult["ZoneId"];
        Global.GetInstance.ServerId = (int)actionResult["ServerId"];

        // 如果此时已经重连后，服务器已经切换到新的服务器上，
        // 需要重新发起登录角色的请求，否则会出现游戏界面操作异常！
        if (MyWorldLayer.GetInstance != null) {
            // The role is logged in again only when the world layer exists and both the zone id
            // and the server id differ from the saved ones; the return skips the login-screen
            // handling.
            if (oldZoneId != Global.GetInstance.ZoneId && oldServerId != Global.GetInstance.ServerId) {
                UserLoginEnc.LoginFairylandRole(Global.GetInstance.Fairyland.RoleId);
                return;
            }
        }

        // A missing Login layer means the reply came outside the login screen, which the code
        // treats as a reconnect.
        LoginLayer login = GameEnvironment.GetInstance.GetSceneLayerController<LoginLayer>("Login");
        if (login == null) {
            // 重连的时候
            if (Global.GetInstance.Fairyland.RoleId > 0) {
                // With no role id yet (zero or less), nothing is sent and the handler just
                // returns.
                UserLoginEnc.LoginFairylandRole(Global.GetInstance.Fairyland.RoleId);
            }
            return;
        }

        ///////////////////////////////
        // 增加'Account','Password','Idno' 记录到KeyChain+UserDefault+注册表
        login.OnAddAccount();

        // 标记为自动登录
        Global.GetInstance.UnAutoLogin = true;

        // The ActionResult values are boxed, so each cast must match the stored type exactly or
        // the unboxing throws.
        Global.GetInstance.UserID = (UInt32)actionResult["UserId"];
        // Any nonzero value counts as true.
        Global.GetInstance.WeChatLogin = ((int)actionResult["WeChatLogin"] != 0);

        // 保存绑定手机
        Global.GetInstance.Telephone = actionResult["Telephone"].ToString();

        // 公测时need直接为flase，需要设置密码时，前端自发模拟弹出输入层
        Global.GetInstance.NeedSetLogonPwd = (bool)actionResult["NeedSetLogonPwd"];

        Global.GetInstance.IdNo = (string)actionResult["idno"];
        Debug.Log("是否微信登录：" + Global.GetInstance.WeChatLogin + ",\t绑定手机:" + Global.GetInstance.Telephone + ",\t是否要设置密码:" + Global.GetInstance.NeedSetLogonPwd + ",ZoneId:" + Global.GetInstance.ZoneId + ",SvrId:" + Global.GetInstance.ServerId + ",idno:" + Global.GetInstance.IdNo);

        // Main相机使能
        Transform root=GameEnvironment.GetInstance.transform;
        // With graphics turned off, the main camera stops rendering and the BlackMask object is
        // shown instead.
        if (!GamePrefs.GraphicsEnable) {
            root.Find("MainCamera").GetComponent<Camera>().enabled=false;
            root.Find("BlackMask").gameObject.SetActive(true);
        }

        List<RoleInfo> roleInfoList = new List<RoleInfo>();
        // Each entry of RoleList becomes one RoleInfo, in the same order; an empty array still
        // loads SelectRole with an empty list.
        ActionResult[] lst = (ActionResult[])actionResult["RoleList"];
        foreach (ActionResult res in lst) {
            RoleInfo roleInfo = new RoleInfo();
            roleInfo.roleId = (int)res["RoleId"];
            roleInfo.level = (int)res["RoleLv"];
            roleInfo.name = (string)res["RoleName"];
            roleInfo.modelId = (short)res["ModeId"];
            // LastLoginTime arrives as a long in DateTime binary form, while CanDelRoleTime on the
            // next line is already a DateTime.
            roleInfo.lastLoginTime = DateTime.FromBinary((long)res["LastLoginTime"]);
            roleInfo.dtCanDelRole = (DateTime)res["CanDelRoleTime"];
            roleInfoList.Add(roleInfo);
        }
        // The list and the reply are captured by the callback, so the SelectRole layer gets its
        // roles and the server's "now" string only after the scene has loaded.
        GameEnvironment.GetInstance.LoadScene("SelectRole", false, true, delegate (GameObject obj) {
            SelectRoleLayer selectRoleLayer = obj.GetComponent<SelectRoleLayer>();
            selectRoleLayer.listRole = roleInfoList;
            selectRoleLayer.dtNow = (string)actionResult["now"];
        });
    }
    /// <summary>
    /// The callback is invoked at once, on the caller's stack.
    /// </summary>
    private static void AddMessageAction(Action cb) {
        cb();
    }
    public static void CallBackMessageAction() {

    }

    // 登陆角色服务器成功返回
    public static void OnLoginFairyRole(ActionResult actionResult) {
        if (actionResult == null) {
            return;
        }

        // A nonzero port means the server is redirecting the role to another socket address
        // instead of sending role data.
        UInt16 port = (UInt16)actionResult["Port"];
        if (port > 0) {
            // 仙界登录流程重定向 添加一个socket地址字符串
            string ip = (string)actionResult["Ip"];
            // The address is the Ip string, a colon and the port, so port 9000 ends in ":9000";
            // LoginFairyland then connects using this value.
            GlobalHome.SOCKET_URL = string.Format("{0}:{1}", ip, port);

            Global.GetInstance.Fairyland.RoleId = (Int32)actionResult["RoleId"];

            Debug.Log("跳转" + ip + ":" + port);
            // The return skips all role-state parsing; the real role data comes from the next
            // login reply on the new address.
            UserLoginEnc.LoginFairyland(false);

            return;
        }

        // Only the value 1 marks cross-server state.
        Global.GetInstance.Fairyland.IsCrossServer = ((Byte)actionResult["CrossServer"] == 1);
        if (Global.GetInstance.Fairyland.IsCrossServer) {
            GameBase.Msg("你正处于跨服状态，可通过传送界面回到原服", "You are currently in a cross-server state. You can return to your original server through the teleportation interface.");
        }

        // Fairyland is read once into homeIns, so the assignments below write to that shared
        // object.
        Global.GetInstance.Cert = (Int32)actionResult["Cert"];

        GlobalHome homeIns = Global.GetInstance.Fairyland;

        // 灵石
        homeIns.Lingshi = (Int32)actionResult["LingStone"];

        // 红钻:仙石
        homeIns.Xianshi = (Int32)actionResult["XianStone"];

        //仙币
        homeIns.HomeCoin = (Int32)actionResult["HomeCoin"];

        // 仙境等级
        homeIns.HomeLevel = (Int32)actionResult["HomeLevel"];

        // 仙境经验
        homeIns.HomeExp = (Int32)actionResult["HomeExp"];

        // 仙境升级经验
        homeIns.HomeLevelUpExp = (Int32)actionResult["HomeLevelUpExp"];

        // 我的角色
        homeIns.MyRole = (byte)(Int32)actionResult["ModeId"];

        // 我的等级
        homeIns.RoleLv = (UInt16)actionResult["RoleLv"];

        // 我的名字
        homeIns.RoleName = (string)actionResult["RoleName"];

        // 移动速度
        homeIns.MoveSpeed = (Byte)actionResult["MoveSpeed"];

        homeIns.ShareHome = (Int32)actionResult["ShareHome"];

        // 客户端的界面配置（已打开的界面） 1-万妖车 2-万妖车和人传送
        Int16 ClientUI = (Int16)actionResult["ClientUI"];
        // ClientUI is a bit field: the low two bits go to OpnTranferRoleBit, bit value 4 sets
        // IsFly and bit value 8 sets IsTimeLimitRecharge; for example 13 gives 1, true and true.
        GameEnvironment.GetInstance.OpnTranferRoleBit = (byte)(ClientUI & 3);
        GameEnvironment.GetInstance.IsFly = (ClientUI & 4) != 0;
        GameEnvironment.GetInstance.IsTimeLimitRecharge = (ClientUI & 8) != 0;

        // 设置窗体标题
        PlatformAdaptManage.GetInstance.SetWindowText(homeIns.RoleName);

        // 邮件
        Int16 emailCnt = (Int16)actionResult["EmailCnt"];
        // The low byte holds the unread mail count and the high byte the gang mail count; for
        // example 0x0305 gives 5 unread and 3 gang mails.
        Int32 emailCount = (emailCnt & 0x00FF);
        Int32 gangEmailCount = (emailCnt >> 8);
        // Above 25 unread, the message omits the exact count; from 1 to 25 it shows the number;
        // zero plays no sound and shows nothing.
        if (emailCount > 25) {
            AudioManager.PlayAudio("Sound/Game/xinyoujian");
            if (gangEmailCount > 0) {
                GameBase.Msg("您有大量邮件未读，" + gangEmailCount + "封帮派邮件，请注意查看", string.Format("You have a large number of unread emails, including {0} gang emails. Please check them.", gangEmailCount));
            } else {
                GameBase.Msg("您有大量邮件未读，请注意查看", "You have a large number of unread emails. Please check them.");
            }
        } else if (emailCount > 0) {
            AudioManager.PlayAudio("Sound/Game/xinyoujian");
            if (gangEmailCount > 0) {
                GameBase.Msg(string.Format("未读邮件{0}，帮派邮件{1}", emailCount, gangEmailCount), string.Format("Unread emails {0}, gang emails {1}", emailCount, gangEmailCount));
            } else {
                GameBase.Msg(string.Format("未读邮件{0}", emailCount), string.Format("Unread emails {0}", emailCount));
            }
        }

        // The bank password fields are cleared on each role login, so no earlier role's entry
        // carries over.
        Int32 roleId = (Int32)actionResult["RoleId"];
        homeIns.NeedFollowTeam = true;
        homeIns.RoleId = roleId;
        homeIns.InputBankPwd = string.Empty;
        homeIns.BankPwd = string.Empty;
        // This request batch is not run here; SwithMap calls it either at once or after the
        // MyWorld scene finishes loading.
        Action action = delegate {
            EquipEnc.GetEquipInfo();

            HomeLogicEnc.ReqHomeItemIdList();

            SkillEnc.GetSkillList();
            CreateRoleEnc.RequestRoleInfo();
            FriendJyEnc.GetFriendList();
            FriendJyEnc.GetBlackList();
            GangEnc.GetGangInfo();

            CreateRoleEnc.GetPlayerBuff();
            CreateRoleEnc.GetChatInfoOffLine();
            PetEnc.GetPetList("");
            KidEnc.CheckFollowingKid();
            GhostdomEnc.GetGhostExploreDetailInfo();

            MarryEnc.GetMarryInfo();
            WarSpiritEnc.GetWarSpiriInfo();
            TeacherEnc.GetInfo();
            SkillEnc.GetSkillPlan();

            GameEnvironment.GetInstance.VoiceLogin();

            // homeIns is read again when the action runs, so the check uses the state current at
            // that time.
            homeIns = Global.GetInstance.Fairyland;
            // The self entity is created here only for map id 255 in the player's own home and
            // only when a RoleController already exists.
            if (homeIns.CurMapId == 255 && homeIns.IsMyHome() && RoleController.GetInstance != null) {
                // 加载自己的角色
                RoleController.GetInstance.CreateSelfEntity(ScreenMapType.SMT_Fairyland);
            }
        };

        // The flag is set before the pull-back request; the instance-zone load callbacks in
        // SwithMap reset it to false.
        BattleEnc.IsPullbackIntoBattle = true;

        // 发起拉去战场成功
        BattleEnc.PullbackIntoBattle();

        SwithMap(actionResult, action);
    }
    /// <summary>
    /// Removes existing players, then either builds the role object and loads MyWorld, or reuses
    /// the loaded scene, before entering the map. It returns true on every path shown.
    /// </summary>
    private static bool SwithMap(ActionResult actionResult, Action action) {

        // Players from the previous map are removed only when the world layer still exists.
        if (MyWorldLayer.GetInstance != null) {
            // 删除所有角色
            Global.GetInstance.Fairyland.DelAllPlayer();
        }

        // 初始化位置
        float posX = (Int32)actionResult["MapX"] * 0.0001f;
        // Map coordinates arrive as integers scaled by 10000, so MapY 1234567 becomes 123.4567.
        float posY = (Int32)actionResult["MapY"] * 0.0001f;
        // Convert.ToInt16 accepts whichever numeric type the reply holds, unlike a direct unboxing
        // cast.
        Int16 mapId = Convert.ToInt16(actionResult["MapId"]);
        ScreenMapType mapType = (ScreenMapType)(Byte)actionResult["MapType"];
        string mapUUID = (string)actionResult["MapUUID"];

        // 没场景， 加载我的仙府
        if (GameEnvironment.GetInstance.GetSceneLayerController<MyWorldLayer>("MyWorld") == null) {
            // First entry: the loading layer is shown while the role model loads asynchronously.
            GameEnvironment.GetInstance.transform.Find("LoadLayer").gameObject.SetActive(true);
            // The asset name comes from EstablishData's model for the role byte, as a string.
            GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles/MyRole", EstablishData.GetInstance.GetModel(Global.GetInstance.Fairyland.MyRole).ToString(), delegate(UnityEngine.Object obj) {
                GameObject obj1 = GameObject.Instantiate(obj, new Vector3(posX, 0, posY), Quaternion.identity) as GameObject;
                obj1.AddComponent<RoleController>();
                // The role object survives the scene loads that follow, so
                // RoleController.GetInstance stays valid.
                GameObject.DontDestroyOnLoad(obj1);

                AddMessageAction(delegate {
                    HorseEnc.GetHorseList();
                });

                // 加载自己的角色
                RoleController.GetInstance.CreateSelfEntity(mapType);
                // The deferred action and the map entry run only after the MyWorld scene has
                // loaded.
                GameEnvironment.GetInstance.LoadScene("MyWorld", false, true, delegate(GameObject obj2) {
                    action();

                    if (mapType == ScreenMapType.SMT_World) {
                        // 加载世界地图
                        MapEnc.EnterWorldMap(6, posX, posY);
                    } else if (mapType == ScreenMapType.SMT_Fairyland) {
                        int mapUUIDInt = 0;
                        // TryParse leaves 0 when MapUUID is not a number, which takes the fallback
                        // branch.
                        int.TryParse(mapUUID, out mapUUIDInt);
                        if (mapUUIDInt > 0) {
                            FriendJyEnc.GoFriendHome(mapUUIDInt, posX, posY, true);
                        }
                        else {
                            // Without a valid home id, the role is sent to the world map at (300,
                            // 300).
                            MapEnc.EnterWorldMap(6, 300f, 300f);
                        }
                    } else if (mapType == ScreenMapType.SMT_InstanceZones || mapType == ScreenMapType.SMT_InstanceZoneSingle) {
                        // 进入普通副本
                        GlobalHome homeIns = Global.GetInstance.Fairyland;
                        homeIns.FubenId = mapId;
                        homeIns.FubenUUId = mapUUID;
                        // Fuben ids and FubenReLogin are set before the scene load, so the
                        // instance scene can see this is a re-login.
                        homeIns.FubenReLogin = true;

                        GameEnvironment.GetInstance.LoadScene(FubenData.GetInstance.GetFubenFileName(mapId), true, false, delegate(GameObject a) {
                            AudioManager.PlayBgMusic(FubenData.GetInstance.GetFubenFileName(mapId), true);

                            // The instance entry truncates the float position to integers.
                            FubenEnc.EnterFuben((Int32)posX, (Int32)posY);

                            RoleController.GetInstance.SetRolePos(posX, 0, posY, true, false);

                            // This callback uses MyWorldLayer.GetInstance, which the MyWorld load
                            // has already provided.
                            MyWorldLayer.GetInstance.SetMapName(FubenData.GetInstance.GetFubenName(mapId));

                            // 获取组队列表
                            TeamEnc.GetTeamList();

                            // 退出战斗
                            BattleEnc.IsPullbackIntoBattle = false;

                            // 需要加载副本完成后在调起战斗
                            if (BattleDec.battlePack != null) {
                                // 进入战斗
                                BattleDec.OnBattleStart(BattleDec.battlePack);
                            }
                        }, true);
                                                
                    } else if (mapType == ScreenMapType.SMT_FactionLand) {
                        MapEnc.EnterFactionLand(posX, posY);
                    }
                    else {
                        // 加载世界地图
                        MapEnc.EnterWorldMap(6, 300f, 300f);
                    }

                });
            });
        }
        else {
            // Scene already present: the request batch runs at once, before any map change.
            action();

            AddMessageAction(delegate {
                HorseEnc.GetHorseList();
            });

            // 如果当前在世界地图 检查地图切换
            if (mapType == ScreenMapType.SMT_World) {
                if (mapId == 0) {
                    // With map id 0, the role enters the world map at (50, 50); NPCs are cleared
                    // first unless the current map id is between 1 and 100.
                    if (Global.GetInstance.Fairyland.CurMapId >= 1 && Global.GetInstance.Fairyland.CurMapId <= 100) {
                        MapEnc.EnterWorldMap(6, 50f, 50f);
                    } else {
                        Global.GetInstance.Fairyland.DelAllNpc();
                        MapEnc.EnterWorldMap(6, 50f, 50f);
                    }
                } else {
                    // Every other map type, fairyland and faction land included, falls through to
                    // the final else and enters the world map at the reply's position.
                    MapEnc.EnterWorldMap(6, posX, posY);
                }
            } else if (mapType == ScreenMapType.SMT_InstanceZones || mapType == ScreenMapType.SMT_InstanceZoneSingle) {
                // 进入普通副本
                GlobalHome homeIns = Global.GetInstance.Fairyland;
                homeIns.FubenId = mapId;
                homeIns.FubenUUId = mapUUID;
                homeIns.FubenReLogin = true;

                GameEnvironment.GetInstance.LoadScene(FubenData.GetInstance.GetFubenFileName(mapId), true, false, delegate(GameObject a) {
                    AudioManager.PlayBgMusic(FubenData.GetInstance.GetFubenFileName(mapId), true);

                    FubenEnc.EnterFuben((Int32)posX, (Int32)posY);

                    RoleController.GetInstance.SetRolePos(posX, 0, posY, true, false);

                    MyWorldLayer.GetInstance.SetMapName(FubenData.GetInstance.GetFubenName(mapId));

                    // 获取组队列表
                    TeamEnc.GetTeamList();

                    // 退出战斗
                    BattleEnc.IsPullbackIntoBattle = false;

                    // 需要加载副本完成后在调起战斗
                    if (BattleDec.battlePack != null) {
                        // 进入战斗
                        BattleDec.OnBattleStart(BattleDec.battlePack);
                    }
                }, true);
            } else {
                // 加载世界地图
                MapEnc.EnterWorldMap(6, posX, posY);
            }
        }
        return true;
    }
    // 服务器列表查询的回调
    public static void OnServerList(ActionResult actionResult) {
        // The server list connection reference is cleared whether or not a reply arrived.
        Global.GetInstance.FairylandServerListNet = null;
        if (actionResult == null) {
            Debug.LogError("OnServerList actionResult == null");
            return;
        }
    }

    // 微信登录成功返回
    public static void OnWeixinAccessToken(ActionResult actionResult) {
        // 设置签名
        Global.GetInstance.FairylandNet.netWriter.SetMd5Key(GlobalMethod.GetDecryptSignKey((string)actionResult["Sign"]));
        // UserId is unboxed as Int32 here, unlike the UInt32 used in the account login reply.
        Int32 nUserId = (Int32)actionResult["UserId"];
        string strWeixinToken = actionResult["WeixinToken"].ToString();

        Debug.Log("OnWeixinAccessToken nUserId:" + nUserId);

        // The stored password is the encrypted token, while Fairyland keeps the plain token.
        Global.GetInstance.Password = GlobalMethod.EncryptData(strWeixinToken);
        Global.GetInstance.Fairyland.WeixinToken = strWeixinToken;
        // The account becomes "#" plus the user id, so user 1024 logs in as "#1024".
        Global.GetInstance.Account = "#" + nUserId.ToString();

        UserLoginEnc.LoginFairyland(false);
    }
    // 错误处理
    public static void NotifyProcess(ActionResult actionResult) {
        // 获取错误码
        Int32 dwError = Convert.ToInt32(actionResult["Code"]);
        // 显示文字
        GameBase.Msg(LanguageData.GetInstance.GetDes(dwError));
        // 请求多次登录
        if (dwError == 509 || dwError == 510) {
            // For codes 509 and 510 the connection is marked with notify value 2 and then quit.
            Net net = Global.GetInstance.FairylandNet;
            net.DisconnectNotify = 2;
            net.OnQuit();
        }
    }

    // 首次弹出框输入手机号密码成功
    internal static void InitPwdAndPhone(ActionResult actionResult) {
        SetPasswordLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<SetPasswordLayer>("SetPassword");
        // The telephone value is set and the layer destroyed only when SetPassword is open; the
        // success message shows either way.
        if (layer != null) {
            Global.GetInstance.Telephone = "88888888888";
            GameObject.Destroy(layer.gameObject);
        }
        GameBase.Msg("设置密码或手机号成功", "Password or phone number set successfully");
    }

    internal static void OnSetRolePreDelete(ActionResult actionResult) {
        UInt32 roleid = (UInt32)actionResult["RoleId"];
        Int32 time = (Int32)actionResult["ConfirmDelSecs"];
        // 开启倒数 
        SelectRoleLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<SelectRoleLayer>("SelectRole");
        // Without the SelectRole layer the reply is ignored; the same holds for the confirm and
        // cancel handlers below.
        if (layer == null) {
            return;
        }
        layer.OnSetRolePreDeleteOk(time, roleid);

    }

    internal static void OnConfiremRolePreDelete(ActionResult actionResult) {
        UInt32 roleid = (UInt32)actionResult["RoleId"];
        SelectRoleLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<SelectRoleLayer>("SelectRole");
        if (layer == null) {
            return;
        }
        layer.OnDelRoleOk(roleid);

    }
    internal static void OnCancelRolePreDelete(ActionResult actionResult) {
        UInt32 roleid = (UInt32)actionResult["RoleId"];
        SelectRoleLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<SelectRoleLayer>("SelectRole");
        if (layer == null) {
            return;
        }
        layer.OnCancelPreDelRoleOk(roleid);

    }

    internal static void OnTransferRole(ActionResult actionResult) {
        // RoleId is boxed as Int32, so it is unboxed as Int32 first and then converted; a direct
        // UInt32 unbox would throw InvalidCastException.
        UInt32 id = (UInt32)(Int32)actionResult["RoleId"];
        TransferRoleLayer transferlayer = GameEnvironment.GetInstance.GetSceneLayerController<TransferRoleLayer>("TransferRole");
        // The transfer layer is closed before the role list is updated, and each step runs only if
        // its layer is open.
        if (transferlayer != null) {
            GameObject.Destroy(transferlayer.gameObject);
        }

        SelectRoleLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<SelectRoleLayer>("SelectRole");
        if (layer != null) {
            layer.OnTransferRoleOk(id);
        }

    }

    internal static void OnResolveJam(ActionResult actionResult) {
        GameBase.Msg("已解决", "Resolved");
    }
}
