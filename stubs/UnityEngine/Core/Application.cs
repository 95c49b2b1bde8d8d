// Stand-in for UnityEngine.Application, RuntimePlatform, SystemLanguage and NetworkReachability
// (Unity engine): the paths the host sets, the platform (a Windows player), the system language,
// the log event, and Quit, which ends the host's frame loop.
using System;
using System.Globalization;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        WindowsPlayer = 2,
        Android = 11
    }

    public enum NetworkReachability
    {
        ReachableViaCarrierDataNetwork = 1
    }

    public enum SystemLanguage
    {
        Afrikaans = 0,
        Arabic = 1,
        Basque = 2,
        Belarusian = 3,
        Bulgarian = 4,
        Catalan = 5,
        Chinese = 6,
        Czech = 7,
        Danish = 8,
        Dutch = 9,
        English = 10,
        Estonian = 11,
        Finnish = 13,
        French = 14,
        German = 15,
        Greek = 16,
        Hebrew = 17,
        Hungarian = 18,
        Icelandic = 19,
        Indonesian = 20,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Latvian = 24,
        Lithuanian = 25,
        Norwegian = 26,
        Polish = 27,
        Portuguese = 28,
        Romanian = 29,
        Russian = 30,
        SerboCroatian = 31,
        Slovak = 32,
        Slovenian = 33,
        Spanish = 34,
        Swedish = 35,
        Thai = 36,
        Turkish = 37,
        Ukrainian = 38,
        Vietnamese = 39,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static bool cancelled;

        public static string dataPath { get; internal set; } = "";

        public static string streamingAssetsPath { get; internal set; } = "";

        public static string persistentDataPath { get; internal set; } = "";

        /// <summary>The game is a Windows client.</summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.WindowsPlayer; }
        }

        public static bool isMobilePlatform
        {
            get { return false; }
        }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>The language of the host's UI culture (Unknown for the invariant one).</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (culture.TwoLetterISOLanguageName == "zh")
                {
                    return culture.Name.Contains("TW") || culture.Name.Contains("HK") || culture.Name.Contains("Hant")
                        ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                }
                SystemLanguage language;
                string two = culture.TwoLetterISOLanguageName;
                return two != "iv" && Enum.TryParse(new CultureInfo(two).EnglishName, out language) ? language : SystemLanguage.Unknown;
            }
        }

        /// <summary>Raised for every Debug.Log* message.</summary>
        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        /// <summary>Asks to quit at the end of the frame; OnApplicationQuit may cancel it.</summary>
        public static void Quit()
        {
            Engine.RequestQuit();
        }

        /// <summary>Called from OnApplicationQuit to stay running.</summary>
        public static void CancelQuit()
        {
            cancelled = true;
        }

        /// <summary>No browser here: the address is logged.</summary>
        public static void OpenURL(string url)
        {
            Console.Error.WriteLine("OpenURL: " + url);
        }
    }
}
