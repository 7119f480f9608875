// Stand-in for Unity's JsonUtility (UnityEngine): Unity's field rules (public or [SerializeField], not [NonSerialized], nested [Serializable] types, arrays and lists, enums as numbers), read and written with System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// ToJson walks an object's serialized fields through WriteObject and WriteValue into a
    /// Utf8JsonWriter. FromJson and FromJsonOverwrite parse into a JsonDocument, and ReadObject
    /// sets each field whose name it finds there. A field keeps its current value when the JSON
    /// value is null or of the wrong kind. SerializedFields picks the fields that take part and
    /// IsSerializableType picks their types. Nesting stops past MaxDepth, giving an empty object
    /// when writing and leaving fields unchanged when reading.
    /// </summary>
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            Type type = obj.GetType();
            if (IsLeaf(type) || IsCollection(type))
            {
                return "{}";
            }
            var options = new JsonWriterOptions
            {
                Indented = prettyPrint,
                IndentSize = 4,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };
            using var stream = new MemoryStream();
            using (var writer = new Utf8JsonWriter(stream, options))
            {
                WriteObject(writer, obj, type, 0);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            }
            if (string.IsNullOrWhiteSpace(json))
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            object result = CreateInstance(type);
            using JsonDocument doc = Parse(json);
            return ReadObject(doc.RootElement, result, type, 0);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null)
            {
                throw new ArgumentNullException(nameof(objectToOverwrite));
            }
            if (string.IsNullOrWhiteSpace(json))
            {
                return;
            }
            using JsonDocument doc = Parse(json);
            ReadObject(doc.RootElement, objectToOverwrite, objectToOverwrite.GetType(), 0);
        }

        static JsonDocument Parse(string json)
        {
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(json);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            if (doc.RootElement.ValueKind != JsonValueKind.Object)
            {
                doc.Dispose();
                throw new ArgumentException("JSON must represent an object type.");
            }
            return doc;
        }

        /// <summary>The fields Unity serializes on a type, base class first; UnityEngine.Object bases contribute none.</summary>
        static List<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            if (chain.Count == 0 && type.IsValueType)
            {
                chain.Add(type);
            }
            var fields = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !IsSerializableType(f.FieldType))
                    {
                        continue;
                    }
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                    {
                        fields.Add(f);
                    }
                }
            }
            return fields;
        }

        static bool IsLeaf(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string);

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static bool IsCollection(Type t) => t.IsArray || IsList(t);

        static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];

        static bool IsSerializableType(Type t)
        {
            if (IsLeaf(t))
            {
                return t != typeof(IntPtr) && t != typeof(UIntPtr);
            }
            if (IsCollection(t))
            {
                if (t.IsArray && t.GetArrayRank() != 1)
                {
                    return false;
                }
                Type e = ElementType(t);
                return !IsCollection(e) && IsSerializableType(e);
            }
            return IsComposite(t);
        }

        /// <summary>A [Serializable] class or struct, or one of the engine's structs (vectors, colours...).</summary>
        static bool IsComposite(Type t)
        {
            if (typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly)
            {
                return true;
            }
            if (t.Assembly == typeof(object).Assembly)
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CreateInstance(Type type)
        {
            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        static void WriteObject(Utf8JsonWriter writer, object obj, Type type, int depth)
        {
            writer.WriteStartObject();
            if (depth <= MaxDepth)
            {
                foreach (FieldInfo f in SerializedFields(type))
                {
                    writer.WritePropertyName(f.Name);
                    WriteValue(writer, f.GetValue(obj), f.FieldType, depth + 1);
                }
            }
            writer.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter writer, object value, Type type, int depth)
        {
            if (type == typeof(string))
            {
                writer.WriteStringValue((string)value ?? "");
            }
            else if (type == typeof(bool))
            {
                writer.WriteBooleanValue((bool)value);
            }
            else if (type.IsEnum)
            {
                writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            else if (type == typeof(float) || type == typeof(double))
            {
                double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (double.IsNaN(d) || double.IsInfinity(d))
                {
                    d = 0;
                }
                if (type == typeof(float))
                {
                    writer.WriteNumberValue((float)d);
                }
                else
                {
                    writer.WriteNumberValue(d);
                }
            }
            else if (type == typeof(ulong))
            {
                writer.WriteNumberValue((ulong)value);
            }
            else if (type.IsPrimitive)
            {
                writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            else if (IsCollection(type))
            {
                Type e = ElementType(type);
                writer.WriteStartArray();
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        WriteValue(writer, item, e, depth);
                    }
                }
                writer.WriteEndArray();
            }
            else
            {
                WriteObject(writer, value ?? CreateInstance(type), type, depth);
            }
        }

        static object ReadObject(JsonElement element, object target, Type type, int depth)
        {
            if (depth > MaxDepth)
            {
                return target;
            }
            foreach (FieldInfo f in SerializedFields(type))
            {
                if (element.TryGetProperty(f.Name, out JsonElement value))
                {
                    f.SetValue(target, ReadValue(value, f.FieldType, f.GetValue(target), depth + 1));
                }
            }
            return target;
        }

        static object ReadValue(JsonElement el, Type type, object current, int depth)
        {
            switch (el.ValueKind)
            {
                case JsonValueKind.Null:
                case JsonValueKind.Undefined:
                    return current;
                case JsonValueKind.Array:
                    return IsCollection(type) ? ReadCollection(el, type, depth) : current;
                case JsonValueKind.Object:
                    return IsComposite(type) ? ReadObject(el, current ?? CreateInstance(type), type, depth) : current;
            }
            if (type == typeof(string))
            {
                return el.ValueKind == JsonValueKind.String ? el.GetString() : el.GetRawText();
            }
            if (type == typeof(bool))
            {
                switch (el.ValueKind)
                {
                    case JsonValueKind.True: return true;
                    case JsonValueKind.False: return false;
                    case JsonValueKind.Number: return el.GetDouble() != 0;
                    default: return bool.TryParse(el.GetString(), out bool b) ? b : current;
                }
            }
            if (type.IsPrimitive || type.IsEnum)
            {
                double number;
                if (el.ValueKind == JsonValueKind.Number)
                {
                    if (el.TryGetInt64(out long l) && type != typeof(float) && type != typeof(double))
                    {
                        return type.IsEnum ? Enum.ToObject(type, l) : Convert.ChangeType(l, type, CultureInfo.InvariantCulture);
                    }
                    number = el.GetDouble();
                }
                else if (el.ValueKind == JsonValueKind.String && double.TryParse(el.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                }
                else if (el.ValueKind == JsonValueKind.String && type.IsEnum && Enum.TryParse(type, el.GetString(), out object named))
                {
                    return named;
                }
                else
                {
                    return current;
                }
                if (type.IsEnum)
                {
                    return Enum.ToObject(type, (long)number);
                }
                if (type == typeof(float) || type == typeof(double))
                {
                    return Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
                }
                return Convert.ChangeType(Math.Truncate(number), type, CultureInfo.InvariantCulture);
            }
            return current;
        }

        static object ReadCollection(JsonElement el, Type type, int depth)
        {
            Type e = ElementType(type);
            var items = new List<object>();
            foreach (JsonElement item in el.EnumerateArray())
            {
                object start = e.IsValueType ? Activator.CreateInstance(e) : null;
                object value = ReadValue(item, e, start, depth);
                if (value == null && IsComposite(e))
                {
                    value = CreateInstance(e);
                }
                if (value == null && e == typeof(string))
                {
                    value = "";
                }
                items.Add(value);
            }
            if (type.IsArray)
            {
                Array array = Array.CreateInstance(e, items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(items[i], i);
                }
                return array;
            }
            var list = (IList)Activator.CreateInstance(type);
            foreach (object item in items)
            {
                list.Add(item);
            }
            return list;
        }
    }
}
