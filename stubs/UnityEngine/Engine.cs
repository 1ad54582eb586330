// Stand-in for the small parts of the Unity engine that the game's scripts call: vectors,
// colours, the log, the application, random numbers, attributes, saved preferences and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Debug
    {
        /// <summary>Set by the host: a development build.</summary>
        public static bool isDebugBuild { get; set; }

        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Out.WriteLine("ERROR: " + message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Always false in this stub; Unity gives true inside the editor.
        /// </summary>
        public static bool isEditor
        {
            get { return false; }
        }

        /// <summary>Where PlayerPrefs are saved: UNITY_PERSISTENT_DATA_PATH, else a folder under the home.</summary>
        public static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "streetchallenge");
            }
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel
        {
            get { return System.Runtime.InteropServices.RuntimeInformation.OSArchitecture + " PC"; }
        }

        public static string deviceName
        {
            get { return Environment.MachineName; }
        }

        public static string operatingSystem
        {
            get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; }
        }
    }

    public static class Random
    {
        static readonly System.Random s_random = new System.Random();

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max)
        {
            return s_random.Next(min, max);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu path is dropped here; in Unity it lists the script under that path in the
        /// editor's Add Component menu.
        /// </summary>
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    /// <summary>Saved in PlayerPrefs.json under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (s_values == null)
                    s_values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                return s_values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            JsonElement value;
            return Values.TryGetValue(key, out value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            JsonElement value;
            return Values.TryGetValue(key, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Reads the files of the game's Resources folder, beside the game's assembly.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            // Directory.GetFiles throws when the folder is missing, where Unity's Resources.Load
            // gives null for an asset it can't find.
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(Path.Combine(folder, path)), Path.GetFileName(path) + ".*"))
            {
                // Only TextAsset loads here; any other T ends in null, while Unity loads other
                // asset types too.
                if (typeof(T) == typeof(TextAsset))
                    return (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
            }
            return null;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Here enum names are read as text and public properties are filled too; Unity's
        /// JsonUtility takes enums only as numbers and ignores properties.
        /// </summary>
        static readonly JsonSerializerOptions s_options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new System.Text.Json.Serialization.JsonStringEnumConverter() }
        };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, s_options);
        }
    }
}
