// Stand-in for the Unity engine's services: Debug, PlayerPrefs (kept in memory), Application, Screen,
// Resources (text files beside the program), WWW.EscapeURL, the Android bridge and SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// A null message throws here, where Unity logs it as Null.
        /// </summary>
        public static void Log(object message) { Player.Say(message.ToString()); }
        public static void LogWarning(object message) { Player.Say("warning: " + message); }
        public static void LogError(object message) { Player.Say("error: " + message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values = new Dictionary<string, object>();

        static void Set(string key, object value) { values[key] = value; Player.Say("pref: " + key + " = " + value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
    }

    public enum SystemLanguage { English, Japanese }

    public static class Application
    {
        // The device's language, taken from this machine's.
        public static SystemLanguage systemLanguage =
            CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;

        public static void OpenURL(string url) { Player.Say("url: " + url); }
    }

    // A phone's screen: 480 x 800 pixels at 200 dpi.
    public static class Screen
    {
        public static int width { get { return 480; } }
        public static int height { get { return 800; } }
        public static float dpi { get { return 200; } }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Only text files load, as TextAsset; asking for another type throws on the cast,
            // where Unity gives null.
            return File.Exists(file) ? (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public class WWW
    {
        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }

    // The device bridge: a value set through a "setX" call is the one a "getX" call reads back.
    public class AndroidJavaObject
    {
        static Dictionary<string, object> device = new Dictionary<string, object>();
        readonly string class_name;

        public AndroidJavaObject(string className) { class_name = className; }

        public void CallStatic(string method, params object[] args)
        {
            // No Java runs: the first argument is stored under the method name less its first
            // three letters.
            device[class_name + "." + method.Substring(3)] = args[0];
            Player.Say("device: " + method + "(" + args[0] + ")");
        }

        public T CallStatic<T>(string method, params object[] args)
        {
            object v;
            return device.TryGetValue(class_name + "." + method.Substring(3), out v) ? (T)v : default(T);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string active, pending;

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        // The scene loads at the end of the frame, as in the engine.
        public static void LoadScene(string sceneName) { pending = sceneName; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            active = pending;
            pending = null;
            foreach (GameObject go in World.roots.Where(r => !r.ddol).ToList()) World.Destroy(go);
            SceneLoader.Build(active);
        }
    }
}
