using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using ObveZa.MonoBehaviour.WWW.Json;
using Server;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game for a test as a new user would: a fresh data folder, the engine reset, the game's static
/// fields back to their start values, the in-process server stand-in behind GAME_SERVER, then Title.
/// </summary>
public static class Boot
{
	static ServerStub server;
	static readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests");
	static readonly List<KeyValuePair<FieldInfo, object>> statics = new List<KeyValuePair<FieldInfo, object>>();

	/// <summary>The server stand-in, started once per run on a free port.</summary>
	public static ServerStub Server
	{
		get
		{
			if (server == null) server = ServerStub.Start(0);
			return server;
		}
	}

	/// <summary>Fresh GAME_DATA folder, engine reset, statics restored, GAME_SERVER set, Title loaded and its start's requests answered.</summary>
	public static void Start()
	{
		Engine.Reset();
		// the last test's folder goes (its databases were closed by the reset)
		if (Engine.DataPath.StartsWith(Folder)) Directory.Delete(Engine.DataPath, true);
		Engine.DataPath = Path.Combine(Folder, Guid.NewGuid().ToString("N"));
		Restore();
		UnityEngine.Random.InitState(0);
		Environment.SetEnvironmentVariable("GAME_SERVER", Server.BaseUrl);
		Engine.SceneBuilder = Scenes.Build;
		Load("Title");
	}

	/// <summary>The app started again on the same device and data, as a new process: engine reset, statics restored, Title loaded.</summary>
	public static void Restart()
	{
		Engine.Reset();
		Restore();
		Load("Title");
	}

	/// <summary>Loads the scene, runs its first frame (Start) and the frames until its requests are answered.</summary>
	public static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Frame();
		Settle();
	}

	/// <summary>A tap on the active object of that name (NGUI's OnClick), then one frame.</summary>
	public static void Tap(string name)
	{
		Engine.All.First(o => o.name == name && o.activeInHierarchy).SendMessage("OnClick");
		Engine.Frame();
	}

	/// <summary>Runs frames until every started JSON operation has been called back.</summary>
	public static void Settle()
	{
		Host.Settle();
		Assert.Equal(0, JsonManager.Running);
	}

	// The start values: taken when the test assembly loads, before any test runs game code.
	[ModuleInitializer]
	internal static void Snapshot()
	{
		// The device and service settings at their defaults, whatever the shell running the tests has set.
		foreach (string setting in new[] { "GAME_DEVICE_ID", "GAME_COUNTRY", "GAME_TWITTER", "GAME_LINE", "GAME_FACEBOOK_ID", "GAME_FACEBOOK_FRIENDS", "GAME_TAPJOY_POINTS" })
		{
			Environment.SetEnvironmentVariable(setting, null);
		}
		Assembly unity = typeof(Engine).Assembly;
		IEnumerable<Type> types = typeof(MainManager).Assembly.GetTypes().Concat(unity.GetTypes());
		List<Type> loaded = new List<Type>();
		foreach (Type type in types)
		{
			// Closed generic bases (Singleton<Utility>) keep their own statics.
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				if (t.ContainsGenericParameters || loaded.Contains(t)) continue;
				if (t.Assembly != unity && t.Assembly != typeof(MainManager).Assembly) continue;
				if (t.Namespace == "UnityEngine" && t != typeof(AndroidJavaObject)) continue;
				try { RuntimeHelpers.RunClassConstructor(t.TypeHandle); }
				catch (TypeInitializationException) { continue; }
				loaded.Add(t);
			}
		}
		// the class constructors' native objects are not calls of a test
		AndroidJavaObject.Calls.Clear();
		foreach (Type t in loaded)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsLiteral) continue;
				statics.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
			}
		}
	}

	static void Restore()
	{
		foreach (KeyValuePair<FieldInfo, object> s in statics)
		{
			if (!s.Key.IsInitOnly)
			{
				s.Key.SetValue(null, Copy(s.Value));
				continue;
			}
			// readonly: the same collection, its start content back
			object now = s.Key.GetValue(null);
			if (now is IDictionary dictionary && !(now is Array))
			{
				dictionary.Clear();
				foreach (DictionaryEntry e in (IDictionary)s.Value) dictionary.Add(e.Key, e.Value);
			}
			else if (now is IList list && !(now is Array))
			{
				list.Clear();
				foreach (object o in (IList)s.Value) list.Add(o);
			}
			else if (now is Array array)
			{
				Array.Copy((Array)s.Value, array, array.Length);
			}
		}
	}

	/// <summary>A shallow copy of arrays, lists and dictionaries; other values as they are.</summary>
	static object Copy(object value)
	{
		if (value is Array array) return array.Clone();
		if (value is IList list && value.GetType().GetConstructor(Type.EmptyTypes) != null)
		{
			IList copy = (IList)Activator.CreateInstance(value.GetType());
			foreach (object o in list) copy.Add(o);
			return copy;
		}
		if (value is IDictionary dictionary && value.GetType().GetConstructor(Type.EmptyTypes) != null)
		{
			IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
			foreach (DictionaryEntry e in dictionary) copy.Add(e.Key, e.Value);
			return copy;
		}
		return value;
	}
}
