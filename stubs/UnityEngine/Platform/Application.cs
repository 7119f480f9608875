// Stand-in for Unity's Application (UnityEngine): fixed identity, settings the host can change, logs instead of quitting or opening links.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// The settings are static values the host may assign, and ResetState restores most of them
    /// when Engine.OnReset fires. productName, companyName, persistentDataPath and the log
    /// subscribers keep their values across resets.
    /// </summary>
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public const string DefaultIdentifier = "com.example.game";

        static string dataPath;

        static Application()
        {
            Engine.OnReset += ResetState;
        }

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Always true, unlike Unity, where it is false in the Editor outside Play mode.
        /// </summary>
        public static bool isPlaying => true;
        public static bool isEditor { get; set; }
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static string identifier { get; set; } = DefaultIdentifier;
        public static string bundleIdentifier => identifier;
        public static string version { get; set; } = "1.0";
        public static string productName { get; set; } = "Game";
        public static string companyName { get; set; } = "Example";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static bool isFocused { get; set; } = true;

        /// <summary>Folder for saved files: set by the host, else GAME_DATA_PATH, else a folder under the temp dir.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    string fromEnv = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                    dataPath = string.IsNullOrEmpty(fromEnv) ? Path.Combine(Path.GetTempPath(), "GameData") : fromEnv;
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
            set
            {
                dataPath = value;
                if (value != null)
                {
                    Directory.CreateDirectory(value);
                }
            }
        }

        /// <summary>
        /// The system temp folder itself, unlike Unity, which gives a folder for each application.
        /// </summary>
        public static string temporaryCachePath => Path.GetTempPath();

        /// <summary>Set when Quit was called; the host decides whether to stop.</summary>
        public static bool quitRequested { get; private set; }

        public static void Quit()
        {
            quitRequested = true;
            Console.WriteLine("[Application] Quit");
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[Application] OpenURL " + url);
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        static void ResetState()
        {
            isEditor = false;
            identifier = DefaultIdentifier;
            version = "1.0";
            platform = RuntimePlatform.Android;
            systemLanguage = SystemLanguage.English;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            backgroundLoadingPriority = ThreadPriority.Normal;
            targetFrameRate = -1;
            runInBackground = false;
            isFocused = true;
            quitRequested = false;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish,
        Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }
}
