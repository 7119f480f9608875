// Part of the engine stand-in: what Unity's serialization does to components. A new component gets
// its null serialized fields of [Serializable] classes created, null arrays and lists emptied and null
// strings made empty, as a scene load would; Instantiate copies the serialized fields deeply and points
// references inside the copied tree at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const int MaxDepth = 10;
        static readonly Assembly EngineAssembly = typeof(Object).Assembly;
        static readonly Dictionary<Type, List<FieldInfo>> FieldCache = new Dictionary<Type, List<FieldInfo>>();

        internal static void InitSerializedFields(object target) => Init(target, 0, new HashSet<object>(ReferenceEqualityComparer.Instance));

        static void Init(object obj, int depth, HashSet<object> visited)
        {
            if (depth > MaxDepth || !visited.Add(obj))
            {
                return;
            }
            foreach (FieldInfo field in Fields(obj.GetType()))
            {
                if (field.DeclaringType.Assembly == EngineAssembly)
                {
                    continue;
                }
                Type type = field.FieldType;
                object value = field.GetValue(obj);
                if (type == typeof(string))
                {
                    if (value == null)
                    {
                        field.SetValue(obj, string.Empty);
                    }
                }
                else if (type.IsArray)
                {
                    if (value == null)
                    {
                        field.SetValue(obj, Array.CreateInstance(type.GetElementType(), 0));
                    }
                    else
                    {
                        InitElements((IEnumerable)value, depth, visited);
                    }
                }
                else if (IsList(type))
                {
                    if (value == null)
                    {
                        field.SetValue(obj, Activator.CreateInstance(type));
                    }
                    else
                    {
                        InitElements((IEnumerable)value, depth, visited);
                    }
                }
                else if (IsSerializableClass(type))
                {
                    if (value == null)
                    {
                        value = New(type);
                        field.SetValue(obj, value);
                    }
                    Init(value, depth + 1, visited);
                }
                else if (IsUserStruct(type))
                {
                    Init(value, depth + 1, visited);
                    field.SetValue(obj, value);
                }
            }
        }

        static void InitElements(IEnumerable items, int depth, HashSet<object> visited)
        {
            foreach (object item in items)
            {
                // Null elements stay null here; Unity's serialization gives a null element of a
                // [Serializable] class a new instance.
                if (item != null && IsSerializableClass(item.GetType()))
                {
                    Init(item, depth + 1, visited);
                }
            }
        }

        /// <summary>Copies what Unity would serialize from one component to its clone.</summary>
        internal static void CopyFields(object source, object target, IDictionary<Object, Object> map)
        {
            foreach (FieldInfo field in Fields(source.GetType()))
            {
                field.SetValue(target, Copy(field.GetValue(source), map, 0));
            }
            InitSerializedFields(target);
        }

        static object Copy(object value, IDictionary<Object, Object> map, int depth)
        {
            if (value == null || depth > MaxDepth)
            {
                return null;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal)
            {
                return value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Copy(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (IsList(type))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(Copy(item, map, depth + 1));
                }
                return copy;
            }
            if (value is IDictionary dictionary && type.GetConstructor(Type.EmptyTypes) != null)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry entry in dictionary)
                {
                    copy.Add(entry.Key, Copy(entry.Value, map, depth + 1));
                }
                return copy;
            }
            if (type.IsValueType && type.Assembly == EngineAssembly)
            {
                return value;
            }
            // The copy keeps the value's runtime type; Unity serializes a plain field by its
            // declared type, so a derived instance comes back as the field's type.
            if (IsSerializableClass(type) || IsUserStruct(type))
            {
                object copy = New(type);
                foreach (FieldInfo field in Fields(type))
                {
                    field.SetValue(copy, Copy(field.GetValue(value), map, depth + 1));
                }
                return copy;
            }
            return value;
        }

        /// <summary>
        /// The fields Unity serializes: for the game's types, public or [SerializeField] fields of a
        /// serializable type; for the stand-ins' own components, all their state but delegates.
        /// </summary>
        static List<FieldInfo> Fields(Type type)
        {
            lock (FieldCache)
            {
                if (FieldCache.TryGetValue(type, out List<FieldInfo> cached))
                {
                    return cached;
                }
                List<FieldInfo> fields = new List<FieldInfo>();
                for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(Declared))
                    {
                        bool engineOwn = t.Assembly == EngineAssembly;
                        if ((field.IsInitOnly && !engineOwn) || field.IsLiteral || (field.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(field.FieldType))
                        {
                            continue;
                        }
                        if (engineOwn || ((field.IsPublic || field.IsDefined(typeof(SerializeField), true)) && IsSerializableType(field.FieldType)))
                        {
                            fields.Add(field);
                        }
                    }
                }
                FieldCache[type] = fields;
                return fields;
            }
        }

        static bool IsEngineBase(Type t) =>
            t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) ||
            t == typeof(Transform) || t == typeof(GameObject) || t == typeof(ScriptableObject) || t == typeof(object) || t == typeof(ValueType);

        static bool IsSerializableType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && IsSerializableElement(type.GetElementType());
            }
            if (IsList(type))
            {
                return IsSerializableElement(type.GetGenericArguments()[0]);
            }
            return IsSerializableElement(type);
        }

        static bool IsSerializableElement(Type type) =>
            type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) ||
            (type.IsValueType && type.Assembly == EngineAssembly) || IsSerializableClass(type) || IsUserStruct(type);

        static bool IsSerializableClass(Type type) =>
            type.IsClass && !type.IsAbstract && (type.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(type) &&
            !typeof(Object).IsAssignableFrom(type) && type != typeof(string) && !type.IsArray && !IsList(type) &&
            (type.Assembly == EngineAssembly || !type.Assembly.GetName().Name.StartsWith("System", StringComparison.Ordinal)) &&
            type.Assembly != typeof(object).Assembly;

        /// <summary>Made as Unity makes it: by its parameterless constructor, or without one when it has none.</summary>
        static object New(Type type) =>
            type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);

        static bool IsUserStruct(Type type) =>
            type.IsValueType && !type.IsPrimitive && !type.IsEnum && (type.Attributes & TypeAttributes.Serializable) != 0 && type.Assembly != EngineAssembly && type.Assembly != typeof(object).Assembly;

        static bool IsList(Type type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
    }
}
