using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Reads and writes an INI file of "[Section]" headers and "Key=Value" lines, as the settings file
/// setting.ini is kept. Section and key names match without regard to case; lines starting with
/// ';' or '#' are comments. Paths may use '\' separators, as Windows paths do.
/// </summary>
public static class INIOperationClass
{
    /// <summary>
    /// Returns the value of key in section, or defaultValue when the file, the section or the key
    /// is missing.
    /// </summary>
    public static string INIGetStringValue(string iniPath, string section, string key, string defaultValue)
    {
        List<string> lines = ReadLines(iniPath);
        int sectionLine = FindSection(lines, section);
        if (sectionLine < 0)
        {
            return defaultValue;
        }
        int keyLine = FindKey(lines, sectionLine, key);
        if (keyLine < 0)
        {
            return defaultValue;
        }
        string line = lines[keyLine];
        return line.Substring(line.IndexOf('=') + 1).Trim();
    }

    /// <summary>
    /// Sets key in section to value, adding the section or the key when missing and creating the
    /// file when it does not exist. Other lines are kept as they are.
    /// </summary>
    public static void INIWriteValue(string iniPath, string section, string key, string value)
    {
        List<string> lines = ReadLines(iniPath);
        string entry = key + "=" + value;
        int sectionLine = FindSection(lines, section);
        if (sectionLine < 0)
        {
            lines.Add("[" + section + "]");
            lines.Add(entry);
        }
        else
        {
            int keyLine = FindKey(lines, sectionLine, key);
            if (keyLine >= 0)
            {
                lines[keyLine] = entry;
            }
            else
            {
                // The new key goes after the section's last non-empty line.
                int end = SectionEnd(lines, sectionLine);
                while (end > sectionLine + 1 && lines[end - 1].Trim().Length == 0)
                {
                    end--;
                }
                lines.Insert(end, entry);
            }
        }
        string path = LocalPath(iniPath);
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }
        File.WriteAllLines(path, lines, Encoding.UTF8);
    }

    private static string LocalPath(string iniPath)
    {
        return iniPath.Replace('\\', Path.DirectorySeparatorChar);
    }

    private static List<string> ReadLines(string iniPath)
    {
        string path = LocalPath(iniPath);
        if (!File.Exists(path))
        {
            return new List<string>();
        }
        return new List<string>(File.ReadAllLines(path, Encoding.UTF8));
    }

    private static int FindSection(List<string> lines, string section)
    {
        for (int i = 0; i < lines.Count; i++)
        {
            string line = lines[i].Trim();
            if (line.StartsWith("[") && line.EndsWith("]")
                && string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Index of the line after the section's last line: the next section header or the file end.
    /// </summary>
    private static int SectionEnd(List<string> lines, int sectionLine)
    {
        int i = sectionLine + 1;
        while (i < lines.Count && !lines[i].TrimStart().StartsWith("["))
        {
            i++;
        }
        return i;
    }

    private static int FindKey(List<string> lines, int sectionLine, string key)
    {
        int end = SectionEnd(lines, sectionLine);
        for (int i = sectionLine + 1; i < end; i++)
        {
            string line = lines[i].TrimStart();
            int eq = line.IndexOf('=');
            if (eq <= 0 || line.StartsWith(";") || line.StartsWith("#"))
            {
                continue;
            }
            if (string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
            {
                return i;
            }
        }
        return -1;
    }
}
