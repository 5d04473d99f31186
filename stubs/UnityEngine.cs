// Plain stand-in for the Unity engine: only the members the game's scripts call, plus the engine's
// own part (Engine) that the start and the tests drive: frames, clicks on GUILayout buttons and
// unloading the scene. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal virtual bool Destroyed => false;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null || a.Destroyed ? b is null || b.Destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		/// <summary>The old alias of its object's active state.</summary>
		public bool active => gameObject.activeSelf;
		internal override bool Destroyed => gameObject.Destroyed;

		// Calls this component's method of that name, private ones too, as Unity's messages do.
		internal void Message(string method, object value = null)
		{
			MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method);
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		private readonly List<Routine> routines = new List<Routine>();
		private readonly List<(string name, float at)> invokes = new List<(string, float)>();

		private class Routine
		{
			public string name;
			public IEnumerator body;
			public float resumeAt;
		}

		/// <summary>Runs the named method's coroutine up to its first yield; the frames run the rest.</summary>
		public void StartCoroutine(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Routine routine = new Routine { name = methodName, body = (IEnumerator)m.Invoke(this, null) };
			routines.Add(routine);
			Step(routine);
		}

		public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.name == methodName);
		public void Invoke(string methodName, float time) => invokes.Add((methodName, Engine.now + time));
		public bool IsInvoking(string methodName) => invokes.Exists(i => i.name == methodName);
		public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.name == methodName);

		private void Step(Routine routine)
		{
			if (!routine.body.MoveNext())
				routines.Remove(routine);
			else
				routine.resumeAt = Engine.now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
		}

		// Resumes the coroutines and runs the Invokes that are due at this frame's game time.
		internal void RunDue()
		{
			foreach (Routine routine in routines.ToList())
				if (routines.Contains(routine) && Engine.now >= routine.resumeAt)
					Step(routine);
			foreach ((string name, float at) invoke in invokes.ToList())
				if (Engine.now >= invoke.at && invokes.Remove(invoke))
					Message(invoke.name);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		private bool isActive = true;
		public string name;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf => isActive;
		internal override bool Destroyed => destroyed;

		public void SetActive(bool value)
		{
			if (isActive == value)
				return;
			isActive = value;
			foreach (Component c in components.ToList())
				c.Message(value ? "OnEnable" : "OnDisable");
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			c.Message("Awake");
			if (isActive)
				c.Message("OnEnable");
			return c;
		}

		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToList())
				c.Message(methodName, value);
		}

		/// <summary>The active object of that name, as Unity finds it.</summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.isActive && o.name == name);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	public enum RuntimePlatform
	{
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int targetFrameRate = 30;
	}

	public static class SystemInfo
	{
		public static string deviceModel => Environment.GetEnvironmentVariable("DEVICE_MODEL") ?? "Generic Android";
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class PlayerPrefs
	{
		// The saved prefs live in this file, so that a wipe can be seen.
		public static string path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
		public static void DeleteAll() => File.Delete(path);
	}

	public static class Debug
	{
		// Like the console's Collapse, a message is not printed again straight after itself.
		internal static string last;
		public static void Log(object message) => Write(message + string.Empty);
		public static void LogWarning(object message) => Write("Warning: " + message);

		private static void Write(string line)
		{
			if (line != last)
				Console.WriteLine(last = line);
		}
	}

	public class GUILayoutOption
	{
	}

	public static class GUILayout
	{
		/// <summary>True on the OnGUI pass after Engine.Click named this label.</summary>
		public static bool Button(string text, params GUILayoutOption[] options)
		{
			Engine.Buttons.Add(text);
			if (text != Engine.click)
				return false;
			Engine.click = null;
			return true;
		}

		public static void Label(string text, params GUILayoutOption[] options) => Engine.Labels.Add(text);
		public static void Space(float pixels) { }
		public static GUILayoutOption Width(float width) => new GUILayoutOption();
		public static GUILayoutOption Height(float height) => new GUILayoutOption();
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	/// <summary>The engine's own part: runs frames of the loaded objects, clicks and unloads.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly Queue<(string obj, string method, string text)> messages = new Queue<(string, string, string)>();
		internal static float now;
		internal static string click;
		/// <summary>What the last frame's OnGUI drew.</summary>
		public static List<string> Buttons = new List<string>(), Labels = new List<string>();

		/// <summary>A native plug-in's message, delivered at the next frame.</summary>
		internal static void Queue(string obj, string method, string text) => messages.Enqueue((obj, method, text));

		public static void Click(string label) => click = label;

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * Application.targetFrameRate); i > 0; i--)
				Frame();
		}

		public static void Frame()
		{
			for (int n = messages.Count; n > 0; n--)
			{
				(string obj, string method, string text) = messages.Dequeue();
				GameObject.Find(obj)?.SendMessage(method, text);
			}
			Time.deltaTime = Time.timeScale / Application.targetFrameRate;
			now += Time.deltaTime;
			foreach (MonoBehaviour b in Live())
			{
				// An Update before it may have deactivated this object.
				if (!b.active)
					continue;
				if (!b.started)
				{
					b.started = true;
					b.Message("Start");
				}
				b.Message("Update");
			}
			foreach (MonoBehaviour b in Live())
				b.RunDue();
			Buttons = new List<string>();
			Labels = new List<string>();
			foreach (MonoBehaviour b in Live())
				b.Message("OnGUI");
			click = null;
		}

		private static List<MonoBehaviour> Live() => objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

		/// <summary>Destroys the scene: each object is disabled, then compares equal to null.</summary>
		public static void Unload()
		{
			foreach (GameObject o in objects.ToList())
			{
				o.SetActive(false);
				o.destroyed = true;
			}
			objects.Clear();
			messages.Clear();
			Time.timeScale = 1f;
			now = 0f;
			click = Debug.last = null;
		}
	}
}
