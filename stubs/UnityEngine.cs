// Stand-in for UnityEngine, the Unity 4 engine that hosts the game's scripts; Unity can't run here.
// Plain: the members that the game's scripts call, each doing the plain thing, and the few that the host
// (the example, the tests) needs to play Unity's part. No physics and no drawing are simulated: what GUI
// and Gizmos draw goes on GUI.drawn, which the host reads as the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class Object {
	private string objectName;
	public virtual string name { get { return objectName; } set { objectName = value; } }

	// a live component on an active object
	public static Object FindObjectOfType (Type type) {
		foreach (GameObject go in GameObject.all.ToArray ()) {
			Component component = go.activeInHierarchy ? go.GetComponent (type) : null;
			if (component != null)
				return component;
		}
		return null;
	}

	/// <summary>
	/// Takes the object out at once, unlike Unity, which destroys it only after the current Update
	/// loop. Here the destroyed object also still compares unequal to null, where Unity's
	/// overloaded == then reports it as null.
	/// </summary>
	public static void Destroy (Object obj) {
		GameObject go = obj as GameObject;
		if (go == null) {
			((Component)obj).gameObject.components.Remove ((Component)obj);
			return;
		}
		GameObject.all.Remove (go);
		foreach (Transform child in go.transform.children.ToArray ())
			Destroy (child.gameObject);
	}

	public static void DontDestroyOnLoad (Object target) {
		GameObject go = target as GameObject ?? ((Component)target).gameObject;
		go.kept = true;
	}
}

public sealed class GameObject : Object {
	public static List<GameObject> all = new List<GameObject> (); // the live objects, for the host
	internal List<Component> components = new List<Component> ();
	private bool active = true;
	public bool kept; // DontDestroyOnLoad: the host keeps it when it loads a level
	public string tag = "Untagged";
	public Transform transform;

	public GameObject (string name) {
		this.name = name;
		all.Add (this);
		transform = (Transform)AddComponent (typeof(Transform));
	}

	public bool activeSelf { get { return active; } }
	public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
	public void SetActive (bool value) { active = value; }

	/// <summary>
	/// Calls no Awake or OnEnable on the new component, unlike Unity, which calls Awake at once
	/// when the object is active.
	/// </summary>
	public Component AddComponent (Type componentType) {
		Component component = (Component)Activator.CreateInstance (componentType);
		component.gameObject = this;
		components.Add (component);
		return component;
	}

	public Component GetComponent (Type type) {
		return components.FirstOrDefault (type.IsInstanceOfType);
	}

	public Component[] GetComponentsInChildren (Type type) {
		List<Component> found = components.Where (type.IsInstanceOfType).ToList ();
		foreach (Transform child in transform.children)
			found.AddRange (child.gameObject.GetComponentsInChildren (type));
		return found.ToArray ();
	}

	public Rigidbody rigidbody { get { return (Rigidbody)GetComponent (typeof(Rigidbody)); } }
	public Renderer renderer { get { return (Renderer)GetComponent (typeof(Renderer)); } }

	// calls the method of that name, public or not, on every component; one that returns IEnumerator runs as a coroutine
	public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		bool received = false;
		foreach (Component component in components.ToArray ()) {
			MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method == null)
				continue;
			received = true;
			object[] args = method.GetParameters ().Length == 0 ? null : new object[] { value };
			IEnumerator routine = method.Invoke (component, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
			if (routine != null)
				MonoBehaviour.Run (routine);
		}
		if (!received && options == SendMessageOptions.RequireReceiver)
			Console.WriteLine ("SendMessage " + methodName + " has no receiver!");
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
	public bool CompareTag (string tag) { return gameObject.tag == tag; }
	public void SendMessage (string methodName, object value = null) { gameObject.SendMessage (methodName, value); }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	// runs the coroutine to its end at once: each yield passes at once
	public void StartCoroutine (IEnumerator routine) { Run (routine); }
	internal static void Run (IEnumerator routine) { while (routine.MoveNext ()) { } }
}

