// Stand-in for the Unity engine's Android bridge: records every call instead of reaching a device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // Every call made: class name, method ("<init>" for construction) and arguments.
        public static readonly List<(string Class, string Method, object[] Args)> Calls = new List<(string, string, object[])>();

        public string ClassName { get; }

        public AndroidJavaObject(string className, params object[] args)
        {
            ClassName = className;
            Record("<init>", args);
        }

        // The device stand-in answers CallStatic<T> (Device.cs, DeviceApps.cs), else default(T).
        object Record(string method, object[] args)
        {
            args = args ?? new object[0];
            Calls.Add((ClassName, method, args));
            Engine.Log("Android " + ClassName + "." + method + "(" + string.Join(", ", Array.ConvertAll(args, a => a?.ToString() ?? "null")) + ")");
            return Device.Answer(ClassName + "." + method) ?? DeviceApps.Answer(ClassName, method, args);
        }
        static T As<T>(object v) { return v is T t ? t : default(T); }

        public void Call(string methodName, params object[] args) { Record(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Record(methodName, args)); }

        // The device's open native dialog: button ("positive", "neutral", "negative") -> the object name, method and value it answers with.
        public static Dictionary<string, (string Object, string Method, string Value)> Dialog;

        // The user presses a button of the open dialog: the device sends its message to the named object.
        public static void AnswerDialog(string button)
        {
            if (Dialog == null || !Dialog.TryGetValue(button, out var answer)) { Engine.Log("no dialog button " + button); return; }
            Dialog = null;
            GameObject target = GameObject.Find(answer.Object);
            if (target != null) target.SendMessage(answer.Method, answer.Value, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
