// Stand-in for NGUI's TweenScale and its UITweener base: TweenScale.Begin scales an object from its
// current scale to the given one over the duration, eased by the chosen UITweener.Method, and
// disables itself at the end; enabled = false stops it.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseInOut }
	public Method method = Method.Linear;
}

public class TweenScale : UITweener {
	public Vector3 from, to;
	public float duration = 1f;
	float factor;

	public static TweenScale Begin (GameObject go, float duration, Vector3 scale) {
		TweenScale t = go.GetComponent<TweenScale> ();
		if (t == null) {
			t = go.AddComponent<TweenScale> ();
		}
		t.from = go.transform.localScale;
		t.to = scale;
		t.duration = duration;
		t.factor = 0;
		t.enabled = true;
		if (duration <= 0) {
			go.transform.localScale = scale;
			t.enabled = false;
		}
		return t;
	}

	void Update () {
		factor = Math.Min (factor + Time.deltaTime / duration, 1f);
		float f = method == Method.EaseInOut ? factor - Mathf.Sin (factor * 2 * Mathf.PI) / (2 * Mathf.PI) : factor;
		transform.localScale = from + (to - from) * f;
		if (factor >= 1) {
			enabled = false;
		}
	}
}
