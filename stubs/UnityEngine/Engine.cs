// Stand-in for the Unity engine: the scene, its frame loop and the objects that the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
#pragma warning disable 660, 661

namespace UnityEngine {
	public static class Engine {
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<Coroutine> routines = new List<Coroutine> ();
		internal static readonly List<(GameObject obj, double at)> doomed = new List<(GameObject, double)> ();
		internal static double time;

		public static void NewScene () {
			scene.Clear ();
			routines.Clear ();
			doomed.Clear ();
			Input.axes.Clear ();
			time = 0;
		}
		// Takes an object and its children out of the scene, as a prefab that only Instantiate copies.
		public static GameObject Prefab (GameObject original) {
			foreach (GameObject g in original.Tree ())
				scene.Remove (g);
			return original;
		}
		public static void Step (float deltaTime) {
			Time.deltaTime = deltaTime;
			time += deltaTime;
			// No gravity acts here, unlike Unity, where a Rigidbody falls unless useGravity is
			// off.
			foreach (Rigidbody body in Live<Rigidbody> ()) {
				body.transform.position += body.velocity * deltaTime;
				body.velocity = body.velocity * (1 / (1 + body.drag * deltaTime));
			}
			List<Coroutine> waiting = new List<Coroutine> (routines);
			List<MonoBehaviour> behaviours = Live<MonoBehaviour> ();
			// Only Start and Update are called here; Unity also calls Awake, OnEnable and
			// FixedUpdate, which this loop never calls.
			foreach (MonoBehaviour b in behaviours) {
				if (b.started)
					continue;
				b.started = true;
				if (Call (b, "Start", null) is IEnumerator routine)
					b.StartCoroutine (routine);
			}
			foreach (MonoBehaviour b in behaviours)
				if (b.started && b.gameObject.activeInHierarchy)
					Call (b, "Update", null);
			foreach (Coroutine c in waiting)
				if (!c.done && c.Running && c.Ready)
					c.Resume ();
			routines.RemoveAll (c => c.done || !c.Running);
			foreach (var d in doomed.FindAll (d => d.at <= time))
				d.obj.Kill ();
			doomed.RemoveAll (d => d.at <= time);
		}
		static List<T> Live<T> () where T : Component {
			List<T> found = new List<T> ();
			foreach (GameObject g in scene)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is T t)
							found.Add (t);
			return found;
		}
		internal static object Call (MonoBehaviour b, string method, object value) {
			MethodInfo m = b.GetType ().GetMethod (method, Any);
			return m?.Invoke (b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new [] { value }, null);
		}
	}

	public class Object {
		static readonly MethodInfo cloner = typeof (object).GetMethod ("MemberwiseClone", Engine.Any);
		public virtual string name { get; set; }
		internal virtual bool destroyed => false;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) => !(a == b);

		// Copies the object with its children and components; references inside the copy point at the copies.
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = Copy (original, null, map);
			foreach (Object c in map.Values)
				if (c is Component && !(c is Transform))
					RemapFields (c, typeof (Component), map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject (original.name) { tag = original.tag, layer = original.layer };
			copy.components.Clear ();
			foreach (Component c in original.components) {
				Component twin = (Component)cloner.Invoke (c, null);
				twin.gameObject = copy;
				if (twin is MonoBehaviour b)
					b.started = false;
				copy.components.Add (twin);
				map [c] = twin;
			}
			map [original] = copy;
			copy.transform.children = new List<Transform> ();
			copy.transform.parentTransform = parent;
			parent?.children.Add (copy.transform);
			foreach (Transform child in original.transform.children)
				Copy (child.gameObject, copy.transform, map);
			return copy;
		}
		static void RemapFields (object target, Type stop, Dictionary<Object, Object> map) {
			for (Type t = target.GetType (); t != stop; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (Engine.Any | BindingFlags.DeclaredOnly))
					f.SetValue (target, Remap (f.GetValue (target), map));
		}
		static object Remap (object value, Dictionary<Object, Object> map) {
			if (value is Object o)
				return map.TryGetValue (o, out Object copy) ? copy : o;
			if (value is Array array) {
				array = (Array)array.Clone ();
				for (int i = 0; i < array.Length; i++)
					array.SetValue (Remap (array.GetValue (i), map), i);
				return array;
			}
			if (value == null || value is string || !value.GetType ().IsClass || !value.GetType ().IsDefined (typeof (SerializableAttribute), false))
				return value;
			object clone = cloner.Invoke (value, null);
			RemapFields (clone, typeof (object), map);
			return clone;
		}
		// Carried out at the end of the frame, or once the delay has passed.
		public static void Destroy (GameObject obj, float t = 0) {
			Engine.doomed.Add ((obj, Engine.time + t));
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal readonly List<Component> components = new List<Component> ();
		bool dead;
		internal override bool destroyed => dead;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.scene.Add (this);
		}
		public GameObject gameObject => this;
		public Transform transform => (Transform)components [0];
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) {
			// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
			// scripts.
			activeSelf = value;
		}
		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default;
		}
		public T GetComponentInChildren<T> () {
			// This searches inactive children too, unlike Unity, whose GetComponentInChildren
			// skips inactive objects by default.
			T found = GetComponent<T> ();
			for (int i = 0; found == null && i < transform.childCount; i++)
				found = transform.GetChild (i).gameObject.GetComponentInChildren<T> ();
			return found;
		}
		// Adding a RectTransform replaces the Transform, as in the engine; add it before parenting.
		public T AddComponent<T> () where T : Component, new () {
			T c = new T { gameObject = this };
			if (c is Transform && components.Count > 0)
				components [0] = c;
			else
				components.Add (c);
			return c;
		}
		/// <summary>
		/// A message that no component handles is dropped here silently; Unity, by default, logs an
		/// error when SendMessage finds no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour b)
					Engine.Call (b, methodName, value);
		}
		internal IEnumerable<GameObject> Tree () {
			yield return this;
			foreach (Transform child in transform.children)
				foreach (GameObject g in child.gameObject.Tree ())
					yield return g;
		}
		internal void Kill () {
			foreach (GameObject g in Tree ()) {
				g.dead = true;
				Engine.scene.Remove (g);
			}
			transform.parent = null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool destroyed => gameObject.destroyed;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component {
		internal bool started;

		// Runs to the first yield at once, as in the engine.
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			c.Resume ();
			if (!c.done)
				Engine.routines.Add (c);
			return c;
		}
		public Coroutine StartCoroutine (string methodName, object value) {
			return StartCoroutine ((IEnumerator)Engine.Call (this, methodName, value));
		}
		public static void print (object message) {
			Console.WriteLine (message);
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object wait;
		double until;

		internal bool Running => owner != null && owner.gameObject.activeInHierarchy;
		internal bool Ready => wait is Coroutine inner ? inner.done : Engine.time >= until;
		// One that waits for this one to end goes on at once.
		internal void Resume () {
			done = !routine.MoveNext ();
			if (done)
				Engine.routines.FindAll (c => c.wait == this).ForEach (c => c.Resume ());
			wait = routine.Current;
			until = Engine.time + (wait is WaitForSeconds w ? w.seconds : 0);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	// Position follows the parent's; rotation and scale are the object's own.
	public class Transform : Component {
		Vector3 localPosition;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}
		// Keeps the world position, as in the engine.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 world = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = world;
			}
		}
		public Transform root => parentTransform == null ? this : parentTransform.root;
		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
		public Vector3 right => rotation * Vector3.right;
		// In degrees, x from -90 to 90, as Quaternion.Euler takes them.
		public Vector3 eulerAngles {
			get {
				Vector3 f = rotation * Vector3.forward, u = rotation * new Vector3 (0, 1);
				return new Vector3 (MathF.Asin (-f.y), MathF.Atan2 (f.x, f.z), MathF.Atan2 (right.y, u.y)) * (180 / MathF.PI);
			}
		}
	}
}
