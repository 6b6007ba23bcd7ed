// Stand-in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass): there is no Java VM here, so a call is
// logged and answers the default value; finishing the activity ends the application.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string name;

        public AndroidJavaObject(string name) { this.name = name; }

        public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log("AndroidJava: " + name + "." + methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "finish") Application.Quit();
            return default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>A static field holding an object (e.g. UnityPlayer.currentActivity) is an object named after the field.</summary>
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name + "." + fieldName);
            return default(T);
        }
    }
}
