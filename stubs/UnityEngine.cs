// A plain stand-in for the Unity engine (4.x API), not the engine itself: it holds only the members
// that the scripts in src/ and the host in example/ call. Engine is the host's side: it registers and
// loads levels and steps frames; what a player would see or hear is printed, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static bool quit;
		internal static string pending;
		static string lastLabels = "";
		internal static List<string> labels = new List<string>();
		static List<Routine> routines = new List<Routine>();
		static bool loading;

		class Routine { public IEnumerator it; public float wait; }

		internal static void Print(string line) { if (!loading) Console.WriteLine(line); }

		internal static IEnumerable<T> All<T>() => objects.ToArray().Where(o => o.active).SelectMany(o => o.GetComponents<T>());

		public static void Load(string name)
		{
			objects.Clear();
			routines.Clear();
			loading = true;
			levels[name]();
			loading = false;
			Print("level loaded: " + name);
		}

		public static void Step(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			var running = routines.ToArray();
			foreach (var b in All<MonoBehaviour>()) if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			foreach (var t in All<Collider>()) if (t.isTrigger) foreach (var c in All<Collider>())
			{
				if (c != t && t.Within(c.transform.position, Vector3.zero)) { if (t.inside.Add(c)) t.SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver); }
				else t.inside.Remove(c);
			}
			foreach (var b in All<MonoBehaviour>()) if (b.enabled && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (var b in All<MonoBehaviour>()) if (b.enabled) Call(b, "Update");
			foreach (var r in running) if ((r.wait -= Time.deltaTime) < 0.0001f) Next(r);
			labels.Clear();
			foreach (var b in All<MonoBehaviour>()) if (b.enabled) Call(b, "OnGUI");
			string drawn = string.Join(" | ", labels);
			if (drawn != lastLabels) Print("labels: " + (lastLabels = drawn));
			Input.down.Clear();
			if (pending != null) { string level = pending; pending = null; Load(level); }
		}

		internal static void Run(IEnumerator it)
		{
			var r = new Routine { it = it };
			routines.Add(r);
			Next(r);
		}

		static void Next(Routine r)
		{
			if (r.it.MoveNext()) r.wait = (r.it.Current as WaitForSeconds)?.seconds ?? 0;
			else routines.Remove(r);
		}

		// Calls a script's method by name, private ones too; one that returns IEnumerator runs as a coroutine.
		internal static bool Call(Component c, string method, params object[] args)
		{
			var m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null) return false;
			if (args.Length == 1 && args[0] is IConvertible) args[0] = Convert.ChangeType(args[0], m.GetParameters()[0].ParameterType);
			if (m.Invoke(c, args) is IEnumerator it) Run(it);
			return true;
		}
	}

	public class Object
	{
		public virtual string name { get; set; }
		/// <summary>
		/// Removes a component at once and takes components only; Unity's Destroy waits until the
		/// end of the frame and also takes whole GameObjects.
		/// </summary>
		public static void Destroy(Object obj) { var c = (Component)obj; c.gameObject.components.Remove(c); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		bool on = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public bool active { get => on; set => SetActive(value); }

		public void SetActive(bool value)
		{
			if (on == value) return;
			on = value;
			Engine.Print(name + (value ? " shown" : " hidden"));
			// An AudioSource plays its clip when its object is activated (play on awake).
			if (value && audio != null && audio.clip != null) audio.Play();
		}

		public static GameObject Find(string name) => Engine.objects.Find(o => o.active && o.name == name);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			foreach (var f in typeof(T).GetFields()) if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public void SendMessage(string method, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Send(method, new object[0], options);
		public void SendMessage(string method, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Send(method, new[] { value }, options);

		void Send(string method, object[] args, SendMessageOptions options)
		{
			bool received = false;
			foreach (var b in GetComponents<MonoBehaviour>()) received |= Engine.Call(b, method, args);
			if (!received && options == SendMessageOptions.RequireReceiver) Engine.Print("SendMessage " + method + " has no receiver!");
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.audio;
		public Collider collider => gameObject.collider;
		public Renderer renderer => gameObject.renderer;
		public Animation animation => gameObject.animation;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string method, SendMessageOptions options) => gameObject.SendMessage(method, options);
		public void SendMessage(string method, object value, SendMessageOptions options) => gameObject.SendMessage(method, value, options);
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		/// <summary>
		/// Plain fields: eulerAngles keep whatever was set, such as -30, where Unity returns them
		/// wrapped into 0 to 360.
		/// </summary>
		public Vector3 position, eulerAngles;
		// Where the angles point: x pitches down, y turns right, from +z.
		public Vector3 forward
		{
			get
			{
				double p = eulerAngles.x * Math.PI / 180, q = eulerAngles.y * Math.PI / 180;
				return new Vector3((float)(Math.Sin(q) * Math.Cos(p)), (float)-Math.Sin(p), (float)(Math.Cos(q) * Math.Cos(p)));
			}
		}
	}

	// Colliders are axis-aligned boxes around their object's position.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
		internal HashSet<Collider> inside = new HashSet<Collider>();
		public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
		internal virtual Vector3 Extents => size * 0.5f;

		internal bool Within(Vector3 point, Vector3 margin)
		{
			for (int i = 0; i < 3; i++) if (Math.Abs(point[i] - transform.position[i]) > Extents[i] + margin[i]) return false;
			return true;
		}

		// The distance along the ray to the box, or -1 when it misses or starts inside.
		internal float Distance(Ray ray)
		{
			if (Within(ray.origin, Vector3.zero)) return -1;
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = transform.position[i] - ray.origin[i], d = ray.direction[i], e = Extents[i];
				if (d == 0) { if (Math.Abs(o) > e) return -1; continue; }
				float a = (o - e) / d, b = (o + e) / d;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : -1;
		}

		public bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			float t = Distance(ray);
			hit = new RaycastHit { collider = t >= 0 && t <= distance ? this : null };
			return hit.collider != null;
		}
	}

	public class CharacterController : Collider
	{
		public float height = 2;
		internal override Vector3 Extents => new Vector3(0.5f, height / 2, 0.5f);

		public void Move(Vector3 motion)
		{
			// Moves the full distance with nothing blocking and only reports overlapping
			// colliders, where Unity's controller stops at them and slides along them.
			transform.position = transform.position + motion;
			foreach (var c in Engine.All<Collider>()) if (c != this && !c.isTrigger && c.Within(transform.position, Extents))
				SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = c, moveDirection = motion.normalized }, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class ControllerColliderHit { public Collider collider; public Vector3 moveDirection; }

	/// <summary>
	/// Holds values only: no gravity, and velocity never moves the body, unlike a Unity Rigidbody.
	/// </summary>
	public class Rigidbody : Component { public Vector3 velocity; public bool isKinematic; }

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			foreach (var c in Engine.All<Collider>())
			{
				float t = c.Distance(ray);
				if (t >= 0 && t <= distance) { distance = t; hit.collider = c; }
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The first Camera on any active object, with no tag or enabled check; Unity's Camera.main
		/// is the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.All<Camera>().FirstOrDefault();
		/// <summary>
		/// Ignores the viewport point and always casts along forward from the camera's position;
		/// Unity projects the given point through the camera.
		/// </summary>
		public Ray ViewportPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
	}

	public static class Input
	{
		public static Dictionary<string, float> held = new Dictionary<string, float>();
		public static HashSet<string> down = new HashSet<string>();
		public static bool GetButton(string buttonName) => down.Contains(buttonName) || GetAxis(buttonName) != 0;
		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
		public static float GetAxis(string axisName) => held.TryGetValue(axisName, out float value) ? value : 0;
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Engine.pending = name;
		public static void Quit() { Engine.Print("quit"); Engine.quit = true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public AudioClip clip;
		public void Play() => PlayOneShot(clip);
		public void PlayOneShot(AudioClip clip) => Engine.Print(name + " plays " + clip.name);
	}

	public class Animation : Behaviour
	{
		public void Play(string animation) => Engine.Print(name + " animates " + animation);
	}

	public class Material
	{
		internal Renderer renderer;
		Color value = Color.white;
		public Color color
		{
			get => value;
			set { if (!this.value.Equals(value)) Engine.Print(renderer.name + " colour: " + value); this.value = value; }
		}
	}

	public class Renderer : Component
	{
		Material shared;
		public Material material => shared ?? (shared = new Material { renderer = this });
	}

	public class TextMesh : Component
	{
		string value;
		public string text
		{
			get => value;
			set { if (this.value != value) Engine.Print(name + " text: " + value); this.value = value; }
		}
	}

	public class GUIStyleState { public Color textColor; }
	public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); }

	public static class GUI
	{
		/// <summary>
		/// Only records the text; position and style are ignored and nothing is drawn.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) => Engine.labels.Add(text);
	}

	public static class Debug
	{
		/// <summary>
		/// Empty here, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Time { public static float deltaTime, timeScale = 1; }
	public static class Screen { public static int width = 1024, height = 768; public static bool lockCursor, showCursor = true; }
	public static class QualitySettings { public static float shadowDistance; }

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Max(0, Math.Min(1, t));
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static int seed { set => generator = new System.Random(value); }
		public static int Range(int min, int max) => generator.Next(min, max);
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3();
		/// <summary>
		/// Any index other than 0 or 1 gives z, where Unity throws for indices outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public Vector3 normalized { get { float m = (float)Math.Sqrt(x * x + y * y + z * z); return m > 0 ? this * (1 / m) : this; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		/// <summary>
		/// Up to three decimals with trailing zeros dropped; Unity prints one decimal, as in (1.0,
		/// 2.0, 3.0).
		/// </summary>
		public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
		/// <summary>
		/// Plain float text, as RGBA(1, 0, 0, 1), where Unity prints three decimals.
		/// </summary>
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}
}

namespace UnityEngine.UI
{
	/// <summary>
	/// Derives from TextMesh here; Unity's UI Text is a separate UI Graphic.
	/// </summary>
	public class Text : TextMesh { }
}
