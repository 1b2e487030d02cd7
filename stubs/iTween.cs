// Small replacement for iTween: a component that moves or turns its object linearly from where it is
// to the target in `time` seconds, once or back and forth for ever. A new time takes effect at once.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }
	public enum LoopType { none, pingPong }

	public float time;
	bool turn, local, pingPong;
	float phase;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Add(target, args, false, "position");
	public static void RotateTo(GameObject target, Hashtable args) => Add(target, args, true, "rotation");

	static void Add(GameObject target, Hashtable args, bool turn, string key) {
		iTween tween = target.AddComponent<iTween>();
		tween.turn = turn;
		tween.local = args["islocal"] is true;
		tween.pingPong = Equals(args["looptype"], LoopType.pingPong);
		tween.time = Convert.ToSingle(args["time"]);
		tween.to = (Vector3)args[key];
		tween.from = tween.turn ? target.transform.localEulerAngles : tween.local ? target.transform.localPosition : target.transform.position;
	}

	void Update() {
		phase += Time.deltaTime / time;
		float p = pingPong ? 1 - Math.Abs(phase % 2 - 1) : Math.Min(phase, 1);
		Vector3 at = from + (to - from) * p;
		if (turn) transform.localEulerAngles = at;
		else if (local) transform.localPosition = at;
		else transform.position = at;
	}
}
