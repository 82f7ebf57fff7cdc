// Stands in for the Unity engine: the engine's own components and assets (camera, colliders, rigidbody,
// renderer, textures, sound, animation). Art and sound are missing: a texture is only a name, sound is silent.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Component {
		public float orthographicSize = 5;

		// the camera on the object tagged "MainCamera"
		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag ("MainCamera");
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}

		float PixelsPerUnit { get { return Screen.height / 2f / orthographicSize; } }

		// orthographic: screen x along the camera's right, y along its up, z the depth along its forward
		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 d = position - transform.position;
			Quaternion r = transform.rotation;
			return new Vector3 (Screen.width / 2f + Vector3.Dot (d, r * new Vector3 (1, 0, 0)) * PixelsPerUnit,
				Screen.height / 2f + Vector3.Dot (d, r * new Vector3 (0, 1, 0)) * PixelsPerUnit,
				Vector3.Dot (d, r * new Vector3 (0, 0, 1)));
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			Quaternion r = transform.rotation;
			return transform.position + r * new Vector3 ((position.x - Screen.width / 2f) / PixelsPerUnit,
				(position.y - Screen.height / 2f) / PixelsPerUnit, position.z);
		}
	}

	public class Collider : Component {
	}

	// an axis-aligned box in world space, around the object's position
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	// moves its object by velocity each fixed step; no forces
	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Texture : Object {
	}

	public class AudioSource : Component {
		public void Play () {
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AnimationClip : Object {
	}

	public class AnimationState {
		public string name;
		public float time;
		public float speed = 1;
		public bool enabled;
	}

	// a state is made the first time it is played; Play and CrossFade make it the one playing state
	public class Animation : Component, IEnumerable {
		readonly List<AnimationState> states = new List<AnimationState> ();

		public void Play (string animation) { Begin (animation); }
		public void CrossFade (string animation) { Begin (animation); }

		void Begin (string animation) {
			AnimationState state = states.Find (s => s.name == animation);
			if (state == null) {
				state = new AnimationState { name = animation };
				states.Add (state);
			}
			foreach (AnimationState other in states) {
				other.enabled &= other == state;
			}
			if (!state.enabled) {
				state.enabled = true;
				state.time = 0;
			}
		}

		public IEnumerator GetEnumerator () { return states.GetEnumerator (); }

		internal void Advance (float deltaTime) {
			foreach (AnimationState state in states) {
				if (state.enabled) {
					state.time += deltaTime * state.speed;
				}
			}
		}
	}
}
