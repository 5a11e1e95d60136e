// Stand-in for the engine's Java bridge (UnityEngine.AndroidJavaObject and AndroidJavaClass).
// There is no Java here: each object keeps its class name, its constructor arguments and the calls
// made on it, and every call goes into one log that a test can read. A builder-style call
// (Call<AndroidJavaObject>) answers the object it was called on, as Java's setters here do.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Every call made through the bridge, in order.</summary>
        public static readonly List<(AndroidJavaObject target, string method, object[] args)> CallLog = new List<(AndroidJavaObject, string, object[])>();

        public readonly string ClassName;
        public readonly object[] ConstructorArgs;

        public AndroidJavaObject(string className, params object[] args)
        {
            ClassName = className;
            ConstructorArgs = args;
        }

        public void Call(string methodName, params object[] args) => CallLog.Add((this, methodName, args));

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            CallLog.Add((this, methodName, args));
            if (typeof(ReturnType) == typeof(AndroidJavaObject)) return (ReturnType)(object)this;
            if (typeof(ReturnType) == typeof(bool) && ClassName == "java.io.File" && methodName == "exists")
                return (ReturnType)(object)System.IO.File.Exists((string)ConstructorArgs[0]);
            return default;
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            CallLog.Add((this, methodName, args));
            if (typeof(ReturnType) == typeof(AndroidJavaObject)) return (ReturnType)(object)new AndroidJavaObject(ClassName, args);
            return default;
        }

        /// <summary>A static field: a string constant reads as its qualified name, an object as a new handle of that name.</summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (typeof(FieldType) == typeof(string)) return (FieldType)(object)(ClassName + "." + fieldName);
            if (typeof(FieldType) == typeof(AndroidJavaObject)) return (FieldType)(object)new AndroidJavaObject(ClassName + "." + fieldName);
            return default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