public class Transform : Component {
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = Vector3.one;
	private Transform parentTransform;
	internal List<Transform> children = new List<Transform> ();

	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = value;
			if (value != null)
				value.children.Add (this);
			position = p;
			rotation = r;
		}
	}
	public Transform root { get { return parent == null ? this : parent.root; } }
	public int childCount { get { return children.Count; } }
	public Transform GetChild (int index) { return children[index]; }

	public Vector3 position {
		get { return parent == null ? localPosition : parent.TransformPoint (localPosition); }
		set { localPosition = parent == null ? value : parent.InverseTransformPoint (value); }
	}
	public Quaternion rotation {
		get { return parent == null ? localRotation : parent.rotation * localRotation; }
		set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
	}
	// degrees from 0 to 360, undoing Quaternion.Euler's turns: y and x from forward, z from the right's and up's heights
	public Vector3 eulerAngles {
		get {
			Vector3 f = forward, right = rotation * new Vector3 (1, 0, 0);
			return new Vector3 (Degrees (Math.Asin (-Math.Max (-1, Math.Min (1, f.y)))), Degrees (Math.Atan2 (f.x, f.z)), Degrees (Math.Atan2 (right.y, up.y)));
		}
		set { rotation = Quaternion.Euler (value); }
	}
	private static float Degrees (double radians) { return (float)((radians * 180 / Math.PI + 360) % 360); }
	public Vector3 up { get { return rotation * Vector3.up; } }
	public Vector3 forward { get { return rotation * Vector3.forward; } }

	public Vector3 TransformPoint (Vector3 point) { return position + rotation * Vector3.Scale (localScale, point); }
	public Vector3 InverseTransformPoint (Vector3 point) {
		Vector3 p = Quaternion.Inverse (rotation) * (point - position);
		return new Vector3 (p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
	}
	public void Translate (float x, float y, float z) { position += rotation * new Vector3 (x, y, z); }
}

public class Rigidbody : Component {
	public Vector3 velocity;
	public float drag;
	public Vector3 centerOfMass;
	public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
	public void MoveRotation (Quaternion rot) { transform.rotation = rot; }
	public void AddForce (Vector3 force) { velocity += force * Time.deltaTime; } // a mass of 1
}

public class Collider : Component { }

public struct WheelHit {
	public float sidewaysSlip;
}

// its ground hit is what the host set
public class WheelCollider : Collider {
	public Vector3 center;
	public float radius = 0.5f, suspensionDistance = 0.1f, steerAngle, motorTorque, rpm;
	public bool isGrounded;
	public WheelHit groundHit;
	public bool GetGroundHit (out WheelHit hit) { hit = groundHit; return isGrounded; }
}

public struct ContactPoint {
	public Vector3 normal;
	public Collider thisCollider;
}

public class Collision {
	public Vector3 relativeVelocity;
	public ContactPoint[] contacts = new ContactPoint[0];
}

public struct RaycastHit {
	public Vector3 point;
}

public static class Physics {
	// no ground here
	public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
		hitInfo = new RaycastHit ();
		return false;
	}
}

// set by the host, as Unity would
public static class Time {
	public static float time, deltaTime, timeScale = 1;
}

public static class Input {
	public static Vector3 acceleration;
	public static Dictionary<string, float> axes = new Dictionary<string, float> ();
	/// <summary>
	/// An axis that was never set gives 0 here, unlike Unity, which throws an ArgumentException for
	/// an axis not set up in its input manager.
	/// </summary>
	public static float GetAxis (string axisName) { float value; axes.TryGetValue (axisName, out value); return value; }
}

public static class Screen {
	/// <summary>
	/// A fixed 1024 by 768, unlike Unity, where these report the real window or display size.
	/// </summary>
	public static int width = 1024, height = 768;
}

public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

public static class Application {
	public static string[] levels = new string[0]; // the build's levels, set by the host
	public static string levelAsked;              // the level the game asked for, read by the host
	public static int loadedLevel;
	public static RuntimePlatform platform;
	/// <summary>
	/// Only records the name, and the host does the load. Unity's LoadLevel loads the level itself
	/// and then updates loadedLevel.
	/// </summary>
	public static void LoadLevel (string name) { levelAsked = name; }
	public static void LoadLevel (int index) { levelAsked = levels[index]; }
}

public static class QualitySettings {
	public static float shadowDistance;
}

// in memory; an int and a float are kept apart, as Unity keeps them
public static class PlayerPrefs {
	private static Dictionary<string, int> ints = new Dictionary<string, int> ();
	private static Dictionary<string, float> floats = new Dictionary<string, float> ();
	public static int GetInt (string key) { int value; ints.TryGetValue (key, out value); return value; }
	public static float GetFloat (string key) { float value; floats.TryGetValue (key, out value); return value; }
	public static void SetInt (string key, int value) { floats.Remove (key); ints[key] = value; }
	public static void SetFloat (string key, float value) { ints.Remove (key); floats[key] = value; }
	public static bool HasKey (string key) { return ints.ContainsKey (key) || floats.ContainsKey (key); }
	public static void DeleteAll () { ints.Clear (); floats.Clear (); }
}

