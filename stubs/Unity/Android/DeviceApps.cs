// Stand-in for the Android device's share apps and native dialogs behind the game's Java plug-in: whether the
// Twitter and LINE apps are installed (GAME_TWITTER, GAME_LINE: 1 or 0, default 1), their answers, and the
// native dialog that the host answers (AndroidJavaObject.AnswerDialog).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class DeviceApps
    {
        static readonly string[] buttons = { "positive", "neutral", "negative" };

        internal static object Answer(string className, string method, object[] args)
        {
            string app = className == "cross.android.TwitterManager" ? "GAME_TWITTER" : className == "cross.android.LineManager" ? "GAME_LINE" : null;
            if (app != null && method == "isExistApplication") return Installed(app);
            // The app posts the text; the plug-in answers RESULT_OK ("-1") to the named object's method.
            if (app != null && (method == "tweet" || method == "sendMessage") && Installed(app) && args.Length >= 3)
                Reply(args[1] as string, args[2] as string, "-1");
            // A native dialog: icon, title, message, then text, object, method, value for each button.
            if (method == "show" && args.Length >= 15) Open(args);
            return null;
        }

        static bool Installed(string setting)
        {
            return (Environment.GetEnvironmentVariable(setting) ?? "1").Trim() != "0";
        }

        static void Reply(string objectName, string method, string value)
        {
            GameObject target = GameObject.Find(objectName ?? "");
            if (target != null) target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }

        // Buttons with a text are shown; AndroidJavaObject.AnswerDialog presses one.
        static void Open(object[] args)
        {
            var dialog = new Dictionary<string, (string Object, string Method, string Value)>();
            string shown = "";
            for (int i = 0; i < 3; i++)
            {
                int k = 3 + i * 4;
                if (string.IsNullOrEmpty(args[k] as string)) continue;
                dialog[buttons[i]] = (args[k + 1] as string, args[k + 2] as string, args[k + 3] as string);
                shown += " [" + buttons[i] + ": " + args[k] + "]";
            }
            AndroidJavaObject.Dialog = dialog;
            Engine.Log("dialog " + args[1] + ": " + args[2] + shown);
        }
    }
}
