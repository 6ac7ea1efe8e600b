// Stand-in for the Unity engine's scene core: Object, GameObject, Component, Transform,
// MonoBehaviour and the frame loop (Engine, the host's side), with only Unity's rules that the
// game's scripts rely on. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Dead(Object o) => o is null || o.destroyed;
		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is null ? destroyed : ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			if (!Dead(obj)) Engine.pending.Add(obj);
		}
		/// <summary>There is one scene and it is never unloaded, so everything survives.</summary>
		public static void DontDestroyOnLoad(Object target) { }

		/// <summary>Copies the whole tree; references inside it point at the copies.</summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform))) {
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object inCopy)) f.SetValue(c, inCopy);
					}
				}
				c.Cloned();
			}
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(original.name) { tag = original.tag };
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				var k = (Component)c.MemberwiseClone();
				go.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in original.transform) Copy(child.gameObject, go.transform, map);
			return go;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; }

		/// <summary>A new object joins the scene; listing typeof(RectTransform) makes it a UI object.</summary>
		public GameObject(string name, params Type[] components) {
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		T Attach<T>(T c) where T : Component {
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T AddComponent<T>() where T : Component, new() => Attach(new T());
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>Objects destroyed this frame are still found until the frame ends.</summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();

		/// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		/// <summary>This object first, then its children depth first.</summary>
		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			foreach (Transform child in transform) {
				if (found != null) break;
				found = child.GetComponentInChildren<T>();
			}
			return found;
		}
		public T GetComponentInParent<T>() {
			T found = GetComponent<T>();
			return found != null || transform.parent is null ? found : transform.parent.GetComponentInParent<T>();
		}
		/// <summary>Gives a copy made by Instantiate its own state where a field copy would share it.</summary>
		internal virtual void Cloned() { }
	}

	public class Transform : Component, IEnumerable {
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Transform parent { get; private set; }

		public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
		public Vector3 position {
			get => parent is null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
			set {
				if (parent is null) { localPosition = value; return; }
				Vector3 d = value - parent.position, s = parent.lossyScale;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}

		public void SetParent(Transform newParent, bool worldPositionStays) {
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays) position = world;
		}
		public void Translate(Vector3 translation) => position = position + translation;
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class Coroutine : YieldInstruction { }

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>Calls the method after the given scaled time.</summary>
		public void Invoke(string methodName, float time) => Engine.timers.Add(new Engine.Timer(this, methodName, null, time));
		public void CancelInvoke() => Engine.Cancel(t => t.owner == this && t.method != null);
		public void CancelInvoke(string methodName) => Engine.Cancel(t => t.owner == this && t.method == methodName);
		/// <summary>Runs the routine up to its first yield now, then on in scaled time.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Engine.Resume(this, routine);
			return new Coroutine();
		}
		public static void print(object message) => Debug.Log(message);

		internal void Call(string method, params object[] args) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	/// <summary>
	/// The host's side of the engine, not Unity's API: the scene's objects, prefabs kept out of it,
	/// touches, and the frame: Start, Update, due Invoke calls and coroutines, trigger messages,
	/// then destruction.
	/// </summary>
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<Object> pending = new HashSet<Object>();
		internal static readonly List<Timer> timers = new List<Timer>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		internal class Timer {
			internal readonly MonoBehaviour owner;
			internal readonly string method;
			internal readonly IEnumerator routine;
			internal float left;
			internal bool dead;
			internal Timer(MonoBehaviour owner, string method, IEnumerator routine, float left) {
				this.owner = owner; this.method = method; this.routine = routine; this.left = left;
			}
		}

		/// <summary>Empties the scene and the engine's state for a new one.</summary>
		public static void Reset() {
			objects.Clear();
			pending.Clear();
			timers.Clear();
			touching.Clear();
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			Input.queued = Input.current = null;
		}

		/// <summary>Takes the object's tree out of the scene; only Instantiate's copies play.</summary>
		public static void Prefab(GameObject root) {
			objects.Remove(root);
			foreach (Transform child in root.transform) Prefab(child.gameObject);
		}

		/// <summary>A touch at a screen pixel, seen for the whole next frame.</summary>
		public static void Touch(Vector2 pixel) => Input.queued = pixel;

		public static void Frame(float seconds) {
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Input.current = Input.queued;
			Input.queued = null;
			List<MonoBehaviour> behaviours = Live<MonoBehaviour>();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started)) {
				b.started = true;
				if (Alive(b)) b.Call("Start");
			}
			foreach (MonoBehaviour b in behaviours) {
				if (b.enabled && Alive(b)) b.Call("Update");
			}
			RunTimers();
			Triggers();
			foreach (Object o in pending.ToList()) {
				o.destroyed = true;
				if (o is Component c) c.gameObject.components.Remove(c);
				else if (o is GameObject go) Remove(go);
			}
			pending.Clear();
			Input.current = null;
		}

		static void Remove(GameObject go) {
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform) Remove(child.gameObject);
		}

		internal static List<T> Live<T>() => objects.ToList().SelectMany(o => o.components.OfType<T>()).ToList();

		/// <summary>Neither destroyed nor waiting to be destroyed at the end of this frame.</summary>
		internal static bool Alive(Component c) {
			if (c.destroyed || pending.Contains(c)) return false;
			for (Transform t = c.transform; t is not null; t = t.parent) {
				if (t.gameObject.destroyed || pending.Contains(t.gameObject)) return false;
			}
			return true;
		}

		internal static void Cancel(Predicate<Timer> which) {
			foreach (Timer t in timers.Where(t => which(t))) t.dead = true;
			timers.RemoveAll(which);
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) {
				timers.Add(new Timer(owner, null, routine, routine.Current is WaitForSeconds w ? w.seconds : 0f));
			}
		}

		static void RunTimers() {
			foreach (Timer t in timers.ToList()) {
				if (t.dead) continue;
				if (!Alive(t.owner)) { timers.Remove(t); continue; }
				t.left -= Time.deltaTime;
				if (t.left > 1e-4f) continue;
				timers.Remove(t);
				t.dead = true;
				if (t.method != null) t.owner.Call(t.method);
				else Resume(t.owner, t.routine);
			}
		}

		static void Triggers() {
			List<Collider2D> colliders = Colliders().ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && a.bounds.Overlaps(b.bounds)) now.Add((a, b));
				}
			}
			// Parting, or one side destroyed, ends the contact for both.
			foreach ((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p))) {
				Message(a, b, "OnTriggerExit2D");
			}
			foreach ((Collider2D a, Collider2D b) in now) {
				if (Alive(a) && Alive(b)) Message(a, b, touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
			}
			touching = now;
		}

		static void Message(Collider2D a, Collider2D b, string method) {
			if (!a.gameObject.destroyed) foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Call(method, b);
			if (!b.gameObject.destroyed) foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Call(method, a);
		}

		internal static IEnumerable<Collider2D> Colliders() => Live<Collider2D>().Where(Alive);
	}
}
