using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Helpers shared by the screens and the network handlers: server text, text for speech, digests.
/// </summary>
public static class GlobalMethod
{
    /// <summary>
    /// Unity rich text tags: b, i, size, color, material and quad, opening or closing.
    /// </summary>
    private static readonly Regex richTextTag = new Regex(@"</?(b|i|size|color|material|quad)\b[^>]*>", RegexOptions.IgnoreCase);

    /// <summary>
    /// Localizes text the server sends in its language-neutral form: digits only are the id of a
    /// Language_JY text, "id|a,b" fills a and b into that text's {0} and {1}. Other text is
    /// returned as it is.
    /// </summary>
    public static string ParseServerString(string str)
    {
        int id;
        string[] args;
        if (!TrySplitServerString(str, out id, out args))
        {
            return str;
        }
        return ParseServerString(id, args);
    }

    /// <summary>
    /// The Language_JY text of languageID with param filled into its placeholders. Without a text
    /// for the id (for example an error code that has none) the parameters themselves are
    /// returned, joined by commas.
    /// </summary>
    public static string ParseServerString(int languageID, params string[] param)
    {
        string des = LanguageData.GetInstance.GetDes(languageID);
        if (string.IsNullOrEmpty(des))
        {
            return param == null ? string.Empty : string.Join(",", param);
        }
        if (param == null || param.Length == 0)
        {
            return des;
        }
        return string.Format(des, param);
    }

    /// <summary>
    /// True when text typed by the player can be sent as it is: text that reads as the server's
    /// encoded form (see ParseServerString) is refused, as it would be replaced on display.
    /// </summary>
    public static bool CheckStringWithServerString(string str)
    {
        int id;
        string[] args;
        return !TrySplitServerString(str, out id, out args);
    }

    private static bool TrySplitServerString(string str, out int id, out string[] args)
    {
        args = new string[0];
        id = 0;
        if (string.IsNullOrEmpty(str))
        {
            return false;
        }
        int bar = str.IndexOf('|');
        if (bar < 0)
        {
            return int.TryParse(str, out id);
        }
        if (bar == 0 || !int.TryParse(str.Substring(0, bar), out id))
        {
            return false;
        }
        args = str.Substring(bar + 1).Split(',');
        return true;
    }

    /// <summary>
    /// Removes Unity rich text tags, so a label's text can be spoken.
    /// </summary>
    public static string GetRichTextString(this string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }
        return richTextTag.Replace(str, string.Empty);
    }

    /// <summary>
    /// Replaces symbols that speech skips or misreads with words: line breaks become pauses, '+'
    /// "plus" and '~' "to". Rich text tags are left intact.
    /// </summary>
    public static string ReplaceSymbol(this string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return str;
        }
        bool english = PlatformAdaptManage.GetInstance.UseEnglish;
        return str.Replace("\r\n", "\n")
            .Replace("\n", english ? ", " : "，")
            .Replace("+", english ? " plus " : "加")
            .Replace("~", english ? " to " : "至");
    }

    /// <summary>
    /// Digest of a password or token as the server expects it: the MD5 of its UTF-8 text.
    /// </summary>
    public static string EncryptData(this string str)
    {
        return GetMD5WithString(str);
    }

    /// <summary>
    /// MD5 of the UTF-8 text as 32 lowercase hex digits.
    /// </summary>
    public static string GetMD5WithString(string str)
    {
        using (MD5 md5 = MD5.Create())
        {
            return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? string.Empty)));
        }
    }

    /// <summary>
    /// MD5 of a file's bytes as 32 lowercase hex digits, as the update list gives them.
    /// </summary>
    public static string Md5file(string path)
    {
        using (MD5 md5 = MD5.Create())
        using (FileStream fs = File.OpenRead(path))
        {
            return ToHex(md5.ComputeHash(fs));
        }
    }

    private static string ToHex(byte[] hash)
    {
        StringBuilder sb = new StringBuilder(hash.Length * 2);
        foreach (byte b in hash)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// The request-signing key from the login reply's Sign field, which carries it as Base64 of
    /// its UTF-8 text. A Sign that is not Base64 is used as it is.
    /// </summary>
    public static string GetDecryptSignKey(string sign)
    {
        if (string.IsNullOrEmpty(sign))
        {
            return string.Empty;
        }
        try
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(sign));
        }
        catch (FormatException)
        {
            return sign;
        }
    }

    /// <summary>
    /// Text the server sent as UTF-8, for display. The network reader already decodes UTF-8 into
    /// .NET's own strings, which every platform shows as they are.
    /// </summary>
    public static string PlatformUtf8ToSystem(string str)
    {
        return str;
    }

    /// <summary>
    /// Seconds left as "HH:mm:ss"; hours go past 24, so 90061 gives "25:01:01".
    /// </summary>
    public static string TransToLeftTimeFormatString2(uint seconds)
    {
        return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }

    /// <summary>
    /// InputField.onValidateInput for a positive whole number: digits only, no leading zero.
    /// Returns '\0' to drop the typed character.
    /// </summary>
    public static char ValidateInputPositiveInteger(string text, int charIndex, char addedChar)
    {
        if (addedChar < '0' || addedChar > '9')
        {
            return '\0';
        }
        if (addedChar == '0' && charIndex == 0)
        {
            return '\0';
        }
        return addedChar;
    }
}
