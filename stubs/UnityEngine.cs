// Stand-in for the Unity engine, which is not here: only the members that the game's scripts and
// the host in example/ call. It keeps objects, components, frames, coroutines, scenes, input, saved
// ints, the timing of sounds and animations, GUI rectangles and box ray casts; it renders nothing.
// What a person would see or hear outside the screen is printed, a line each. Engine, at the end,
// is the host's handle on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		// Equal within a small tolerance, as in the engine.
		public static bool operator ==(Vector3 a, Vector3 b) => Dot(a - b, a - b) < 1e-9f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color grey => new Color(0.5f, 0.5f, 0.5f);
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 p) => p.x >= x && p.x <= x + width && p.y >= y && p.y <= y + height;
		public override string ToString() => $"{x} {y} {width}x{height}";
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public BoxCollider collider;
		internal float distance;
	}

	public static class Mathf
	{
		public static float Sign(float f) => f >= 0 ? 1 : -1;
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("log: " + message);
	}

	public static class Time
	{
		public static float deltaTime, time, realtimeSinceStartup, timeScale = 1;
	}

	public enum RuntimePlatform { WindowsPlayer, WindowsEditor, WindowsWebPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string loadedLevelName = "";
		// The scene builders by name, which the host registers.
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static string levelToLoad;

		public static void LoadLevel(string name)
		{
			if (levels.ContainsKey(name)) levelToLoad = name;
			else Debug.Log("level '" + name + "' is not in the build");
		}

		public static bool CanStreamedLevelBeLoaded(string levelName) => levels.ContainsKey(levelName);
		public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
	}

	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();
		public static bool HasKey(string key) => ints.ContainsKey(key);
		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public enum KeyCode { LeftArrow, UpArrow, RightArrow, DownArrow, Escape }

	public enum TouchPhase { Began, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// The host sets these for one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		/// <summary>
		/// Only button 0 is ever pressed in this stub, while Unity also reports the other mouse
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		internal static void Clear() { mouseDown = mouseUp = false; keysDown.Clear(); touches = new Touch[0]; }
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Destruction takes effect at once in this stub: the object leaves the scene and equals
		/// null straight away, while Unity destroys it only at the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (!(obj is GameObject g)) return;
			Engine.objects.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform) Destroy(child.gameObject);
		}

		/// <summary>
		/// Only a GameObject is accepted here, and a component throws an InvalidCastException;
		/// Unity also takes a component and keeps its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);
		public Material(string name) { this.name = name; }
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) { this.name = name; Engine.objects.Add(this); AddComponent<Transform>(); }

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
		public GUIText guiText => (GUIText)GetComponent(typeof(GUIText));
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			// Awake runs here even on an inactive object, and OnEnable is never called; Unity runs
			// Awake only once the object is active and then calls OnEnable.
			Engine.Invoke(component, "Awake");
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public void SendMessage(string methodName)
		{
			// A method name that no component has does nothing here, while Unity logs an error for
			// a message with no receiver.
			foreach (Component c in components.ToList()) Engine.Invoke(c, methodName);
		}

		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public GUIText guiText => gameObject.guiText;
		public GUITexture guiTexture => (GUITexture)GetComponent(typeof(GUITexture));
		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
		public Animation animation => (Animation)GetComponent(typeof(Animation));
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
	}

	// Positions are in the world; a child does not move with its parent.
	public class Transform : Component, IEnumerable
	{
		/// <summary>
		/// eulerAngles here just sums the turns, so y can read -90 or 450, while Unity reports each
		/// angle within 0 to 360.
		/// </summary>
		public Vector3 position, eulerAngles;
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		public void Rotate(Vector3 eulers) => eulerAngles += eulers;

		// Turns about the vertical line through point: only the vertical axis is turned about here.
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			double radians = angle * axis.y * Math.PI / 180, cos = Math.Cos(radians), sin = Math.Sin(radians);
			Vector3 d = position - point;
			position = point + new Vector3((float)(d.x * cos + d.z * sin), d.y, (float)(d.z * cos - d.x * sin));
			eulerAngles.y += angle * axis.y;
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class BoxCollider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class GUIElement : Component
	{
		// Where the element stands, in screen pixels from the bottom left; the host lays it out.
		public Rect screenRect;
		public bool HitTest(Vector3 screenPosition) => screenRect.Contains(screenPosition);
	}

	public class GUIText : GUIElement
	{
		public string text;
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		private float endTime;
		public bool isPlaying => Time.realtimeSinceStartup < endTime;
		public void Play() { endTime = Time.realtimeSinceStartup + clip.length; Console.WriteLine("sound: " + clip.name); }
		public void Stop() => endTime = 0;
	}

	public class AnimationState
	{
		public float speed = 1, length;
		private float startTime, startClipTime;
		internal bool playing;

		public float time
		{
			get => startClipTime + (playing ? speed * (Time.time - startTime) : 0);
			set { startClipTime = value; startTime = Time.time; }
		}
	}

	public class Animation : Component
	{
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] => states[name];
		// A named clip of the given length; the host adds them.
		public void AddClip(string name, float length) => states[name] = new AnimationState { length = length };
		public void Play(string name) { AnimationState s = states[name]; s.time = s.time; s.playing = true; }

		public bool IsPlaying(string name)
		{
			if (name == null || !states.TryGetValue(name, out AnimationState s) || !s.playing) return false;
			return s.speed > 0 ? s.time < s.length : s.time > 0;
		}
	}

	// A plain orthographic view along +z of an 800 by 600 screen, 40 pixels to a unit, centred on
	// the camera's position.
	public class Camera : Component
	{
		private const float pixelsPerUnit = 40, halfWidth = 400, halfHeight = 300;
		public static Camera main => (Camera)GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent(typeof(Camera));

		public Ray ScreenPointToRay(Vector3 position) =>
			new Ray(transform.position + new Vector3((position.x - halfWidth) / pixelsPerUnit, (position.y - halfHeight) / pixelsPerUnit, 0), Vector3.forward);

		/// <summary>
		/// Only positions count here, so a turned camera still looks along +z; Unity's projection
		/// uses the camera's rotation and, by default, a perspective view.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) =>
			new Vector3((position.x - transform.position.x) * pixelsPerUnit + halfWidth, (position.y - transform.position.y) * pixelsPerUnit + halfHeight, position.z - transform.position.z);
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);

		// The nearest box of an active object along the ray; a box that the ray starts inside is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (GameObject g in Engine.Active())
			{
				BoxCollider box = (BoxCollider)g.GetComponent(typeof(BoxCollider));
				if (box == null) continue;
				Vector3 min = g.transform.position - box.size / 2, max = g.transform.position + box.size / 2;
				float near = 0, far = maxDistance;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					float o = origin[i], d = direction[i];
					inside &= o > min[i] && o < max[i];
					if (d == 0) { if (o < min[i] || o > max[i]) far = -1; continue; }
					float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far && near < hitInfo.distance) hitInfo = new RaycastHit { collider = box, distance = near };
			}
			return hitInfo.collider != null;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal float waitLeft;
		internal bool done;

		internal void Step()
		{
			// A coroutine here ends only when its owner is destroyed, while Unity also stops it
			// when the object is deactivated.
			if (owner == null) done = true;
			else if (waitFor is Coroutine inner && !inner.done) return;
			else if (waitFor is WaitForSeconds && (waitLeft -= Time.deltaTime) > 0) return;
			else Advance();
		}

		internal void Advance()
		{
			done = !routine.MoveNext();
			waitFor = done ? null : routine.Current;
			if (waitFor is WaitForSeconds wait) waitLeft = wait.seconds;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Runs at once to the first yield, then goes on in later frames.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			c.Advance();
			if (!c.done) Engine.coroutines.Add(c);
			return c;
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
	}

	// Not part of the engine's own surface: what the host calls to run frames and begin again.
	public static class Engine
	{
		public const float frameTime = 1f / 64;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

		public static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy);

		internal static void Invoke(Component c, string methodName)
		{
			MethodInfo method = c.GetType().GetMethod(methodName, Type.EmptyTypes);
			object result = method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
			if (result is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
		}

		// One frame: Start where due, Update, the coroutines that were waiting, then a scene load.
		// A one-finger touch also acts as the mouse.
		public static void Frame()
		{
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += frameTime;
			if (Input.touchCount == 1)
			{
				Input.mousePosition = Input.touches[0].position;
				Input.mouseDown |= Input.touches[0].phase == TouchPhase.Began;
				Input.mouseUp |= Input.touches[0].phase == TouchPhase.Ended;
			}
			List<Coroutine> waiting = coroutines.ToList();
			List<MonoBehaviour> behaviours = Active().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started)) { b.started = true; Invoke(b, "Start"); }
			foreach (MonoBehaviour b in behaviours) if (b != null && b.gameObject.activeInHierarchy) Invoke(b, "Update");
			foreach (Coroutine c in waiting) c.Step();
			coroutines.RemoveAll(c => c.done);
			Input.Clear();
			if (Application.levelToLoad != null) Load();
		}

		private static bool Kept(GameObject g) => g.kept || g.transform.parent != null && Kept(g.transform.parent.gameObject);

		private static void Load()
		{
			string name = Application.levelToLoad;
			Application.levelToLoad = null;
			foreach (GameObject g in objects.Where(g => !Kept(g)).ToList()) Object.Destroy(g);
			Application.loadedLevelName = name;
			Console.WriteLine("scene loaded: " + name);
			Application.levels[name]();
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) Object.Destroy(g);
			coroutines.Clear();
			PlayerPrefs.ints.Clear();
			Input.Clear();
			Time.time = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Application.platform = RuntimePlatform.WindowsPlayer;
			Application.loadedLevelName = "";
			Application.levelToLoad = null;
		}
	}
}
