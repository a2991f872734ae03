// Stand-in for the Unity engine (Unity is not rebuilt): the objects, components and frames that the
// scripts call, and Engine, through which the start registers its scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The host's side: scenes in build order, the objects of the loaded scene and the frame loop.
	/// </summary>
	public static class Engine {
		public static List<(string name, Action build)> scenes = new List<(string, Action)>();
		public static string scene;
		public static bool quit;
		internal static int next = -1;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static List<(Object obj, float time)> destroys = new List<(Object, float)>();

		public static List<GameObject> Live() => objects.Where(o => o.activeInHierarchy).ToList();

		internal static void Destroy(Object obj, float t) => destroys.Add((obj, Time.time + t));

		/// <summary>
		/// Start, Update, due Invokes, coroutines and OnGUI; then destroys and a scene load.
		/// </summary>
		public static void Frame(float deltaTime) {
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			GUI.drawn = null;
			List<Behaviour> all = objects.SelectMany(o => o.GetComponents<Behaviour>()).ToList();
			List<Behaviour> live = all.Where(b => b.gameObject.activeInHierarchy).ToList();
			foreach (Behaviour b in live.Where(b => b.enabled && !b.started).ToList()) {
				b.started = true;
				b.Send("Start");
			}
			foreach (Behaviour b in live) if (b.enabled && b.started) b.Send("Update");
			foreach (var i in invokes.Where(i => i.time <= Time.time).ToList()) {
				invokes.Remove(i);
				if (!i.target.gameObject.destroyed) i.target.Send(i.method);
			}
			foreach (MonoBehaviour b in all.OfType<MonoBehaviour>()) b.Resume(b.gameObject.activeInHierarchy);
			foreach (Behaviour b in live) if (b.enabled) b.Send("OnGUI");
			foreach (var d in destroys.Where(d => d.time <= Time.time).ToList()) {
				destroys.Remove(d);
				Remove(d.obj);
			}
			if (next >= 0) Load();
		}

		static void Remove(Object obj) {
			if (obj is Component c) {
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject o = (GameObject)obj;
			o.destroyed = true;
			objects.Remove(o);
			foreach (Transform child in o.transform.children.ToList()) Remove(child.gameObject);
			o.transform.parent = null;
		}

		static void Load() {
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			scene = scenes[next].name;
			Action build = scenes[next].build;
			next = -1;
			build();
			// Awake goes only to scripts that are live at load. An object activated later never
			// gets it, unlike Unity, which sends Awake when an inactive object is first activated.
			foreach (MonoBehaviour b in Live().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList()) b.Send("Awake");
		}
	}

	public class Object {
		public string name;

		public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = source.Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is Component c ? (T)(Object)copy.components[source.components.IndexOf(c)] : (T)(Object)copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		/// <summary>Live: it and all its parents active.</summary>
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public void SendMessage(string methodName) {
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) b.Send(methodName);
		}

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(o => o.tag == tag).ToArray();

		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1)) copy.components.Add(c.Copy(copy));
			foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component Copy(GameObject owner) {
			// MemberwiseClone shares arrays, lists and references with the original. Unity's
			// Instantiate instead copies serialized fields and points references inside the copied
			// hierarchy at the copies.
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}

		/// <summary>
		/// Calls a message such as Update by name, public or not. As in Unity, an exception is logged
		/// and the frame goes on.
		/// </summary>
		internal object Send(string method) {
			try {
				return GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
				return null;
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour {
		List<(IEnumerator routine, float time)> routines = new List<(IEnumerator, float)>();

		public void StartCoroutine(IEnumerator routine) => Step(routine);
		public void StartCoroutine(string methodName) => Step((IEnumerator)Send(methodName));
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.target == this && i.method == methodName);
		public static void print(object message) => Debug.Log(message);

		void Step(IEnumerator routine) {
			// A yield other than WaitForSeconds is due at once. A routine started in Update
			// therefore steps again in that same frame's Resume pass, where Unity would wait for
			// the next frame.
			if (routine.MoveNext()) routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal void Resume(bool live) {
			if (!live) routines.Clear();
			foreach (var r in routines.Where(r => r.time <= Time.time).ToList()) {
				routines.Remove(r);
				Step(r.routine);
			}
		}
	}

	public class Transform : Component {
		/// <summary>
		/// Always world space: moving a parent leaves its children where they are, unlike Unity,
		/// where children follow.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 forward => rotation * Vector3.forward;

		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);

		public Transform Find(string name) => children.Find(c => c.gameObject.name == name);
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}
