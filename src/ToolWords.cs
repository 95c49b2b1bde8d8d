/*
 * Converts Chinese text one character at a time by table lookup. Each char in the CJK Unified
 * Ideographs range 0x4E00 to 0x9FA5 is replaced by the entry at its offset from 0x4E00 in the
 * Traditional or Simplified table.
 */
using System.Text;

/// <summary>
/// 工具方法存储
/// </summary>
public partial class ToolWords
{
    /// <summary>
    /// 转为繁体中文
    /// </summary>
    /// <returns>The traditional chinese.</returns>
    public static string ToTraditionalChinese(string text)
    {
        StringBuilder sb = new StringBuilder(text);

        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            // Characters outside the range, such as ASCII, punctuation and surrogate halves, pass
            // through unchanged. The table needs 0x9FA5 - 0x4E00 + 1 = 20902 entries for every
            // lookup to stay in bounds.
            if (ch >= 0x4E00 && ch <= 0x9FA5)
            {
                char tempChar = Traditional[ch - 0x4e00];
                if (tempChar != ch)
                {
                    sb[i] = tempChar;
                }
            }

        }
        return sb.ToString();
    }

    /// <summary>
    /// 转为简体中文
    /// </summary>
    /// <returns>The simplified chinese.</returns>
    public static string ToSimplifiedChinese(string text)
    {
        StringBuilder sb = new StringBuilder(text);

        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (ch >= 0x4E00 && ch <= 0x9FA5)
            {
                // Same lookup as ToTraditionalChinese but against the Simplified table, so the
                // output always has the input's length.
                char tempChar = Simplified[ch - 0x4e00];
                if (tempChar != ch)
                {
                    sb[i] = tempChar;
                }
            }

        }
        return sb.ToString();
    }
}
