/*
 * Drives whole scenes through Host, which steps frames and time, and checks what a player would
 * see: swimming, fights, deaths and drops, followers, breeding, experience, stage flags, map
 * selection, panels and fades. Each test starts from Fresh. Play then loads a scene and runs two
 * frames. After that the test moves objects, sets fields or presses the screen, and advances time
 * with Host.Frames or Host.Seconds. RuleTests reuses the static helpers through a static using, so
 * they stay internal and static. Parallel runs are turned off because Host and SetObject hold
 * static state that every test overwrites.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test for each thing the game does, through the start's scenes and prefabs.
public class JobTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so every test begins from Fresh.
	/// </summary>
	public JobTests () {
		Fresh ();
	}

	/// <summary>
	/// SubTotal and SubTotalMax are static and outlive any scene, so they are put back to 0 and 10
	/// here. Some tests also call this in the middle of a run, between scenes, to start over.
	/// </summary>
	internal static void Fresh () {
		Host.Reset ();
		SetObject.SubTotal = 0;
		SetObject.SubTotalMax = 10;
		Game.Register ();
	}

	/// <summary>
	/// The two frames let the scene's objects exist and start before the test looks them up.
	/// </summary>
	internal static void Play (string scene) {
		Host.Start (scene);
		Host.Frames (2);
	}

	internal static BaseBihaviour Creature (string tag) {
		return GameObject.FindGameObjectWithTag (tag).GetComponent<BaseBihaviour> ();
	}

	/// <summary>
	/// Matches exact names, so instantiated prefabs are counted with the "(Clone)" suffix.
	/// </summary>
	internal static int Count (string name) {
		return Host.Objects.Count (g => g.name == name);
	}

	internal static Text TextOf (string name) {
		return GameObject.Find (name).GetComponent<Text> ();
	}

	// The scene, with the head put on its goal.
	internal static void ToGoal (string scene) {
		Play (scene);
		Creature ("Head").transform.position = GameObject.Find ("Goal").transform.position;
	}

	// A fade of the given colour over a second, then the scene loads.
	internal static void FadesTo (Color color, string scene) {
		// The two steps bracket a one-second fade. At 0.9 s the overlay must show the expected
		// colour with alpha above 0.8, and by 1.1 s the new scene must be loaded.
		Host.Seconds (0.9f);
		Assert.Equal (color, CameraFade.Overlay.color);
		Assert.True (CameraFade.Overlay.alpha > 0.8f);
		Host.Seconds (0.2f);
		Assert.Equal (scene, Application.loadedLevelName);
	}

	// A click at the screen pixel of a world point.
	internal static void Click (Vector3 world) {
		// Maps a world point to a pixel, with the camera at pixel (400, 300) and two pixels per
		// world unit. For example, world x -150 with the camera at x 0 gives pixel 100. The press
		// and the release each get their own frame.
		Vector3 camera = Camera.main.transform.position;
		Host.Press (400 + (world.x - camera.x) * 2, 300 + (world.y - camera.y) * 2);
		Host.Frames (1);
		Host.Release ();
		Host.Frames (1);
	}

	[Fact]
	public void Swim () {
		Play ("Home");
		Rigidbody2D head = Creature ("Head").rigidBody;
		Host.Press (300, 300);
		Host.Frames (1);
		float pressed = head.velocity.x;
		Host.Frames (1);
		Assert.True (pressed > 0);
		// The second frame's velocity equals the first divided by 1.04, plus a third of the first.
		// With pressed = 3 the expected value is 2.885 + 1 = 3.885, checked to two decimals.
		Assert.Equal (1 / 3f, (head.velocity.x * 1.04f - pressed) / (pressed * 1.04f), 2);
		Assert.Equal (2, Count ("OnClickWave(Clone)"));
	}

	[Fact]
	public void CameraFollowsTheHead () {
		Play ("Opening");
		Transform head = GameObject.Find ("Head(Clone)").transform;
		// The head spawns at this fixed point in Opening. After 3 s the camera matches its x and
		// keeps z at -10.
		Assert.Equal (new Vector3 (-1224, -41, 0), head.position);
		Host.Seconds (3);
		Assert.Equal (-1224, Camera.main.transform.position.x, 0);
		Assert.Equal (-10, Camera.main.transform.position.z);
	}

	[Fact]
	public void Fight () {
		Play ("Map_0101");
		BaseBihaviour head = Creature ("Head"), enemy = Creature ("Enemy");
		// One frame of contact costs each side 2 points: the enemy goes from 60 to 58 and the head
		// from 80 to 78. The bar then fills to 58/60 and a popup reads "2".
		head.transform.position = enemy.transform.position;
		Host.Frames (1);
		Assert.Equal (58, enemy.HitPoint);
		Assert.Equal (78, head.HitPoint);
		Assert.Equal (58f / 60, enemy.HitPointBar.GetComponent<Image> ().fillAmount, 3);
		GameObject popup = GameObject.Find ("AttackValue(Clone)");
		float y = popup.transform.position.y;
		Assert.Equal ("2", popup.GetComponent<Text> ().text);
		// Contact goes on, so 0.3 s later a second hit lands, and the popup has risen and begun to
		// fade.
		Host.Seconds (0.3f);
		Assert.Equal (56, enemy.HitPoint);
		Assert.True (popup.transform.position.y > y && popup.GetComponent<CanvasGroup> ().alpha < 1);
		// Once the head is moved away, no more hits land.
		head.transform.position = new Vector3 (-1000, 0, 0);
		Host.Seconds (1);
		Assert.Equal (56, enemy.HitPoint);
	}

	[Fact]
	public void DeathAndDrop () {
		Play ("Map_0101");
		// Two followers are counted before the deaths.
		SetObject.SubTotal = 2;
		BaseBihaviour head = Creature ("Head"), enemy = Creature ("Enemy");
		head.transform.position = new Vector3 (-1000, 0, 0);
		enemy.HitPoint = 0;
		enemy.StartUnderFire (5, 0.3f);
		Host.Seconds (0.5f);
		// A destroyed Unity object compares equal to null, so this checks that the enemy was
		// removed.
		Assert.True (enemy == null);
		Assert.Equal (1, Count ("DeathBom(Clone)"));
		Assert.Equal (2, Count ("DNA_500(Clone)"));
		Assert.Equal (1, Count ("DNA_100(Clone)"));
		head.HitPoint = 0;
		head.StartUnderFire (5, 0.3f);
		// The head's own death fades to black and loads Dead.
		FadesTo (Color.black, "Dead");
	}

	[Fact]
	public void Enemies () {
		Play ("Map_0101");
		BaseBihaviour enemy = Creature ("Enemy");
		Host.Seconds (0.5f);
		Assert.True (enemy.rigidBody.velocity.x < 0);
		Creature ("Head").transform.position = new Vector3 (-1000, 0, 0);
		Host.Frames (1);
		float speed = enemy.rigidBody.velocity.magnitude;
		Host.Seconds (0.5f);
		// With the head far off, the enemy's speed decays instead of growing.
		Assert.True (enemy.rigidBody.velocity.magnitude < speed);
		string[] names = { "Split", "worm", "Boss", "Defencing Cell" };
		int[] attacks = { 100, 60, 200, 60 };
		for (int i = 0; i < names.Length; i++) {
			// Each stage starts from a fresh state, and its single enemy must carry the expected
			// name and attack.
			Fresh ();
			Play (Game.Stages[i + 1]);
			enemy = Creature ("Enemy");
			Assert.Equal (names[i], enemy.name);
			Assert.Equal (attacks[i], enemy.Attack);
		}
		Fresh ();
		Play ("Map_0103");
		enemy = Creature ("Enemy");
		Creature ("Head").transform.position = new Vector3 (-1000, 0, 0);
		Host.Frames (1);
		float drift = enemy.rigidBody.velocity.x;
		Host.Frames (1);
		// In Map_0103 each frame keeps the previous x velocity divided by 1.04 and adds 0.02. For
		// example, 1.04 becomes 1.02.
		Assert.Equal (0.02f, enemy.rigidBody.velocity.x - drift / 1.04f, 4);
	}

	[Fact]
	public void Followers () {
		Play ("Home");
		BaseBihaviour head = Creature ("Head"), follower = Creature ("Subordinate");
		Host.Seconds (1.3f);
		// Within 1.3 s a wounded follower recovers, shown by a "3" popup.
		Assert.True (follower.HitPoint > 30);
		Assert.Equal ("3", TextOf ("RecuperativeValue(Clone)").text);
		head.transform.position = new Vector3 (60, 0, 0);
		Host.Seconds (0.5f);
		// Five pulls of 0.3 x 1.4 x 60 at most: one repeat, however many triggers were entered.
		Assert.InRange (follower.rigidBody.velocity.x, 1, 5 * 0.504f);
		// The head reference stays valid after the load, because the head is carried between
		// scenes. With it moved far off, the enemy still loses hit points within 5 s.
		Application.LoadLevel ("Map_0101");
		Host.Frames (2);
		head.transform.position = new Vector3 (-1000, 0, 0);
		Host.Seconds (5);
		Assert.True (Creature ("Enemy").HitPoint < 60);
	}

	// Parts a and b, then brings them together, until a birth or the given tries run out.
	internal static void Breed (BaseBihaviour a, BaseBihaviour b, int tries) {
		// Each try moves a out to (300, 300) for a frame, then onto b for a frame, so every try is
		// a new meeting. All tries always run.
		for (int i = 0; i < tries; i++) {
			a.transform.position = new Vector3 (300, 300, 0);
			Host.Frames (1);
			a.transform.position = b.transform.position;
			Host.Frames (1);
		}
	}

	[Fact]
	public void Breeding () {
		Play ("Home");
		// Home starts with two followers counted.
		Assert.Equal (2, SetObject.SubTotal);
		Host.Seconds (3);
		BaseBihaviour[] followers = Host.Objects.Where (g => g.tag == "Subordinate").Select (g => g.GetComponent<BaseBihaviour> ()).ToArray ();
		Breed (followers[0], followers[1], 20);
		Assert.True (SetObject.SubTotal > 2);
		Assert.True (Count ("RutHearts(Clone)") > 0);
		// The overload with a child prefab births that child, with room made for one.
		SetObject.SubTotalMax = SetObject.SubTotal + 1;
		// Raising the cap by exactly one leaves room for this single birth.
		GameObject.Find ("Manager").GetComponent<SetObject> ().BirthSubChild (1, Vector2.zero, new GameObject ("Child"));
		Assert.Equal (1, Count ("Child(Clone)"));
	}

	[Fact]
	public void ExperienceAndLevels () {
		Play ("Map_0101");
		BaseBihaviour head = Creature ("Head");
		head.transform.position = new Vector3 (-1000, 0, 0);
		Host.Frames (1);
		Object.Instantiate (Game.DNA[500], head.transform.position, Quaternion.identity);
		GameObject near = (GameObject)Object.Instantiate (Game.DNA[100], head.transform.position + new Vector3 (40, 0, 0), Quaternion.identity);
		Host.Seconds (0.5f);
		// Collecting 500 points goes past the first level's 100, leaving 400 at level 2. The bar
		// then fills to 400 of the 900 needed for level 3.
		Assert.Equal (2, head.Level);
		Assert.Equal (400, head.ExpPoint);
		Assert.Equal ("Lv.2", head.transform.FindChild ("LevelText").GetComponent<Text> ().text);
		Assert.Equal (400f / 900, head.gameObject.GetComponentInChildren<ExperienceHandle> ().GetComponent<Image> ().fillAmount, 3);
		// The second drop, 40 units to the right, is pulled left toward the head.
		Assert.True (near.GetComponent<Rigidbody2D> ().velocity.x < 0);
		head.gameObject.AddComponent<BonusExpPoint> ();
		Host.Seconds (0.9f);
		// BonusExpPoint adds nothing for the first 0.9 s. By 1.1 s it has added 7900.
		Assert.Equal (400, head.ExpPoint);
		Host.Seconds (0.2f);
		Assert.Equal (8300, head.ExpPoint);
	}

	[Fact]
	public void StageProgress () {
		ToGoal ("Home");
		// The flag is saved as soon as the goal is reached, but the scene only moves to Map after
		// about 3 s.
		Host.Seconds (2.9f);
		Assert.Equal ("Home", Application.loadedLevelName);
		Assert.Equal (1, PlayerPrefs.GetInt ("Flg001"));
		Host.Seconds (0.2f);
		Assert.Equal ("Map", Application.loadedLevelName);
		Host.Frames (1);
		// One frame after Map loads, StageManager has read the flag into Stage[1].
		Assert.True (((StageManager)Object.FindObjectOfType (typeof (StageManager))).Stage[1].Progress);
	}

	[Fact]
	public void MapSelect () {
		PlayerPrefs.SetInt ("Flg001", 1);
		Play ("Map");
		GameObject open = GameObject.Find ("Map_0101");
		Host.Seconds (1);
		// With only Flg001 set, just the first stage is shown and enabled.
		Assert.Equal (1, open.GetComponent<CanvasGroup> ().alpha);
		Assert.True (open.GetComponent<Canvas> ().enabled);
		Assert.False (GameObject.Find ("Map_0102").GetComponent<Canvas> ().enabled);
		// The first press moves the camera onto the stage within 1.6 s. A second press on the same
		// stage fades in blue to that stage.
		open.GetComponent<MpSlct> ().OnMapStageDown ();
		Host.Seconds (1.6f);
		Assert.Equal (open.transform.position.x, Camera.main.transform.position.x, 3);
		open.GetComponent<MpSlct> ().OnMapStageDown ();
		FadesTo (Color.blue, "Map_0101");
	}

	[Fact]
	public void StatusPanel () {
		Play ("Map_0102");
		BaseBihaviour enemy = Creature ("Enemy");
		Click (enemy.transform.position);
		// Clicking an enemy opens a panel listing its species and level.
		Assert.StartsWith ("種名    : Split\nレベル: 5", TextOf ("ParameterText").text);
		Host.Seconds (0.5f);
		Assert.Equal (enemy.transform.position.x, GameObject.Find ("ParamPanel(Clone)").transform.position.x, 3);
		// Clicking another creature replaces the panel instead of adding a second one.
		Click (Creature ("Head").transform.position);
		Assert.Equal (1, Count ("ParamPanel(Clone)"));
		Assert.StartsWith ("種名    : Head", TextOf ("ParameterText").text);
	}

	[Fact]
	public void FollowerCounter () {
		Play ("Home");
		// Reads as followers over cap: 2 from Home's followers, 10 from Fresh.
		Assert.Equal ("2/10", TextOf ("SubTotal").text);
	}

	[Fact]
	public void SceneMoves () {
		Play ("Map_0101");
		BaseBihaviour head = Creature ("Head"), enemy = Creature ("Enemy");
		head.transform.position = new Vector3 (500, 500, 0);
		Application.LoadLevel ("Home");
		Host.Frames (2);
		// Moving to Home removes the map's enemy. The head is placed near the origin, its level
		// text 12 above it and its bar's parent 5 above it.
		Assert.True (enemy == null);
		Assert.InRange (head.transform.position.x, -7, 6);
		Assert.InRange (head.transform.position.y, -7, 6);
		Assert.Equal (head.transform.position.y + 12, head.transform.FindChild ("LevelText").position.y, 3);
		Assert.Equal (head.transform.position.y + 5, head.HitPointBar.transform.parent.position.y, 3);
		Application.LoadLevel ("Map");
		Host.Frames (2);
		// Map puts the head at this fixed point.
		Assert.Equal (new Vector3 (100, 100, 500), head.transform.position);
	}

	[Fact]
	public void DeadScreen () {
		Play ("Dead");
		// The dead screen is fully shown after 1 s, and a press leads back to Opening.
		Host.Seconds (1);
		Assert.Equal (1, GameObject.Find ("DeadCanvas").GetComponent<CanvasGroup> ().alpha);
		Host.Press (400, 300);
		FadesTo (Color.black, "Opening");
	}

	[Fact]
	public void TimedRemoval () {
		Play ("Home");
		GameObject popup = (GameObject)Object.Instantiate (Game.AttackValue, Vector3.zero, Quaternion.identity);
		// An attack popup lives about a second: it is still there at 0.9 s and gone by 1.1 s.
		Host.Seconds (0.9f);
		Assert.True (popup != null);
		Host.Seconds (0.2f);
		Assert.True (popup == null);
	}

	[Fact]
	public void FaceATarget () {
		Transform self = new GameObject ("self").transform, target = new GameObject ("target").transform;
		target.position = new Vector3 (-5, 0, 0);
		// LookAt2D turns the object so the given local axis points at the target. The up axis
		// toward a point straight above gives 0°, the right axis gives 90°, and the right axis
		// toward (-5, 0) gives 180°.
		self.LookAt2D (new Vector3 (0, 10, 0), Vector2.up);
		Assert.Equal (0, self.rotation.eulerAngles.z, 3);
		self.LookAt2D (new Vector3 (0, 10, 0), Vector2.right);
		Assert.Equal (90, self.rotation.eulerAngles.z, 3);
		self.LookAt2D (target, Vector2.right);
		Assert.Equal (180, self.rotation.eulerAngles.z, 3);
	}
}
