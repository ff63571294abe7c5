// Stand-in for the game engine (namespace UnityEngine): only the members that src/ calls, plus the
// host's side (Engine) that builds levels and runs one frame in the engine's order. No physics, no rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	public virtual string name { get; set; }

	public static Object Instantiate(Object original) {
		var o = (GameObject)original;
		var copy = new GameObject(o.name + "(Clone)");
		copy.transform.position = o.transform.position;
		copy.transform.eulerAngles = o.transform.eulerAngles;
		copy.transform.localScale = o.transform.localScale;
		foreach (var c in o.components) copy.components.Add(c.CopyTo(copy));
		Engine.scene.Add(copy);
		return copy;
	}

	public static void Destroy(Object obj) {
		if (obj != null) Engine.destroyed.Add(obj);
	}
}

public class GameObject : Object {
	public Transform transform = new Transform();
	public List<Component> components = new List<Component>();

	public GameObject(string name) {
		this.name = name;
	}

	public T AddComponent<T>() where T : Component, new() {
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	public static GameObject Find(string name) {
		return Engine.scene.Find(g => g.name == name);
	}

	public T GetComponent<T>() where T : Component {
		return components.OfType<T>().FirstOrDefault();
	}

	public Component GetComponent(string type) {
		return components.Find(c => c.GetType().Name == type);
	}

	public GUIText guiText { get { return GetComponent<GUIText>(); } }
}

public class Component : Object {
	public GameObject gameObject;

	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public Transform transform { get { return gameObject.transform; } }
	public GUIText guiText { get { return gameObject.guiText; } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }

	public T GetComponent<T>() where T : Component {
		return gameObject.GetComponent<T>();
	}

	public Component GetComponent(string type) {
		return gameObject.GetComponent(type);
	}

	internal Component CopyTo(GameObject owner) {
		var c = (Component)MemberwiseClone();
		c.gameObject = owner;
		return c;
	}
}

public class MonoBehaviour : Component {
	internal bool started;
}

public class Transform {
	public Vector3 position;
	public Vector3 localScale = new Vector3(1, 1, 1);
	Vector3 angles;

	public Vector3 eulerAngles {
		get { return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z)); }
		set { angles = value; }
	}

	/// <summary>
	/// Adds to the stored angles, unlike Unity, whose Rotate composes a rotation in local space, so
	/// turns about two axes can end at other angles here.
	/// </summary>
	public void Rotate(float x, float y, float z) {
		angles += new Vector3(x, y, z);
	}

	static float Wrap(float a) {
		return (a % 360 + 360) % 360;
	}
}

// A perspective view down +z from the camera's position: 60° vertical field of view.
public class Camera : Component {
	static readonly float tanHalf = (float)Math.Tan(Math.PI / 6);

	/// <summary>
	/// The first Camera component in scene order, unlike Unity, which returns the first enabled
	/// camera tagged MainCamera.
	/// </summary>
	public static Camera main { get { return Engine.scene.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

	/// <summary>
	/// Ignores the camera's rotation, unlike Unity, so a turned camera here still projects along
	/// +z.
	/// </summary>
	public Vector3 WorldToViewportPoint(Vector3 p) {
		var d = p - transform.position;
		float h = d.z * tanHalf, w = h * Screen.width / Screen.height;
		return new Vector3(0.5f + d.x / (2 * w), 0.5f + d.y / (2 * h), d.z);
	}

	public Vector3 ViewportToWorldPoint(Vector3 v) {
		float h = v.z * tanHalf, w = h * Screen.width / Screen.height;
		return transform.position + new Vector3((v.x - 0.5f) * 2 * w, (v.y - 0.5f) * 2 * h, v.z);
	}
}

public class GUIText : Component {
	public string text;
}

public class Light : Component {
	public float intensity;
}

public class AudioSource : Component {
	public void PlayOneShot(AudioClip clip) {
		Console.WriteLine("sound " + clip.name);
	}
}

public class AudioClip : Object { }

public class GUISkin : Object { }

public class Collision { }

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) {
		this.x = x; this.y = y; this.z = z;
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
}

public struct Vector2 {
	public float x, y;

	public Vector2(float x, float y) {
		this.x = x; this.y = y;
	}

	public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
}

public struct Rect {
	public float x, y, width, height;

