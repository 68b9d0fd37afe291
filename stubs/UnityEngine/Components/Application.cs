// Stand-in for Unity's Application (paths, platform, OpenURL), Screen, ScreenCapture, Cursor, SystemInfo, QualitySettings
// and HideFlags (engine not rebuilt): a desktop Linux player with a fixed 1920x1080 screen that shows nothing.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13,
        LinuxEditor = 16, WebGLPlayer = 17, PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32
    }

    [Flags]
    public enum HideFlags
    {
        None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
    }

    public static partial class Application
    {
        // GAME_DATA_DIR if set, else ~/.lacrosse-game; made when missing.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lacrosse-game");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        // The game's data folder: data/ beside the program.
        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "data"); } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isMobilePlatform { get { return false; } }
        public static string identifier { get { return "com.lacrosse.game"; } }
        /// <summary>
        /// identifier and version are fixed strings here; Unity reads them from the project's
        /// player settings.
        /// </summary>
        public static string version { get { return "1.0"; } }
        /// <summary>
        /// Only logs the URL; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static float dpi { get { return 96f; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; } = true;
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename) { Debug.Log("CaptureScreenshot: " + filename + " (nothing is drawn, no file written)"); }
        public static void CaptureScreenshot(string filename, int superSize) { CaptureScreenshot(filename); }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// The machine name here, so it is shared by every program on that computer; Unity gives a
        /// per-device identifier.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    public static class QualitySettings
    {
        static int s_Level;
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }
        public static int GetQualityLevel() { return s_Level; }
        public static void SetQualityLevel(int index) { s_Level = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = index; }
    }
}
