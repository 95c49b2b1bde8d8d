/*
 * Persists client settings and saved logins. Most settings are static properties whose getter
 * reads one key from a section of the INI file at iniPath through INIOperationClass, passing a
 * default that comes back when the key is absent, and whose setter writes the new text back at
 * once. Only a few keep the value in a static field after the first read. Flags are stored as "1"
 * or "0" and volumes as tenths. Logins live in PlayerPrefs: an "Account" entry lists the names,
 * and a "user:" entry per name holds the password, DES-encrypted by the nested StringEncryption
 * class.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System;
using System.Collections.Generic;

public class GamePrefs
{	
	/// <summary>
	/// Static DES helpers that turn text into Base64 ciphertext and back, plus MD5 digests written
	/// as hex. AddAccount uses EncryptDES when saving a password and GetAccountList uses DecryptDES
	/// when listing accounts.
	/// </summary>
	public class StringEncryption
	{
		/// <summary>
		/// Encrypts the UTF-8 bytes of encryptString with DES and returns the ciphertext as Base64.
		/// The key is the first 8 characters of encryptKey and the IV is the shared Keys array. If
		/// anything throws, for example Substring on a key shorter than 8 characters, the plain
		/// input is returned unchanged, so the result alone does not show whether encryption
		/// happened.
		/// </summary>
		public static string EncryptDES(string encryptString, string encryptKey)
		{
            try
            {
                // DES needs an 8-byte key, and 8 characters give 8 bytes only when every one of
                // them is a single byte in UTF-8.
                byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
                byte[] rgbIV = Keys; ;
                byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);

                DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream,
                dCSP.CreateEncryptor(rgbKey, rgbIV),
                CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock pads and writes the last partial block; without it the trailing
                // ciphertext bytes would be missing from mStream.
                cStream.FlushFinalBlock();
                cStream.Close();
                // ToArray still works on a MemoryStream after Close, so the ciphertext can be read
                // once the CryptoStream has closed it.
                return Convert.ToBase64String(mStream.ToArray());
            } catch
            {
                return encryptString;
            }
		}

        //密钥
        private static byte[] Keys = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
		//解密
		public static string DecryptDES(string decryptString, string decryptKey)
		{
            // Reverses EncryptDES: it decodes the Base64 input, decrypts it with the shared Keys
            // array as IV, and reads the plaintext as UTF-8. Here the whole of decryptKey is the
            // key, so that string must encode to exactly 8 bytes. Text that is not Base64, a wrong
            // key or bad padding throws, and the catch logs the message and returns the input
            // string itself.
            try
            {
                byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey);
				byte[] rgbIV = Keys;

				byte[] inputByteArray = Convert.FromBase64String(decryptString);

				DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
				MemoryStream mStream = new MemoryStream();
				CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
				// Here the padding is checked and stripped, so a wrong key or corrupted data
				// usually surfaces at this point as a CryptographicException.
				cStream.FlushFinalBlock();
				cStream.Close();
				return Encoding.UTF8.GetString(mStream.ToArray());
			}
            catch (System.Exception ex)
			{
                Debug.Log("catch " + ex.Message);
                return decryptString;
			}
		}	


		//MD5 32位加密
		public string GetMD5_32(string s, string _input_charset)
		{
			// Encodes s with the charset named by _input_charset and returns the 16-byte digest as
			// 32 lowercase hex characters. PadLeft keeps every byte at two digits, e.g. 0x0a
			// becomes "0a" rather than "a". An unknown charset name makes Encoding.GetEncoding
			// throw, and nothing here catches it. Unlike its neighbours this is an instance
			// method.
			MD5 md5 = new MD5CryptoServiceProvider();
			byte[] t = md5.ComputeHash(Encoding.GetEncoding(_input_charset).GetBytes(s));
			StringBuilder sb = new StringBuilder(32);
			for (int i = 0; i < t.Length; i++)
			{
				sb.Append(t[i].ToString("x").PadLeft(2, '0'));
			}
			return sb.ToString();
		}


		//MD5 16位加密
		public static string GetMd5_16(string ConvertString)
		{			
		    MD5 md5 = new MD5CryptoServiceProvider();
		    // BitConverter.ToString with offset 4 and count 8 formats digest bytes 4 to 11 as
		    // uppercase pairs joined by dashes, like "A1-B2-..". Removing the dashes leaves 16
		    // uppercase hex characters. Encoding.Default depends on the runtime and system, so the
		    // same text can hash differently on different machines.
		    string t2 = BitConverter.ToString(md5.ComputeHash(Encoding.Default.GetBytes(ConvertString)), 4, 8);
		    t2 = t2.Replace("-", "");
		    return t2;
		}

	}


    //region 配置文件路径
    public static string iniPath = GameEnvironment.GameRootPath + "setting.ini";

    /// <summary>
    /// Like most properties below, each get reads the file again and each set writes it at once,
    /// with no copy kept in memory. The literal is only the fallback returned while the key is
    /// absent.
    /// </summary>
    public static string ServerIP
    {
        get
        {
            return INIOperationClass.INIGetStringValue(iniPath, "Normal", "ServerIP", "192.168.1.6");
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Normal", "ServerIP", value);
        }
    }

    public static string ServerName
    {
        get
        {
            // An empty string comes back when no server name has been saved.
            return INIOperationClass.INIGetStringValue(iniPath, "Normal", "ServerName", "");
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Normal", "ServerName", value);
        }
    }

    //获取账户列表【下拉列表刷新用】
    public static void GetAccountList(ref Dictionary<string, string> accountList)
    {
        // Fills accountList with pairs of username and decrypted password. A missing or empty
        // "Account" value leaves the dictionary untouched. Dictionary.Add throws on a key that is
        // already present, so the caller's dictionary must not already hold these names and the
        // stored list must hold no duplicates. A name with no "user:" entry gets an empty
        // password.
        string accounts = PlayerPrefs.GetString("Account", "");
        if (accounts == "")
        {
            return;
        }
        // UpdateAccount writes a ';' before every name, so dropping the first character keeps
        // Split from producing an empty first name, e.g. ";a;b" becomes "a;b" and then ["a", "b"].
        accounts = accounts.Substring(1);
        string[] account = accounts.Split(';');
        foreach (string item in account)
        {
            StringEncryption.DecryptDES(PlayerPrefs.GetString("user:" +item, ""),
                "PLACEHLD");
            // Each password is decrypted with the same key AddAccount encrypts with; if decryption
            // fails, DecryptDES hands back the stored text as it is.
            accountList.Add(item,
                StringEncryption.DecryptDES(PlayerPrefs.GetString("user:" +
                                                                  item, ""),
                 "PLACEHLD"));

        }

    }

    //更新账户列表
    public static void UpdateAccount(List<string> usernameList)
    {
        // Rebuilds the whole name list from usernameList with a ';' before every name, e.g. ["a",
        // "b"] becomes ";a;b", the form GetAccountList expects. An empty list stores an empty
        // string. Names must not contain ';', or they would split apart on reading. The "user:"
        // password entries are left alone here.
        string name = "";
        foreach (string s in usernameList)
        {
            name += ";" + s;
        }
        PlayerPrefs.SetString("Account", name);
    }

    //添加账户
    public static void AddAccount(string username, string password)
    {
        // Stores the password under "user:" + username and overwrites any earlier entry for that
        // name. A non-empty password is DES-encrypted first; an empty one is stored as is. The
        // name is not added to the "Account" list here; UpdateAccount does that.
        string password1 = password;
        if(password != "")
            password1 = StringEncryption.EncryptDES(password, "PLACEHLD");
        PlayerPrefs.SetString("user:" +
                         username, password1);
    }

    //删除账户
    public static void DelAccount(string username)
    {
        // Removes only the stored password. The name stays in the "Account" list until
        // UpdateAccount rewrites it, and until then GetAccountList reports it with an empty
        // password.
        PlayerPrefs.DeleteKey("user:" + username);
    }

    #region 设置变量

    public static bool IsUseEnglish
    {
        get
        {
            string lan;
            // The OS language picks the default, which applies only while the INI key is absent:
            // "0" on Chinese, Simplified Chinese or Traditional Chinese systems and "1" on all
            // others. Once a value has been written, the system language no longer affects the
            // result.
            if (Application.systemLanguage == SystemLanguage.Chinese ||
                Application.systemLanguage == SystemLanguage.ChineseSimplified ||
                Application.systemLanguage == SystemLanguage.ChineseTraditional
                )
                lan = "0";
            else
                lan = "1";
            return INIOperationClass.INIGetStringValue(iniPath, "Normal", "IsUseEnglish",
                                                          lan) == "1";
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Normal", "IsUseEnglish", value ? "1" : "0");
        }
    }

    public static bool IsUseTraditional
    {
        get
        {
            string lan = null;
            // Defaults to true only on a Traditional Chinese system; a stored value always takes
            // precedence over this default.
            if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
                lan = "1";
            else
                lan = "0";
            return INIOperationClass.INIGetStringValue(iniPath, "Normal", "IsUseTraditional",
                                                          lan) == "1";
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Normal", "IsUseTraditional", value ? "1" : "0");
        }
    }

    public static bool GraphicsEnable
    {
        get
        {
            // Boolean settings compare the stored text with "1", so any other text, such as
            // "true", a blank or a mistyped value, reads as false. Setters write only "1" or "0".
            if (INIOperationClass.INIGetStringValue(iniPath, "Graphics", "GraphicsEnable", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Graphics", "GraphicsEnable", value ? "1" : "0");
        }
    }

    public static bool IsFarCamera
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Graphics", "IsFarCamera", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Graphics", "IsFarCamera", value ? "1" : "0");
        }
    }

    public static bool GestureEnable
    {
        get
        {
            // This flag is kept in section TTS under the key TTSEnable and defaults to on.
            if (INIOperationClass.INIGetStringValue(iniPath, "TTS", "TTSEnable", "1") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "TTS", "TTSEnable", value ? "1" : "0");
        }
    }

    /// <summary>
    /// Cache for ProxyIP, where null means the value has not been read yet. After the first get the
    /// file is no longer consulted, even if the stored value was empty, so later changes to the INI
    /// file are not seen through this property. The setter updates the cache and the file together.
    /// </summary>
    static string proxyIP = null;
    public static string ProxyIP
    {
        get
        {
            if (proxyIP == null)
                proxyIP = INIOperationClass.INIGetStringValue(iniPath, "Function", "ProxyIP", "");
            return proxyIP;
        }

        set
        {
            proxyIP = value;
            INIOperationClass.INIWriteValue(iniPath, "Function", "ProxyIP", value);
        }
    }

    public static bool IsUseWebProxy
    {
        get
        {
            // The getter returns false without reading the file, while the setter still records
            // the choice under Normal/IsUseWebProxy.
            return false;
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Normal", "IsUseWebProxy", value ? "1" : "0");
        }
    }

    public static float MusicVolume
    {
        get
        {
            // Stored in tenths: the setter writes value * 10 and the getter scales back by 0.1. A
            // missing key therefore gives 2 * 0.1 = 0.2, and setting 0.75 writes 7.5. Parse and
            // ToString both use the current culture. float.Parse throws on text it cannot read,
            // such as an empty entry, and nothing here catches that.
            return (float.Parse(INIOperationClass.INIGetStringValue(iniPath, "Audio", "MusicVolume", "2"))) * 0.1f;
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Audio", "MusicVolume", (value * 10).ToString());
        }
    }

    public static float SoundVolume
    {
        get
        {
            // Same tenths scaling as MusicVolume; a missing key gives 0.7.
            return (float.Parse(INIOperationClass.INIGetStringValue(iniPath, "Audio", "SoundVolume", "7"))) * 0.1f;
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Audio", "SoundVolume", (value * 10).ToString());
        }
    }

    public static float VoiceVolume
    {
        get
        {
            // Same tenths scaling; a missing key gives 0.8.
            return (float.Parse(INIOperationClass.INIGetStringValue(iniPath, "Audio", "VoiceVolume", "8"))) * 0.1f;
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Audio", "VoiceVolume", (value * 10).ToString());
        }
    }

    public static float VoiceMsgVolume
    {
        get
        {
            // Same tenths scaling; a missing key gives 0.5.
            return (float.Parse(INIOperationClass.INIGetStringValue(iniPath, "Audio", "VoiceMsgVolume", "5"))) * 0.1f;
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Audio", "VoiceMsgVolume", (value * 10).ToString());
        }
    }

    public static int AudioMode
    {
        get
        {
            // Stored as integer text with default 1; int.Parse throws if the entry is not a whole
            // number.
            return int.Parse(INIOperationClass.INIGetStringValue(iniPath, "Audio", "AudioMode", "1"));
        }
        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Audio", "AudioMode", value.ToString());
        }
    }

    public static bool UseHighQualityVoice
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Audio", "UseHighQualityVoice", "1") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Audio", "UseHighQualityVoice", value ? "1" : "0");
        }
    }
    public static bool CustomBgm
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Audio", "CustomBgm", "1") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Audio", "CustomBgm", value ? "1" : "0");
        }
    }


    public static bool MuteAllSound
    {
        get
        {
            return INIOperationClass.INIGetStringValue(iniPath, "Audio", "MuteAllSound", "0") == "1";
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Audio", "MuteAllSound", value ? "1" : "0");
        }
    }

    /// <summary>
    /// Null until the first get. After that, get returns this cached value and set updates it
    /// before writing the file, as with proxyIP.
    /// </summary>
    static bool? muteWhenInactive;
    public static bool MuteWhenInactive
    {
        get
        {
            if (!muteWhenInactive.HasValue)
                muteWhenInactive = INIOperationClass.INIGetStringValue(iniPath, "Audio", "MuteWhenInactive", "0") == "1";
            return muteWhenInactive.Value;
        }

        set
        {
            muteWhenInactive = value;
            INIOperationClass.INIWriteValue(iniPath, "Audio", "MuteWhenInactive", value ? "1" : "0");
        }
    }

    static bool? volumeDownWhenInactive;
    /// <summary>
    /// Cached the same way as MuteWhenInactive, with false as the default when the key is missing.
    /// </summary>
    public static bool VolumeDownWhenInactive
    {
        get
        {
            if (!volumeDownWhenInactive.HasValue)
                volumeDownWhenInactive = INIOperationClass.INIGetStringValue(iniPath, "Audio", "VolumeDownWhenInactive", "0") == "1";
            return volumeDownWhenInactive.Value;
        }

        set
        {
            volumeDownWhenInactive = value;
            INIOperationClass.INIWriteValue(iniPath, "Audio", "VolumeDownWhenInactive", value ? "1" : "0");
        }
    }

    //跟随宠物
    public static bool IsPetFollow
    {
        get
        {
            return INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsPetFollow", "0") == "1";
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsPetFollow", value ? "1" : "0");
        }
    }

    //播报坐标
    public static bool IsSpeakPos
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsSpeakPos", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsSpeakPos", value ? "1" : "0");
        }
    }


    //播报地区
    public static bool IsSpeakRegion
    {
        get
        {
            return INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsSpeakRegion", "1") == "1";
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsSpeakRegion", value ? "1" : "0");
        }
    }
    //播报方向
    public static bool IsSpeakDir
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsSpeakDir", "1") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsSpeakDir", value ? "1" : "0");
        }
    }
    //播报前方
    public static bool IsSpeakForward
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsSpeakForward", "1") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsSpeakForward", value ? "1" : "0");
        }
    }

    //隐藏玩家
    static int isHidePlayer = isHidePlayerSave;
    /// <summary>
    /// Backing store for IsHidePlayer under Graphics/IsHidePlayer. The static initializer of
    /// isHidePlayer above reads it once, and the IsHidePlayer setter writes it. Static initializers
    /// run in declaration order, so iniPath must stay declared above that field; otherwise this
    /// read would get a null path. Stored text that int.Parse rejects fails class initialization,
    /// surfacing as a TypeInitializationException on first use of GamePrefs.
    /// </summary>
    private static int isHidePlayerSave
    {
        get
        {
            return int.Parse(INIOperationClass.INIGetStringValue(iniPath, "Graphics", "IsHidePlayer", "0"));
        }
        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Graphics", "IsHidePlayer", value.ToString());
        }
    }


    public static bool isDetailTts
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsDetail", "1") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsDetail", value ? "1" : "0");
        }
    }

    public static bool isBattleDamageTts
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsBattleDamage", "1") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsBattleDamage", value ? "1" : "0");
        }
    }

    public static int IsHidePlayer
    {
        get
        {
            // Returns the copy taken at class initialization or at the last set, without rereading
            // the file; the setter updates that copy and then the file.
            return isHidePlayer;
        }

        set
        {
            isHidePlayer = value;

            isHidePlayerSave = value;
        }
    }

    //锁定方向
    public static bool IsLockDir
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Normal", "IsLockDir", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Normal", "IsLockDir", value ? "1" : "0");
        }
    }

    //只前进不后退
    public static bool IsOnlyMoveForward
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Normal", "IsOnlyMoveForward", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Normal", "IsOnlyMoveForward", value ? "1" : "0");
        }
    }

    //播报时间
    public static bool IsSpeakTime
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Normal", "IsSpeakTime", "1") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Normal", "IsSpeakTime", value ? "1" : "0");
        }
    }

    //自动挂机时语音提示
    public static bool IsAutoSpeak
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Normal", "IsAutoSpeak", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Normal", "IsAutoSpeak", value ? "1" : "0");
        }
    }

    //多目标音效
    public static bool IsMultiTargetSound
    {
        get
        {
            return INIOperationClass.INIGetStringValue(iniPath, "Normal", "IsMultiTargetSound", "0") == "1";
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Normal", "IsMultiTargetSound", value ? "1" : "0");
        }
    }
    public static bool IsShowRealName
    {
        get
        {
            return INIOperationClass.INIGetStringValue(iniPath, "Normal", "IsShowRealName", "1") == "1";
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Normal", "IsShowRealName", value ? "1" : "0");
        }
    }

    public static bool IsShowBuffDes
    {
        get
        {
            return INIOperationClass.INIGetStringValue(iniPath, "Normal", "IsShowBuffDes", "1") == "1";
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Normal", "IsShowBuffDes", value ? "1" : "0");
        }
    }
    public static bool IsFullScreen
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Graphics", "IsFullScreen", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Graphics", "IsFullScreen", value ? "1" : "0");
        }
    }

    public static int Quality
    {
        get
        {
            // A missing key gives quality 2; an entry that is not an integer makes the getter
            // throw.
            return int.Parse(INIOperationClass.INIGetStringValue(iniPath, "Graphics", "Quality", "2"));
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Graphics", "Quality", value.ToString());
        }
    }

    public static int Resolution
    {
        get
        {
            // A missing key gives 1; parsing works as for Quality.
            return int.Parse(INIOperationClass.INIGetStringValue(iniPath, "Graphics", "Resolution", "1"));

        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Graphics", "Resolution", value.ToString());
        }
    }

    //地图语音
    public static bool IsMapTips
    {
        get
        {
            // The Tips, Speak and Play groups below each hold one flag per chat channel. Defaults
            // differ from key to key, so check the literal before assuming a channel starts on or
            // off.
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsMapTips", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsMapTips", value ? "1" : "0");
        }
    }

    //队伍语音
    public static bool IsTeamTips
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsTeamTips", "1") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsTeamTips", value ? "1" : "0");
        }
    }
    //帮派语音
    public static bool IsFactionTips
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsFactionTips", "1") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsFactionTips", value ? "1" : "0");
        }
    }

    //世界语音
    public static bool IsWorldTips
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsWorldTips", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsWorldTips", value ? "1" : "0");
        }
    }

    //密聊语音
    public static bool IsPrivateSpeak
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsPrivateSpeak", "1") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsPrivateSpeak", value ? "1" : "0");
        }
    }
    //附近语音
    public static bool IsMapSpeak
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsMapSpeak", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsMapSpeak", value ? "1" : "0");
        }
    }
    //队伍语音
    public static bool IsTeamSpeak
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsTeamSpeak", "1") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsTeamSpeak", value ? "1" : "0");
        }
    }
    //帮派语音
    public static bool IsFactionSpeak
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsFactionSpeak", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsFactionSpeak", value ? "1" : "0");
        }
    }
    //世界语音
    public static bool IsWorldSpeak
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsWorldSpeak", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsWorldSpeak", value ? "1" : "0");
        }
    }

    //密聊播放
    public static bool IsPrivatePlay
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsPrivatePlay", "1") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsPrivatePlay", value ? "1" : "0");
        }
    }
    //附近播放
    public static bool IsMapPlay
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsMapPlay", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsMapPlay", value ? "1" : "0");
        }
    }
    //队伍播放
    public static bool IsTeamPlay
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsTeamPlay", "1") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsTeamPlay", value ? "1" : "0");
        }
    }
    //帮派播放
    public static bool IsFactionPlay
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsFactionPlay", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsFactionPlay", value ? "1" : "0");
        }
    }
    //世界播放
    public static bool IsWorldPlay
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsWorldPlay", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsWorldPlay", value ? "1" : "0");
        }
    }
    public static bool IsSubMsgCount
    {
        get
        {
            return INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsSubMsgCount", "0") == "1";
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsSubMsgCount", value ? "1" : "0");
        }
    }

    /// <summary>
    /// Cached like muteWhenInactive, except that a missing key gives true.
    /// </summary>
    static bool? textReplacement;
    public static bool TextReplacement
    {
        get
        {
            if (!textReplacement.HasValue)
                textReplacement = INIOperationClass.INIGetStringValue(iniPath, "Audio", "TextReplacement", "1") == "1";
            return textReplacement.Value;
        }

        set
        {
            textReplacement = value;
            INIOperationClass.INIWriteValue(iniPath, "Audio", "TextReplacement", value ? "1" : "0");
        }
    }

    public static bool IsTouchTts
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "TTS", "IsTouchTts", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "TTS", "IsTouchTts", value ? "1" : "0");
        }
    }

    public static float TouchTime
    {
        get
        {
            // Stored as the float itself, without the tenths scaling of the volumes. The 0.5
            // default is formatted with the current culture, the same culture float.Parse reads it
            // back with.
            return (float.Parse(INIOperationClass.INIGetStringValue(iniPath, "TTS", "TouchTime", (0.5f).ToString())));
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "TTS", "TouchTime", value.ToString());
        }
    }

    public static bool isBanMountEffect
    {
        get
        {
            if (INIOperationClass.INIGetStringValue(iniPath, "Msg", "isBanMountEffect", "0") != "1")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "isBanMountEffect", value ? "1" : "0");
        }
    }
    public static bool IsTeamApplyAsk
    {
        get
        {
            return INIOperationClass.INIGetStringValue(iniPath, "Msg", "IsTeamApplyAsk", "0") == "1";
        }

        set
        {
            INIOperationClass.INIWriteValue(iniPath, "Msg", "IsTeamApplyAsk", value ? "1" : "0");
        }
    }

    /// <summary>
    /// Filled on first use with ten messages from keys QuickSend0 to QuickSend9 in section Msg,
    /// each defaulting to "hello".
    /// </summary>
    static string[] quickSendArray;
    /// <summary>
    /// Returns the cached array itself, so a caller that changes an element changes the cache but
    /// not the file; only SetQuikSend writes through.
    /// </summary>
    public static string[] GetQuickSend()
    {
        if (quickSendArray == null)
        {
            quickSendArray = new string[10];
            for (int i = 0; i < quickSendArray.Length; i++)
                quickSendArray[i] = INIOperationClass.INIGetStringValue(iniPath, "Msg", "QuickSend" + i, "hello");
        }
        return quickSendArray;
    }

    public static void SetQuikSend(byte index, string value)
    {
        // Loads the cache first so that quickSendArray is not null when indexed below.
        GetQuickSend();
        // byte rules out negative values, so slots 0 to 9 are the only ones accepted, and larger
        // indexes are ignored without error.
        if (index >= quickSendArray.Length)
            return;
        quickSendArray[index] = value;
        INIOperationClass.INIWriteValue(iniPath, "Msg", "QuickSend" + index, value);
    }

    #endregion
}
