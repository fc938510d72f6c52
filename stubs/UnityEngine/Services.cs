// Stand-in for Unity's static services (Time, Debug, PlayerPrefs, Resources, Input, Handheld,
// Gizmos, Application) and the attributes, enums and small types that the scripts use. The
// device and the editor are not rebuilt: vibration, gizmos and quitting print a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;

        /// <summary>Game time, scaled by timeScale.</summary>
        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, string> s_Values = new Dictionary<string, string>();

        public static bool HasKey(string key)
        {
            return s_Values.ContainsKey(key);
        }

        public static void SetString(string key, string value)
        {
            s_Values[key] = value;
        }

        public static string GetString(string key)
        {
            string value;
            return s_Values.TryGetValue(key, out value) ? value : "";
        }

        /// <summary>Writes the file that the host named with Engine.UsePrefsFile, if any.</summary>
        public static void Save()
        {
            if (Engine.s_PrefsFile != null)
                File.WriteAllLines(Engine.s_PrefsFile, s_Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public class TextAsset : Object
    {
        string m_Text = "";

        internal TextAsset(string text)
        {
            m_Text = text;
        }

        public string text { get { return m_Text; } }
    }

    public static class Resources
    {
        /// <summary>A prefab that the host registered under the path, or the text of
        /// Resources/PATH.xml beside the program.</summary>
        public static Object Load(string path)
        {
            Object asset;
            if (Engine.s_Resources.TryGetValue(path, out asset))
                return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            if (!File.Exists(file))
                return null;
            TextAsset text = new TextAsset(File.ReadAllText(file));
            text.name = Path.GetFileName(path);
            return text;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class Input
    {
        /// <summary>Set by the host: the phone's tilt.</summary>
        public static Vector3 acceleration { get; set; }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("Vibrate");
        }
    }

    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius)
        {
            Console.WriteLine("Gizmo: sphere at " + center + " radius " + radius);
        }
    }

    public static class Application
    {
        /// <summary>Saves the prefs and tells the host to stop.</summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public class ControllerColliderHit
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    /// <summary>Default plays a clip once.</summary>
    public enum WrapMode
    {
        Default,
        Loop
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Below = 4
    }

    public enum Space
    {
        World
    }
}
