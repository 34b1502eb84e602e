// Stand-in for the Android device's answers to the game's native calls (Cross.Android.UserData): device id,
// MAC address, model, country and app version, from the GAME_* settings. Other calls are only recorded.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    internal static class Device
    {
        // Answers by "ClassName.method".
        static readonly Dictionary<string, Func<object>> answers = new Dictionary<string, Func<object>>
        {
            { "cross.android.UserData.getDeviceId", DeviceId },
            { "cross.android.UserData.getMacAddress", () => "02:00:00:00:00:00" },
            { "cross.android.UserData.getDeviceModel", () => "Stand-in device" },
            { "cross.android.UserData.getCountryCode", () => Setting("GAME_COUNTRY", "JP") },
            { "cross.android.UserData.getVersionCode", () => 8 },
            { "cross.android.UserData.getVersionName", () => "2" },
        };

        internal static object Answer(string call)
        {
            return answers.TryGetValue(call, out Func<object> answer) ? answer() : null;
        }

        static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        // GAME_DEVICE_ID, else an id made once for the data folder and kept in it.
        static object DeviceId()
        {
            string id = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
            if (!string.IsNullOrEmpty(id)) return id;
            string file = Path.Combine(Engine.DataPath, "device-id");
            if (!File.Exists(file)) File.WriteAllText(file, "device-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            return File.ReadAllText(file).Trim();
        }
    }
}
