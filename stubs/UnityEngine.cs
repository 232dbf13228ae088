// Stand-in for the Unity engine: objects, components, the scene and the frame loop that the host runs.
// Only what the game's scripts call; no physics, rendering, input or editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		internal static readonly List<KeyValuePair<GameObject, float>> dueDestroys = new List<KeyValuePair<GameObject, float>>();

		public static GameObject Instantiate(GameObject original) {
			return original.CopyTo(null, original.name + "(Clone)");
		}

		/// <summary>
		/// The rotation is ignored here; Unity applies it to the copy.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var copy = Instantiate(original);
			copy.transform.localPosition = position;
			return copy;
		}

		/// <summary>
		/// Only a GameObject is accepted here, and a component throws, whereas Unity removes that
		/// component from its object.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) {
			dueDestroys.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Time.realtimeSinceStartup + t));
		}

		public static T FindObjectOfType<T>() {
			return GameObject.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
		}

		public override string ToString() {
			return name;
		}

		internal static void DestroyDue() {
			foreach (var due in dueDestroys.Where(d => d.Value <= Time.realtimeSinceStartup).ToList()) {
				dueDestroys.Remove(due);
				DestroyNow(due.Key);
			}
		}

		internal static void DestroyNow(GameObject root) {
			if (root.destroyed) {
				return;
			}
			// Only OnDestroy is sent here; Unity first sends OnDisable to enabled behaviours.
			foreach (var go in root.Self().ToList()) {
				go.destroyed = true;
				foreach (var c in go.components.ToList()) {
					Application.Send(c, "OnDestroy");
				}
			}
			if (root.transform.parent == null) {
				GameObject.roots.Remove(root);
			} else {
				root.transform.parent.children.Remove(root.transform);
			}
		}
	}

	public sealed class GameObject : Object {
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			roots.Add(this);
		}

		/// <summary>
		/// No Awake or OnEnable is called here, unlike Unity, which calls them inside AddComponent;
		/// in this stub OnEnable and Start wait for the next frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>
		/// Inactive children are included, unlike Unity, which skips them by default.
		/// </summary>
		public T[] GetComponentsInChildren<T>() {
			return Self().SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public void SetActive(bool value) {
			active = value;
		}

		public bool activeSelf { get { return active; } }

		internal bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Inactive objects are found too and only whole names match, unlike Unity, which returns
		/// active objects only and accepts paths.
		/// </summary>
		public static GameObject Find(string name) {
			return All().FirstOrDefault(g => g.name == name);
		}

		/// <summary>
		/// This object, then its children depth-first.
		/// </summary>
		internal IEnumerable<GameObject> Self() {
			yield return this;
			foreach (var child in transform.children) {
				foreach (var go in child.gameObject.Self()) {
					yield return go;
				}
			}
		}

		internal static List<GameObject> All() {
			return roots.SelectMany(r => r.Self()).ToList();
		}

		internal GameObject CopyTo(Transform parent, string copyName) {
			var copy = new GameObject(copyName);
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.active = active;
			foreach (var c in components.Skip(1)) {
				copy.components.Add(c.CopyTo(copy));
			}
			foreach (var child in transform.children) {
				child.gameObject.CopyTo(copy.transform, child.gameObject.name);
			}
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public override string ToString() {
			return gameObject.name;
		}

		internal Component CopyTo(GameObject owner) {
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			var behaviour = copy as Behaviour;
			if (behaviour != null) {
				behaviour.started = behaviour.wasOn = false;
			}
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started, wasOn;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) {
			var r = new Application.Routine { owner = this, body = routine };
			Application.routines.Add(r);
			Application.Step(r);
		}
	}

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;

		/// <summary>
		/// localPosition is kept, unlike Unity, where assigning a parent keeps the world position.
		/// </summary>
		public Transform parent {
			get { return _parent; }
			set {
				if (_parent != null) {
					_parent.children.Remove(this);
				} else {
					GameObject.roots.Remove(gameObject);
				}
				_parent = value;
				if (value != null) {
					value.children.Add(this);
				} else {
					GameObject.roots.Add(gameObject);
				}
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		public IEnumerator GetEnumerator() {
			return children.ToList().GetEnumerator();
		}
	}

	public static class Application {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		internal static readonly List<Routine> routines = new List<Routine>();
		public static string loadedLevelName { get; private set; }
		/// <summary>
		/// Stand-in only: settable, so that a test can take the device offline.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Stand-in only: the host's scene builder, which LoadLevel calls with the level's name.
		/// </summary>
		public static Action<string> SceneBuilder;

		public static void LoadLevel(string name) {
			foreach (var root in GameObject.roots.ToList()) {
				Object.DestroyNow(root);
			}
			Object.dueDestroys.Clear();
			routines.Clear();
			loadedLevelName = name;
			SceneBuilder(name);
		}

		/// <summary>
		/// Stand-in only: runs frames for that much game time, one frame at least.
		/// </summary>
		public static void Run(float seconds) {
			for (int i = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)); i > 0; i--) {
				Frame();
			}
		}

		static void Frame() {
			Time.frames++;
			var objects = GameObject.All();
			foreach (bool starting in new[] { true, false }) {
				foreach (var go in objects) {
					foreach (var b in go.components.OfType<Behaviour>().ToList()) {
						bool on = b.enabled && go.activeInHierarchy;
						if (starting) {
							// OnDisable is never sent when a behaviour turns off, though Unity
							// sends it.
							bool enabling = on && !b.wasOn;
							b.wasOn = on;
							if (enabling) {
								Send(b, "OnEnable");
							}
							if (on && !b.started) {
								b.started = true;
								Send(b, "Start");
							}
						} else if (on && b.started) {
							Send(b, "Update");
						}
					}
				}
			}
			foreach (var r in routines.ToList()) {
				if (!r.owner.gameObject.activeInHierarchy) {
					routines.Remove(r);
				} else if (r.frame < Time.frames && r.until <= Time.realtimeSinceStartup && routines.Contains(r)) {
					Step(r);
				}
			}
			foreach (var animator in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Animator>())) {
				if (animator.enabled) {
					animator.Advance();
				}
			}
			Object.DestroyDue();
		}

		internal static void Step(Routine r) {
			r.frame = Time.frames;
			bool more = false;
			Guard(() => more = r.body.MoveNext());
			var wait = more ? r.body.Current as WaitForSeconds : null;
			r.until = wait == null ? 0 : Time.realtimeSinceStartup + wait.seconds;
			if (!more) {
				routines.Remove(r);
			}
		}

		/// <summary>
		/// Calls a message such as Start or Update by name, public or private, as Unity does.
		/// </summary>
		internal static void Send(object target, string message) {
			var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null) {
				Guard(() => method.Invoke(target, null));
			}
		}

		static void Guard(Action action) {
			try {
				action();
			} catch (Exception e) {
				Debug.LogException(e is TargetInvocationException ? e.InnerException : e);
			}
		}
	}
}
