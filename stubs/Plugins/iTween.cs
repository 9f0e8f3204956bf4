// Replacement for the iTween plug-in, written from its callers: MoveTo and ScaleFrom in straight lines,
// run as a coroutine of a component added to the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// After "delay", moves from where the target is to the given x, y and z over "time".
	public static void MoveTo (GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween> ();
		tween.StartCoroutine (tween.Move (args));
	}

	// Sets the given scale at once, then brings back the scale the target had over "time".
	public static void ScaleFrom (GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween> ();
		Vector3 original = target.transform.localScale;
		target.transform.localScale = Axes (args, original);
		tween.StartCoroutine (tween.Scale (original, Number (args, "time", 1)));
	}

	IEnumerator Move (Hashtable args) {
		yield return new WaitForSeconds (Number (args, "delay", 0));
		Vector3 from = transform.position, to = Axes (args, from);
		float time = Number (args, "time", 1);
		for (float t = 0; t < time; ) {
			t += Time.deltaTime;
			transform.position = Vector3.Lerp (from, to, t / time);
			yield return null;
		}
	}

	IEnumerator Scale (Vector3 original, float time) {
		Vector3 from = transform.localScale;
		for (float t = 0; t < time; ) {
			yield return null;
			t += Time.deltaTime;
			transform.localScale = Vector3.Lerp (from, original, t / time);
		}
	}

	static Vector3 Axes (Hashtable args, Vector3 v) {
		return new Vector3 (Number (args, "x", v.x), Number (args, "y", v.y), Number (args, "z", v.z));
	}

	// Callers pass int, float or double.
	static float Number (Hashtable args, string key, float otherwise) {
		return args.ContainsKey (key) ? Convert.ToSingle (args[key]) : otherwise;
	}
}
