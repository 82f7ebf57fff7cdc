// Stands in for the Unity engine's player loop, with the few calls a host needs: build prefabs, load a level,
// step frames, press and release the mouse, read the frame's screen record, reset between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class GuiItem {
		public string kind, text, image, style;
		public Rect rect;
		public Color color;

		public override string ToString () {
			return kind + " " + rect + " " + (image != null || text == null ? "[" + image + "]" : "\"" + text.Replace ("\n", "\\n") + "\"")
				+ (style == null ? "" : " " + style) + (color.a > 0 ? " " + color : "");
		}
	}

	public static class Engine {
		internal class Coroutine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator routine;
			public float resumeAt;
			public int frame;
		}

		public static readonly List<Action> levels = new List<Action> ();
		public static readonly List<GuiItem> screen = new List<GuiItem> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>> ();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static int frame;
		internal static int pendingLevel = -1;
		internal static bool held, pressBegan, pressUsed;
		internal static Vector2 point;

		public static IEnumerable<GameObject> Objects { get { return objects.Where (o => o.Alive); } }

		// a GameObject that does not live in the scene, to be instantiated
		public static GameObject Prefab (string name) { return new GameObject (name, false); }

		public static void Reset () {
			foreach (GameObject o in objects.ToArray ()) {
				DestroyNow (o);
			}
			coroutines.Clear ();
			doomed.Clear ();
			touching.Clear ();
			screen.Clear ();
			frame = 0;
			pendingLevel = -1;
			held = pressBegan = false;
			AudioListener.volume = 1;
			Random.generator = new System.Random (0);
		}

		public static void LoadLevel (int index) {
			foreach (GameObject o in objects.ToArray ()) {
				if (!o.keepOnLoad && !(o.transform.parent != null && o.transform.parent.gameObject.keepOnLoad)) {
					DestroyNow (o);
				}
			}
			levels[index] ();
		}

		public static void Press (float x, float y) {
			held = pressBegan = true;
			point = new Vector2 (x, y);
		}

		public static void Release () { held = false; }

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round (seconds / Time.deltaTime); i++) {
				Step ();
			}
		}

		public static void Step () {
			frame++;
			foreach (MonoBehaviour b in Behaviours (false)) {
				b.started = true;
				Call (b, "Start");
			}
			Each ("FixedUpdate");
			foreach (GameObject o in objects.ToArray ()) {
				Rigidbody body = o.rigidbody;
				if (body != null) {
					// Bodies move only by velocity times deltaTime, with no gravity, drag or
					// collision response, unlike Unity's Rigidbody, which falls under gravity by
					// default.
					o.transform.position = o.transform.position + body.velocity * Time.deltaTime;
				}
			}
			Triggers ();
			Each ("Update");
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (coroutines.Contains (c) && c.frame < frame && Time.time >= c.resumeAt - 1e-4f) {
					Advance (c);
				}
			}
			foreach (GameObject o in objects.ToArray ()) {
				Animation animation = o.animation;
				if (animation != null) {
					animation.Advance (Time.deltaTime);
				}
			}
			screen.Clear ();
			pressUsed = false;
			Each ("OnGUI");
			foreach (var d in doomed.ToArray ()) {
				if (d.Value <= Time.time + 1e-4f) {
					doomed.Remove (d);
					DestroyNow (d.Key);
				}
			}
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				LoadLevel (level);
			}
			pressBegan = false;
		}

		static IEnumerable<MonoBehaviour> Behaviours (bool started) {
			return objects.ToArray ().SelectMany (o => o.components.ToArray ()).OfType<MonoBehaviour> ()
				.Where (b => b.started == started).ToList ();
		}

		static void Each (string message) {
			foreach (MonoBehaviour b in Behaviours (true)) {
				Call (b, message);
			}
		}

		// sends OnTriggerEnter to both objects when two boxes begin to overlap, OnTriggerExit when they stop
		static void Triggers () {
			// Every pair of live boxes is tested as axis-aligned boxes, ignoring rotation, and
			// needs no Rigidbody or isTrigger; Unity sends OnTriggerEnter only when a trigger
			// collider and a Rigidbody are involved.
			List<BoxCollider> boxes = objects.SelectMany (o => o.components).OfType<BoxCollider> ().Where (c => c.Alive).ToList ();
			var now = new HashSet<(BoxCollider, BoxCollider)> ();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					if (Overlap (boxes[i], boxes[j])) {
						now.Add ((boxes[i], boxes[j]));
					}
				}
			}
			foreach (var pair in now.Where (p => !touching.Contains (p)).ToList ()) {
				Touch (pair, "OnTriggerEnter");
			}
			foreach (var pair in touching.Where (p => !now.Contains (p)).ToList ()) {
				Touch (pair, "OnTriggerExit");
			}
			touching = now;
		}

		static void Touch ((BoxCollider, BoxCollider) pair, string message) {
			foreach (var (self, other) in new[] { (pair.Item1, pair.Item2), (pair.Item2, pair.Item1) }) {
				if (self.Alive && other.Alive) {
					foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour> ().ToArray ()) {
						Call (b, message, other);
					}
				}
			}
		}

		static bool Overlap (BoxCollider a, BoxCollider b) {
			Vector3 d = (a.transform.position + a.center) - (b.transform.position + b.center);
			Vector3 s = (a.size + b.size) / 2;
			return Math.Abs (d.x) < s.x && Math.Abs (d.y) < s.y && Math.Abs (d.z) < s.z;
		}

		internal static bool Draw (string kind, Rect rect, string text, Texture image, GUIStyle style) {
			screen.Add (new GuiItem { kind = kind, rect = rect, text = text, image = image == null ? null : image.name,
				style = style == null ? null : style.name, color = style == null ? new Color () : style.normal.textColor });
			// A Button reports true in the frame the press begins inside it, and only for the
			// first such button drawn that frame; Unity's GUI.Button returns true when the mouse
			// is released over it.
			if (kind == "Button" && pressBegan && !pressUsed && rect.Contains (point)) {
				pressUsed = true;
				return true;
			}
			return false;
		}

		internal static MethodInfo FindMethod (Type type, string name) {
			if (!methods.TryGetValue ((type, name), out MethodInfo found)) {
				for (Type t = type; found == null && t != null; t = t.BaseType) {
					found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (m => m.Name == name);
				}
				methods[(type, name)] = found;
			}
			return found;
		}

		internal static object Invoke (MethodInfo method, object target, params object[] args) {
			return method.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static void Call (MonoBehaviour b, string message, params object[] args) {
			MethodInfo m = FindMethod (b.GetType (), message);
			if (m != null && b.Alive) {
				Invoke (m, b, args);
			}
		}

		internal static void Awaken (Component c) {
			if (c is MonoBehaviour b) {
				Call (b, "Awake");
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, string name) {
			var c = new Coroutine { owner = owner, name = name, routine = (IEnumerator)Invoke (FindMethod (owner.GetType (), name), owner) };
			coroutines.Add (c);
			Advance (c);
		}

		static void Advance (Coroutine c) {
			if (!c.owner.Alive || !c.routine.MoveNext ()) {
				coroutines.Remove (c);
				return;
			}
			c.frame = frame;
			c.resumeAt = Time.time + (c.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		internal static void DestroyAt (Object obj, float time) {
			doomed.Add (new KeyValuePair<Object, float> (obj, time));
		}

		internal static void DestroyNow (Object obj) {
			if (obj is GameObject o) {
				foreach (Transform child in o.transform.children.ToArray ()) {
					DestroyNow (child.gameObject);
				}
				objects.Remove (o);
			}
			obj.destroyed = true;
		}

		// a live copy of the whole hierarchy; references inside the original point at the copy's own parts
		internal static GameObject Clone (GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object> ();
			var made = new List<GameObject> ();
			GameObject root = Copy (original, null, map, made);
			root.name = original.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (var pair in map.ToList ()) {
				if (pair.Key is Component source && !(source is Transform)) {
					// Only public fields are copied, and arrays and lists stay shared with the
					// original; Unity's Instantiate also copies private serialized fields and
					// gives the clone its own arrays.
					foreach (FieldInfo f in source.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
						f.SetValue (pair.Value, CopyValue (f.GetValue (source), map));
					}
				}
			}
			foreach (GameObject o in made) {
				foreach (Component c in o.components.ToArray ()) {
					Awaken (c);
				}
			}
			return root;
		}

		static GameObject Copy (GameObject source, Transform parent, Dictionary<object, object> map, List<GameObject> made) {
			var copy = new GameObject (source.name) { tag = source.tag };
			made.Add (copy);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components) {
				var component = (Component)Activator.CreateInstance (c.GetType ());
				copy.Attach (component);
				map[c] = component;
			}
			foreach (Transform child in source.transform.children) {
				Copy (child.gameObject, copy.transform, map, made);
			}
			return copy;
		}

		static object CopyValue (object value, Dictionary<object, object> map) {
			if (value != null && map.TryGetValue (value, out object mapped)) {
				return mapped;
			}
			if (value is GUIStyle style) {
				return new GUIStyle (style);
			}
			if (value is Material material) {
				return new Material { name = material.name, mainTexture = material.mainTexture };
			}
			return value;
		}
	}
}
