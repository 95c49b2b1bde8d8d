/*
 * Defines the data types shared by the login, chat and social screens. Aip reads an account and an
 * encrypted password from the command line and fills the login fields, showing a masked
 * placeholder. When the login is sent, GetPwdMd5 either decrypts that stored value or encrypts
 * what the user typed. PrivateChatData and ChatInfo are protobuf contracts for stored chat
 * history, and ChatInfo packs its message kind into one byte. The remaining classes are plain
 * holders for board pieces, history lines, table status, match ranks, roles, friends, friend
 * requests and blacklisted players.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using ProtoBuf;

///获取Aip认证账号密码，用于代常客请求预估价
public class Aip
{
    /// <summary>
    /// Holds the Base64 ciphertext from the third command-line argument. It stays empty until
    /// RecvAipCmdArg sees exactly three arguments, and GetPwdMd5 decrypts it when the mask is still
    /// in the password field.
    /// </summary>
    private static string strCmdArgPwdMd5Encrypted = "";//加密的密码 

    /// <summary>
    /// Mask written into the password field in place of the real password. GetPwdMd5 compares the
    /// field text against it to decide which path to take.
    /// </summary>
    const string str10Star = "**********";
    /// <summary>
    /// Its ASCII bytes are used as both the DES key and the IV in Decrypt.
    /// </summary>
    const string encryptKey = "KEY_HERE"; // Encryption key

    /// <summary>
    /// 账号密码认证，解析命令行参数，接收Aip账号密码
    /// </summary>
    /// <param name="username">登录账号输入框</param>
    /// <param name="password">密码输入框</param>
    internal static void RecvAipCmdArg(InputField username, InputField password)
    {
        // Element 0 is the executable path, so a length of exactly 3 means two user arguments. For
        // example, "app.exe user1 QUJD" sets the account to "user1", shows the mask and keeps
        // "QUJD". Any other count leaves both fields and the stored value untouched.
        string[] cmdarg = System.Environment.GetCommandLineArgs();
        if (3 == cmdarg.Length)
        {
            username.text = cmdarg[1];
            // The real password never reaches the UI; only the mask is shown.
            password.text = str10Star;
            strCmdArgPwdMd5Encrypted = cmdarg[2];
        }
    }

    /// <summary>
    /// 获取数据加密的密码
    /// </summary>
    /// <param name="strPwdPlain">明文密码</param>
    /// <returns>加密的密码</returns>
    internal static string GetPwdMd5(string strPwdPlain)
    {
        // Any input equal to the mask takes this branch, including ten asterisks typed by hand, so
        // the command-line value is decrypted instead.
        if (str10Star == strPwdPlain)
        {
            return Decrypt(strCmdArgPwdMd5Encrypted);
        }
        // When the user has typed a new password, it is passed to GlobalMethod.EncryptData rather
        // than decrypted.
        return GlobalMethod.EncryptData(strPwdPlain);
    }

    /// <summary>
    /// 解密
    /// </summary>
    private static string Decrypt(string str)
    {
        // Any exception, such as malformed Base64 or a padding error on the final block, makes the
        // method return an empty string instead of throwing.
        try
        {
            DESCryptoServiceProvider Des = new DESCryptoServiceProvider();
            byte[] inputByteArray;
            byte[] temp;

            temp = System.Text.Encoding.ASCII.GetBytes(encryptKey);
            inputByteArray = Convert.FromBase64String(str);
            MemoryStream ms = new MemoryStream();
            // The decryptor is placed on the write side, so the ciphertext written into cs leaves
            // as plaintext in ms.
            CryptoStream cs = new CryptoStream(ms, Des.CreateDecryptor(temp, temp), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // Flushing the final block decrypts the last block and strips its padding. Without
            // this call, ms would be missing the tail of the plaintext.
            cs.FlushFinalBlock();
            // The plaintext bytes are read as UTF-16 (Encoding.Unicode), so the encrypting side
            // must have used the same encoding.
            return Encoding.Unicode.GetString(ms.ToArray());
        }
        catch (Exception)
        {
            return "";
        }
    }

 


}




//聊天管理器
//数据管理器
[ProtoContract]
public class PrivateChatData
{
    /// <summary>
    /// Chat lists are keyed by an int, and each list holds ChatInfo entries in the order they were
    /// added.
    /// </summary>
    [ProtoMember(1)]
    public Dictionary<int, List<ChatInfo>> chatDict = new Dictionary<int, List<ChatInfo>>();
}

//聊天信息
[ProtoContract]
public class ChatInfo
{
    [ProtoMember(1)]
    public int senderId = 0;
    [ProtoMember(2)]
    public string senderName;
    /// <summary>
    /// Stored as written; dateTimeLocal shifts it for display.
    /// </summary>
    [ProtoMember(3)]
    public System.DateTime dateTime;
    [ProtoMember(4)]
    public string msg;
    [ProtoMember(5)]
    public ushort faceId = 0;
    /// <summary>
    /// Type codes 1 to 7 back the flag properties below. The default 0 matches none of them.
    /// </summary>
    [ProtoMember(6)]
    public byte type = 0;//语音、红包、属性、聊天红包
    [ProtoMember(7)]
    public bool privateIsSelf;
    /// <summary>
    /// Each flag getter is true only for its own code. Each setter writes its code into type
    /// regardless of the value assigned, so the last flag set wins.
    /// </summary>
    public bool bIsVoice {
        get {
            return type == 1;
        }
        set {
            type = 1;
        }
    }
    public bool bIsRedPaper {
        get {
            return type == 2;
        }
        set {
            type = 2;
        }
    }
    public bool bIsAttr {
        get {
            return type == 3;
        }
        set {
            type = 3;
        }
    }
    public bool bIsChatHongbao {
        get {
            return type == 4;
        }
        set {
            type = 4;
        }
    }
    public bool bIsTeam {
        get {
            return type == 5;
        }
        set {
            type = 5;
        }
    }
    public bool bIsHudong {
        get {
            return type == 6;
        }
        set {
            type = 6;
        }
    }
    public bool bIsBattle {
        get {
            return type == 7;
        }
        set {
            type = 7;
        }
    }
    public DateTime dateTimeLocal {
        get {
            // Adds the environment's UtcMinutes offset. For example, 02:00 stored with UtcMinutes
            // 480 reads back as 10:00.
            return dateTime.AddMinutes(GameEnvironment.GetInstance.UtcMinutes);
        }
    }
}

/// <summary>
/// Has no ProtoContract, so protobuf does not serialize it. It groups one sender's name, face and
/// chat list.
/// </summary>
public class PrivateChatInfo
{
    public int senderID;
    public string senderName;
    public ushort faceID;
    public List<ChatInfo> chatList;
}

/*数据设置模块*/
public class QiZiInfo
{
    public byte bIsFan, bIsBlack, cbXPos, cbYPos, cbColor, cbChess, cbChessID, kuangPosX, kuangPosY;
    /// <summary>
    /// Copies all nine byte values unchanged, with no range checks.
    /// </summary>
    public QiZiInfo(byte bIsFan, byte bIsBlack, byte cbXPos, byte cbYPos, byte cbColor, byte cbChess, byte cbChessID, byte kuangPosX, byte kuangPosY)
    {
        this.bIsFan = bIsFan;
        this.bIsBlack = bIsBlack;
        this.cbXPos = cbXPos;
        this.cbYPos = cbYPos;
        this.cbColor = cbColor;
        this.cbChess = cbChess;
        this.cbChessID = cbChessID;
        this.kuangPosX = kuangPosX;
        this.kuangPosY = kuangPosY;
    }
}

