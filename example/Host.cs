using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The typed commands of the host, one line each.
/// </summary>
public static class Host
{
	public const string Help =
		"scene NAME                 load a scene\n" +
		"tap OBJECT                 OnClick to the active object (and a release of mouse button 0); tap TEXT presses an OnGUI button\n" +
		"send INPUT OnInput TEXT    types TEXT into the input field\n" +
		"drag OBJECT X Y            press, drag to X Y of the object's parent, release (the battle's items)\n" +
		"key escape                 the back key for one frame\n" +
		"wait SECONDS               run frames\n" +
		"show [OBJECT]              active labels and sprites, open windows; or the object's position and rotation\n" +
		"pause | resume             OnApplicationPause\n" +
		"dialog positive|neutral|negative   answer the device's dialog\n" +
		"quit                       OnApplicationQuit and leave";

	/// <summary>Runs one command line; false when the host should stop.</summary>
	public static bool Execute(string line)
	{
		// A null separator splits on white space, and the limit of 4 keeps the rest of the line
		// together as the last word, so "send box OnInput hello world" gives words[3] = "hello
		// world".
		string[] words = line.Trim().Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		switch (words[0].ToLowerInvariant())
		{
			case "help": Console.WriteLine(Help); break;
			case "quit": return false;
			case "scene": Application.LoadLevel(Arg(words, 1)); Engine.Run(1f); break;
			case "tap":
				// A button whose collider is off takes no taps; a tap also releases mouse button 0, as in Unity.
				GameObject button = Target(Arg(words, 1));
				// A name that matches no active object is tried as the text of an OnGUI button; if
				// no button takes it, the tap goes on and Send prints "no object".
				if (button == null && GUILayout.Press(Arg(words, 1))) { Engine.Run(1f); break; }
				// Only a collider that is present and disabled blocks the tap; an object with no
				// BoxCollider still gets OnClick.
				if (button != null && button.GetComponent<BoxCollider>() != null && !button.GetComponent<BoxCollider>().enabled) { Console.WriteLine(button.name + " takes no taps now"); break; }
				Input.SetMouseButtonUp(0);
				Send(Arg(words, 1), "OnClick", null);
				Engine.Run(1f);
				break;
			case "drag":
				float x, y;
				GameObject item = Target(Arg(words, 1));
				// The invariant culture keeps "1.5" readable on machines whose locale writes a
				// decimal comma.
				if (item == null || !float.TryParse(Arg(words, 2), NumberStyles.Float, CultureInfo.InvariantCulture, out x) || !float.TryParse(Arg(words, 3), NumberStyles.Float, CultureInfo.InvariantCulture, out y)) { Console.WriteLine("drag OBJECT X Y"); break; }
				// NGUI's press, drag and release, the touch at X Y of the object's parent (the camera maps screen to world 1:1).
				UICamera.lastTouchPosition = item.transform.parent.TransformPoint(new Vector3(x, y, 0));
				// Press, drag and release go in this order in one call, before any frame runs;
				// DontRequireReceiver lets objects without a handler ignore them.
				item.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				item.SendMessage("OnDrag", Vector2.zero, SendMessageOptions.DontRequireReceiver);
				item.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				Engine.Run(1f);
				break;
			case "send":
				// Only typing: an input field's OnInput, as the player's keyboard sends it.
				GameObject input = Target(Arg(words, 1));
				if (Arg(words, 2) != "OnInput" || input == null || input.GetComponent<UIInput>() == null) { Console.WriteLine("only: send INPUT OnInput TEXT"); break; }
				// With TEXT left out, the field gets an empty string.
				input.SendMessage("OnInput", words.Length > 3 ? words[3] : "");
				Engine.Run(1f);
				break;
			case "key":
				if (Arg(words, 1).ToLowerInvariant() != "escape") { Console.WriteLine("only: key escape"); break; }
				// Down and up are both set before the frame, so the key counts for that one frame
				// only.
				Input.SetKeyDown(KeyCode.Escape);
				Input.SetKeyUp(KeyCode.Escape);
				Engine.Run(1f);
				break;
			case "wait":
				float seconds;
				// A value that does not parse runs no frames.
				if (!float.TryParse(Arg(words, 1), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { Console.WriteLine("wait SECONDS"); break; }
				Engine.Run(seconds);
				break;
			case "show": if (words.Length > 1) ShowObject(words[1]); else Show(); break;
			// Pause runs a single frame; resume runs a full second so the game can pick up again.
			case "pause": Engine.Pause(true); Engine.Frame(); break;
			case "resume": Engine.Pause(false); Engine.Run(1f); break;
			case "dialog": AndroidJavaObject.AnswerDialog(Arg(words, 1).ToLowerInvariant()); Engine.Run(1f); break;
			default: Console.WriteLine("unknown command; type help"); break;
		}
		// A command can ask the application to quit, which ends the host just like "quit".
		return !Application.quitRequested;
	}

	/// <summary>Runs frames until the game's started requests are answered (at most 10 s of real time).</summary>
	public static void Settle()
	{
		System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
		// Stops when no request is running or after 10 s. The 2 ms sleep lets real time pass
		// between frames.
		while (ObveZa.MonoBehaviour.WWW.Json.JsonManager.Running > 0 && watch.ElapsedMilliseconds < 10000)
		{
			System.Threading.Thread.Sleep(2);
			Engine.Frame();
		}
	}

	static string Arg(string[] words, int index)
	{
		// A missing word gives an empty string instead of throwing.
		return words.Length > index ? words[index] : string.Empty;
	}

	static GameObject Target(string name)
	{
		// Only objects active in the hierarchy count; when names repeat, the first in Engine.All
		// wins.
		return Engine.All.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	static void Send(string name, string method, string arg)
	{
		GameObject target = Target(name);
		if (target == null)
		{
			Console.WriteLine("no object " + name);
			return;
		}
		if (arg == null)
		{
			// Without an argument, Unity's SendMessage requires a receiver and logs an error if
			// the target has none.
			target.SendMessage(method);
		}
		else
		{
			target.SendMessage(method, arg);
		}
	}

	/// <summary>Prints the object's world position and rotation (Euler angles).</summary>
	static void ShowObject(string name)
	{
		GameObject o = Target(name);
		if (o == null)
		{
			Console.WriteLine("no object " + name);
			return;
		}
		Vector3 p = o.transform.position, r = o.transform.eulerAngles;
		// Unity gives Euler angles in 0 to 360, so a tilt of -10 shows as 350.
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} position ({1:0.###}, {2:0.###}, {3:0.###}) rotation ({4:0.#}, {5:0.#}, {6:0.#})", name, p.x, p.y, p.z, r.x, r.y, r.z));
	}

	/// <summary>Prints the scene, the active labels with text, the active sprites and the open windows.</summary>
	public static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject o in Engine.All.Where(o => o.activeInHierarchy))
		{
			UILabel label = o.GetComponent<UILabel>();
			if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
			{
				Console.WriteLine("  label  " + o.name + ": " + label.text.Replace("\n", " / "));
			}
			UISprite sprite = o.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
			{
				Console.WriteLine("  sprite " + o.name + ": " + sprite.spriteName);
			}
			MessageWindow window = o.GetComponent<MessageWindow>();
			if (window != null && window.openFlag)
			{
				Console.WriteLine("  window " + o.name + " open");
			}
		}
	}
}
