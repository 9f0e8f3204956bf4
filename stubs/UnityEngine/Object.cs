// Stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	public class Object {
		string objectName = "";
		internal bool destroyed;

		// Using a destroyed object throws, as in Unity.
		internal void Check () { if (destroyed) throw new InvalidOperationException (name + " has been destroyed"); }

		public string name {
			get { Component c = this as Component; return (object)c != null ? c.go.name : objectName; }
			set { Component c = this as Component; if ((object)c != null) c.go.name = value; else objectName = value; }
		}

		// A destroyed object equals null, as in Unity.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be cloned here. Unity also takes a component, clones its whole
			// object and returns the matching component.
			return Host.Clone ((GameObject)original, position, rotation);
		}
		public static void Destroy (Object obj, float t = 0) { Host.DestroyLater (obj, t); }
		/// <summary>
		/// The cast makes a component argument throw here. Unity applies DontDestroyOnLoad to that
		/// component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object obj) { ((GameObject)obj).keep = true; }
		public static Object FindObjectOfType (Type type) {
			foreach (GameObject g in Host.scene)
				foreach (Component c in g.components) if (type.IsInstanceOfType (c)) return c;
			return null;
		}
	}

	public class ScriptableObject : Object {}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal readonly Transform t;
		internal List<Component> components = new List<Component> ();
		internal bool keep;

		public GameObject (string name) {
			this.name = name;
			t = new Transform ();
			t.go = this;
			Host.scene.Add (this);
		}
		public GameObject gameObject { get { Check (); return this; } }
		public Transform transform { get { Check (); return t; } }
		public T AddComponent<T> () where T : Component { return (T)Host.Add (this, typeof (T)); }
		public T GetComponent<T> () {
			foreach (Component c in components) if (c is T) return (T)(object)c;
			return default (T);
		}
		public T GetComponentInChildren<T> () {
			T found = GetComponent<T> ();
			foreach (Transform child in transform) if (found == null) found = child.gameObject.GetComponentInChildren<T> ();
			return found;
		}
		public static GameObject Find (string name) { return Host.scene.Find (g => g.name == name); }
		public static GameObject FindGameObjectWithTag (string tag) { return Host.scene.Find (g => g.tag == tag); }
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { Check (); return go; } }
		public Transform transform { get { Check (); return go.t; } }
		public T GetComponent<T> () { return go.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Host.invokes.Add (new Host.Call { owner = this, method = methodName, due = Host.time + time, rate = repeatRate });
		}
		public void CancelInvoke (string methodName) { Host.invokes.RemoveAll (c => c.owner == this && c.method == methodName); }
		public void StartCoroutine (IEnumerator routine) {
			Check ();
			Host.Call call = new Host.Call { owner = this, routine = routine };
			Host.routines.Add (call);
			Host.Step (call);
		}
	}

	// Position is world: the parent's position plus the local offset; rotation is kept per transform.
	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 position {
			// The parent's rotation and scale are ignored. Unity rotates and scales the local
			// offset by the parent's.
			get { return (object)parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = (object)parentTransform == null ? value : value - parentTransform.position; }
		}
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if ((object)parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if ((object)value != null) value.children.Add (this);
				position = world;
			}
		}
		public Transform FindChild (string name) { return children.Find (c => c.name == name); }
		/// <summary>
		/// Translate adds the offset along the world axes. Unity's default moves along the
		/// transform's own rotated axes.
		/// </summary>
		public void Translate (float x, float y, float z) { position += new Vector3 (x, y, z); }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }
	}
}
