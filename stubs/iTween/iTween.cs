// Replacement for iTween: ValueTo/MoveTo/RotateBy run over frames as a component and call onupdate/oncomplete by name.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only three ease types exist, and an easetype left out gives easeInOutQuad; iTween itself
	/// defaults to easeOutExpo.
	/// </summary>
	public enum EaseType { easeInOutQuad, easeOutSine, easeInOutSine }

	static readonly List<iTween> running = new List<iTween>();

	enum Kind { Value, Move, Rotate }
	Kind kind;
	Hashtable args;
	float time = 1, delay, elapsed;
	EaseType ease;
	bool started, stopped;
	double fromValue, toValue;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int k = 0; k + 1 < args.Length; k += 2) h[args[k]] = args[k + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }

	// Stops every running tween, without their callbacks.
	public static void Stop()
	{
		foreach (var t in running.ToArray()) if (t != null) { t.stopped = true; Destroy(t); }
		running.Clear();
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		if (args.ContainsKey("time")) t.time = Convert.ToSingle(args["time"]);
		if (args.ContainsKey("delay")) t.delay = Convert.ToSingle(args["delay"]);
		if (args["easetype"] is EaseType) t.ease = (EaseType)args["easetype"];
		else if (args["easetype"] is string) { EaseType e; if (Enum.TryParse((string)args["easetype"], out e)) t.ease = e; }
		if (kind == Kind.Value) { t.fromValue = Convert.ToDouble(args["from"]); t.toValue = Convert.ToDouble(args["to"]); }
		running.Add(t);
	}

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started) { started = true; Begin(); }
		float p = time <= 0 ? 1 : Math.Min(1f, (elapsed - delay) / time);
		Apply(p);
		if (p < 1) return;
		running.Remove(this);
		Send("oncomplete", args["oncompleteparams"]);
		Destroy(this);
	}

	void OnDestroy() { running.Remove(this); }

	void Begin()
	{
		if (kind == Kind.Move) {
			from = to = transform.position;
			// MoveTo moves along y only and needs a "y" entry; iTween also takes x, z, position
			// and paths.
			to.y = Convert.ToSingle(args["y"]);
		}
		else if (kind == Kind.Rotate) {
			from = transform.localEulerAngles;
			var turns = (Vector3)args["amount"];
			to = new Vector3(from.x + turns.x * 360, from.y + turns.y * 360, from.z + turns.z * 360);
		}
	}

	void Apply(float p)
	{
		float e = Eval(ease, p);
		if (kind == Kind.Value) {
			Send("onupdate", p >= 1 ? toValue : fromValue + (toValue - fromValue) * e);
			return;
		}
		var v = new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
		if (kind == Kind.Move) transform.position = v; else transform.localEulerAngles = v;
	}

	// SendMessage to the callback's target (this object unless "<name>target" is given); Engine.Send converts
	// the value to the parameter type of the method it finds.
	void Send(string key, object value)
	{
		var name = args[key] as string;
		if (string.IsNullOrEmpty(name)) return;
		var go = (args[key + "target"] as GameObject) ?? gameObject;
		if (go != null) Engine.Send(go, name, value);
	}

	static float Eval(EaseType e, float t)
	{
		switch (e) {
			case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
			case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
			default: return (1 - (float)Math.Cos(Math.PI * t)) / 2; // easeInOutSine
		}
	}
}
