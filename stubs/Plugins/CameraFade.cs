// Replacement for the CameraFade plug-in, written from its callers: a full-screen overlay of one colour
// whose alpha goes between clear and opaque, then a callback. The overlay is a scene object, so a
// scene load clears it.
using System;
using System.Collections;
using UnityEngine;

public class CameraFade : MonoBehaviour {

	public static CameraFade Overlay;
	public Color color;
	public float alpha;

	public static void StartAlphaFade (Color color, bool isFadeIn, float fadeDuration, float fadeDelay, Action onFadeFinish) {
		if (Overlay == null) Overlay = new GameObject ("CameraFade").AddComponent<CameraFade> ();
		Overlay.color = color;
		Overlay.StartCoroutine (Overlay.Fade (isFadeIn, fadeDuration, fadeDelay, onFadeFinish));
	}

	IEnumerator Fade (bool isFadeIn, float duration, float delay, Action onFadeFinish) {
		yield return new WaitForSeconds (delay);
		for (float t = 0; t < duration; ) {
			t += Time.deltaTime;
			alpha = Mathf.Clamp01 (isFadeIn ? 1 - t / duration : t / duration);
			yield return null;
		}
		onFadeFinish ();
	}
}
