// Stand-in for the Unity engine: camera, input, saved settings, scenes and the UI parts the scripts touch.
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 150, pixelWidth = 800, pixelHeight = 600;
		public static Camera main {
			get {
				GameObject g = GameObject.FindGameObjectWithTag ("MainCamera");
				return g == null ? null : g.GetComponent<Camera> ();
			}
		}
		// Orthographic: one pixel is 2 x orthographicSize / pixelHeight world units.
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			float unit = 2 * orthographicSize / pixelHeight;
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x - pixelWidth / 2) * unit, c.y + (p.y - pixelHeight / 2) * unit, c.z + p.z);
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool held;
		internal static int pressFrame = -1;
		public static bool GetMouseButtonDown (int button) { return held && pressFrame == Host.frame; }
		/// <summary>
		/// The button index is ignored, so every button reports the one held state. Unity tracks
		/// each button separately.
		/// </summary>
		public static bool GetMouseButton (int button) { return held; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int> ();
		public static int GetInt (string key) { int v; return values.TryGetValue (key, out v) ? v : 0; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Application {
		public static string loadedLevelName { get { return Host.level; } }
		// The load happens at the end of the frame.
		public static void LoadLevel (string name) { Host.nextLevel = name; }
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
	}

	public class Canvas : Behaviour {}

	public class Material : Object {}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public float fillAmount = 1;
		public Material material;
	}

	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.black;
		/// <summary>
		/// Sets the colour at once and ignores the duration, while Unity fades over the given time.
		/// </summary>
		public void CrossFadeColor (Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { color = targetColor; }
	}
}
