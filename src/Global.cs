/*
 * Holds the game client's process-wide state in one eagerly created singleton: display and quality
 * presets, login fields, the web endpoint choice, and two lazily created server connections. Init
 * must run once to create a persistent GameObject whose GlobalDestory component calls back into
 * Update and the quit cleanup. Update checks each connection's disconnect flag, pumps healthy
 * connections, and sends broken ones to silent retries, a reconnect prompt, a forced re-login
 * dialog or the login screen. Server command errors go through a callback set when the main
 * connection is created; one action id raises the disconnect flag itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;
using UnityEngine.Networking;

public class Global 
{
    /// <summary>
    /// Created during type initialization; with the private constructor, every caller of
    /// GetInstance shares this one object.
    /// </summary>
    private static Global global = new Global();
    /// <summary>
    /// Non-null once Init has run, which makes a second Init call return at once.
    /// </summary>
    private GameObject gameObj;
    public static Global GetInstance { get { return global; } }

    //仙灵世界
    private const string official_website_ip = "http://api.game-portal.example/";
    private const string official_website_ip_proxy = "http://203.0.113.10/";


    internal bool WeChatLogin = false;
    internal bool NeedSetLogonPwd = false;
    public ushort serverversion = 0xFFFF;
    internal string Telephone = "";
	 
	/// <summary>
	/// 灵幻断开后自动重练次数
	/// </summary>
    public byte AutoReconnectFairylandTimes;

	private GlobalHome _Fairyland;
	private Net _FairylandNet;
	private Net _FairylandServerListNet;

	private Global()
        : base() 
    {
    }
    public void Init()
    {
        if (null != gameObj)
        {
            return;
        }
        // DontDestroyOnLoad keeps this object, and its GlobalDestory component, alive across scene
        // loads, so the callbacks passed below outlive any single scene.
        GameObject obj = new GameObject("GlobalObject");
        UnityEngine.Object.DontDestroyOnLoad(obj);
        gameObj = obj;
        // The first callback runs the quit cleanup and the second runs Update; this is the only
        // place in this file that wires Update to be called.
        obj.AddComponent<GlobalDestory>().SetApplicationQuit(() =>
        {
            OnApplicationQuitClear();
        }, () =>{
            Update();
        });
    }

    /// <summary>
    /// Applies saved display and quality settings, creates the audio manager, copies the gesture
    /// settings, then creates the Fairyland home object.
    /// </summary>
    public static void CreateGlobal()
    {
        // Presets 1 to 3 map to descending 16:9 sizes; any other value leaves the resolution as it
        // is.
        switch (GamePrefs.Resolution)
        {
            case 1:
                Screen.SetResolution(1280, 720, GamePrefs.IsFullScreen);
                break;
            case 2:
                Screen.SetResolution(1120, 630, GamePrefs.IsFullScreen);
                break;
            case 3:
                Screen.SetResolution(960, 540, GamePrefs.IsFullScreen);
                break;
        }
        Screen.fullScreen = GamePrefs.IsFullScreen;

        // The mapping is inverted: preset 1 selects quality level 4, preset 3 selects level 0, and
        // other values leave the current level.
        switch (GamePrefs.Quality)
        {
            case 1:
                QualitySettings.SetQualityLevel(4);
                break;
            case 2:
                QualitySettings.SetQualityLevel(2);
                break;
            case 3:
                QualitySettings.SetQualityLevel(0);
                break;
        }

        Global g = GetInstance;

        AudioManager.CreatAudioManager();

        GesturesBaseLayer.GestureEnable = GamePrefs.GestureEnable;
        GesturesBaseLayer.TouchEnable = GamePrefs.IsTouchTts;
        GesturesBaseLayer.TouchTime = GamePrefs.TouchTime;
        PlatformAdaptManage pa = PlatformAdaptManage.GetInstance;
        g.Fairyland = new GlobalHome();
    }

    public void OnQuit()
    {
        gameObj.GetComponent<GlobalDestory>().OnQuit();
    }
    public bool UnAutoLogin { get; set; }
    /// <summary>
    /// Drops the main connection through the setter, which calls OnQuit, then resets battle and
    /// entity state and unloads unused assets.
    /// </summary>
    public void Clear()
    {
        FairylandNet = null;//直接断开连接
        GameEnvironment.GetInstance.isInBattle = false;
        SynEntityMgr.Confirm(false);
        RoleController.Destroy();
        Resources.UnloadUnusedAssets();
    }
    //是否使用仙灵代理
    public static string official_website
    {
        get
        {
            if (GamePrefs.IsUseWebProxy)
                return official_website_ip_proxy;
            return official_website_ip;
        }
    }

    /// <summary>
    /// Adds a host header only when the proxy is off; Dictionary.Add throws if the dictionary
    /// already holds a "host" key.
    /// </summary>
    public static void CheckAddHostOpen(Dictionary<string, string> headers)
    {
        if (GamePrefs.IsUseWebProxy)
            return;
        headers.Add("host", "api.game-portal.example");
    }

    public static void CheckAddHostWWW(Dictionary<string, string> headers)
    {
        if (GamePrefs.IsUseWebProxy)
            return;
        headers.Add("host", "api.game-portal.example");
    }

    internal int ZoneId { get; set; }
    internal int ServerId { get; set; }
    //用户ID
    public uint UserID { get; set; }
    //用户账号
    public string Account { get; set; }
    //用户密码
    public string Password { get; set; }
    //身份证号
    public string IdNo { get; set; }
    //拒绝实名认证类型
    public byte RealnameType { get; set; }
    //是否已绑定帐号 0-不需要 1-无绑定 2-已绑
    int cert = -1;
    /// <summary>
    /// The getter returns 1 whatever was assigned; the setter only logs the old and new values and
    /// stores them in the field.
    /// </summary>
    public int Cert {
        get
        {
            return 1;
        }
        set
        {
            Debug.Log("cert原有值:"+cert + ",\t赋值为新的值:" + value);
            cert = value;
        }
    }
    public enum TouchType
    {
        NONE,
        SLIDE,
        TOUCH,
        SLIDEEND
    }
    public TouchType FingerState { get; set; }

	/// <summary>
	/// 断开连接，切换账户
	/// </summary>
    public void DisconnectFairylandNet()
    {
        FairylandNet = null;
    }

    /// <summary>
    /// 退出时会调到
    /// </summary>
    private void OnApplicationQuitClear()
    {
        QpDBProxy.GetInstance.Clear();
        // Only an existing main connection is told to quit; the server-list connection is not
        // touched here.
        if (_FairylandNet != null)
        {
            _FairylandNet.OnQuit();
        }
    }
    /// <summary>
    /// 监听Net的断开连接通知
    /// </summary>
    private void Update()
    {
        if (_FairylandNet != null)
        {
            // 0 means connected; values of 1 or less mean the server dropped the link; 2 means a
            // forced disconnect, which the error callback also sets for action 10004.
            int disconnectNotify = _FairylandNet.DisconnectNotify;
            if (disconnectNotify == 0)
            {//没有断开连接
                _FairylandNet.Update();
            }
            else if (MyWorldLayer.GetInstance != null)
            {//已经进入游戏
                // Reached only while the world layer exists, meaning the player is in game; other
                // states fall through to the login-screen branch.
                SynEntityMgr.Confirm(false);
                if (disconnectNotify <= 1)
                {//断开服务器通知
                    Debug.Log("DisconnectNotify=" + disconnectNotify);
                    // Trace from 0: four disconnects take the else branch and raise the counter to
                    // 4. On the fifth the counter is above 3, so the prompt opens.
                    if (AutoReconnectFairylandTimes > 3)
                    {//后台自动重练三次不成功，提示玩家手动重连
                        AutoReconnectToFairyland();
                    }
                    else
                    {//后台重连
                        AutoReconnectFairylandTimes++;
                        Reconnect(false);
                    }
                }
                else if (disconnectNotify == 2)
                {
                    ForceDisconnect();//用户账号已在其他设备登录
                }
            }
            else
            {//还没有进入游戏,关闭socket后弹出提示框到登录界面
                // Before entering the game a drop is not retried: the socket is closed and the
                // login layer, if present, gets error code 0 and an empty message.
                _FairylandNet.OnQuit();
                LoginLayer login = GameEnvironment.GetInstance.GetSceneLayerController<LoginLayer>("Login");
                if (login != null)
                {
                    login.OnLoginFailed(0, "");
                }
            }
        }
        if (_FairylandServerListNet != null)
        {
            int disconnectNotify = _FairylandServerListNet.DisconnectNotify;
            if (disconnectNotify == 0)
            {//没有断开连接
                _FairylandServerListNet.Update();
            }
            else
            {
                // Any nonzero flag on the server-list connection closes it and reports the failure
                // to the login layer when one exists.
                _FairylandServerListNet.OnQuit();
                LoginLayer login = GameEnvironment.GetInstance.GetSceneLayerController<LoginLayer>("Login");
                if (login != null)
                {
                    Debug.LogError("DisconnectNotify = " + disconnectNotify);
                    login.OnGetServerListFail();
                }
            }
        }
    }
    /// <summary>
    /// 用户账号已在其他设备登录
    /// </summary>
    private void ForceDisconnect()
    {
        _FairylandNet.OnQuit();
        // Two options, reconnect or return to login, both with autoClickTime 0; the reconnect
        // option repeats Reconnect's cleanup but always passes false for forced login.
        GameBase.CreateMakeSelect((obj) =>
        {
            string mystr = PlatformAdaptManage.GetInstance.UseEnglish ?
                "Your account has already been logged in on another device. Are you sure you want to log in again?" :
                "你的账号已在其他设备登录，确定要重新登录吗？";
            obj.SetContent(mystr);
            //重新连接
            mystr = PlatformAdaptManage.GetInstance.UseEnglish ? "Reconnect" : "重连";
            obj.AddOption(mystr, () => {
                //关闭除了主界面的其他界面
                Transform t = GameEnvironment.GetInstance.transform.Find("NormalLayer");
                // Destroy is deferred to the end of the frame in Unity, so children stay in place
                // and indexing by i still visits every one.
                for (int i = 0; i < t.childCount; i++)
                {
                    GameObject childObj = t.GetChild(i).gameObject;
                    if (childObj.name == "MyWorld" || childObj.name == "ChatJy" || childObj.name == "Battle")
                        continue;
                    GameObject.Destroy(childObj);
                }
                if (GameEnvironment.GetInstance.isInBattle)
                {
                    GameEnvironment.GetInstance.QuitBattle(() =>
                    {
                        UserLoginEnc.LoginFairyland(false);
                    });
                }
                else
                {
                    UserLoginEnc.LoginFairyland(false);
                }
            }, autoClickTime: 0);
            //返回登录
            mystr = PlatformAdaptManage.GetInstance.UseEnglish ? "Return to login" : "返回登录";
            obj.AddOption(mystr, SettingLayer.OnQuitAction, autoClickTime: 0);
            obj.SetType((byte)MakeSelectLayer.MakeSelectLayerType.AFFIRM);
        });
    }
    /// <summary>
    /// 自动重新连接，10秒后重连
    /// </summary>
    private void AutoReconnectToFairyland()
    {
        // The socket is closed before the prompt opens, so neither choice reuses the old
        // connection.
        _FairylandNet.OnQuit();
        GameBase.CreateMakeSelect((obj) =>
        {
            string mystr = PlatformAdaptManage.GetInstance.UseEnglish ?
                "Disconnected from the server, are you sure you want to reconnect? It will automatically reconnect in 10 seconds" :
                "与服务器连接断开，确定要重新连接吗？10秒后将自动重连";
            obj.SetContent(mystr);
            //重新连接
            mystr = PlatformAdaptManage.GetInstance.UseEnglish ? "Reconnect" : "重连";
            // The 10 passed here lines up with the ten-second automatic reconnect the prompt text
            // promises; this path logs in with force set to true.
            obj.AddOption(mystr, () =>
            {
                Reconnect(true);
            }, 10);
            //退出
            mystr = PlatformAdaptManage.GetInstance.UseEnglish ? "Exit" : "退出";
            obj.AddOption(mystr, () =>
            {
                // Stops screen reading and text-to-speech and sets canQuit before
                // Application.Quit.
                PlatformAdaptManage.GetInstance.ReadScrn(true, true);
                PlatformAdaptManage.GetInstance.StopTextSoundPlay();
                GameEnvironment.GetInstance.canQuit = true;
                Application.Quit();
            }, autoClickTime: 0);
            obj.SetType((byte)MakeSelectLayer.MakeSelectLayerType.AFFIRM);
        });
    }
    //断开连接后重连
    private void Reconnect(bool forceLogin)
    {
        //关闭除了主界面的其他界面
        Transform t = GameEnvironment.GetInstance.transform.Find("NormalLayer");
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject childObj = t.GetChild(i).gameObject;
            if (childObj.name == "MyWorld" || childObj.name == "ChatJy" || childObj.name == "Battle")
                continue;
            GameObject.Destroy(childObj);
        }
        if (GameEnvironment.GetInstance.isInBattle)
        {
            GameEnvironment.GetInstance.QuitBattle(() =>
            {
                UserLoginEnc.LoginFairyland(forceLogin);
            });
        }
        else
        {
            UserLoginEnc.LoginFairyland(forceLogin);
        }
    }

	public GlobalHome Fairyland
	{
		get { return _Fairyland; }
		set 
        {
            // Clearing the home object also shuts down and drops the main connection, so a later
            // FairylandNet read creates a new one.
            if (value == null)
            {
                FairylandNet = null;
            }
            _Fairyland = value; 
        }
	}
	public Net FairylandNet
    {
        get
        {
			// Created on first read after being cleared; the error callback is attached only here,
			// so every new Net gets the same handling.
			if (_FairylandNet == null)
			{
				_FairylandNet = Net.Create();
				_FairylandNet.NetErrorCallback = (type, nActionId, nErrCode, msg) =>
                {
                    // Only command errors are handled; other error types are ignored by this
                    // callback.
                    if (type == Net.eNetError.eErrCmd)
                    {
                        //911三媳妇没有缘分的处理
                        if (540 == nErrCode)
                        {
                            if (GetInstance.Fairyland != null)
                            {
                                GetInstance.Fairyland.isTipSoul = true;
                            }
                        }
                        else if (nActionId == 1002)
                        {//登录相关协议，处理完之后显示network error
                            // On the login action, code 502 opens a dialog: Confirm retries with
                            // forced login, and Cancel quits to login only when no login layer is
                            // open.
                            if (502 == nErrCode)//帐号已在其他设备登录
                            {
                                GameBase.CreateMakeSelect((selectLayer) =>
                                {
                                    selectLayer.SetContent(GlobalMethod.ParseServerString(nErrCode, msg));
                                    //重新登录
                                    selectLayer.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Confirm" :"确定",
                                    () =>
                                        {
                                            UserLoginEnc.LoginFairyland(true);
                                        }, autoClickTime: 0);
                                    //退出登录
                                    selectLayer.AddOption(PlatformAdaptManage.GetInstance.UseEnglish ? "Cancel" : "取消",
                                    () =>
                                      {
                                          if (GameEnvironment.GetInstance.GetSceneLayerController<LoginLayer>("Login") == null)
                                          {
                                              SettingLayer.OnQuitAction();
                                          }
                                      }, autoClickTime: 0);
                                    selectLayer.SetType((byte)MakeSelectLayer.MakeSelectLayerType.AFFIRM);
                                });
                            }
                            else if (nErrCode != 99)//99 报错信息为"Server busy, try again later.
                            {
                                GameBase.Msg(GlobalMethod.ParseServerString(nErrCode, msg));
                            }

                            LoginLayer login = GameEnvironment.GetInstance.GetSceneLayerController<LoginLayer>("Login");
                            if (login != null)
                            {
                                login.OnLoginFailed(nErrCode, msg);
                            }
                        }
                        else
                        {
                            if (nErrCode != 99)
                            {
                                // Code 733 is shown as a message and, when the chat layer exists,
                                // also added as a system chat entry stamped with local time.
                                if (nErrCode == 733)//禁言
                                {
                                    string mystr = GlobalMethod.ParseServerString(nErrCode, msg);
                                    GameBase.Msg(mystr);
                                    ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
                                    if (chatJyLayer != null)
                                    {
                                        ChatInfo chatInfo = new ChatInfo();
                                        chatInfo.msg = mystr;
                                        chatInfo.dateTime = DateTime.Now;
                                        chatJyLayer.AddSystemChat(chatInfo);
                                    }
                                }
                                else
                                {
                                    GameBase.Msg(GlobalMethod.ParseServerString(nErrCode, msg));
                                }
                            }
                        }

                        //在线邮包涉及到购买逻辑了，不允许自动重连了
                        if (nActionId==10004)
                        {
                            _FairylandNet.DisconnectNotify = 2;
                            Debug.Assert(false,"不知道为什么会运行到这里");
                        }
                    }
                };
			}
			return _FairylandNet;
		}
		protected set
		{
            // Any assignment clears the cached field; a null assignment on a live connection also
            // calls OnQuit first.
            if (value == null && _FairylandNet != null)
            {
                _FairylandNet.OnQuit();
            }
			_FairylandNet = null;
		}
	}
    public Net FairylandServerListNet
    {
        get
        {
            // Created lazily like the main connection, but its error callback just shows the raw
            // server message for command errors.
            if (_FairylandServerListNet == null)
            {
                _FairylandServerListNet = Net.Create();
                _FairylandServerListNet.NetErrorCallback = (type, nActionId, nErrCode, msg) =>
                {
                    if (type == Net.eNetError.eErrCmd)
                    {
                        GameBase.Msg(msg);
                    }
                };
            }
            return _FairylandServerListNet;
        }
        set
        {
            // Same pattern as the main connection's setter: any assignment clears the field, and
            // OnQuit runs only for a null assignment on a live connection.
            if (value == null && _FairylandServerListNet != null)
            {
                _FairylandServerListNet.OnQuit();
            }
            _FairylandServerListNet = null;
        }
    }
}

/// <summary>
/// 从社区获取会员信息
/// </summary>
public class HuiYuan
{
    //享受会员信息 type
    //3-老用户 1-月度用户 2-连续包月用户
    //暂时不判断是否过期，因为有过期时间 
    public int type { get; set; }
    /// <summary>
    /// Both values are stored as given; nothing here checks them against the current time.
    /// </summary>
    public int ValidTime { get; set; }
    public string HuiyuanDateTime { get; set; }
}
