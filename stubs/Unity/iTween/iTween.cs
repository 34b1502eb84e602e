// Stand-in for the iTween plug-in: each call adds an iTween component to the target that tweens it in Update.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, bounce,
		easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic, punch
	}

	public enum LoopType { none, pingPong }

	enum Kind { Move, Scale, Rotate }

	/// <summary>Alternating key/value pairs into a Hashtable.</summary>
	public static Hashtable Hash(params object[] args)
	{
		// An odd count throws in this stub; iTween's Hash logs an error and returns null.
		if (args.Length % 2 != 0) throw new ArgumentException("iTween.Hash needs key/value pairs");
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, true); }

	// One tween's settings, read from the hash at launch; start/end are fixed once the delay has passed.
	Kind kind;
	bool by;
	bool isLocal;
	float duration = 1f;
	float delay;
	EaseType ease = EaseType.easeOutExpo;
	LoopType loop = LoopType.none;
	float?[] axes = new float?[3];
	string onComplete;
	object onCompleteParams;
	GameObject onCompleteTarget;

	float elapsed;
	bool started;
	bool stopped;
	Vector3 from, to;

	static void Launch(GameObject target, Hashtable args, Kind kind, bool by)
	{
		Dictionary<string, object> a = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args) a[e.Key.ToString()] = e.Value;

		// A new tween of the same kind replaces the running one, as in iTween.
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.kind == kind && !old.stopped) { old.stopped = true; Destroy(old); }
		}

		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.by = by;
		t.isLocal = a.ContainsKey("islocal") && Convert.ToBoolean(a["islocal"]);
		if (a.ContainsKey("time")) t.duration = Convert.ToSingle(a["time"]);
		if (a.ContainsKey("delay")) t.delay = Convert.ToSingle(a["delay"]);
		if (a.ContainsKey("easetype")) t.ease = a["easetype"] is EaseType ? (EaseType)a["easetype"] : ParseEnum(a["easetype"], EaseType.linear);
		if (a.ContainsKey("looptype")) t.loop = a["looptype"] is LoopType ? (LoopType)a["looptype"] : ParseEnum(a["looptype"], LoopType.none);
		// Only the x, y and z keys set targets; keys such as position, scale, rotation, amount or
		// speed, which iTween also reads, are ignored here, so a tween given only those leaves the
		// value where it is.
		string[] names = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
		{
			if (a.ContainsKey(names[i])) t.axes[i] = Convert.ToSingle(a[names[i]]);
		}
		if (a.ContainsKey("oncomplete")) t.onComplete = a["oncomplete"] as string;
		if (a.ContainsKey("oncompleteparams")) t.onCompleteParams = a["oncompleteparams"];
		t.onCompleteTarget = a.ContainsKey("oncompletetarget") ? a["oncompletetarget"] as GameObject : target;
	}

	static T ParseEnum<T>(object value, T fallback) where T : struct
	{
		T result;
		return value != null && Enum.TryParse(value.ToString(), true, out result) ? result : fallback;
	}

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started) Begin();

		float p = duration > 0f ? (elapsed - delay) / duration : 1f;
		if (loop == LoopType.none)
		{
			if (p < 1f) { Apply(p); return; }
			Apply(1f);
			stopped = true;
			Destroy(this);
			if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
			{
				if (onCompleteParams == null) onCompleteTarget.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
				else onCompleteTarget.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
			}
			return;
		}
		float q = p % 2f;
		Apply(q <= 1f ? q : 2f - q);
	}

	/// <summary>Takes the current value as the start; missing axes keep it, By adds the amounts.</summary>
	void Begin()
	{
		started = true;
		from = Read();
		to = from;
		float scale = kind == Kind.Rotate && by ? 360f : 1f;
		if (axes[0].HasValue) to.x = by ? from.x + axes[0].Value * scale : axes[0].Value;
		if (axes[1].HasValue) to.y = by ? from.y + axes[1].Value * scale : axes[1].Value;
		if (axes[2].HasValue) to.z = by ? from.z + axes[2].Value * scale : axes[2].Value;
	}

	void Apply(float p)
	{
		float e = Ease(ease, p);
		Write(new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e));
	}

	// MoveBy moves in world space unless islocal; RotateBy turns the local rotation; ScaleTo is always local.
	Vector3 Read()
	{
		switch (kind)
		{
			// iTween's MoveBy also reads a space key and by default moves along the object's own
			// axes; here the amounts are added to the position as they are, whatever the rotation.
			case Kind.Move: return isLocal ? transform.localPosition : transform.position;
			case Kind.Scale: return transform.localScale;
			default: return isLocal || by ? transform.localEulerAngles : transform.eulerAngles;
		}
	}

	void Write(Vector3 v)
	{
		switch (kind)
		{
			case Kind.Move: if (isLocal) transform.localPosition = v; else transform.position = v; break;
			case Kind.Scale: transform.localScale = v; break;
			default: if (isLocal || by) transform.localEulerAngles = v; else transform.eulerAngles = v; break;
		}
	}

	/// <summary>Eased progress 0..1 for progress p in 0..1; only the ease types the game uses, the others run linear here.</summary>
	static float Ease(EaseType type, float p)
	{
		double t = p;
		switch (type)
		{
			case EaseType.easeInOutCubic: return (float)(t < 0.5 ? 4 * t * t * t : 1 - Math.Pow(2 - 2 * t, 3) / 2);
			case EaseType.easeOutExpo: return t >= 1 ? 1f : (float)(1 - Math.Pow(2, -10 * t));
			case EaseType.easeInOutExpo:
				if (t <= 0) return 0f;
				if (t >= 1) return 1f;
				return (float)(t < 0.5 ? Math.Pow(2, 20 * t - 10) / 2 : (2 - Math.Pow(2, 10 - 20 * t)) / 2);
			case EaseType.easeOutBounce: return Bounce(t);
			case EaseType.easeInOutBack:
				{
					const double c = 1.70158 * 1.525;
					double u = 2 * t;
					return (float)(t < 0.5 ? u * u * ((c + 1) * u - c) / 2 : ((u - 2) * (u - 2) * ((c + 1) * (u - 2) + c) + 2) / 2);
				}
			default: return p;
		}
	}

	static float Bounce(double t)
	{
		const double k = 7.5625, d = 2.75;
		if (t < 1 / d) return (float)(k * t * t);
		if (t < 2 / d) { t -= 1.5 / d; return (float)(k * t * t + 0.75); }
		if (t < 2.5 / d) { t -= 2.25 / d; return (float)(k * t * t + 0.9375); }
		t -= 2.625 / d;
		return (float)(k * t * t + 0.984375);
	}
}