public class AudioClip : Object { }

public class AudioSource : Behaviour {
	public static List<(AudioClip clip, float volume)> played = new List<(AudioClip, float)> (); // what was played, for the host
	private float sourceVolume = 1;
	public AudioClip clip;
	public float pitch = 1;
	public bool loop;
	public float volume { get { return sourceVolume; } set { sourceVolume = Mathf.Clamp01 (value); } }
	/// <summary>
	/// Only records the clip and its volume, where Unity plays the sound.
	/// </summary>
	public void Play () { played.Add ((clip, volume)); }
	public void PlayOneShot (AudioClip clip, float volumeScale = 1) { played.Add ((clip, volume * volumeScale)); }
}

public static class AudioListener {
	public static bool pause;
}

public enum AndroidActivityIndicatorStyle { Small }

// no device here: nothing to do
public static class Handheld {
	public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle style) { }
	public static void StartActivityIndicator () { }
	public static void StopActivityIndicator () { }
}

public static class Resources {
	/// <summary>
	/// Frees nothing, unlike Unity, which unloads the assets nothing refers to and returns an
	/// AsyncOperation.
	/// </summary>
	public static void UnloadUnusedAssets () { }
}

// the type only: CarWheel names it
public static class Random { }

public class Texture : Object {
	public int width { get; protected set; }
	public int height { get; protected set; }
}

public class Texture2D : Texture {
	public Texture2D (int width, int height) { this.width = width; this.height = height; }
}

public class Font : Object { }

public class GUISkin : Object {
	public Font font;
}

public class GUIStyleState {
	public Color textColor;
}

public class GUIStyle {
	public static GUIStyle none = new GUIStyle ();
	public Font font;
	public GUIStyleState normal = new GUIStyleState ();
	/// <summary>
	/// Ignores the string and gives a new plain style, unlike Unity, which looks up the style of
	/// that name in the current skin.
	/// </summary>
	public static implicit operator GUIStyle (string str) { return new GUIStyle (); }
}

public class Material : Object {
	private Dictionary<string, object> values = new Dictionary<string, object> ();
	public void SetFloat (string propertyName, float value) { values[propertyName] = value; }
	public float GetFloat (string propertyName) { return (float)values[propertyName]; }
	public void SetTextureOffset (string propertyName, Vector2 offset) { values[propertyName + " offset"] = offset; }
	public Vector2 GetTextureOffset (string propertyName) { return (Vector2)values[propertyName + " offset"]; }
	public void SetTextureScale (string propertyName, Vector2 scale) { values[propertyName + " scale"] = scale; }
	public Vector2 GetTextureScale (string propertyName) { return (Vector2)values[propertyName + " scale"]; }
}

public class Renderer : Component {
	public Material material = new Material ();
}

public class GUIText : Behaviour {
	public string text;
}

public class TextMesh : Component {
	public string text;
}

public class HideInInspector : Attribute { }

public class WaitForSeconds {
	/// <summary>
	/// The seconds are ignored and Run passes every yield at once, so nothing waits. Unity resumes
	/// the coroutine only after that much scaled time.
	/// </summary>
	public WaitForSeconds (float seconds) { }
}

public static class Debug {
	public static void Log (object message) { Console.WriteLine (message); }
}

public enum EventType { Repaint, MouseDown, MouseDrag, Used }

// the host sets Event.current to click or drag
public class Event {
	public static Event current = new Event ();
	public EventType type = EventType.Repaint;
	public Vector2 mousePosition;
	public void Use () { type = EventType.Used; }
}

// immediate mode: every text and texture drawn goes on drawn, in screen coordinates; a texture as [its name]
public static class GUI {
	public static List<(Rect rect, string text)> drawn = new List<(Rect, string)> ();
	private static GUISkin defaultSkin = new GUISkin (), currentSkin = defaultSkin;
	public static GUISkin skin { get { return currentSkin; } set { currentSkin = value ?? defaultSkin; } }
	public static Matrix4x4 matrix = Matrix4x4.identity;

	private static Rect Draw (Rect position, string text, Texture image) {
		Vector3 a = matrix.MultiplyPoint3x4 (new Vector3 (position.x, position.y, 0));
		Vector3 b = matrix.MultiplyPoint3x4 (new Vector3 (position.x + position.width, position.y + position.height, 0));
		Rect onScreen = new Rect (a.x, a.y, b.x - a.x, b.y - a.y);
		if (image != null)
			text = "[" + image.name + "]";
		if (!string.IsNullOrEmpty (text))
			drawn.Add ((onScreen, text));
		return onScreen;
	}

