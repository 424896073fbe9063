// Stand-in for the Unity engine, not the engine: only the members that src/Compass.cs calls and
// that example/Player.cs needs to make the scene's objects. Nothing is drawn. See README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public enum KeyCode { None, Escape }

	public enum SystemLanguage { English, Dutch, French, German, Italian, Portuguese, Russian, Spanish }

	public class GameObject {
		internal static List<GameObject> live = new List<GameObject> ();
		public string name;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name, Transform parent = null) {
			this.name = name;
			transform = AddComponent<Transform> ();
			transform.parent = parent;
			live.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return (Renderer)GetComponent (typeof(Renderer)); } }

		// A name with '/' is a path from a root object, as "TextHours/TextAM".
		public static GameObject Find (string name) {
			return live.Find (o => name == (name.Contains ('/') ? o.Path () : o.name));
		}

		public static void DestroyAll () {
			live.Clear ();
		}

		string Path () {
			return transform.parent == null ? name : transform.parent.gameObject.Path () + "/" + name;
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public Component GetComponent (Type type) {
			return components.Find (c => type.IsInstanceOfType (c));
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }

		public Component GetComponent (Type type) {
			return gameObject.GetComponent (type);
		}

		public Component GetComponent (string type) {
			return gameObject.components.Find (c => c.GetType ().Name == type);
		}

		// Calls the method on each MonoBehaviour of the object, as the engine does.
		public void SendMessage (string methodName) {
			foreach (Component c in gameObject.components)
				if (c is MonoBehaviour)
					c.GetType ().GetMethod (methodName)?.Invoke (c, null);
		}
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {
		public Transform parent;
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		Vector3 angles;

		// Each angle reads back in 0 to 360.
		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3 (Mathf.Repeat (value.x, 360), Mathf.Repeat (value.y, 360), Mathf.Repeat (value.z, 360)); }
		}
	}

	public class Collider : Component { }

	public class Texture2D {
		public string name;
	}

	public class Material {
		public Texture2D mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class TextMesh : Component {
		public string text;
		public float characterSize = 1;
	}

	// An orthographic camera looking along +z.
	public class Camera : Component {
		/// <summary>
		/// This is a plain settable field here; Unity's Camera.main is read-only and finds the
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main;
		public float nearClipPlane = 0.3f;
		public float orthographicSize = 5;

		float HalfWidth () {
			return orthographicSize * Screen.width / Screen.height;
		}

		public Vector3 ViewportToWorldPoint (Vector3 v) {
			Vector3 p = transform.position;
			return new Vector3 (p.x + (2 * v.x - 1) * HalfWidth (), p.y + (2 * v.y - 1) * orthographicSize, p.z + v.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 w) {
			Vector3 p = transform.position;
			return new Vector3 (((w.x - p.x) / HalfWidth () + 1) / 2 * Screen.width, ((w.y - p.y) / orthographicSize + 1) / 2 * Screen.height, w.z - p.z);
		}

		public Ray ScreenPointToRay (Vector3 s) {
			return new Ray { origin = ViewportToWorldPoint (new Vector3 (s.x / Screen.width, s.y / Screen.height, nearClipPlane)) };
		}
	}

	public static class Physics {
		// The nearest object with a collider whose box (position and localScale) the ray, along +z, passes through.
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			hit = new RaycastHit ();
			float nearest = float.MaxValue;
			foreach (GameObject o in GameObject.live) {
				Vector3 p = o.transform.position, size = o.transform.localScale;
				float enter = p.z - size.z / 2 - ray.origin.z;
				if (o.GetComponent (typeof(Collider)) != null && Math.Abs (ray.origin.x - p.x) <= size.x / 2
				    && Math.Abs (ray.origin.y - p.y) <= size.y / 2 && enter >= 0 && enter < nearest) {
					nearest = enter;
					hit.transform = o.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public static class Mathf {
		public static float Clamp01 (float t) {
			return Math.Max (0, Math.Min (1, t));
		}

		public static float Repeat (float t, float length) {
			return t - (float)Math.Floor (t / length) * length;
		}

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Clamp01 (t);
		}

		// Takes the shorter way round the 0/360 seam.
		public static float LerpAngle (float a, float b, float t) {
			float delta = Repeat (b - a, 360);
			if (delta > 180)
				delta -= 360;
			return a + delta * Clamp01 (t);
		}
	}

	public static class Time {
		/// <summary>
		/// These are set by the player; in Unity they are read-only and advanced by the engine.
		/// </summary>
		public static float time, deltaTime;
	}

	public static class Screen {
		public static int width, height;
	}

	public class Compass {
		public float magneticHeading;
	}

	// The player sets a press for the one frame in which it happens.
	public static class Input {
		public static Compass compass = new Compass ();
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static KeyCode keyDown;

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && mouseDown;
		}

		public static bool GetKeyDown (KeyCode key) {
			return key == keyDown;
		}
	}

	public static class Application {
		public static SystemLanguage systemLanguage;
		public static bool quitAsked;

		// Records that quitting was asked; nothing exits.
		public static void Quit () {
			quitAsked = true;
		}
	}
}

namespace UnityScript.Lang {
	public static class UnityBuiltins {
		public static float parseFloat (int value) {
			return value;
		}
	}
}
