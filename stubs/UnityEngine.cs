// Stand-in for the Unity engine (namespace UnityEngine): not the engine, only the members the game's
// scripts call, with the object model, lifecycle, frames, Invoke, coroutines, scaled time, scenes,
// PlayerPrefs, raycasts and trigger/collision messages they rely on. It renders nothing and
// simulates no physics: colliders are world axis-aligned boxes. EngineHost is the host's side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		// The scripts copy whole GameObjects only.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = original.Clone(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Always activates the copy, unlike Unity, where a copy of an inactive object stays
			// inactive.
			copy.SetActive(true);
			return copy;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj) EngineHost.destroys.Add(new EngineHost.Timer { target = obj, dueTicks = EngineHost.Due(t) });
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return EngineHost.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().Where(c => c).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			EngineHost.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy && c is MonoBehaviour b) b.Wake();
			return c;
		}

		public T GetComponent<T>() { return components.Where(c => c).OfType<T>().FirstOrDefault(); }

		public bool CompareTag(string value) { return tag == value; }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (activeInHierarchy != was) Propagate(!was);
		}

		// Awake (first time) and OnEnable on becoming active, OnDisable on becoming inactive, for this
		// object and every child that follows it.
		void Propagate(bool active)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b).ToArray())
			{
				if (active) b.Wake(); else b.Sleep();
			}
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.activeSelf) child.gameObject.Propagate(active);
			}
		}

		public static GameObject Find(string name)
		{
			// Matches the whole name among active objects only; Unity's GameObject.Find also
			// accepts a path with '/' separators.
			return EngineHost.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, activeSelf = false };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components.Where(c => c && c != transform)) copy.components.Add(c.CopyTo(copy));
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Clone(copy.transform).activeSelf = child.gameObject.activeSelf;
			return copy;
		}

		internal void DestroyNow()
		{
			if (destroyed) return;
			if (activeInHierarchy) SetActive(false);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			transform.parent = null;
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
			EngineHost.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		internal virtual Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time)
		{
			EngineHost.invokes.Add(new EngineHost.Timer { target = this, method = methodName, dueFrame = EngineHost.frame + 1, dueTicks = EngineHost.Due(time) });
		}

		public bool IsInvoking(string methodName)
		{
			return EngineHost.invokes.Any(t => t.target == this && t.method == methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartRoutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			if (!gameObject.activeInHierarchy) return EngineHost.StartRoutine(this, null, methodName);
			return EngineHost.StartRoutine(this, (IEnumerator)Method(methodName).Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (EngineHost.Routine r in EngineHost.routines.Where(r => r.owner == this && r.name == methodName)) r.done = true;
		}

		internal MethodInfo Method(string methodName)
		{
			return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		// A message is found by name, private too, and an exception in it is logged, as Unity does.
		internal void Send(string message, params object[] args)
		{
			MethodInfo m = Method(message);
			if (m == null) return;
			try { m.Invoke(this, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.Log("Exception in " + GetType().Name + "." + message + ": " + e.InnerException); }
		}

		internal void Wake()
		{
			if (!awoken) { awoken = true; Send("Awake"); }
			if (enabled && gameObject.activeInHierarchy) Send("OnEnable");
		}

		internal void Sleep()
		{
			if (enabled && awoken) Send("OnDisable");
			foreach (EngineHost.Routine r in EngineHost.routines.Where(r => r.owner == this)) r.done = true;
		}

		internal override Component CopyTo(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the world pose, as Unity's parent property does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string childName) { return children.FirstOrDefault(c => c.name == childName); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, rotation); }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }

		internal bool IsChildOf(Transform other)
		{
			for (Transform t = parentTransform; t != null; t = t.parentTransform) if (t == other) return true;
			return false;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 to = target - current;
			float distance = to.magnitude;
			return distance <= maxDistanceDelta || distance == 0 ? target : current + to / distance * maxDistanceDelta;
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Degrees; z first, then x, then y, as Unity applies them.
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(new Vector3(0, 0, 1), z);
		}

		static Quaternion Axis(Vector3 axis, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}

		internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		internal static Quaternion LookRotation(Vector3 forward, Quaternion unchanged)
		{
			float length = forward.magnitude;
			if (length == 0) return unchanged;
			double pitch = -Math.Asin(forward.y / length) * 180 / Math.PI;
			double yaw = Math.Atan2(forward.x, forward.z) * 180 / Math.PI;
			return Euler((float)pitch, (float)yaw, 0);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color red { get { return new Color { r = 1, a = 1 }; } }
		public static Color green { get { return new Color { g = 1, a = 1 }; } }
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
	}

	public static class Random
	{
		public static int Range(int min, int max) { return EngineHost.random.Next(min, max); }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time { get { return EngineHost.ticks / 1e6f; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			EngineHost.log.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>
		/// Empty here, while Unity draws the ray in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>(StringComparer.Ordinal);

		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		/// <summary>
		/// Empty: values stay only in the static dictionary for this process, while Unity writes
		/// them to disk.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() { ints.Clear(); }
	}

	public enum RuntimePlatform { OSXEditor, LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>
		/// Logs the URL and keeps it in EngineHost.LastUrl; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
			EngineHost.LastUrl = url;
		}

		/// <summary>
		/// Logs and sets EngineHost.QuitRequested, whereas Unity closes the running player.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineHost.QuitRequested = true;
		}

		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return EngineHost.held.Contains(key); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Blank placeholders: nothing is drawn, played or emitted.
	public sealed class Sprite : Object { }
	public sealed class AudioClip : Object { }
	public class Camera : Behaviour { }
	public class ParticleSystem : Component { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		internal bool paused;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		/// <summary>
		/// Records the clip in oneShots without playing anything, where Unity plays it.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
		public void Play() { isPlaying = true; paused = false; }
		public void Pause() { paused |= isPlaying; isPlaying = false; }
		public void UnPause() { isPlaying |= paused; paused = false; }
	}
}
