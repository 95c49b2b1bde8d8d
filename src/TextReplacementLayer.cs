/*
 * Runs a panel that manages a localization.txt file of text-replacement rules: copying it to the
 * clipboard, resetting it to a default template, overwriting it with clipboard text, or appending
 * clipboard text to it. Every button first works on a fixed absolute path. Only when that
 * operation throws does it repeat the same steps on a copy under Application.persistentDataPath.
 * If the fixed path does not exist, the panel reports the file as missing and does not check the
 * second path. AddComponentTts builds the spoken menu over the same panel and buttons.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class TextReplacementLayer : GameBase {
    /// <summary>
    /// Fallback file path. It is set in Init because Application.persistentDataPath is only known
    /// at runtime and cannot be part of a const.
    /// </summary>
    private string localizationFile1;
    /// <summary>
    /// Primary file path. Each button checks this path first.
    /// </summary>
    private const string localizationFile = "/storage/emulated/0/Documents/Lyxl2/localization.txt";
    
    public override void Init() {
        // This must be assigned before any button is clicked, because every fallback branch reads
        // it when the click happens.
        localizationFile1 = Application.persistentDataPath + "/localization.txt";
        // Closing destroys the whole panel object, not just the button's parent.
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.AddListener(() => {
            Destroy(gameObject);
        });
        
        // Copy reads the entire file as one string and places it on the clipboard unchanged.
        transform.Find("Bg/CopyBtn").GetComponent<Button>().onClick.AddListener(() => {
            // A missing primary file goes straight to the "does not exist" message. The fallback
            // file is tried only through the catch below.
            if (File.Exists(localizationFile)) {
                try {
                    string text = File.ReadAllText(localizationFile);
                    PlatformAdaptManage.GetInstance.CopyToClipboard(text);
                    Msg("复制成功", "Copy successful");
                } catch {
                    if (File.Exists(localizationFile1)) {
                        try {
                            string text = File.ReadAllText(localizationFile1);
                            PlatformAdaptManage.GetInstance.CopyToClipboard(text);
                            Msg("复制成功", "Copy successful");
                        } catch {
                            Msg("读取localization.txt文件失败", "Failed to read localization.txt file");
                        }
                    } else {
                        Msg("localization.txt文件不存在", "localization.txt file does not exist");
                    }
                }
            } else {
                Msg("localization.txt文件不存在", "localization.txt file does not exist");
            }
        });
        
        // Clear does not leave the file empty. It overwrites the file with the built-in default
        // template.
        transform.Find("Bg/ClearBtn").GetComponent<Button>().onClick.AddListener(() => {
            // The work runs only in the confirm callback. The null argument is passed where a
            // second callback would go.
            CreateMakeSure("你确定要清空localization.txt文件内容吗？", () => {
                if (File.Exists(localizationFile)) {
                    try {
                        // The template is a block of lines starting with ';' that describe the a=b
                        // and a>b rule forms in both languages. After a blank line come a few
                        // ready-made '>' rules. Lines are separated by CRLF.
                        File.WriteAllText(localizationFile, ";此文件配置可以对游戏朗读内容进行自定义文本朗读替换翻译，每一行对应一条替换规则\r\n;a=b表示朗读a时将a替换为b，可使用{参数名称}的形式来作为可变参数，两个参数之间至少需要间隔一个字符，例如：“{方位}米{名称}=注意！{名称}出现在{方位}米处”，那么在朗读“北10米世界首领”时就会变成“注意！世界首领出现在北10米处”\r\n;a>b表示将含有a的文本中的a替换为b，例如：“玉虚山>大宝剑”，那么在朗读“敌1玉虚山”时就会变成“敌1大宝剑”\r\n;以下是可能导致某些语音库崩溃的文本，已进行替换\r\n;This file configuration can perform custom text reading replacement translation for game reading content, and each line corresponds to a replacement rule.\r\n;A=B means that A is replaced with B when reading A. You can use the form of {parameter name} as a variable parameter. At least one character is required between the two parameters. For example, \"{dir} {dis} meters {name}=be careful! {name} appears at {dir} away {dis} meters\". Then, when reading \"North 10 meters Boss\", it will become \"be careful! Boss appears at North away 10 meters\".\r\n;A>B means that A in the text containing A is replaced with B. For example, \"Yuxushan>Big sword\". Then, when reading \"Enemy 1 Yuxushan\", it will become \"Enemy 1 Big sword\".\r\n;The following are the texts that may lead to the crash of some Speech library, they have been replaced.\r\n\r\ntzsche>tzsch e\r\n~>…\r\nedhesday>e dhesday\r\n]> ]\r\n］> ］");
                        Msg("清空成功", "Cleared successfully");
                    } catch {
                        if (File.Exists(localizationFile1)) {
                            try {
                                // This string is identical to the one written to the primary path,
                                // so any edit must be made to both.
                                File.WriteAllText(localizationFile1, ";此文件配置可以对游戏朗读内容进行自定义文本朗读替换翻译，每一行对应一条替换规则\r\n;a=b表示朗读a时将a替换为b，可使用{参数名称}的形式来作为可变参数，两个参数之间至少需要间隔一个字符，例如：“{方位}米{名称}=注意！{名称}出现在{方位}米处”，那么在朗读“北10米世界首领”时就会变成“注意！世界首领出现在北10米处”\r\n;a>b表示将含有a的文本中的a替换为b，例如：“玉虚山>大宝剑”，那么在朗读“敌1玉虚山”时就会变成“敌1大宝剑”\r\n;以下是可能导致某些语音库崩溃的文本，已进行替换\r\n;This file configuration can perform custom text reading replacement translation for game reading content, and each line corresponds to a replacement rule.\r\n;A=B means that A is replaced with B when reading A. You can use the form of {parameter name} as a variable parameter. At least one character is required between the two parameters. For example, \"{dir} {dis} meters {name}=be careful! {name} appears at {dir} away {dis} meters\". Then, when reading \"North 10 meters Boss\", it will become \"be careful! Boss appears at North away 10 meters\".\r\n;A>B means that A in the text containing A is replaced with B. For example, \"Yuxushan>Big sword\". Then, when reading \"Enemy 1 Yuxushan\", it will become \"Enemy 1 Big sword\".\r\n;The following are the texts that may lead to the crash of some Speech library, they have been replaced.\r\n\r\ntzsche>tzsch e\r\n~>…\r\nedhesday>e dhesday\r\n]> ]\r\n］> ］");
                                Msg("清空成功", "Cleared successfully");
                            } catch {
                                Msg("读取localization.txt文件失败", "Failed to read localization.txt file");
                            }
                        } else {
                            Msg("localization.txt文件不存在", "localization.txt file does not exist");
                        }
                    }
                } else {
                    Msg("localization.txt文件不存在", "localization.txt file does not exist");
                }
            }, null, "Are you sure you want to clear the contents of the localization.txt file?");
        });
        // Write replaces the whole file with the clipboard text. Nothing from the old content is
        // kept.
        transform.Find("Bg/WriteBtn").GetComponent<Button>().onClick.AddListener(() => {
            CreateMakeSure("你确定要将剪切板内容写入localization.txt文件吗？", () => {
                if (File.Exists(localizationFile)) {
                    try {
                        // The clipboard is read inside the try, so a clipboard failure also sends
                        // control to the fallback file.
                        string text = PlatformAdaptManage.GetInstance.getTextFromClipboard();
                        File.WriteAllText(localizationFile, text);
                        Msg("写入成功，重启游戏后生效", "Write successful. It will take effect after restarting the game");
                    } catch {
                        if (File.Exists(localizationFile1)) {
                            try {
                                string text = PlatformAdaptManage.GetInstance.getTextFromClipboard();
                                File.WriteAllText(localizationFile1, text);
                                Msg("写入成功，重启游戏后生效", "Write successful. It will take effect after restarting the game");
                            } catch {
                                Msg("读取localization.txt文件失败", "Failed to read localization.txt file");
                            }
                        } else {
                            Msg("localization.txt文件不存在", "localization.txt file does not exist");
                        }
                    }
                } else {
                    Msg("localization.txt文件不存在", "localization.txt file does not exist");
                }
            }, null, "Are you sure you want to write the clipboard content to the localization.txt file?");
        });
        // Append reads the existing content, adds the clipboard text after it, and writes the
        // result back.
        transform.Find("Bg/AppendBtn").GetComponent<Button>().onClick.AddListener(() => {
            CreateMakeSure("你确定要将剪切板内容追加写入localization.txt文件吗", () => {
                if (File.Exists(localizationFile)) {
                    try {
                        string text = File.ReadAllText(localizationFile);
                        // The char '\n' plus a string yields a string, so a file holding "a>b" and
                        // a clipboard holding "c>d" become "a>b\nc>d". Only LF is inserted, even
                        // though the template uses CRLF.
                        text += '\n' + PlatformAdaptManage.GetInstance.getTextFromClipboard();
                        File.WriteAllText(localizationFile, text);
                        Msg("追加写入成功，重启游戏后生效", "Append write successful. It will take effect after restarting the game");
                    } catch {
                        if (File.Exists(localizationFile1)) {
                            try {
                                string text = File.ReadAllText(localizationFile1);
                                text += '\n' + PlatformAdaptManage.GetInstance.getTextFromClipboard();
                                File.WriteAllText(localizationFile1, text);
                                Msg("追加写入成功，重启游戏后生效", "Append write successful. It will take effect after restarting the game");
                            } catch {
                                Msg("读取localization.txt文件失败", "Failed to read localization.txt file");
                            }
                        } else {
                            Msg("localization.txt文件不存在", "localization.txt file does not exist");
                        }
                    }
                } else {
                    Msg("localization.txt文件不存在", "localization.txt file does not exist");
                }
            }, null, "Are you sure you want to append the clipboard content to the localization.txt file?");
        });
    }

    /// <summary>
    /// Builds the spoken menu: an instructions group holding three text entries, followed by one
    /// entry for each file-action button.
    /// </summary>
    public override void AddComponentTts() {
        // 初始化介绍
        int infoControl;
        {
            // The returned id is the parent for the three instruction entries below, which are
            // anchored to the TextBg object.
            infoControl = CreateMainMenuElement("文本替换说明", "Text Replacement Instructions", GesturesActionType.AT_SOUNDTEXT,
                null, ScreenArea.Screen_PartI,
                null, transform.Find("Bg/TextBg"));
            // The label text is read once, at menu-build time. Later changes to the Text component
            // do not reach the spoken entry.
            string s = this.transform.Find("Bg/Text1").GetComponent<Text>().text;
            CreateMenuElement(infoControl, s, "", GesturesActionType.AT_SOUNDTEXT,
                null, ScreenArea.Screen_PartI,
                null, transform.Find("Bg/Text1"));
            s = this.transform.Find("Bg/Text2").GetComponent<Text>().text;
            CreateMenuElement(infoControl, s, "", GesturesActionType.AT_SOUNDTEXT,
                null, ScreenArea.Screen_PartI,
                null, transform.Find("Bg/Text2"));
            s = this.transform.Find("Bg/Text3").GetComponent<Text>().text;
            CreateMenuElement(infoControl, s, "", GesturesActionType.AT_SOUNDTEXT,
                null, ScreenArea.Screen_PartI,
                null, transform.Find("Bg/Text3"));
        }

        // Each action entry is linked to the matching Button component, the same one whose click
        // handler Init registered.
        CreateMainMenuElement("复制配置文件内容到剪切板", "Copy config file content to clipboard", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, this.transform.Find("Bg/CopyBtn").GetComponent<Button>());
        CreateMainMenuElement("清空配置文件内容", "Clear config file content", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, this.transform.Find("Bg/ClearBtn").GetComponent<Button>());
        CreateMainMenuElement("将剪切板内容写入到配置文件", "Write clipboard content to config file", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, this.transform.Find("Bg/WriteBtn").GetComponent<Button>());
        CreateMainMenuElement("将剪切板内容追加写入到配置文件", "Append clipboard content to config file", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, this.transform.Find("Bg/AppendBtn").GetComponent<Button>());
    }

}
