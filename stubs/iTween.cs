// Stand-in for iTween: a small working replacement for FadeTo, MoveTo, Hash and the linear and
// easeOutSine eases. Each tween is a component on its target that changes the alpha of its
// GUIText, GUITexture or renderer, or its position, over game time and then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutSine }

	Hashtable args;
	bool fade, running;
	float begin, fromAlpha;
	Vector3 from;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void FadeTo (GameObject target, Hashtable args) { Add(target, args, true); }
	public static void MoveTo (GameObject target, Hashtable args) { Add(target, args, false); }

	static void Add (GameObject target, Hashtable args, bool fade) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.fade = fade;
		tween.begin = Time.time + Get(args, "delay", 0);
		// With no time and no delay the end value applies at once.
		if (Get(args, "time", 1) <= 0 && Get(args, "delay", 0) <= 0) tween.Update();
	}

	static float Get (Hashtable args, string key, float fallback) { return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback; }

	bool IsLocal { get { return args.Contains("islocal") && (bool)args["islocal"]; } }

	void Update () {
		if (Time.time + Time.deltaTime / 2 < begin) return;
		if (!running) {
			running = true;
			from = IsLocal ? transform.localPosition : transform.position;
			fromAlpha = Alpha();
		}
		float time = Get(args, "time", 1);
		float done = time <= 0 ? 1 : Math.Min(1, (Time.time - begin) / time);
		float p = args["easetype"] is EaseType && (EaseType)args["easetype"] == EaseType.easeOutSine ? (float)Math.Sin(done * Math.PI / 2) : done;
		if (fade) {
			SetAlpha(fromAlpha + (Get(args, "alpha", 0) - fromAlpha) * p);
		} else {
			Vector3 to = new Vector3(Get(args, "x", from.x), Get(args, "y", from.y), Get(args, "z", from.z));
			Vector3 v = new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p);
			if (IsLocal) transform.localPosition = v; else transform.position = v;
		}
		if (done >= 1) Destroy(this);
	}

	float Alpha () {
		if (GetComponent<GUIText>()) return GetComponent<GUIText>().color.a;
		if (GetComponent<GUITexture>()) return GetComponent<GUITexture>().color.a;
		return GetComponent<Renderer>() ? GetComponent<Renderer>().material.color.a : 1;
	}

	void SetAlpha (float alpha) {
		if (GetComponent<GUIText>()) GetComponent<GUIText>().color.a = alpha;
		if (GetComponent<GUITexture>()) GetComponent<GUITexture>().color.a = alpha;
		if (GetComponent<Renderer>()) GetComponent<Renderer>().material.color.a = alpha;
	}
}
