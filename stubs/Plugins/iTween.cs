// Stand-in for the iTween tweening plug-in: MoveTo (position, x, y, z or a path passed through in
// turn), ScaleTo (scale, x, y, z) and ValueTo (from, to), each a component on the tweened object that
// plays by Time.deltaTime with time, delay, easetype and looptype, and sends its onstart, onupdate and
// oncomplete callbacks by name (SendMessage) to their ...target, else the tweened object, with their
// ...params. Stop, Pause and Resume as iTween's. A destroyed object ends its tweens. A new move or
// scale ends a running one of its kind on the object, or is dropped when their arguments are the same.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutCubic, easeOutExpo }
	public enum LoopType { none, loop, pingPong }

	public static class Defaults {
		public static bool isLocal = false;
		public static EaseType easeType = EaseType.easeOutExpo;
	}

	static List<iTween> tweens = new List<iTween> ();
	Hashtable args;
	string type;
	bool local, paused, stopped, begun, running, reverse;
	float time, delay, wait, run;
	EaseType ease;
	LoopType loopType;
	Vector3 from, to;
	Vector3[] path;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, args, "move"); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, args, "scale"); }
	public static void ValueTo (GameObject target, Hashtable args) { Launch (target, args, "value"); }

	static void Launch (GameObject target, Hashtable args, string type) {
		iTween t = target.AddComponent<iTween> ();
		t.args = args;
		t.type = type;
		t.local = Defaults.isLocal;
		t.time = t.F ("time", 1f);
		t.delay = t.F ("delay", 0f);
		t.ease = args.Contains ("easetype") ? (EaseType)args["easetype"] : Defaults.easeType;
		t.loopType = args.Contains ("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		tweens.RemoveAll (x => x == null);
		tweens.Add (t);
	}

	public static void Stop () {
		foreach (iTween t in tweens.ToArray ()) {
			End (t);
		}
	}
	public static void Stop (GameObject target) {
		foreach (iTween t in tweens.ToArray ()) {
			if (ReferenceEquals (t.gameObject, target)) {
				End (t);
			}
		}
	}
	static void End (iTween t) {
		tweens.Remove (t);
		t.stopped = true;
		if (t != null) {
			Destroy (t);
		}
	}

	public static void Pause () {
		foreach (iTween t in tweens) {
			t.paused = true;
		}
	}
	public static void Resume () {
		foreach (iTween t in tweens) {
			t.paused = false;
		}
	}
	public static void Resume (GameObject target) {
		foreach (iTween t in tweens) {
			if (ReferenceEquals (t.gameObject, target)) {
				t.paused = false;
			}
		}
	}

	float F (string key, float otherwise) {
		return args.Contains (key) ? Convert.ToSingle (args[key]) : otherwise;
	}
	Vector3 Position {
		get { return local ? transform.localPosition : transform.position; }
		set {
			if (local) {
				transform.localPosition = value;
			} else {
				transform.position = value;
			}
		}
	}

	// The start values are taken when the delay is over, as iTween does.
	void Begin () {
		if (type == "value") {
			from = new Vector3 (F ("from", 0f), 0);
			to = new Vector3 (F ("to", 0f), 0);
		} else if (type == "scale") {
			from = transform.localScale;
			to = args.Contains ("scale") ? (Vector3)args["scale"] : new Vector3 (F ("x", from.x), F ("y", from.y), F ("z", from.z));
		} else if (args.Contains ("path")) {
			// A Catmull-Rom curve through the current position (when not already at the first
			// point) and the given points, with an extra control point at each end.
			List<Vector3> pts = new List<Vector3> ((Vector3[])args["path"]);
			if (Position != pts[0]) {
				pts.Insert (0, Position);
			}
			pts.Insert (0, pts[0] + (pts[0] - pts[1]));
			int n = pts.Count;
			pts.Add (pts[n - 1] + (pts[n - 1] - pts[n - 2]));
			path = pts.ToArray ();
		} else {
			from = Position;
			to = args.Contains ("position") ? (Vector3)args["position"] : new Vector3 (F ("x", from.x), F ("y", from.y), F ("z", from.z));
		}
	}

	void Update () {
		if (paused || stopped) {
			return;
		}
		if (wait < delay - 0.0001f) {
			wait += Time.deltaTime;
			return;
		}
		if (!running) {
			running = true;
			Send ("onstart", null);
			if (!begun) {
				if (type != "value" && Conflicts ()) {
					End (this);
					return;
				}
				begun = true;
				Begin ();
			}
		}
		run += Time.deltaTime;
		float p = Math.Min (run / time, 1f);
		Apply (reverse ? 1 - p : p);
		if (p < 1) {
			return;
		}
		// Each loop waits its delay again; any loop type other than loop and pingPong runs once.
		running = false;
		run = 0;
		wait = 0;
		if (loopType == LoopType.loop) {
			Apply (0);
		} else if (loopType == LoopType.pingPong) {
			reverse = !reverse;
		} else {
			End (this);
		}
		Send ("oncomplete", null);
	}

	// As iTween: when a move or scale starts on an object that already runs one, the older ends, or, when
	// the two were given the same arguments, the new one is dropped.
	bool Conflicts () {
		foreach (iTween t in tweens.ToArray ()) {
			if (t == null || t == this || !t.begun || t.type != type || !ReferenceEquals (t.gameObject, gameObject)) {
				continue;
			}
			if (SameArgs (t.args)) {
				return true;
			}
			End (t);
		}
		return false;
	}
	bool SameArgs (Hashtable other) {
		if (other.Count != args.Count) {
			return false;
		}
		foreach (DictionaryEntry e in args) {
			object a = e.Value, b = other[e.Key];
			bool numbers = (a is int || a is float || a is double) && (b is int || b is float || b is double);
			if (!other.Contains (e.Key) || !(numbers ? Convert.ToSingle (a) == Convert.ToSingle (b) : Equals (a, b))) {
				return false;
			}
		}
		return true;
	}

	void Apply (float p) {
		float e = Ease (p);
		Vector3 v = path != null ? Curve (e) : from + (to - from) * e;
		if (type == "move") {
			Position = v;
		} else if (type == "scale") {
			transform.localScale = v;
		}
		Send ("onupdate", type == "value" ? (object)v.x : null);
	}

	float Ease (float p) {
		switch (ease) {
		case EaseType.easeOutCubic:
			p--;
			return p * p * p + 1;
		case EaseType.easeOutExpo:
			return p >= 1 ? 1 : 1 - (float)Math.Pow (2, -10 * p);
		default:
			return p;
		}
	}

	Vector3 Curve (float t) {
		int sections = path.Length - 3;
		int i = Math.Min ((int)Math.Floor (t * sections), sections - 1);
		float u = t * sections - i;
		Vector3 a = path[i], b = path[i + 1], c = path[i + 2], d = path[i + 3];
		return .5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	// The value of ValueTo's onupdate is its current value; otherwise the ...params value, if any.
	void Send (string kind, object value) {
		string method = args[kind] as string;
		if (method == null) {
			return;
		}
		GameObject target = args[kind + "target"] as GameObject ?? gameObject;
		if (value == null && args.Contains (kind + "params")) {
			value = args[kind + "params"];
		}
		if (value == null) {
			target.SendMessage (method);
		} else {
			target.SendMessage (method, value);
		}
	}
}
