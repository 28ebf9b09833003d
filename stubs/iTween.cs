// Stand-in for iTween, the tweening plug-in: moves, scales and turns an object over time (linear), then sends oncomplete.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }

	enum Kind { Move, MoveFrom, Scale, Rotate }

	Kind kind;
	Hashtable args;
	float delay, time, elapsed;
	bool started, local;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveFrom); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }

	/// <summary>
	/// Only delay, time, islocal, x, y, z, oncomplete and oncompletetarget are read. Easetype,
	/// speed, looptype and oncompleteparams are ignored, so every tween runs linearly. iTween
	/// itself honours them and eases with easeOutExpo by default.
	/// </summary>
	static void Launch(GameObject target, Hashtable args, Kind kind) {
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Number(args, "delay", 0f);
		tween.time = Number(args, "time", 1f);
		tween.local = Get(args, "islocal") is bool && (bool)Get(args, "islocal");
	}

	// Keys match whatever their case.
	static object Get(Hashtable args, string key) {
		foreach (DictionaryEntry entry in args)
			if (string.Equals(entry.Key as string, key, StringComparison.OrdinalIgnoreCase))
				return entry.Value;
		return null;
	}

	static float Number(Hashtable args, string key, float otherwise) {
		object value = Get(args, key);
		return value == null ? otherwise : Convert.ToSingle(value);
	}

	Vector3 Current {
		get {
			if (kind == Kind.Scale)
				return transform.localScale;
			if (kind == Kind.Rotate)
				return local ? transform.localEulerAngles : transform.eulerAngles;
			return local ? transform.localPosition : transform.position;
		}
		set {
			if (kind == Kind.Scale)
				transform.localScale = value;
			else if (kind == Kind.Rotate && local)
				transform.localEulerAngles = value;
			else if (kind == Kind.Rotate)
				transform.eulerAngles = value;
			else if (local)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	// The ends are taken when the delay is over; axes not given keep their value.
	void Begin() {
		from = Current;
		to = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
		if (kind == Kind.Rotate)
			to = from + new Vector3(Turn(from.x, to.x), Turn(from.y, to.y), Turn(from.z, to.z));
		if (kind == Kind.MoveFrom) {
			Vector3 end = from;
			from = to;
			to = end;
		}
		started = true;
	}

	// The shorter way round from one angle to another.
	static float Turn(float from, float to) {
		float d = (to - from) % 360f;
		return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
	}

	void Update() {
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!started)
			Begin();
		float t = time > 0f ? Math.Min((elapsed - delay) / time, 1f) : 1f;
		Current = from + (to - from) * t;
		if (t < 1f)
			return;
		Destroy(this);
		object onComplete = Get(args, "oncomplete");
		if (onComplete != null) {
			GameObject target = Get(args, "oncompletetarget") as GameObject;
			(target != null ? target : gameObject).SendMessage((string)onComplete);
		}
	}
}
