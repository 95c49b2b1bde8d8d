/*
 * Drives the login screen: a welcome panel, a login panel with saved accounts, a server picker and
 * an announcement list, each mirrored as spoken gesture menus for accessibility. Init loads
 * preferences, wires every button and toggle, fills the server list from a local database query
 * and starts downloading the announcement; AddComponentTts registers the spoken menus and stores
 * their ids, which later navigation calls depend on. A login click first runs a region check
 * against a web endpoint and only then hands the account and hashed password to UserLoginEnc.
 * Saved accounts live in accountList and usernames, which stay in step with GamePrefs and hold at
 * most 15 entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
using System.Text.RegularExpressions;

public class LoginLayer : GameBase
{
    [SerializeField]
    Button startButton;                         //开始游戏按钮
    [SerializeField]
    Text curServerText;                         //选择的服务器
    [SerializeField]
    InputField username;
    [SerializeField]
    InputField password;
    [SerializeField]
    Button selectServerButton;
    [SerializeField]
    Button loginButton;                         //登录游戏按钮
    [SerializeField]
    Button weixinLoginButton;                   //微信授权登录按钮
    [SerializeField]
    Button pcLoginButton;                       //pc账号登录
    [SerializeField]
    Button registButton;                        //注册按钮
    [SerializeField]
    Button getPasswordButton;                   //找回密码按钮
    [SerializeField]
    Button delAccountButton;                    //清除当前账号
    [SerializeField]
    Button addQqQunButton;                      //加入QQ群
    [SerializeField]
    Button mailButton;                          //邮箱
    [SerializeField]
    Button homeButton;                          //官方主页
    [SerializeField]
    Button helpButton;					        //游戏帮助
    [SerializeField]
    Button quitButton;							//退出
    [SerializeField]
    Button backButton;							//后退按钮
    [SerializeField]
    Toggle englistToggle;						//使用英语按钮
    [SerializeField]
    Toggle traditionalToggle;							//使用繁体按钮
    [SerializeField]
    Toggle webProxyToggle;							//Web代理按钮
    [SerializeField]
    Toggle ttsToggle;							//TTS按钮
    [SerializeField]
    Toggle imageToggle;							//图像按钮
    [SerializeField]
    Toggle remPasswordToggle;					//记住密码开关
    [SerializeField]
    Transform noticeRoot;                       //公告根节点
    [SerializeField]
    GameObject noticeItem;                      //预制体实例

    /// <summary>
    /// One row of ServerList_JY after filtering; serverIp and port are joined as "ip:port" into
    /// GlobalHome.SOCKET_URL when the server is chosen.
    /// </summary>
    class ServerInfo
    {
        public string serverIp;
        public string port;
        public string serverName;
    }

    /// <summary>
    /// Filled by OnGetServerList and indexed by both the scroll view items and the spoken server
    /// menu, so its order must match what serverListUIWarpContent was initialized with.
    /// </summary>
    List<ServerInfo> serverList;                 //服务器列表
    [SerializeField]
    UIWarpContent serverListUIWarpContent;

    /// <summary>
    /// Maps each saved username to its stored password, which is an empty string when "remember
    /// password" was off at save time.
    /// </summary>
    Dictionary<string, string> accountList;
    /// <summary>
    /// Saved usernames, most recent first; the index into this list picks the dropdown item ItemN
    /// and the order GamePrefs.UpdateAccount persists.
    /// </summary>
    List<string> usernames;
    /// <summary>
    /// Gesture menu ids returned by AddComponentTts; they stay 0 until that method has run, so any
    /// JumpToLayer or CreateMenuElement using them relies on that order.
    /// </summary>
    int loginMenuId;
    int accountListMenuId;
    int noticeMenuId;
    int noticeRootMenuId;
    int serverListMenuId;

    /// <summary>
    /// Announcement text for the current language, read aloud in full by the announcement menu
    /// entry; it stays empty if the download fails.
    /// </summary>
    private string curNotice = string.Empty;

    private void Awake()
    {
        // Global is initialized in Awake, which Unity runs as the object loads, so it is ready for
        // the later Init and login calls.
        Global.GetInstance.Init();
    }
    public override void Init()
    {
        // The flag makes ProtectReadScrn run only while isPauseGestures is false and then sets it,
        // so re-entering this layer does not call it again.
        if (!GameEnvironment.GetInstance.isPauseGestures)
        {
            GameEnvironment.GetInstance.ProtectReadScrn();
            GameEnvironment.GetInstance.isPauseGestures = true;
            Debug.Log("Init 2");
        }
        // A leftover UpdateLayer under the same root is removed so it does not stay on screen over
        // the login UI.
        var UpdateLayer = transform.root.Find("UpdateLayer");
        if (UpdateLayer != null)
        {
            Destroy(UpdateLayer.gameObject);
        }
        AudioManager.PlayBgMusic("login");
        // Toggle states are copied from preferences before their listeners are attached, so these
        // assignments do not trigger the handlers that speak messages and write preferences back.
        ttsToggle.isOn = GamePrefs.GestureEnable;
        imageToggle.isOn = GamePrefs.GraphicsEnable;
        englistToggle.isOn = GamePrefs.IsUseEnglish;
        traditionalToggle.isOn = GamePrefs.IsUseTraditional;
        webProxyToggle.isOn = GamePrefs.IsUseWebProxy;
        startButton.onClick.AddListener(OpenLogin);
        selectServerButton.onClick.AddListener(OnSelectServer);
        loginButton.onClick.AddListener(OnLoginButtonClick);
        weixinLoginButton.onClick.AddListener(OnWeixinLogin);
        // pcLoginButton and loginButton share the same handler; only pcLoginButton is shown below
        // and it is the button registered in the spoken login menu.
        pcLoginButton.onClick.AddListener(OnLoginButtonClick);
        registButton.onClick.AddListener(OnRegistButtonClick);
        getPasswordButton.onClick.AddListener(OnGetPasswordButtonClick);
        delAccountButton.onClick.AddListener(OnDelAccount);
        addQqQunButton.onClick.AddListener(OnAddQqQunButton);
        mailButton.onClick.AddListener(OnMailButton);
        homeButton.onClick.AddListener(OnHomeButtonClick);
        helpButton.onClick.AddListener(OnHelpButtonClick);
        quitButton.onClick.AddListener(GameEnvironment.GetInstance.QuitGame);
        backButton.onClick.AddListener(BackToWelcome);
        englistToggle.onValueChanged.AddListener(OnEnglishToggleChanged);
        traditionalToggle.onValueChanged.AddListener(OnTraditionalToggleChanged);
        webProxyToggle.onValueChanged.AddListener(OnWebProxyToggleChanged);
        ttsToggle.onValueChanged.AddListener(OnTTSToggleChanged);
        imageToggle.onValueChanged.AddListener(OnImageToggleChanged);
        remPasswordToggle.onValueChanged.AddListener(OnRemPasswordToggleChanged);

        loginButton.gameObject.SetActive(false);
        weixinLoginButton.gameObject.SetActive(false);
        pcLoginButton.gameObject.SetActive(true);

        PlatformAdaptManage.GetInstance.SetWindowText();

        serverList = new List<ServerInfo>();
        // The scroll view calls OnInitServerItem for each item it builds, passing the item and its
        // index into serverList.
        serverListUIWarpContent.onInitializeItem = OnInitServerItem;

        accountList = new Dictionary<string, string>();
        // The first key returned pre-fills both inputs, so a returning player can log in without
        // typing.
        GamePrefs.GetAccountList(ref accountList);
        usernames = new List<string>();
        usernames.AddRange(accountList.Keys);
        if (usernames.Count > 0)
        {
            username.text = usernames[0];
            password.text = accountList[usernames[0]];
        }

        // Set after its listener is attached, so if the toggle was off this fires
        // OnRemPasswordToggleChanged and speaks its prompt.
        remPasswordToggle.isOn = true;
        transform.Find("Login/AccountInput/ShowAccountListBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            var AccountList = transform.Find("Login/AccountList").gameObject;
            AccountList.SetActive(!AccountList.activeInHierarchy);
        });

        StartCoroutine(StartGetNotice());
        password.contentType = InputField.ContentType.Password;
        // Aip may overwrite the inputs from command-line style arguments, which happens after the
        // saved account was filled in.
        Aip.RecvAipCmdArg(username, password);
        // Debug servers are listed only when the update check is turned off in the global
        // settings.
        OnGetServerList(!GameEnvironment.GetInstance.globalSettings.CheckUpdate);
    }

    /// <summary>
    /// Binds one scroll item to serverList[index]; clicking it selects that server, saves its name
    /// for next launch, points SOCKET_URL at it and returns focus to the login menu.
    /// </summary>
    private void OnInitServerItem(GameObject go, int index)
    {
        var server = serverList[index];
        go.transform.Find("Text").GetComponent<Text>().text = server.serverName;
        // Existing listeners are removed first so an item object that is initialized again does
        // not collect several click handlers.
        go.GetComponent<Button>().onClick.RemoveAllListeners();
        go.GetComponent<Button>().onClick.AddListener(() =>
        {
            GamePrefs.ServerName = server.serverName;
            curServerText.text = server.serverName;
            GlobalHome.SOCKET_URL = string.Format("{0}:{1}", server.serverIp, server.port);
            transform.Find("SelectServer").gameObject.SetActive(false);
            JumpLogin();
        });
    }

    /// <summary>
    /// Rebuilds serverList from the ServerList_JY table. Column 0 is the IP, 1 the port, 2 and 3
    /// the Chinese and English names, 4 a flag where "0" marks a normal server; other values are
    /// kept only when isDebug is true. The previously saved server is reselected by name, falling
    /// back to the first entry.
    /// </summary>
    private void OnGetServerList(bool isDebug)
    {
        int lastServerIndex = 0;
        string lastServerName = GamePrefs.ServerName;
        serverList.Clear();
        serverListUIWarpContent.ClearAll();
        // The list is read right after this call, so the code relies on the callback having run
        // before ExecuteSyncQuery returns.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT * FROM ServerList_JY"), (string[,] dbResult, int nRows, int nColoms) =>
        {
            int index = 0;
            for (int i = 0; i < nRows; ++i)
            {
                if (!isDebug && dbResult[i, 4] != "0")//是否调试服务器
                    continue;
                ServerInfo si = new ServerInfo();
                si.serverIp = dbResult[i, 0];
                si.port = dbResult[i, 1];
                si.serverName = UseEnglish ? dbResult[i, 3] : dbResult[i, 2];
                // lastServerIndex counts only kept rows. Example: rows A (flag 0), B (flag 1), C
                // (flag 0) with saved name "C" and isDebug false keep A and C, so C gets index 1;
                // if two kept rows share the name, the later one wins.
                if (si.serverName == lastServerName)
                {
                    lastServerIndex = index;
                }
                ++index;
                serverList.Add(si);
            }
        });
        serverListUIWarpContent.Init(serverList.Count, 0);
        // An empty curServerText doubles as the "no server list" signal checked by OnSelectServer
        // and spoken by the server menu entry.
        if (serverList.Count == 0)
        {
            curServerText.text = "";
            return;
        }

        var server = serverList[lastServerIndex];
        curServerText.text = server.serverName;
        GlobalHome.SOCKET_URL = string.Format("{0}:{1}", server.serverIp, server.port);
    }

    /// <summary>
    /// Downloads the announcement, splits it by the ★ marker into language sections and adds one
    /// spoken menu element per non-empty line under noticeMenuId.
    /// </summary>
    IEnumerator StartGetNotice()
    {
        WWW www = new WWW("https://notice.gamehost.example/lyxl2/Win/notice.txt");
        yield return www;
        if (www.error != null)
        {
            Msg("获取公告失败", "Failed to get announcement");
            yield break;
        }
        var notice = www.text;
        // Chinese uses the first section and English the last; with no ★ in the text both
        // languages get the whole text.
        var noticeArr = notice.Split('★');
        if (UseEnglish)
        {
            curNotice = noticeArr[noticeArr.Length - 1];
        }
        else
        {
            curNotice = noticeArr[0];
        }
        string[] lineArr = curNotice.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < lineArr.Length; i++)
        {
            string content = lineArr[i];
            Text text = GameObject.Instantiate(noticeItem, noticeRoot).GetComponent<Text>();
            text.text = content;
            // noticeMenuId is read when the download finishes, so AddComponentTts must have
            // assigned it by then. Each line speaks its own text with rich-text tags stripped, and
            // a press jumps to main menu entry 1, which AddComponentTts registers as the
            // announcement entry.
            CreateMenuElement(noticeMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)//回调函数
            {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    cb.SoundString = GlobalMethod.GetRichTextString(content);
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_DownAction)//此action 按下
                {
                    JumpToLayer(0, 1, ScreenArea.Screen_PartI);
                }
            }, ScreenArea.Screen_PartI, null, text);
        }
    }

    /// <summary>
    /// Clears everything the announcement and server list produced: spoken notice elements,
    /// instantiated notice lines, the server list and the selected server text.
    /// </summary>
    public void OnGetServerListFail()
    {
        DelAllChildElement(noticeMenuId, ScreenArea.Screen_PartI);//清除相关按钮
        // Destroy takes effect at the end of the frame, so childCount and GetChild(i) stay valid
        // while this loop runs.
        for (int i = 0; i < noticeRoot.childCount; i++)
            Destroy(noticeRoot.GetChild(i).gameObject);

        serverList.Clear();
        serverListUIWarpContent.ClearAll();
        curServerText.text = "";
        Msg("获取服务器列表失败", "Failed to get server list");
    }

    /// <summary>
    /// Switches from the welcome panel to the login panel and puts spoken focus on the first field
    /// that still needs input.
    /// </summary>
    void OpenLogin()
    {
        transform.Find("Welcome").gameObject.SetActive(false);
        transform.Find("Login").gameObject.SetActive(true);
        JumpLogin();
    }

    /// <summary>
    /// Indices 0, 1 and 2 follow the registration order under loginMenuId in AddComponentTts:
    /// account, password, login button. Example: a saved account with an empty password lands on 1
    /// and turns the IME off for password entry.
    /// </summary>
    void JumpLogin()
    {
        if (username.text == "")
        {
            JumpToLayer(loginMenuId, 0, ScreenArea.Screen_PartI);
        }
        else if (password.text == "")
        {
            JumpToLayer(loginMenuId, 1, ScreenArea.Screen_PartI);
            PlatformAdaptManage.GetInstance.SetImeEnable(false);
        }
        else
        {
            JumpToLayer(loginMenuId, 2, ScreenArea.Screen_PartI);
        }
    }

    void BackToWelcome()
    {
        transform.Find("Welcome").gameObject.SetActive(true);
        transform.Find("Login").gameObject.SetActive(false);
        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
    }

    /// <summary>
    /// Opens the server picker only when a server is selected; otherwise it reports that the list
    /// could not be loaded.
    /// </summary>
    void OnSelectServer()
    {
        if (curServerText.text == "")
        {
            Msg("获取服务器列表失败，请检查网络连接", "Failed to get server list, please check network connection");
            return;
        }
        transform.Find("SelectServer").gameObject.SetActive(true);
        // Index -1 is passed to JumpToLayer here and for the account list, instead of a specific
        // item.
        JumpToLayer(serverListMenuId, -1, ScreenArea.Screen_PartI);
    }

    /// <summary>
    /// Rebuilds the history dropdown from usernames. The content holds prefab items Item0 to
    /// Item14, and only the first usernames.Count of them are filled, activated and given a spoken
    /// element.
    /// </summary>
    void UpdateAccountDrop()
    {
        DelAllChildElement(accountListMenuId, ScreenArea.Screen_PartI);
        var drop = transform.Find("Login/AccountList/Viewport/Content");

        for (byte i = 0; i < 15; i++)
        {
            // The loop variable is copied so each click closure keeps its own index instead of the
            // loop's final value.
            var index = i;
            var item = drop.transform.Find(string.Format("Item{0}", index));
            if (index < usernames.Count)
            {
                item.GetChild(0).GetComponent<Text>().text = usernames[index];
                item.GetComponent<Button>().onClick.RemoveAllListeners();
                item.GetComponent<Button>().onClick.AddListener(() =>
                {
                    username.text = usernames[index];
                    password.text = accountList[usernames[index]];
                    // drop.parent.parent is Login/AccountList (Content to Viewport to
                    // AccountList), so choosing an account closes the dropdown and moves focus to
                    // the login button.
                    drop.parent.parent.gameObject.SetActive(false);
                    JumpToLayer(loginMenuId, 2, ScreenArea.Screen_PartI);
                });
                item.gameObject.SetActive(true);

                string msg = usernames[index] + "，左右方向选择账号";
                string msgEnglish = usernames[index] + ", left or right to choose an account";
                CreateMenuElement(accountListMenuId, msg, msgEnglish, GesturesActionType.AT_CALLBACKTEXT, delegate (ref GesturesCb cb)//回调函数
                {
                    if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                    {
                        // The spoken element runs the same click handler as a tap, so both paths
                        // fill the inputs identically.
                        item.GetComponent<Button>().onClick.Invoke();
                    }
                }, ScreenArea.Screen_PartI, null, item);
            }
        }
    }

    /// <summary>
    /// After confirmation, removes the account typed in the username field from preferences and
    /// both in-memory collections, rebuilds the dropdown, clears the inputs and saves the new
    /// order; a name that is not saved leaves everything unchanged.
    /// </summary>
    void OnDelAccount()
    {
        CreateMakeSure("你确定要清除当前账号信息吗", () =>
        {
            if (usernames.Contains(username.text))
            {
                GamePrefs.DelAccount(username.text);
                usernames.Remove(username.text);
                accountList.Remove(username.text);
                UpdateAccountDrop();

                username.text = "";
                password.text = "";

                GamePrefs.UpdateAccount(usernames);
            }
        }, null, "Are you sure you want to clear current account information?");
    }

    static void OnAddQqQunButton()
    {
        PlatformAdaptManage.GetInstance.AddQqQun();
    }

    static void OnMailButton()
    {
        Msg("support@gamehost.example");
    }

    /// <summary>
    /// Moves the typed account to the front of the history. A name already saved is removed first,
    /// so it never appears twice and never forces an eviction. Example: with 15 saved names and a
    /// new one, usernames[14] is deleted from preferences and the list, then the new name is
    /// inserted, keeping the count at 15.
    /// </summary>
    public void OnAddAccount()
    {
        if (usernames.Contains(username.text))
        {
            usernames.Remove(username.text);
        }
        if (usernames.Count >= 15)
        {
            GamePrefs.DelAccount(usernames[14]);
            usernames.RemoveAt(14);
        }
        usernames.Insert(0, username.text);

        // The password is stored only when "remember password" is on; otherwise an empty string is
        // saved, so the account is remembered without its password.
        if (remPasswordToggle.isOn)
            accountList[username.text] = password.text;
        else
            accountList[username.text] = "";

        GamePrefs.AddAccount(username.text, accountList[username.text]);
        GamePrefs.UpdateAccount(usernames);
    }

    /// <summary>
    /// Disables all three login buttons while a region check or login request is in progress so
    /// repeated presses cannot start another one.
    /// </summary>
    private void SetLoginBtnEnable(bool enable)
    {
        pcLoginButton.interactable = enable;
        loginButton.interactable = enable;
        weixinLoginButton.interactable = enable;
    }

    public void OnLoginButtonClick()
    {
        // Login always goes through the region check first; OnLogin runs only when that check lets
        // it through.
        StartCoroutine(CheckIpInLand(OnLogin));
    }

    void OnLogin()
    {
        var account = username.text.Trim();
        var pwd = password.text.Trim();
        // Both fields are trimmed, so input made only of spaces counts as empty.
        if (account.Length > 0 && pwd.Length > 0)
        {
            Global.GetInstance.Account = account;
            // A password starting with "md5:" is taken as an already-hashed value and sent without
            // its prefix; any other text is hashed with Aip.GetPwdMd5 first.
            if (pwd.StartsWith("md5:"))
            {
                Global.GetInstance.Password = pwd.Substring(4);
            }
            else
            {
                Global.GetInstance.Password = Aip.GetPwdMd5(pwd);
            }
            UserLoginEnc.LoginFairyland();
            // Buttons stay disabled after the request is sent; OnLoginFailed is where they are
            // turned back on.
            SetLoginBtnEnable(false);
        }
        else
        {
            Msg("您输入的账号或密码不正确", "The username or password you entered is incorrect");
        }
    }

    public void OnLoginFailed(int nErrCode, string strErrMsg)
    {
        SetLoginBtnEnable(true);
    }

    /// <summary>
    /// Response shape for the region check; JsonUtility needs the class marked Serializable with
    /// public fields named like the JSON keys.
    /// </summary>
    [Serializable]
    internal class JsCheckRet
    {
        public int ret;
        public string key;
    }

    /// <summary>
    /// Asks the web endpoint whether the player may log in, then runs action. It is skipped when
    /// SOCKET_URL contains a fixed gateway host or ProxyIP equals a fixed address. The request goes
    /// to the official site, or to the proxy address if one is set.
    /// </summary>
    IEnumerator CheckIpInLand(Action action)
    {
        if (!GlobalHome.SOCKET_URL.Contains("gateway.example") && GamePrefs.ProxyIP != "203.0.113.166")
        {
            SetLoginBtnEnable(false);
            // r is a timestamp plus a random 0 to 999 suffix, used to vary the URL and as the
            // value the response key is checked against.
            var r = DateTime.Now.ToString("yyyyMMddHHmmss") + UnityEngine.Random.Range(0, 1000).ToString();
            string url;
            if (string.IsNullOrEmpty(GamePrefs.ProxyIP))
            {
                url = Global.official_website;
            }
            else
            {
                if (!Regex.IsMatch(GamePrefs.ProxyIP, @"^(((25[0-5]|2[0-4]\d|((1\d{2})|([1-9]?\d)))\.){3}(25[0-5]|2[0-4]\d|((1\d{2})|([1-9]?\d))))(\:([0-9]|[1-9]\d{1,3}|[1-5]\d{4}|6[0-4]\d{3}|65[0-4]\d{2}|655[0-2]\d|6553[0-5]))?$"))
                {
                    SetLoginBtnEnable(true);
                    Msg("代理地址格式错误，请检查修改或清空代理地址", "Proxy address format is incorrect, please check, modify or clear the proxy address");
                    yield break;
                }
                url = "http://" + GamePrefs.ProxyIP + "/";
            }
            UnityWebRequest webreq;
            // Building the request can throw, for example on a malformed proxy URL; the buttons
            // are then re-enabled and the user is told verification failed.
            try
            {
                webreq = UnityWebRequest.Get(url + "Auth/CheckInLand?r=" + r);
                // Without a web proxy or a custom proxy address the request carries a fixed Host
                // header.
                if (!GamePrefs.IsUseWebProxy && string.IsNullOrEmpty(GamePrefs.ProxyIP))
                {
                    webreq.SetRequestHeader("host", "api.gamehost.example");
                }
                // Timeout is in seconds; a request that times out does not succeed, so it ends in
                // the generic failure message.
                webreq.timeout = 6;
            }
            catch
            {
                SetLoginBtnEnable(true);
                Msg("验证登录信息失败", "Failed to verify login information");
                yield break;
            }
            yield return webreq.SendWebRequest();
            int ret = 0;
            if (webreq.result == UnityWebRequest.Result.Success)
            {
                try
                {
                    JsCheckRet js = JsonUtility.FromJson<JsCheckRet>(webreq.downloadHandler.text);
                    // ret is taken only when key equals the MD5 of ret, "check" and r joined; a
                    // wrong key, unparsable JSON or a failed request all leave ret at 0.
                    if (js.key == GlobalMethod.GetMD5WithString(js.ret + "check" + r))
                    {
                        ret = js.ret;
                    }
                }
                catch
                {

                }
            }
            SetLoginBtnEnable(true);
            // 2 lets the action run, 1 shows the regional restriction message, and every other
            // value shows the generic verification failure.
            if (ret == 2)
            {
                // pass
            }
            else if (ret == 1)
            {
                Msg("此游戏为国际服，根据相关规定，禁止中国大陆IP登录。如有任何疑问，请联系客服", "This game is an international server. According to relevant regulations, login from mainland China IP is prohibited. If you have any questions, please contact customer service");
                yield break;
            }
            else
            {
                Msg("验证登录信息失败", "Failed to verify login information");
                yield break;
            }
        }
        // The buttons were re-enabled above before the action runs; OnLogin then disables them
        // again once it sends the login.
        action?.Invoke();
    }

    void OnWeixinLogin()
    {
        StartCoroutine(CheckIpInLand(PlatformAdaptManage.GetInstance.WeixinAuthLogin));
    }

    public void OnRegistButtonClick()
    {
        GameEnvironment.GetInstance.LoadScene("Regist");
    }

    /// <summary>
    /// Typing the fixed text ".testloginfairyland." in the password field and pressing this button
    /// reloads the server list with debug servers included instead of opening the password reset
    /// scene.
    /// </summary>
    public void OnGetPasswordButtonClick()
    {
        if (password.text.Equals(".testloginfairyland."))
        {
            OnGetServerList(true);
            Msg("已解锁全部服务器", "All servers have been unlocked");
            return;
        }
        GameEnvironment.GetInstance.LoadScene("ResetPassword");
    }

    /// <summary>
    /// Fills both inputs with the account and password passed in.
    /// </summary>
    public void OnGetPasswordSucess(string account, string psd)
    {
        username.text = account;
        password.text = psd;
    }

    public void OnHomeButtonClick()
    {
        Application.OpenURL("http://www.gamehost.example/");
    }

    public void OnHelpButtonClick()
    {
        GameEnvironment.GetInstance.LoadScene("Help");
    }

    /// <summary>
    /// 平台通用按钮事件通知
    /// </summary>
    public void OnPlatformBtnClick(string strBtnId)
    {
        // strBtnId must be an integer string; int.Parse throws otherwise. The value is only
        // logged.
        int nBtnIndex = int.Parse(strBtnId);
        Debug.Log("Unity收到OnPlatformBtnClick " + nBtnIndex);
    }

    /// <summary>
    /// 平台通用状态按钮事件通知
    /// </summary>
    public void OnPlatformCbClick(string strCheckBox)
    {
        // Expects "id|state", such as "3|1", which logs id 3 as checked; any nonzero state counts
        // as checked.
        string[] arrArgs = strCheckBox.Split('|');
        int nBtnId = int.Parse(arrArgs[0]);
        bool bChecked = int.Parse(arrArgs[1]) != 0;
        Debug.Log("OnPlatformCbClick " + nBtnId + "，\t是否选中:" + bChecked);
    }

    /// <summary>
    /// 平台通用输入框Input事变通知
    /// </summary>
    public void OnPlatformInputFieldChanged(string strInput)
    {
        // Everything before the first '|' is the numeric input id and everything after it is the
        // text, which may itself contain '|'. Example: "2|a|b" gives id 2 and text "a|b". Without
        // a '|', IndexOf returns -1 and Substring throws.
        int nIndex = strInput.IndexOf('|');
        int nInputId = int.Parse(strInput.Substring(0, nIndex));
        string strInputChars = strInput.Substring(nIndex + 1);
        Debug.Log("Unity收到OnPlatformInputFieldChanged " + nInputId + " " + strInputChars);
    }

    /// <summary>
    /// 平台通用单选框事件通知
    /// </summary>
    public void OnPlatformRadioGroupCheckedChanged(string strRadioGroup)
    {
        // Expects "id|index", both integers, which are only logged.
        string[] arrArgs = strRadioGroup.Split('|');
        int nId = int.Parse(arrArgs[0]);
        int nCheck = int.Parse(arrArgs[1]);
        Debug.Log("Unity收到OnPlatformRadioGroupCheckedChanged " + nId + ",\t" + nCheck);
    }

    /// <summary>
    /// Speech and image display are kept from both being off: turning speech off here switches the
    /// image toggle on, whose own handler then runs. Turning speech off also turns off touch
    /// reading and hides the selection effects and click mask.
    /// </summary>
    public void OnTTSToggleChanged(bool isOn)
    {
        if (isOn)
        {
            GesturesBaseLayer.GestureEnable = true;
            GamePrefs.GestureEnable = true;
            PlatformAdaptManage.GetInstance.PlayTextSound("辅助功能已开启", "Accessibility features have been enabled");
            // The click mask is shown only when touch reading is off.
            transform.root.Find("MaskClick").gameObject.SetActive(!GesturesBaseLayer.TouchEnable);
        }
        else
        {
            Msg("辅助功能已<color=red>关闭</color>", "Accessibility features have been <color=red>disabled</color>");
            GesturesBaseLayer.GestureEnable = false;
            GamePrefs.GestureEnable = false;
            GesturesBaseLayer.TouchEnable = false;
            GamePrefs.IsTouchTts = false;
            transform.root.Find("SelectEffect/Effect1").gameObject.SetActive(false);
            transform.root.Find("SelectEffect/Effect2").gameObject.SetActive(false);
            transform.root.Find("MaskClick").gameObject.SetActive(false);
            if (!imageToggle.isOn)
            {
                imageToggle.isOn = true;
            }
        }
    }

    /// <summary>
    /// Lets other code set image display through the toggle, so OnImageToggleChanged and its linked
    /// speech rule run as for a tap.
    /// </summary>
    public void SetGraphicsEnable(bool isOn)
    {
        if (imageToggle.isOn != isOn)
        {
            imageToggle.isOn = isOn;
        }
    }

    /// <summary>
    /// Only the preference changes; the message states that the language takes effect after a
    /// restart.
    /// </summary>
    public void OnEnglishToggleChanged(bool isOn)
    {
        if (isOn)
        {
            GamePrefs.IsUseEnglish = true;
            Msg("已使用英语，重启游戏后生效。English has been used. It will take effect after restarting the game");
        }
        else
        {
            GamePrefs.IsUseEnglish = false;
            Msg("已使用中文，重启游戏后生效。Chinese has been used. It will take effect after restarting the game");
        }
    }

    /// <summary>
    /// Unlike English, traditional Chinese is applied to PlatformAdaptManage at once as well as
    /// saved.
    /// </summary>
    public void OnTraditionalToggleChanged(bool isOn)
    {
        if (isOn)
        {
            GamePrefs.IsUseTraditional = true;
            PlatformAdaptManage.GetInstance.UseTraditional = true;
            PlatformAdaptManage.GetInstance.PlayTextSound("已使用繁体中文", "Traditional Chinese has already been used");
        }
        else
        {
            GamePrefs.IsUseTraditional = false;
            PlatformAdaptManage.GetInstance.UseTraditional = false;
            PlatformAdaptManage.GetInstance.PlayTextSound("已使用简体中文", "Simplified Chinese has already been used");
        }
    }

    public void OnWebProxyToggleChanged(bool isOn)
    {
        GamePrefs.IsUseWebProxy = isOn;
    }

    /// <summary>
    /// The counterpart of OnTTSToggleChanged: turning images off switches speech on if it is off,
    /// so one of the two stays enabled.
    /// </summary>
    public void OnImageToggleChanged(bool isOn)
    {
        if (isOn)
        {
            GamePrefs.GraphicsEnable = true;
            PlatformAdaptManage.GetInstance.PlayTextSound("已选择", "Selected");
        }
        else
        {
            GamePrefs.GraphicsEnable = false;
            if (!ttsToggle.isOn)
            {
                ttsToggle.isOn = true;
            }
            Msg("图像显示已关闭,除本界面外所有界面将不显示图像", "Image display has been turned off. All interfaces except this one will not display images");
        }
    }

    public void OnRemPasswordToggleChanged(bool isOn)
    {
        if (isOn)
        {
            PlatformAdaptManage.GetInstance.PlayTextSound("已选择,登录成功将保存密码", "Selected, Password will be saved after successful login");
        }
        else
        {
            PlatformAdaptManage.GetInstance.PlayTextSound("未选择", "Not selected");
        }
    }

    /// <summary>
    /// When speech is off, the right arrow key turns it back on, which lets a keyboard user restore
    /// speech without seeing the screen.
    /// </summary>
    public override void UpdateLogic()
    {
        base.UpdateLogic();
        if (!ttsToggle.isOn && Input.GetKeyDown(KeyCode.RightArrow))
        {
            ttsToggle.isOn = true;
        }
    }

    /// <summary>
    /// Handles the back gesture according to what is open: on the welcome panel it fires screen 0's
    /// return event; an open server picker or account list is closed with focus restored to the
    /// current login item. Otherwise, focus on the account field (index 0) opens the account
    /// history and focus on the password field (index 1) toggles plain and masked display.
    /// </summary>
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back");
        if (transform.Find("Welcome").gameObject.activeInHierarchy)
        {
            screenList[0].TriggerReturnEvent();
        }
        else if (transform.Find("SelectServer").gameObject.activeInHierarchy)
        {
            transform.Find("SelectServer").gameObject.SetActive(false);
            JumpToLayer(loginMenuId, GetCurrentSound(loginMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
        }
        else
        {
            var accountListDrop = transform.Find("Login/AccountList").gameObject;
            if (accountListDrop.activeInHierarchy)
            {
                accountListDrop.SetActive(false);
                JumpToLayer(loginMenuId, GetCurrentSound(loginMenuId, ScreenArea.Screen_PartI), ScreenArea.Screen_PartI);
                return;
            }
            if (GetCurrentSound(loginMenuId, ScreenArea.Screen_PartI) == 0)
            {
                // An empty accountList means there is nothing to show, so the dropdown is not
                // opened and the emptiness is spoken instead.
                if (accountList.Count == 0)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound("历史账号为空", "The historical account is empty");
                    return;
                }
                accountListDrop.SetActive(true);
                JumpToLayer(accountListMenuId, -1, ScreenArea.Screen_PartI);
            }
            else if (GetCurrentSound(loginMenuId, ScreenArea.Screen_PartI) == 1)
            {
                if (password.inputType == InputField.InputType.Password)//明文显示
                {
                    password.inputType = InputField.InputType.Standard;
                    Msg("密码输入框已设为明文显示", "Password input field has been set to display in plain text");
                }
                else
                {
                    password.inputType = InputField.InputType.Password;
                    Msg("密码输入框已设为密文显示", "Password input field has been set to display in masked text");
                }
            }
        }
    }

    /// <summary>
    /// Registers every spoken menu. Main menu entries get indices in call order, so "Start Game" is
    /// 0 and the announcement is 1, which StartGetNotice and BackToWelcome jump to. The login,
    /// account list, server and notice containers are separate main entries with GEC_LR_SKIP, and
    /// their ids are stored for later jumps.
    /// </summary>
    public override void AddComponentTts()
    {
        #region 欢迎界面
        CreateMainMenuElement("开始游戏", "Start Game", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, startButton);
        noticeRootMenuId = CreateMainMenuElement("游戏公告", "Game Announcement", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                JumpToLayer(noticeMenuId, 0, ScreenArea.Screen_PartI, false);
                // Selecting the announcement entry moves focus into the notice lines and reads the
                // whole current announcement.
                PlatformAdaptManage.GetInstance.PlayTextSound(curNotice, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            }
        }, ScreenArea.Screen_PartI, null, transform.Find("Welcome/Notice"));
        CreateMainMenuElement("使用英语 Use English", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, englistToggle);
        CreateMainMenuElement("使用繁体", "Use Traditional Chinese", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, traditionalToggle);
        CreateMainMenuElement("图像显示", "Image Display", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, imageToggle);
        CreateMainMenuElement("游戏帮助", "Game Help", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, helpButton);
        CreateMainMenuElement("TTS朗读设置", "TTS Reading Settings", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                GameEnvironment.GetInstance.LoadScene("TtsSetting");
            }
        }, ScreenArea.Screen_PartI, null, null, 0, "设置tts音库、音高、语速、音调等", "Set TTS voice library, pitch, speed, tone, etc.");
        CreateMainMenuElement("官方网站", "Official Website", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, homeButton);
        CreateMainMenuElement("退出游戏", "Exit Game", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, quitButton);
        #endregion

        #region 登录界面
        loginMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);
        accountListMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);//账号列表菜单单独隔离
        // The server menu is dynamic over serverList: param.Index picks the server to speak, and
        // activating it clicks the scroll item named ScrollItem{Index}, so both paths select
        // servers the same way.
        serverListMenuId = CreateMainDynamicElement("服务器", "Server", delegate (DGCallbackParams param)
        {
            var tempServer = serverList[param.Index];
            switch (param.Type)
            {
                case ActionCallBackUpdate.Update_cb_SoundText:
                    PlatformAdaptManage.GetInstance.PlayTextSound(tempServer.serverName, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                    break;
                case ActionCallBackUpdate.Update_cb_function:
                    serverListUIWarpContent.transform.Find(string.Format("Content/ScrollItem{0}", param.Index)).GetComponent<Button>().onClick.Invoke();
                    break;
            }
        }, serverList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, serverListUIWarpContent, GesturesElementControl.GEC_LR_SKIP);

        // Login menu items must stay in this order: account 0, password 1, login button 2, because
        // JumpLogin, UpdateAccountDrop and FingerDown jump by these indices.
        CreateMenuElement(loginMenuId, "账号", "Account", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, username, 0, "向下选择历史账号", "Swipe down to select historical accounts");
        CreateMenuElement(loginMenuId, "密码", "Password", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, password);
        // Finishing password input starts login when the password is not empty.
        PlatformAdaptManage.GetInstance.SetInputEndEvent(password, () =>
        {
            if (password.text.Length > 0)
                OnLoginButtonClick();
        });
        CreateMenuElement(loginMenuId, "登录游戏", "Login Game", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, pcLoginButton);
        CreateMenuElement(loginMenuId, "记住密码", "Remember Password", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, remPasswordToggle);
        // The server selector's spoken text is built each time it is read, so it reports the
        // server chosen at that moment or that none is selected.
        CreateMenuElement(loginMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) //回调函数
        =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
            {
                if (curServerText.text == "")
                {
                    cb.SoundString = UseEnglish ? "Select server button, current not selected" : "选择服务器按钮，当前未选择";
                }
                else
                    cb.SoundString = UseEnglish ? string.Format("Select server button, current selected {0}", curServerText.text) : string.Format("选择服务器按钮，当前已选择{0}", curServerText.text);
            }
            else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                OnSelectServer();
            }
        }, ScreenArea.Screen_PartI, null, selectServerButton.transform);
        CreateMenuElement(loginMenuId, "代理IP设置", "Proxy IP Settings", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) =>
        {
            if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
            {
                CreateInputSure((obj) =>
                {
                    obj.Tip = "设置代理IP";
                    obj.Input.contentType = InputField.ContentType.Standard;
                    obj.Input.text = GamePrefs.ProxyIP;
                    obj.Input.characterLimit = 255;
                    obj.inputTtsName = "代理IP";
                    // An empty proxy address is allowed; saving it empty makes CheckIpInLand use
                    // the official site again.
                    obj.allowEmpty = true;
                    obj.OnSure = () =>
                    {
                        GamePrefs.ProxyIP = obj.Input.text;
                    };
                });
            }
        }, ScreenArea.Screen_PartI, null, null);
        CreateMenuElement(loginMenuId, "清除当前账号密码信息", "Clear Current Account Password Information", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, delAccountButton);
        CreateMenuElement(loginMenuId, "注册账号", "Register Account", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, registButton);
        CreateMenuElement(loginMenuId, "找回密码", "Retrieve Password", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, getPasswordButton);
        CreateMenuElement(loginMenuId, "加入官方QQ群", "Join Official QQ Group", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, addQqQunButton);
        CreateMenuElement(loginMenuId, "官方邮箱", "Official Email", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, mailButton);
        CreateMenuElement(loginMenuId, "返回", "Back", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, backButton);
        #endregion

        // Registered after the login containers, so it is the last main menu entry; StartGetNotice
        // adds the announcement lines under this id.
        noticeMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, null, GesturesElementControl.GEC_LR_SKIP);

        // Focus starts on the first welcome entry, and the history dropdown is built once here
        // after accountListMenuId exists.
        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
        UpdateAccountDrop();
    }

    /// <summary>
    /// 微信账号登陆
    /// </summary>
    /// <param name="strCode"></param>
    private void WeixinAccessToken(string strCode)
    {
        Debug.Log("WeixinAccessToken " + strCode);
        // Passes the authorization code to UserLoginEnc, which performs the actual token exchange
        // and login.
        UserLoginEnc.WeixinAccessToken(strCode);
    }
    /// <summary>
    /// Removes runs of CJK ideographs from the password text; the argument is ignored and
    /// password.text is read directly. Example: "ab中文c" becomes "abc". The text is reassigned only
    /// when something was removed, so an unchanged value is never written back.
    /// </summary>
    public void OnPwdInputChanged(string strPwd)
    {
        var filter = Regex.Replace(password.text, @"[\u4e00-\u9fa5]+", "");
        if (password.text != filter)
        {
            password.text = filter;
        }
    }

    public void OnPwdInputClicked()
    {
        // The IME is turned off for the password field and turned back on for the username field,
        // so passwords are typed directly while usernames may use an input method.
        PlatformAdaptManage.GetInstance.SetImeEnable(false);
    }

    public void OnUsernameClicked()
    {
        PlatformAdaptManage.GetInstance.SetImeEnable(true);
    }
}
