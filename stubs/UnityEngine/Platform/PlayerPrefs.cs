// Stand-in for Unity's PlayerPrefs (UnityEngine): values kept in PlayerPrefs.json under Application.persistentDataPath,
// written on Save, at the end of a frame that changed them, and when the world is reset (as on quitting).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Values load from the file on first use and stay cached until a reset drops them, so the next
    /// access rereads the file, possibly under a new persistentDataPath. Set, DeleteKey and
    /// DeleteAll only mark the cache dirty. Each entry is written as an object holding a type tag
    /// and a value, with floats as round-trip strings.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";

        static Dictionary<string, object> values;
        static bool dirty;

        static PlayerPrefs()
        {
            Engine.OnReset += ResetState;
            Engine.OnFrame += (deltaTime, unscaledDeltaTime) => Flush();
        }

        /// <summary>The file the values are kept in, under the current persistentDataPath.</summary>
        public static string filePath => Path.Combine(Application.persistentDataPath, FileName);

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                dirty = true;
            }
        }

        public static void DeleteAll()
        {
            Values.Clear();
            dirty = true;
        }

        public static void Save() => Write();

        static Dictionary<string, object> Values => values ??= Read();

        static void Set(string key, object value)
        {
            Values[key] = value;
            dirty = true;
        }

        static Dictionary<string, object> Read()
        {
            var result = new Dictionary<string, object>();
            string path = filePath;
            if (!File.Exists(path))
            {
                return result;
            }
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path));
            foreach (JsonProperty p in doc.RootElement.EnumerateObject())
            {
                JsonElement type = p.Value.GetProperty("t");
                JsonElement value = p.Value.GetProperty("v");
                switch (type.GetString())
                {
                    case "i": result[p.Name] = value.GetInt32(); break;
                    case "f": result[p.Name] = float.Parse(value.GetString(), CultureInfo.InvariantCulture); break;
                    default: result[p.Name] = value.GetString(); break;
                }
            }
            return result;
        }

        static void Flush()
        {
            if (dirty)
            {
                Write();
            }
        }

        static void Write()
        {
            dirty = false;
            Directory.CreateDirectory(Application.persistentDataPath);
            using var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
            {
                writer.WriteStartObject();
                foreach (KeyValuePair<string, object> pair in Values)
                {
                    writer.WriteStartObject(pair.Key);
                    switch (pair.Value)
                    {
                        case int i: writer.WriteString("t", "i"); writer.WriteNumber("v", i); break;
                        case float f: writer.WriteString("t", "f"); writer.WriteString("v", f.ToString("R", CultureInfo.InvariantCulture)); break;
                        default: writer.WriteString("t", "s"); writer.WriteString("v", (string)pair.Value); break;
                    }
                    writer.WriteEndObject();
                }
                writer.WriteEndObject();
            }
            File.WriteAllBytes(filePath, stream.ToArray());
        }

        static void ResetState()
        {
            Flush();
            values = null;
        }
    }

    public sealed class PlayerPrefsException : Exception
    {
        public PlayerPrefsException(string error) : base(error)
        {
        }
    }
}