	public Rect(float x, float y, float width, float height) {
		this.x = x; this.y = y; this.width = width; this.height = height;
	}
}

public struct Touch {
	public Vector2 position, deltaPosition;
}

public enum KeyCode { Escape }

public enum RuntimePlatform { WindowsEditor, Android }

public static class Time {
	public static float timeScale = 1;
	/// <summary>
	/// A fixed 0.02 seconds scaled by timeScale, unlike Unity, which measures the last frame's real
	/// time.
	/// </summary>
	public static float deltaTime { get { return 0.02f * timeScale; } }
}

public static class Mathf {
	public static float Exp(float power) { return (float)Math.Exp(power); }
	public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
}

public static class Random {
	static readonly System.Random generator = new System.Random();

	public static int Range(int min, int max) { return generator.Next(min, max); }
}

public static class Screen {
	/// <summary>
	/// Fixed at 1280 by 720, unlike Unity, where these report the actual window or screen size.
	/// </summary>
	public const int width = 1280;
	public const int height = 720;
}

// Kept in memory for the run.
public static class PlayerPrefs {
	static readonly Dictionary<string, int> values = new Dictionary<string, int>();

	public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) ? v : defaultValue; }
	public static void SetInt(string key, int value) { values[key] = value; }
}

// Set by the host each frame; button and key downs last one frame, as does a touch's move.
public static class Input {
	public static Vector3 mousePosition;
	public static bool mouseDown, mouseUp;
	public static KeyCode? keyDown;
	public static Touch[] touches = new Touch[0];

	/// <summary>
	/// The button argument is ignored, so any button reads as pressed, unlike Unity, which tells
	/// buttons apart.
	/// </summary>
	public static bool GetMouseButtonDown(int button) { return mouseDown; }
	public static bool GetMouseButtonUp(int button) { return mouseUp; }
	public static int touchCount { get { return touches.Length; } }
	public static Touch GetTouch(int index) { return touches[index]; }
	public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
}

public static class Application {
	public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;

	public static void LoadLevel(int level) { Engine.next = level; }
	/// <summary>
	/// Prints the link, unlike Unity, which opens it.
	/// </summary>
	public static void OpenURL(string url) { Console.WriteLine("open " + url); }
}

// GUI y runs down from the top of the screen; Input y up from the bottom.
public static class GUI {
	public static GUISkin skin;

	public static void Box(Rect position, string text) { Engine.gui.Add(text); }

	/// <summary>
	/// Returns true on the frame the mouse goes down inside the rectangle, unlike Unity, whose
	/// button fires when the mouse is released over it.
	/// </summary>
	public static bool Button(Rect r, string text) {
		Engine.gui.Add(text);
		float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
		return Input.mouseDown && x >= r.x && x < r.x + r.width && y >= r.y && y < r.y + r.height;
	}
}

// The host's side: the scene, a builder for each level, and one frame as the engine runs it.
public static class Engine {
	public static List<GameObject> scene = new List<GameObject>();
	public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
	public static int level;
	public static List<string> gui = new List<string>();
	internal static List<Object> destroyed = new List<Object>();
	internal static int? next;

	public static void Load(int number) {
		scene.Clear();
		level = number;
		levels[number]();
	}

	// pointed: the object under the pointer when the mouse went down; hit: the object that collided.
	public static void Frame(string pointed, string hit) {
		var objects = scene.ToList();
		var all = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		foreach (var b in all.Where(b => !b.started)) {
			b.started = true;
			Send(b, "Start");
		}
		if (Time.timeScale > 0) all.ForEach(b => Send(b, "FixedUpdate"));
		Send(objects, pointed, "OnMouseDown");
		Send(objects, hit, "OnCollisionEnter", new Collision());
		all.ForEach(b => Send(b, "Update"));
		gui.Clear();
		all.ForEach(b => Send(b, "OnGUI"));
		scene.RemoveAll(destroyed.Contains);
		destroyed.Clear();
		Input.mouseDown = Input.mouseUp = false;
		Input.keyDown = null;
		for (int i = 0; i < Input.touches.Length; i++) Input.touches[i].deltaPosition = new Vector2(0, 0);
		if (next != null) {
			Load(next.Value);
			next = null;
		}
	}

	static void Send(List<GameObject> objects, string name, string message, params object[] args) {
		var g = objects.Find(o => o.name == name);
		if (g != null) g.components.OfType<MonoBehaviour>().ToList().ForEach(b => Send(b, message, args));
	}

	static void Send(MonoBehaviour b, string message, params object[] args) {
		b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
	}
}
