/*
 * Boots and runs the game client as a single persistent object. Awake sets platform options,
 * writes the music help file and the speech replacement file, hooks the log listener and starts
 * the background timers. Initialize then loads the asset-bundle manifest, registers the voice
 * callbacks and loads the data tables, and the last table step loads the Login scene. Scene and
 * battle loads are coroutines that share the isLoading, isLoadend and isInBattle flags and the
 * loadTask queue, so a loading-screen scene request that arrives mid-load or during a battle waits
 * until the current load or QuitBattle finishes. Assets come from AssetBundles, with a per-bundle
 * request list so that concurrent requests share one load. The rest wraps push-to-talk and team
 * room voice through the GME SDK, a web translation helper, and error reporting with a screenshot
 * upload.
 */
using GME;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 游戏环境
/// </summary>
public class GameEnvironment : MonoBehaviour
{
    /// <summary>
    /// Receives the UI layer instantiated under NormalLayer, or null when the scene's UI prefab
    /// could not be loaded.
    /// </summary>
    public delegate void ScenceLoadCb(GameObject uiLayer);

    /// <summary>
    /// Global
    /// </summary>
    public GlobalSettings globalSettings;
    /// <summary>
    /// 是否加载中
    /// </summary>
    [HideInInspector]
    public bool isLoading;
    /// <summary>
    /// 是否禁用点击
    /// </summary>
    [HideInInspector]
    public bool isPauseGestures;

    /// <summary>
    /// 是否加载结束
    /// </summary>
    [HideInInspector]
    public bool isLoadend = true;

    /// <summary>
    /// 是否第一次打开读屏
    /// </summary>
    [HideInInspector]
    public bool isFirstOpenReadScrn = true;

    /// <summary>
    /// Minutes component only, not the total, of the gap between local time and UTC+8; for a
    /// UTC+5:30 clock the gap is -2:30, so this holds -30.
    /// </summary>
    public int UtcMinutes = (DateTime.Now - DateTime.UtcNow.AddHours(8)).Minutes;

    /// <summary>
    /// Updated from LateUpdate only while a RoleController instance exists.
    /// </summary>
    public SynEntityMgr synMgr = new SynEntityMgr();

    public NetworkReachability networkState = NetworkReachability.ReachableViaCarrierDataNetwork;

    private static GameEnvironment gameenvironment;
    /// <summary>
    /// Assigned in Awake and null before that; the coroutines and callbacks in this class reach the
    /// object through it.
    /// </summary>
    public static GameEnvironment GetInstance { get { return gameenvironment; } private set { gameenvironment = value; } }
    /// <summary>
    /// 是否已初始化
    /// </summary>
    public bool Initialized { get; set; }
    /// <summary>
    /// OpnBit
    /// </summary>
    public byte OpnTranferRoleBit { get; set; }
    /// <summary>
    /// 是否飞行
    /// </summary>
    public bool IsFly { get; set; }
    /// <summary>
    /// 充值有效期到
    /// </summary>
    public bool IsTimeLimitRecharge { get; set; }

    private static string dataPath;
    /// <summary>
    /// Root for asset bundles and data tables, computed once and cached: the Patch folder under
    /// persistent data on mobile, the streaming assets folder elsewhere, always ending in a slash.
    /// </summary>
    public static string DataPath
    {
        get
        {
            if (dataPath != null)
            {
                return dataPath;
            }
            string patchDirectory = "Patch";
            if (Application.isMobilePlatform)
            {
                dataPath = Application.persistentDataPath + "/" + patchDirectory + "/";
            }
            else
            {
                dataPath = Application.streamingAssetsPath + "/";
            }
            return dataPath;
        }
    }

    public static string GameRootPath
    {
        get
        {
            if (Application.isMobilePlatform)
            {
                return Application.persistentDataPath + "/";
            }
            // On desktop the root is the folder that contains Application.dataPath, with
            // backslashes; "C:/Game/Game_Data" gives index 7, so the substring is "C:/Game/" and
            // the result is "C:\Game\".
            int i = Application.dataPath.LastIndexOf('/');
            return Application.dataPath.Substring(0, i + 1).Replace('/', '\\');
        }
    }

    private static string gameVoiceDir;
    internal static string GameVoiceDir
    {
        get
        {
            if (gameVoiceDir == null)
            {
                // Computed once; InitVoice wipes this folder at startup, and recorded and
                // downloaded voice files are written here.
                gameVoiceDir = GameRootPath + "Voice\\";
            }
            return gameVoiceDir;
        }
    }

    /// <summary>
    /// 异常截图根目录
    /// </summary>
    private string errorShotRoot;

    private void Awake()
    {
        // Set before anything else so the later steps of Awake and every coroutine started from
        // here can reach the instance.
        GetInstance = this;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Selects Mono's reflection-based serializer on iPhone builds through the environment
            // variable Mono reads.
            Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Keeps the screen awake and caps rendering at 45 frames per second.
        Application.targetFrameRate = 45;

        //创建单实例
        Global.CreateGlobal();

        // Survives scene loads; the UI layers, the loading screen and the other child objects
        // looked up with transform.Find live under this object, so scene changes must not destroy
        // it.
        DontDestroyOnLoad(gameObject);

        // Screenshots from an earlier run are deleted at start; SendError recreates the folder
        // when it next captures one.
        errorShotRoot = GameRootPath + "ErrorShot/";
        //开启程序前先删除之前可能存放的截图
        if (Directory.Exists(errorShotRoot))
        {
            Directory.Delete(errorShotRoot, true);
        }
        //开始监听日志
        Application.logMessageReceived += BugReport;

        // Both coroutines run for the lifetime of this object: the land timer every second and the
        // asset cache purge every 180 seconds.
        StartCoroutine(TimerHandler());

        StartCoroutine(UnloadUnusedAssets());

        // Language flags are copied from saved preferences before the window text is set, so that
        // text follows the chosen language.
        PlatformAdaptManage.GetInstance.UseEnglish = GamePrefs.IsUseEnglish;
        PlatformAdaptManage.GetInstance.UseTraditional = GamePrefs.IsUseTraditional;
        PlatformAdaptManage.GetInstance.SetWindowText(null);

        string musicPath = "music";
        // True when the help file must be written: the folder was just created, the file is
        // missing, or it was last written before a fixed cutoff. The relative path resolves
        // against the process working directory.
        bool musicDir = false;
        if (!Directory.Exists(musicPath))
        {
            Directory.CreateDirectory(musicPath);
            musicDir = true;
        }
        string musicDesPath = musicPath + "/说明.txt";
        if (File.Exists(musicDesPath))
        {
            FileInfo lib = new FileInfo(musicDesPath);
            // An older help file is treated like a missing one, so existing installs get the
            // current list of names rewritten.
            if (lib != null && lib.LastWriteTime < new DateTime(2025, 2, 12))
            {
                musicDir = true;
            }
        }
        else
        {
            musicDir = true;
        }

        if (musicDir)
        {
            // FileMode.Create truncates any existing file. Each line after the first maps a
            // background music name to its scene description; Fight1 to Fight6 are the names
            // LoadBattleIEnumerator picks from at random.
            FileStream fs = new FileStream(musicDesPath, FileMode.Create);
            StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
            sw.WriteLine("在此目录下放入背景音乐文件可替换游戏中播放的游戏背景音乐，支持wav和ogg格式，建议使用wav格式，播放更加流畅");
            sw.WriteLine("Login=登录");
            sw.WriteLine("Fight1=战斗1");
            sw.WriteLine("Fight2=战斗2");
            sw.WriteLine("Fight3=战斗3");
            sw.WriteLine("Fight4=战斗4");
            sw.WriteLine("Fight5=战斗5");
            sw.WriteLine("Fight6=战斗6");
            sw.WriteLine("m1=玉虚山");
            sw.WriteLine("m2=月华林");
            sw.WriteLine("m3=潮音湖");
            sw.WriteLine("m4=火云山");
            sw.WriteLine("m5=无尘洞");
            sw.WriteLine("m7=落雪冰原");
            sw.WriteLine("m8=惊鸿岭");
            sw.WriteLine("m8_1=惊鸿岭寻找五行精元");
            sw.WriteLine("m9=烈焰谷");
            sw.WriteLine("m10=望月岛");
            sw.WriteLine("m101=帮派");
            sw.WriteLine("xukong=虚空之地");
            sw.WriteLine("danrenbiwu=单人比武大会");
            sw.WriteLine("zuduibiwu=组队比武大会");
            sw.WriteLine("yunchouweiwo=运筹帷幄");
            sw.WriteLine("zhengqijue=正气决");
            sw.WriteLine("wushentan=武神坛");
            sw.WriteLine("zhanshendian=战神殿");
            sw.WriteLine("guijing=鬼境");
            sw.WriteLine("binghuozhange=冰火战歌");
            sw.WriteLine("huodong=活动场景");
            sw.WriteLine("jiayuan=家园草地");
            sw.WriteLine("jiayuan1=家园雪地");
            sw.WriteLine("jiayuan2=家园城镇");
            sw.WriteLine("Fuben1=凝光台");
            sw.WriteLine("Fuben2=迷情境");
            sw.WriteLine("Fuben3=八门仙阵");
            sw.WriteLine("Fuben4=一线天");
            sw.WriteLine("Fuben5=鬼塔求生");
            sw.WriteLine("Fuben6=宠物探险");
            sw.WriteLine("Fuben7=天机阁");
            sw.WriteLine("zhucheng=无瑕城");
            sw.WriteLine("changlefang=长乐坊");
            sw.WriteLine("guanxingtai=观星台");
            sw.WriteLine("huashitang=话事堂");
            sw.WriteLine("huashitanghouyuan=话事堂后院");
            sw.WriteLine("huitianying=回天营");
            sw.WriteLine("huixinyuan=慧心院");
            sw.WriteLine("liuyizhidi=流溢之地");
            sw.WriteLine("mianhunzhidi=眠魂之地");
            sw.WriteLine("ningguangtai=凝光台外");
            sw.WriteLine("qishatan=七杀坛");
            sw.WriteLine("shiritai=食日台");
            sw.WriteLine("tonglingzhiye=通灵之野");
            sw.WriteLine("tongxintai=同心台");
            sw.WriteLine("wenchangge=文昌阁");
            sw.WriteLine("xianmenghudi=仙盟驻地");
            sw.WriteLine("yanwuchang=演武场");
            sw.WriteLine("yingyoulindi=影幽林地");
            sw.WriteLine("yinyuetai=饮月台");
            sw.WriteLine("yuezhaolin=月照林");
            // The writer is closed before the stream so its buffered text is flushed into the file
            // first.
            sw.Close();
            fs.Close();
        }

        // The speech replacement rules are read last, after the language flags are set.
        LoadLocalizationFile(GameRootPath + "localization.txt");
    }

    /// <summary>
    /// Default rule file. Lines that begin with ';' are skipped by LoadLocalizationFile, so only
    /// the trailing '&gt;' lines become rules, each splitting a text that some speech engines
    /// mishandle.
    /// </summary>
    public const string localizationFileContent = 
        ";此文件配置可以对游戏朗读内容进行自定义文本朗读替换翻译，每一行对应一条替换规则\r\n" +
        ";a=b表示朗读a时将a替换为b，可使用{参数名称}的形式来作为可变参数，两个参数之间至少需要间隔一个字符，例如：“{方位}米{名称}=注意！{名称}出现在{方位}米处”，那么在朗读“北10米世界首领”时就会变成“注意！世界首领出现在北10米处”\r\n" +
        ";a>b表示将含有a的文本中的a替换为b，例如：“玉虚山>大宝剑”，那么在朗读“敌1玉虚山”时就会变成“敌1大宝剑”\r\n" +
        ";以下是可能导致某些语音库崩溃的文本，已进行替换\r\n" +
        ";This file configuration can perform custom text reading replacement translation for game reading content, and each line corresponds to a replacement rule.\r\n" +
        ";A=B means that A is replaced with B when reading A. You can use the form of {parameter name} as a variable parameter. At least one character is required between the two parameters. For example, \"{dir} {dis} meters {name}=be careful! {name} appears at {dir} away {dis} meters\". Then, when reading \"North 10 meters Boss\", it will become \"be careful! Boss appears at North away 10 meters\".\r\n" +
        ";A>B means that A in the text containing A is replaced with B. For example, \"Yuxushan>Big sword\". Then, when reading \"Enemy 1 Yuxushan\", it will become \"Enemy 1 Big sword\".\r\n" +
        ";The following are the texts that may lead to the crash of some Speech library, they have been replaced.\r\n\r\n" +
        "tzsche>tzsch e\r\n" +
        "~>…\r\n" +
        "edhesday>e dhesday\r\n" +
        "]> ]\r\n" +
        "］> ］";

