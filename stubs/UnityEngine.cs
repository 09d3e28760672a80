// Stand-in for the Unity engine: the members that src/ calls, plain where they would render, and
// Engine, the frame step with which the host (the example, the tests) plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		/// <summary>
		/// In this stub only null tests false; in Unity a destroyed object also converts to false.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;
		public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// The copy keeps the original's name and gets no children, and its components are
			// shallow copies. Unity's Instantiate appends (Clone) to the name and clones the whole
			// hierarchy.
			var copy = new GameObject(original.name);
			(copy.transform.position, copy.transform.eulerAngles) = (position, rotation.euler);
			foreach (var c in original.components.Skip(1))
				copy.Add((Component)c.MemberwiseClone());
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new();
		/// <summary>
		/// Starts null in this stub, where Unity's default is Untagged.
		/// </summary>
		public string tag;
		public readonly Transform transform = new Transform();

		public GameObject(string name)
		{
			this.name = name;
			Add(transform);
			Engine.objects.Add(this);
		}

		/// <summary>
		/// A new component is only sent OnEnable. Unity also calls Awake, which nothing in this
		/// stub sends.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() => Add(new T());
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

		internal T Add<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy)
				Engine.Send(c, "OnEnable");
			return c;
		}

		/// <summary>
		/// Deactivating sends no OnDisable. Activating sends OnEnable to every component below,
		/// including disabled behaviours, which Unity skips.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy)
				foreach (var c in transform.GetComponentsInChildren<Component>())
					Engine.Send(c, "OnEnable");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => Tree(transform).Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components).OfType<T>().ToArray();
		static IEnumerable<Transform> Tree(Transform t) => t.Cast<Transform>().SelectMany(Tree).Prepend(t);

		public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();
	}

	/// <summary>
	/// This is a plain field, so setting it sends no OnEnable or OnDisable, unlike Unity.
	/// </summary>
	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Timer { owner = this, routine = routine });
	}

	public class Transform : Component, IEnumerable
	{
		/// <summary>
		/// World position and rotation are plain fields here, so moving a parent does not move its
		/// children as it does in Unity.
		/// </summary>
		public Transform parent;
		public Vector3 position, eulerAngles;
		public void Translate(Vector3 translation) => position += new Quaternion { euler = eulerAngles } * translation;
		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			eulerAngles = new Vector3(-(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)), (float)Math.Atan2(d.x, d.z), 0) * (1 / Mathf.Deg2Rad);
		}

		public IEnumerator GetEnumerator() => Engine.objects.Select(o => o.transform).Where(t => t.parent == this).ToList().GetEnumerator();
	}

	public static class Engine
	{
		// An Invoke, repeated unless repeat is below 0, or a coroutine.
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due, repeat;
		}

		public static readonly List<GameObject> objects = new();
		internal static readonly List<Timer> timers = new();
		internal static readonly List<AsyncOperation> loads = new();
		public static KeyCode pressed;
		internal static string pendingScene;
		public static string scene;
		public static Action<string> build;
		public static bool quit;

		public static void Send(Component c, string message, params object[] args) =>
			c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

		public static void Load(string name)
		{
			objects.Clear();
			timers.Clear();
			loads.Clear();
			(pendingScene, scene) = (null, name);
			build?.Invoke(name);
		}

		internal static void Resume(Timer t)
		{
			timers.Remove(t);
			if (t.routine.MoveNext()) {
				t.due = Time.time + (t.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
				timers.Add(t);
			}
		}

		public static void Step(float seconds = 1 / 60f)
		{
			Time.time += Time.deltaTime = seconds * Time.timeScale;
			var live = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (var b in live.Where(b => !b.started).ToList()) {
				b.started = true;
				Send(b, "Start");
			}
			Broadcast(live, "Update");
			foreach (var t in timers.Where(t => t.due <= Time.time).ToList()) {
				if (t.routine != null) {
					Resume(t);
					continue;
				}
				if (t.repeat < 0)
					timers.Remove(t);
				t.due += t.repeat;
				Send(t.owner, t.method);
			}
			Broadcast(live, "LateUpdate");
			Broadcast(live, "OnGUI");
			pressed = KeyCode.None;
			foreach (var load in loads) {
				load.progress = Math.Min(1, load.progress + Time.deltaTime);
				if (load.progress >= 1 && load.allowSceneActivation)
					(load.isDone, pendingScene) = (true, load.scene);
			}
			if (pendingScene != null)
				Load(pendingScene);
		}

		static void Broadcast(List<MonoBehaviour> live, string message)
		{
			foreach (var b in live.Where(b => b.enabled && b.gameObject.activeInHierarchy))
				Send(b, message);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	// Unity's Euler order (z, x, then y) is System.Numerics' roll, pitch, yaw.
	public struct Quaternion
	{
		internal Vector3 euler;
		public static Quaternion identity => default;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			var r = rotation.euler * Mathf.Deg2Rad;
			var p = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), N.Quaternion.CreateFromYawPitchRoll(r.y, r.x, r.z));
			return new Vector3(p.X, p.Y, p.Z);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public static float LerpAngle(float a, float b, float t) => Lerp(a, a + ((b - a) % 360 + 540) % 360 - 180, t);
	}

	public static class Time { public static float time, deltaTime, timeScale = 1; }
	public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }
	public static class Screen { public static int width = 1280, height = 720; }
	public record struct Rect(float x, float y, float width, float height);
	public enum Color { yellow, red }
	public enum KeyCode { None, Escape }
	public static class Input { public static bool GetKeyDown(KeyCode key) => Engine.pressed == key; }
	public static class AudioListener { public static float volume = 1; }
	public record struct Vector2(float x, float y);
	public class Sprite : Object { public Texture2D texture; public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture }; }
	public class ParticleSystem : Component { public bool isPlaying; public void Play() => isPlaying = true; }
	public class SerializeField : Attribute { }
	public class ExecuteInEditMode : Attribute { }

	// It keeps the encoded picture; decoding it is a renderer's.
	public class Texture2D : Object
	{
		public int width, height;
		public byte[] data;
		public Texture2D(int width, int height) => (this.width, this.height) = (width, height);
		/// <summary>
		/// Any non-empty byte array is accepted, and width and height stay as they were. Unity
		/// returns false for data it can't decode and resizes the texture.
		/// </summary>
		public bool LoadImage(byte[] data) => (this.data = data).Length > 0;
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public static class GUI
	{
		public static string label;
		public static void Label(Rect position, string text) => label = text;
	}

	public static class PlayerPrefs
	{
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static Dictionary<string, int> Read() => File.Exists(FilePath) ? File.ReadLines(FilePath).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();
		public static int GetInt(string key, int defaultValue = 0) => Read().GetValueOrDefault(key, defaultValue);
		public static bool HasKey(string key) => Read().ContainsKey(key);
		public static void Save() { }

		public static void SetInt(string key, int value)
		{
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Program")).FullName;
		public static bool isMobilePlatform;
		public static void Quit() => Engine.quit = true;
		public static void OpenURL(string url) => Console.WriteLine("Open " + url);

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var load = new AsyncOperation { scene = name };
			Engine.loads.Add(load);
			return load;
		}
	}

	public class AsyncOperation
	{
		internal string scene;
		public float progress;
		/// <summary>
		/// allowSceneActivation starts false here but true in Unity, so a load finishes only after
		/// code sets it. Progress also climbs to 1 rather than holding at 0.9 while activation is
		/// off.
		/// </summary>
		public bool isDone, allowSceneActivation;
	}

	public record WaitForSeconds(float seconds);
}

namespace UnityEngine.UI
{
	public class Image : Behaviour { public float fillAmount; public Sprite sprite; }
	/// <summary>
	/// A plain field, so setting it fires no onValueChanged as Unity's Toggle does.
	/// </summary>
	public class Toggle : Behaviour { public bool isOn; }
	public class Text : Behaviour { public string text; public int fontSize; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName; }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
	public class StandaloneInputModule : Behaviour { }
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour { }
}
