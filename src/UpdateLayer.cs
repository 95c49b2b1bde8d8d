/*
 * Runs the startup update screen for the Windows build and then hands control to the game. Init
 * either starts WindowsCheckUpdate or goes straight to OnUpdateEnd. WindowsCheckUpdate downloads a
 * compressed remote manifest and compares it with the local StreamingAssets manifest. It fetches
 * each changed file into a Patch folder beside the data folder and writes update.bat to move those
 * files into place after the game exits. OnUpdateEnd and GetSeverVersion read a server version
 * number and call Initialize on the parent GameEnvironment. The finger handlers speak progress or
 * the current message, and a tap-down after any failure quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using SevenZip.Compression.LZMA;
using System.Text;
using System.Diagnostics;

public class UpdateLayer : GameBase
{
	public const string WebUrl = "https://updates.example/lyxl2/Win/";
	public const string PyWebUrl = "Upload/Unity/VerInfo/Lyxl2/Win/";

	private Text msg;
	private Slider slider;
    /// <summary>
    /// Set by every failing branch of the update and version checks; after that, FingerDown quits
    /// instead of repeating the message.
    /// </summary>
    private bool failed = false;

    /// <summary>
    /// Base location of packaged content for each platform: a jar URL into the APK on Android, Raw
    /// under the data folder on iOS, and StreamingAssets elsewhere, always ending with a slash.
    /// </summary>
    public string AppContentPath
    {
        get
        {
            string path = string.Empty;
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    path = "jar:file://" + Application.dataPath + "!/assets/";
                    break;
                case RuntimePlatform.IPhonePlayer:
                    path = Application.dataPath + "/Raw/";
                    break;
                default:
                    path = Application.streamingAssetsPath + "/";
                    break;
            }
            return path;
        }
    }
	
	public override void Init()
	{
		msg = transform.Find ("Text").GetComponent<Text> ();
		slider = transform.Find ("Slider").GetComponent<Slider> ();

        var globalSettings = GameEnvironment.GetInstance.globalSettings;

        // Passing -scu on the command line skips the update check even when the global settings
        // ask for it.
        bool supperNoUpdate = false;
        string[] args = Environment.GetCommandLineArgs();
        foreach (var p in args)
        {
            if (p.Equals("-scu"))
            {
                supperNoUpdate = true;
                break;
            }
        }

        if (!supperNoUpdate && globalSettings.CheckUpdate)
        {
            StartCoroutine(WindowsCheckUpdate());
        }
        else
        {
            OnUpdateEnd();
        }
	}
	
	/// <summary>
	/// Runs every frame and turns on gesture accessibility the first time the Right button is
	/// pressed. It also stores the choice in GamePrefs and announces it. Because of the
	/// GestureEnable guard, later presses do nothing.
	/// </summary>
	public override void UpdateAlways()
	{
		if (Input.GetButtonDown ("Right") && !GesturesBaseLayer.GestureEnable)
		{
			GesturesBaseLayer.GestureEnable = true;
			GamePrefs.GestureEnable = true;
			PlatformAdaptManage.GetInstance.PlayTextSound("辅助功能已开启", "Accessibility enabled");
		}
	}

	/// <summary>
	/// Shows the English or Chinese text, depending on the language setting, and passes both texts
	/// to the speech call.
	/// </summary>
	void ShowMsg(string text,string entext)
	{
		msg.text = PlatformAdaptManage.GetInstance.UseEnglish ? entext : text;
		PlatformAdaptManage.GetInstance.PlayTextSound(text, entext);
	}
	
	void OnQuit()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Called after the update check finishes, or in place of it, and sets the bar to full before
	/// the version fetch.
	/// </summary>
	public void OnUpdateEnd()
	{
		slider.value = 1;
		StartCoroutine(GetSeverVersion());
	}

	/// <summary>
	/// Fetches the server version only when CheckUpdate is set. A successful fetch is parsed into
	/// Global.serverversion. Text that is not a valid UInt16 leaves 0 there, because TryParse
	/// writes its out value even when it fails. A network error stops here, so the game is never
	/// initialized.
	/// </summary>
	private IEnumerator GetSeverVersion()
	{
		var settings = GameEnvironment.GetInstance.globalSettings;
		if(settings.CheckUpdate)
		{
			// The timestamp is used as a query value so that each request URL differs and a cached
			// copy is not returned.
			var verstr = System.DateTime.Now.ToString("yyyymmddhhmmss");

			var web_url = string.Format(WebUrl + "SeverVersion.txt?v={0}", verstr);
			WWW backupversion = new WWW(web_url);
			yield return backupversion;
			if (backupversion.error != null)
			{
				UnityEngine.Debug.LogWarning(backupversion.error + backupversion.url);
				ShowMsg("获取版本号失败：" + backupversion.error, "Failed to get version number: " + backupversion.error);
	        	failed = true;
	        	yield break;
			}

			UInt16.TryParse(backupversion.text, out Global.GetInstance.serverversion);
		}
		msg.text = PlatformAdaptManage.GetInstance.UseEnglish ? "Loading...":"正在加载…";
        transform.parent.GetComponent<GameEnvironment>().Initialize();
	}

	/// <summary>
	/// While the MakeSureForUpdate panel is active, the base class handles the gesture. Otherwise
	/// progress is read aloud as a whole percent, for example a slider value of 0.374 gives 37.
	/// </summary>
	public override void FingerLeft(int nFingerClick,int nID)
    {
        if (transform.Find("MakeSureForUpdate").gameObject.activeInHierarchy)
        {
        	base.FingerLeft(nFingerClick, nID);
        }
        else
        {
	    	PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("百分之{0}", (int)(slider.value*100)),
	        string.Format("{0} percent", (int)(slider.value*100)));
        }
    }

    public override void FingerLeftII(int nFingerClick, int nID)
	{
		FingerLeft(nFingerClick, nID);
	}

    public override void FingerRight(int nFingerClick,int nID)
    {
        if (transform.Find("MakeSureForUpdate").gameObject.activeInHierarchy)
        {
        	base.FingerRight(nFingerClick, nID);
        }
        else
        {
	    	PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("百分之{0}", (int)(slider.value*100)),
	        string.Format("{0} percent", (int)(slider.value*100)));
        }
    }

    public override void FingerRightII(int nFingerClick, int nID)
    {
        FingerRight(nFingerClick, nID);
    }

    /// <summary>
    /// Outside the confirmation panel, this repeats whatever message is currently shown.
    /// </summary>
    public override void FingerUp(int nFingerClick,int nID)
    {
        if (transform.Find("MakeSureForUpdate").gameObject.activeInHierarchy)
        {
        	base.FingerUp(nFingerClick, nID);
        }
        else
        {
	    	PlatformAdaptManage.GetInstance.PlayTextSound(msg.text,msg.text);
        }
    }

    public override void FingerUpII(int nFingerClick, int nID)
    {
        FingerUp(nFingerClick, nID);
    }

	public override void FingerDown(int nFingerClick,int nID)
	{
        if (failed)
        {
            OnQuit();
        }
        else
        {
	        PlatformAdaptManage.GetInstance.PlayTextSound(msg.text,msg.text);
        }
	}

    public override void FingerDownII(int nFingerClick, int nID)
    {
        FingerDown(nFingerClick, nID);
    }

	/// <summary>
	/// Hands an APK path to a Java helper through the current Unity activity. Returns true only
	/// when installAPK returns 0; a null at any step, or a nonzero result, gives false.
	/// </summary>
	public bool InstallApk(string path)
	{
	    AndroidJavaClass jcPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	    if (jcPlayer == null)
	    {
	        return false;
	    }

	    AndroidJavaObject joActivity = jcPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	    if (joActivity == null)
	    {
	        return false;
	    }

	    AndroidJavaObject jo = new AndroidJavaObject("com.tencent.gcloud.dolphin.CuIIPSMobile");
	    if (jo == null)
	    {
	        return false;
	    }

	    int result = jo.Call<int>("installAPK", path, joActivity);
	    if (result != 0)
	    {
	        return false;
	    }

	    return true;
	}

	/// <summary>
	/// Update flow for Windows. It does a manifest diff, then downloads with MD5 checks into
	/// Patch/, then writes the batch script and quits. Each failure shows a message, sets failed
	/// and ends the coroutine before the script is launched.
	/// </summary>
	private IEnumerator WindowsCheckUpdate()
    {
        ShowMsg("正在检查更新", "Checking for updates");
        slider.value = 0;

        // This fallback value is kept only when formatting the current time throws. In that case a
        // repair of the time-zone registry is also attempted.
        var random = "123456";
        try
        {
            random = System.DateTime.Now.ToString("yyyymmddhhmmss");
        }
        catch (Exception)
        {
            RunRegTimeZones();
        }

        // The Patch folder sits beside the data folder, so for example D:/Game/X_Data becomes
        // D:/Game/Patch/.
        var path = Application.dataPath;
        int index = path.LastIndexOf('/');
        var dataPath = path.Substring(0, index+1) + "Patch/";

        ulong totalSize = 0;
        ulong curSize = 0;

        var web_url = string.Format("{0}info.manifest?v={1}", WebUrl, random);
        WWW backup = new WWW(web_url);
        yield return backup;
        if (backup.error != null)
        {
            UnityEngine.Debug.LogWarning(backup.error + backup.url);
            ShowMsg("检查更新失败：" + backup.error, "Check update failed: " + backup.error);
            failed = true;
            yield break;
        }

        byte[] newzip = backup.bytes;
        string contents;
        try
        {
            // The remote manifest arrives LZMA-compressed, and a failure to decompress counts as a
            // remote error.
            contents = Encoding.UTF8.GetString(SevenZipHelper.Unzip(newzip));
        }
        catch (Exception)
        {
            ShowMsg("远程文件错误，暂时无法更新，请联系客服", "Remote file error, unable to update, please contact customer service");
            failed = true;
            yield break;
        }

        var infomf = Application.streamingAssetsPath + "/info.manifest";
        if (!File.Exists(infomf))
        {
            ShowMsg("本地文件出现错误，无法进行更新，请前往官网www.gamestudio.example或官方QQ群下载安装完整版", "Local file error, unable to update. Please download the full version from official website or QQ group");
            failed = true;
            yield break;
        }

        // Local manifest lines are name|md5. The dictionary keeps the last md5 seen for each name,
        // even though its name says server.
        var local = File.ReadAllText(infomf).Split('\n');
        var serverInfos = new Dictionary<string, string>();
        foreach(var text in local)
        {
            if (!string.IsNullOrEmpty(text))
            {
                var info = text.Split('|');
                serverInfos[info[0]] = info[1];
            }
        }

        // Remote lines are name|md5|size. A file counts as changed when its name is missing
        // locally or its md5 differs, and its size is added to the download total.
        var server = contents.Split('\n');
        var files = new Dictionary<string,string>();
        for (int i = 0; i < server.Length; i++)
        {
            if (!string.IsNullOrEmpty(server[i]))
            {
                var info = server[i].Split('|');
                var filename = info[0];

                bool needupdate = !serverInfos.ContainsKey(filename);
                if (!needupdate)
                {
                    var serverSign = info[1];
                    var localSign = serverInfos[filename].Trim();
                    needupdate = !serverSign.Equals(localSign);
                }
                if (needupdate)
                {
                    // Dictionary.Add throws if the remote manifest lists the same name twice.
                    files.Add(filename, info[1]);
                    totalSize += Convert.ToUInt64(info[2].Trim());
                }
            }
        }

        // The size is shown in mebibytes with one decimal, so 3,145,728 bytes shows as 3.0M.
        string tsizeMB = ((float)totalSize/(1024.0f*1024)).ToString("N1") + "M";
        if (totalSize > 0)
        {
            ShowMsg("正在下载更新，共" + tsizeMB, "Downloading update, total " + tsizeMB);

            string updatebat = "update.bat";
            // The attributes are reset to Normal so that FileMode.Create can overwrite an existing
            // script that may be read-only.
            if (File.Exists(updatebat))
            {
                File.SetAttributes(updatebat, FileAttributes.Normal);
            }

            FileStream fs = new FileStream(updatebat, FileMode.Create);
            File.SetAttributes(updatebat, FileAttributes.Normal);
            StreamWriter sw = new StreamWriter(fs, Encoding.ASCII);

            sw.WriteLine("@echo off");
            // The first loop waits, with each ping used as a delay, until Lyxl2.exe no longer
            // appears in tasklist. The script is launched while the game is still running, and the
            // files cannot be moved until it exits.
            sw.WriteLine(":ST");
            sw.WriteLine("C:\\Windows\\System32\\tasklist /nh|C:\\Windows\\System32\\find /i \"Lyxl2.exe\"");
            sw.WriteLine("if not ERRORLEVEL 1 (");
            sw.WriteLine("ping 127.0.0.1 >nul");
            sw.WriteLine("goto ST)");

            // The second loop force-kills SapiInterfaceExe.exe until it is gone, so the moves that
            // follow run only after it has stopped.
            sw.WriteLine(":WS");
            sw.WriteLine("C:\\Windows\\System32\\tasklist /nh|C:\\Windows\\System32\\find /i \"SapiInterfaceExe.exe\"");
            sw.WriteLine("if not ERRORLEVEL 1 (");
            sw.WriteLine("taskkill /f /im \"SapiInterfaceExe.exe\"");
            sw.WriteLine("ping 127.0.0.1 >nul");
            sw.WriteLine("goto WS)");
                
            foreach (var file in files)
            {
                // Names go into quoted batch commands and into paths under Patch. A quote, percent
                // sign, line break or .. is refused so the script keeps its intended commands and
                // folder.
                if (file.Key.IndexOfAny(new[] { '"', '%', '\r', '\n' }) >= 0 || file.Key.Contains(".."))
                {
                    ShowMsg("更新失败：资源错误", "Update failed: Resource error");

                    sw.Close();
                    fs.Close();

                    failed = true;
                    yield break;
                }

                var localfile = (dataPath + file.Key).Trim();
                // A file left in Patch from an earlier run is reused when its MD5 already matches,
                // and its size counts toward progress.
                if(File.Exists(localfile) && GlobalMethod.Md5file(localfile).Equals(file.Value))
                {
                    curSize += (ulong)(new FileInfo(localfile).Length);
                }
                else
                {
                    if (File.Exists(localfile))
                    {
                        File.Delete(localfile);
                    }

                    var dir = Path.GetDirectoryName(localfile);
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }

                    var web_res = string.Format("{0}Lyxl2/{1}.zip?v={2}",WebUrl,file.Key,random);
                    WWW wwwres = new WWW(web_res);
                    while (!wwwres.isDone)
                    {
                        // Progress is the bytes already done plus the current download, over the
                        // total. For example, (1,000,000 + 500,000) / 3,000,000 gives 0.5.
                        ulong localbytes = (ulong)wwwres.bytesDownloaded + curSize;
                        slider.value = (float)localbytes/totalSize;
                        yield return null;
                    }

                    if (wwwres.error != null)
                    {
                        UnityEngine.Debug.LogWarning(wwwres.error);
                        ShowMsg("更新失败：" + wwwres.error, "Update failed: " + wwwres.error);
                    
                        sw.Close();
                        fs.Close();

                        failed = true;
                        yield break;
                    }
                    try
                    {
                        File.WriteAllBytes(localfile, SevenZipHelper.Unzip(wwwres.bytes));
                    }
                    catch (Exception)
                    {
                        UnityEngine.Debug.LogWarning(wwwres.error);
                        ShowMsg("更新失败：资源错误", "Update failed: Resource error");
                    
                        sw.Close();
                        fs.Close();

                        failed = true;
                        yield break;
                    }
					
                    // The MD5 is checked on the decompressed file against the value from the
                    // manifest. A mismatch stops the update, and the file is left in Patch.
                    var curfileMd5 = GlobalMethod.Md5file(localfile);
                    if (curfileMd5 != file.Value)
                    {
                        ShowMsg("更新失败：资源不匹配，请稍后再试", "Update failed: Resource mismatch, please try again later");
                        UnityEngine.Debug.LogError(string.Format("ResourceError：{0}   signMd5: {1}    calcMd5: {2}", file.Key, file.Value,curfileMd5));

                        sw.Close();
                        fs.Close();

                        failed = true;
                        yield break;
                    }
                    curSize += (ulong)wwwres.bytesDownloaded;
                }

                // When the key has a directory part, the script creates that directory under the
                // game folder before the move.
                string dir2 = Path.GetDirectoryName(file.Key).Replace(dataPath.Replace('/', '\\'), ".\\");
                if (!string.IsNullOrEmpty(dir2))
                {
                    sw.WriteLine("if not exist \"{0}\" (md \"{1}\")", dir2, dir2);
                }
                // Each file is moved from .\Patch\ to the same relative path under the folder
                // where the script runs, with slashes turned into backslashes.
                sw.WriteLine("move /y \"{0}\" \"{1}\"", ".\\Patch\\" + file.Key.Replace('/', '\\'), file.Key.Replace('/', '\\'));
            }

            // The new manifest is staged in Patch and moved by the script only after all the
            // files, so the local manifest changes last.
            var file_manifest = dataPath + @"Lyxl2_Data/StreamingAssets/info.manifest";

            string dir1 = Path.GetDirectoryName(file_manifest);
            if (!Directory.Exists(dir1))
            {
                Directory.CreateDirectory(dir1);
            }
            File.WriteAllText(file_manifest, contents);

            sw.WriteLine("move /y {0} {1}", ".\\Patch\\Lyxl2_Data\\StreamingAssets\\info.manifest",
                ".\\Lyxl2_Data\\StreamingAssets\\info.manifest");

            // After the moves, the script removes Patch, restarts the game and deletes itself
            // through %0.
            sw.WriteLine("rd /s /q .\\Patch\\");
            sw.WriteLine("start Lyxl2.exe");
            sw.WriteLine("del %0");

            sw.Close();
            fs.Close();

            ShowMsg("正在安装更新", "Installing update");
            slider.value = 1;

            // The script is started by its relative name, so it runs from the current working
            // directory that its relative paths assume. The game then quits so the wait loop can
            // finish.
            Process p = new Process();
            p.StartInfo.FileName = updatebat;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            Application.Quit();
        }
        else
        {
            ShowMsg("已经是最新版","Already the latest version");
            OnUpdateEnd();
        }
    }

    /// <summary>
    /// Silently imports TimeZones.reg with regedit. If the launch itself throws, the user is asked
    /// to fix the time zone and the error is logged.
    /// </summary>
    void RunRegTimeZones()
    {
        try
        {
            ShowMsg("正在尝试修复Windows系统时区", "Attempting to fix Windows system time zone");
            Process.Start("regedit.exe", "/s TimeZones.reg");
        }
        catch (Exception e)
        {
            ShowMsg("Windows系统时区设置错误，请修复", "Windows system time zone setting error, please fix");
            UnityEngine.Debug.LogError("RunRegTimeZones" + e.Message + "," + e.StackTrace);
        }
    }
}
