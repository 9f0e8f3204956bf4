/*
 * Builds every template and scene in code. Register first makes the effects, bars, popups, DNA
 * pickups, the Head and Subordinate creatures and one enemy per stage, and it wires their
 * serialized fields by name through Set. It then takes each template out of the scene with
 * Host.Prefab, so the template gets no messages and only its clones act. Last, it registers one
 * builder per scene name, which the host runs when that scene loads. The builders read the
 * templates from static fields, so Register must run before any scene starts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The engine host's part: builds, in code, the prefabs and scene objects that the scripts look up.
public static class Game {

	public static GameObject Head, Subordinate, AttackValue;
	public static Dictionary<int, GameObject> DNA = new Dictionary<int, GameObject> ();
	public static readonly string[] Stages = { "Map_0101", "Map_0102", "Map_0103", "Boss", "HideWorld" };

	static GameObject HitPointBar, RecuperativeValue, ParamPanel, OnClickWave, DeathBom, RutHearts, GetParticle;
	static GameObject[] Enemies;

	// Makes the prefabs and registers one builder a scene.
	public static void Register () {
		// The effects, the bar and the popups must exist before Creature runs, because Creature
		// stores their references in every creature's BaseBihaviour.
		OnClickWave = Effect ("OnClickWave");
		DeathBom = Effect ("DeathBom");
		RutHearts = Effect ("RutHearts");
		GetParticle = Effect ("GetParticle");
		HitPointBar = Make ("HitPointBar", null);
		HitPointBar.AddComponent<CanvasGroup> ();
		GameObject bar = Make ("HP_Bar", HitPointBar);
		bar.AddComponent<Image> ();
		bar.AddComponent<HPHandle> ();
		AttackValue = Popup ("AttackValue");
		RecuperativeValue = Popup ("RecuperativeValue");
		ParamPanel = Make ("ParamPanel", null);
		Make ("ParameterText", ParamPanel).AddComponent<Text> ();
		Set (ParamPanel.AddComponent<InitialCanvasPosition> (), "X", 0f);
		// The point values also serve as the DNA keys. Play reads exactly 100, 500, 3000 and
		// 30000, so dropping one of them here makes Play throw KeyNotFoundException.
		foreach (int points in new[] { 100, 500, 3000, 30000 }) {
			GameObject dna = Make ("DNA_" + points, null);
			Rigidbody2D body = dna.AddComponent<Rigidbody2D> ();
			body.drag = 1;
			PresentExperiencePoint present = dna.AddComponent<PresentExperiencePoint> ();
			Set (present, "ExperiencePoint", points, "rigidbody", body, "GetParticle", GetParticle);
			// In the host, two circles touch when their centres are no farther apart than the sum
			// of their radii. This trigger of 60 therefore meets a creature's body circle of 10 at
			// a distance of 70.
			Circle (dna, 15, false);
			Circle (dna, 60, true);
			DNA[points] = Prefab (dna);
		}
		Head = Creature ("Head", true);
		GameObject headBody = Head.transform.FindChild ("Body").gameObject;
		Set (headBody.AddComponent<HeadControl> (), "OnClickWave", OnClickWave);
		Circle (Make ("Jump", headBody), 5, true).gameObject.tag = "Jump";
		Subordinate = Creature ("Subordinate", true);
		Subordinate.transform.FindChild ("Body").gameObject.AddComponent<SubordinateBihaviour> ();
		// Enemy i belongs to Stages[i]. Index 0 gets only EnemyBihaviour; index 2 (Map_0103), for
		// example, also gets Worm_EnemyBihaviour.
		Enemies = new GameObject[Stages.Length];
		for (int i = 0; i < Stages.Length; i++) {
			Enemies[i] = Creature ("Enemy", false);
			GameObject body = Enemies[i].transform.FindChild ("Body").gameObject;
			body.AddComponent<EnemyBihaviour> ();
			if (i == 1) body.AddComponent<Split_EnemyBihaviour> ();
			if (i == 2) body.AddComponent<Worm_EnemyBihaviour> ();
			if (i == 3) body.AddComponent<Boss_EnemyBihaviour> ();
			if (i == 4) body.AddComponent<DefencingCell_EnemyBihaviour> ();
		}
		// Templates leave the scene only now, once all their children and components exist.
		// Host.Prefab also drops their components from the pending list, so none of them gets
		// Awake, Start or Update.
		foreach (GameObject g in new[] { OnClickWave, DeathBom, RutHearts, GetParticle, HitPointBar, AttackValue, RecuperativeValue, ParamPanel, Head, Subordinate })
			Prefab (g);
		foreach (GameObject g in Enemies) Prefab (g);

		Host.Scene ("Opening", () => Goal (Play (new Vector3 (-1100, -41, 0)), "", -1100, -41));
		Host.Scene ("Home", () => {
			Goal (Play (Vector3.zero), "Map", 200, 0);
			Counter ();
		});
		Host.Scene ("Map", Map);
		for (int i = 0; i < Stages.Length; i++) {
			// The copy is needed because the lambda runs later. If it captured the loop variable
			// i, it would read the final value, Stages.Length, and index past the array.
			GameObject enemy = Enemies[i];
			Host.Scene (Stages[i], () => {
				Goal (Play (Vector3.zero), "Map", 150, 0);
				Counter ();
				Object.Instantiate (enemy, new Vector3 (60, 0, 0), Quaternion.identity);
			});
		}
		// Dead has no manager and no goal, only a plain camera without CameraFollow and the fading
		// canvas.
		Host.Scene ("Dead", () => {
			Camera ();
			GameObject screen = Make ("DeadCanvas", null);
			screen.AddComponent<CanvasGroup> ().alpha = 0;
			screen.AddComponent<FadeManager> ();
			screen.AddComponent<Dead> ();
		});
	}

	static GameObject Make (string name, GameObject parent) {
		GameObject g = new GameObject (name);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	static GameObject Prefab (GameObject g) {
		Host.Prefab (g);
		return g;
	}

	// Sets serialized fields: name, value, name, value...
	static void Set (Object target, params object[] fields) {
		// An odd count fails at fields[i + 1], a name that is not a string fails its cast, and an
		// unknown field makes Host.Set throw.
		for (int i = 0; i < fields.Length; i += 2) Host.Set (target, (string)fields[i], fields[i + 1]);
	}

	static CircleCollider2D Circle (GameObject g, float radius, bool trigger) {
		CircleCollider2D c = g.AddComponent<CircleCollider2D> ();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	// Effects and particles: blank objects that go after a second.
	static GameObject Effect (string name) {
		GameObject g = Make (name, null);
		Set (g.AddComponent<TimeSpanDestroyer> (), "LifeTime", 1f);
		return g;
	}

	static GameObject Popup (string name) {
		GameObject g = Effect (name);
		g.AddComponent<Text> ();
		g.AddComponent<CanvasGroup> ();
		// Arguments are evaluated left to right, so FadeManager and Rigidbody2D are added before
		// Set stores them in fm and rb.
		Set (g.AddComponent<AttackValueBihaviour> (), "fm", g.AddComponent<FadeManager> (), "rb", g.AddComponent<Rigidbody2D> ());
		return g;
	}

	// A root whose child "Body" carries the creature; bars and level text hang under the body.
	static GameObject Creature (string tag, bool keep) {
		GameObject root = Make (tag, null);
		GameObject body = Make ("Body", root);
		body.tag = tag;
		GameObject levelText = Make ("LevelText", body);
		Text text = levelText.AddComponent<Text> ();
		Set (levelText.AddComponent<TextWriter> (), "text", text);
		Set (levelText.AddComponent<LevelWriter> (), "text", levelText.GetComponent<TextWriter> ());
		GameObject experienceBar = Make ("ExperienceBar", Make ("BarCanvas", body));
		experienceBar.AddComponent<Image> ().fillAmount = 0;
		experienceBar.AddComponent<ExperienceHandle> ();
		BaseBihaviour b = body.AddComponent<BaseBihaviour> ();
		// Prefab references such as HitPointBar stay shared in the clones. ExperienceBar and
		// LevelText lie inside this hierarchy, so Host.Clone points each clone at its own children
		// instead.
		Set (b, "DontDestroyOnLoadFlag", keep, "HitPointBar", HitPointBar, "ExperienceBar", experienceBar, "LevelText", levelText,
			"AttackValue", AttackValue, "RecuperativeValue", RecuperativeValue, "DeathBom", DeathBom, "RutHearts", RutHearts);
		body.AddComponent<Rigidbody2D> ().drag = 2;
		Circle (body, 10, false);
		Circle (body, 100, true);
		return root;
	}

	static GameObject Camera () {
		GameObject camera = Make ("Main Camera", null);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.transform.position = new Vector3 (0, 0, -10);
		return camera;
	}

	// The objects of every play scene: the manager and the following camera.
	public static GameObject Play (Vector3 cameraPosition) {
		GameObject manager = Make ("Manager", null);
		Set (manager.AddComponent<SetObject> (), "Subordinate", Subordinate, "DNA_100", DNA[100], "DNA_500", DNA[500],
			"DNA_3000", DNA[3000], "DNA_30000", DNA[30000]);
		manager.AddComponent<StageManager> ();
		Set (manager.AddComponent<ClickManager> (), "ParamPanel", ParamPanel);
		GameObject camera = Camera ();
		// The given x and y are kept and z becomes -10: Opening passes (-1100, -41, 0) and gets
		// (-1100, -41, -10).
		camera.transform.position = cameraPosition + new Vector3 (0, 0, -10);
		Set (camera.AddComponent<CameraFollow> (), "Head", Head);
		return manager;
	}

	public static void Goal (GameObject manager, string next, float x, float y) {
		GameObject goal = Make ("Goal", null);
		goal.transform.position = new Vector3 (x, y, 0);
		Circle (goal, 20, true);
		Set (goal.AddComponent<Goal> (), "ChangeNextSceneName", next, "Manager", manager);
	}

	public static void Counter () {
		GameObject counter = Make ("SubTotal", null);
		counter.AddComponent<Text> ();
		counter.AddComponent<CurrentSceneSubTotal> ();
	}

	// The map: one object a stage, named after its scene, hidden until ShowStageManager shows it.
	public static void Map () {
		GameObject camera = Camera ();
		GameObject manager = Make ("Manager", null);
		StageManager stages = manager.AddComponent<StageManager> ();
		manager.AddComponent<ShowStageManager> ();
		string[] fields = { "stage_Home", "stage_1", "stage_2", "stage_3", "stage_Boss", "stage_HideWorld" };
		// names has six entries, Home and then the five stages, and fields lines up with it by
		// index. A stage added to Stages needs a matching field here, or fields[i] runs out.
		string[] names = new[] { "Home" }.Concat (Stages).ToArray ();
		for (int i = 0; i < names.Length; i++) {
			GameObject stage = Make (names[i], null);
			// Stages step 100 to the right and alternate in height: Home is at (-250, 0), Map_0101
			// at (-150, 50), and so on up to HideWorld at (250, 50).
			stage.transform.position = new Vector3 (-250 + 100 * i, 50 * (i % 2), 0);
			Set (stage.AddComponent<MpSlct> (), "MnCamera", camera);
			stage.AddComponent<FadeManager> ();
			stage.AddComponent<CanvasGroup> ().alpha = 0;
			stage.AddComponent<Canvas> ();
			Set (stages, fields[i], stage);
		}
	}
}
