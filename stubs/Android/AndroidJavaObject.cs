// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass: no device is emulated; each
// constructor and method call is written to the log, so a run shows what would be sent to Java.
// Not Unity's code; written from the game's calls.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // The Java class, or for a returned object the expression it stands for.
        protected string name;

        protected AndroidJavaObject()
        {
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            name = className;
            Engine.Log("Android: new " + className + "(" + Arguments(args) + ")");
        }

        public void Call(string methodName, params object[] args)
        {
            Engine.Log("Android: " + name + "." + methodName + "(" + Arguments(args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Value<T>(name + "." + methodName + "()");
        }

        public T GetStatic<T>(string fieldName)
        {
            return Value<T>(name + "." + fieldName);
        }

        static T Value<T>(string stands)
        {
            if (typeof(T) == typeof(string))
                return (T)(object)stands;
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject { name = stands };
            return default(T);
        }

        static string Arguments(object[] args)
        {
            return string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : a == null ? "null" : a.ToString()));
        }

        public override string ToString()
        {
            return name;
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            name = className;
        }
    }
}
