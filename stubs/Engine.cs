// Stand-in for the Unity engine (UnityEngine): not the engine, a plain replacement written from the
// game's own calls so that its scripts run on .NET. It keeps a world of objects and components,
// runs the player loop (Awake, Start, Update, coroutines, tweens) and answers touches with 2D point
// tests. Host, at the bottom, is the host program's part (example/ and tests/ only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Quaternion
	{
		/// <summary>
		/// This Quaternion has no components, so identity carries no rotation at all; Unity's
		/// identity is (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
		public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
		public static Color Lerp(Color x, Color y, float t) => new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		public static bool operator ==(Color x, Color y)
		{
			float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
			return dr * dr + dg * dg + db * db + da * da < 1e-10f;
		}
		public static bool operator !=(Color x, Color y) => !(x == y);
		public override bool Equals(object o) => o is Color c && this == c;
		public override int GetHashCode() => (r, g, b, a).GetHashCode();
		public override string ToString() => ((Color32)this).ToString();
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		public static implicit operator Color32(Color c) => new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
		static byte B(float f) => (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);
		public override string ToString() => $"rgba({r},{g},{b},{a})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer here; Unity reports the platform the player really runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Only prints the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Host.Print("open " + url);
	}

	/// <summary>Settings kept in a small file of key=value lines, written on every change.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;
		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path != null && File.Exists(path))
				foreach (var line in File.ReadAllLines(path))
				{
					int eq = line.LastIndexOf('=');
					if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
				}
		}
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value)
		{
			values[key] = value;
			// Rewrites the whole file on every SetInt; Unity's PlayerPrefs keeps changes in memory
			// and writes them to disk on Save or when the application quits.
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static Touch? touch;
		/// <summary>
		/// At most one touch, the one set for the current frame; Unity reports every finger on the
		/// screen.
		/// </summary>
		public static int touchCount => touch.HasValue ? 1 : 0;
		public static Touch GetTouch(int index) => touch.Value;
	}

	public class Object
	{
		string objectName;
		internal bool dead;
		public string name
		{
			get => this is Component c ? c.gameObject.name : objectName;
			set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
		}
		internal virtual bool Alive => !dead;
		internal Object Copy() => (Object)MemberwiseClone();

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.Alive;
		public static bool operator ==(Object x, Object y)
		{
			bool lx = x, ly = y;
			return lx || ly ? ReferenceEquals(x, y) : true;
		}
		public static bool operator !=(Object x, Object y) => !(x == y);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && !this;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		/// <summary>
		/// Copies the object with its components and children; references inside the copy to parts
		/// of the original point at the copy's parts.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// The rotation argument is ignored here; Unity applies it to the copy.
			var source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var copy = source.Clone(map);
			foreach (var part in map.Values)
				foreach (var f in Host.Fields(part.GetType()))
					if (f.GetValue(part) is Object o && map.TryGetValue(o, out var mapped))
						f.SetValue(part, mapped);
			copy.transform.up = null;
			copy.transform.position = position;
			Host.Wake(copy);
			return (T)map[original];
		}

		public static void Destroy(Object obj)
		{
			// Takes effect at once; Unity's Destroy waits until after the current Update loop, so
			// the object still exists for the rest of that frame there.
			if (obj is GameObject g) g.Kill();
			else if (obj is Component c && c)
			{
				c.dead = true;
				c.gameObject.components.Remove(c);
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Add(typeof(Transform));
			Host.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && Alive && (transform.up == null || transform.up.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			if (value) Host.Wake(this);
		}

		public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

		Component Add(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			c.OnAdd();
			if (activeInHierarchy) Host.Wake(this);
			return c;
		}

		public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T);

		internal GameObject Clone(Dictionary<Object, Object> map)
		{
			var g = new GameObject(name) { active = active, layer = layer };
			g.components.Clear();
			map[this] = g;
			foreach (var c in components)
			{
				var k = (Component)c.Copy();
				k.awoken = k.started = false;
				k.Copied();
				g.components.Add(k);
				map[c] = k;
			}
			foreach (var child in transform.children)
				g.transform.children.Add(child.gameObject.Clone(map).transform);
			return g;
		}

		internal void Kill()
		{
			if (!this) return;
			foreach (var child in transform.children.ToArray()) child.gameObject.Kill();
			transform.up?.children.Remove(transform);
			dead = true;
			Host.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Collider2D collider2D => GetComponent<Collider2D>();
		internal bool awoken, started;
		internal override bool Alive => !dead && gameObject.Alive;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal virtual void OnAdd() { }
		internal virtual void Copied() { }
	}

	public class Transform : Component
	{
		internal Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		internal override void Copied() { children = new List<Transform>(); }

		public Transform parent
		{
			get => up;
			set
			{
				var world = position;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = world;
			}
		}

		public Vector3 lossyScale => up == null ? localScale : Vector3.Scale(up.lossyScale, localScale);

		/// <summary>World position: the parent's position plus the parent's scale times the local one.</summary>
		public Vector3 position
		{
			// Rotation is ignored; Unity's world position also applies the parents' rotations.
			get => up == null ? localPosition : up.position + Vector3.Scale(up.lossyScale, localPosition);
			set
			{
				if (up == null) { localPosition = value; return; }
				Vector3 s = up.lossyScale, d = value - up.position;
				localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}

		static float Div(float a, float b) => b == 0 ? 0 : a / b;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Host.StartRoutine(this, routine);
			return new Coroutine();
		}

		public static void print(object message) => Host.Print(message?.ToString());
	}

	public class Camera : Behaviour
	{
		public static Camera main => Host.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
		/// <summary>
		/// Returns its input unchanged, so screen coordinates are world units here; Unity maps
		/// pixel coordinates through the camera's projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	public class Texture2D : Object
	{
		public readonly int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }
		/// <summary>
		/// The texture and pivot are ignored; Unity keeps both and draws the sprite around its
		/// pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
			new Sprite { rect = rect, pixelsPerUnit = pixelsPerUnit };
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		internal override void Copied() { points = (Vector3[])points.Clone(); }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		public Vector3 GetPosition(int index) => points[index];
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		/// <summary>Reads Resources/path.* beside the program.</summary>
		public static T Load<T>(string path) where T : Object
		{
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			var file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
			// Only text files on disk, returned as TextAsset, null for any other T; Unity loads
			// any asset type from the built Resources folders.
			return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = path } as T;
		}
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			// Only marks the source playing and prints; Unity plays the clip.
			Host.Print("music plays " + clip?.name + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			if (isPlaying) Host.Print("music stops " + clip?.name);
			isPlaying = false;
		}

		/// <summary>
		/// Only prints the clip's name; Unity makes a temporary object at the position and plays
		/// the clip there.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Host.Print("sound " + clip?.name);
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;

		public bool OverlapPoint(Vector2 point)
		{
			Vector3 s = transform.lossyScale, c = transform.position;
			if (s.x == 0 || s.y == 0) return false;
			// Rotation is ignored in this test; Unity tests against the rotated shape.
			return Inside((point.x - c.x) / s.x - offset.x, (point.y - c.y) / s.y - offset.y);
		}

		internal virtual bool Inside(float x, float y) => false;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override bool Inside(float x, float y) => Math.Abs(x) <= size.x / 2 && Math.Abs(y) <= size.y / 2;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override bool Inside(float x, float y) => x * x + y * y <= radius * radius;
	}

	/// <summary>Takes the rectangle of the sprite on its object (centred), or a unit square.</summary>
	public class PolygonCollider2D : Collider2D
	{
		Vector2 size = new Vector2(1, 1);

		internal override void OnAdd()
		{
			var sprite = GetComponent<SpriteRenderer>()?.sprite;
			// A rectangle of the sprite's size; Unity builds the outline from the sprite's own
			// shape.
			if (sprite) size = new Vector2(sprite.rect.width / sprite.pixelsPerUnit, sprite.rect.height / sprite.pixelsPerUnit);
		}

		internal override bool Inside(float x, float y) => Math.Abs(x) <= size.x / 2 && Math.Abs(y) <= size.y / 2;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Transform transform => collider ? collider.transform : null;
	}

	public static class Physics2D
	{
		/// <summary>
		/// With a zero direction, a point test: the enabled collider under the point on an active
		/// object of a masked layer, nearest the camera (smallest z).
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			// Direction and distance are ignored: a point test at origin; Unity casts a ray along
			// the direction.
			var hit = Host.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
				.SelectMany(g => g.components.OfType<Collider2D>())
				.Where(c => c.enabled && c.OverlapPoint(origin))
				.OrderBy(c => c.transform.position.z).FirstOrDefault();
			return new RaycastHit2D { collider = hit, point = origin };
		}
	}

	/// <summary>The host program's part: a fresh world, frames, touches, what the stand-ins print.</summary>
	public static class Host
	{
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static Touch? next;

		/// <summary>Everything the stand-ins printed since the world began.</summary>
		public static readonly List<string> Printed = new List<string>();
		public static bool Quiet;

		/// <summary>The live objects, in the order they were made.</summary>
		public static IEnumerable<GameObject> Objects => objects.ToArray();

		/// <summary>Starts a fresh world whose settings are kept in prefsFile.</summary>
		public static void NewWorld(string prefsFile)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			foreach (var g in objects.ToArray()) g.Kill();
			routines.Clear();
			Printed.Clear();
			next = Input.touch = null;
			Time.time = 0;
			PlayerPrefs.Open(prefsFile);
			DG.Tweening.DOTween.Kill();
			com.adlibr.admobadlib.AdmobAd.Reset();
			Ralvoro.Google.Billing.Billing.Reset();
		}

		/// <summary>Sets the touch that the next frame reports (one frame only).</summary>
		public static void SetTouch(TouchPhase phase, float x, float y)
		{
			next = new Touch { phase = phase, position = new Vector2(x, y) };
		}

		/// <summary>Runs one frame of 1/60 s: Start, Update, coroutines, tweens.</summary>
		public static void Frame()
		{
			Input.touch = next;
			next = null;
			var live = Behaviours();
			foreach (var b in live)
				if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
			foreach (var b in live)
				if (b.started && Runs(b)) Call(b, "Update");
			foreach (var r in routines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (Time.time >= r.wake) { routines.Remove(r); Step(r.owner, r.routine); }
			}
			DG.Tweening.DOTween.Update(FrameTime);
			Time.time += FrameTime;
		}

		/// <summary>Runs frames for the given seconds.</summary>
		public static void Run(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0; i--) Frame();
		}

		public static void Print(string line)
		{
			Printed.Add(line);
			if (!Quiet) Console.WriteLine(line);
		}

		static MonoBehaviour[] Behaviours() =>
			objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

		static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine) => Step(owner, routine);

		static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			float wait = routine.Current is WaitForSeconds w ? w.seconds : FrameTime / 2;
			routines.Add((owner, routine, Time.time + wait));
		}

		/// <summary>Calls Awake on each component of the active part of g's hierarchy that has not had it.</summary>
		internal static void Wake(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (var c in g.components.ToArray())
				if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			foreach (var child in g.transform.children.ToArray()) Wake(child.gameObject);
		}

		static void Call(Component c, string name)
		{
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
			{
				for (var t = c.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (typeof(Object).IsAssignableFrom(f.FieldType)) yield return f;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		float fill = 1;
		public Color color = Color.white;
		/// <summary>Clamped to 0..1.</summary>
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
	}
}