    /// <summary>
    /// Creates the rule file from the default content when it is absent, then parses each line into
    /// the whole-text or partial replacement dictionaries of PlatformAdaptManage. Existing entries
    /// are not cleared, and a later line with the same key overwrites an earlier one.
    /// </summary>
    private void LoadLocalizationFile(string localizationFile)
    {
        if (!File.Exists(localizationFile))
        {
            File.WriteAllText(localizationFile, localizationFileContent);
        }
        if (File.Exists(localizationFile))
        {
            string[] lines = File.ReadAllLines(localizationFile);
            var textAllReplaceDict = PlatformAdaptManage.GetInstance.textAllReplaceDict;
            var textPartReplaceDict = PlatformAdaptManage.GetInstance.textPartReplaceDict;
            foreach (var line in lines)
            {
                // Skips blank lines, single-character lines and comment lines that start with ';'.
                if (string.IsNullOrWhiteSpace(line) || line.Length < 2 || line[0] == ';')
                {
                    continue;
                }
                // '=' is looked for first, so "a>b=c" becomes a whole-text rule with key "a>b". i
                // > 0 rejects a line that starts with '='. For "ab=cd", i is 2, the key is "ab"
                // and the value is "cd"; "abc=" gives an empty value.
                int i = line.IndexOf('=');
                if (i > 0 && i <= line.Length - 1)
                {
                    string key = line.Substring(0, i);
                    textAllReplaceDict[key] = new PlatformAdaptManage.AllReplace(key, line.Substring(i + 1, line.Length - i - 1));
                }
                else
                {
                    // Partial rules split at the first '>'; "]> ]" gives the key "]" and the value
                    // " ]".
                    i = line.IndexOf('>');
                    if (i > 0 && i <= line.Length - 1)
                    {
                        string key = line.Substring(0, i);
                        textPartReplaceDict[key] = new PlatformAdaptManage.PartReplace(key, line.Substring(i + 1, line.Length - i - 1));
                    }
                }
            }
        }
    }

    /// <summary>
    /// 每秒计时器
    /// </summary>
    /// <returns></returns>
    IEnumerator TimerHandler()
    {
        // Stops once this component is destroyed, because a destroyed Unity object compares equal
        // to null.
        while (this != null)
        {
            //每秒检测一次土地是否成熟
            yield return new WaitForSeconds(1f);

            if (Global.GetInstance.Fairyland != null)
            {
                GlobalHome home = Global.GetInstance.Fairyland;
                for (int i = 0; i < home.LandCount(); ++i)
                {
                    LandInfoItem land = home.FindLandByIndex(i);
                    if (land.Status == 1)
                    {
                        land.MatureLeftTime--;
                        if (land.MatureLeftTime < 0)
                        {
                            land.Status = 2;
                            home.NeedUpdateLandIDList.Add(land.LandID);
                        }
                    }
                }
            }
        }
    }

    public bool canQuit;
    private int appId = 0;
    private string appKey = "YOUR_GME_APP_KEY";

