// Stand-in for the Java object wrapper base of the sign-in SDK's generated bindings
// (Google.Developers.JavaObjWrapper), written from the project's wrappers. There is no Java here:
// no object is made, every call is put in one log that a test can read, and each call answers
// the default value of its return type.
using System;
using System.Collections.Generic;

namespace Google.Developers
{
    public class JavaObjWrapper
    {
        /// <summary>Every call made through a wrapper, in order.</summary>
        public static readonly List<(JavaObjWrapper target, string name, string signature, object[] args)> CallLog = new List<(JavaObjWrapper, string, string, object[])>();

        protected JavaObjWrapper() { }

        public JavaObjWrapper(IntPtr rawObject) { }

        /// <summary>Would make the Java object of the class; there is none to make.</summary>
        protected void CreateInstance(string className, params object[] args) { }

        protected T InvokeCall<T>(string name, string signature, params object[] args)
        {
            CallLog.Add((this, name, signature, args));
            return default;
        }
    }
}