	// true when Event.current is a MouseDown inside it
	private static bool Pressed (Rect position, string text, Texture image) {
		Rect onScreen = Draw (position, text, image);
		// Reports the press on MouseDown, unlike Unity's GUI.Button, which returns true when the
		// mouse is released over it. RepeatButton here acts the same as Button.
		if (Event.current.type != EventType.MouseDown || !onScreen.Contains (Event.current.mousePosition))
			return false;
		Event.current.Use ();
		return true;
	}

	public static void Label (Rect position, string text) { Draw (position, text, null); }
	public static void Label (Rect position, string text, GUIStyle style) { Draw (position, text, null); }
	public static void Box (Rect position, string text) { Draw (position, text, null); }
	public static void DrawTexture (Rect position, Texture image) { Draw (position, null, image); }
	public static bool Button (Rect position, string text) { return Pressed (position, text, null); }
	public static bool Button (Rect position, Texture image, GUIStyle style) { return Pressed (position, null, image); }
	public static bool RepeatButton (Rect position, string text) { return Pressed (position, text, null); }
	public static bool RepeatButton (Rect position, Texture image) { return Pressed (position, null, image); }
	/// <summary>
	/// Returns the scroll position unchanged and shifts nothing drawn inside, unlike Unity, which
	/// applies the scrollbars' input and offsets and clips the view's contents.
	/// </summary>
	public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
	public static void EndScrollView () { }
}

public static class Gizmos {
	public static void DrawSphere (Vector3 center, float radius) { GUI.drawn.Add ((new Rect (), "sphere " + center)); }
}

public struct Vector2 {
	public float x, y;
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
	public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
	public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
	public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
	public float magnitude { get { return (float)Math.Sqrt (Dot (this, this)); } }
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

	public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
	public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
		Vector3 toTarget = target - current;
		return toTarget.magnitude <= maxDistanceDelta ? target : current + toTarget.normalized * maxDistanceDelta;
	}

	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
	public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator * (float d, Vector3 a) { return a * d; }
	public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
	// near enough counts as equal, as in Unity
	public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
	public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
	public override bool Equals (object other) { return other is Vector3 && this == (Vector3)other; }
	public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () ^ z.GetHashCode (); }
	public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

	private static Quaternion AngleAxis (float angle, Vector3 axis) {
		double half = angle * Math.PI / 360;
		Vector3 v = axis * (float)Math.Sin (half);
		return new Quaternion (v.x, v.y, v.z, (float)Math.Cos (half));
	}
	// z, then x, then y, as Unity turns
	public static Quaternion Euler (float x, float y, float z) {
		return AngleAxis (y, Vector3.up) * AngleAxis (x, new Vector3 (1, 0, 0)) * AngleAxis (z, Vector3.forward);
	}
	public static Quaternion Euler (Vector3 euler) { return Euler (euler.x, euler.y, euler.z); }
	public static Quaternion LookRotation (Vector3 forward) {
		Vector3 f = forward.normalized;
		return Euler ((float)(-Math.Asin (f.y) * 180 / Math.PI), (float)(Math.Atan2 (f.x, f.z) * 180 / Math.PI), 0);
	}
	public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

	public static Quaternion operator * (Quaternion a, Quaternion b) {
		return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator * (Quaternion q, Vector3 v) {
		Vector3 u = new Vector3 (q.x, q.y, q.z);
		Vector3 t = 2 * Vector3.Cross (u, v);
		return v + q.w * t + Vector3.Cross (u, t);
	}
}

// only translation, rotation and scale, as the game's Matrix4x4.TRS makes them
public struct Matrix4x4 {
	private Vector3 t, s;
	private Quaternion r;
	public static Matrix4x4 identity { get { return TRS (Vector3.zero, Quaternion.identity, Vector3.one); } }
	public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { t = pos, r = q, s = s }; }
	public Vector3 MultiplyPoint3x4 (Vector3 point) { return t + r * Vector3.Scale (s, point); }
}

public struct Rect {
	public float x, y, width, height;
	public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public bool Contains (Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
}

public struct Color {
	public float r, g, b, a;
	public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white { get { return new Color (1, 1, 1, 1); } }
}

public static class Mathf {
	public static float Abs (float f) { return Math.Abs (f); }
	public static float Clamp01 (float value) { return Math.Max (0, Math.Min (1, value)); }
}
}
