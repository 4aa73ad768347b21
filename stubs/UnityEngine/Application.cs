// Stand-in for Unity's engine (not rebuilt): Application, platform facts, Debug, inspector attributes.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// Always Android in this stub, whatever machine runs it, unlike Unity, which reports the
        /// platform the player runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage { get { return EngineHost.Language; } }
        public static string identifier { get { return "com.example.game"; } }
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath { get; internal set; } = ".";

        internal static void ResetState(string dataDir)
        {
            persistentDataPath = dataDir; loadedLevel = -1; loadedLevelName = ""; targetFrameRate = -1;
        }

        public static void LoadLevel(int index) { EngineHost.RequestLoad(null, index, null); }
        public static void LoadLevel(string name) { EngineHost.RequestLoad(name, -1, null); }
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            if (!EngineHost.SceneExists(levelName)) { EngineHost.RequestLoad(levelName, -1, null); return null; }
            var op = new AsyncOperation();
            EngineHost.RequestLoad(levelName, -1, op);
            return op;
        }
        public static void OpenURL(string url) { EngineHost.Print("OpenURL " + url); }
        public static void Quit()
        {
            if (EngineHost.QuitRequested) return;
            EngineHost.Print("Application.Quit");
            EngineHost.QuitRequested = true;
            EngineHost.SendApplicationQuit();
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "0123456789abcdef"; } }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.Print(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Goes through Log, so an error prints exactly like a plain message, unlike Unity, which
        /// records it as an error entry.
        /// </summary>
        public static void LogError(object message) { Log(message); }
    }

    public class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    public class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
}
