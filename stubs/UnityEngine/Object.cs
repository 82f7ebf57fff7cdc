// Stands in for the Unity engine: Object (Unity's null rules), GameObject, Component, MonoBehaviour, Transform.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public string name { get; set; }

		internal virtual bool Alive { get { return !destroyed; } }

		// a destroyed object is false and == null, as in Unity
		public static implicit operator bool (Object o) {
			return !ReferenceEquals (o, null) && o.Alive;
		}

		public static bool operator == (Object a, Object b) {
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return ReferenceEquals (this, other); }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied here, and any other Object throws
			// InvalidCastException; Unity's Instantiate also takes a component, copies its whole
			// object and returns the copied component.
			return Engine.Clone ((GameObject)original, position, rotation);
		}

		public static void Destroy (Object obj) { Destroy (obj, 0); }
		public static void Destroy (Object obj, float t) { Engine.DestroyAt (obj, Time.time + t); }
		public static void DestroyImmediate (Object obj) { Engine.DestroyNow (obj); }
		/// <summary>
		/// Passing a component throws InvalidCastException here, while Unity's DontDestroyOnLoad
		/// keeps the component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).keepOnLoad = true; }
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal readonly bool live;
		internal bool keepOnLoad;

		public string tag { get; set; }
		public Transform transform { get; private set; }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		// a new GameObject lives in the scene; Engine.Prefab makes one that does not
		public GameObject (string name) : this (name, true) {
		}

		internal GameObject (string name, bool live) {
			this.name = name;
			this.live = live;
			tag = "Untagged";
			transform = new Transform ();
			transform.gameObject = this;
			if (live) {
				Engine.objects.Add (this);
			}
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			// A tag that is not defined matches nothing and gives null here, unlike Unity, which
			// throws a UnityException for an undefined tag.
			return Engine.objects.Find (o => o.Alive && o.tag == tag);
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T found && c.Alive) {
					return found;
				}
			}
			return null;
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			Attach (component);
			if (live) {
				Engine.Awaken (component);
			}
			return component;
		}

		internal void Attach (Component component) {
			component.gameObject = this;
			components.Add (component);
			// Unity's serializer gives every public GUIStyle field a style named after the field
			foreach (FieldInfo f in component.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				if (f.FieldType == typeof (GUIStyle) && f.GetValue (component) == null) {
					f.SetValue (component, new GUIStyle { name = f.Name });
				}
			}
		}

		public void SendMessage (string methodName) { Send (methodName, null, false); }
		public void SendMessage (string methodName, object value) { Send (methodName, value, true); }

		void Send (string methodName, object value, bool hasValue) {
			bool received = false;
			foreach (Component c in components.ToArray ()) {
				MethodInfo m = c is MonoBehaviour ? Engine.FindMethod (c.GetType (), methodName) : null;
				if (m == null || !c.Alive) {
					continue;
				}
				ParameterInfo[] ps = m.GetParameters ();
				if (ps.Length == 0) {
					Engine.Invoke (m, c);
				} else if (ps.Length == 1 && hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType (value))) {
					Engine.Invoke (m, c, value);
				} else {
					Debug.LogError ("SendMessage " + methodName + ": " + c.GetType ().Name + "." + methodName + " can't be called with "
						+ (hasValue ? (value == null ? "null" : "a " + value.GetType ().Name) : "no value"));
					continue;
				}
				received = true;
			}
			if (!received) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Animation animation { get { return gameObject.animation; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		internal override bool Alive { get { return !destroyed && gameObject.Alive; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public void SendMessage (string methodName) { gameObject.SendMessage (methodName); }
		public void SendMessage (string methodName, object value) { gameObject.SendMessage (methodName, value); }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		// runs the IEnumerator method of that name up to its first yield at once
		public void StartCoroutine (string methodName) {
			Engine.StartCoroutine (this, methodName);
		}

		public void StopCoroutine (string methodName) {
			Engine.coroutines.RemoveAll (c => ReferenceEquals (c.owner, this) && c.name == methodName);
		}
	}

	public class Transform : Component {
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		// setting the parent keeps the world position and rotation
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (value != null) {
					value.children.Add (this);
				}
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value.Normalized () : Quaternion.Inverse (parentTransform.rotation) * value.Normalized (); }
		}

		public Vector3 forward { get { return rotation * new Vector3 (0, 0, 1); } }

		// in self space, as Unity's defaults
		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localRotation = (localRotation * Quaternion.Euler (xAngle, yAngle, zAngle)).Normalized ();
		}

		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}

		public Transform FindChild (string name) {
			return children.Find (c => c.Alive && c.gameObject.name == name);
		}
	}
}