/// <summary>
/// Wraps a message with two flags behind read-write properties. Nothing here changes a value unless
/// a caller sets it.
/// </summary>
public class HistoryItem
{
    private string msg;
    private bool bIsRed;
    private bool bIsSelected;
    public HistoryItem(string msg, bool bIsRed, bool bIsSelected)
    {
        this.msg = msg;
        this.bIsRed = bIsRed;
        this.bIsSelected = bIsSelected;
    }

    public string Msg
    {
        get
        {
            return msg;
        }

        set
        {
            msg = value;
        }
    }

    public bool IsRed
    {
        get
        {
            return bIsRed;
        }

        set
        {
            bIsRed = value;
        }
    }

    public bool IsSelected
    {
        get
        {
            return bIsSelected;
        }

        set
        {
            bIsSelected = value;
        }
    }
}

public class tagTableStatus
{
    public byte bTableLock;
    public byte bPlayStatus;
    /// <summary>
    /// Raw bytes; nothing here decodes them into text.
    /// </summary>
    public byte[] szRuleTxt;
}

public class MatchRankInfoItem
{
    public bool bIsOnline;
    public int nRank;
    public ulong dwUserId;
    public ulong dwGold;
    public ulong dwExperience;
    public ulong dwMedal;
    public ulong dwTaskAward;
    public string szAccount;
    public string strFinalRound;
}

//角色管理 
public class RoleInfo
{
    public int roleId;
    public string name;
    public int modelId;
    public int level;
    public System.DateTime lastLoginTime;
    /// <summary>
    /// Internal, unlike the other fields, so only code in the same assembly can read or set it.
    /// </summary>
    internal System.DateTime dtCanDelRole;// 可删除角色时间
}
public class FriendItem
{
    public int userId;
    public string name;
    public ushort faceId;
    public uint isOnline;
    public System.DateTime addDateTime;
    public ushort level;
    public uint friendPoint;
    /// <summary>
    /// Unlike the applicant and blacklist types, this type stores its online state as uint rather
    /// than bool.
    /// </summary>
    public bool isAttention;//是否是关注对象 
}

public class FriendApplyItem
{
    public int userId;
    public string name;
    public ushort faceId;
    public bool isOnline;
    public System.DateTime addDateTime;
    public ushort level;
}

public class BlackPlayerItem
{
    public int userId;
    public string name;
    public ushort faceId;
    public bool isOnline;
    public System.DateTime addDateTime;
    public ushort level;
}
