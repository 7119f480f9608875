// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass (UnityEngine): there is no Java side, so calls log and return default values.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Dispose frees nothing, and Set stores nothing, so a later Get still returns default, unlike
    /// Unity, where fields round-trip on the Java object.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public string className { get; }

        public void Call(string methodName, params object[] args) => Log("Call", methodName);

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Log("Call", methodName);
            return default;
        }

        public void CallStatic(string methodName, params object[] args) => Log("CallStatic", methodName);

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Log("CallStatic", methodName);
            return default;
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            Log("Get", fieldName);
            return default;
        }

        public void Set<FieldType>(string fieldName, FieldType val) => Log("Set", fieldName);

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            Log("GetStatic", fieldName);
            return default;
        }

        public void SetStatic<FieldType>(string fieldName, FieldType val) => Log("SetStatic", fieldName);

        public void Dispose()
        {
        }

        void Log(string kind, string member) => Console.WriteLine("[AndroidJava] " + kind + " " + className + "." + member);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
