// Stand-in for the Unity engine, which does not run here: only the members that the game's scripts
// and the example call, done plainly, and the player loop that calls the scripts' methods by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => Mathf.Sqrt(Dot(this, this));
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis) => Mathf.Atan2(Dot(axis, Cross(from, to)), Dot(from, to)) * Mathf.Rad2Deg;
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float half = angle * Mathf.Deg2Rad / 2, sin = Mathf.Sin(half);
			return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, Mathf.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 axis = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(axis, v) * 2;
			return v + t * q.w + Vector3.Cross(axis, t);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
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

	public struct RaycastHit { public Collider collider; }

	public class Object
	{
		public string name;
		internal bool destroyed;
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => (object)a == b || !a && !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Here Instantiate casts its argument to GameObject, so passing a component throws, while
		/// Unity clones that component's object. The clone is also built active even from an
		/// inactive original, whereas Unity keeps the original's active state.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => ((GameObject)original).Clone(position, rotation);
		public static void Destroy(Object o) { if (o) PlayerLoop.doomed.Add(o); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			PlayerLoop.objects.Add(this);
		}

		public bool activeInHierarchy => active && !destroyed && (transform.parent?.gameObject.activeInHierarchy ?? true);
		public void SetActive(bool value) { active = value; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
		public static GameObject Find(string name) => PlayerLoop.objects.Find(o => o.name == name && o.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (activeInHierarchy) PlayerLoop.Call(component, "Awake");
			return component;
		}

		internal GameObject Clone(Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(name + "(Clone)");
			clone.components = components.Select(c => c.Copy(clone)).ToList();
			clone.transform = clone.GetComponent<Transform>();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.components.ForEach(c => PlayerLoop.Call(c, "Awake"));
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public GUIText guiText => GetComponent<GUIText>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);

		internal Component Copy(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
		public Vector3 forward => rotation * Vector3.forward;
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { internal bool started; }
	public class Renderer : Behaviour { }
	public class GUIText : Behaviour { public string text = ""; }
	public class Terrain : Behaviour { public TerrainData terrainData; }

	public class Camera : Behaviour
	{
		/// <summary>Not Unity's: the picture of this camera's last frame, for the host.</summary>
		public RenderTexture image;
		/// <summary>
		/// Unity's Camera.main is the enabled camera tagged MainCamera. This one has no tags and
		/// takes the first enabled camera on an active object in creation order.
		/// </summary>
		public static Camera main => PlayerLoop.Live<Camera>().FirstOrDefault(c => c.enabled);
		// Orthographic, one unit a pixel, looking along +z.
		public Ray ScreenPointToRay(Vector3 point) => new Ray(transform.position + new Vector3(point.x, point.y, 0), Vector3.forward);
	}

	public class Collider : Component { public bool isTrigger; }

	public class BoxCollider : Collider
	{
		public Vector3 center, size = new Vector3(1, 1, 1);
		internal Vector3 min => transform.position + center - size * 0.5f;
		internal Vector3 max => transform.position + center + size * 0.5f;
		internal bool Overlaps(BoxCollider o) => Enumerable.Range(0, 3).All(i => min[i] <= o.max[i] && max[i] >= o.min[i]);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		internal Vector3 force;
		public void AddForce(Vector3 f) { force = force + f; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default;
			float nearest = float.MaxValue;
			foreach (BoxCollider box in PlayerLoop.Live<BoxCollider>())
			{
				float near = 0, far = nearest;
				for (int i = 0; i < 3; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if (d == 0) { if (o < box.min[i] || o > box.max[i]) far = -1; continue; }
					float t1 = (box.min[i] - o) / d, t2 = (box.max[i] - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far) { nearest = near; hit.collider = box; }
			}
			return hit.collider != null;
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>Set by the host: a tap released this frame, the keys held and released, the axes.</summary>
		public static bool tapped;
		public static Vector3 mousePosition;
		public static HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool GetMouseButtonUp(int button) => button == 0 && tapped;
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyUp(KeyCode key) => released.Contains(key);
		/// <summary>
		/// This returns the host's value as it was set, whereas Unity smooths keyboard axes over
		/// time. Here a drive command takes full effect on the next frame.
		/// </summary>
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// Every frame here lasts exactly 0.02 s, whereas Unity's deltaTime is the measured length
		/// of the last frame.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	public static class Random
	{
		// The float form includes its maximum, the int form excludes it.
		public static float Range(float min, float max) => min + (max - min) * System.Random.Shared.Next(int.MaxValue) / (int.MaxValue - 1f);
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	public static class PlayerPrefs
	{
		/// <summary>Kept in memory for the run.</summary>
		public static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720, sleepTimeout;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Application
	{
		public static bool quit;
		/// <summary>
		/// The index counts scenes in the order the host registered them, whereas Unity uses the
		/// build settings list.
		/// </summary>
		public static void LoadLevel(int index) { LoadLevel(PlayerLoop.scenes.GetAt(index).Key); }
		public static void LoadLevel(string name) { PlayerLoop.pending = name; }
		public static void OpenURL(string url) { Console.WriteLine("[store page] " + url); }
		public static void Quit() { Console.WriteLine("[quit]"); quit = true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		// No sound device here.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class GUIStyle { public int fontSize; }
	public class GUISkin : Object { public GUIStyle label = new GUIStyle(); }

	public static class GUI
	{
		static readonly GUISkin standard = new GUISkin();
		static GUISkin current = standard;
		/// <summary>What the last frame drew, for the host.</summary>
		public static List<string> drawn = new List<string>();
		public static GUISkin skin { get => current; set => current = value ?? standard; }
		/// <summary>
		/// Box and Label draw nothing here. They only record their text in drawn and ignore
		/// position and style, where Unity draws on screen.
		/// </summary>
		public static void Box(Rect position, string text, string style) { drawn.Add("Box " + text); }
		public static void Label(Rect position, string text) { drawn.Add("Label " + text); }

		public static bool Button(Rect position, string text)
		{
			drawn.Add("Button " + text);
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return Input.GetMouseButtonUp(0) && x >= position.x && x <= position.x + position.width && y >= position.y && y <= position.y + position.height;
		}
	}

	public class RenderTexture : Object
	{
		/// <summary>No renderer here: the materials that drew this texture, in order.</summary>
		public List<Material> drawnWith = new List<Material>();
	}

	public class Material : Object
	{
		public Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetVector(string name, Vector2 value) { values[name] = value; }
	}

	public static class Graphics
	{
		public static void Blit(RenderTexture source, RenderTexture destination, Material material)
		{
			destination.drawnWith = source.drawnWith.Append(material).ToList();
		}
	}

	public class TerrainData : Object
	{
		public int heightmapResolution = 33;
		public Vector3 size;
		float[,] heights;

		public float[,] GetHeights(int xBase, int yBase, int width, int height)
		{
			heights ??= new float[heightmapResolution, heightmapResolution];
			float[,] block = new float[height, width];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
					block[y, x] = heights[yBase + y, xBase + x];
			return block;
		}

		public void SetHeights(int xBase, int yBase, float[,] block)
		{
			heights ??= new float[heightmapResolution, heightmapResolution];
			for (int y = 0; y < block.GetLength(0); y++)
				for (int x = 0; x < block.GetLength(1); x++)
					heights[yBase + y, xBase + x] = Math.Clamp(block[y, x], 0, 1);
		}
	}

	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	/// <summary>
	/// The engine's own part: the scenes that the host registers, and the frame. One frame advances
	/// Time, calls Start on new scripts, Update, moves rigidbodies and calls OnTriggerEnter, then
	/// OnGUI, then OnRenderImage on each enabled camera, drops destroyed objects and loads a pending
	/// scene.
	/// </summary>
	public static class PlayerLoop
	{
		public static OrderedDictionary<string, Action> scenes = new OrderedDictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static string scene;
		internal static string pending;
		internal static List<Object> doomed = new List<Object>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Load(string name)
		{
			objects.Clear();
			touching.Clear();
			scene = name;
			scenes[name]();
		}

		public static List<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

		internal static bool Call(Component script, string method, params object[] args)
		{
			MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
			return m != null;
		}

		static void Each(IEnumerable<Component> components, string method, params object[] args)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				if (script.enabled && script.gameObject.activeInHierarchy) Call(script, method, args);
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour script in Live<MonoBehaviour>())
				if (!script.started && script.enabled) { script.started = true; Call(script, "Start"); }
			Each(Live<MonoBehaviour>(), "Update");

			foreach (Rigidbody body in Live<Rigidbody>())
			{
				// Unlike Unity's physics, forces here act as accelerations with no mass. Bodies
				// are only moved: colliders never push them apart and only raise OnTriggerEnter.
				body.velocity = body.velocity + (body.force + (body.useGravity ? new Vector3(0, -9.81f, 0) : default)) * Time.deltaTime;
				body.force = default;
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			}
			var now = new HashSet<(Collider, Collider)>();
			List<BoxCollider> boxes = Live<BoxCollider>();
			foreach (BoxCollider a in Live<Rigidbody>().Select(r => r.GetComponent<BoxCollider>()).Where(c => c != null))
				foreach (BoxCollider b in boxes)
					if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.Overlaps(b) && !now.Contains((b, a)) && now.Add((a, b)) && !touching.Contains((a, b)))
					{
						Each(a.gameObject.components, "OnTriggerEnter", b);
						Each(b.gameObject.components, "OnTriggerEnter", a);
					}
			touching = now;

			GUI.drawn.Clear();
			Each(Live<MonoBehaviour>(), "OnGUI");
			foreach (Camera camera in Live<Camera>().Where(c => c.enabled))
			{
				camera.image = new RenderTexture();
				foreach (MonoBehaviour script in camera.gameObject.components.OfType<MonoBehaviour>().Where(s => s.enabled))
				{
					RenderTexture destination = new RenderTexture();
					if (Call(script, "OnRenderImage", camera.image, destination)) camera.image = destination;
				}
			}

			foreach (Object o in doomed)
			{
				o.destroyed = true;
				if (o is GameObject g) { g.components.ForEach(c => c.destroyed = true); objects.Remove(g); }
			}
			doomed.Clear();
			Input.tapped = false;
			Input.released.Clear();
			if (pending != null) { string next = pending; pending = null; Load(next); }
		}
	}
}
