// Stand-in for the Unity engine: the host side, not Unity API. It runs the frames, keeps prefabs out of
// the scene, sets serialized fields, feeds the mouse and builds scenes; the start and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public const float DeltaTime = 0.02f;
		const float Epsilon = 0.001f;
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal class Call {
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due, rate;
			public int frame;
		}

		internal static List<GameObject> scene = new List<GameObject> ();
		static List<Component> fresh = new List<Component> (), live = new List<Component> ();
		internal static List<Call> invokes = new List<Call> (), routines = new List<Call> ();
		static List<KeyValuePair<Object, float>> timers = new List<KeyValuePair<Object, float>> ();
		static HashSet<(CircleCollider2D, CircleCollider2D)> contacts = new HashSet<(CircleCollider2D, CircleCollider2D)> ();
		static Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		internal static int frame;
		internal static float time;
		internal static string level = "", nextLevel;

		public static IEnumerable<GameObject> Objects { get { return scene.ToArray (); } }

		public static void Reset () {
			foreach (GameObject g in scene) {
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			scene.Clear (); fresh.Clear (); live.Clear (); invokes.Clear (); routines.Clear ();
			timers.Clear (); contacts.Clear (); builders.Clear ();
			PlayerPrefs.DeleteAll ();
			Random.source = new System.Random (1);
			frame = 0; time = 0; level = ""; nextLevel = null;
			Input.held = false; Input.mousePosition = Vector3.zero;
		}

		public static void Scene (string name, Action build) { builders[name] = build; }

		// Loads the first scene at once.
		public static void Start (string name) {
			level = name;
			builders[name] ();
		}

		// Takes the object and its children out of the scene: no messages, no physics, not found.
		public static void Prefab (GameObject g) {
			scene.Remove (g);
			fresh.RemoveAll (c => c.go == g);
			foreach (Transform child in g.transform) Prefab (child.gameObject);
		}

		// Sets a field by name, as the scene loader sets a serialized field.
		public static void Set (Object target, string field, object value) {
			for (Type t = target.GetType (); t != null; t = t.BaseType) {
				FieldInfo f = t.GetField (field, Members);
				if (f != null) { f.SetValue (target, value); return; }
			}
			throw new ArgumentException (field);
		}

		public static void Press (float x, float y) {
			Input.mousePosition = new Vector3 (x, y, 0);
			Input.held = true;
			Input.pressFrame = frame + 1;
		}

		public static void Release () { Input.held = false; }

		public static void Seconds (float seconds) { Frames ((int)Math.Round (seconds / DeltaTime)); }

		public static void Frames (int count) {
			for (int i = 0; i < count; i++) Frame ();
		}

		static void Frame () {
			frame++;
			time = frame * DeltaTime;
			// Components added since the last frame get Awake and Start only here, at the start of
			// the next frame. Unity calls Awake inside AddComponent or Instantiate.
			while (fresh.Count > 0) {
				Component[] batch = fresh.ToArray ();
				fresh.Clear ();
				foreach (Component c in batch) Send (c, "Awake");
				foreach (Component c in batch) if (!c.destroyed) Send (c, "Start");
				live.AddRange (batch.Where (c => !c.destroyed));
			}
			// FixedUpdate runs exactly once per frame, before Update. Unity runs it on its own
			// fixed step, which can be zero or several times in a frame.
			Each ("FixedUpdate");
			Physics ();
			Each ("Update");
			foreach (Call call in invokes.ToArray ()) {
				if (call.owner.destroyed) invokes.Remove (call);
				else if (time >= call.due - Epsilon && invokes.Contains (call)) {
					if (call.rate < 0) invokes.Remove (call);
					else call.due += call.rate;
					Send (call.owner, call.method);
				}
			}
			foreach (Call call in routines.ToArray ()) {
				if (call.owner.destroyed) routines.Remove (call);
				else if (call.frame < frame && time >= call.due - Epsilon) Step (call);
			}
			foreach (KeyValuePair<Object, float> timer in timers.ToArray ())
				if (time >= timer.Value - Epsilon) { timers.Remove (timer); DestroyNow (timer.Key); }
			if (nextLevel != null) {
				foreach (GameObject g in scene.ToArray ()) if ((object)g.t.parent == null && !g.keep) DestroyNow (g);
				level = nextLevel;
				nextLevel = null;
				if (builders.ContainsKey (level)) builders[level] ();
			}
		}

		internal static void Step (Call call) {
			bool more = false;
			try { more = call.routine.MoveNext (); }
			catch (Exception e) { Console.WriteLine (e); }
			if (!more) { routines.Remove (call); return; }
			WaitForSeconds wait = call.routine.Current as WaitForSeconds;
			call.due = time + (wait == null ? 0 : wait.seconds);
			call.frame = frame;
		}

		static void Each (string message) {
			foreach (Component c in live.ToArray ())
				if (!c.destroyed && c is MonoBehaviour && ((Behaviour)c).enabled) Send (c, message);
		}

		// Finds the message by name on the type and its base types, whatever its access.
		static void Send (Component c, string message, object argument = null) {
			for (Type t = c.GetType (); t != typeof (MonoBehaviour) && t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethod (message, Members);
				if (m == null) continue;
				try { m.Invoke (c, m.GetParameters ().Length == 0 ? null : new object[] { argument }); }
				catch (TargetInvocationException e) { Console.WriteLine (e.InnerException); }
				return;
			}
		}

		internal static IEnumerable<T> All<T> () {
			return scene.SelectMany (g => g.components).OfType<T> ().ToArray ();
		}

		static void Physics () {
			foreach (Rigidbody2D body in All<Rigidbody2D> ()) {
				body.velocity = body.velocity * (1 / (1 + body.drag * DeltaTime));
				body.transform.position += (Vector3)(body.velocity * DeltaTime);
			}
			CircleCollider2D[] colliders = All<CircleCollider2D> ().Where (c => c.enabled).ToArray ();
			HashSet<(CircleCollider2D, CircleCollider2D)> now = new HashSet<(CircleCollider2D, CircleCollider2D)> ();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++) {
					CircleCollider2D a = colliders[i], b = colliders[j];
					// Any two enabled circles on different objects touch, with no Rigidbody2D
					// needed and nothing pushed apart. Unity reports contacts only when one side
					// has a Rigidbody2D, and it separates solid colliders.
					if (a.go != b.go && ((Vector2)a.transform.position - (Vector2)b.transform.position).magnitude <= a.radius + b.radius) now.Add ((a, b));
				}
			foreach ((CircleCollider2D, CircleCollider2D) pair in now)
				Contact (pair, contacts.Contains (pair) ? "Stay" : "Enter");
			foreach ((CircleCollider2D, CircleCollider2D) pair in contacts)
				if (!now.Contains (pair) && !pair.Item1.destroyed && !pair.Item2.destroyed) Contact (pair, "Exit");
			contacts = now;
		}

		static void Contact ((CircleCollider2D a, CircleCollider2D b) pair, string phase) {
			bool trigger = pair.a.isTrigger || pair.b.isTrigger;
			// Solid contacts get Enter and Exit but no Stay, whereas Unity sends OnCollisionStay2D
			// on each physics step while they touch.
			if (!trigger && phase == "Stay") return;
			foreach ((Collider2D self, Collider2D other) in new[] { (pair.a, pair.b), (pair.b, pair.a) }) {
				object argument = trigger ? (object)other : new Collision2D { gameObject = other.gameObject };
				foreach (Component c in self.go.components.ToArray ())
					if (c is MonoBehaviour) Send (c, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", argument);
			}
		}

		internal static Component Add (GameObject g, Type type) {
			Component c = (Component)Activator.CreateInstance (type, true);
			c.go = g;
			g.components.Add (c);
			if (scene.Contains (g)) fresh.Add (c);
			return c;
		}

		// Clones the hierarchy; fields that point into the original point into the clone.
		internal static GameObject Clone (GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject root = Copy (original, null, map);
			root.name = original.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map.ToArray ())
				if (pair.Key is Component && !(pair.Key is Transform))
					for (Type t = pair.Key.GetType (); t != typeof (Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields (Members))
							if (f.IsPublic || f.IsDefined (typeof (SerializeField))) {
								object value = f.GetValue (pair.Key);
								Object target;
								if (value is Object && map.TryGetValue ((Object)value, out target)) value = target;
								f.SetValue (pair.Value, value);
							}
			return root;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject g = new GameObject (original.name);
			g.tag = original.tag;
			map[original] = g;
			map[original.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.rotation = original.transform.rotation;
			g.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) map[c] = Add (g, c.GetType ());
			foreach (Transform child in original.transform) Copy (child.gameObject, g.transform, map);
			return g;
		}

		internal static void DestroyLater (Object obj, float delay) {
			timers.Add (new KeyValuePair<Object, float> (obj, time + delay));
		}

		static void DestroyNow (Object obj) {
			if (obj.destroyed) return;
			obj.destroyed = true;
			GameObject g = obj as GameObject;
			if ((object)g == null) {
				Component c = (Component)obj;
				c.go.components.Remove (c);
				live.Remove (c);
				return;
			}
			foreach (Transform child in g.t) DestroyNow (child.go);
			foreach (Component c in g.components) c.destroyed = true;
			g.t.parent = null;
			g.t.destroyed = true;
			scene.Remove (g);
			live.RemoveAll (c => c.go == g);
			fresh.RemoveAll (c => c.go == g);
		}
	}
}
