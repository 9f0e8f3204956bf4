/*
 * Drives the game from a text script. After Register and the load of Opening, each non-blank line
 * of standard input is echoed with "> " and run as one command: press x y, release, wait seconds,
 * tap name or show. A bad number, too few words, an unknown command or a name that finds no object
 * throws inside the try. That line is then reported as unreadable, and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The start: loads "Opening", then plays the lines of standard input.
public static class Program {

	public static void Main () {
		Game.Register ();
		Host.Start ("Opening");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine ("> " + line);
			try {
				switch (words[0]) {
				// Host.Press marks frame + 1, so a press counts as a new click only in the next
				// frame run. It takes effect only once a later wait runs frames.
				case "press": Host.Press (Number (words[1]), Number (words[2])); break;
				case "release": Host.Release (); break;
				// Seconds are rounded to whole 0.02 s frames with banker's rounding: wait 0.05
				// gives 2.5, which rounds to 2 frames.
				case "wait": Host.Seconds (Number (words[1])); break;
				case "tap": Tap (GameObject.Find (words[1])); break;
				case "show": Show (); break;
				default: throw new FormatException ();
				}
			}
			catch (Exception) {
				Console.WriteLine ("can't read: " + line);
			}
		}
	}

	// The event system reaches only a stage whose canvas is on.
	static void Tap (GameObject stage) {
		if (stage.GetComponent<Canvas> ().enabled) stage.GetComponent<MpSlct> ().OnMapStageDown ();
		else Console.WriteLine (stage.name + " is hidden");
	}

	static float Number (string word) { return float.Parse (word, CultureInfo.InvariantCulture); }

	static string At (Vector3 p) { return string.Format (CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}, {2:0.#})", p.x, p.y, p.z); }

	// The screen as text: one line for each object that shows something.
	static void Show () {
		CameraFade fade = CameraFade.Overlay;
		Camera camera = Camera.main;
		Console.WriteLine ("scene " + Application.loadedLevelName + ", camera " + (camera == null ? "none" : At (camera.transform.position))
			+ ", fade " + (fade == null ? 0 : fade.alpha).ToString ("0.##", CultureInfo.InvariantCulture));
		Dictionary<string, int> effects = new Dictionary<string, int> ();
		foreach (GameObject g in Host.Objects) {
			// Blank effects are counted by name rather than listed one by one. Popups carry Text,
			// so they are listed with their own text.
			if (g.GetComponent<TimeSpanDestroyer> () != null && g.GetComponent<Text> () == null) {
				effects[g.name] = effects.GetValueOrDefault (g.name) + 1;
				continue;
			}
			string shown = "";
			BaseBihaviour b = g.GetComponent<BaseBihaviour> ();
			if (b != null) shown += string.Format (" {0} [{1}] at {2} HP {3}/{4} Lv {5} exp {6}/{7}", b.name, g.tag, At (g.transform.position), b.HitPoint, b.MaxHitPoint, b.Level, b.ExpPoint, b.MaxExpPoint);
			Text text = g.GetComponent<Text> ();
			if (text != null && text.text != "") shown += " text \"" + text.text.Replace ("\n", " | ") + "\"";
			Image image = g.GetComponent<Image> ();
			if (image != null) shown += " fill " + image.fillAmount.ToString ("0.##", CultureInfo.InvariantCulture);
			CanvasGroup group = g.GetComponent<CanvasGroup> ();
			if (group != null) shown += " alpha " + group.alpha.ToString ("0.##", CultureInfo.InvariantCulture);
			Canvas canvas = g.GetComponent<Canvas> ();
			if (canvas != null && !canvas.enabled) shown += " canvas off";
			if (shown != "") Console.WriteLine ("  " + g.name + ":" + shown);
		}
		foreach (KeyValuePair<string, int> effect in effects) Console.WriteLine ("  " + effect.Key + " x" + effect.Value);
	}
}