    /// <summary>
    /// Before Initialize, on the login screen, or while the load or wait layer is visible, the quit
    /// goes ahead at once after ReadScrn(true). Otherwise the first quit is cancelled and a
    /// confirmation is shown. Confirming sets canQuit, cleans up and calls Quit again, and that
    /// second call passes through because canQuit is now true.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (!Initialized || this.GetSceneLayerController<LoginLayer>("Login") != null || transform.Find("LoadLayer").gameObject.activeInHierarchy
            || transform.Find("WaitLayer").gameObject.activeInHierarchy)
        {
            PlatformAdaptManage.GetInstance.ReadScrn(true);
            return;
        }
        if (!canQuit)
        {
            Application.CancelQuit();
            GameBase.CreateMakeSure("你确定要退出游戏吗?", delegate ()
            {
                canQuit = true;
                PlatformAdaptManage.GetInstance.ReadScrn(true);
                PlatformAdaptManage.GetInstance.StopTextSoundPlay();
                Global.GetInstance.OnQuit();
                Application.Quit();
            }, null, "Are you sure you want to exit the game?");
        }
    }

    /// <summary>
    /// Quits after 3 seconds, bypassing the confirmation dialog.
    /// </summary>
    public void ForceQuitAfterDelay()
    {
        StartCoroutine(IEnumForceQuitAfterDelay(3f));
    }

    /// <summary>
    /// 强制退出
    /// </summary>
    /// <returns></returns>
    private IEnumerator IEnumForceQuitAfterDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Setting canQuit first makes OnApplicationQuit let this quit proceed instead of
        // cancelling it.
        GetInstance.canQuit = true;
        Application.Quit();
    }

    /// <summary>
    /// 切换帐号时黑屏过度
    /// </summary>
    public void DisableGraphics()
    {
        StartCoroutine(BlackScreen());
    }

    /// <summary>
    /// 黑屏过度
    /// </summary>
    /// <returns></returns>
    IEnumerator BlackScreen()
    {
        // Shows the BlackCamera child for half a second and then hides it again.
        transform.Find("BlackCamera").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        transform.Find("BlackCamera").gameObject.SetActive(false);
    }

    /// <summary>
    /// Registers the voice SDK callbacks and resets the voice cache folder. Initialize calls it,
    /// and each call adds another set of handlers. Message playback volume here uses VoiceMsgVolume
    /// times 10, while SetVoiceMsgVolume scales its argument by 20.
    /// </summary>
    private void InitVoice()
    {
        ITMGPTT.GetInstance().SetSpeakerVolume((int)(GamePrefs.VoiceMsgVolume * 10.0f));
        // A successful upload hands the file id to VoiceOnUploadOk, which sends it as a voice
        // message on the current chat channel.
        ITMGPTT.GetInstance().OnUploadFileComplete += delegate (int code, String filepath, String fileid)
        {
            if (QAVError.OK == code)
            {
                Debug.Log("OnUploadReccordFileComplete succ上传语音成功, filepath:" + filepath +
                " fileid len=" + fileid.Length +
                " fileid:" + fileid +
                " fileid len=" + fileid.Length);
                VoiceOnUploadOk(fileid);
            }
            else
            {
                GameBase.Msg("上传语音失败" + code, null, true);
            }
        };

        ITMGPTT.GetInstance().OnDownloadFileComplete += delegate (int code, String filepath, String fileid)
        {
            if (QAVError.OK == code)
            {
                Debug.Log("OnDownloadRecordFileComplete succ下载语音成功, filepath:" + filepath + " fileid:" + fileid);
                // 下载成功之后直接播放
                int ret = QAVPTT.GetInstance().PlayRecordedFile(filepath);
                if (QAVError.OK != ret)
                {

                    Debug.Log("PlayRecordedFile ret : " + ret);
                }
                else
                {
                    // playCount counts overlapping playbacks. Only the first one halves the
                    // listener volume, unless audio is muted, and pauses the music;
                    // OnPlayFileComplete undoes this when the count returns to zero.
                    playCount += 1;
                    if (playCount == 1)
                    {
                        if (!AudioManager.Mute)
                        {
                            AudioListener.volume = 0.5f;
                        }
                        AudioManager.PauseBgMusic();
                    }
                }
            }
            else
            {
                Debug.LogWarning("OnDownloadRecordFileComplete error下载语音失败" + code);
            }
        };

        ITMGPTT.GetInstance().OnPlayFileComplete += delegate (int code, String filepath)
        {
            Debug.Log("OnPlayRecordFilComplete c# callback播放录音完成");
            if (QAVError.OK == code)
            {
                Debug.Log("OnPlayRecordFilComplete succ播放录音完成成功, filepath:" + filepath);
                AudioManager.PlayAudio("Sound/Game/VoiceMsg_PlayEnd");
            }
            else
            {
                Debug.LogWarning("OnPlayRecordFilComplete error播放录音完成失败" + code);
            }

            // Decremented on error codes too, so a failed playback still releases the volume
            // reduction and the music pause.
            playCount -= 1;
            if (playCount == 0)
            {
                if (!AudioManager.Mute)
                {
                    AudioListener.volume = 1.0f;
                }
                AudioManager.PlayBgMusic();
            }
        };

        ITMGContext.GetInstance().OnEnterRoomCompleteEvent += delegate (int code, String error)
        {
            if (QAVError.OK == code)
            {
                Debug.Log("加入实时语音房间成功");
                // 在此处调用一次关闭/打开麦克风, 发送一次voip初始参数, 否则无法接受到对方的语音
                if (Global.GetInstance.Fairyland.IsOpenTeamVoiceMic)
                {
                    OpenTeamVoiceMic();
                }
                else
                {
                    CloseTeamVoiceMic();
                }
                // The speaker is turned on for every successful entry, and the team is told only
                // while a player character exists.
                ITMGContext.GetInstance().GetAudioCtrl().EnableSpeaker(true);
                if (RoleController.GetInstance != null)
                {
                    ChatEnc.SendTeamMessage(PlatformAdaptManage.GetInstance.UseEnglish ? "I have joined the team voice chat" : "我加入了队伍语音", 0);
                }
            }
            else
            {
                GameBase.Msg("加入队伍实时语音房间失败" + code + error, "Join team real-time voice room failed. " + code + ": " + error, true);
            }
        };

        ITMGContext.GetInstance().OnExitRoomCompleteEvent += delegate ()
        {
            Debug.Log("退出实时语音房间成功");
            if (RoleController.GetInstance != null)
            {
                ChatEnc.SendTeamMessage(PlatformAdaptManage.GetInstance.UseEnglish ? "I withdrew from the team voice chat" : "我退出了队伍语音", 0);
            }
        };

        // The cache folder is wiped at startup and recreated. Delete errors, such as a file still
        // in use, are ignored, so stale files can survive; the existence check after it still
        // ensures the folder exists.
        if (Directory.Exists(GameVoiceDir))
        {
            try
            {
                Directory.Delete(GameVoiceDir, true);
            }
            catch
            {

            }
        }
        if (!Directory.Exists(GameVoiceDir))
        {
            Directory.CreateDirectory(GameVoiceDir);
        }
    }

    /// <summary>
    /// 登录初始化语音
    /// </summary>
    internal void VoiceLogin()
    {
        string userId = Global.GetInstance.Fairyland.RoleId.ToString();
        int ret = ITMGContext.GetInstance().Init(appId.ToString(), userId);
        if (QAVError.OK != ret)
        {
            GameBase.Msg("游戏语音初始化失败" + ret, "Game voice initialization failed. " + ret, true);
            return;
        }
        ret = ITMGPTT.GetInstance().ApplyPTTAuthbuffer(
            QAVAuthBuffer.GenAuthBuffer(appId, null, userId, appKey)
            );
        if (QAVError.OK != ret)
        {
            Debug.LogWarning("语音消息初始化失败" + ret);
        }
    }

    /// <summary>
    /// 发送语音
    /// </summary>
    public void StartRecordVoice()
    {
        // SendVoice records with a 30 second cap, while TimerCalc measures the 1 second minimum
        // that StopRecordVoice checks.
        voiceRecord = StartCoroutine(SendVoice());
        StartCoroutine(TimerCalc());
    }

    /// <summary>
    /// Handle of the running SendVoice coroutine, kept so that stopping or cancelling can end its
    /// 30 second timeout early.
    /// </summary>
    Coroutine voiceRecord;
    float timer;
    public bool isRecording;
    byte playCount;

    /// <summary>
    /// Counts timer down from 1 second using frame time; while it is above zero, StopRecordVoice
    /// treats the recording as too short. Another StartRecordVoice call resets it to 1.
    /// </summary>
    IEnumerator TimerCalc()
    {
        timer = 1.0f;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            yield return null;
        }
    }

    // 实时语音连接房间 ---------------------------
    static String VoiceRecordFilePath
    {
        get
        {
            return GameVoiceDir + "audio.dat";
        }
    }

    /// <summary>
    /// On success this divides the sound, voice and music volumes by 3, and VoiceRecordCancel
    /// multiplies them by 3. Each successful start must therefore be followed by exactly one stop
    /// or cancel to restore the levels. Text-to-speech is stopped so it is not recorded.
    /// </summary>
    internal bool VoiceRecordStart()
    {
        if (!Directory.Exists(GameVoiceDir))
        {
            Directory.CreateDirectory(GameVoiceDir);
        }
        int ret = ITMGPTT.GetInstance().StartRecording(VoiceRecordFilePath);
        if (QAVError.OK == ret)
        {
            isRecording = true;
            AudioManager.PlayAudio("Sound/Game/VoiceMsg_StartRecording");
            AudioManager.SoundVolume /= 3;
            AudioManager.VoiceVolume /= 3;
            AudioManager.MusicVolume /= 3;
            PlatformAdaptManage.GetInstance.StopTextSoundPlay();
            return true;
        }
        else
        {
            Debug.LogWarning("开始录音失败：" + ret + ",\t路径 " + VoiceRecordFilePath);
        }
        return false;
    }

    /// <summary>
    /// Stops through VoiceRecordCancel, which also restores volumes, then starts the upload. The
    /// upload result arrives later through OnUploadFileComplete; a true return only means the
    /// request was accepted.
    /// </summary>
    internal bool VoiceRecordStop()
    {
        if (!VoiceRecordCancel())
        {
            return false;
        }
        //上传
        int ret = ITMGPTT.GetInstance().UploadRecordedFile(VoiceRecordFilePath);
        if (QAVError.OK != ret)
        {
            GameBase.Msg("上传语音文件失败：" + ret, "Failed to upload voice file: " + ret, true);
            return false;
        }
        return true;
    }

    internal bool VoiceRecordCancel()
    {
        isRecording = false;
        AudioManager.SoundVolume *= 3;
        AudioManager.VoiceVolume *= 3;
        AudioManager.MusicVolume *= 3;
        int ret = ITMGPTT.GetInstance().StopRecording();
        if (QAVError.OK != ret)
        {
            GameBase.Msg("停止录音失败：" + ret, "Stop recording failed: " + ret, true);
            return false;
        }
        return true;
    }

    internal bool VoiceStopPlayFile()
    {
        if (QAVError.OK != ITMGPTT.GetInstance().StopPlayFile())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns true without playing when all sound is muted or when the window is unfocused and
    /// muting while inactive is on. Downloads are cached under the MD5 of the file id, so a repeat
    /// request plays the local copy with the same volume reduction. Returns false only when the
    /// download request itself is rejected.
    /// </summary>
    internal bool VoiceDownloadRecord(string strFileId)
    {
        if (GamePrefs.MuteAllSound)
        {
            return true;
        }
        if (!isFocus && GamePrefs.MuteWhenInactive)
        {
            return true;
        }
        string filePath = GameVoiceDir + GlobalMethod.GetMD5WithString(strFileId) + ".dat";
        if (File.Exists(filePath))
        {
            if (QAVPTT.GetInstance().PlayRecordedFile(filePath) == QAVError.OK)
            {
                playCount += 1;
                if (playCount == 1)
                {
                    if (!AudioManager.Mute)
                    {
                        AudioListener.volume = 0.5f;
                    }
                    AudioManager.PauseBgMusic();
                }
            }
            return true;
        }

        Debug.Log("VoiceDownloadRecord " + strFileId);

        int ret = ITMGPTT.GetInstance().DownloadRecordedFile(strFileId, filePath);

        if (QAVError.OK != ret)
        {
            Debug.Log("VoiceDownloadRecord faile : " + ret);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Records for at most 30 seconds, then reports a timeout and stops and uploads.
    /// StopRecordVoice and CancelRecordVoice stop this coroutine before that point.
    /// </summary>
    IEnumerator SendVoice()
    {
        float maxTimer = 30;
        //开始录音
        if (!VoiceRecordStart())
        {
            GameBase.Msg("录音失败", "Recording failed", true);
            yield break;
        }
        yield return new WaitForSeconds(maxTimer);
        GameBase.Msg("录音超时", "Recording timeout", true);
        VoiceRecordStop();
    }

    /// <summary>
    /// 取消录音
    /// </summary>
    public void StopRecordVoice()
    {
        if (!isRecording)
        {
            return;
        }
        // A press shorter than 1 second is cancelled instead of uploaded.
        if (timer > 0)
        {
            GameBase.Msg("录音时间过短", "The recording time is too short", true);
            CancelRecordVoice();
            return;
        }
        // The timeout coroutine is stopped first so it cannot call VoiceRecordStop a second time.
        if (voiceRecord != null)
        {
            StopCoroutine(voiceRecord);
        }
        VoiceRecordStop();
        AudioManager.PlayAudio("Sound/Game/VoiceMsg_EndRecording");
    }

    /// <summary>
    /// 取消录音
    /// </summary>
    public void CancelRecordVoice()
    {
        if (!isRecording)
        {
            return;
        }
        if (voiceRecord != null)
        {
            StopCoroutine(voiceRecord);
        }
        // Cancelling stops the recording and restores volumes, but uploads nothing.
        AudioManager.PlayAudio("Sound/Game/VoiceMsg_CancelRecording");
        VoiceRecordCancel();
    }

    /// <summary>
    /// The team id is used as the voice room id; without a team this returns false. VoiceIsRealtime
    /// is set once the entry request is accepted, before OnEnterRoomCompleteEvent reports the
    /// actual result.
    /// </summary>
    public bool JoinTeamVoice()
    {
        string roomId = Global.GetInstance.Fairyland.TeamId;
        if (string.IsNullOrEmpty(roomId))
        {
            return false;
        }
        int ret = QAVError.OK;
        ret = ITMGContext.GetInstance().EnterRoom(roomId, ITMGRoomType.ITMG_ROOM_TYPE_FLUENCY, QAVAuthBuffer.GenAuthBuffer(appId, roomId, Global.GetInstance.Fairyland.RoleId.ToString(), appKey));
        if (QAVError.OK != ret)
        {
            Debug.LogWarning("加入队伍语音失败 " + ret);
            return false;
        }

        Debug.Log("进入队伍实时语音模式成功 ");
        Global.GetInstance.Fairyland.VoiceIsRealtime = true;
        return true;
    }

    /// <summary>
    /// Counts as success when no room has been entered; VoiceIsRealtime is cleared only after the
    /// exit request is accepted.
    /// </summary>
    public bool QuitTeamVoice()
    {
        if (!ITMGContext.GetInstance().IsRoomEntered())
        {
            return true;
        }

        int ret = ITMGContext.GetInstance().ExitRoom();
        if (QAVError.OK != ret)
        {
            Debug.LogWarning("退出组队实时语音房间失败 " + ret);
            return false;
        }
        Global.GetInstance.Fairyland.VoiceIsRealtime = false;
        return true;

    }

    /// <summary>
    /// 打开麦克风
    /// </summary>
    public bool OpenTeamVoiceMic()
    {
        if (QAVError.OK != ITMGContext.GetInstance().GetAudioCtrl().EnableMic(true))
        {
            Debug.LogWarning("团队语音打开话筒失败");
            return false;
        }
        Debug.Log("实时语音打开话筒成功");
        return true;
    }

    public bool CloseTeamVoiceMic()
    {
        if (QAVError.OK != ITMGContext.GetInstance().GetAudioCtrl().EnableMic(false))
        {
            Debug.LogWarning("团队语音关闭话筒失败");
            return false;
        }
        Debug.Log("实时语音关闭话筒成功");
        return true;
    }

    /// <summary>
    /// Started and stopped by name, because StopCoroutine with a string only stops coroutines that
    /// were started with the same string.
    /// </summary>
    public void StartGameVoiceUpdateNotivy()
    {
        StartCoroutine("GameVoiceUpdateNotivy");
    }

    public void StopGameVoiceUpdateNotivy()
    {
        StopCoroutine("GameVoiceUpdateNotivy");
    }

    /// <summary>
    /// Polls the voice SDK every frame; the SDK delivers its events during the poll, so the
    /// callbacks registered in InitVoice depend on this loop running. A missing native entry point
    /// is logged and the loop continues.
    /// </summary>
    IEnumerator GameVoiceUpdateNotivy()
    {
        //每帧更新一次语音
        while (true)
        {
            try
            {
                QAVNative.QAVSDK_Poll();
            }
            catch (EntryPointNotFoundException e)
            {
                Debug.LogException(e);
            }
            yield return null;
        }
    }

    internal void StartCoroutineCloseMic()
    {
        StartCoroutine(CloseMic());
    }

    IEnumerator CloseMic()
    {
        yield return new WaitForSeconds(1.0f);
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Scales a 0 to 5 style setting by 20 for both message playback and room speakers, so 5 gives
    /// 100.
    /// </summary>
    public static void SetVoiceMsgVolume(int volume)
    {
        ITMGPTT.GetInstance().SetSpeakerVolume(volume * 20);
        ITMGContext.GetInstance().GetAudioCtrl().SetSpeakerVolume(volume * 20);
    }

    internal void StartCoroutineReadScrn()
    {
        StartCoroutine(CloseReadScrnDelay());
    }

    /// <summary>
    /// Calls ReadScrn(false, false) one second after being started.
    /// </summary>
    IEnumerator CloseReadScrnDelay()
    {
        yield return new WaitForSeconds(1.0f);
        PlatformAdaptManage.GetInstance.ReadScrn(false, false);
    }

    IEnumerator FirstCloseReadScrn()
    {
        for (int i = 0; i < 10; ++i)
        {
            PlatformAdaptManage.GetInstance.ReadScrn(false, 0 < i);
            yield return new WaitForSeconds(0.5f);
            if (PlatformAdaptManage.GetInstance.IsInInput)
            {
                break;
            }
        }
    }

    internal void ProtectReadScrn()
    {
        StartCoroutine(ReadScrnUse());
    }

    /// <summary>
    /// Calls ReadScrn(false, true) at once and then every 1200 seconds (20 minutes) while this
    /// object lives.
    /// </summary>
    IEnumerator ReadScrnUse()
    {
        while (true)
        {
            PlatformAdaptManage.GetInstance.ReadScrn(false, true);
            yield return new WaitForSeconds(1200f);
        }
    }

    /// <summary>
    /// Runs the world layer's buff update and GameBase's listener objects once every frame.
    /// </summary>
    internal void Update()
    {
        if (MyWorldLayer.GetInstance != null)
        {
            MyWorldLayer.GetInstance.UpdateBuff();
        }
        GameBase.UpdateListenerObject();
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Syncs entities after all Update calls of the frame, and only while the player controller
    /// exists.
    /// </summary>
    private void LateUpdate()
    {
        if (RoleController.GetInstance != null)
        {
            synMgr.Update();
        }
    }

    /// <summary>
    /// One-shot listeners: they are invoked when a loading-screen load completes with no queued
    /// load, then removed.
    /// </summary>
    private UnityEvent endEvent = new UnityEvent();
    public void AddLoadEndAction(UnityAction action)
    {
        endEvent.AddListener(action);
    }

    /// <summary>
    /// FIFO queue of deferred loading-screen loads. One entry is run when a loading-screen load
    /// finishes and one when QuitBattle runs.
    /// </summary>
    private List<Action> loadTask = new List<Action>();

    /// <summary>
    /// Cache of loaded assets keyed by bundle path, asset name and the type argument;
    /// UnloadUnusedAssets clears it every 180 seconds.
    /// </summary>
    Dictionary<String, UnityEngine.Object> assetDict = new Dictionary<String, UnityEngine.Object>();

    /// <summary>
    /// For 3D scenes, loads the scene's bundle and the scene itself, with a progress bar when
    /// isShowLoading is set. It then loads the UI prefab of the same name from the UILayer bundle.
    /// The tail of the UI callback releases memory, advances the deferred-load queue or finishes
    /// the load and starts NPC checks.
    /// </summary>
    IEnumerator LoadSceneIEnumerator(string name, bool is3D = false, bool isDelOld = false, ScenceLoadCb cb = null, bool isShowLoading = false)
    {
        transform.Find("SelectEffect/Effect2").gameObject.SetActive(false);

        if (isShowLoading)
        {
            transform.Find("LoadLayer").gameObject.SetActive(true);
        }
        if (isDelOld)
        {
            // Removes the previous world root found by its 3DRoot tag before the new scene
            // arrives.
            GameObject root = GameObject.FindWithTag("3DRoot");
            if (root != null)
            {
                Destroy(root);
                root = null;
            }
        }

        if (is3D)
        {
            Transform mip = transform.Find("NormalLayer/MipMap");
            if (mip != null)
            {
                Destroy(mip.gameObject);
            }

            // Scene bundles live under Scenes/ and are lowercased by GetRealAssetPath; the bundle
            // must be loaded before LoadSceneAsync can find the scene. If it cannot be loaded, the
            // coroutine ends without loading any UI.
            string abName = "Scenes/" + name + ".unity3d";
            if (GetLoadedAssetBundle(abName) == null)
            {
                yield return StartCoroutine(OnLoadAssetBundle(abName));
                if (GetLoadedAssetBundle(abName) == null)
                {
                    Debug.LogWarning("OnLoadAsset--->>>" + abName);
                    yield break;
                }
            }

            AsyncOperation loading = SceneManager.LoadSceneAsync(name);
            //是否显示加载进度
            if (isShowLoading)
            {
                // Player input is switched off while the progress bar shows the async progress,
                // and switched back on once the scene is done.
                if (RoleController.GetInstance != null)
                {
                    RoleController.GetInstance.enabled = false;
                }
                Slider slider = transform.Find("LoadLayer/Slider").GetComponent<Slider>();
                while (!loading.isDone)
                {
                    slider.value = loading.progress;
                    yield return null;
                }
                slider.value = 1.0f;

                // After a world scene loads, NPCs are removed and players hidden; the CheckMapNpc
                // calls scheduled at the end repopulate the map.
                if (MyWorldLayer.GetInstance != null)
                {
                    Global.GetInstance.Fairyland.DelAllNpc();
                    Global.GetInstance.Fairyland.HideAllPlayer();
                }

                isLoading = false;
                if (RoleController.GetInstance != null)
                {
                    RoleController.GetInstance.enabled = true;
                }
            }
            else
            {
                while (!loading.isDone)
                {
                    yield return null;
                }
            }
        }

        // Runs for 2D and 3D scenes alike; the callback may run synchronously when the prefab is
        // already cached.
        LoadAsset<GameObject>("UILayer", name, delegate (UnityEngine.Object obj2)
        {

            if (isDelOld)
            {
                Transform transform = this.transform.Find("NormalLayer");
                for (int i = 0; i < transform.childCount; ++i)
                {
                    // Destroy is deferred to the end of the frame, so childCount stays fixed and
                    // the loop visits every old child.
                    Destroy(transform.GetChild(i).gameObject);
                }
            }

            GameObject newobj2 = null;
            if (obj2 != null)
            {
                // The layer is stretched to fill NormalLayer and named after the scene, which is
                // how GetSceneLayerController finds it later.
                newobj2 = Instantiate(obj2, this.transform.Find("NormalLayer")) as GameObject;
                RectTransform rectTransform = newobj2.GetComponent<RectTransform>();
                rectTransform.offsetMin = Vector2.zero;
                rectTransform.offsetMax = Vector2.zero;
                newobj2.GetComponent<Transform>().localRotation = Quaternion.Euler(0, 0, 0);
                newobj2.name = name;
            }
            if (cb != null)
            {
                cb(newobj2);
            }

            if (isShowLoading)
            {
                AnimationMethod.GetInstance.DoInTime(delegate ()
                {
                    // LastMapId catches up with CurMapId only 3 seconds after the load.
                    Global.GetInstance.Fairyland.LastMapId = Global.GetInstance.Fairyland.CurMapId;
                }, 3.0f);
                transform.Find("LoadLayer").gameObject.SetActive(false);
                transform.Find("LoadLayer/Slider").GetComponent<Slider>().value = 0.0f;
            }

            //切换资源后 释放内存
            Resources.UnloadUnusedAssets();

            if (isShowLoading)
            {
                // A deferred request takes the place of finishing this load, so isLoadend stays
                // false until the last queued load completes.
                if (loadTask.Count > 0)
                {
                    loadTask[0]();
                    loadTask.RemoveAt(0);
                }
                else
                {
                    isLoadend = true;
                    // Polls every 0.5 seconds for up to about 30 seconds until the NPC change
                    // packets are drained, then checks the map's NPCs. It gives up early if a new
                    // load has cleared isLoadend.
                    GetInstance.AddFuncLoop(delegate ()
                    {
                        if (!isLoadend)
                        {
                            return true;
                        }
                        if (MapDec.OnChangeNpcPacket.Count == 0 && !MapDec.IsOnChangeNpc)
                        {
                            Global.GetInstance.Fairyland.CheckMapNpc();
                            return true;
                        }
                        return false;
                    }, 30.0f);
                    endEvent.Invoke();
                    endEvent.RemoveAllListeners();
                }
                AnimationMethod.GetInstance.DoInTime(delegate ()
                {
                    // Also checks NPCs 3 seconds after every loading-screen load, whether or not a
                    // queued load followed.
                    Global.GetInstance.Fairyland.CheckMapNpc();
                }, 3.0f);
            }
        });
    }

    public void LoadScene(string name, bool is3D = false, bool isDelOld = false, ScenceLoadCb cb = null, bool isShowLoading = false)
    {
        // The name becomes the bundle path, the UI prefab name and the layer's object name.
        Debug.Assert(!string.IsNullOrWhiteSpace(name));

        Action action = delegate ()
        {
            // A 3D scene change turns GPS off on the world layer if one exists.
            if (is3D)
            {
                if (MyWorldLayer.GetInstance != null)
                {
                    MyWorldLayer.GetInstance.UseGps = false;
                }
            }
            if (isShowLoading)
            {
                isLoadend = false;
                isLoading = true;
            }

            StartCoroutine(LoadSceneIEnumerator(name, is3D, isDelOld, cb, isShowLoading));
        };
        if (isShowLoading)
        {
            // Example: a loading-screen request during a battle is queued and runs from
            // QuitBattle. Requests without a loading screen never wait.
            if (!isLoadend || isInBattle)
            {
                loadTask.Add(action);
                return;
            }
        }
        action();
    }

    /// <summary>
    /// isLoading is reused here to mean that the battle root is not instantiated yet; isInBattle
    /// stays true until QuitBattle.
    /// </summary>
    public void LoadBattle(Action<Battle> battle)
    {
        isInBattle = true;
        isLoadend = false;
        isLoading = true;
        StartCoroutine(LoadBattleIEnumerator(battle));
    }

    GameObject battleRoot3D;
    string lastMusic;
    public bool isInBattle;

    IEnumerator LoadBattleIEnumerator(Action<Battle> battle)
    {
        //播放开始战斗音效
        AudioManager.PlayAudio("Sound/Battle/startFight");

        // Hides the GPS marker, name labels, the player, other players and NPCs while the battle
        // runs; QuitBattle shows them again.
        if (MyWorldLayer.GetInstance.gpsObject != null)
        {
            MyWorldLayer.GetInstance.gpsObject.SetActive(false);
        }
        transform.Find("RoleNameLayer").gameObject.SetActive(false);
        RoleController.GetInstance.gameObject.SetActive(false);
        Global.GetInstance.Fairyland.OhterTransform.gameObject.SetActive(false);
        Global.GetInstance.Fairyland.NpcListTransform.gameObject.SetActive(false);

        Transform moreRole = transform.Find("NormalLayer/MakeSelect");
        if (moreRole != null)
        {
            Destroy(moreRole.gameObject);
        }

        LoadAsset<GameObject>("Scenes/Battle", "Battle", delegate (UnityEngine.Object battleObj)
        {
            battleRoot3D = Instantiate(battleObj) as GameObject;
            if (RoleController.GetInstance != null)
            {
                battleRoot3D.transform.position = RoleController.GetInstance.transform.position;
            }
            isLoading = false;
        });

        // The UI is loaded only after the 3D battle root exists, because the wait depends on the
        // callback above clearing isLoading.
        while (isLoading)
        {
            yield return null;
        }

        LoadAsset<GameObject>("UILayer", "Battle", delegate (UnityEngine.Object obj2)
        {
            Transform nowLayer = transform.Find("NormalLayer");

            if (MyWorldLayer.GetInstance != null)
            {
                MyWorldLayer.GetInstance.gameObject.SetActive(false);
            }

            if (obj2 != null)
            {
                GameObject newobj2 = Instantiate(obj2, transform.Find("NormalLayer")) as GameObject;
                newobj2.GetComponent<RectTransform>().offsetMin = Vector2.zero;
                newobj2.GetComponent<RectTransform>().offsetMax = Vector2.zero;
                newobj2.transform.localRotation = Quaternion.Euler(0, 0, 0);
                // The battle layer is moved to the first sibling so the other UI under NormalLayer
                // draws on top of it.
                newobj2.transform.SetAsFirstSibling();
                newobj2.name = "Battle";
                if (battle != null)
                {
                    battle(newobj2.GetComponent<Battle>());
                }

                // The world music is remembered for QuitBattle; Random.Range with ints excludes
                // the maximum, so one of Fight1 to Fight6 plays.
                lastMusic = AudioManager.GetBgMusicName();
                int randomMusic = UnityEngine.Random.Range(1, 7);
                AudioManager.PlayBgMusic(string.Format("Fight{0}", randomMusic));
            }

            isLoadend = true;
        });
    }
    /// <summary>
    /// Must be called while a Battle layer exists under NormalLayer, since its uuid is read right
    /// after the lookup. A non-empty uuid marks the battle as single, which refreshes food buffs.
    /// The world, music and flags are restored, the callback runs, one deferred scene load is
    /// started, and tracing resumes after 1 second.
    /// </summary>
    public void QuitBattle(Action callBack = null)
    {
        DestroyImmediate(battleRoot3D);

        Battle battle = this.GetSceneLayerController<Battle>("Battle");
        bool isSingle = !string.IsNullOrEmpty(battle.uuid);

        DestroyImmediate(battle.gameObject);
        MyWorldLayer.GetInstance.gameObject.SetActive(true);
        RoleController.GetInstance.gameObject.SetActive(true);

        if (lastMusic != null)
        {
            AudioManager.PlayBgMusic(lastMusic);
        }
        else
        {
            AudioManager.StopBgMusic();
        }

        transform.Find("RoleNameLayer").gameObject.SetActive(true);

        GlobalHome Ins = Global.GetInstance.Fairyland;

        // Other players come back only if the player had not hidden all players.
        if (!Ins.isHideAllPlayer)
        {
            Ins.OhterTransform.gameObject.SetActive(true);
        }

        Ins.NpcListTransform.gameObject.SetActive(true);

        if (isSingle)
        {
            MyWorldLayer.GetInstance.UpdateFoodBuff();
        }

        isInBattle = false;
        Ins.isLookBattle = false;
        if (callBack != null)
        {
            callBack();
        }

        if (loadTask.Count > 0)
        {
            loadTask[0]();
            loadTask.RemoveAt(0);
        }

        // Tracing an NPC takes priority over auto-moving; a zero vector means there is no stored
        // destination.
        if (Ins.TraceNpcData != null)
        {
            AnimationMethod.GetInstance.DoInTime(delegate ()
            {
                if (RoleController.GetInstance != null && Ins.TraceNpcData != null)
                {
                    RoleController.GetInstance.StartTraceNpc(Ins.TraceNpcData);
                }
            }, 1);
        }
        else
        {
            AnimationMethod.GetInstance.DoInTime(delegate ()
            {
                if (RoleController.GetInstance != null && Ins.TraceDest != Vector3.zero)
                {
                    RoleController.GetInstance.StartAutomove(Ins.TraceDest, Ins.TraceAction);
                }
            }, 1);
        }
        if (MyWorldLayer.GetInstance.UseGps)
        {
            MyWorldLayer.GetInstance.gpsObject.SetActive(true);
        }

        Ins.CheckMapNpc();
    }

    /// <summary>
    /// Looks up a direct child of NormalLayer by object name, the name LoadScene gives each UI
    /// layer; returns null if the child is missing or lacks the component.
    /// </summary>
    public T GetSceneLayerController<T>(string sceneName) where T : MonoBehaviour, new()
    {
        Transform tf = this.transform.Find("NormalLayer/" + sceneName);
        if (tf == null)
        {
            return null;
        }
        return tf.GetComponent<T>();
    }

    private string[] m_AllManifest;
    private AssetBundleManifest m_AssetBundleManifest;
    /// <summary>
    /// Dependency lists recorded for bundles that have dependencies; bundles without any are never
    /// added.
    /// </summary>
    private Dictionary<string, string[]> m_Dependencies = new Dictionary<string, string[]>();
    private Dictionary<string, AssetBundleInfo> m_LoadedAssetBundles = new Dictionary<string, AssetBundleInfo>();
    /// <summary>
    /// Pending asset requests per bundle. A present key means an OnLoadAsset coroutine is serving
    /// that bundle, so new requests join its list.
    /// </summary>
    private Dictionary<string, List<LoadAssetRequest>> m_LoadRequests = new Dictionary<string, List<LoadAssetRequest>>();

    /// <summary>
    /// 因为资源更新有些耗时，所以进游戏默认进登录界面而不是下载界面
    /// 抽成单独函数是方便资源更新完成后在wait界面及时加载该界面
    /// </summary>
    public void Initialize()
    {
        AssetBundle myLoadedAssetBundle = AssetBundle.LoadFromFile(DataPath + "StreamingAssets");
        if (myLoadedAssetBundle != null)
        {
            m_AssetBundleManifest = (AssetBundleManifest)myLoadedAssetBundle.LoadAsset("AssetBundleManifest");
        }
        Initialized = true;

        StartCoroutine(LoadTableIEnumerator());

        InitVoice();
    }

    /// <summary>
    /// 上传到腾讯云成
    /// </summary>
    /// <param name="strFileId"></param>
    private void VoiceOnUploadOk(String strFileId)
    {
        // Maps the current voice channel to a chat send: 0 sends nothing, 3 to 7 go to their
        // channels, and values above 10 are a private target id. Channels 1, 2 and 8 to 10 send
        // nothing. A private message is also added locally to an open private chat view, stamped
        // in UTC+8.
        int curChannel = Global.GetInstance.Fairyland.CurVoiceChannel;
        if (curChannel == 0)
        {
            return;
        }
        else if (curChannel == 3)
        {
            ChatEnc.SendWorldMessage(strFileId, 1);
        }
        else if (curChannel == 4)
        {
            ChatEnc.SendTeamMessage(strFileId, 1);
        }
        else if (curChannel == 5)
        {
            ChatEnc.SendFactionMessage(strFileId, 1);
        }
        else if (curChannel == 6)
        {
            ChatEnc.SendNearbyMessage(strFileId, 1);
        }
        else if (curChannel == 7)
        {
            ChatEnc.SendLangyaFudibyMessage(strFileId, 1);
        }
        else if (curChannel > 10)
        {
            int senderId = curChannel;
            ChatEnc.SendJyPersonalMessage(senderId, strFileId, 1);
            ChatJyLayer chatJy = GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
            if (chatJy != null)
            {
                ChatInfo info = new ChatInfo();
                info.senderId = senderId;
                info.dateTime = System.DateTime.UtcNow.AddHours(8);
                info.faceId = Global.GetInstance.Fairyland.MyRole;
                info.senderName = Global.GetInstance.Fairyland.RoleName;
                info.msg = strFileId;
                info.bIsVoice = true;
                info.privateIsSelf = true;
                chatJy.AddPrivateChat(info);
            }
        }
    }

    string newCustomMusicPath;
    Action<UnityEngine.AudioClip> newCustomMusicAction;

    public void LoadCustomMusic(string path, Action<UnityEngine.AudioClip> action)
    {
        if (newCustomMusicPath == null)
        {
            StartCoroutine(LoadCustomMusicEnumerator(path, action));
        }
        else
        {
            newCustomMusicPath = path;
            newCustomMusicAction = action;
        }
    }

    /// <summary>
    /// Loads a file as WAV unless it ends in .ogg. An error or zero bytes is logged and the
    /// callback is not called. When a newer path was stored meanwhile, that path is loaded instead
    /// of handing over this clip.
    /// </summary>
    IEnumerator LoadCustomMusicEnumerator(string path, Action<UnityEngine.AudioClip> action)
    {
        UnityEngine.AudioType audioType = UnityEngine.AudioType.WAV;
        if (path.EndsWith(".ogg"))
        {
            audioType = UnityEngine.AudioType.OGGVORBIS;
        }
        var www = UnityEngine.Networking.UnityWebRequestMultimedia.GetAudioClip("file://" + path, audioType);
        yield return www.SendWebRequest();
        if (!string.IsNullOrEmpty(www.error) || www.downloadedBytes == 0)
        {
            Debug.LogWarningFormat("找不到音频文件: {0}", path);
            yield break;
        }
        if (newCustomMusicPath == null)
        {
            action(DownloadHandlerAudioClip.GetContent(www));
        }
        else
        {
            StartCoroutine(LoadCustomMusicEnumerator(newCustomMusicPath, newCustomMusicAction));
            newCustomMusicPath = null;
            newCustomMusicAction = null;
        }
    }

    /// <summary>
    /// Normalises bundle names to the manifest's form: "Scenes/Battle" becomes
    /// "scenes/battle.unity3d", and a name already ending in .unity3d only gets lowercased.
    /// </summary>
    string GetRealAssetPath(string abName)
    {
        abName = abName.ToLowerInvariant();
        if (!abName.EndsWith(".unity3d"))
        {
            abName += ".unity3d";
        }
        return abName;
    }

    /// <summary>
    /// 加载资源
    /// </summary>
    /// <param name="abName">AssetBundle名</param>
    /// <param name="assetName">资源名</param>
    /// <param name="action">资源回调</param>
    public void LoadAsset<T>(string abName, string assetName, Action<UnityEngine.Object> action = null) where T : UnityEngine.Object
    {
        if (abName == null || assetName == null)
        {
            Debug.LogError("null == abName || null == assetName");
            return;
        }
        abName = GetRealAssetPath(abName);
        if (abName == null)
        {
            Debug.LogError("null == abName ");
            return;
        }

        UnityEngine.Object assetObject = null;
        if (assetDict.TryGetValue(abName + assetName + typeof(T), out assetObject))
        {
            if (action != null)
            {
                try
                {
                    action(assetObject);
                }
                catch (Exception exceptione)
                {
                    Debug.LogWarning(exceptione.ToString());
                }
            }
            return;
        }

        LoadAssetRequest request = new LoadAssetRequest();
        request.assetType = typeof(T);
        request.assetName = assetName;
        request.sharpFunc = action;
        List<LoadAssetRequest> requestList = null;
        if (!m_LoadRequests.TryGetValue(abName, out requestList))
        {
            requestList = new List<LoadAssetRequest>();
            requestList.Add(request);
            m_LoadRequests.Add(abName, requestList);
            StartCoroutine(OnLoadAsset<T>(abName));
            return;
        }
        requestList.Add(request);
    }

    /// <summary>
    /// Loads the bundle if needed; if that fails, every queued request for it is dropped without
    /// calling its callback. Requests are then served in order, one async load each, and every load
    /// raises the bundle's reference count.
    /// </summary>
    IEnumerator OnLoadAsset<T>(string abName) where T : UnityEngine.Object
    {
        AssetBundleInfo bundleInfo = GetLoadedAssetBundle(abName);
        if (bundleInfo == null)
        {
            yield return StartCoroutine(OnLoadAssetBundle(abName));

            bundleInfo = GetLoadedAssetBundle(abName);
            if (bundleInfo == null)
            {
                m_LoadRequests.Remove(abName);
                Debug.LogError("OnLoadAsset--->>>" + abName);
                yield break;
            }
        }
        List<LoadAssetRequest> list = null;
        if (!m_LoadRequests.TryGetValue(abName, out list))
        {
            m_LoadRequests.Remove(abName);
            yield break;
        }

        // Count is read on every pass, so requests that LoadAsset appends during the awaits below
        // are served by this same coroutine.
        for (int i = 0; i < list.Count; ++i)
        {
            string assetName = list[i].assetName;
            AssetBundleRequest request = bundleInfo.m_AssetBundle.LoadAssetAsync(assetName, list[i].assetType);
            yield return request;

            UnityEngine.Object result = request.asset;

            assetDict[abName + assetName + typeof(T)] = result;

            if (list[i].sharpFunc != null)
            {
                try
                {
                    list[i].sharpFunc(result);
                }
                catch (Exception exceptione)
                {
                    Debug.LogWarning(exceptione.ToString());
                }
                finally
                {
                    // Cleared in finally so the callback is not kept alive after it runs, even if
                    // it threw.
                    list[i].sharpFunc = null;
                }
            }

            ++bundleInfo.m_ReferencedCount;
        }
        // Removing the key makes the next LoadAsset for this bundle start a fresh coroutine.
        m_LoadRequests.Remove(abName);
    }

    private class LoadAssetRequest
    {
        public Type assetType;
        public string assetName;
        public Action<UnityEngine.Object> sharpFunc;
    }

    /// <summary>
    /// Needs the manifest from Initialize. Dependencies are recorded, then loaded depth-first
    /// before the bundle itself. An already loaded dependency only gets its reference count raised;
    /// one with pending asset requests is skipped, since its own loader is at work.
    /// </summary>
    IEnumerator OnLoadAssetBundle(string abName)
    {
        abName = GetRealAssetPath(abName);

        string url = DataPath + abName;

        string[] dependencies = m_AssetBundleManifest.GetAllDependencies(abName);
        if (dependencies.Length > 0)
        {
            if (m_Dependencies.ContainsKey(abName))
            {
                while (m_LoadedAssetBundles.ContainsKey(abName))
                {
                    yield return null;
                }
                yield break;
            }
            m_Dependencies.Add(abName, dependencies);
            for (int i = 0; i < dependencies.Length; ++i)
            {
                string depName = dependencies[i];
                AssetBundleInfo bundleInfo = null;
                if (m_LoadedAssetBundles.TryGetValue(depName, out bundleInfo))
                {
                    bundleInfo.m_ReferencedCount++;
                }
                else if (!m_LoadRequests.ContainsKey(depName))
                {
                    yield return StartCoroutine(OnLoadAssetBundle(depName));
                }
            }
        }

        {
            // A failed LoadFromFile adds nothing, so GetLoadedAssetBundle returns null and callers
            // treat the bundle as unavailable.
            AssetBundle assetObj = AssetBundle.LoadFromFile(url);
            if (assetObj != null)
            {
                m_LoadedAssetBundles.Add(abName, new AssetBundleInfo(assetObj));
            }
        }
    }

    /// <summary>
    /// Returns the bundle only when it and every recorded dependency are loaded; a partly loaded
    /// bundle reads as null.
    /// </summary>
    private AssetBundleInfo GetLoadedAssetBundle(string abName)
    {
        abName = GetRealAssetPath(abName);

        AssetBundleInfo bundle = null;
        m_LoadedAssetBundles.TryGetValue(abName, out bundle);
        if (bundle == null)
        {
            return null;
        }

        string[] dependencies = null;
        if (!m_Dependencies.TryGetValue(abName, out dependencies))
        {
            return bundle;
        }
        foreach (var dependency in dependencies)
        {
            AssetBundleInfo dependentBundle;
            m_LoadedAssetBundles.TryGetValue(dependency, out dependentBundle);
            if (dependentBundle == null)
            {
                return null;
            }
        }
        return bundle;
    }

    IEnumerator UnloadUnusedAssets()
    {
        while (true)
        {
            // Every 3 minutes the asset cache is emptied, so later LoadAsset calls go through the
            // bundle again, and unreferenced assets are released.
            yield return new WaitForSeconds(180f);
            assetDict.Clear();
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Unloads the bundle and then each of its recorded dependencies. isThorough is passed to
    /// AssetBundle.Unload, where true also destroys objects loaded from the bundle.
    /// </summary>
    public void UnloadAssetBundle(string abName, bool isThorough = false)
    {
        abName = GetRealAssetPath(abName);
        Debug.Log(m_LoadedAssetBundles.Count + " assetbundle(s) in memory before unloading " + abName);
        UnloadAssetBundleInternal(abName, isThorough);
        UnloadDependencies(abName, isThorough);
        Debug.Log(m_LoadedAssetBundles.Count + " assetbundle(s) in memory after unloading " + abName);
    }

    private void UnloadDependencies(string abName, bool isThorough)
    {
        string[] dependencies = null;
        if (!m_Dependencies.TryGetValue(abName, out dependencies))
        {
            return;
        }

        // Loop dependencies.
        foreach (var dependency in dependencies)
        {
            UnloadAssetBundleInternal(dependency, isThorough);
        }

        // The dependency record is dropped even when some of those bundles stayed loaded.
        m_Dependencies.Remove(abName);
    }

    private void UnloadAssetBundleInternal(string abName, bool isThorough)
    {
        AssetBundleInfo bundle = GetLoadedAssetBundle(abName);
        if (bundle == null)
        {
            return;
        }

        // A bundle is unloaded only when its reference count is zero or less and no asset requests
        // for it are pending.
        if (0 >= bundle.m_ReferencedCount)
        {
            if (m_LoadRequests.ContainsKey(abName))
            {
                return;
            }
            bundle.m_AssetBundle.Unload(isThorough);
            m_LoadedAssetBundles.Remove(abName);

            Debug.Log(abName + " has been unloaded successfully");
        }
    }

    /// <summary>
    /// 禁用单击动画
    /// </summary>
    public void HideClick()
    {
        // Turns the three MobileClick children on; ShowClick turns them off.
        transform.Find("MobileClick1").gameObject.SetActive(true);
        transform.Find("MobileClick2").gameObject.SetActive(true);
        transform.Find("MobileClick3").gameObject.SetActive(true);
    }

    /// <summary>
    /// 开启单击动画
    /// </summary>
    public void ShowClick()
    {
        transform.Find("MobileClick1").gameObject.SetActive(false);
        transform.Find("MobileClick2").gameObject.SetActive(false);
        transform.Find("MobileClick3").gameObject.SetActive(false);
    }

    public bool isFocus = true;

    /// <summary>
    /// 全局检测游戏运行状态，如果非运行状态则暂停游戏
    /// </summary>
    /// <param name="isFocus"></param>
    void OnApplicationFocus(bool isFocus)
    {
        this.isFocus = isFocus;
        if (GamePrefs.MuteWhenInactive)
        {
            if (!GamePrefs.MuteAllSound)
            {
                AudioManager.Mute = !isFocus;
            }
            if (!isFocus)
            {
                VoiceStopPlayFile();
            }
        }

        if (GamePrefs.VolumeDownWhenInactive && !GamePrefs.MuteWhenInactive && !GamePrefs.MuteAllSound)
        {
            AudioListener.volume = isFocus ? 1.0f : 0.1f;
        }

        if (!isFocus)
        {
            WindowPlatformAdaptManage.Win32Help.ResetKey();
        }
    }

    /// <summary>
    /// 全局软键盘调起
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="text"></param>
    /// <param name="bytesLength"></param>
    public void ActiveInputStand(Action<string, bool> callback, string text, int characterLimit, ushort bytesLength, InputField.ContentType type)
    {
        // Opens the native text input half a second later; the result reaches the callback as the
        // text and whether it was confirmed.
        StartCoroutine(ActiveInputStandIEnumerator(callback, text, characterLimit, bytesLength, type));
    }

    JsInputTextClosed jsInputTextClosed;

    IEnumerator ActiveInputStandIEnumerator(Action<string, bool> callback, string text, int characterLimit, ushort bytesLength, InputField.ContentType type)
    {
        yield return new WaitForSeconds(0.5f);

        bool isPassword = type == InputField.ContentType.Password;
        byte sysType = 0;
        // Input kind for the native box: 2 for integer or decimal fields, 1 for any other
        // non-standard type such as Password, 0 for Standard.
        if (type == InputField.ContentType.IntegerNumber || type == InputField.ContentType.DecimalNumber)
            sysType = 2;
        else if (type != InputField.ContentType.Standard)
            sysType = 1;

        PlatformAdaptManage.GetInstance.ShowUiInputText("Canvas", "UiInputTextClosed", text, isPassword, sysType, characterLimit);

        // Waits until UiInputTextClosed stores the result; one shared field means only one input
        // can be pending at a time.
        while (jsInputTextClosed == null)
        {
            yield return null;
        }

        // Forces landscape-left orientation after the input closes and clears the input flag
        // before the callback runs.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        PlatformAdaptManage.GetInstance.IsInInput = false;
        callback(jsInputTextClosed.input_text, jsInputTextClosed.ok);
        jsInputTextClosed = null;
    }

    /// <summary>
    /// 键盘关闭回调
    /// </summary>
    /// <param name="strCode"></param>
    public void UiInputTextClosed(string strCode)
    {
        // Parses the native result JSON; an input_text missing from the JSON keeps the default
        // empty string.
        jsInputTextClosed = JsonUtility.FromJson<JsInputTextClosed>(strCode);
    }

    [Serializable]
    internal class JsInputTextClosed
    {
        public bool ok;
        public string input_text = "";
    }

    /// <summary>
    /// Guards against overlapping translations; Translate ignores new text until the running one
    /// finishes.
    /// </summary>
    bool translating;
    string translateTo;
    /// <summary>
    /// Target language codes for the Bing and Sogou requests; languages the switch does not set for
    /// a service keep "en".
    /// </summary>
    string translateToBiying = "en";
    string translateToSogou = "en";

    public void Translate(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return;
        }
        if (!translating)
        {
            translating = true;
            StartCoroutine(TranslateIEnumerator(text));
        }
    }

    string biyingIg;

    string biyingToken;
    string biyingKey;
    string biyingIID;
    int biyingSFX;

    /// <summary>
    /// Scrapes the Bing translator page for the session values a translation post needs: a key and
    /// token pair, an instance id, and the IG value. biyingIg is set only when all are found, and
    /// TranslateIEnumerator treats a null biyingIg as no session. The request counter restarts at
    /// 1.
    /// </summary>
    IEnumerator GetBiyingToken()
    {
        WWW www = new WWW(PlatformAdaptManage.GetInstance.UseEnglish ? "https://www.bing.com/translator" : "https://cn.bing.com/translator");
        yield return www;
        if (www.error == null)
        {
            Match token = Regex.Match(www.text, "(?<=params_AbusePreventionHelper = \\[).*?(?=\\];)");
            if (token.Success && token.Groups.Count > 0 && !string.IsNullOrWhiteSpace(token.Groups[0].Value))
            {
                // The first comma-separated value is the key; the second, without quotes, is the
                // token.
                string[] ms = token.Groups[0].Value.Split(',');
                biyingKey = ms[0];
                biyingToken = ms[1].Replace("\"", "");
                token = Regex.Match(www.text, "(?<=data-iid=\").*?(?=\")");
                if (token.Success && token.Groups.Count > 0 && !string.IsNullOrWhiteSpace(token.Groups[0].Value))
                {
                    biyingIID = token.Groups[0].Value;
                    biyingSFX = 1;
                    token = Regex.Match(www.text, "(?<=\"ig\":\").*?(?=\",)");
                    if (token.Success && token.Groups.Count > 0 && !string.IsNullOrWhiteSpace(token.Groups[0].Value))
                    {
                        biyingIg = token.Groups[0].Value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Newlines become spaces. Target codes are chosen once from the system language. Bing is tried
    /// with a session, fetching a new session and retrying once if the reply has no text; if the
    /// retry also has none, the session is dropped. The Sogou page is then scraped as a fallback,
    /// and a failure message shows only when every route fails.
    /// </summary>
    IEnumerator TranslateIEnumerator(string text)
    {
        string q = text;
        if (q.Contains('\n'))
        {
            q = q.Replace('\n', ' ');
        }

        if (translateTo == null)
        {
            // German, for example, sets "de" for both services; Afrikaans sets only the Bing code,
            // so Sogou still targets "en".
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Afrikaans:
                    translateTo = translateToBiying = "af";
                    break;
                case SystemLanguage.Arabic:
                    translateTo = "ar";
                    translateToBiying = "ar";
                    translateToSogou = "ar";
                    break;
                case SystemLanguage.Basque:
                    translateTo = translateToBiying = "eu";
                    break;
                case SystemLanguage.Belarusian:
                    translateTo = translateToBiying = "be";
                    break;
                case SystemLanguage.Bulgarian:
                    translateTo = translateToBiying = "bg";
                    break;
                case SystemLanguage.Catalan:
                    translateTo = translateToBiying = "ca";
                    break;
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                    translateTo = "zh-CN";
                    translateToBiying = "zh-Hans";
                    translateToSogou = "zh-CHS";
                    break;
                case SystemLanguage.ChineseTraditional:
                    translateTo = "zh-TW";
                    translateToBiying = "zh-Hant";
                    translateToSogou = "zh-CHS";
                    break;
                case SystemLanguage.Czech:
                    translateTo = "cs";
                    translateToBiying = "cs";
                    translateToSogou = "cs";
                    break;
                case SystemLanguage.Danish:
                    translateTo = "da";
                    translateToBiying = "da";
                    translateToSogou = "da";
                    break;
                case SystemLanguage.Dutch:
                    translateTo = translateToSogou = translateToBiying = "nl";
                    break;
                case SystemLanguage.English:
                    translateTo = "en";
                    break;
                case SystemLanguage.Estonian:
                    translateTo = translateToBiying = "et";
                    break;
                case SystemLanguage.Finnish:
                    translateTo = "fi";
                    translateToBiying = "fi";
                    translateToSogou = "fi";
                    break;
                case SystemLanguage.French:
                    translateTo = "fr";
                    translateToBiying = "fr";
                    translateToSogou = "fr";
                    break;
                case SystemLanguage.German:
                    translateTo = "de";
                    translateToBiying = "de";
                    translateToSogou = "de";
                    break;
                case SystemLanguage.Greek:
                    translateTo = translateToBiying = "el";
                    break;

                case SystemLanguage.Hebrew:
                    translateTo = "iw";
                    translateToBiying = "iw";
                    break;
                case SystemLanguage.Hungarian:
                    translateTo = "hu";
                    translateToBiying = "hu";
                    translateToSogou = "hu";
                    break;
                case SystemLanguage.Icelandic:
                    translateTo = translateToBiying = "is";
                    break;
                case SystemLanguage.Indonesian:
                    translateTo = "id";
                    translateToBiying = "id";
                    break;
                case SystemLanguage.Italian:
                    translateTo = "it";
                    translateToBiying = "it";
                    translateToSogou = "it";
                    break;
                case SystemLanguage.Japanese:
                    translateTo = "ja";
                    translateToBiying = "ja";
                    translateToSogou = "ja";
                    break;
                case SystemLanguage.Korean:
                    translateTo = "ko";
                    translateToBiying = "ko";
                    translateToSogou = "ko";
                    break;
                case SystemLanguage.Latvian:
                    translateTo = translateToBiying = "lv";
                    break;
                case SystemLanguage.Lithuanian:
                    translateTo = translateToBiying = "lt";
                    break;
                case SystemLanguage.Norwegian:
                    translateTo = translateToBiying = "no";
                    break;
                case SystemLanguage.Polish:
                    translateTo = "pl";
                    translateToBiying = "pl";
                    translateToSogou = "pl";
                    break;
                case SystemLanguage.Portuguese:
                    translateTo = translateToSogou = translateToBiying = "pt";
                    break;
                case SystemLanguage.Romanian:
                    translateTo = translateToBiying = "ro";
                    break;
                case SystemLanguage.Russian:
                    translateTo = "ru";
                    translateToBiying = "ru";
                    translateToSogou = "ru";
                    break;
                case SystemLanguage.SerboCroatian:
                    translateTo = "sr";
                    translateToBiying = "sr-Latn";
                    break;
                case SystemLanguage.Slovak:
                    translateToBiying = translateTo = "sk";
                    break;
                case SystemLanguage.Slovenian:
                    translateToBiying = translateTo = "sl";
                    break;
                case SystemLanguage.Spanish:
                    translateTo = "es";
                    translateToBiying = "es";
                    translateToSogou = "es";
                    break;
                case SystemLanguage.Swedish:
                    translateTo = "sv";
                    translateToBiying = "sv";
                    translateToSogou = "sv";
                    break;
                case SystemLanguage.Thai:
                    translateTo = "th";
                    translateToBiying = "th";
                    translateToSogou = "th";
                    break;
                case SystemLanguage.Turkish:
                    translateTo = "tr";
                    translateToBiying = "tr";
                    translateToSogou = "tr";
                    break;
                case SystemLanguage.Ukrainian:
                    translateTo = translateToBiying = "uk";
                    break;
                case SystemLanguage.Vietnamese:
                    translateTo = "vi";
                    translateToBiying = "vi";
                    translateToSogou = "vi";
                    break;
                default:
                    translateTo = "en";
                    break;
            }
        }


        if (biyingIg == null)
        {
            yield return StartCoroutine(GetBiyingToken());
        }

        if (biyingIg != null)
        {
            WWWForm form = new WWWForm();
            form.AddField("fromLang", "auto-detect");
            form.AddField("to", translateToBiying);
            form.AddField("text", q);
            form.AddField("token", biyingToken);
            form.AddField("key", biyingKey);
            string biyingUrl = (PlatformAdaptManage.GetInstance.UseEnglish ? "https://www.bing.com/ttranslatev3?IG=" : "https://cn.bing.com/ttranslatev3?IG=") + biyingIg + "&IID=" + biyingIID + "&SFX=";
            // The counter after SFX increases with every post in the session.
            var www = new WWW(biyingUrl + (biyingSFX++), form);
            yield return www;
            if (www.error == null)
            {
                Match match = Regex.Match(www.text, "(?<=\"text\":\").*?(?=\",\")");
                if (match.Success && match.Groups.Count > 0 && !string.IsNullOrWhiteSpace(match.Groups[0].Value))
                {
                    GameBase.Msg(match.Groups[0].Value);
                    translating = false;
                    yield break;
                }
                yield return StartCoroutine(GetBiyingToken());
                www = new WWW(biyingUrl + (biyingSFX++), form);
                yield return www;
                if (www.error == null)
                {
                    match = Regex.Match(www.text, "(?<=\"text\":\").*?(?=\",\")");
                    if (match.Success && match.Groups.Count > 0 && !string.IsNullOrWhiteSpace(match.Groups[0].Value))
                    {
                        GameBase.Msg(match.Groups[0].Value);
                        translating = false;
                        yield break;
                    }
                    // The session is discarded so the next translation scrapes a fresh one.
                    biyingIg = null;
                }
            }
        }
        var www2 = new WWW("https://fanyi.sogou.com/text?transfrom=auto&transto=" + translateToSogou + "&keyword=" + UnityWebRequest.EscapeURL(q));
        yield return www2;
        if (www2.error == null)
        {
            // Tries two page patterns in turn. Only four HTML entities are decoded, so any other
            // escaped characters stay as they are.
            Match match = Regex.Match(www2.text, "(?<=class=\"trans-sentence\">).*?(?=</span>)");
            if (match.Success && match.Groups.Count > 0 && !string.IsNullOrWhiteSpace(match.Groups[0].Value))
            {
                GameBase.Msg(match.Groups[0].Value.Replace("&#39;", "'").Replace("&quot;", "\"").Replace("&gt;", ">").Replace("&lt;", "<"));
                translating = false;
                yield break;
            }
            match = Regex.Match(www2.text, "(?<=<p id=\"trans-result\" class=\"output-val\" style=\"white-space: pre-line\">).*?(?=</p>)");
            if (match.Success && match.Groups.Count > 0 && !string.IsNullOrWhiteSpace(match.Groups[0].Value))
            {
                GameBase.Msg(match.Groups[0].Value.Replace("&#39;", "'").Replace("&quot;", "\"").Replace("&gt;", ">").Replace("&lt;", "<"));
                translating = false;
                yield break;
            }
        }
        GameBase.Msg("翻译失败");
        translating = false;
    }

    /// <summary>
    /// Last 10 distinct error reports, used to suppress repeats.
    /// </summary>
    List<string> erroList = new List<string>();

    /// <summary>
    /// 游戏异常处理
    /// </summary>
    /// <param name="condition"></param>
    /// <param name="stackTrace"></param>
    /// <param name="type"></param>
    private void BugReport(string condition, string stackTrace, LogType type)
    {
        if (globalSettings.errorReportType == ErrorReportType.none)
        {
            return;
        }
        switch (type)
        {
            case LogType.Error:
            case LogType.Exception:
                //无粒子特效 跳过
                if (condition.Equals("Sub-emitters must be children of the system that spawns them"))
                {
                    return;
                }
                if (condition.StartsWith("[EGL]")) {
                    return;
                }
                erroInfo += String.Format("{0}--{1}\n", condition, stackTrace);
                ++erroCount;
                if (erroCount == 1)
                {
                    StartCoroutine(SendError());
                }
                break;
        }
    }

    string erroInfo;
    int erroCount;

    /// <summary>
    /// Waits for the end of the frame, which groups that frame's errors and lets ReadPixels capture
    /// the rendered screen. A batch equal to one of the last 10 is dropped. In msg mode the text is
    /// read aloud and copied for the player; otherwise a JPG screenshot is uploaded with the text.
    /// </summary>
    IEnumerator SendError()
    {
        yield return new WaitForEndOfFrame();

        erroCount = 0;
        //最近10条异常不再上报
        if (erroList.Contains(erroInfo))
        {
            erroInfo = null;
            yield break;
        }
        erroList.Add(erroInfo);
        if (erroList.Count > 10)
        {
            erroList.RemoveAt(0);
        }

        if (globalSettings.errorReportType == ErrorReportType.msg)
        {
            PlatformAdaptManage.GetInstance.PlayTextSound(erroInfo + DateTime.Now.ToString("MMdd HH:mm:ss"), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
            PlatformAdaptManage.GetInstance.CopyToClipboard();
            GameBase.Msg("发现游戏异常，异常信息已复制到剪切板，请粘贴发送给客服");
            erroInfo = null;
            yield break;
        }

        // The file name ends in milliseconds since startup, so Time.time 12.345 adds "12345".
        string time = DateTime.Now.ToString("MMddHHmmss_") + ((int)(Time.time * 1000));
        string capture = String.Format("{0}{1}.jpg", errorShotRoot, time);

        string title = string.Format("LyBugReport_{0}_{1}_{2}_{3}_{4}_{5}",
            Global.GetInstance.Account, Global.GetInstance.Fairyland.RoleId,
            Global.GetInstance.Fairyland.RoleName, time, Application.platform,
            globalSettings.Version);

        string curErroInfo = erroInfo;

        // erroInfo is cleared before the capture so errors logged from here on start a new batch.
        erroInfo = null;

        Texture2D shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        shot.Apply();
        // 将获取的图像数据转换为JPG格式的二进制文件
        byte[] bytes = shot.EncodeToJPG();
        if (!Directory.Exists(errorShotRoot))
        {
            Directory.CreateDirectory(errorShotRoot);
        }
        //创建Jpg格式的图片
        File.WriteAllBytes(capture, bytes);

        while (!File.Exists(capture))
        {
            yield return null;
        }

        // UploadLog only starts a coroutine, so this catch sees synchronous errors only; upload
        // failures are logged by UploadCoroutine.
        try
        {
            UploadLog(title, curErroInfo, new string[] { capture });
        }
        catch (Exception ex)
        {
            Debug.LogWarning("Save Err Failed:" + ex.Message);
        }
    }

    private void SubmitCacheError()
    {
        new Thread(() => {
            int count = 0;
            while (cacheErrorList.Count > 0)
            {
                try
                {
                    cacheErrorList[0].nv["info"] = cacheErrorList[0].info + "\n于" + System.DateTime.Now.ToString("MMdd HH:mm:ss") + "补传";
                    string ret = HttpPostData(Global.official_website + "Aip/UnityCrashFairyland", 60000, "img",
                        cacheErrorList[0].capture, cacheErrorList[0].nv);

                    Debug.Log("Send Err ret:" + ret);

                    cacheErrorList.RemoveAt(0);
                    ++count;
                    if (count%5 == 0) {
                        Thread.Sleep(3000);
                    }
                }catch(Exception ex) {
                    Debug.LogWarning("Send Err Failed:" + ex.Message);
                    Thread.Sleep(5000);
                }
            }
        }).Start();
    }

    class CacheError
    {
        public string capture;
        public NameValueCollection nv;
        public string info;
    }

    class ErrorContent
    {
        public string capture;
        public NameValueCollection nv;
    }

    private List<CacheError> cacheErrorList;

    /// <summary>
    /// 游戏错误上报
    /// </summary>
    /// <param name="url"></param>
    /// <param name="timeOut"></param>
    /// <param name="fileKeyName0"></param>
    /// <param name="filePath0"></param>
    /// <param name="stringDict"></param>
    /// <returns></returns>
    private static string HttpPostData(string url, int timeOut, string fileKeyName0, string filePath0, NameValueCollection stringDict)
    {
        string responseContent;
        var memStream = new MemoryStream();
        var webRequest = (HttpWebRequest)WebRequest.Create(url);
        // 边界符
        var boundary = "---------------" + DateTime.Now.Ticks.ToString("x");
        // 边界符
        var beginBoundary = Encoding.ASCII.GetBytes("--" + boundary + "\r\n");
        var endBoundary = Encoding.ASCII.GetBytes("--" + boundary + "--\r\n");

        // 设置属性
        webRequest.Method = "POST";
        webRequest.Timeout = timeOut;
        webRequest.ContentType = "multipart/form-data; boundary=" + boundary;
        if (!GamePrefs.IsUseWebProxy)
        {
            webRequest.Host = "open.crashreport.example";
        }

        /// 1.1 file
        const string filePartHeader = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n";
        string header0 = string.Format(filePartHeader, fileKeyName0, filePath0);
        var headerbytes0 = Encoding.UTF8.GetBytes(header0);
        memStream.Write(beginBoundary, 0, beginBoundary.Length);
        memStream.Write(headerbytes0, 0, headerbytes0.Length);

        byte[] buffer = new byte[1024];
        int bytesRead;
        var fileStream0 = new FileStream(filePath0, FileMode.Open, FileAccess.Read);
        while ((bytesRead = fileStream0.Read(buffer, 0, buffer.Length)) != 0)
        {
            memStream.Write(buffer, 0, bytesRead);
        }

        memStream.Write(System.Text.Encoding.UTF8.GetBytes("\r\n"), 0, System.Text.Encoding.UTF8.GetBytes("\r\n").Length);

        fileStream0.Close();

        /////////////////////////////////////////
        // 1.2 key/value
        string stringKeyHeader = "\r\n--" + boundary +
                                 "\r\nContent-Disposition: form-data; name=\"{0}\"" +
                                 "\r\n\r\n{1}\r\n";

        foreach (byte[] formitembytes in from string key in stringDict.Keys
                                         select string.Format(stringKeyHeader, key, stringDict[key])
                                             into formitem
                                         select Encoding.UTF8.GetBytes(formitem))
        {
            memStream.Write(formitembytes, 0, formitembytes.Length);
        }

        //end
        memStream.Write(endBoundary, 0, endBoundary.Length);
        webRequest.ContentLength = memStream.Length;

        // 写入请求
        var requestStream = webRequest.GetRequestStream();

        memStream.Position = 0;
        var tempBuffer = new byte[memStream.Length];
        memStream.Read(tempBuffer, 0, tempBuffer.Length);
        memStream.Close();
        requestStream.Write(tempBuffer, 0, tempBuffer.Length);
        requestStream.Close();
        HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
        using (StreamReader sr = new StreamReader(webResponse.GetResponseStream(), Encoding.GetEncoding("utf-8")))
        {
            //在这里对接收到的页面内容进行处理            
            responseContent = sr.ReadToEnd();
        }
        webResponse.Close();
        webRequest.Abort();
        return responseContent;
    }

    /// <summary>
    /// Calls func once at once. If it returns false and time is positive, FuncLoop retries until it
    /// returns true or time runs out; a zero time means a single try.
    /// </summary>
    public void AddFuncLoop(Func<bool> func, float time = 10.0f)
    {
        if (!func())
        {
            if (time > 0)
            {
                StartCoroutine(FuncLoop(func, time));
            }
        }
    }

    /// <summary>
    /// Checks func again immediately, then after each half-second wait. With time 30 the loop
    /// breaks after the 61st wait, when loopTime reaches -0.5, without a final check.
    /// </summary>
    IEnumerator FuncLoop(Func<bool> func, float time)
    {
        float loopTime = time;
        WaitForSeconds waitForSeconds = new WaitForSeconds(0.5f);
        while (!func())
        {
            yield return waitForSeconds;

            loopTime -= 0.5f;
            if (loopTime < 0.0f)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Starts the upload and returns immediately; onDone later receives success, the server's id
    /// and a message.
    /// </summary>
    public void UploadLog(
    string title,
    string textContent,
    IEnumerable<string> imagePaths = null,
    IEnumerable<string> attachmentPaths = null,
    Action<bool, long, string> onDone = null)
    {
        StartCoroutine(UploadCoroutine(title, textContent, imagePaths, attachmentPaths, onDone));
    }


    /// <summary>
    /// Builds a multipart form of credentials, title, text and files. Any missing file aborts
    /// before a request is made. onDone gets false with the network error, parse failure or server
    /// message, and true with the id on success.
    /// </summary>
    IEnumerator UploadCoroutine(
        string title,
        string textContent,
        IEnumerable<string> imagePaths,
        IEnumerable<string> attachmentPaths,
        Action<bool, long, string> onDone)
    {
        // 1. 组装 multipart/form-data
        var form = new List<IMultipartFormSection>();
        form.Add(new MultipartFormDataSection("appId", gameAppId));
        form.Add(new MultipartFormDataSection("appKey", gameAppKey));
        form.Add(new MultipartFormDataSection("title", title ?? string.Empty));
        form.Add(new MultipartFormDataSection("textContent", textContent ?? string.Empty));

        if (!TryAddFiles(form, "images", imagePaths, out string pathError)
            || !TryAddFiles(form, "attachments", attachmentPaths, out pathError))
        {
            Debug.LogWarning("日志上传中止：" + pathError);
            onDone?.Invoke(false, 0L, pathError);
            yield break;
        }

        // 2. 发起 POST
        using (var req = UnityWebRequest.Post(Global.official_website + "game/ClientLog/upload", form))
        {
            req.timeout = timeoutSeconds;
            yield return req.SendWebRequest();

            if (req.result != UnityWebRequest.Result.Success)
            {
                Debug.LogWarning($"日志上传网络失败：{req.error}（HTTP {req.responseCode}）");
                onDone?.Invoke(false, 0L, "网络错误：" + req.error);
                yield break;
            }

            // 3. 解析 JSON 响应
            UploadResult result;
            try
            {
                // JsonUtility matches field names exactly, so the reply must use the keys Success,
                // Message and Id.
                result = JsonUtility.FromJson<UploadResult>(req.downloadHandler.text);
            }
            catch (Exception e)
            {
                Debug.LogWarning("日志上传响应解析失败：" + e.Message + "\n" + req.downloadHandler.text);
                onDone?.Invoke(false, 0L, "响应解析失败");
                yield break;
            }

            if (result != null && result.Success)
            {
                Debug.Log($"日志上传成功：Id={result.Id}");
                onDone?.Invoke(true, result.Id, result.Message);
            }
            else
            {
                string msg = result?.Message ?? "未知错误";
                Debug.LogWarning("日志上传被服务端拒绝：" + msg);
                onDone?.Invoke(false, 0L, msg);
            }
        }
    }

    /// <summary>
    /// A null list counts as success. The first null, empty or missing path fails the whole form
    /// and reports that path. Each file is read fully into memory.
    /// </summary>
    static bool TryAddFiles(List<IMultipartFormSection> form, string fieldName, IEnumerable<string> paths, out string error)
    {
        error = null;
        if (paths == null)
        {
            return true;
        }

        foreach (string filePath in paths)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                error = "文件不存在：" + filePath;
                return false;
            }

            byte[] data = File.ReadAllBytes(filePath);
            string fileName = Path.GetFileName(filePath);
            form.Add(new MultipartFormFileSection(fieldName, data, fileName, GetMimeType(fileName)));
        }
        return true;
    }
    /// <summary>
    /// The extension is lowercased, so "shot.JPG" gives image/jpeg; unknown extensions fall back to
    /// application/octet-stream.
    /// </summary>
    static string GetMimeType(string fileName)
    {
        switch (Path.GetExtension(fileName).ToLowerInvariant())
        {
            case ".png":  return "image/png";
            case ".jpg":
            case ".jpeg": return "image/jpeg";
            case ".gif":  return "image/gif";
            case ".webp": return "image/webp";
            case ".zip":  return "application/zip";
            case ".gz":   return "application/gzip";
            case ".json": return "application/json";
            case ".txt":
            case ".log":  return "text/plain";
            default:      return "application/octet-stream";
        }
    }

    [Serializable]
    private class UploadResult
    {
        public bool Success;
        public string Message;
        public long Id;
    }
    #region 辅助App中的功能

    string gameAppId = "YOUR_APP_ID";
    string gameAppKey = "YOUR_APP_KEY";
    /// <summary>
    /// Upload timeout in seconds for UploadCoroutine's request.
    /// </summary>
    int timeoutSeconds = 120;

    /// <summary>
    /// 数据库表
    /// </summary>
    private Hashtable mTables = new Hashtable();

    /// <summary>
    /// 读取表格数据
    /// </summary>
    /// <returns></returns>
    private IEnumerator LoadTableIEnumerator()
    {
        // Cleared first because LoadTable uses Add, which throws on a type that is already
        // present. Tables load one after another, and the Login scene starts only after the last
        // one.
        mTables.Clear();
        yield return StartCoroutine(LoadTable<AudioQuestionDataCell>("QuestionSound.bytes"));
        yield return StartCoroutine(LoadTable<AuxiliaryDataCell>("Auxiliary.bytes"));
        yield return StartCoroutine(LoadTable<BuffDataCell>("Buff.bytes"));
        yield return StartCoroutine(LoadTable<NewActivityDataCell>("NewActivity.bytes"));
        yield return StartCoroutine(LoadTable<NpcDialogueDataCell>("NpcDialogue.bytes"));
        yield return StartCoroutine(LoadTable<GuildFengMoDongDataCell>("GuildFengMoDong.bytes"));
        yield return StartCoroutine(LoadTable<LimitTimeActivityDataCell>("LimitTimeActivity.bytes"));
        yield return StartCoroutine(LoadTable<ItemShopDataCell>("ItemShop.bytes"));
        yield return StartCoroutine(LoadTable<ModelDataCell>("Model.bytes"));
        yield return StartCoroutine(LoadTable<PetDataCell>("Pet.bytes"));
        yield return StartCoroutine(LoadTable<CoupleQuestionDataCell>("CoupleQuestion.bytes"));


        LoadScene("Login");
    }
    /// <summary>
    /// 获取数据库表
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public RecordTable<T> GetTable<T>() where T : table_csharp_interface, new()
    {
        if (mTables.Contains(typeof(T)))
        {
            return mTables[typeof(T)] as RecordTable<T>;
        }
        return null;
    }

    /// <summary>
    /// 加载数据库表
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public IEnumerator LoadTable<T>(string fileName) where T : table_csharp_interface, new()
    {
        byte[] bytes;
        string path = DataPath + "Tables/" + fileName;
        if (File.Exists(path))
        {
            bytes = SevenZip.Compression.LZMA.SevenZipHelper.Unzip(path);
        }
        else
        {
            WWW www = new WWW(path);
            while (!www.isDone)
            {
                yield return null;
            }
            if (www.error != null || www.bytes.Length <= 0)
            {
                yield break;
            }
            bytes = SevenZip.Compression.LZMA.SevenZipHelper.Unzip(www.bytes);
            www.Dispose();
        }

        if (bytes == null || bytes.Length <= 0)
        {
            yield break;
        }

        RecordTable<T> table = new RecordTable<T>();
        table.Load(bytes);
        mTables.Add(typeof(T), table);
    }

    /// <summary>
    /// 查找数据库字段
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="id"></param>
    /// <returns></returns>
    public T GetRecord<T>(ushort id) where T : table_csharp_interface, new()
    {
        // The narrower overloads all widen to uint; a negative value wraps, so -1 is looked up as
        // 4294967295.
        return GetRecord<T>((uint)id);
    }
    /// <summary>
    /// 查找数据库字段
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="id"></param>
    /// <returns></returns>
    public T GetRecord<T>(short id) where T : table_csharp_interface, new()
    {
        return GetRecord<T>((uint)id);
    }
    /// <summary>
    /// 查找数据库字段
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="id"></param>
    /// <returns></returns>
    public T GetRecord<T>(int id) where T : table_csharp_interface, new()
    {
        return GetRecord<T>((uint)id);
    }
    /// <summary>
    /// 查找数据库字段
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="id"></param>
    /// <returns></returns>
    public T GetRecord<T>(uint id) where T : table_csharp_interface, new()
    {
        // Returns default, null for class records, when the table failed to load; otherwise the
        // result is whatever FindRecord returns for the id.
        RecordTable<T> table = GetTable<T>();
        if (table == null)
        {
            return default(T);
        }
        return table.FindRecord(id);
    }
    #endregion
}
