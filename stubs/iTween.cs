// A small working replacement for the iTween tween library (not on any registry), written from its
// callers: Hash, MoveTo and PunchScale. A tween takes one second after its delay, on unscaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;
	bool punch, begun;
	float elapsed;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Moves to the "x", "y" and "z" given; other axes stay.</summary>
	public static void MoveTo(GameObject target, Hashtable args) => Add(target, args, false);

	/// <summary>Swings the scale out by the amounts given and settles back to where it started.</summary>
	public static void PunchScale(GameObject target, Hashtable args) => Add(target, args, true);

	static void Add(GameObject target, Hashtable args, bool punch) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.punch = punch;
		tween.elapsed = -Get(args, "delay", 0);
	}

	static float Get(Hashtable args, string key, float value) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value;

	void Update() {
		elapsed += Time.unscaledDeltaTime;
		if (elapsed < 0) return;
		if (!begun) {
			begun = true;
			from = punch ? transform.localScale : transform.position;
			to = new Vector3(Get(args, "x", punch ? 0 : from.x), Get(args, "y", punch ? 0 : from.y), Get(args, "z", punch ? 0 : from.z));
		}
		float t = Math.Min(elapsed, 1);
		if (punch) {
			transform.localScale = from + to * ((float)Math.Sin(t * 6 * Math.PI) * (1 - t));
		} else {
			transform.position = from + (to - from) * t;
		}
		if (t < 1) return;
		Destroy(this);
		if (args["oncompletetarget"] is GameObject target) target.SendMessage((string)args["oncomplete"]);
	}
}
